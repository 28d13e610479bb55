using System;
namespace valrinex.kavachart.chart
{
	/// <summary> The drawing of one bar, flat or 3D, that Bar.doBars and its subclasses call.</summary>
	public partial class Bar
	{
		// The data corners of a bar: its cluster slot on x, baseline to value on y.
		protected void barCorners(double howWide, int whichSet, int whichBar, out double x1, out double x2, out Datum d)
		{
			double baseWidth = 0.5 * observationDelta * clusterWidth;
			d = datasets[whichSet].getDataElementAt(whichBar);
			if (unitScaling)
				x1 = (double) whichBar - baseWidth + howWide * whichSet;
			else
				x1 = d.x - baseWidth + howWide * observationDelta * whichSet;
			x2 = x1 + howWide * observationDelta;
		}

		/// <summary> Fills one bar from the baseline to its value (a Pictogram tiles it with the set's
		/// image), draws its error bar when on and registers it in the display list.</summary>
		public virtual void doBar(java.awt.Graphics g, double howWide, int whichSet, int whichBar, bool individualColors)
		{
			double x1, x2;
			Datum d;
			barCorners(howWide, whichSet, whichBar, out x1, out x2, out d);
			java.awt.Point p1 = dataXfm.point(x1, baseline);
			java.awt.Point p2 = dataXfm.point(x2, d.y);
			Gc gc = individualColors && d.gc != null ? d.gc : datasets[whichSet].gc;
			if (this is Pictogram)
				((Pictogram) this).fillRectWithImage(g, gc, p1, p2);
			else
				gc.fillRect(g, p1, p2);
			if (doErrorBars && d.y2 != System.Double.NegativeInfinity)
			{
				java.awt.Point top = dataXfm.point(x1 + (x2 - x1) / 2, d.y + d.y2);
				java.awt.Point bottom = dataXfm.point(x1 + (x2 - x1) / 2, d.y - d.y2);
				datasets[whichSet].gc.drawLine(g, top, bottom);
				datasets[whichSet].gc.drawLine(g, top.x - 3, top.y, top.x + 3, top.y);
				datasets[whichSet].gc.drawLine(g, bottom.x - 3, bottom.y, bottom.x + 3, bottom.y);
			}
			if (useDisplayList && globals.useDisplayList)
			{
				globals.displayList.addRectangle(datasets[whichSet], p1, p2);
				globals.displayList.addRectangle(d, p1, p2);
			}
		}

		/// <summary> A 3D bar: the front face and, shifted back by the 3D offsets, its top and side.</summary>
		public virtual void doDBar(java.awt.Graphics g, double howWide, int whichSet, int whichBar, bool individualColors)
		{
			double x1, x2;
			Datum d;
			barCorners(howWide, whichSet, whichBar, out x1, out x2, out d);
			java.awt.Point p1 = dataXfm.point(x1, baseline);
			java.awt.Point p2 = dataXfm.point(x2, d.y);
			Gc gc = individualColors && d.gc != null ? d.gc : datasets[whichSet].gc;
			int dx = globals.xOffset, dy = globals.yOffset;
			int top = System.Math.Max(p1.y, p2.y);
			gc.drawPolygon(g, new java.awt.Point[]{new java.awt.Point(p1.x, top), new java.awt.Point(p1.x + dx, top + dy), new java.awt.Point(p2.x + dx, top + dy), new java.awt.Point(p2.x, top)});
			gc.drawPolygon(g, new java.awt.Point[]{new java.awt.Point(p2.x, p1.y), new java.awt.Point(p2.x + dx, p1.y + dy), new java.awt.Point(p2.x + dx, p2.y + dy), new java.awt.Point(p2.x, p2.y)});
			gc.fillRect(g, p1, p2);
			if (useDisplayList && globals.useDisplayList)
			{
				globals.displayList.addRectangle(datasets[whichSet], p1, p2);
				globals.displayList.addRectangle(d, p1, p2);
			}
		}
	}
}
