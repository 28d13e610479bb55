/*
 * Draws a financial price chart of line, stick and high/low/open/close or candlestick series over
 * one x axis and a y axis that can scale logarithmically. Each dataset goes into the base chart's
 * list and also into one of three per-representation arrays; addDataset fills the first free slot
 * and deleteDataset repacks them. initChart builds the plot area, the arrays, the y axis and the
 * line and stick representations. The HLOC or candlestick representation is built lazily, on the
 * first draw that finds HLOC data. drawGraph widens the y range for the highest high and for
 * threshold lines before drawing the axes, series and frame.
 */
using com.ms.vjsharp.cor;
using System;

namespace valrinex.kavachart.finance

{
    using System.ComponentModel;
    using Chart = valrinex.kavachart.chart.Chart;
    using Dataset = valrinex.kavachart.chart.Dataset;
    using Datum = valrinex.kavachart.chart.Datum;
    using DataRepresentation = valrinex.kavachart.chart.DataRepresentation;
    using DataTransform = valrinex.kavachart.chart.DataTransform;
    using Globals = valrinex.kavachart.chart.Globals;
    using Plotarea = valrinex.kavachart.chart.Plotarea;
    using Stick = valrinex.kavachart.chart.Stick;
    using Axis = valrinex.kavachart.chart.Axis;
    using AxisInterface = valrinex.kavachart.chart.AxisInterface;
    using Candlestick = valrinex.kavachart.chart.Candlestick;
    using CandlestickDatum = valrinex.kavachart.chart.CandlestickDatum;
    using HLOC = valrinex.kavachart.chart.HLOC;
    using Line = valrinex.kavachart.chart.Line;
    using FinanceLine = valrinex.kavachart.parts.FinanceLine;
    using InsetDateAxis = valrinex.kavachart.parts.InsetDateAxis;
    using NonIntegerHiLoLogAxis = valrinex.kavachart.parts.NonIntegerHiLoLogAxis;
    using PercentageFormat = valrinex.kavachart.parts.PercentageFormat;
    using SymbolFormat = valrinex.kavachart.parts.SymbolFormat;
	
	/// <summary>
	/// The three representation arrays and chartType each hold Chart.MAX_DATASETS slots, allocated
	/// by initDatasets.
	/// </summary>
	public class ChartWindow : Chart
	{
        
		[JavaFlags(0)]
		public Line line;
		/// <summary>
		/// Null until drawGraph finds HLOC data; setHLOCType sets it back to null so the next draw
		/// rebuilds it as the requested kind.
		/// </summary>
		[JavaFlags(0)]
		public DataRepresentation hloc;
		[JavaFlags(0)]
		public DataRepresentation stick;
		/// <summary>
		/// Chooses Candlestick over bar HLOC when hloc is next built; set by addDataset for HLOC
		/// and CANDLE, and by setHLOCType.
		/// </summary>
		[JavaFlags(0)]
		public bool HLOCisCandlestick;
		/// <summary>
		/// One entry per dataset slot, all LINE after initDatasets; setChartType records CANDLE as
		/// HLOC here.
		/// </summary>
		[JavaFlags(0)]
		public int[] chartType;
		/// <summary>
		/// Type codes for addDataset and setChartType; both ignore values outside 0..3.
		/// </summary>
		public const int LINE = 0;
		public const int HLOC = 1;
		public const int CANDLE = 2;
		public const int STICK = 3;
		[JavaFlags(0)]
		public bool xLabelsVisible;
		[JavaFlags(0)]
		public double sizeFactor;
		[JavaFlags(0)]
		public java.text.NumberFormat defaultYAxisFormat;

		/// <summary>
		/// Created by the first addThresholdLine; while it is null, drawGraph does not adjust the y
		/// range for thresholds.
		/// </summary>
		[JavaFlags(0)]
		public java.util.Vector thresholdLines;

		/// <summary>
		/// The window's datasets by representation, each packed from slot 0.
		/// </summary>
		[JavaFlags(0)]
		public Dataset[] lineDatasets;
		[JavaFlags(0)]
		public Dataset[] stickDatasets;
		[JavaFlags(0)]
		public Dataset[] hlocDatasets;

		[JavaFlags(0)]
		public bool endValueDisplay;

		/// <summary>
		/// initFields sets the defaults first; globals and xAxis must be assigned before initChart,
		/// which returns early without globals and hands xAxis to the line and stick
		/// representations.
		/// </summary>
		public ChartWindow(Globals g, Axis ax)
		{
			ChartWindow t = this;
			t.initFields();
			globals = g;
			xAxis = ax;

            initChart();
		}

		/// <summary>
		/// HLOC and CANDLE share one array and differ only in the candlestick flag, which follows
		/// the last kind added. A type outside 0..3 matches no case, so the dataset is added
		/// nowhere. Setting the flag does not drop an hloc that is already built; only setHLOCType
		/// does.
		/// </summary>
		public override void addDataset(Dataset d, int type)
		{
			int thisCase = type;
			switch (thisCase)
			{
				case LINE: 
				{
					addLineDataset(d);
					break;
				}

				case STICK: 
				{
					addStickDataset(d);
					break;
				}

				default: 
				{
					switch (thisCase)
					{
						case HLOC: 
						{
							addHLOCDataset(d);
							HLOCisCandlestick = false;
							break;
						}

						case CANDLE: 
						{
							addHLOCDataset(d);
							HLOCisCandlestick = true;
							break;
						}
					}
					break;
				}
			}
		}

		/// <summary>
		/// Puts d in the first null slot so the array stays packed from slot 0, then registers it
		/// with the base chart. With every slot filled, the scan runs past the end and the array
		/// access throws before the base call.
		/// </summary>
		public virtual void addHLOCDataset(Dataset d)
		{
			int i = 0;
			while (hlocDatasets[i] != null)
			{
				i++;
			}
			hlocDatasets[i] = d;
			base.addDataset(d);
		}

		/// <summary>
		/// Same slot search as addHLOCDataset, on the line array.
		/// </summary>
		public virtual void addLineDataset(Dataset d)
		{
			int i = 0;
			while (lineDatasets[i] != null)
			{
				i++;
			}
			lineDatasets[i] = d;
			base.addDataset(d);
		}

		/// <summary>
		/// Same slot search as addHLOCDataset, on the stick array.
		/// </summary>
		public virtual void addStickDataset(Dataset d)
		{
			int i = 0;
			while (stickDatasets[i] != null)
			{
				i++;
			}
			stickDatasets[i] = d;
			base.addDataset(d);
		}

		public virtual void addThresholdLine(ThresholdLine tl)
		{
			if (this.thresholdLines == null)
				this.thresholdLines = new java.util.Vector();
			thresholdLines.addElement(tl);
		}

		/// <summary>
		/// One loop covers all three arrays because initDatasets gives them the same length.
		/// Packing afterwards lets drawing code that stops at the first null still reach every
		/// remaining set. Example: line slots [A, B, C, null] with B deleted become [A, null, C,
		/// null], then [A, C, null, null].
		/// </summary>
		public override void deleteDataset(Dataset d)
		{
			ChartWindow t = this;
			base.deleteDataset(d);

			for (int i = 0; i < lineDatasets.Length; i++)
			{
				if (lineDatasets[i] == d)
				{
					lineDatasets[i] = null;
				}

				if (stickDatasets[i] == d)
				{
					stickDatasets[i] = null;
				}

				if (hlocDatasets[i] == d)
				{
					hlocDatasets[i] = null;
				}
			}

			t.pack(lineDatasets);
			t.pack(stickDatasets);
			t.pack(hlocDatasets);
		}

		public override void drawGraph(java.awt.Graphics g)
		{
			ChartWindow t = this;
			base.drawGraph(g);

			plotarea.draw(g);

			// The axis gets the plot area and label visibility right before it draws, because
			// useInsetDateAxes can replace it.
			if (xAxisVisible)
			{
				xAxis.setPlotarea(plotarea);
				xAxis.setLabelVis(xLabelsVisible);
				xAxis.draw(g);
			}

			// On a log-scaled y axis, this gives the axis a DataTransform of this chart once, and
			// later draws reuse it. The cast relies on yAxis being the NonIntegerHiLoLogAxis made
			// by initAxes.
			if (yAxis.getLogScaling() && ((NonIntegerHiLoLogAxis)yAxis).transformer == null)
			{
                ((NonIntegerHiLoLogAxis)yAxis).transformer = new DataTransform(this);
			}

			// Checking slot 0 is enough because the stick array is packed.
			if (stickDatasets[0] != null)
			{
				yAxis.setBarScaling(true);
			}
			else
			{
				yAxis.setBarScaling(false);
			}

			// Recalculate end axis to account for the highest high value that should
			// appear in the visible portion of the x axis
			if (hlocDatasets[0] != null && yAxis.getAutoScale())
			{
				// scale() runs first so that getAxisEnd reflects the data; the end is then only
				// raised, never lowered. Example: a scaled end of 120 and a top high of 123.5 give
				// 123.5.
				yAxis.scale();
				double ax = yAxis.getAxisEnd();
				yAxis.setAxisEnd(java.lang.Math.max(ax, maxHighValue()));
			}

			// Starting at the infinities lets the first threshold set both bounds. With an empty
			// vector they stay infinite, and neither comparison below fires.
			double maxThreshold = Double.NegativeInfinity, minThreshold = Double.PositiveInfinity;
			if (thresholdLines != null)
			{
				for (int thresh = 0; thresh < thresholdLines.size(); thresh++)
				{
					double v = ((ThresholdLine)thresholdLines.elementAt(thresh)).value;
					maxThreshold = java.lang.Math.max(maxThreshold, v);
					minThreshold = java.lang.Math.min(minThreshold, v);
				}
				// Rescales, then widens the range just enough to take in every threshold. Example:
				// axis 10..50 with thresholds 5 and 40 becomes 5..50.
				yAxis.scale();
				if (yAxis.getAxisEnd() < maxThreshold)
					yAxis.setAxisEnd(maxThreshold);
				if (yAxis.getAxisStart() > minThreshold)
					yAxis.setAxisStart(minThreshold);
			}

			yAxis.draw(g);
			// Plot-area corners in pixels are the fractional plot-area bounds times the global
			// size. Example: maxX 400, maxY 300, lower-left (0.1, 0.1) and upper-right (0.9, 0.9)
			// give p1 (40, 30) and p2 (360, 270).
			java.awt.Point p1 = new java.awt.Point(com.ms.vjsharp.util.Utilities.doubleToInt(globals.getMaxX() * plotarea.getLlX()), com.ms.vjsharp.util.Utilities.doubleToInt(globals.getMaxY() * plotarea.getLlY()));
			java.awt.Point p2 = new java.awt.Point(com.ms.vjsharp.util.Utilities.doubleToInt(globals.getMaxX() * plotarea.getUrX()), com.ms.vjsharp.util.Utilities.doubleToInt(globals.getMaxY() * plotarea.getUrY()));


			if (thresholdLines != null)
			{
				for (int thresh = 0; thresh < thresholdLines.size(); thresh++)
				{
					((ThresholdLine)thresholdLines.elementAt(thresh)).draw(g, new DataTransform(this), p1.x, p2.x);
				}
			}

			// Lazy build, reached on the first draw with HLOC data or after setHLOCType has
			// cleared hloc.
			if (hloc == null && hlocDatasets[0] != null)
			{
                t.initHLOCDataRepresentation();
			}

			if (hloc != null)
			{
				hloc.draw(g);
			}

			// Drawn after hloc, so stick and then line series paint over the HLOC marks; both
			// exist once initChart has run with globals set.
			stick.draw(g);
			line.draw(g);

			// Screen y grows downward, so the top edge is maxY - p2.y. With the numbers above, the
			// frame is at (40, 30) and is 320 by 240.
			g.setColor(xAxis.getLineGc().getLineColor());
			g.drawRect(p1.x, globals.getMaxY() - p2.y, p2.x - p1.x, p2.y - p1.y);
			
		}

		[JavaFlags(4)]
		public virtual void initAxes()
		{
			// Reads the base datasets array and the plot area, so initDatasets and setPlotarea
			// must run first, as initChart orders them.
			yAxis = new NonIntegerHiLoLogAxis(datasets, false, plotarea);
		}

		[JavaFlags(36), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public override void initChart()
		{
			// Chart's constructor calls this before the window has its globals; the window's own
			// constructor calls it again once they are set.
			if (globals == null)
				return;
			// The plot area and dataset arrays must exist before the axis, and the axis before the
			// representations that take it. Reallocating the arrays here discards any datasets
			// they held.
			setPlotarea(new Plotarea());
			initDatasets();
			initAxes();
			line = new FinanceLine(lineDatasets, xAxis, yAxis, plotarea);
            stick = new UnitStick(this, this.stickDatasets, xAxis, yAxis, plotarea);
          
			line.setClip(true);
		}

		[JavaFlags(4)]
		public override void initDatasets()
		{
			ChartWindow t = this;
            int i;
            // Each array gets Chart.MAX_DATASETS slots; a negative size throws
            // NegativeArraySizeException before allocation.
            int num = Chart.MAX_DATASETS;
			if (num < 0) throw new java.lang.NegativeArraySizeException();
			t.datasets = new Dataset[num];
			ChartWindow t1 = this;
			num = Chart.MAX_DATASETS;
			if (num < 0) throw new java.lang.NegativeArraySizeException();
			t1.lineDatasets = new Dataset[num];
			ChartWindow t2 = this;
			num = Chart.MAX_DATASETS;
			if (num < 0) throw new java.lang.NegativeArraySizeException();
			t2.stickDatasets = new Dataset[num];
			ChartWindow t3 = this;
			num = Chart.MAX_DATASETS;
			if (num < 0) throw new java.lang.NegativeArraySizeException();
			t3.hlocDatasets = new Dataset[num];
			ChartWindow t4 = this;
			num = Chart.MAX_DATASETS;
			if (num < 0) throw new java.lang.NegativeArraySizeException();
            t4.chartType = new int[num];		
			for (i = 0; i < this.chartType.Length; i++)
			{
				this.chartType[i] = LINE;
			}
		}

		
		/// <summary>
		/// Builds a Candlestick or a bar HLOC from the flag, only when none exists, then turns on
		/// unit scaling in either case.
		/// </summary>
		private void initHLOCDataRepresentation()
		{
			if (HLOCisCandlestick)
			{
				if (hloc == null)
				{
					hloc = new Candlestick(hlocDatasets, xAxis, yAxis, plotarea);
				}
			}
			else
			{
				if (hloc == null)
				{
					hloc = new valrinex.kavachart.chart.HLOC(hlocDatasets, xAxis, yAxis, plotarea);
				}
			}

			// set the unit scaling in the hloc
			if (hloc is Candlestick)
			{
				((Candlestick)hloc).setUnitScaling(true);
			}
			else
			{
				((valrinex.kavachart.chart.HLOC)hloc).setUnitScaling(true);
			}
		}

		[JavaFlags(36), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual double maxHighValue()
		{
			// Walks the packed HLOC sets up to the first null and takes the greatest high over
			// every point, visible or not. Returns NegativeInfinity when there are no sets or no
			// points. Every datum must be a CandlestickDatum, or the cast throws.
			int i = 0;
			double max = Double.NegativeInfinity;
			while (hlocDatasets[i] != null)
			{
				java.util.Vector data = hlocDatasets[i].getData();
				int sz = data.size();
				for (int j = 0; j < sz; j++)
				{
					max = java.lang.Math.max(max, ((CandlestickDatum)data.elementAt(j)).getHigh());
				}
				i++;
			}
			return max;
		}

		/// <summary>
		/// Closes one gap in place: at the first null, each later slot shifts down one and the last
		/// slot is cleared. An array with no null is left unchanged.
		/// </summary>
		private void pack(Dataset[] t)
		{
			for (int i = 0; i < t.Length; i++)
			{
				if (t[i] == null)
				{
					for (int j = i; j < t.Length - 1; j++)
					{
						t[j] = t[j + 1];
					}
					t[t.Length - 1] = null;
					return ;
				}
			}
		}

		public override void resize(int h, int w)
		{
			base.resize(h, w);
		}


		/// <summary>
		/// 1 selects SymbolFormat and 2 PercentageFormat for the y labels; other codes keep the
		/// current format. setYAxisFormat behaves the same.
		/// </summary>
		public virtual void setAxisFormat(int type)
		{
			if (type == 1)
			{
				yAxis.setLabelFormat(new SymbolFormat());
			}
			else if (type == 2)
			{
				yAxis.setLabelFormat(new PercentageFormat());
			}
		}

		/// <summary>
		/// Example: setChartType(2, CANDLE) stores HLOC in chartType[2] and switches to
		/// candlesticks, dropping any built hloc. setNumber has no range check, so an index outside
		/// the array throws.
		/// </summary>
		public virtual void setChartType(int setNumber, int type)
		{
			if (type < 0 || type > 3)
			{
				return ;
			}
			// for candles and HLOC
			if (type == CANDLE)
			{
				chartType[setNumber] = HLOC;
				setHLOCType(CANDLE);
			}
			else
			{
				chartType[setNumber] = type;
			}
		}

		/// <summary>
		/// Any value other than CANDLE selects bar HLOC. Clearing hloc makes drawGraph rebuild it
		/// as the new kind on the next draw that finds HLOC data.
		/// </summary>
		public virtual void setHLOCType(int candleOrHLOC)
		{
			if (candleOrHLOC == CANDLE)
			{
				HLOCisCandlestick = true;
			}
			else
			{
				HLOCisCandlestick = false;
			}

			if (this.hloc != null)
			{
				hloc = null;
			}
		}

		public virtual void setYAxisFormat(int type)
		{
			if (type == 1)
			{
				yAxis.setLabelFormat(new SymbolFormat());
			}
			else if (type == 2)
			{
				yAxis.setLabelFormat(new PercentageFormat());
			}
		}

		[JavaFlags(0)]
		public virtual void useInsetDateAxes()
		{
			// The new axis is wired into the line and stick representations. hloc is not updated
			// here; it takes this axis when drawGraph builds it later.
			this.xAxis = new InsetDateAxis(datasets, true, plotarea);
			this.xAxis.setSide(0);
			line.setXAxis(xAxis);
			stick.setXAxis(xAxis);
			this.xAxis.setDatasets(datasets);
		}
	
        public virtual void setXLabelsVisible(bool on)
        {
            xLabelsVisible = on;
        }
        public virtual bool getXLabelsVisible()
        {
            return xLabelsVisible;
        }        

		[EditorBrowsable(EditorBrowsableState.Never), JavaFlags(32770)]
		private void initFields()
		{
			HLOCisCandlestick = false;
			xLabelsVisible = false;

			sizeFactor = 1.0;

			endValueDisplay = false;
		}

        [InnerAttribute]
		[JavaFlags(32)]
		public class UnitStick : Stick
		{
            private ChartWindow owner;

            public UnitStick(ChartWindow a, Dataset[] dummy0, AxisInterface dummy1, AxisInterface dummy2, Plotarea dummy3)
                : base(dummy0, dummy1, dummy2, dummy3)
			{
				owner = a;
				com.ms.vjsharp.lang.ObjectImpl.getClass(a);
			}

			public override void draw(java.awt.Graphics g)
			{
				this.unitScaling = true;
				base.draw(g);
			}
		}
	}
}
