/*
 * Drives the graph form by checking its label, scroll bar and chart at the start, then raising the
 * bar's Scroll event the way a drag does. It then checks that the label and both chart series show
 * the workbook's values for the new slider setting. The legends are compared with labels read by a
 * separate engine from the same workbook file, so the form must take its series names from those
 * named cells.
 */
using System.Reflection;
using System.Windows.Forms;
using GraphVB;
using PelnoTro.PrilaTro;
using SoftwareFX.ChartFX.Lite;
using Xunit;

namespace Tests
{
    public class GraphFormTests
    {
        [Fact]
        public void ScrollingWritesSliderValueAndTheChartShowsTheRecalculatedSeries()
        {
            using (Form1 form = new Form1())
            {
                form.Show();
                Chart chart = (Chart)form.Controls["Chart1"];
                HScrollBar bar = (HScrollBar)form.Controls["HScrollBar1"];
                // The label shows the slider value divided by 100: 50 shows as 0.5, and 20 as 0.2.
                Assert.Equal("0.5", form.Controls["Label1"].Text);
                Assert.Equal(50, bar.Value);
                // Series 0 at x = 1 with the slider at 50 is 1 * 50 / 10 = 5.
                Assert.Equal(5, chart.Value[0, 0], 9);

                // Scroll is raised as a drag of the bar raises it, through the bar's OnScroll.
                typeof(ScrollBar).GetMethod("OnScroll", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(bar, new object[] { new ScrollEventArgs(ScrollEventType.ThumbPosition, 20) });

                // Y1 = x * SliderValue / 10 and Y2 = 100 - x * x * SliderValue / 100 for x = 1..10.
                Assert.Equal("0.2", form.Controls["Label1"].Text);
                for (int x = 1; x <= 10; x++)
                {
                    // At x = 3, Y1 is 3 * 20 / 10 = 6 and Y2 is 100 - 9 * 20 / 100 = 98.2.
                    Assert.Equal(x * 20 / 10.0, chart.Value[0, x - 1], 9);
                    Assert.Equal(100 - x * x * 20 / 100.0, chart.Value[1, x - 1], 9);
                }
                PrilaTroEngine workbook = new PrilaTroEngine();
                workbook.FileName = "Graphs.kdc";
                Assert.Equal(workbook.GetTextFromNamedCell("Y1Label"), chart.SerLeg[0]);
                Assert.Equal(workbook.GetTextFromNamedCell("Y2Label"), chart.SerLeg[1]);
            }
        }
    }
}
