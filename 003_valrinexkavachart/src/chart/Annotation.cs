using System;
using java.awt;
namespace valrinex.kavachart.chart
{
	/// <summary> A text placed on a chart, at a pixel location (y up from the bottom, as Gc draws)
	/// or at data coordinates of the chart's axes, aligned against that point, optionally on a
	/// filled (and outlined) box.</summary>
	public class Annotation : java.io.Serializable
	{
		public Chart chart;
		public System.String label;
		public java.awt.Point pixelLocation;
		public bool useAxisCoordinates;
		public double xLoc, yLoc;
		public Gc gc;
		public bool fillBackground;
		public java.awt.Font labelFont;
		public java.awt.Color labelColor = java.awt.Color.black;
		public int alignment = Gc.keepABOVE;

		public Annotation(Chart c, System.String label, int x, int y)
		{
			chart = c;
			this.label = label;
			pixelLocation = new java.awt.Point(x, y);
			gc = new Gc(java.awt.Color.white, c.globals);
		}

		public virtual Gc getGc() { return gc; }
		public virtual void setUseAxisCoordinates(bool b) { useAxisCoordinates = b; }
		public virtual void setXLoc(double d) { xLoc = d; }
		public virtual void setYLoc(double d) { yLoc = d; }
		public virtual void setPixelLocation(java.awt.Point p) { pixelLocation = p; }
		public virtual void setFillBackground(bool b) { fillBackground = b; }
		public virtual void setLabelFont(java.awt.Font f) { labelFont = f; }
		public virtual void setLabelColor(java.awt.Color c) { labelColor = c; }
		public virtual void setAlignment(int a) { alignment = a; }

		/// <summary> The anchor in pixels, y up.</summary>
		public virtual java.awt.Point getLocation()
		{
			if (!useAxisCoordinates)
				return pixelLocation;
			java.awt.Point p = new DataTransform(chart).datumToPoint(new Datum(xLoc, yLoc, chart.globals));
			return new java.awt.Point(p.x, chart.globals.maxY - p.y);
		}

		public virtual void draw(java.awt.Graphics g)
		{
			g.setFont(labelFont != null ? labelFont : chart.globals.getDefaultFont());
			java.awt.FontMetrics fm = g.getFontMetrics();
			java.awt.Point p = getLocation();
			if (fillBackground)
			{
				int w = fm.stringWidth(label), h = fm.getHeight();
				int x0 = alignment == Gc.keepLEFT ? p.x - w : alignment == Gc.keepRIGHT ? p.x : p.x - w / 2;
				int y0 = alignment == Gc.keepABOVE ? p.y : alignment == Gc.keepBELOW ? p.y - h : p.y - h / 2;
				gc.fillRect(g, new java.awt.Point(x0 - 2, y0 - 2), new java.awt.Point(x0 + w + 2, y0 + h + 2));
			}
			g.setColor(labelColor);
			gc.drawSmartString(g, p.x, p.y, alignment, 0, fm, label);
		}
	}
}
