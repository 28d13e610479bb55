/*
 * Draws each dataset's least-squares straight line through its points. doLines builds the data
 * transform and an optional clip to the plot area, then draws markers and calls doLine for each
 * dataset. doLine fits slope and intercept with regress and draws the fitted line across the whole
 * x axis range, as a polyline or, in 3D mode, as a shifted band.
 */
namespace valrinex.kavachart.chart
{
	using System;
	using com.ms.vjsharp.cor;
	using com.ms.vjsharp.lang;
	using java.awt;
	using java.lang;
	using java.util;
	
	public class Regress : valrinex.kavachart.chart.Line
	{
		private double slope;
		private double intercept;
		private double variance;
		public Regress()
		{
		}
		public Regress(valrinex.kavachart.chart.Dataset[] d, valrinex.kavachart.chart.AxisInterface xAx, valrinex.kavachart.chart.AxisInterface yAx, valrinex.kavachart.chart.Plotarea subplot) : base(d, xAx, yAx, subplot)
		{
		}
		[JavaFlags(4)]
		override public void  doLine(java.awt.Graphics g, int whichSet)
		{
			double[] X = datasets[whichSet].getXValues();
			double[] Y = datasets[whichSet].getYValues();
			if (!this.regress(X, Y))
				return ;
			double[] x;
			double[] y;
			x = new double[2];
			y = new double[2];
			// With log x scaling the axis ends are powers of ten, so they are raised back; for
			// example, ends 0 and 2 give x from 1 to 100.
			if (dataXfm.logXScaling == false)
			{
				x[0] = xAxisStart;
				x[1] = xAxisEnd;
			}
			else
			{
				x[0] = global::System.Math.Pow(10, xAxisStart);
				x[1] = global::System.Math.Pow(10, xAxisEnd);
			}
			y[0] = slope * x[0] + intercept;
			// This equals slope * x[1] + intercept, written as a step from the first end.
			y[1] = y[0] + (x[1] - x[0]) * slope;
			if (globals.threeD == false)
			{
				datasets[whichSet].gc.drawPolyline(g, dataXfm.pointList(x, y));
			}
			else
			{
				// In 3D the depth offset is split evenly among datasets, and each dataset sits
				// whichSet steps deep. The four points form a quad between the line and its copy
				// one step further back.
				int xShift = globals.xOffset / this.numDatasets;
				int yShift = globals.yOffset / this.numDatasets;
				int xShiftLevel = xShift * whichSet;
				int yShiftLevel = yShift * whichSet;
				java.awt.Point[] poly;
				poly = new java.awt.Point[4];
				poly[0] = dataXfm.point(x[0], y[0]);
				poly[0].translate(xShiftLevel, yShiftLevel);
				poly[1] = new java.awt.Point(poly[0].x + xShift, poly[0].y + yShift);
				poly[3] = dataXfm.point(x[1], y[1]);
				poly[3].translate(xShiftLevel, yShiftLevel);
				poly[2] = new java.awt.Point(poly[3].x + xShift, poly[3].y + yShift);
				datasets[whichSet].gc.drawPolygon(g, poly);
				datasets[whichSet].gc.drawPolyline(g, poly);
			}
		}
		private bool regress(double[] X, double[] Y)
		{
			double Sx = (double) 0;
			double Sy = (double) 0;
			double Sxy = (double) 0;
			double Sxx = (double) 0;
			int N;
			int n = 0;
			// The loop counts Y.Length, so X must have at least as many values.
			for (N = 0; N < Y.Length; ++N)
			{
				++n;
				Sx += X[N];
				Sy += Y[N];
				Sxx += X[N] * X[N];
				Sxy += X[N] * Y[N];
			}
			if (n < 2)
			{
				java.lang.System.@out.println("Not enough points to perform linear regression");
				return false;
			}
			// Least-squares fit. For example, points (0,1), (1,3), (2,5) give n 3, Sx 3, Sy 9, Sxx
			// 5, Sxy 13, so slope (39-27)/(15-9) = 2 and intercept (45-39)/6 = 1.
			slope = (n * Sxy - Sx * Sy) / (n * Sxx - Sx * Sx);
			intercept = (Sy * Sxx - Sxy * Sx) / (n * Sxx - Sx * Sx);
			return true;
		}
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		[JavaFlags(36)]
		override public void  doLines(java.awt.Graphics g, bool markersOnly)
		{
			java.awt.Graphics clippedGraphics;
			java.awt.Point plotAreaLowerLeft;
			java.awt.Point plotAreaUpperRight;
			clippedGraphics = g;
			numDatasets = datasetsInUse();
			buildDataXfm();
			if (doClip)
			{
				plotAreaLowerLeft = plotarea.transform.point(plotarea.llX, plotarea.llY);
				plotAreaUpperRight = plotarea.transform.point(plotarea.urX, plotarea.urY);
				g = g.create();
				// Screen y runs downward, so the clip top is maxY minus the upper-right y, and one
				// is added to the height to include the top row.
				g.clipRect(plotAreaLowerLeft.x, globals.maxY - plotAreaUpperRight.y, plotAreaUpperRight.x - plotAreaLowerLeft.x, plotAreaUpperRight.y - plotAreaLowerLeft.y + 1);
			}
			for (int n = 0; n < numDatasets; ++n)
			{
				if (markersOnly == true)
				{
					// Datasets are drawn last to first, so dataset 0 ends on top.
					doMarkers(g, numDatasets - 1 - n);
				}
				else
				{
					doMarkers(g, numDatasets - 1 - n);
					doLine(g, numDatasets - 1 - n);
				}
				if (labelsOn == true)
					doLabels(g);
			}
			if (doClip)
				g = clippedGraphics;
		}
	}
}
