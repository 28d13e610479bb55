using System.Collections.Generic;
using Spreadsheet.calc;
using Xunit;

namespace Tests
{
    public class AppletTests
    {
        /// <summary>What a browser gives an applet: its page's folder and its param tags.</summary>
        private sealed class Host : java.applet.AppletStub
        {
            internal readonly Dictionary<string, string> Parameters = new Dictionary<string, string>();
            internal java.net.URL DocumentBase;

            public java.net.URL getDocumentBase() { return DocumentBase; }
            public string getParameter(string name)
            {
                string value;
                return Parameters.TryGetValue(name, out value) ? value : null;
            }
        }

        [Fact]
        public void LoadsItsFileNameFromTheDocumentBase()
        {
            string path = PartsBook.SaveKdc();
            Host host = new Host();
            host.DocumentBase = new java.net.URL(new System.Uri(System.IO.Path.GetDirectoryName(path) + "/").AbsoluteUri);
            host.Parameters["FileName"] = "Parts.kdc";
            PrilaTroApplet applet = new PrilaTroApplet();
            applet.setStub(host);

            applet.init();
            PrilaTroJSAdapter adapter = applet.getPrilaTroJSAdapter();
            Assert.Equal("Parts", adapter.getWorkbookName());
            adapter.setNumberInNamedCellD("Rate", 6);
            Assert.Equal(6.0, applet.getCalcEngine().getNumber(1, 1, 1));
            Assert.Equal(1.5, applet.getNewPrilaTroJSAdapter("Parts.kdc").getNumberFromNamedCell("Rate"));

            PrilaTroException error = Assert.Throws<PrilaTroException>(() => applet.displayKDSpreadSheet());
            Assert.Equal("Error displaying SpreadSheet, please include the prilaTroTools.jar in the classpath.", error.getMessage());
        }

        [Fact]
        public void AWorkbookThatCannotBeReadLeavesNoEngine()
        {
            Host host = new Host();
            host.DocumentBase = new java.net.URL(new System.Uri(System.IO.Path.GetTempPath()).AbsoluteUri);
            host.Parameters["FileName"] = "applet-missing.kdc";
            PrilaTroApplet applet = new PrilaTroApplet();
            applet.setStub(host);

            applet.init();
            Assert.Null(applet.getCalcEngine());
            Assert.Equal(0, applet.getSize().width);
            PrilaTroException error = Assert.Throws<PrilaTroException>(() => applet.displayKDSpreadSheet());
            Assert.Equal("Calculation engine not loaded.", error.getMessage());
        }
    }
}
