using System;
using java.awt;
using java.util;
using com.ms.vjsharp.util;
namespace valrinex.kavachart.chart
{
	/// <summary> A legend: for each dataset a filled icon in its colour and its name, in a row that
	/// wraps at the right edge (or a column that wraps at the top), starting at (llX, llY) given as
	/// fractions of the drawing size.</summary>
	public class Legend : LegendInterface, java.io.Serializable
	{
		public Dataset[] datasets;
		public Globals globals;
		public double llX = 0.2;
		public double llY = 0.03;
		public double iconWidth = 0.03;
		public double iconHeight = 0.02;
		public double iconGap = 0.01;
		public bool verticalLayout;
		public bool invertLegend;
		public bool useDisplayList = true;
		public java.awt.Font userLabelFont;
		public java.awt.Font labelFont;
		public java.awt.Color labelColor = java.awt.Color.black;
		public Gc backgroundGc;
		public Transform transform;
		public double gWidth;
		public double gHeight;
		public double urY;

		public Legend()
		{
		}

		public Legend(Dataset[] d, Globals g)
		{
			datasets = d;
			setGlobals(g);
		}

		public virtual void setDatasets(Dataset[] d) { datasets = d; }

		public virtual void setGlobals(Globals g)
		{
			globals = g;
			backgroundGc = new Gc(java.awt.Color.white, g);
		}

		public virtual java.awt.Font getLabelFont() { return labelFont; }
		public virtual void setLabelFont(java.awt.Font f) { userLabelFont = f; labelFont = f; }
		public virtual void setLlX(double d) { llX = d; }
		public virtual void setLlY(double d) { llY = d; }
		public virtual double getLlY() { return llY; }
		/// <summary> The top of the legend as recalculateSize last found it.</summary>
		public virtual double getUrY() { return urY; }
		public virtual void setLabelColor(java.awt.Color c) { labelColor = c; }

		/// <summary> Finds the legend's top (urY) for its entries and font: horizontal entries wrap
		/// at the chart's width as draw wraps them, vertical ones take a row each.</summary>
		public virtual void recalculateSize(java.awt.Graphics g)
		{
			gWidth = globals.maxX;
			gHeight = globals.maxY;
			labelFont = userLabelFont != null ? userLabelFont : globals.getDefaultFont();
			int n = datasetsInUse();
			int rows = n;
			if (!verticalLayout)
			{
				int cw = System.Math.Max(1, cellWidth(n, g.getFontMetrics(labelFont)));
				int startX = Utilities.doubleToInt((llX + iconGap) * gWidth);
				int perRow = System.Math.Max(1, (globals.maxX - startX + Utilities.doubleToInt(iconGap * gWidth)) / cw);
				rows = (n + perRow - 1) / perRow;
			}
			urY = llY + (rows * cellHeight() + 2 * iconGap * gHeight) / gHeight;
		}

		public virtual int datasetsInUse()
		{
			int i = 0;
			while (datasets != null && i < datasets.Length && datasets[i] != null)
				i++;
			return i;
		}

		/// <summary> The width of one entry: icon, gaps and the widest of count names.</summary>
		public virtual int cellWidth(int count, java.awt.FontMetrics fm)
		{
			int w = 0;
			for (int i = 0; i < count; i++)
			{
				System.String s = entryName(i);
				if (s != null)
					w = System.Math.Max(w, fm.stringWidth(s));
			}
			return Utilities.doubleToInt(iconWidth * gWidth) + 2 * Utilities.doubleToInt(iconGap * gWidth) + w;
		}

		/// <summary> The height of one entry: the taller of icon and text, plus a gap.</summary>
		public virtual int cellHeight()
		{
			int text = labelFont == null ? 12 : Toolkit.getDefaultToolkit().getFontMetrics(labelFont).getHeight();
			return System.Math.Max(text, Utilities.doubleToInt(iconHeight * gHeight)) + Utilities.doubleToInt(iconGap * gHeight);
		}

		public virtual System.String entryName(int i)
		{
			return datasets[i].getName();
		}

		public virtual void draw(java.awt.Graphics g)
		{
			if (g == null || globals == null)
				return;
			gWidth = globals.maxX;
			gHeight = globals.maxY;
			transform = new Transform(0, 0, 1, 1, new java.awt.Point(0, 0), new java.awt.Point(globals.maxX, globals.maxY));
			labelFont = userLabelFont != null ? userLabelFont : globals.getDefaultFont();
			if (verticalLayout)
				doVerticalIcons(g);
			else
				doHorizontalIcons(g);
		}

		private void entry(java.awt.Graphics g, Gc gc, object item, System.String name, java.awt.Point p, java.awt.Point p2, int gap)
		{
			gc.fillRect(g, p, p2);
			if (useDisplayList && globals.useDisplayList)
				globals.displayList.addRectangle(item, p, p2);
			g.setColor(labelColor);
			if (name != null)
				backgroundGc.drawString(g, p2.x + gap, p.y, name.Replace('|', ' '));
		}

		public virtual void doHorizontalIcons(java.awt.Graphics g)
		{
			int n = datasetsInUse();
			g.setFont(labelFont);
			java.awt.FontMetrics fm = g.getFontMetrics();
			int cw = cellWidth(n, fm);
			int iw = Utilities.doubleToInt(iconWidth * gWidth), ih = Utilities.doubleToInt(iconHeight * gHeight);
			int gap = Utilities.doubleToInt(iconGap * gWidth);
			java.awt.Point p = transform.point(llX + iconGap, llY + iconGap);
			int startX = p.x;
			for (int k = 0; k < n; k++)
			{
				int i = invertLegend ? n - 1 - k : k;
				if (p.x - gap + cw > globals.maxX && k != 0)
				{
					p.x = startX;
					p.translate(0, -cellHeight());
				}
				entry(g, datasets[i].gc, datasets[i], entryName(i), p, new java.awt.Point(p.x + iw, p.y + ih), gap);
				p.translate(cw, 0);
			}
		}

		public virtual void doVerticalIcons(java.awt.Graphics g)
		{
			int n = datasetsInUse();
			g.setFont(labelFont);
			java.awt.FontMetrics fm = g.getFontMetrics();
			int cw = cellWidth(n, fm), ch = cellHeight();
			int iw = Utilities.doubleToInt(iconWidth * gWidth), ih = Utilities.doubleToInt(iconHeight * gHeight);
			java.awt.Point p = transform.point(llX + iconGap, llY + iconGap);
			int startY = p.y;
			for (int k = 0; k < n; k++)
			{
				int i = invertLegend ? k : n - 1 - k;
				entry(g, datasets[i].gc, datasets[i], entryName(i), p, new java.awt.Point(p.x + iw, p.y + ih), 2);
				p.translate(0, ch);
				if (p.y + ih > globals.maxY)
				{
					p.y = startY;
					p.translate(cw, 0);
				}
			}
		}
	}
}
