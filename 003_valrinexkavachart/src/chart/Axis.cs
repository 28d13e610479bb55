using System;
using java.awt;
using java.util;
using com.ms.vjsharp.util;
namespace valrinex.kavachart.chart
{
	/// <summary> A value axis on one side of the plot area. scale() finds a round range and step from
	/// the datasets (x values for an X axis, y for a Y axis; including zero with bar scaling; whole
	/// decades with log scaling); draw() draws the line, ticks, grids, labels and title. Positions
	/// count elements: 1 labels, 2 grids, 3 minor ticks, 4 major ticks.</summary>
	public class Axis : AxisInterface, java.io.Serializable
	{
		public const int BOTTOM = 0;
		public const int LEFT = 1;
		public const int TOP = 2;
		public const int RIGHT = 3;

		public Globals globals;
		public Dataset[] datasets;
		public Plotarea plotarea;
		public bool isXAxis;
		public int side = LEFT;
		public double axisStart = 0;
		public double axisEnd = 1;
		public java.lang.Double userAxisStart;
		public java.lang.Double userAxisEnd;
		public bool autoScale = true;
		public bool logScaling;
		public bool barScaling;
		public int numLabels = 5;
		public int numMajTicks = 5;
		public int numMinTicks = 10;
		public int numGrids = 5;
		public java.awt.Point startPoint = new java.awt.Point(0, 0);
		public java.awt.Point endPoint = new java.awt.Point(0, 0);
		public float increment;
		public bool lineVis = true;
		public bool labelVis = true;
		public bool gridVis;
		public bool majTickVis = true;
		public bool minTickVis;
		public int majTickLength = 6;
		public int minTickLength = 3;
		public int labelAngle;
		public int titleGap = 4;
		public bool useDisplayList = true;
		public System.String titleString;
		public java.awt.Font titleFont;
		public java.awt.Font labelFont;
		public java.awt.Font userLabelFont;
		public java.awt.Font userTitleFont;
		public java.awt.Color labelColor = java.awt.Color.black;
		public java.awt.Color titleColor = java.awt.Color.black;
		public java.text.Format labelFormat;
		public java.text.NumberFormat numberFormat;
		public Gc lineGc;
		public Gc gridGc;
		public Gc tickGc;
		public int labelPrecision = 2;
		/// <summary> Gc.DEFAULT_FORMAT, COMMA_FORMAT or EURO_FORMAT, used without a label Format.</summary>
		public int labelFormatCode = -1;
		public java.lang.Double userStepSize;
		public bool titleRotated = true;
		/// <summary> Labels given by the user, in place of computed ones.</summary>
		public System.String[] userLabels;
		public bool sciLogScaling;
		public bool sciLogMinorGrids;
		/// <summary> ThresholdLine objects marking values on this axis.</summary>
		public java.util.Vector thresholdLines;
		/// <summary> A Datum reused to convert positions through a DataTransform.</summary>
		public Datum datum;

		public Axis()
		{
		}

		public Axis(Dataset[] dsets, bool xAxis, Plotarea plt)
		{
			datasets = dsets;
			isXAxis = xAxis;
			side = xAxis ? BOTTOM : LEFT;
			setPlotarea(plt);
		}

		public virtual void setPlotarea(Plotarea p)
		{
			plotarea = p;
			if (p == null)
				return;
			globals = p.globals;
			lineGc = new Gc(java.awt.Color.black, globals);
			tickGc = new Gc(java.awt.Color.black, globals);
			gridGc = new Gc(java.awt.Color.lightGray, globals);
		}

		public virtual Plotarea getPlotarea() { return plotarea; }
		public virtual Globals getGlobals() { return globals; }
		public virtual void setDatasets(Dataset[] d) { datasets = d; }
		public virtual Dataset[] getDatasets() { return datasets; }
		public virtual void setIsXAxis(bool yesNo) { isXAxis = yesNo; }
		public virtual double getAxisStart() { return axisStart; }
		public virtual double getAxisEnd() { return axisEnd; }
		/// <summary> A start set by hand also stops the automatic choice of that end.</summary>
		public virtual void setAxisStart(double num) { axisStart = num; userAxisStart = new java.lang.Double(num); }
		public virtual void setAxisEnd(double num) { axisEnd = num; userAxisEnd = new java.lang.Double(num); }
		public virtual bool getAutoScale() { return autoScale; }
		public virtual void setAutoScale(bool yesNo) { autoScale = yesNo; }
		public virtual bool getLogScaling() { return logScaling; }
		public virtual void setLogScaling(bool yesNo) { logScaling = yesNo; }
		/// <summary> Sets log scaling; the chart's representation follows the axis when it draws next.</summary>
		public virtual void setLogScaling(bool yesNo, Chart c) { logScaling = yesNo; }
		public virtual bool getBarScaling() { return barScaling; }
		public virtual void setBarScaling(bool yesNo) { barScaling = yesNo; }
		public virtual int getSide() { return side; }
		public virtual void setSide(int s) { side = s; }
		public virtual bool getLineVis() { return lineVis; }
		public virtual void setLineVis(bool b) { lineVis = b; }
		public virtual bool getLabelVis() { return labelVis; }
		public virtual void setLabelVis(bool b) { labelVis = b; }
		public virtual bool getGridVis() { return gridVis; }
		public virtual void setGridVis(bool b) { gridVis = b; }
		public virtual bool getMajTickVis() { return majTickVis; }
		public virtual void setMajTickVis(bool b) { majTickVis = b; }
		public virtual int getMajTickLength() { return majTickLength; }
		public virtual int getLabelAngle() { return labelAngle; }
		public virtual void setLabelAngle(int a) { labelAngle = a; }
		public virtual java.awt.Color getLabelColor() { return labelColor; }
		public virtual void setLabelColor(java.awt.Color c) { labelColor = c; }
		public virtual java.awt.Font getLabelFont() { return labelFont; }
		public virtual void setLabelFont(java.awt.Font f) { userLabelFont = f; labelFont = f; }
		public virtual System.String getTitleString() { return titleString; }
		public virtual void setTitleString(System.String s) { titleString = s; }
		public virtual Gc getLineGc() { return lineGc; }
		public virtual Gc getGridGc() { return gridGc; }
		public virtual Gc getTickGc() { return tickGc; }
		public virtual void setMinTickVis(bool b) { minTickVis = b; }
		public virtual void setMajTickLength(int n) { majTickLength = n; }
		public virtual void setMinTickLength(int n) { minTickLength = n; }
		/// <summary> The element counts, as used when the axis does not scale itself.</summary>
		public virtual void setNumLabels(int n) { numLabels = n; }
		public virtual void setNumGrids(int n) { numGrids = n; }
		public virtual void setNumMajTicks(int n) { numMajTicks = n; }
		public virtual void setNumMinTicks(int n) { numMinTicks = n; }
		/// <summary> A step (in data units) that scale() uses instead of choosing one.</summary>
		public virtual void setAxisStepSize(double d) { userStepSize = new java.lang.Double(d); }
		public virtual void setLabelPrecision(int p) { labelPrecision = p; }
		public virtual void setLabelFormat(int format) { labelFormatCode = format; }
		public virtual void setTitleFont(java.awt.Font f) { userTitleFont = f; titleFont = f; }
		public virtual void setTitleColor(java.awt.Color c) { titleColor = c; }
		public virtual void setTitleRotated(bool b) { titleRotated = b; }
		public virtual void addLabels(System.String[] labels) { userLabels = labels; }
		/// <summary> Scientific log scaling: log scaling with labels as powers of ten.</summary>
		public virtual void setSciLogScaling(bool b) { sciLogScaling = b; logScaling = b; }
		public virtual void setSciLogUseMajorGrids(bool b) { gridVis = b; }
		/// <summary> Grid lines also at 2 to 9 times each power of ten.</summary>
		public virtual void setSciLogUseMinorGrids(bool b) { sciLogMinorGrids = b; }
		public virtual java.text.Format getLabelFormat() { return labelFormat; }
		public virtual void setLabelFormat(java.text.Format f) { labelFormat = f; }

		/// <summary> The number of datasets before the first empty slot.</summary>
		public virtual int datasetsInUse()
		{
			if (datasets == null)
				return 0;
			int i = 0;
			while (i < datasets.Length && datasets[i] != null)
				i++;
			return i;
		}

		public virtual double getMaxValsFromData(int nmsets)
		{
			if (userAxisEnd != null)
				return userAxisEnd.doubleValue();
			double max = -9E35;
			for (int set = 0; set < nmsets; set++)
				max = System.Math.Max(max, isXAxis ? datasets[set].maxX() : datasets[set].maxY());
			return max;
		}

		public virtual double getMinValsFromData(int nmsets)
		{
			if (userAxisStart != null)
				return userAxisStart.doubleValue();
			double min = 9E35;
			for (int set = 0; set < nmsets; set++)
				min = System.Math.Min(min, isXAxis ? datasets[set].minX() : datasets[set].minY());
			return min;
		}

		/// <summary> Fits a round range to the data: a step of 1, 2 or 5 times a power of ten giving at
		/// most ten intervals, ends on whole steps (user ends kept), zero included with bar scaling.
		/// With log scaling the ends are whole decades, held as their exponents, one label per
		/// decade.</summary>
		public virtual void scale()
		{
			int nmsets = datasetsInUse();
			if (nmsets == 0 && (userAxisStart == null || userAxisEnd == null))
				return;
			double max = getMaxValsFromData(nmsets);
			double min = getMinValsFromData(nmsets);
			if (barScaling && !logScaling)
			{
				if (userAxisStart == null && min > 0) min = 0;
				if (userAxisEnd == null && max < 0) max = 0;
			}
			if (logScaling)
			{
				if (min <= 0) min = 1;
				if (max <= min) max = min * 10;
				double lo = System.Math.Floor(System.Math.Log10(min));
				double hi = System.Math.Ceiling(System.Math.Log10(max));
				if (hi <= lo) hi = lo + 1;
				axisStart = lo;
				axisEnd = hi;
				setCounts((int) (hi - lo));
				return;
			}
			if (max == min)
			{
				max = max + (max == 0 ? 1 : System.Math.Abs(max) * 0.5);
				if (userAxisStart == null) min = min - (min == 0 ? 0 : System.Math.Abs(min) * 0.5);
			}
			int most = mostIntervals();
			double step = userStepSize != null ? userStepSize.doubleValue() : niceStep((max - min) / most);
			while (userStepSize == null && System.Math.Ceiling(max / step - 1e-9) - System.Math.Floor(min / step + 1e-9) > most)
				step = niceStep(step * 1.5);
			axisStart = userAxisStart != null ? min : System.Math.Floor(min / step + 1e-9) * step;
			axisEnd = userAxisEnd != null ? max : System.Math.Ceiling(max / step - 1e-9) * step;
			int intervals = (int) System.Math.Round((axisEnd - axisStart) / step);
			if (intervals < 1) intervals = 1;
			setCounts(intervals);
		}

		/// <summary> At most ten intervals; on a side axis no more than fit with a label's height and
		/// half as much again between labels, so a short axis is not crowded. The end labels a
		/// SplitAxis hides take no room, so it takes an interval more for each.</summary>
		public virtual int mostIntervals()
		{
			if (isXAxis || side == BOTTOM || side == TOP || plotarea == null)
				return 10;
			setEnds();
			int h = Toolkit.getDefaultToolkit().getFontMetrics(userLabelFont != null ? userLabelFont : globals.getDefaultFont()).getHeight();
			SplitAxis split = this as SplitAxis;
			int hidden = split == null ? 0 : (split.ignoreFirstLabel ? 1 : 0) + (split.ignoreLastLabel ? 1 : 0);
			return System.Math.Max(1, System.Math.Min(10, System.Math.Abs(endPoint.y - startPoint.y) / (3 * h / 2) + hidden));
		}

		/// <summary> The smallest of 1, 2, 5 times a power of ten not below raw.</summary>
		public static double niceStep(double raw)
		{
			double mag = System.Math.Pow(10, System.Math.Floor(System.Math.Log10(raw)));
			double[] mults = new double[]{1, 2, 5, 10};
			foreach (double m in mults)
				if (m * mag >= raw * (1 - 1e-9))
					return m * mag;
			return 10 * mag;
		}

		// The counts are of intervals: numLabels intervals give numLabels + 1 labels.
		private void setCounts(int intervals)
		{
			numLabels = intervals;
			numMajTicks = intervals;
			numGrids = intervals;
			numMinTicks = intervals * 2;
		}

		/// <summary> The pixel length of one of n steps between two pixel positions.</summary>
		public virtual float getIncrement(int end, int start, int n)
		{
			if (n <= 0)
				return 0;
			return (float) (end - start) / n;
		}

		/// <summary> Sets startPoint and endPoint (pixels, y up) at the plot area edge of this side.</summary>
		public virtual void setEnds()
		{
			java.awt.Point ll = plotarea.transform.point(plotarea.llX, plotarea.llY);
			java.awt.Point ur = plotarea.transform.point(plotarea.urX, plotarea.urY);
			switch (side)
			{
				case BOTTOM: startPoint = new java.awt.Point(ll.x, ll.y); endPoint = new java.awt.Point(ur.x, ll.y); break;
				case TOP: startPoint = new java.awt.Point(ll.x, ur.y); endPoint = new java.awt.Point(ur.x, ur.y); break;
				case RIGHT: startPoint = new java.awt.Point(ur.x, ll.y); endPoint = new java.awt.Point(ur.x, ur.y); break;
				default: startPoint = new java.awt.Point(ll.x, ll.y); endPoint = new java.awt.Point(ll.x, ur.y); break;
			}
		}

		private int countOf(int whichElement)
		{
			switch (whichElement)
			{
				case 1: return numLabels;
				case 2: return numGrids;
				case 3: return numMinTicks;
				default: return numMajTicks;
			}
		}

		/// <summary> Sets increment to the pixel length of one step of an element along the axis;
		/// the drawing methods call it before asking whereOnAxis for that element.</summary>
		public virtual void setIncrement(int whichElement)
		{
			bool horiz = side == BOTTOM || side == TOP;
			int s = horiz ? startPoint.x : startPoint.y;
			int e = horiz ? endPoint.x : endPoint.y;
			increment = getIncrement(e, s, countOf(whichElement));
		}

		/// <summary> The pixel position (x for sides 0 and 2, y otherwise) of step whichStep of an
		/// element, the steps dividing the axis evenly.</summary>
		public virtual int whereOnAxis(int whichStep, int whichElement)
		{
			setIncrement(whichElement);
			return ((side == BOTTOM || side == TOP) ? startPoint.x : startPoint.y) + Utilities.floatToInt(increment * whichStep);
		}

		/// <summary> Whether the labels name categories: bar scaling on an X axis, where numLabels
		/// labels sit inside the range, one step in from each end.</summary>
		public virtual bool categoryLabels()
		{
			return barScaling && isXAxis;
		}

		/// <summary> The value at label number which: evenly spaced over numLabels intervals (in
		/// decades for log scaling), or category which for category labels.</summary>
		public virtual double labelValue(int which)
		{
			if (categoryLabels())
				return axisStart + (which + 1) * (axisEnd - axisStart) / (numLabels + 1);
			if (numLabels <= 0)
				return axisStart;
			if (logScaling)
				return System.Math.Pow(10, axisStart + which * (axisEnd - axisStart) / numLabels);
			return axisStart + which * (axisEnd - axisStart) / numLabels;
		}

		/// <summary> The label text of label number which.</summary>
		public virtual System.String getLabel(int which)
		{
			return getLabel(labelValue(which), which);
		}

		/// <summary> Registers the axis, from its line out past its labels, in the display list.</summary>
		public virtual void buildDisplayList()
		{
			int reach = (majTickVis ? majTickLength : 0) + 20;
			bool horiz = side == BOTTOM || side == TOP;
			int dir = (side == BOTTOM || side == LEFT) ? -1 : 1;
			java.awt.Point outer = horiz ? new java.awt.Point(endPoint.x, endPoint.y + dir * reach) : new java.awt.Point(endPoint.x + dir * reach, endPoint.y);
			globals.displayList.addRectangle(this, startPoint, outer);
		}

		/// <summary> The label text of a value: through the label format, or the locale's number
		/// format.</summary>
		public virtual System.String getLabel(double value, int which)
		{
			if (userLabels != null)
				return which < userLabels.Length ? userLabels[which] : null;
			if (sciLogScaling && value > 0)
				return "1E" + (int) System.Math.Round(System.Math.Log10(value));
			if (labelFormat != null)
				return labelFormat.format(new java.lang.Double(value));
			if (numberFormat == null)
				numberFormat = java.text.NumberFormat.getInstance(globals.locale);
			if (System.Math.Abs(value) < 1e-12 * System.Math.Max(1, System.Math.Abs(axisEnd - axisStart)))
				value = 0;
			if (labelFormatCode >= 0)
				return Gc.formattedLabel(java.lang.Double.toString(value), labelFormatCode, labelPrecision);
			return numberFormat.format(value);
		}

		public virtual void initFonts()
		{
			if (globals == null)
				return;
			labelFont = userLabelFont != null ? userLabelFont : globals.getDefaultFont();
			titleFont = userTitleFont != null ? userTitleFont : globals.getDefaultFont();
		}

		public virtual void calculateElementCount()
		{
		}

		public virtual void draw(java.awt.Graphics g)
		{
			if (autoScale)
				scale();
			if (globals.threeD && (side == TOP || side == RIGHT))
			{
				g = g.create();
				g.translate(globals.xOffset, -globals.yOffset);
			}
			if (lineVis)
				drawLine(g);
			drawTicks(g);
			if (gridVis)
			{
				if (!globals.threeD)
					drawGrids(g);
				else
					draw3Dgrids(g);
			}
			initFonts();
			if (labelVis)
				drawLabels(g);
			if (titleString != null)
				drawTitle(g, titleGap);
			drawThresholdLines(g);
			if (useDisplayList && globals.useDisplayList)
				buildDisplayList();
		}

		public virtual void drawLine(java.awt.Graphics g)
		{
			setEnds();
			lineGc.drawLine(g, startPoint, endPoint);
		}

		/// <summary> Major ticks (and minor ones when visible) outward from the plot area.</summary>
		public virtual void drawTicks(java.awt.Graphics g)
		{
			setEnds();
			if (majTickVis)
				tickRow(g, numMajTicks, 4, majTickLength);
			if (minTickVis)
				tickRow(g, numMinTicks, 3, minTickLength);
		}

		private void tickRow(java.awt.Graphics g, int count, int element, int len)
		{
			int dir = (side == BOTTOM || side == LEFT) ? -1 : 1;
			setIncrement(element);
			for (int i = 0; i <= count; i++)
			{
				int p = whereOnAxis(i, element);
				if (p == 32767)
					continue;
				if (side == BOTTOM || side == TOP)
					tickGc.drawLine(g, p, startPoint.y, p, startPoint.y + dir * len);
				else
					tickGc.drawLine(g, startPoint.x, p, startPoint.x + dir * len, p);
			}
		}

		/// <summary> Grid lines across the plot area at each grid step.</summary>
		public virtual void drawGrids(java.awt.Graphics g)
		{
			setEnds();
			java.awt.Point ll = plotarea.transform.point(plotarea.llX, plotarea.llY);
			java.awt.Point ur = plotarea.transform.point(plotarea.urX, plotarea.urY);
			setIncrement(2);
			for (int i = 0; i <= numGrids; i++)
			{
				int p = whereOnAxis(i, 2);
				if (p == 32767)
					continue;
				if (side == BOTTOM || side == TOP)
					gridGc.drawLine(g, p, ll.y, p, ur.y);
				else
					gridGc.drawLine(g, ll.x, p, ur.x, p);
			}
			if (sciLogMinorGrids && logScaling)
			{
				double lo = axisStart, span = axisEnd - lo;
				bool horiz = side == BOTTOM || side == TOP;
				int s0 = horiz ? startPoint.x : startPoint.y, s1 = horiz ? endPoint.x : endPoint.y;
				for (double dec = System.Math.Pow(10, lo); dec < System.Math.Pow(10, axisEnd); dec *= 10)
					for (int m = 2; m < 10; m++)
					{
						int p = s0 + (int) System.Math.Round((System.Math.Log10(dec * m) - lo) / span * (s1 - s0));
						if (horiz)
							gridGc.drawLine(g, p, ll.y, p, ur.y);
						else
							gridGc.drawLine(g, ll.x, p, ur.x, p);
					}
			}
		}

		/// <summary> Each threshold line inside the range, across the plot area in its Gc.</summary>
		public virtual void drawThresholdLines(java.awt.Graphics g)
		{
			if (thresholdLines == null)
				return;
			java.awt.Point ll = plotarea.transform.point(plotarea.llX, plotarea.llY);
			java.awt.Point ur = plotarea.transform.point(plotarea.urX, plotarea.urY);
			bool horiz = side == BOTTOM || side == TOP;
			int s0 = horiz ? startPoint.x : startPoint.y, s1 = horiz ? endPoint.x : endPoint.y;
			for (int i = 0; i < thresholdLines.size(); i++)
			{
				ThresholdLine t = (ThresholdLine) thresholdLines.elementAt(i);
				double v = logScaling ? System.Math.Log10(t.value) : t.value;
				if (v < axisStart || v > axisEnd)
					continue;
				double f = (v - axisStart) / (axisEnd - axisStart);
				int p = s0 + (int) System.Math.Round(f * (s1 - s0));
				t.gc.globals = globals;
				if (horiz)
					t.gc.drawLine(g, p, ll.y, p, ur.y);
				else
					t.gc.drawLine(g, ll.x, p, ur.x, p);
			}
		}

		/// <summary> 3D grids: on the back wall (offset), with the floor/side segment to it.</summary>
		public virtual void draw3Dgrids(java.awt.Graphics g)
		{
			setEnds();
			java.awt.Point ll = plotarea.transform.point(plotarea.llX, plotarea.llY);
			java.awt.Point ur = plotarea.transform.point(plotarea.urX, plotarea.urY);
			int dx = globals.xOffset, dy = globals.yOffset;
			setIncrement(2);
			for (int i = 0; i <= numGrids; i++)
			{
				int p = whereOnAxis(i, 2);
				if (p == 32767)
					continue;
				if (side == BOTTOM || side == TOP)
				{
					gridGc.drawLine(g, p, ll.y, p + dx, ll.y + dy);
					gridGc.drawLine(g, p + dx, ll.y + dy, p + dx, ur.y + dy);
				}
				else
				{
					gridGc.drawLine(g, ll.x, p, ll.x + dx, p + dy);
					gridGc.drawLine(g, ll.x + dx, p + dy, ur.x + dx, p + dy);
				}
			}
		}

		/// <summary> Labels outside the ticks: below/above the axis centred, left/right aligned.</summary>
		public virtual void drawLabels(java.awt.Graphics g)
		{
			setEnds();
			g.setFont(labelFont);
			g.setColor(labelColor);
			java.awt.FontMetrics fm = g.getFontMetrics();
			int gap = (majTickVis ? majTickLength : 0) + 2;
			setIncrement(1);
			int last = categoryLabels() ? numLabels - 1 : numLabels;
			for (int i = 0; i <= last; i++)
			{
				int p = whereOnAxis(i, 1);
				if (p == 32767)
					continue;
				System.String label = getLabel(labelValue(i), i);
				if (label == null)
					continue;
				switch (side)
				{
					case BOTTOM: lineGc.drawSmartString(g, p, startPoint.y - gap, Gc.keepBELOW, labelAngle, fm, label); break;
					case TOP: lineGc.drawSmartString(g, p, startPoint.y + gap, Gc.keepABOVE, labelAngle, fm, label); break;
					case RIGHT: lineGc.drawSmartString(g, startPoint.x + gap, p, Gc.keepRIGHT, labelAngle, fm, label); break;
					default: lineGc.drawSmartString(g, startPoint.x - gap, p, Gc.keepLEFT, labelAngle, fm, label); break;
				}
			}
		}

		/// <summary> The title centred along the axis, past the labels by offset pixels.</summary>
		public virtual void drawTitle(java.awt.Graphics g, int offset)
		{
			g.setFont(titleFont);
			g.setColor(titleColor);
			java.awt.FontMetrics fm = g.getFontMetrics();
			int lab = fm.getHeight() + (majTickVis ? majTickLength : 0) + offset;
			int midX = (startPoint.x + endPoint.x) / 2, midY = (startPoint.y + endPoint.y) / 2;
			switch (side)
			{
				case BOTTOM: lineGc.drawSmartString(g, midX, startPoint.y - lab - 2, Gc.keepBELOW, 0, fm, titleString); break;
				case TOP: lineGc.drawSmartString(g, midX, startPoint.y + lab + 2, Gc.keepABOVE, 0, fm, titleString); break;
				case RIGHT: lineGc.drawSmartString(g, startPoint.x + lab + 30, midY, Gc.keepRIGHT, titleRotated ? 90 : 0, fm, titleString); break;
				default: lineGc.drawSmartString(g, startPoint.x - lab - 30, midY, Gc.keepLEFT, titleRotated ? 90 : 0, fm, titleString); break;
			}
		}
	}
}
