/*
 * Checks that the record loader reads the workbook header, its sheets and three kinds of named
 * entry from XML, and that any element it does not know makes the whole load throw. The XML puts a
 * named constant, a named cell and a named range in one workbook, and the name count covers all
 * three together.
 */
using Spreadsheet.calc;
using Xunit;

namespace Tests
{
    public class WorkbookLoaderTests
    {
        // Attribute letters: n name, l (108) source, v version, d date, p sheet position, r/c row and column,
        // s/d (on ranges) end row and end column.
        private const string Xml =
            "<workbook n=\"Book\" l=\"src\" v=\"5.1\" d=\"2004-01-02\">" +
            "<sheet n=\"First\" p=\"1\" r=\"1\" c=\"1\" s=\"10\" d=\"4\"/>" +
            "<sheet n=\"Second\" p=\"2\" r=\"1\" c=\"1\" s=\"3\" d=\"3\"/>" +
            "<n n=\"Rate\" v=\"0.5\"/>" +
            "<nc n=\"Input\" p=\"2\" r=\"2\" c=\"3\"/>" +
            "<nr n=\"Block\" r=\"1\" c=\"1\" s=\"4\" d=\"2\"/>" +
            "</workbook>";

        [Fact]
        public void LoadsSheetsAndNamesFromTheWorkbookXml()
        {
            Workbook workbook = new WorkbookRecordLoader().GetWorkbook(Xml);

            Assert.Equal("Book", workbook.getWorkbookName());
            Assert.Equal("5.1", workbook.getFileVersion());
            Assert.Equal(2, workbook.getSheetCount());
            Assert.Equal(3, workbook.getNameCount());
            // The names are checked as a set, since nothing here fixes the order in which getName
            // returns them.
            string[] names = { workbook.getName(0), workbook.getName(1), workbook.getName(2) };
            Assert.Contains("Rate", names);
            Assert.Contains("Input", names);
            Assert.Contains("Block", names);
        }

        [Fact]
        public void AnUnknownElementAbortsTheLoad()
        {
            // The unknown chart element aborts the load with a generic message that does not name
            // the element.
            PrilaTroException error = Assert.Throws<PrilaTroException>(
                () => new WorkbookRecordLoader().GetWorkbook("<workbook n=\"B\"><chart n=\"x\"/></workbook>"));
            Assert.Equal("Error loading file", error.getMessage());
        }
    }
}
