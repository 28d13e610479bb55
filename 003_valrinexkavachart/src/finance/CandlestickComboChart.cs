/*
 * Lays out a stock chart as windows stacked vertically that share one x axis and one legend.
 * Datasets sit in fixed-size arrays, with a chart type and a legend flag at the same index.
 * assignDatasetToWindow places a dataset, with its current type, into a ChartWindow, creating
 * windows up to that index. Each drawGraph first calls synchronize to pack the flagged datasets
 * for the legend and copy the main plot area's x bounds to every window. It then splits the height
 * below the legend among the windows by their size factors.
 */
namespace valrinex.kavachart.finance
{
	using com.ms.vjsharp.cor;
	using valrinex.kavachart.chart;
	using java.awt;
	using java.io;
	using java.util;
	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Runtime.CompilerServices;
	/**
	* A chart that combines line, HLOC, candlestick and stick style stock charts.
	* Datasets are assigned to chart windows that are stacked on the chart and
	* share the same legend and x axis.
	*/
	public class CandlestickComboChart:valrinex.kavachart.chart.Chart
	{
		/**
		* Constant that represents a standard line chart.
		*/
		[JavaFlags(24)]
		public const int LINE = 0;
		
		/**
		* Constant that represents an HLOC style Stock Chart.
		*/
		[JavaFlags(24)]
		public const int HLOC = 1;

		/**
		* Constant that represents a Candlestick-style Stock Chart.
		*/
		[JavaFlags(24)]
		public const int CANDLE = 2;

		/**
		* Constant that represents a Stick-style Stock Chart.
		*/
		[JavaFlags(24)]
		public const int STICK = 3;

		/**
		* Space to leave between charts.
		*/
		[JavaFlags(4)]
		public double interChartGap;

		/**
		* Array of whether this dataset should appear in legend.
		* There are as many of these as datasets.
		*/
		[JavaFlags(4)]
		public bool[] datasetAppearsInLegend;

		/**
		* Array of chart types of the datasets.
		* There are as many of these as datasets.
		*/
		[JavaFlags(4)]
		public int[] chartTypes;

		/**
		* Vector of chart windows, each holding the datasets drawn in one window of the chart.
		*/
		[JavaFlags(4)]
		public Vector chartWindows;

		/**
		* Whether the HLOC chart should appear as Candlestick instead.
		*/
		[JavaFlags(4)]
		public bool HLOCisCandlestick;

		/**
		* Space to leave between windows as a proportion (0-1.0) of the chart area.
		*/
		[JavaFlags(4)]
		public double interWindowGap;

		/**
		* User setable Top Margin in pixels.
		*/
		[JavaFlags(4)]
		public java.lang.Integer userTopMargin;

		/**
		* The datasets shown in the legend, packed from slot 0 by synchronize.
		*/
		[JavaFlags(4)]
		public Dataset[] legendDatasets;

		public CandlestickComboChart()
		{
			this.InitInstanceFields();
		}

		public CandlestickComboChart(String s)
			:base(s)
		{
			this.InitInstanceFields();
		}

		/// <summary>
		/// Pads datasets so that their points line up by index with the dataset that starts at the
		/// smallest x. It needs datasets[0] to exist, a null slot after the last dataset, and each
		/// dataset's points sorted by x. The first pass finds which dataset reaches the lowest and
		/// which the highest x.
		/// </summary>
		public virtual void  alignDatasets()
		{
			int maxXindex = 0;
			int minXindex = 0;
			double maxX = datasets[0].maxX();
			double minX = datasets[0].minX();
			int i = 1;
			while (datasets[i] != null)
			{
				if (datasets[i].maxX() > maxX)
				{
					maxXindex = i;
					maxX = datasets[i].maxX();
				}
				if (datasets[i].minX() < minX)
				{
					minXindex = i;
					minX = datasets[i].minX();
				}
				i++;
			}
			// A single placeholder instance, with x and y at negative infinity and labelled "D",
			// is inserted repeatedly as front padding.
			Datum dummyDatum = new Datum(System.Double.NegativeInfinity, System.Double.NegativeInfinity, globals);
			dummyDatum.setLabel("D");
			i = 0;
			while (datasets[i] != null)
			{
				// Dataset 0 is padded separately, and the minimum-x dataset needs no padding. Any
				// other dataset gets one placeholder for each leading point of the minimum-x
				// dataset below its own first x: if that dataset starts 1, 2, 3 and this one
				// starts at 3, two are inserted.
				if (i != 0 && i != minXindex)
				{
					double datasetXvalue = datasets[i].getDataElementAt(0).getX();
					for (int j = 0; datasets[minXindex].getDataElementAt(j).getX() < datasetXvalue; j++)
					{
						datasets[i].getData().insertElementAt(dummyDatum, 0);
					}
				}
				i++;
			}
			Dataset minXdataset = datasets[minXindex];
			Dataset maxXdataset = datasets[maxXindex];
			Dataset controlDataset = datasets[0];
			// Dataset 0 gets placeholders that copy those leading x values with y at negative
			// infinity, inserted in order so x stays sorted; with the example above it gains
			// points at x 1 and 2.
			if (minXindex != 0)
			{
				double controlDatasetStartX = controlDataset.getDataElementAt(0).getX();
				for (int j = 0; minXdataset.getDataElementAt(j).getX() < controlDatasetStartX; j++)
				{
					Datum temp = minXdataset.getDataElementAt(j);
					Datum dummyDat = new Datum(temp.getX(), System.Double.NegativeInfinity, globals);
					controlDataset.getData().insertElementAt(dummyDat, j);
				}
			}
			// Counted after the front padding: if the furthest-reaching dataset has 12 points and
			// the control now has 10, points at the x values of its elements 10 and 11 are
			// appended.
			if (maxXindex != 0)
			{
				int dataElementsToAdd = maxXdataset.getData().size() - controlDataset.getData().size();
				int maxXelements = controlDataset.getData().size();
				for (int j = 0; j < dataElementsToAdd; j++)
				{
					Datum temp = maxXdataset.getDataElementAt(maxXelements + j);
					Datum dummyDat = new Datum(temp.getX(), System.Double.NegativeInfinity, globals);
					controlDataset.getData().addElement(dummyDat);
				}
			}
		}
		
		public virtual void  assignDatasetToWindow(int set, int window)
		{
			// Assigning to window 2 first also creates empty windows 0 and 1, which still get
			// space in drawGraph. Every new window is given the current x axis object.
			while (chartWindows.size() < window + 1)
			{
				chartWindows.addElement(new ChartWindow(globals, (Axis)xAxis));
			}
			// The type is read from chartTypes at this call, so setChartType should come before
			// assignment.
			chartWindow(window).addDataset(datasets[set], chartTypes[set]);
		}

		/**
		* The shared x axis, a FinanceAxis (or InsetDateAxis).
		*/
		public new Axis getXAxis()
		{
			return (Axis)xAxis;
		}

		public virtual ChartWindow chartWindow(int i)
		{
			return (ChartWindow)chartWindows.elementAt(i);
		}

		public override void  drawGraph(Graphics g)
		{
			// Must run before any layout so the legend list and the windows' x bounds are current.
			synchronize();
			base.drawGraph(g);
			background.draw(g);
			// Vertical positions here are fractions of the chart height, globals.getMaxY() pixels.
			double topMarginProportion = 0;
			if (userTopMargin != null)
			{
				// A 30-pixel margin on a 300-pixel chart gives 0.1.
				topMarginProportion = ((double)userTopMargin.intValue()) / globals.getMaxY();
			}
			if (legendVisible)
			{
				((Legend)legend).recalculateSize(g);
			}
			double legendHeight = legend.getUrY() - legend.getLlY();
			if (!legendVisible)
			{
				legendHeight = interWindowGap;
			}
			// Keeps the band at least 10 pixels tall: on a 300-pixel chart a 0.02 band (6 pixels)
			// becomes 10/300, about 0.033.
			if (legendHeight * globals.getMaxY() < 10)
			{
				legendHeight = 10.0 / globals.getMaxY();
			}
			legend.setLlY(1 - topMarginProportion - legendHeight);
			double currentTopHorizontalBarY = 1 - topMarginProportion - legendHeight;
			double nonOverlappingChartHeight = currentTopHorizontalBarY;
			// Each window's base share is the space below the legend split evenly, less one gap.
			double selectableChartHeight = nonOverlappingChartHeight / chartWindows.size() - interWindowGap;
			double totalWindowSizeFactors = 0;
			for (int j = 0; j < chartWindows.size(); j++)
			{
				totalWindowSizeFactors += chartWindow(j).sizeFactor;
			}
			// This is the reciprocal of the mean size factor, so the scaled factors average one.
			// With area 0.9, gap 0.05 and factors 3 and 1, the base share is 0.4 and the heights
			// are 0.6 and 0.2. The windows span 0.9 to 0.3 and 0.25 to 0.05.
			double actualSizeFactor = 1 / (totalWindowSizeFactors / chartWindows.size());
			for (int i = 0; i < chartWindows.size(); i++)
			{
				ChartWindow w = chartWindow(i);
				w.getPlotarea().setUrY(currentTopHorizontalBarY);
				currentTopHorizontalBarY -= selectableChartHeight * w.sizeFactor * actualSizeFactor;
				w.getPlotarea().setLlY(currentTopHorizontalBarY);
				currentTopHorizontalBarY -= interWindowGap;
			}
			if (chartWindows.size() == 1)
			{
				// A single window is stretched down to 20 pixels above the bottom instead.
				chartWindow(0).getPlotarea().setLlY(20.0 / globals.getMaxY());
			}
			for (int i = 0; i < chartWindows.size(); i++)
			{
				chartWindow(i).drawGraph(g);
			}
			if (legendVisible)
			{
				// The legend is drawn last, on top of the windows.
				legend.draw(g);
			}
		}

		/**
		* Displays the data values that make up the chart to the standard output.  (Debug routine)
		*/
		public virtual void  dumpData()
		{
			dumpData(java.lang.System.@out);
		}

		/**
		* Displays the data values that make up the chart to the specified stream.  (Debug routine)
		*/
		public virtual void  dumpData(PrintStream @out)
		{
			// Stops at the first null slot, since datasets are filled from slot 0. Candlestick
			// points print high, low, open and close; other points print x and three y values.
			for (int i = 0; i < datasets.Length; i++)
			{
				if (datasets[i] == null)
				{
					return ;
				}
				@out.println(datasets[i].getName());
				Vector data = datasets[i].getData();
				for (int j = 0; j < data.size(); j++)
				{
					Datum d = (Datum)data.elementAt(j);
					if (d is CandlestickDatum)
					{
						CandlestickDatum c = (CandlestickDatum)d;
						@out.println(new java.lang.StringBuffer().append("X ").append(c.getX()).append(" h ").append(c.getHigh()).append(" l ").append(c.getLow()).append(" o ").append(c.getOpen()).append(" c ").append(c.getClose()).ToString());
					}
					else
					{
						@out.println(new java.lang.StringBuffer().append("X ").append(d.getX()).append(" Y ").append(d.getY()).append(" Y2 ").append(d.getY2()).append(" Y3 ").append(d.getY3()).ToString());
					}
				}
			}
		}

		[JavaFlags(4)]
		public virtual void  initAxes()
		{
			// The axis is built over the whole datasets array and the main plot area, so
			// initDatasets and setPlotarea must already have run.
			xAxis = new valrinex.kavachart.parts.FinanceAxis(datasets, plotarea);
			xAxis.setSide(0);
		}
		
		/// <summary>
		/// The order matters: initAxes needs the datasets array and plot area, and the legend is
		/// built over legendDatasets, which initDatasets creates.
		/// </summary>
		[JavaFlags(36)]
		[MethodImpl(MethodImplOptions.Synchronized)]
		public override void  initChart()
		{
			initGlobals();
			setPlotarea(new Plotarea());
			setBackground(new Background());
			initDatasets();
			initAxes();
			legend = new LineLegend(legendDatasets, globals);
		}
		
		[JavaFlags(4)]
		public override void  initDatasets()
		{
			int i;
			// The four arrays are all MAX_DATASETS long and share indices, and every dataset
			// starts as LINE and left out of the legend.
			datasets = new Dataset[MAX_DATASETS];
			legendDatasets = new Dataset[MAX_DATASETS];
			datasetAppearsInLegend = new bool[MAX_DATASETS];
			chartTypes = new int[MAX_DATASETS];
			for (i = 0; i < datasetAppearsInLegend.Length; i++)
			{
				datasetAppearsInLegend[i] = false;
				chartTypes[i] = LINE;
			}
		}
		
		/// <summary>
		/// Compares the name, ignoring case, against a fixed list of locale constants; "Japan"
		/// gives JAPAN. A null name gives null, and any unknown name gives the default locale.
		/// </summary>
		public static java.util.Locale matchLocale(String s)
		{
			if (s == null)
			{
				return null;
			}
			if (com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(s, "canada"))
			{
				return java.util.Locale.CANADA;
			}
			if (com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(s, "canada_french"))
			{
				return java.util.Locale.CANADA_FRENCH;
			}
			if (com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(s, "china"))
			{
				return java.util.Locale.CHINA;
			}
			if (com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(s, "chinese"))
			{
				return java.util.Locale.CHINESE;
			}
			if (com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(s, "english"))
			{
				return java.util.Locale.ENGLISH;
			}
			if (com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(s, "france"))
			{
				return java.util.Locale.FRANCE;
			}
			if (com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(s, "french"))
			{
				return java.util.Locale.FRENCH;
			}
			if (com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(s, "german"))
			{
				return java.util.Locale.GERMAN;
			}
			if (com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(s, "germany"))
			{
				return java.util.Locale.GERMANY;
			}
			if (com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(s, "italian"))
			{
				return java.util.Locale.ITALIAN;
			}
			if (com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(s, "italy"))
			{
				return java.util.Locale.ITALY;
			}
			if (com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(s, "japan"))
			{
				return java.util.Locale.JAPAN;
			}
			if (com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(s, "japanese"))
			{
				return java.util.Locale.JAPANESE;
			}
			if (com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(s, "korea"))
			{
				return java.util.Locale.KOREA;
			}
			if (com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(s, "korean"))
			{
				return java.util.Locale.KOREAN;
			}
			if (com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(s, "PRC"))
			{
				return java.util.Locale.PRC;
			}
			if (com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(s, "simplified_chinese"))
			{
				return java.util.Locale.SIMPLIFIED_CHINESE;
			}
			if (com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(s, "taiwan"))
			{
				return java.util.Locale.TAIWAN;
			}
			if (com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(s, "traditional_chinese"))
			{
				return java.util.Locale.TRADITIONAL_CHINESE;
			}
			if (com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(s, "UK"))
			{
				return java.util.Locale.UK;
			}
			if (com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(s, "US"))
			{
				return java.util.Locale.US;
			}
			return java.util.Locale.getDefault();
		}
		
		public override void  resize(int h, int w)
		{
			base.resize(h, w);
			// Every window gets the same arguments after the base chart, so all windows resize
			// together.
			for (int i = 0; i < chartWindows.size(); i++)
			{
				chartWindow(i).resize(h, w);
			}
		}
		
		public virtual void  setChartType(int setNumber, int type)
		{
			// Types outside 0 to 3 are ignored. HLOC and CANDLE turn on bar scaling on the x axis,
			// and a later change to LINE or STICK leaves it on.
			if (type < 0 || type > 3)
			{
				return ;
			}
			chartTypes[setNumber] = type;
			if (type == 2 || type == 1)
			{
				xAxis.setBarScaling(true);
			}
		}
		
		public virtual void  setHLOCType(int candleOrHLOC)
		{
			// Only the CANDLE value, 2, selects candlesticks; any other value clears the flag.
			if (candleOrHLOC == 2)
			{
				HLOCisCandlestick = true;
			}
			else
			{
				HLOCisCandlestick = false;
			}
		}
		
		public virtual void  synchronize()
		{
			int i = 0;
			int legendIndex = 0;
			while (i < datasets.Length)
			{
				// Flagged datasets fill legendDatasets in order, and the slot after each is nulled
				// so the list ends at a null. Flags on sets 1 and 3 give [set1, set3, null].
				if (datasetAppearsInLegend[i])
				{
					legendDatasets[legendIndex++] = datasets[i];
					if (legendIndex < legendDatasets.Length - 1)
					{
						legendDatasets[legendIndex] = null;
					}
				}
				i++;
			}
			// Every window takes the main plot area's left and right edges so that all windows
			// line up on the shared x axis.
			for (int j = 0; j < chartWindows.size(); j++)
			{
				Plotarea p = chartWindow(j).getPlotarea();
				p.setUrX(plotarea.getUrX());
				p.setLlX(plotarea.getLlX());
			}
		}

		[JavaFlags(4)]
		public virtual void  useInsetDateAxes()
		{
			// Windows created before this call were given the previous axis object.
			xAxis = new valrinex.kavachart.parts.InsetDateAxis(datasets, true, plotarea);
			xAxis.setSide(0);
			xAxis.setDatasets(datasets);
		}
		
		[EditorBrowsable(EditorBrowsableState.Never)]private void InitInstanceFields()
		{
			interChartGap = 0.05;
			chartWindows = new Vector();
			HLOCisCandlestick = true;
			interWindowGap = 0.05;
			// A null userTopMargin makes drawGraph place the legend at the very top.
			userTopMargin = null;
		}
	}
}
