using System.Drawing;
using valrinex.kavachart.chart;
using Xunit;

namespace Tests.Charts
{
	/// <summary> Draws a bar chart and a line chart, two datasets each, into bitmaps and checks the
	/// scaled axis range and the pixels the data left.</summary>
	public class ChartTests
	{
		private sealed class BitmapGraphics : java.awt.Graphics
		{
			public BitmapGraphics(System.Drawing.Graphics g) : base(g) { }
		}

		private static Bitmap Draw(Chart chart)
		{
			Bitmap bmp = new Bitmap(640, 480);
			using (System.Drawing.Graphics sg = System.Drawing.Graphics.FromImage(bmp))
				chart.drawGraph(new BitmapGraphics(sg));
			return bmp;
		}

		// Counts the pixels of one colour inside a pixel rectangle.
		private static int Count(Bitmap bmp, java.awt.Color c, int x0, int y0, int x1, int y1)
		{
			int n = 0;
			for (int x = x0; x < x1; x++)
				for (int y = y0; y < y1; y++)
				{
					Color p = bmp.GetPixel(x, y);
					if (p.R == c.getRed() && p.G == c.getGreen() && p.B == c.getBlue())
						n++;
				}
			return n;
		}

		[Fact]
		public void BarAndLineChartsScaleTheirAxesAndDrawEachDataset()
		{
			BarChart bars = new BarChart();
			bars.addDataset("East", new double[] { 3, 7, 12 });
			bars.addDataset("West", new double[] { 5, 2, 9 });
			bars.getYAxis().setTitleString("Sales");
			Bitmap b = Draw(bars);
			// The value axis starts at zero (bar scaling) and ends on the round step above 12.
			Assert.Equal(0, bars.getYAxis().getAxisStart());
			Assert.Equal(12, bars.getYAxis().getAxisEnd());
			Assert.Equal(-0.5, bars.getXAxis().getAxisStart());
			Assert.Equal(2.5, bars.getXAxis().getAxisEnd());
			// The plot area runs from x 128 to 512 and from y 96 to 384 (screen). The third cluster's
			// first bar (12, full height) is drawn in the first colour, the second (9) in the second.
			java.awt.Color first = Gc.colors[0], second = Gc.colors[1];
			Assert.True(Count(b, first, 384, 100, 448, 380) > 2000);
			Assert.True(Count(b, second, 448, 100, 512, 380) > 1500);
			// 12 reaches the top of the plot area, 9 stays below three quarters of it.
			Assert.True(Count(b, first, 384, 97, 512, 110) > 0);
			Assert.Equal(0, Count(b, second, 448, 97, 512, 160));
			// The y axis title, left of the labels, is turned upright: taller than it is wide.
			Rectangle title = Rectangle.Empty;
			for (int x = 0; x < 96; x++)
				for (int y = 96; y < 384; y++)
					if (b.GetPixel(x, y).ToArgb() == Color.Black.ToArgb())
						title = title.IsEmpty ? new Rectangle(x, y, 1, 1) : Rectangle.Union(title, new Rectangle(x, y, 1, 1));
			Assert.True(title.Height > 20 && title.Height > 2 * title.Width);

			LineChart lines = new LineChart();
			lines.addDataset("Up", new double[] { 0, 1, 2, 3 }, new double[] { 1, 2, 3, 4 });
			lines.addDataset("Down", new double[] { 0, 1, 2, 3 }, new double[] { 40, 30, 20, 10 });
			Bitmap l = Draw(lines);
			Assert.Equal(0, lines.getYAxis().getAxisStart());
			Assert.Equal(40, lines.getYAxis().getAxisEnd());
			Assert.Equal(3, lines.getXAxis().getAxisEnd());
			// "Down" starts at the top left of the plot and ends a quarter up (y 312) at the right; "Up"
			// stays in the bottom tenth.
			Assert.True(Count(l, second, 128, 90, 160, 120) > 0);
			Assert.Equal(0, Count(l, second, 128, 320, 512, 380));
			Assert.True(Count(l, first, 128, 350, 512, 384) > 0);
			Assert.Equal(0, Count(l, first, 128, 97, 512, 340));
		}
	}
}
