using System.Linq;
using System.Windows.Forms;
using PelnoTro.PrilaTro;
using PelnoTro.PrilaTro.Tools;
using PelnoTro.PrilaTro.Tools.Example;
using Xunit;

namespace Tests
{
    public class SpreadSheetControlTests
    {
        private static object Cell(TabPage page, int row, int col)
        {
            return ((DataGrid)page.Controls[0])[row - 1, col - 1];
        }

        [Fact]
        public void ShowsATabPerSheetFillsTheChosenSheetAndRecalcs()
        {
            using (ExampleForm form = new ExampleForm())
            {
                form.Show();
                KDSpreadSheetControl control = form.Controls.OfType<KDSpreadSheetControl>().Single();
                TabControl tabs = (TabControl)control.Controls[0];

                Assert.Equal(new[] { "Sheet1", "Sheet2" }, tabs.TabPages.Cast<TabPage>().Select(p => p.Text));
                Assert.Equal("Plums", Cell(tabs.TabPages[0], 4, 1));
                Assert.Equal("9.00", Cell(tabs.TabPages[0], 4, 4));

                tabs.SelectedIndex = 1;
                Assert.Equal("0.08", Cell(tabs.TabPages[1], 1, 2));

                tabs.SelectedIndex = 0;
                control.PrilaTroEngine.SetValue(2, 2, "20");
                Assert.Equal("5.00", Cell(tabs.TabPages[0], 2, 4));
                control.Recalc();
                // Total = quantity * price, and the sum of the totals below.
                Assert.Equal("10.00", Cell(tabs.TabPages[0], 2, 4));
                Assert.Equal("24.00", Cell(tabs.TabPages[0], 5, 4));

                control.Clear();
                Assert.Empty(tabs.TabPages);
            }
        }
    }
}
