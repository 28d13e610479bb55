using System;
using java.awt;
using java.util;
namespace valrinex.kavachart.chart
{
	/// <summary> The axis of a polar chart: the radius scaled from the y values, drawn as rings
	/// round the centre with their values, and spokes every 30 degrees of angle (the x values).</summary>
	public class PolarAxis : Axis
	{
		public java.awt.Point center = new java.awt.Point(320, 240);

		public PolarAxis()
		{
		}

		public PolarAxis(Dataset[] dsets, bool xAxis, Plotarea plt) : base(dsets, xAxis, plt)
		{
			barScaling = true;
		}

		/// <summary> The pixel radius of the outer ring: the smaller half-side of the plot area.</summary>
		public virtual int radius()
		{
			java.awt.Point ll = plotarea.transform.point(plotarea.llX, plotarea.llY);
			java.awt.Point ur = plotarea.transform.point(plotarea.urX, plotarea.urY);
			return System.Math.Min(ur.x - ll.x, ur.y - ll.y) / 2;
		}

		/// <summary> The pixel (y up) of a point at an angle in degrees and a radius value.</summary>
		public virtual java.awt.Point polarPoint(double degrees, double value)
		{
			double r = (value - axisStart) / (axisEnd - axisStart) * radius();
			double a = degrees * System.Math.PI / 180;
			return new java.awt.Point(center.x + (int) System.Math.Round(r * System.Math.Cos(a)), globals.maxY - center.y + (int) System.Math.Round(r * System.Math.Sin(a)));
		}

		public override void draw(java.awt.Graphics g)
		{
			if (autoScale)
				scale();
			initFonts();
			java.awt.Point c = new java.awt.Point(center.x, globals.maxY - center.y);
			int r = radius();
			for (int deg = 0; deg < 360; deg += 30)
				lineGc.drawLine(g, c, polarPoint(deg, axisEnd));
			g.setFont(labelFont);
			java.awt.FontMetrics fm = g.getFontMetrics();
			for (int i = 1; i <= numLabels; i++)
			{
				double v = labelValue(i);
				int ri = (int) System.Math.Round((v - axisStart) / (axisEnd - axisStart) * r);
				(gridVis ? gridGc : lineGc).drawArc(g, c, new java.awt.Point(2 * ri, 2 * ri), 0, 360);
				if (labelVis)
				{
					g.setColor(labelColor);
					lineGc.drawSmartString(g, c.x + ri, c.y, Gc.keepBELOW, 0, fm, getLabel(v, i));
				}
			}
		}
	}
}
