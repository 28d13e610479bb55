using java.awt;
using java.util;
using valrinex.kavachart.chart;

namespace valrinex.kavachart.parts
{
	/// <summary>
	/// The line of a finance chart window. Like DiscontinuousLine it breaks at points labelled
	/// "D" (the padding alignDatasets adds), but each point is placed at its index, one slot per
	/// point as the FinanceAxis and the unit-scaled sticks and candles count them.
	/// </summary>
	public class FinanceLine : DiscontinuousLine
	{
		public FinanceLine(Dataset[] d, AxisInterface xAx, AxisInterface yAx, Plotarea subplot) : base(d, xAx, yAx, subplot)
		{
		}

		/// <summary> One polyline per run of points between "D" points.</summary>
		public override void doLine(Graphics g, int whichSet)
		{
			Vector data = datasets[whichSet].getData();
			int start = 0;
			for (int i = 0; i <= data.size(); i++)
			{
				if (i == data.size() || "D".Equals(((Datum) data.elementAt(i)).label))
				{
					if (i - start > 1)
					{
						double[] xarr = new double[i - start];
						double[] yarr = new double[i - start];
						for (int j = start; j < i; j++)
						{
							xarr[j - start] = j;
							yarr[j - start] = ((Datum) data.elementAt(j)).y;
						}
						datasets[whichSet].gc.drawPolyline(g, dataXfm.pointList(xarr, yarr));
					}
					start = i + 1;
				}
			}
		}

		/// <summary> The set's marker at every point but the "D" points.</summary>
		public override void doMarkers(Graphics g, int whichSet)
		{
			Dataset set = datasets[whichSet];
			for (int i = 0; i < set.getData().size(); i++)
			{
				Datum d = set.getDataElementAt(i);
				if ("D".Equals(d.label))
					continue;
				Point p = dataXfm.point(i, d.y);
				if (set.gc.markerStyle != -1)
					set.gc.drawPolymarker(g, new Point[]{p});
				if (useDisplayList && globals.useDisplayList)
				{
					Point ll = new Point(p.x - 4, p.y - 4);
					Point ur = new Point(p.x + 4, p.y + 4);
					globals.displayList.addRectangle(set, ll, ur);
					globals.displayList.addRectangle(d, ll, ur);
				}
			}
		}

		/// <summary> A point's label (or its formatted y value) above its slot.</summary>
		public override void doElementLabel(Graphics g, int whichSet, int whichElement)
		{
			Datum d = datasets[whichSet].getDataElementAt(whichElement);
			if ("D".Equals(d.label))
				return;
			string label = d.label != null ? d.label : formatLabel(d.y);
			g.setFont(datasets[whichSet].getLabelFont());
			g.setColor(datasets[whichSet].labelColor);
			Point p = dataXfm.point(whichElement, d.y);
			datasets[whichSet].gc.drawSmartString(g, p.x, p.y + 4, Gc.keepABOVE, labelAngle, g.getFontMetrics(), label);
		}
	}
}
