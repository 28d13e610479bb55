using System;
using java.awt;
using java.util;
namespace valrinex.kavachart.chart
{
	/// <summary> Areas stacked in the sets' fill colours: the first set fills down to the axis start (or
	/// zero, if inside the range), each next set from the top of the one before (as BarAreaChart scales
	/// them, stacked on a StackAxis).</summary>
	public class Area : Line
	{
		public Area()
		{
			doClip = true;
		}

		public Area(Dataset[] d, AxisInterface xAx, AxisInterface yAx, Plotarea subplot) : base(d, xAx, yAx, subplot)
		{
			doClip = true;
		}

		public override void draw(java.awt.Graphics g)
		{
			if (g == null)
				return;
			g = prepare(g);
			double floor = yAxis.getLogScaling() ? System.Math.Pow(10, yAxis.getAxisStart()) : yAxis.getAxisStart() < 0 && yAxis.getAxisEnd() > 0 ? 0 : yAxis.getAxisStart();
			double[] below = null;
			for (int i = 0; i < numDatasets; i++)
			{
				double[] x = datasets[i].getXValues();
				double[] y = datasets[i].getYValues();
				if (x.Length == 0)
					continue;
				java.awt.Point[] pts = new java.awt.Point[2 * x.Length];
				for (int j = 0; j < x.Length; j++)
				{
					double b = below != null && j < below.Length ? below[j] : floor;
					y[j] += below != null && j < below.Length ? below[j] : 0;
					pts[j] = dataXfm.point(x[j], y[j]);
					pts[pts.Length - 1 - j] = dataXfm.point(x[j], b);
				}
				datasets[i].gc.drawPolygon(g, pts);
				below = y;
			}
			doLines(g, true);
		}
	}
}
