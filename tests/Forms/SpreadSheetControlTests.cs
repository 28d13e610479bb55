/*
 * Tests the spreadsheet control on the example form, which shows one tab per sheet, each holding a
 * DataGrid of formatted cell text. The tests read the grids directly, type into cells through the
 * grid's edit box and compare painted pixels. They check that an edit reaches the engine once the
 * grid takes it, that recalculating refreshes the grids, that typing over a formula leaves it in
 * place, and that formula cells use the control's formula background color.
 */
using System.Drawing;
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
        /// <summary>
        /// Takes 1-based sheet coordinates, as the engine uses them, and converts them to the
        /// grid's 0-based indexes. The grid is the first control on the tab page.
        /// </summary>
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
                // Cell (4, 4) holds a row total formula, shown with two decimals.
                Assert.Equal("9.00", Cell(tabs.TabPages[0], 4, 4));

                tabs.SelectedIndex = 1;
                Assert.Equal("0.08", Cell(tabs.TabPages[1], 1, 2));

                tabs.SelectedIndex = 0;
                // Writing to the engine alone leaves the grid unchanged, and it still shows 5.00
                // until Recalc refreshes it.
                control.PrilaTroEngine.SetValue(2, 2, "20");
                Assert.Equal("5.00", Cell(tabs.TabPages[0], 2, 4));
                control.Recalc();
                // Total = quantity * price, and the sum of the totals below.
                Assert.Equal("10.00", Cell(tabs.TabPages[0], 2, 4));
                Assert.Equal("24.00", Cell(tabs.TabPages[0], 5, 4));

                control.Clear();
                // Clear removes every tab page.
                Assert.Empty(tabs.TabPages);
            }
        }

        // Types into a cell as a user does: the cell's edit box gets the text; the grid takes it when the focus leaves.
        private static void Type(DataGrid grid, int row, int col, string text)
        {
            // The grid gets the focus first, so that setting the current cell leaves one edit box
            // focused for Single to find.
            grid.Focus();
            grid.CurrentCell = new DataGridCell(row - 1, col - 1);
            grid.Controls.OfType<TextBox>().Single(box => box.Focused).Text = text;
        }

        [Fact]
        public void WhatIsTypedInTheGridReachesTheEngine()
        {
            using (ExampleForm form = new ExampleForm())
            {
                form.Show();
                KDSpreadSheetControl control = form.Controls.OfType<KDSpreadSheetControl>().Single();
                Button recalc = form.Controls.OfType<Button>().Single();
                TabControl tabs = (TabControl)control.Controls[0];
                DataGrid grid = (DataGrid)tabs.TabPages[0].Controls[0];

                Type(grid, 2, 2, "20");
                // Moving the focus to the button lets the grid take the typed text before the
                // click recalculates.
                recalc.Focus();
                recalc.PerformClick();
                Assert.Equal("20", Cell(tabs.TabPages[0], 2, 2));
                // A quantity of 20 gives a row total of 10.00 and a grand total of 24.00.
                Assert.Equal("10.00", Cell(tabs.TabPages[0], 2, 4));
                Assert.Equal("24.00", Cell(tabs.TabPages[0], 5, 4));

                // Typed over a formula: not written, the formula's result comes back.
                Type(grid, 2, 4, "99");
                recalc.Focus();
                recalc.PerformClick();
                // The cell still shows the formula's 10.00, not the 99 that was typed.
                Assert.Equal("10.00", Cell(tabs.TabPages[0], 2, 4));

                // A tab change and back, with no Recalc, keeps an edit and shows it recomputed.
                Type(grid, 3, 2, "8");
                tabs.Focus();
                tabs.SelectedIndex = 1;
                tabs.SelectedIndex = 0;
                Assert.Equal("8", Cell(tabs.TabPages[0], 3, 2));
                Assert.Equal("10.00", Cell(tabs.TabPages[0], 3, 4));
                // Quantity 8 in row 3 makes that row total 10.00, and the grand total rises from
                // 24.00 to 29.00. That rise of 5 means the row's old total was 5.00.
                Assert.Equal("29.00", Cell(tabs.TabPages[0], 5, 4));
            }
        }

        [Fact]
        public void FormulaCellsArePaintedOnTheFormulaBackgroundColor()
        {
            using (ExampleForm form = new ExampleForm())
            {
                form.Show();
                KDSpreadSheetControl control = form.Controls.OfType<KDSpreadSheetControl>().Single();
                DataGrid grid = (DataGrid)((TabControl)control.Controls[0]).TabPages[0].Controls[0];
                Bitmap shot = new Bitmap(grid.Width, grid.Height);
                grid.DrawToBitmap(shot, new Rectangle(0, 0, grid.Width, grid.Height));
                // A cell's background, right of its left-aligned text.
                System.Func<int, int, int> background = (row, col) =>
                {
                    Rectangle cell = grid.GetCellBounds(row - 1, col - 1);
                    // Sampling 4 pixels in from the right edge, at mid-height, keeps clear of the
                    // grid line on the cell border.
                    return shot.GetPixel(cell.Right - 4, cell.Top + cell.Height / 2).ToArgb();
                };

                // An unset color would make the comparisons below meaningless.
                Assert.False(control.FormulaBackgroundColor.IsEmpty);
                int formula = control.FormulaBackgroundColor.ToArgb();
                // Cells (2, 4) and (5, 2) hold formulas, while (2, 2), (2, 1) and (5, 3) hold
                // typed values and must be painted in another color.
                Assert.Equal(formula, background(2, 4));
                Assert.Equal(formula, background(5, 2));
                Assert.NotEqual(formula, background(2, 2));
                Assert.NotEqual(formula, background(2, 1));
                Assert.NotEqual(formula, background(5, 3));
            }
        }
    }
}
