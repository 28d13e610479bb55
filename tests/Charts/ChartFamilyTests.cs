using System.Drawing;
using valrinex.kavachart.chart;
using valrinex.kavachart.parts;
using Xunit;

namespace Tests.Charts
{
	/// <summary> One case per chart family: two datasets given through the chart's own API, drawn into a
	/// 640x480 bitmap, and a property of the scaled axes or of the drawn pixels that breaks when the
	/// scaling or the drawing breaks. The plot area runs from x 128 to 512 and y 96 to 384 (screen).</summary>
	public class ChartFamilyTests
	{
		private sealed class BitmapGraphics : java.awt.Graphics
		{
			public BitmapGraphics(System.Drawing.Graphics g) : base(g) { }
		}

		private static readonly java.awt.Color First = Gc.colors[0], Second = Gc.colors[1];
		private static readonly string[] Months = { "Jan", "Feb", "Mar", "Apr" };
		private static readonly double[] East = { 3, 7, 12, 5 }, West = { 5, 2, 9, 8 };

		// Midnight of 1 January 2020 (UTC) plus whole days, in milliseconds.
		private static double[] Days(params int[] d)
		{
			double[] v = new double[d.Length];
			for (int i = 0; i < d.Length; i++)
				v[i] = 1577836800000.0 + d[i] * 86400000.0;
			return v;
		}

		private static Bitmap Draw(Chart chart)
		{
			chart.setLegendVisible(true);
			Bitmap bmp = new Bitmap(640, 480);
			using (System.Drawing.Graphics sg = System.Drawing.Graphics.FromImage(bmp))
			{
				sg.Clear(Color.White);
				chart.drawGraph(new BitmapGraphics(sg));
			}
			return bmp;
		}

		// Counts the pixels of one colour (null: any dark pixel, i.e. text and lines) in a rectangle.
		internal static int Count(Bitmap bmp, java.awt.Color c, int x0, int y0, int x1, int y1)
		{
			int n = 0;
			for (int x = x0; x < x1; x++)
				for (int y = y0; y < y1; y++)
				{
					Color p = bmp.GetPixel(x, y);
					if (c == null ? p.R + p.G + p.B < 200 : p.R == c.getRed() && p.G == c.getGreen() && p.B == c.getBlue())
						n++;
				}
			return n;
		}

		// The legend (two icons or line samples and their names) sits below the plot, from y 440 to 470.
		private static void AssertLegend(Bitmap bmp)
		{
			Assert.True(Count(bmp, First, 128, 440, 640, 470) > 10);
			Assert.True(Count(bmp, Second, 128, 440, 640, 470) > 10);
			Assert.True(Count(bmp, null, 128, 440, 640, 470) > 30);
		}

		[Fact]
		public void BarFamilyStacksSticksAndDrawsDepth()
		{
			// Stacked columns: the axis ends on the round step above the largest sum (12 + 9 = 21), and
			// in the third column (centre x 368) the second set sits on the first: 0..12 is y 384..246,
			// 12..21 is y 246..142.
			StackColumnChart stack = new StackColumnChart();
			stack.addDataset("East", East, Months);
			stack.addDataset("West", West);
			Bitmap s = Draw(stack);
			Assert.Equal(0, stack.getYAxis().getAxisStart());
			Assert.Equal(25, stack.getYAxis().getAxisEnd());
			Assert.True(Count(s, First, 360, 260, 376, 380) == 16 * 120);
			Assert.True(Count(s, Second, 360, 150, 376, 240) == 16 * 90);
			Assert.Equal("Mar", ((Axis) stack.getXAxis()).getLabel(2));
			AssertLegend(s);

			// A MixedColumn gives set 0 the right half of each cluster and stacks the others in the
			// left half: in March, East (12) stands right of the centre, West (9) left of it.
			StackColumnChart mixed = new StackColumnChart();
			mixed.setBar(new MixedColumn());
			mixed.addDataset("East", East, Months);
			mixed.addDataset("West", West);
			Bitmap mx = Draw(mixed);
			Assert.Equal(28 * 80, Count(mx, First, 372, 300, 400, 380));
			Assert.Equal(28 * 80, Count(mx, Second, 336, 300, 364, 380));

			// A Pictogram tiles its bars with the set's image (here green squares).
			BarChart pictogram = new BarChart();
			pictogram.setBar(new Pictogram());
			pictogram.addDataset("East", East, Months);
			int[] green = new int[16 * 16];
			for (int i = 0; i < green.Length; i++)
				green[i] = unchecked((int) 0xff00ff00);
			pictogram.getDatasets()[0].getGc().setImage(java.awt.Toolkit.getDefaultToolkit().createImage(
				new java.awt.image.MemoryImageSource(16, 16, java.awt.image.ColorModel.getRGBdefault(), green, 0, 16)));
			Assert.True(Count(Draw(pictogram), java.awt.Color.green, 128, 96, 512, 384) > 16 * 16 * 10);

			// Stacked bars lie along x: the third row's sum reaches past 20 on a 0..25 value axis.
			StackBarChart across = new StackBarChart();
			across.addDataset("East", East, Months);
			across.addDataset("West", West);
			Bitmap a = Draw(across);
			Assert.True(Count(a, Second, 128 + 384 * 20 / 25, 180, 128 + 384 * 20 / 25 + 4, 230) > 0);
			Assert.Equal(0, Count(a, Second, 128 + 384 * 22 / 25, 100, 512, 380));

			// 3D bars draw their top face above the front face: the 12 bar reaches the plot top, its top
			// face rises above it; flat bars stay inside the plot.
			BarChart flat = new BarChart(), deep = new BarChart();
			deep.getGlobals().threeD = true;
			foreach (BarChart b in new[] { flat, deep })
			{
				b.addDataset("East", East, Months);
				b.addDataset("West", West);
			}
			flat.getYAxis().setTitleString("Sales");
			Bitmap f = Draw(flat);
			Assert.Equal(0, Count(f, First, 320, 60, 400, 95));
			// The y axis title, left of the labels, is turned upright: taller than it is wide.
			Rectangle title = Rectangle.Empty;
			for (int x = 0; x < 96; x++)
				for (int y = 96; y < 384; y++)
					if (f.GetPixel(x, y).ToArgb() == Color.Black.ToArgb())
						title = title.IsEmpty ? new Rectangle(x, y, 1, 1) : Rectangle.Union(title, new Rectangle(x, y, 1, 1));
			Assert.True(title.Height > 20 && title.Height > 2 * title.Width);
			Assert.True(Count(Draw(deep), First, 320, 60, 400, 95) > 100);

			// Sticks stand at their dates on a date axis that covers the first and the last date.
			StickBarChart sticks = new StickBarChart();
			sticks.addDataset("East", Days(0, 1, 2, 3), East);
			sticks.addDataset("West", Days(0, 1, 2, 3), West);
			Bitmap st = Draw(sticks);
			AssertLegend(st);
			// Sticks are one-pixel lines, the second set's over the first's: the taller of each pair
			// (5+7+12+8 = 32 of 12 units) covers about 770 pixels; bars would cover thousands.
			Assert.InRange(Count(st, First, 128, 96, 513, 385) + Count(st, Second, 128, 96, 513, 385), 500, 1400);
			Assert.True(sticks.getXAxis().getAxisStart() <= Days(0)[0]);
			Assert.True(sticks.getXAxis().getAxisEnd() >= Days(3)[0]);
		}

		[Fact]
		public void LineAreaAndLabelLineChartsFollowTheirData()
		{
			// Areas stack as the StackAxis scales them: at March (x 368) the first set fills 0..12
			// (y 384..246), the second 12..21 (y 246..142), nothing above.
			BarAreaChart areas = new BarAreaChart();
			areas.addDataset("East", East, Months);
			areas.addDataset("West", West);
			Bitmap b = Draw(areas);
			Assert.Equal(25, areas.getYAxis().getAxisEnd());
			Assert.True(Count(b, First, 366, 260, 370, 380) == 4 * 120);
			Assert.True(Count(b, Second, 366, 150, 370, 240) == 4 * 90);
			Assert.Equal(0, Count(b, Second, 366, 97, 370, 135));
			AssertLegend(b);

			// A label line chart puts the labels on its category axis and scales y from the data.
			LabelLineChart labelled = new LabelLineChart();
			labelled.addDataset("East", East, Months);
			labelled.addDataset("West", West);
			Bitmap l = Draw(labelled);
			Assert.Equal("Apr", ((Axis) labelled.getXAxis()).getLabel(3));
			Assert.Equal(2, labelled.getYAxis().getAxisStart());
			Assert.Equal(12, labelled.getYAxis().getAxisEnd());
			// The category labels are drawn under the axis.
			Assert.True(Count(l, null, 128, 390, 512, 410) > 40);
		}

		[Fact]
		public void DateChartsScaleTheirDateAxesToWholeDays()
		{
			DateLineChart line = new DateLineChart();
			line.addDataset("Up", Days(0, 3, 6, 9), East);
			line.addDataset("Down", Days(0, 3, 6, 9), West);
			Bitmap l = Draw(line);
			Assert.Equal(Days(0)[0], line.getXAxis().getAxisStart());
			Assert.True(line.getXAxis().getAxisEnd() >= Days(9)[0]);
			Assert.Equal("1/1/20", ((Axis) line.getXAxis()).getLabel(0));
			AssertLegend(l);
			// Over years the axis ends on the 1 January after the last date, here 20 January 2026.
			DateLineChart years = new DateLineChart();
			years.addDataset("Up", Days(0, 700, 1400, 2211), East);
			years.addDataset("Down", Days(0, 700, 1400, 2211), West);
			Draw(years);
			Assert.True(years.getXAxis().getAxisEnd() >= Days(2211)[0]);

			// Date bars lie along y; stacked, the value axis ends above the largest sum.
			DateBarChart bars = new DateBarChart();
			DateStackColumnChart columns = new DateStackColumnChart();
			foreach (Chart c in new Chart[] { bars, columns })
			{
				c.addDataset("Up", Days(0, 1, 2, 3), East);
				c.addDataset("Down", Days(0, 1, 2, 3), West);
				AssertLegend(Draw(c));
			}
			Assert.Equal(12, bars.getYAxis().getAxisEnd());
			Assert.True(bars.getXAxis().getAxisStart() < Days(0)[0]);
			Assert.Equal(25, columns.getYAxis().getAxisEnd());
		}

		[Fact]
		public void HiLoChartsScaleFromLowsToHighs()
		{
			// HLOC bars (high, low, close) on the main pane, a line on the other: the hi-lo axis runs
			// from the lowest low to the highest high.
			FinComboChart fin = new FinComboChart();
			fin.dataAllocation[0] = FinComboChart.HLOC;
			fin.addDataset("Stock", Days(0, 3, 6, 9), new double[] { 10, 12, 11, 14 }, new double[] { 6, 8, 7, 9 }, new double[] { 8, 10, 9, 12 });
			fin.addDataset("Avg", Days(0, 3, 6, 9), new double[] { 8, 9, 10, 11 });
			Bitmap f = Draw(fin);
			Assert.Equal(6, fin.getYAxis().getAxisStart());
			Assert.Equal(14, fin.getYAxis().getAxisEnd());
			Assert.True(Count(f, First, 128, 96, 512, 384) > 50);
			Assert.True(Count(f, Second, 128, 96, 512, 384) > 50);

			// Horizontal hi-lo bars span y2..y along the value axis.
			HorizHiLoBarChart hilo = new HorizHiLoBarChart();
			hilo.addDataset("A", new double[] { 0, 1, 2, 3 }, East, West);
			hilo.addDataset("B", new double[] { 0, 1, 2, 3 }, West, East);
			Bitmap h = Draw(hilo);
			Assert.Equal(2, hilo.getYAxis().getAxisStart());
			Assert.Equal(12, hilo.getYAxis().getAxisEnd());
			// Row 2 (9..12) starts at x 128 + 7 * 38.4 = 397, nothing of it left of 390.
			Assert.Equal(0, Count(h, First, 128, 200, 390, 230));
			Assert.True(Count(h, First, 400, 200, 510, 230) > 1000);
			AssertLegend(h);
		}

		[Fact]
		public void GanttBarsRunFromStartToEndOnTheTimeAxis()
		{
			// Y holds the ends, Y2 the starts; the time axis runs from the first start to the last end.
			GanttChart gantt = new GanttChart();
			gantt.addDataset("Plan", Days(4, 8), Days(0, 6), new string[] { "A", "B" });
			gantt.addDataset("Actual", Days(3, 12), Days(1, 10));
			Bitmap g = Draw(gantt);
			Assert.Equal(Days(0)[0], gantt.getYAxis().getAxisStart());
			Assert.Equal(Days(12)[0], gantt.getYAxis().getAxisEnd());
			// Plan (row 0, y 264..334) is idle from day 4 to day 6 (x 256 to 320).
			Assert.True(Count(g, First, 130, 280, 250, 320) > 4000);
			Assert.Equal(0, Count(g, First, 262, 280, 314, 320));
			AssertLegend(g);
		}

		[Fact]
		public void PolarPieSpeedoAndRegressChartsDrawTheirData()
		{
			// Polar: the radius axis ends at the largest value; East's 12 at 180 degrees lies 144
			// pixels left of the centre (320, 240).
			PolarChart polar = new PolarChart();
			polar.addDataset("East", new double[] { 0, 90, 180, 270 }, East);
			polar.addDataset("West", new double[] { 45, 135, 225, 315 }, West);
			Bitmap p = Draw(polar);
			Assert.Equal(12, polar.getYAxis().getAxisEnd());
			Assert.True(Count(p, First, 174, 236, 180, 244) > 0);
			AssertLegend(p);

			// Sector map: each set's area follows its sum (27 against 24).
			SectorMapChart map = new SectorMapChart();
			map.addDataset("East", East, Months);
			map.addDataset("West", West);
			Bitmap m = Draw(map);
			double ratio = (double) Count(m, First, 128, 96, 512, 384) / Count(m, Second, 128, 96, 512, 384);
			Assert.InRange(ratio, 27.0 / 24 * 0.95, 27.0 / 24 * 1.05);
			AssertLegend(m);

			// Speedo: the dial ends at the largest value, whose needle lies along the dial's base
			// (y 384) to the right of the centre.
			SpeedoChart speedo = new SpeedoChart();
			speedo.addDataset("Now", new double[] { 7 });
			speedo.addDataset("Then", new double[] { 4 });
			Bitmap s = Draw(speedo);
			Assert.Equal(7, speedo.getYAxis().getAxisEnd());
			Assert.True(Count(s, First, 330, 380, 500, 388) > 100);
			Assert.True(Count(s, Second, 330, 100, 380, 370) > 100);

			// Regress: East's least-squares line is y = 5.1 + 1.1x, so it starts at y 5.1
			// (screen 384 - 3.1 * 28.8 = 295) and ends at 8.4 (screen 200).
			RegressChart regress = new RegressChart();
			regress.addDataset("East", new double[] { 0, 1, 2, 3 }, East);
			regress.addDataset("West", new double[] { 0, 1, 2, 3 }, West);
			Bitmap r = Draw(regress);
			Assert.True(Count(r, First, 128, 290, 134, 300) > 0);
			Assert.True(Count(r, First, 505, 195, 512, 205) > 0);
			Assert.Equal(0, Count(r, First, 140, 300, 500, 380));
		}

		[Fact]
		public void FormatsAndAxesOfPartsLabelTheScaledAxis()
		{
			LineChart chart = new LineChart();
			chart.addDataset("Up", new double[] { 0, 1, 2, 3 }, new double[] { 0, 3000, 6000, 12000 });
			chart.addDataset("Down", new double[] { 0, 1, 2, 3 }, new double[] { 12000, 6000, 3000, 0 });
			Axis y = (Axis) chart.getYAxis();
			y.setLabelFormat(new SymbolFormat("0.#"));
			Bitmap b = Draw(chart);
			Assert.Equal(12000, y.getAxisEnd());
			Assert.Equal("12T", y.getLabel(y.getAxisEnd(), 0));
			// The value labels are drawn left of the axis.
			Assert.True(Count(b, null, 60, 90, 126, 390) > 60);
			Assert.Equal("5%", new PercentageFormat().format(5.0));
			Assert.Equal("30", new MultipleFormat(10).format(3.0));
			Assert.Equal("$150", new AnotherDollarFormat("0").format(1.5));
			Assert.Equal("-123,456.7", Gc.formattedLabel("-123456.7", Gc.COMMA_FORMAT, 1));
			Assert.Equal("-123", Gc.formattedLabel("-123", Gc.COMMA_FORMAT, 0));

			// A log axis scales to whole decades around the data.
			LineChart log = new LineChart();
			log.addDataset("Up", new double[] { 0, 1, 2, 3 }, new double[] { 2, 30, 400, 900 });
			log.addDataset("Down", new double[] { 0, 1, 2, 3 }, new double[] { 900, 400, 30, 2 });
			log.getYAxis().setLogScaling(true);
			Bitmap l = Draw(log);
			Assert.Equal(0, log.getYAxis().getAxisStart());
			Assert.Equal(3, log.getYAxis().getAxisEnd());
			// 30 sits at log 1.48 of 3: screen y 384 - 1.48 * 96 = 242.
			Assert.True(Count(l, First, 250, 236, 262, 248) > 0);
		}
	}
}
