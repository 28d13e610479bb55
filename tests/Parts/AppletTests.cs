/*
 * Drives the applet as a page would. A stub supplies a document base URL and a FileName parameter,
 * init loads that workbook into a calc engine, and the adapter and sheet viewer then work over
 * that engine. What the viewer paints is checked by counting dark pixels in each cell box of a
 * bitmap. The viewer's counts are compared with those of the expected texts drawn alone at the
 * same spots.
 */
using System.Collections.Generic;
using System.Drawing;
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
                // A parameter with no entry gives null rather than throwing.
                return Parameters.TryGetValue(name, out value) ? value : null;
            }
        }

        [Fact]
        public void LoadsItsFileNameFromTheDocumentBase()
        {
            string path = PartsBook.SaveKdc();
            Host host = new Host();
            // The trailing slash makes the URL name the folder itself, so Parts.kdc sits directly
            // under it.
            host.DocumentBase = new java.net.URL(new System.Uri(System.IO.Path.GetDirectoryName(path) + "/").AbsoluteUri);
            host.Parameters["FileName"] = "Parts.kdc";
            PrilaTroApplet applet = new PrilaTroApplet();
            applet.setStub(host);

            applet.init();
            PrilaTroJSAdapter adapter = applet.getPrilaTroJSAdapter();
            Assert.Equal("Parts", adapter.getWorkbookName());
            // A write through the applet's adapter lands in the applet's own engine at sheet 1,
            // row 1, column 1. An adapter opened by file name afterwards still reads the saved
            // 1.5.
            adapter.setNumberInNamedCellD("Rate", 6);
            Assert.Equal(6.0, applet.getCalcEngine().getNumber(1, 1, 1));
            Assert.Equal(1.5, applet.getNewPrilaTroJSAdapter("Parts.kdc").getNumberFromNamedCell("Rate"));
        }

        private sealed class BitmapGraphics : java.awt.Graphics
        {
            /// <summary>
            /// Wraps a System.Drawing surface so the applet's painting code draws onto the test
            /// bitmap.
            /// </summary>
            public BitmapGraphics(System.Drawing.Graphics g) : base(g) { }
        }

        // Paints on white, text one bit per pixel; gives the dark pixels of each 90 x 20 box (its border left out).
        private static int[,] InkPerCell(System.Action<java.awt.Graphics> paint, int rows, int cols)
        {
            int[,] ink = new int[rows, cols];
            // The extra pixel in each direction fits the last border lines, at x = cols * 90 and y
            // = rows * 20.
            using (Bitmap bmp = new Bitmap(cols * 90 + 1, rows * 20 + 1))
            {
                using (System.Drawing.Graphics sg = System.Drawing.Graphics.FromImage(bmp))
                {
                    sg.Clear(Color.White);
                    // Text pixels are either fully on or off, so the two paintings can be compared
                    // count for count.
                    sg.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
                    paint(new BitmapGraphics(sg));
                }
                for (int x = 0; x < bmp.Width; x++)
                    for (int y = 0; y < bmp.Height; y++)
                    {
                        Color p = bmp.GetPixel(x, y);
                        // Pixels on a multiple of 90 or 20 are borders and are skipped. A pixel is
                        // ink when R + G + B is under 200; for example, pixel (95, 45) adds to
                        // ink[2, 1].
                        if (x % 90 != 0 && y % 20 != 0 && p.R + p.G + p.B < 200)
                            ink[y / 20, x / 90]++;
                    }
            }
            return ink;
        }

        [Fact]
        public void DisplaysTheWorkbookInItsSheetViewer()
        {
            Host host = new Host();
            // TestBook.kdc is read from the folder of the test assembly.
            host.DocumentBase = new java.net.URL(new System.Uri(System.IO.Path.GetDirectoryName(typeof(AppletTests).Assembly.Location) + "/").AbsoluteUri);
            host.Parameters["FileName"] = "TestBook.kdc";
            PrilaTroApplet applet = new PrilaTroApplet();
            applet.setStub(host);
            applet.init();

            applet.displayKDSpreadSheet();

            // The viewer the applet loads by name, shown over the same engine: a dialog whose panel paints Sheet1.
            ISheetViewer viewer = (ISheetViewer)java.lang.Class.forName("belnotix.calc.tools.SpreadSheetPanel").newInstance();
            viewer.displayKDSheetViewer(null, applet.getCalcEngine());
            java.awt.Container dialog = ((java.awt.Panel)viewer).getParent();
            Assert.IsType<java.awt.Dialog>(dialog);
            Assert.True(dialog.isVisible());
            // Sheet1 is 10 rows by 4 columns, with a header row and a row-number column around them. Each box
            // named below holds as much ink as its text drawn alone; C5 is blank.
            (int row, int col, string text)[] cells = { (0, 1, "A"), (0, 4, "D"), (1, 0, "1"), (2, 1, "Apples"), (2, 4, "5.00"), (5, 4, "19.00") };
            // The 11 rows are the header row plus 10 data rows, and the 5 columns are the
            // row-number column plus A to D.
            int[,] shown = InkPerCell(dialog.paint, 11, 5);
            // Each expected text is drawn at 3 pixels right and 15 down from its box's corner,
            // giving the reference count for that box.
            int[,] alone = InkPerCell(g => { foreach (var c in cells) g.drawString(c.text, c.col * 90 + 3, c.row * 20 + 15); }, 11, 5);
            foreach (var c in cells)
                Assert.True(alone[c.row, c.col] > 0 && shown[c.row, c.col] == alone[c.row, c.col], c.text);
            // Box [5, 3] is row 5 under column C, that is, cell C5.
            Assert.Equal(0, shown[5, 3]);
        }

        [Fact]
        public void AWorkbookThatCannotBeReadLeavesNoEngine()
        {
            Host host = new Host();
            // The temp folder does not hold the named file, so init cannot read a workbook.
            host.DocumentBase = new java.net.URL(new System.Uri(System.IO.Path.GetTempPath()).AbsoluteUri);
            host.Parameters["FileName"] = "applet-missing.kdc";
            PrilaTroApplet applet = new PrilaTroApplet();
            applet.setStub(host);

            applet.init();
            // After the failed load there is no engine and the applet has zero width. Asking it to
            // display the sheet throws a PrilaTroException with the message checked below.
            Assert.Null(applet.getCalcEngine());
            Assert.Equal(0, applet.getSize().width);
            PrilaTroException error = Assert.Throws<PrilaTroException>(() => applet.displayKDSpreadSheet());
            Assert.Equal("Calculation engine not loaded.", error.getMessage());
        }
    }
}
