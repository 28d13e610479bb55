using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using valrinex.kavachart.applet;
using valrinex.kavachart.chart;
using valrinex.kavachart.contrib;
using valrinex.kavachart.finance;
using Xunit;

namespace Tests.Charts
{
	/// <summary> The applets and the bean as a host runs them: parameters, a data folder with a small
	/// CSV, init, then a paint into a bitmap. Per family, the datasets the reader built and one
	/// property of the drawn image; then the parameter parser's options and its error path.</summary>
	public class AppletTests : IDisposable
	{
		private readonly string folder = Path.Combine(Path.GetTempPath(), "applet-tests-" + Guid.NewGuid().ToString("N"));

		public AppletTests() { Directory.CreateDirectory(folder); }

		public void Dispose() { Directory.Delete(folder, true); }

		private sealed class Stub : java.applet.AppletStub
		{
			private readonly Dictionary<string, string> parameters;
			private readonly java.net.URL baseURL;

			public Stub(Dictionary<string, string> parameters, java.net.URL baseURL)
			{
				this.parameters = parameters;
				this.baseURL = baseURL;
			}

			public java.net.URL getDocumentBase() { return baseURL; }
			public string getParameter(string name) { string v; return parameters.TryGetValue(name, out v) ? v : null; }
		}

		private java.net.URL FolderURL()
		{
			return new java.net.URL(new Uri(folder + Path.DirectorySeparatorChar).AbsoluteUri);
		}

		private void Write(string name, string text) { File.WriteAllText(Path.Combine(folder, name), text); }

		// "name=value" pairs, separated by '|'.
		private static Dictionary<string, string> Params(string list)
		{
			Dictionary<string, string> d = new Dictionary<string, string>();
			foreach (string p in list.Split('|'))
				d[p.Substring(0, p.IndexOf('='))] = p.Substring(p.IndexOf('=') + 1);
			return d;
		}

		private T Init<T>(string parameters) where T : java.applet.Applet, new()
		{
			T applet = new T();
			applet.setStub(new Stub(Params(parameters), FolderURL()));
			applet.setSize(640, 400);
			applet.init();
			return applet;
		}

		private static Bitmap Paint(java.applet.Applet applet)
		{
			Bitmap bmp = new Bitmap(640, 400);
			using (Graphics g = Graphics.FromImage(bmp))
			{
				g.Clear(Color.White);
				applet.paint(new JSharpGraphics(g));
			}
			return bmp;
		}

		private static double Day(int year, int month, int day)
		{
			// Local midnight, as a date format without a zone reads it.
			return new DateTimeOffset(new DateTime(year, month, day, 0, 0, 0, DateTimeKind.Local)).ToUnixTimeMilliseconds();
		}

		[Fact]
		public void DateAppReadsOneDatasetPerColumnAndDrawsIt()
		{
			Write("sales.csv", "2003-01-01,10,4\n2003-02-01,30,6\n\n2003-03-01,20,8\n");
			dateLineApp app = Init<dateLineApp>("dataURL=sales.csv|inputDateFormat=yyyy-MM-dd|dataset1Name=South");
			Dataset[] sets = app.chart.getDatasets();
			Assert.Equal(new[] { Day(2003, 1, 1), Day(2003, 2, 1), Day(2003, 3, 1) }, sets[0].getXValues());
			Assert.Equal(new[] { 10.0, 30, 20 }, sets[0].getYValues());
			Assert.Equal(new[] { 4.0, 6, 8 }, sets[1].getYValues());
			Assert.Equal("South", sets[1].getName());
			Assert.Null(sets[2]);
			// Both lines are drawn inside the plot area.
			Bitmap bmp = Paint(app);
			Assert.True(ChartFamilyTests.Count(bmp, Gc.colors[0], 130, 80, 510, 320) > 50);
			Assert.True(ChartFamilyTests.Count(bmp, Gc.colors[1], 130, 80, 510, 320) > 50);
		}

		[Fact]
		public void IndividualColorsGiveEachBarItsOwnColour()
		{
			Write("sales.csv", "2003-01-01,10\n2003-02-01,20\n2003-03-01,15\n");
			string parameters = "dataURL=sales.csv|inputDateFormat=yyyy-MM-dd|individualColors=true|legendOn=true|dataset0Labels=Jan,Feb,Mar";
			foreach (DateApp app in new DateApp[] { Init<dateColumnApp>(parameters), Init<dateStackColumnApp>(parameters) })
			{
				Bitmap bmp = Paint(app);
				// Each bar in its point's colour, which the legend below the plot shows too.
				foreach (int i in new[] { 0, 1 })
				{
					java.awt.Color c = app.chart.getDatasets()[0].getDataElementAt(i).getGc().getFillColor();
					Assert.True(ChartFamilyTests.Count(bmp, c, 130, 60, 510, 320) > 100);
					Assert.True(ChartFamilyTests.Count(bmp, c, 0, 340, 640, 400) > 10);
				}
			}
		}

		[Fact]
		public void DiscontinuousLineBreaksAtAGap()
		{
			disLineApp app = Init<disLineApp>("dataset0xValues=0,1,2,3,4|dataset0yValues=5,5,,5,5|yAxisStart=0|yAxisEnd=10|xAxisStart=0|xAxisEnd=4");
			Dataset set = app.chart.getDatasets()[0];
			Assert.Equal(double.NegativeInfinity, set.getDataElementAt(2).getY());
			Assert.Equal("D", set.getDataElementAt(2).getLabel());
			Assert.Null(set.getDataElementAt(1).getLabel());
			// The line runs over x 0..1 and 3..4 but nothing is drawn over the middle of the gap.
			Bitmap bmp = Paint(app);
			int left = (int) (app.chart.getPlotarea().getLlX() * 640), right = (int) (app.chart.getPlotarea().getUrX() * 640);
			int quarter = (right - left) / 4;
			Assert.True(ChartFamilyTests.Count(bmp, Gc.colors[0], left + 5, 60, left + quarter - 5, 340) > 10);
			Assert.Equal(0, ChartFamilyTests.Count(bmp, Gc.colors[0], left + quarter * 3 / 2, 60, left + quarter * 5 / 2, 340));
		}

		[Fact]
		public void FinComboReaderTakesHighLowCloseForAnHlocSet()
		{
			Write("combo.csv", "2003-05-01,12,8,10,40,45.8\n2003-05-02,14,9,13,60,51.6\n");
			finComboApp app = Init<finComboApp>("dataURL=combo.csv|inputDateFormat=yyyy-MM-dd|dataset0Type=HLOC|dataset1Type=Stick|dataset2Type=Line");
			Dataset[] sets = app.chart.getDatasets();
			Assert.Equal(new[] { 12.0, 14 }, sets[0].getYValues());
			Assert.Equal(8.0, sets[0].getDataElementAt(0).getY2());
			Assert.Equal(13.0, sets[0].getDataElementAt(1).getY3());
			Assert.Equal(new[] { 40.0, 60 }, sets[1].getYValues());
			Assert.Equal(double.NegativeInfinity, sets[1].getDataElementAt(0).getY2());
			Assert.Null(sets[3]);
			// The volume sticks are drawn in the second set's colour.
			Assert.True(ChartFamilyTests.Count(Paint(app), Gc.colors[1], 0, 0, 640, 400) > 100);
			// Each pane's y labels stand a label and a half high apart, not one per unit.
			int height = java.awt.Toolkit.getDefaultToolkit().getFontMetrics(app.chart.getGlobals().getDefaultFont()).getHeight();
			foreach (Axis y in new[] { (Axis) app.chart.getYAxis(), (Axis) ((FinComboChart) app.chart).stickYAxis })
				Assert.True(y.whereOnAxis(1, 1) - y.whereOnAxis(0, 1) >= height * 3 / 2);
			// The middle (line) pane hides its end labels, and still shows two or more.
			Axis middle = (Axis) ((FinComboChart) app.chart).lineYAxis;
			int shown = 0;
			for (int i = 0; i <= middle.numLabels; i++)
				if (middle.getLabel(i) != " ")
					shown++;
			Assert.True(shown >= 2);
		}

		[Fact]
		public void GanttReaderMakesARowPerTaskWithTheLineLabels()
		{
			Write("gantt.csv", "first,2003-01-06,2003-02-14,2003-02-10,2003-04-04\nsecond,2003-03-03,2003-03-14,2003-04-14,2003-04-25\n");
			ganttApp app = Init<ganttApp>("dataURL=gantt.csv|inputDateFormat=yyyy-MM-dd");
			Dataset[] sets = app.chart.getDatasets();
			Assert.Null(sets[2]);
			// Y holds each period's end, Y2 its start.
			Assert.Equal(Day(2003, 2, 14), sets[0].getDataElementAt(0).getY());
			Assert.Equal(Day(2003, 1, 6), sets[0].getDataElementAt(0).getY2());
			Assert.Equal(Day(2003, 4, 25), sets[1].getDataElementAt(1).getY());
			Assert.Equal("second", sets[1].getDataElementAt(1).getLabel());
			// The time axis spans the first start to the last end; the bars are drawn.
			Bitmap bmp = Paint(app);
			Assert.True(app.chart.getYAxis().getAxisStart() <= Day(2003, 1, 6));
			Assert.True(app.chart.getYAxis().getAxisEnd() >= Day(2003, 4, 25));
			Assert.True(ChartFamilyTests.Count(bmp, Gc.colors[1], 130, 80, 510, 320) > 500);
		}

		private const string StockParameters = "dataURL=stock.csv|inputDateFormat=yyyy-MM-dd|dataset0Type=candle|dataset1Type=stick|dataset1Window=1"
			+ "|dataset2Type=line|window0DisplayEndValue=true|window1ThresholdLineValues=100|indicatorThreshold=10";

		private void WriteStock()
		{
			// Date, open, high, low, close, volume, average.
			Write("stock.csv", "2003-06-02,10,12,9,11,100,11\n2003-06-03,11,13,10,12,150,11.5\n2003-06-04,12,12,8,9,50,10.7\n"
				+ "2003-06-05,9,11,8,10,140,10.5\n2003-06-06,10,11,9,10.5,95,10.5\n");
		}

		[Fact]
		public void FinanceAppletBuildsCandlesAndBuySellMarkers()
		{
			WriteStock();
			ChartApplet app = Init<ChartApplet>(StockParameters + "|titleString=Stock|topMargin=30");
			Dataset[] sets = app.chart.getDatasets();
			CandlestickDatum candle = (CandlestickDatum) sets[0].getDataElementAt(1);
			Assert.Equal(new[] { 11.0, 13, 10, 12 }, new[] { candle.getOpen(), candle.getHigh(), candle.getLow(), candle.getClose() });
			Assert.Equal(150.0, sets[1].getDataElementAt(1).getY());
			Assert.Equal(10.5, sets[2].getDataElementAt(4).getY());
			Assert.Same(sets[1], ((CandlestickComboChart) app.chart).chartWindow(1).stickDatasets[0]);
			// The band is 90..110. The first volume (100) is not above it, so 150 gives no sell; then
			// buy at 50 (below 90), sell at 140; 95 is inside the band.
			Assert.Equal(2, app.indicators.data.size());
			Assert.Equal(-1.0, ((Datum) app.indicators.data.elementAt(0)).getY2());
			Assert.Equal(2.0, ((Datum) app.indicators.data.elementAt(0)).getX());
			Assert.Equal(1.0, ((Datum) app.indicators.data.elementAt(1)).getY2());
			Bitmap bmp = Paint(app);
			Assert.True(ChartFamilyTests.Count(bmp, Gc.colors[2], 0, 0, 640, 400) > 20);
			// The top margin keeps the legend (line samples in the set colours) below the title.
			Assert.True(ChartFamilyTests.Count(bmp, java.awt.Color.black, 0, 0, 640, 30) > 5);
			Assert.Equal(0, ChartFamilyTests.Count(bmp, Gc.colors[0], 0, 0, 640, 30) + ChartFamilyTests.Count(bmp, Gc.colors[2], 0, 0, 640, 30));
		}

		[Fact]
		public void FinanceAppletDrawsAFewMinutesOfData()
		{
			// No minute is a multiple of 5, and the data ends before the hour turns.
			Write("minutes.csv", "2003-06-02 10:01,10,12,9,11,100,11\n2003-06-02 10:02,11,13,10,12,150,11.5\n"
				+ "2003-06-02 10:03,12,12,8,9,50,10.7\n2003-06-02 10:04,9,11,8,10,140,10.5\n");
			ChartApplet app = Init<ChartApplet>(StockParameters.Replace("stock.csv", "minutes.csv").Replace("yyyy-MM-dd", "yyyy-MM-dd HH:mm"));
			Bitmap bmp = Paint(app);
			Assert.True(ChartFamilyTests.Count(bmp, Gc.colors[2], 0, 0, 640, 400) > 20);
		}

		[Fact]
		public void BeanDrawnByJSharpRendererIsSavedAsPng()
		{
			WriteStock();
			ChartImageBean bean = new ChartImageBean();
			bean.setBaseURL(FolderURL());
			foreach (KeyValuePair<string, string> p in Params(StockParameters))
				bean.setProperty(p.Key, p.Value);
			bean.init();
			bean.getChart().resize(640, 400);
			Assert.Equal(2, bean.indicators.data.size());
			JSharpRenderer renderer = new JSharpRenderer();
			renderer.draw(bean.getChart(), bean);
			renderer.saveChart(folder, "bean.png");
			renderer.dispose();
			using (Bitmap png = new Bitmap(Path.Combine(folder, "bean.png")))
			{
				Assert.Equal(640, png.Width);
				// The end value of the average (10.50) is written in its line colour right of the plot.
				Assert.True(ChartFamilyTests.Count(png, Gc.colors[2], 500, 0, 640, 400) > 10);
			}
		}

		[Fact]
		public void ScrollingAreaScrollBarMovesTheVisibleWindow()
		{
			Write("area.txt", "1,2,3,4,5,6,7,8,9,10,11,12\n2,2,2,2,2,2,2,2,2,2,2,2\n");
			scrollingArea app = Init<scrollingArea>("dataURL=area.txt|scrollWindows=3|scrollStart=0|scrollIncrement=5");
			Assert.Equal(new[] { 1.0, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 }, app.chart.getDatasets()[0].getYValues());
			Assert.Same(app, app.getComponent(0).getParent());
			app.myScrollbar.setValue(1);
			app.myScrollbar.dispatchEvent(new java.awt.@event.AdjustmentEvent(app.myScrollbar, java.awt.@event.AdjustmentEvent.ADJUSTMENT_VALUE_CHANGED, java.awt.@event.AdjustmentEvent.TRACK, 1));
			Bitmap bmp = Paint(app);
			Assert.Equal(5.0, app.chart.getXAxis().getAxisStart());
			Assert.Equal(10.0, app.chart.getXAxis().getAxisEnd());
			// The labels fall on the ticks, one per x unit; the area past x 10 is clipped at the plot's right edge.
			Assert.Equal("6", ((Axis) app.chart.getXAxis()).getLabel(1));
			// The areas stack, so the y axis reaches the stacked sum (12 + 2).
			Assert.True(app.chart.getYAxis().getAxisEnd() >= 14);
			Assert.Equal(0, ChartFamilyTests.Count(bmp, Gc.colors[0], 516, 60, 640, 340));
		}

		[Fact]
		public void SimpleChartPaintsItsBars()
		{
			simpleChart app = Init<simpleChart>("unused=0");
			Bitmap bmp = Paint(app);
			Assert.True(ChartFamilyTests.Count(bmp, Gc.colors[0], 0, 0, 640, 400) > 1000);
			Assert.True(ChartFamilyTests.Count(bmp, Gc.colors[1], 0, 0, 640, 400) > 1000);
		}

		[Fact]
		public void ParameterParserReadsTheOptions()
		{
			areaApp app = Init<areaApp>("dataset0yValues=1,4,2|dataset0Name=Sales|dataset0Color=00ff00|titleString=Hello|yAxisStart=0|yAxisEnd=8|yAxisOptions=gridOff,labelsOff|legendOff=true|annotation0Label=Peak|backgroundColor=ffff00");
			Dataset set = app.chart.getDatasets()[0];
			Assert.Equal("Sales", set.getName());
			Assert.Equal(new[] { 1.0, 4, 2 }, set.getYValues());
			Assert.Equal(0x00ff00, set.getGc().getFillColor().getRGB() & 0xffffff);
			Assert.Equal("Hello", app.chart.getBackground().getTitleString());
			Assert.False(((Axis) app.chart.getYAxis()).getGridVis());
			Assert.False(((Axis) app.chart.getYAxis()).getLabelVis());
			Assert.False(app.chart.isLegendVisible());
			Assert.Equal(1, app.chart.annotations.size());
			Bitmap bmp = Paint(app);
			Assert.Equal(8.0, app.chart.getYAxis().getAxisEnd());
			// The background fills the whole 640x400 picture, top and bottom rows too.
			Assert.Equal(640 * 2, ChartFamilyTests.Count(bmp, java.awt.Color.yellow, 0, 0, 640, 1) + ChartFamilyTests.Count(bmp, java.awt.Color.yellow, 0, 399, 640, 400));
		}

		[Fact]
		public void ParameterParserErrorPathBadNumberThrowsMissingUrlReadsNothing()
		{
			Assert.Throws<java.lang.NumberFormatException>(() => Init<areaApp>("dataset0yValues=1,2|yAxisStart=abc"));
			Assert.Throws<java.lang.NumberFormatException>(() => Init<dateLineApp>("dataURL=x.csv|startData=soon"));
			// A data URL that can't be opened leaves no datasets, and the bars' applet still draws its axes.
			dateColumnApp app = Init<dateColumnApp>("dataURL=missing.csv|inputDateFormat=yyyy-MM-dd");
			Assert.Null(app.chart.getDatasets()[0]);
			Assert.True(ChartFamilyTests.Count(Paint(app), null, 0, 0, 640, 400) > 100);
		}
	}
}
