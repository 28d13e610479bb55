using System;
using java.awt;
using java.util;
namespace valrinex.kavachart.chart
{
	/// <summary> Hi-lo-close bars: for each point a vertical line from its low (y2) to its high (y)
	/// and a tick to the right at its close (y3), at its x (or its index with unit scaling).</summary>
	public class HiLoClose : DataRepresentation
	{
		public bool unitScaling = true;
		public int tickWidth = 4;
		public Transform dataXfm;

		public HiLoClose()
		{
		}

		public HiLoClose(Dataset[] d, AxisInterface xAx, AxisInterface yAx, Plotarea subplot) : base(d, xAx, yAx, subplot)
		{
		}

		public virtual void setUnitScaling(bool b) { unitScaling = b; }

		/// <summary> Draws what goes with one point besides its hi-lo line and close tick.</summary>
		public virtual void doExtra(java.awt.Graphics g, int whichSet, Datum d, double x)
		{
		}

		public override void draw(java.awt.Graphics g)
		{
			if (g == null)
				return;
			dataXfm = new Transform(xAxis.getAxisStart(), yAxis.getAxisStart(), xAxis.getAxisEnd(), yAxis.getAxisEnd(), plotarea.transform.point(plotarea.llX, plotarea.llY), plotarea.transform.point(plotarea.urX, plotarea.urY));
			dataXfm.logYScaling = yAxis.getLogScaling();
			for (int i = 0; i < datasets.Length && datasets[i] != null; i++)
			{
				for (int j = 0; j < datasets[i].data.size(); j++)
				{
					Datum d = datasets[i].getDataElementAt(j);
					double x = unitScaling ? j : d.x;
					java.awt.Point hi = dataXfm.point(x, d.y);
					java.awt.Point lo = dataXfm.point(x, d.y2 != System.Double.NegativeInfinity ? d.y2 : d.y);
					datasets[i].gc.drawLine(g, lo, hi);
					if (d.y3 != System.Double.NegativeInfinity)
					{
						java.awt.Point close = dataXfm.point(x, d.y3);
						datasets[i].gc.drawLine(g, close.x, close.y, close.x + tickWidth, close.y);
					}
					doExtra(g, i, d, x);
					if (useDisplayList && globals.useDisplayList)
					{
						globals.displayList.addRectangle(datasets[i], new java.awt.Point(lo.x - 2, lo.y), new java.awt.Point(hi.x + 2, hi.y));
						globals.displayList.addRectangle(d, new java.awt.Point(lo.x - 2, lo.y), new java.awt.Point(hi.x + 2, hi.y));
					}
				}
			}
		}
	}
}
