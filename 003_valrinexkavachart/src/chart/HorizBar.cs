using System;
using java.awt;
using java.util;
namespace valrinex.kavachart.chart
{
	/// <summary> Bars lying along the y axis (drawn horizontally): the x axis holds the categories on
	/// the left, the bars run from the baseline (or a point's low value y2, for hi-lo bars) to y.</summary>
	public class HorizBar : Bar
	{
		public HorizBar()
		{
		}

		public HorizBar(Dataset[] d, AxisInterface xAx, AxisInterface yAx, Plotarea subplot) : base(d, xAx, yAx, subplot)
		{
		}

		/// <summary> The transform with the value axis horizontal and the categories vertical.</summary>
		public override void buildDataXfm()
		{
			xAxisStart = xAxis.getAxisStart();
			xAxisEnd = xAxis.getAxisEnd();
			yAxisStart = yAxis.getAxisStart();
			yAxisEnd = yAxis.getAxisEnd();
			dataXfm = new Transform(yAxisStart, xAxisStart, yAxisEnd, xAxisEnd, plotarea.transform.point(plotarea.llX, plotarea.llY), plotarea.transform.point(plotarea.urX, plotarea.urY));
			dataXfm.logXScaling = yAxis.getLogScaling();
			dataXfm.logYScaling = xAxis.getLogScaling();
		}

		public override void doBar(java.awt.Graphics g, double howWide, int whichSet, int whichBar, bool individualColors)
		{
			double y1, y2;
			Datum d;
			barCorners(howWide, whichSet, whichBar, out y1, out y2, out d);
			double low = d.y2 != System.Double.NegativeInfinity ? d.y2 : baseline;
			java.awt.Point p1 = dataXfm.point(low, y1);
			java.awt.Point p2 = dataXfm.point(d.y, y2);
			Gc gc = individualColors && d.gc != null ? d.gc : datasets[whichSet].gc;
			gc.fillRect(g, p1, p2);
			if (useDisplayList && globals.useDisplayList)
			{
				globals.displayList.addRectangle(datasets[whichSet], p1, p2);
				globals.displayList.addRectangle(d, p1, p2);
			}
		}

		public override void doDBar(java.awt.Graphics g, double howWide, int whichSet, int whichBar, bool individualColors)
		{
			doBar(g, howWide, whichSet, whichBar, individualColors);
		}
	}
}
