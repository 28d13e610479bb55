using System;
using java.awt;
using java.util;
namespace valrinex.kavachart.chart
{
	/// <summary> A line whose area down to the axis start (or zero, if inside the range) is filled in
	/// the set's fill colour; sets are filled last to first so the first stays in front.</summary>
	public class Area : Line
	{
		public Area()
		{
		}

		public Area(Dataset[] d, AxisInterface xAx, AxisInterface yAx, Plotarea subplot) : base(d, xAx, yAx, subplot)
		{
		}

		public override void draw(java.awt.Graphics g)
		{
			if (g == null)
				return;
			buildDataXfm();
			numDatasets = datasetsInUse();
			double floor = yAxis.getLogScaling() ? System.Math.Pow(10, yAxis.getAxisStart()) : yAxis.getAxisStart() < 0 && yAxis.getAxisEnd() > 0 ? 0 : yAxis.getAxisStart();
			for (int i = numDatasets - 1; i >= 0; i--)
			{
				double[] x = datasets[i].getXValues();
				double[] y = datasets[i].getYValues();
				if (x.Length == 0)
					continue;
				java.awt.Point[] pts = new java.awt.Point[x.Length + 2];
				java.awt.Point[] line = dataXfm.pointList(x, y);
				System.Array.Copy(line, 0, pts, 1, line.Length);
				pts[0] = dataXfm.point(x[0], floor);
				pts[pts.Length - 1] = dataXfm.point(x[x.Length - 1], floor);
				datasets[i].gc.drawPolygon(g, pts);
			}
			doLines(g, true);
		}
	}
}
