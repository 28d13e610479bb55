using System;
using java.awt;
using java.util;
namespace valrinex.kavachart.chart
{
	/// <summary> Draws each dataset round a PolarAxis: x is the angle in degrees, y the radius;
	/// the points joined in a closed line (unless a scatter plot) with their markers.</summary>
	public class Polar : DataRepresentation
	{
		public bool scatterPlot;

		public Polar()
		{
		}

		public virtual void setScatterPlot(bool b) { scatterPlot = b; }

		public override void draw(java.awt.Graphics g)
		{
			if (g == null)
				return;
			PolarAxis axis = (PolarAxis) yAxis;
			for (int i = 0; i < datasets.Length && datasets[i] != null; i++)
			{
				int n = datasets[i].data.size();
				java.awt.Point[] pts = new java.awt.Point[n + (n > 0 ? 1 : 0)];
				for (int j = 0; j < n; j++)
				{
					Datum d = datasets[i].getDataElementAt(j);
					pts[j] = axis.polarPoint(d.x, d.y);
				}
				if (n == 0)
					continue;
				pts[n] = pts[0];
				if (!scatterPlot)
					datasets[i].gc.drawPolyline(g, pts);
				java.awt.Point[] marks = new java.awt.Point[n];
				System.Array.Copy(pts, marks, n);
				datasets[i].gc.drawPolymarker(g, marks);
				if (useDisplayList && globals.useDisplayList)
					for (int j = 0; j < n; j++)
						globals.displayList.addRectangle(datasets[i].getDataElementAt(j), new java.awt.Point(marks[j].x - 4, marks[j].y - 4), new java.awt.Point(marks[j].x + 4, marks[j].y + 4));
			}
		}
	}
}
