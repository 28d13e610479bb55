using System;
using java.awt;
using java.util;
namespace valrinex.kavachart.chart
{
	/// <summary> A linear mapping from a data rectangle (x1,y1)-(x2,y2) onto a pixel rectangle between
	/// two points, y pointing up. With log scaling on a direction, its two ends are powers of ten
	/// (as log axes hold them) and values are mapped by their logarithm.</summary>
	public class Transform : java.io.Serializable
	{
		public double x1, y1, x2, y2;
		public java.awt.Point p1, p2;
		public bool logXScaling;
		public bool logYScaling;

		public Transform(double x1, double y1, double x2, double y2, java.awt.Point p1, java.awt.Point p2)
		{
			this.x1 = x1; this.y1 = y1; this.x2 = x2; this.y2 = y2;
			this.p1 = p1; this.p2 = p2;
		}

		// Under log scaling a value maps by its logarithm; one at or below zero has none and maps
		// to the low end.
		private static double scaled(double v, bool log, double low) { return !log ? v : v > 0 ? System.Math.Log10(v) : low; }

		public virtual java.awt.Point point(double x, double y)
		{
			return new java.awt.Point(xPixel(x), yPixel(y));
		}

		private int xPixel(double x)
		{
			double a = x1, b = x2;
			if (b == a) return p1.x;
			return (int) System.Math.Round(p1.x + (scaled(x, logXScaling, a) - a) / (b - a) * (p2.x - p1.x));
		}

		private int yPixel(double y)
		{
			double a = y1, b = y2;
			if (b == a) return p1.y;
			return (int) System.Math.Round(p1.y + (scaled(y, logYScaling, a) - a) / (b - a) * (p2.y - p1.y));
		}

		/// <summary> The pixel points of paired x and y values.</summary>
		public virtual java.awt.Point[] pointList(double[] x, double[] y)
		{
			java.awt.Point[] pts = new java.awt.Point[x.Length];
			for (int i = 0; i < pts.Length; i++)
				pts[i] = point(x[i], y[i]);
			return pts;
		}

		public virtual double xValue(int px)
		{
			double a = x1, b = x2;
			double v = a + (double) (px - p1.x) / (p2.x - p1.x) * (b - a);
			return logXScaling ? System.Math.Pow(10, v) : v;
		}

		public virtual double yValue(int py)
		{
			double a = y1, b = y2;
			double v = a + (double) (py - p1.y) / (p2.y - p1.y) * (b - a);
			return logYScaling ? System.Math.Pow(10, v) : v;
		}
	}
}
