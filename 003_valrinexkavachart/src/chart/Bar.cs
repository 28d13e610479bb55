#define TRACE
#define DEBUG
using System;
namespace valrinex.kavachart.chart
{
	/// <summary> Draws each dataset as bars grouped in clusters.
	/// </summary>
	/// <seealso cref="DataRepresentation">
	/// </seealso>
	public partial class Bar:DataRepresentation
	{
		/// <summary> Width of a cluster (a set of bars delineated by a tick) if unitScaling
		/// is true.  Default is 0.8.  Setting unitScaling to false makes
		/// clusterWidth irrelevant, and the cluster width becomes the smallest
		/// observationDelta seen by the axis.
		/// </summary>
		public double clusterWidth;
		/// <summary>
		/// Bars run from baseline to each value. A log y axis with a baseline of 0 or less uses the
		/// axis start instead, for that draw only.
		/// </summary>
		public double baseline;
		public double observationDelta;
		public bool unitScaling;
		public bool doClip;
		public double xAxisStart;
		public double xAxisEnd;
		public double yAxisStart;
		public double yAxisEnd;
		public double barPixelWidth;
		public Transform dataXfm;
		public bool useValueLabels;
		public bool doErrorBars;
		
		/// <summary> Gets whether bars are clipped to the plot area. </summary>
		public virtual bool getDoClip()
		{
			return doClip;
		}
		
		/// <summary> Sets the clip on or off. </summary>
		public virtual void  setDoClip(bool onOff)
		{
			doClip = onOff;
		}
		
		/// <summary> Returns flag on whether or not it will draw error bars.</summary>
		public virtual bool getDoErrorBars()
		{
			return doErrorBars;
		}
		
		/// <summary> Sets flag that determines whether or not it will draw error bars.</summary>
		public virtual void  setDoErrorBars(bool onOff)
		{
			doErrorBars = onOff;
		}
		
		/// <summary> Gets whether or not to label the bars with the value.  When on, overrides 
		/// labels created by the Datum.
		/// </summary>
		public virtual bool getUseValueLabels()
		{
			return useValueLabels;
		}
		
		/// <summary> Sets whether or not to label the bars with the value.  When on, overrides
		/// labels created by the Datum.
		/// </summary>
		public virtual void  setUseValueLabels(bool yesNo)
		{
			useValueLabels = yesNo;
		}
		
		/// <summary> Gets the baseline for bars. Can be positive or negative. </summary>
		public virtual double getBaseline()
		{
			return baseline;
		}
		
		/// <summary> Sets the baseline for bars. </summary>
		public virtual void  setBaseline(double num)
		{
			baseline = num;
		}
		
		/// <summary> Gets the cluster width. </summary>
		public virtual double getClusterWidth()
		{
			return clusterWidth;
		}
		
		/// <summary> Sets the cluster width.
		/// </summary>
		/// <seealso cref="setUnitScaling">
		/// </seealso>
		public virtual void  setClusterWidth(double num)
		{
			clusterWidth = num;
		}
		
		/// <summary> Returns whether or not x values are in units.</summary>
		public virtual bool getUnitScaling()
		{
			return unitScaling;
		}
		
		/// <summary> Sets whether or not the x values are unitscaling.  A true argument 
		/// forces the observation delta to 1; a false argument sets it to the
		/// smallest delta between points in the first dataset.
		/// </summary>
		public virtual void  setUnitScaling(bool trueFalse)
		{
			unitScaling = trueFalse;
		}
		
		/// <summary> Basic constructor.  </summary>
		public Bar()
		{
			clusterWidth = 0.8;
			baseline = 0;
			observationDelta = 1;
			unitScaling = true;
			doClip = false;
			useValueLabels = false;
			doErrorBars = false;
		}
		
		/// <summary> Basic constructor.  </summary>
		public Bar(Dataset[] d, AxisInterface xAx, AxisInterface yAx, Plotarea subplot)
		{
			clusterWidth = 0.8;
			baseline = 0;
			observationDelta = 1;
			unitScaling = true;
			doClip = false;
			useValueLabels = false;
			doErrorBars = false;
			datasets = d;
			xAxis = xAx;
			yAxis = yAx;
			plotarea = subplot;
			globals = plotarea.globals;
		}
		
		/// <summary> Create the data transform. </summary>
		public virtual void  buildDataXfm()
		{
			xAxisStart = xAxis.getAxisStart();
			xAxisEnd = xAxis.getAxisEnd();
			yAxisStart = yAxis.getAxisStart();
			yAxisEnd = yAxis.getAxisEnd();
			
			dataXfm = new Transform(xAxisStart, yAxisStart, xAxisEnd, yAxisEnd, plotarea.transform.point(plotarea.llX, plotarea.llY), plotarea.transform.point(plotarea.urX, plotarea.urY));
			dataXfm.logXScaling = xAxis.getLogScaling();
			dataXfm.logYScaling = yAxis.getLogScaling();
		}
		
		/// <summary> Gets the number of datasets for the bar chart.</summary>
		public virtual int datasetsInUse()
		{
			// The array ends at its first null slot; datasets after a gap are never counted.
			int i = 0;
			while (i < datasets.Length)
			{
				if (datasets[i] == null)
					return i;
				i = i + 1;
			}
			return i;
		}
		
		/// <summary> Draws the label of a single bar.</summary>
		public virtual void  doBarLabel(java.awt.Graphics g, double howWide, int whichSet, int whichBar)
		{
			System.String label;
			double x1, x2, y;
			// Half the cluster width in data units, e.g. 0.5 * 1 * 0.8 = 0.4, so under unit
			// scaling cluster k spans k-0.4 to k+0.4.
			double baseWidth = 0.5 * observationDelta * clusterWidth;
			
			java.awt.FontMetrics fm;
			java.awt.Point mid;
			Datum datum = datasets[whichSet].getDataElementAt(whichBar);
			
			if (unitScaling)
				x1 = (double) whichBar - baseWidth + howWide * whichSet;
			else
				x1 = datum.x - baseWidth + howWide * observationDelta * whichSet;
			x2 = x1 + howWide * observationDelta;
			y = datum.y;
			// NegativeInfinity in y2 means there is no error value; otherwise the label moves to
			// the top of the error bar.
			if (doErrorBars && datum.y2 != System.Double.NegativeInfinity)
				y += datum.y2;
			
			if (datum.label != null && !useValueLabels)
			{
				label = datum.label;
			}
			else
			{
				// The label text always shows datum.y, even when the label is placed at y plus the
				// error.
				label = formatLabel(datum.y);
			}
			
			g.setFont(datasets[whichSet].getLabelFont());
			g.setColor(datasets[whichSet].labelColor);
			fm = g.getFontMetrics();
			
			mid = dataXfm.point(x1 + (x2 - x1) / 2, y);
			// The justification differs for bars below the baseline, with a 2 pixel offset so the
			// label does not touch the bar end.
			if (datum.y < baseline)
			{
				datasets[whichSet].gc.drawSmartString(g, mid.x, mid.y - 2, 0, labelAngle, fm, label);
			}
			else
				datasets[whichSet].gc.drawSmartString(g, mid.x, mid.y + 2, 2, labelAngle, fm, label);
		}
		
		/// <summary> Draws all bars of all datasets in use.</summary>
		public virtual void  doBars(java.awt.Graphics g, bool individualColors)
		{
			int i, j, nsets;
			int maxSize = 0;
			double howWide;
			
			nsets = datasetsInUse();
			
			for (i = 0; i < nsets; i++)
				if (maxSize < datasets[i].data.size())
					maxSize = datasets[i].data.size();
			
			// Divides by zero when no dataset is in use, giving an infinite howWide; no bars are
			// drawn then.
			howWide = clusterWidth / nsets;
			
			/* Calculate observationDelta */
			if (unitScaling)
				observationDelta = 1;
			else
				observationDelta = calculateObservationDelta(datasets[0]);

			if (!globals.threeD)
			{
				for (i = 0; i < nsets; i++)
				{
					for (j = 0; j < this.datasets[i].data.size(); j++)
					{
						doBar(g, howWide, i, j, individualColors);
					}
				}
			}
			else
			{
				// In 3D the bars are drawn column by column across sets, so nearer bars overdraw
				// farther ones in a fixed order.
				for (j = 0; j < maxSize; j++)
					for (i = 0; i < nsets; i++)
						if (j < this.datasets[i].data.size())
							doDBar(g, howWide, i, j, individualColors);
			}
			
			// Labels go after all bars so no bar covers a label.
			if (labelsOn)
			{
				for (i = 0; i < nsets; i++)
				{
					for (j = 0; j < this.datasets[i].data.size(); j++)
					{
						doBarLabel(g, howWide, i, j);
					}
				}
			}
		}
		
		/// <summary> Draws the bars, clipped to the plot area when clipping is on.</summary>
		private void  doDraw(java.awt.Graphics g, bool ind)
		{
			java.awt.Point ll, ur;
			double oldBaseline;
			
			if (g == null)
				return ;
			
			// Constructs the data transform based on the axes and the 
			// transform rendered by Plotarea.
			buildDataXfm();
			
			// Saved because the log-scale substitute below must not replace the user's baseline.
			oldBaseline = baseline;
			if (yAxis.getLogScaling() && baseline <= 0)
				baseline = yAxis.getAxisStart();
			
			if (doClip)
			{
				// The clip is applied to a copy, so the caller's Graphics keeps its clip for later
				// components.
				g = g.create();
				ll = plotarea.transform.point(plotarea.llX, plotarea.llY);
				ur = plotarea.transform.point(plotarea.urX, plotarea.urY);
				// Plot coordinates have y pointing up, so the top edge is maxY - ur.y in screen
				// space.
				g.clipRect(ll.x, globals.maxY - ur.y, ur.x - ll.x, ur.y - ll.y);
			}
			
			doBars(g, ind);
			// Restoring the baseline after drawing keeps repeated draws from compounding the
			// change.
			baseline = oldBaseline;
		}
		
		/// <summary> Component rendering method for <code>Bar</code> class.  Calls
		/// <code>doBars()</code> to draw bars for each dataset.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public override void  draw(java.awt.Graphics g)
		{
			doDraw(g, false);
		}
		
		/// <summary> Like draw, but plots each element with its stored color.
		/// individualColors are stored in a Dataset, and then within a dataset in
		/// a Datum.  The Datum color overrides the dataset color.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual void  drawInd(java.awt.Graphics g)
		{
			doDraw(g, true);
		}
		
		/// <summary> Component rendering method.  Draws one data set. </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual void  drawSet(java.awt.Graphics g, int setNumber, bool individualColors)
		{
			int j;
			if (!globals.threeD)
			{
				for (j = 0; j < datasets[setNumber].data.size(); j++)
					doBar(g, clusterWidth, setNumber, j, individualColors);
			}
			else
			{
				for (j = 0; j < datasets[setNumber].data.size(); j++)
					doDBar(g, clusterWidth, setNumber, j, individualColors);
			}
			
			if (labelsOn)
			{
				for (j = 0; j < datasets[setNumber].data.size(); j++)
					doBarLabel(g, clusterWidth, setNumber, j);
			}
		}
	}
}
