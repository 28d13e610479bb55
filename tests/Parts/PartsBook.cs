using Spreadsheet.calc;

namespace Tests
{
    /// <summary>The small workbook the pool, adapter, applet and web helper tests work on, built from its XML.</summary>
    internal static class PartsBook
    {
        // Sheet Data: a 2 x 2 block of numbers (named Grid), a 2 x 2 block of labels beside it (Labels), a marked-up text and a
        // boolean in row 3; Rate names the first number.
        internal const string Xml =
            "<workbook n=\"Parts\" v=\"5.1\">" +
            "<sheet n=\"Data\" p=\"1\" r=\"1\" c=\"1\" s=\"3\" d=\"4\"/>" +
            "<c r=\"1\" c=\"1\" t=\"2\" v=\"1.5\"/>" +
            "<c r=\"1\" c=\"2\" t=\"2\" v=\"2\"/>" +
            "<c r=\"2\" c=\"1\" t=\"2\" v=\"3\"/>" +
            "<c r=\"2\" c=\"2\" t=\"2\" v=\"4\"/>" +
            "<c r=\"1\" c=\"3\" t=\"1\" v=\"north\"/>" +
            "<c r=\"1\" c=\"4\" t=\"1\" v=\"east\"/>" +
            "<c r=\"2\" c=\"3\" t=\"1\" v=\"south\"/>" +
            "<c r=\"2\" c=\"4\" t=\"1\" v=\"west\"/>" +
            "<c r=\"3\" c=\"1\" t=\"1\" v=\"&lt;b&gt;Tom&apos;s&lt;/b&gt;\"/>" +
            "<c r=\"3\" c=\"2\" t=\"4\" v=\"true\"/>" +
            "<nr n=\"Grid\" p=\"1\" r=\"1\" c=\"1\" s=\"2\" d=\"2\"/>" +
            "<nr n=\"Labels\" p=\"1\" r=\"1\" c=\"3\" s=\"2\" d=\"4\"/>" +
            "<nc n=\"Rate\" p=\"1\" r=\"1\" c=\"1\"/>" +
            "</workbook>";

        /// <summary>Saves the workbook as Parts.kdc, through the engine's save path, in a new folder; gives the file's path.</summary>
        internal static string SaveKdc()
        {
            string folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "parts-" + System.Guid.NewGuid().ToString("N"));
            System.IO.Directory.CreateDirectory(folder);
            string path = System.IO.Path.Combine(folder, "Parts.kdc");
            Workbook.SaveKdc(Xml, new java.io.FileOutputStream(path));
            return path;
        }

        internal static Workbook Load()
        {
            Workbook book = new WorkbookRecordLoader().GetWorkbook(Xml);
            book.setActiveSheet(1);
            return book;
        }
    }
}
