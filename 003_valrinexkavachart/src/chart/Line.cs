using System;
using java.awt;
using java.util;
namespace valrinex.kavachart.chart
{
	/// <summary> Draws each dataset as a polyline through its points (or as markers only for a
	/// scatter plot), with its markers and, when on, a value label at each point. In 3D each line
	/// is a ribbon shifted back by its set number.</summary>
	public class Line : DataRepresentation
	{
		public Transform dataXfm;
		public bool scatterPlot;
		public bool individualMarkers;
		public int numDatasets;
		public bool doClip;
		public double xAxisStart, xAxisEnd, yAxisStart, yAxisEnd;

		public Line()
		{
		}

		public Line(Dataset[] d, AxisInterface xAx, AxisInterface yAx, Plotarea subplot) : base(d, xAx, yAx, subplot)
		{
		}

		public virtual void setScatterPlot(bool b) { scatterPlot = b; }
		public virtual void setIndividualMarkers(bool b) { individualMarkers = b; }
		/// <summary> Labels each point with its own label, or its value when it has none.</summary>
		public virtual void setUseValueLabels(bool b) { labelsOn = b; }
		/// <summary> Clips the lines to the plot area.</summary>
		public virtual void setClip(bool b) { doClip = b; }

		public virtual void buildDataXfm()
		{
			xAxisStart = xAxis.getAxisStart();
			xAxisEnd = xAxis.getAxisEnd();
			yAxisStart = yAxis.getAxisStart();
			yAxisEnd = yAxis.getAxisEnd();
			dataXfm = new Transform(xAxisStart, yAxisStart, xAxisEnd, yAxisEnd, plotarea.transform.point(plotarea.llX, plotarea.llY), plotarea.transform.point(plotarea.urX, plotarea.urY));
			dataXfm.logXScaling = xAxis.getLogScaling();
			dataXfm.logYScaling = yAxis.getLogScaling();
		}

		public virtual int datasetsInUse()
		{
			int i = 0;
			while (i < datasets.Length && datasets[i] != null)
				i++;
			return i;
		}

		public override void draw(java.awt.Graphics g)
		{
			if (g != null)
				doLines(prepare(g), false);
		}

		/// <summary> Builds the transform and counts the sets; g clipped to the plot area when doClip.</summary>
		public virtual java.awt.Graphics prepare(java.awt.Graphics g)
		{
			buildDataXfm();
			numDatasets = datasetsInUse();
			if (doClip)
			{
				g = g.create();
				java.awt.Point ll = plotarea.transform.point(plotarea.llX, plotarea.llY);
				java.awt.Point ur = plotarea.transform.point(plotarea.urX, plotarea.urY);
				g.clipRect(ll.x, globals.maxY - ur.y, ur.x - ll.x, ur.y - ll.y);
			}
			return g;
		}

		/// <summary> Lines of every set (back to front in 3D), then markers and labels.</summary>
		public virtual void doLines(java.awt.Graphics g, bool markersOnly)
		{
			int i, j;
			if (!markersOnly && !scatterPlot)
			{
				if (globals.threeD)
					for (i = numDatasets - 1; i >= 0; i--)
						doLine(g, i);
				else
					for (i = 0; i < numDatasets; i++)
						doLine(g, i);
			}
			for (i = 0; i < numDatasets; i++)
				doMarkers(g, i);
			if (labelsOn)
				doLabels(g);
		}

		/// <summary> A label at every point of every set.</summary>
		public virtual void doLabels(java.awt.Graphics g)
		{
			for (int i = 0; i < numDatasets; i++)
				for (int j = 0; j < datasets[i].data.size(); j++)
					doElementLabel(g, i, j);
		}

		public virtual void doLine(java.awt.Graphics g, int whichSet)
		{
			double[] x = datasets[whichSet].getXValues();
			double[] y = datasets[whichSet].getYValues();
			if (!globals.threeD)
			{
				datasets[whichSet].gc.drawPolyline(g, dataXfm.pointList(x, y));
				return;
			}
			int fx = globals.xOffset / numDatasets, fy = globals.yOffset / numDatasets;
			java.awt.Point[] pts = new java.awt.Point[4];
			for (int i = 0; i < x.Length - 1; i++)
			{
				pts[0] = dataXfm.point(x[i], y[i]);
				pts[0].translate(fx * whichSet, fy * whichSet);
				pts[1] = new java.awt.Point(pts[0].x + fx, pts[0].y + fy);
				pts[3] = dataXfm.point(x[i + 1], y[i + 1]);
				pts[3].translate(fx * whichSet, fy * whichSet);
				pts[2] = new java.awt.Point(pts[3].x + fx, pts[3].y + fy);
				datasets[whichSet].gc.drawPolygon(g, pts);
				datasets[whichSet].gc.drawPolyline(g, pts);
			}
		}

		/// <summary> The set's markers (or image), or each point's own with individual markers; in the
		/// display list each point is a pickable box.</summary>
		public virtual void doMarkers(java.awt.Graphics g, int whichSet)
		{
			Dataset set = datasets[whichSet];
			java.awt.Point[] pts = dataXfm.pointList(set.getXValues(), set.getYValues());
			for (int i = 0; i < pts.Length; i++)
			{
				Gc gc = individualMarkers && set.getDataElementAt(i).gc != null ? set.getDataElementAt(i).gc : set.gc;
				if (gc.image != null)
					gc.drawImage(g, pts[i]);
				else if (gc.markerStyle != -1)
					gc.drawPolymarker(g, new java.awt.Point[]{pts[i]});
				if (useDisplayList && globals.useDisplayList)
				{
					java.awt.Point ur = new java.awt.Point(pts[i].x + 4, pts[i].y + 4);
					java.awt.Point ll = new java.awt.Point(pts[i].x - 4, pts[i].y - 4);
					globals.displayList.addRectangle(set, ll, ur);
					globals.displayList.addRectangle(set.getDataElementAt(i), ll, ur);
				}
			}
		}

		/// <summary> The point's label (or its formatted y value) just above it.</summary>
		public virtual void doElementLabel(java.awt.Graphics g, int whichSet, int whichElement)
		{
			Datum d = datasets[whichSet].getDataElementAt(whichElement);
			System.String label = d.label != null ? d.label : formatLabel(d.y);
			g.setFont(datasets[whichSet].getLabelFont());
			g.setColor(datasets[whichSet].labelColor);
			java.awt.Point p = dataXfm.point(d.x, d.y);
			datasets[whichSet].gc.drawSmartString(g, p.x, p.y + 4, Gc.keepABOVE, labelAngle, g.getFontMetrics(), label);
		}
	}
}
