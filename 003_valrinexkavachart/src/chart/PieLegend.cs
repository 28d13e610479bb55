/*
 * Draws a legend entry for each point of the first dataset: an icon filled with the point's colour
 * and its label beside it. The entries run in rows or columns and wrap when they pass the drawing
 * edge.
 */
using System;
using java.awt;
using java.util;
using com.ms.vjsharp.util;
namespace valrinex.kavachart.chart
{
	/// <summary> A legend of the points of the first dataset: each point's own colour and label (for
	/// pies and individually coloured bars).</summary>
	public class PieLegend : Legend
	{
		public PieLegend()
		{
		}

		public PieLegend(Dataset[] d, Globals g) : base(d, g)
		{
		}

		public override int datasetsInUse()
		{
			// This counts points, not datasets; it is zero when there are no datasets or the first
			// is null.
			return datasets == null || datasets[0] == null ? 0 : datasets[0].getData().size();
		}

		public override System.String entryName(int i)
		{
			return datasets[0].getDataElementAt(i).getString();
		}

		public override void doHorizontalIcons(java.awt.Graphics g)
		{
			icons(g, false);
		}

		public override void doVerticalIcons(java.awt.Graphics g)
		{
			icons(g, true);
		}

		private void icons(java.awt.Graphics g, bool vertical)
		{
			int n = datasetsInUse();
			g.setFont(labelFont);
			java.awt.FontMetrics fm = g.getFontMetrics();
			int cw = cellWidth(n, fm), ch = cellHeight();
			int iw = Utilities.doubleToInt(iconWidth * gWidth), ih = Utilities.doubleToInt(iconHeight * gHeight);
			int gap = Utilities.doubleToInt(iconGap * gWidth);
			java.awt.Point p = transform.point(llX + iconGap, llY + iconGap);
			int startX = p.x, startY = p.y;
			for (int i = 0; i < n; i++)
			{
				Datum d = datasets[0].getDataElementAt(i);
				java.awt.Point p2 = new java.awt.Point(p.x + iw, p.y + ih);
				(d.gc != null ? d.gc : datasets[0].gc).fillRect(g, p, p2);
				if (useDisplayList && globals.useDisplayList)
					globals.displayList.addRectangle(d, p, p2);
				g.setColor(labelColor);
				if (d.getString() != null)
					backgroundGc.drawString(g, p2.x + gap, p.y, d.getString().Replace('|', ' '));
				if (vertical)
				{
					p.translate(0, ch);
					// A column that would run past maxY starts again at the first row, one cell
					// width to the right.
					if (p.y + ih > globals.maxY) { p.y = startY; p.translate(cw, 0); }
				}
				else
				{
					p.translate(cw, 0);
					// A row that would pass maxX starts again at startX, one cell height further
					// along.
					if (p.x - gap + cw > globals.maxX) { p.x = startX; p.translate(0, -ch); }
				}
			}
		}
	}
}
