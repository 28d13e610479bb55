/*
 * Checks that a workbook built from its XML records can save its cell values and load them into a
 * fresh copy built from the same XML. The values travel as a file, as an encoded string and as the
 * value getState returns, and names holding markup characters are checked to survive. Further
 * tests write the kdc file and open it through the engine factory's path, URL and stream
 * overloads. They also check the errors for an unsupported or corrupt file, month rolling on a
 * calendar, and date parsing with format-driven text.
 */
using Spreadsheet.calc;
using Xunit;

namespace Tests
{
    public class StateTests
    {
        // Styles: i id, f format. Cells: t 2 number, 1 text; s the style id.
        private const string Xml =
            "<workbook n=\"Book\" v=\"5.1\">" +
            "<style i=\"1\" f=\"m/d/yyyy\"/>" +
            "<style i=\"2\" f=\"#,##0.00\"/>" +
            "<sheet n=\"First\" p=\"1\" r=\"1\" c=\"1\" s=\"10\" d=\"4\"/>" +
            "<c r=\"1\" c=\"1\" t=\"2\" v=\"2.5\"/>" +
            "<c r=\"1\" c=\"2\" t=\"1\" v=\"hello\"/>" +
            "<c r=\"2\" c=\"1\" t=\"2\" v=\"0\" s=\"1\"/>" +
            "<c r=\"2\" c=\"2\" t=\"2\" v=\"1234.5\" s=\"2\"/>" +
            "<sheet n=\"Second\" p=\"2\" r=\"1\" c=\"1\" s=\"3\" d=\"3\"/>" +
            "<c r=\"1\" c=\"1\" t=\"2\" v=\"7\"/>" +
            "</workbook>";

        /// <summary>
        /// Each call parses the XML again. Every test therefore starts from the XML values, and a
        /// fresh copy starts from them too, not from the earlier edits.
        /// </summary>
        private static Workbook Load()
        {
            return new WorkbookRecordLoader().GetWorkbook(Xml);
        }

        internal static string TempPath(string extension)
        {
            // A new GUID in each name keeps tests from sharing a temporary file; the caller
            // deletes the file when done.
            return System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.Guid.NewGuid().ToString("N") + extension);
        }

        [Fact]
        public void SavedStateLoadsIntoAFreshCopyOfTheWorkbook()
        {
            Workbook book = Load();
            // The text holds an ampersand and angle brackets, so the round trip checks that the
            // saved state escapes markup.
            book.setText(1, 1, 2, "a & <b>");
            book.setNumber("Second", 1, 1, 9.5);
            // Sheet 1 has no row 3 in the XML, so this creates a cell that only the saved state
            // can carry into the fresh copy.
            book.setBoolean(1, 3, 1, true);
            // This cell has a value in the XML. The state must record that it was cleared, or the
            // fresh copy would keep 2.5 from the XML.
            book.clearCell(1, 1, 1);
            string path = TempPath(".xml");
            book.saveState(new java.io.File(path));

            Workbook fresh = Load();
            fresh.loadState(new java.io.File(path));
            System.IO.File.Delete(path);

            Assert.Equal("a & <b>", fresh.getText(1, 1, 2));
            Assert.Equal(9.5, fresh.getNumber("Second", 1, 1));
            Assert.True(fresh.getBoolean(1, 3, 1));
            Assert.Equal(CalcEngine.EMPTY, fresh.getCellType(1, 1, 1));
            // This cell was never edited, so the fresh copy keeps its XML value.
            Assert.Equal(1234.5, fresh.getNumber(1, 2, 2));
        }

        [Fact]
        public void EncodedStateRoundTrips()
        {
            Workbook book = Load();
            book.setNumber(1, 1, 1, 3.25);
            book.setValue(2, 2, 2, "text");
            string encoded = book.saveEncodedState();
            // The encoded form holds no '<', so it is not plain markup.
            Assert.DoesNotContain("<", encoded);

            Workbook fresh = Load();
            fresh.loadEncodedState(encoded);
            Assert.Equal(3.25, fresh.getNumber(1, 1, 1));
            Assert.Equal("text", fresh.getText(2, 2, 2));
        }

        [Fact]
        public void NamesWithMarkupCharactersRoundTripThroughStateAndXmlProcessing()
        {
            const string xml = "<workbook n=\"A&amp;B\" v=\"5.1\">" +
                "<sheet n=\"P&amp;L\" p=\"1\" r=\"1\" c=\"1\" s=\"5\" d=\"5\"/>" +
                "<c r=\"1\" c=\"1\" t=\"2\" v=\"1\"/></workbook>";
            Workbook book = new WorkbookRecordLoader().GetWorkbook(xml);
            book.setNumber(1, 1, 1, 9.5);
            Workbook fresh = new WorkbookRecordLoader().GetWorkbook(xml);
            // The value from getState loads directly, without going through a file.
            fresh.loadState(book.getState());
            Assert.Equal(9.5, fresh.getNumber(1, 1, 1));

            // The output spec asks for sheet 1, cell (1, 1) as text. The reply repeats the
            // workbook and sheet names with their ampersands escaped again.
            string output = fresh.processXMLState("<processXML><input/><outputSpec><sheet p=\"1\"/>" +
                "<c r=\"1\" c=\"1\" t=\"1\"/></outputSpec></processXML>");
            Assert.Contains("<workbook n=\"A&amp;B\"", output);
            Assert.Contains("<sheet n=\"P&amp;L\" p=\"1\">", output);
        }

        [Fact]
        public void SavedKdcLoadsThroughGetCalcEngine()
        {
            string path = TempPath(".kdc");
            Workbook.SaveKdc(Xml, new java.io.FileOutputStream(path));
            byte[] bytes = System.IO.File.ReadAllBytes(path);
            // The first two bytes must not be 'P' 'K', the zip signature, so the saved kdc file is
            // not a zip container.
            Assert.False(bytes[0] == (byte)'P' && bytes[1] == (byte)'K');

            CalcEngine engine = CalcEngine.getCalcEngine(path);
            Assert.Equal(path, engine.getFileName());
            Assert.Equal(2, engine.getSheetCount());
            Assert.Equal(2.5, engine.getNumber(1, 1, 1));
            Assert.Equal("hello", engine.getText(1, 1, 2));

            // AbsoluteUri turns the path into a file URL, so the string overload also accepts
            // URLs, as well as plain paths and streams.
            CalcEngine fromUrl = CalcEngine.getCalcEngine(new System.Uri(path).AbsoluteUri);
            Assert.Equal(7.0, fromUrl.getNumber("Second", 1, 1));
            CalcEngine fromStream = CalcEngine.getCalcEngine(new java.io.FileInputStream(path));
            Assert.Equal("Book", fromStream.getWorkbookName());
            System.IO.File.Delete(path);
        }

        [Fact]
        public void TheOneSlashFileUrlLoads()
        {
            string path = TempPath(".kdc");
            Workbook.SaveKdc(Xml, new java.io.FileOutputStream(path));

            // Prefixing only "file:" gives the short URL form with no '//' after the scheme, and
            // the loader still opens it.
            CalcEngine engine = CalcEngine.getCalcEngine("file:" + path);
            // The file is deleted before any value is read, so the engine has taken in the whole
            // content while loading.
            System.IO.File.Delete(path);
            Assert.Equal(2.5, engine.getNumber(1, 1, 1));
        }

        [Fact]
        public void BadFilesAreRefused()
        {
            // A name with an unsupported extension fails with its own message, distinct from the
            // one for an unreadable file.
            java.io.IOException wrongType = Assert.Throws<java.io.IOException>(() => CalcEngine.getCalcEngine("book.xls"));
            Assert.Equal("File type not supported.", wrongType.getMessage());

            string path = TempPath(".kdc");
            // Eight bytes that make no workbook, under a supported extension, give the message
            // that names the path.
            System.IO.File.WriteAllBytes(path, new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 });
            java.io.IOException corrupt = Assert.Throws<java.io.IOException>(() => CalcEngine.getCalcEngine(path));
            System.IO.File.Delete(path);
            Assert.Equal("Difficulty opening: " + path, corrupt.getMessage());
        }

        [Fact]
        public void AddingAMonthKeepsTheDayWithinTheMonth()
        {
            // Months count from 0: 31 January 2004 and 2005.
            RollingCalendar leap = new RollingCalendar(2004, 0, 31);
            // Adding a month to day 31 lands in the next month with the day held to that month's
            // last day: 29 in a leap year, 28 otherwise.
            leap.add(java.util.Calendar.MONTH, 1);
            RollingCalendar common = new RollingCalendar(2005, 0, 31);
            common.add(java.util.Calendar.MONTH, 1);

            Assert.Equal(1, leap.get(java.util.Calendar.MONTH));
            Assert.Equal(29, leap.get(java.util.Calendar.DAY_OF_MONTH));
            Assert.Equal(28, common.get(java.util.Calendar.DAY_OF_MONTH));
        }

        [Fact]
        public void DatesAreReadFromTextAndShownThroughTheCellFormat()
        {
            Workbook book = Load();
            book.setDate(1, 3, 1, "1/15/2004");
            // Serials count whole days, so a date alone is a whole number. Below, 18:00 adds 18 /
            // 24 = 0.75, giving 38001.75.
            Assert.Equal(38001.0, book.getNumber(1, 3, 1));
            EDate date = book.getDate(1, 3, 1);
            Assert.Equal(2004, date.getYear());
            Assert.Equal(15, date.getDay());
            book.setDate(1, 3, 2, "Feb 29 1900");
            // Text with the month name first also parses, and this one maps to serial 60.
            Assert.Equal(60.0, book.getNumber(1, 3, 2));

            book.setValue(1, 3, 3, "1/15/2004 18:00");
            Assert.Equal(38001.75, book.getNumber(1, 3, 3));
            // Text that starts with a number but is neither a number nor a date is stored as text.
            book.setValue(1, 3, 4, "15 apples");
            Assert.Equal(CalcEngine.TXT, book.getCellType(1, 3, 4));

            // EDate takes 1-based months, unlike the 0-based months of RollingCalendar above, so 3
            // is March.
            book.setDate(1, 2, 1, new EDate(2004, 3, 7));
            // Cell (2, 1) has style 1 (m/d/yyyy), which drops leading zeros. Cell (2, 2) has style
            // 2 (#,##0.00), which gives a thousands separator and two decimals.
            Assert.Equal("3/7/2004", book.getFormattedText(1, 2, 1));
            Assert.Equal("1,234.50", book.getFormattedText(1, 2, 2));
        }
    }
}
