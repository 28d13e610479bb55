/*
 * Tests a Workbook that WorkbookRecordLoader builds from one XML string: reading cells by sheet
 * index and by sheet name, writing through named cells and ranges, exporting ranges as XML data,
 * an engine loaded from a saved file rejecting sheet numbers it lacks, and the guard on
 * overwriting formula cells. Each test loads its own workbook from Xml, so one test's writes never
 * reach another.
 */
using Spreadsheet.calc;
using Xunit;

namespace Tests
{
    public class WorkbookValuesTests
    {
        // Cell types as the loader passes them: 1 text, 2 number, 4 boolean, 8 formula, 16 error.
        private const string Xml =
            "<workbook n=\"Book\" v=\"5.1\">" +
            "<sheet n=\"First\" p=\"1\" r=\"1\" c=\"1\" s=\"10\" d=\"4\"/>" +
            "<c r=\"1\" c=\"1\" t=\"2\" v=\"2.5\"/>" +
            "<c r=\"1\" c=\"2\" t=\"1\" v=\"hello\"/>" +
            "<c r=\"1\" c=\"3\" t=\"4\" v=\"true\"/>" +
            "<c r=\"1\" c=\"4\" t=\"16\" v=\"#DIV/0!\"/>" +
            "<c r=\"2\" c=\"1\" t=\"8\" v=\"v(5)\"/>" +
            "<sheet n=\"Second\" p=\"2\" r=\"1\" c=\"1\" s=\"3\" d=\"3\"/>" +
            "<c r=\"2\" c=\"3\" t=\"2\" v=\"7\"/>" +
            "<nc n=\"Input\" p=\"2\" r=\"2\" c=\"3\"/>" +
            "<nr n=\"Block\" p=\"1\" r=\"1\" c=\"1\" s=\"1\" d=\"4\"/>" +
            "</workbook>";

        [Fact]
        public void ReadsLoadedCellsBySheetIndexAndName()
        {
            Workbook book = new WorkbookRecordLoader().GetWorkbook(Xml);
            // Two-argument calls such as getNumber(1, 1) read the active sheet; three-argument
            // calls take the sheet index first.
            book.setActiveSheet("First");

            // Sheet First has p="1", so sheet indices start at 1.
            Assert.Equal(1, book.getActiveSheetIndex());
            Assert.Equal(2.5, book.getNumber(1, 1));
            Assert.Equal("hello", book.getText(1, 1, 2));
            Assert.True(book.getBoolean("First", 1, 3));
            Assert.Equal(CalcEngine.ERR, book.getCellType(1, 4));
            Assert.Equal("#DIV/0!", book.getText(1, 4));
            Assert.Equal(CalcEngine.FORMULA, book.getCellType(2, 1));
            // No record exists for row 9, so the cell reads as EMPTY.
            Assert.Equal(CalcEngine.EMPTY, book.getCellType(9, 4));
            Assert.Equal(7.0, book.getNumber("Second", 2, 3));
            Assert.Equal("Second", book.getSheetName(book.getSheetIndex("Second")));
        }

        [Fact]
        public void WritesAndClearsCellsThroughNames()
        {
            Workbook book = new WorkbookRecordLoader().GetWorkbook(Xml);

            // Input is the nc record for sheet 2, row 2, column 3, which holds 7; writing through
            // the name changes that same cell.
            Assert.Equal(7.0, book.getNumberFromNamedCell("Input"));
            book.setNumberInNamedCell("Input", 9.0);
            Assert.Equal(9.0, book.getNumber(2, 2, 3));

            // setValue parses the text: "42" is stored as a number and "FALSE" as a boolean.
            book.setValue("First", 3, 1, "42");
            book.setValue("First", 3, 2, "FALSE");
            Assert.Equal(CalcEngine.NUM, book.getCellType("First", 3, 1));
            Assert.Equal(CalcEngine.BOOL, book.getCellType("First", 3, 2));

            // Block covers sheet 1, row 1, columns 1 to 4, so clearing it also empties the "hello"
            // cell at column 2.
            Range block = book.getRangeFromName("Block");
            Assert.Equal(4, block.getEndCol());
            book.clearRange(block);
            Assert.Equal(CalcEngine.EMPTY, book.getCellType(1, 1, 2));
        }

        [Fact]
        public void XmlDataHoldsEachCellsTextAlone()
        {
            Workbook book = new WorkbookRecordLoader().GetWorkbook(Xml);

            // The arguments are sheet, first row, first column, last row and last column, here row
            // 1, columns 1 to 2.
            Assert.Equal("<dataset><datum row=\"1\" col=\"1\">2.5</datum><datum row=\"1\" col=\"2\">hello</datum></dataset>",
                book.getXMLDataFromRange(1, 1, 1, 1, 2));
            // A named range's data comes wrapped in an extra data element around the dataset.
            Assert.Equal("<data><dataset><datum row=\"2\" col=\"3\">7</datum></dataset></data>",
                book.getXMLDataFromNamedRange("Input"));

            // Markup in a cell's text is escaped, so the data stays well-formed XML.
            book.setText(1, 1, 2, "a<b & c");
            Assert.Equal("<dataset><datum row=\"1\" col=\"2\">a&lt;b &amp; c</datum></dataset>",
                book.getXMLDataFromRange(1, 1, 2, 1, 2));
        }

        [Fact]
        public void ALoadedEngineRefusesSheetsItDoesNotHave()
        {
            string path = StateTests.TempPath(".kdc");
            Workbook.SaveKdc(Xml, new java.io.FileOutputStream(path));
            CalcEngine engine = CalcEngine.getCalcEngine(path);
            PelnoTro.PrilaTro.PrilaTroEngine face = new PelnoTro.PrilaTro.PrilaTroEngine();
            face.FileName = path;
            System.IO.File.Delete(path);

            // The saved workbook has two sheets, so sheet numbers 7, 64 and 5 are out of range,
            // while sheet 2 still reads normally.
            Assert.Throws<PrilaTroException>(() => engine.getNumber(7, 1, 1));
            Assert.Throws<PrilaTroException>(() => engine.setActiveSheet(64));
            Assert.Throws<PelnoTro.PrilaTro.PrilaTroException>(() => face.GetSheetName(5));
            Assert.Equal(2, engine.getSheetCount());
            Assert.Equal(7.0, engine.getNumber(2, 2, 3));
        }

        [Fact]
        public void WritingAFormulaCellIsRefusedUnlessOverwriteIsAllowed()
        {
            Workbook book = new WorkbookRecordLoader().GetWorkbook(Xml);
            book.setActiveSheet(1);

            // Row 2, column 1 of sheet 1 holds the formula v(5), so a plain write to it throws.
            Assert.Throws<OverwriteCellFormulaException>(() => book.setNumber(2, 1, 3.0));
            Assert.Equal(CalcEngine.NUM, book.getCellType(2, 1));

            // A fresh workbook is loaded so the refused write above does not carry over; with
            // overwrite allowed, text replaces that formula.
            book = new WorkbookRecordLoader().GetWorkbook(Xml);
            book.setAllowCellFormulaOverwrite(true);
            book.setText(1, 2, 1, "text");
            Assert.Equal("text", book.getText(1, 2, 1));
        }
    }
}
