namespace valrinex.kavachart.chart
{
	using System;
	using java.awt;
	
	public class GcHelper
	{
		public static float[] dashArray;
		public static float[] dotArray;
		public static float[] dotDashArray;
		
		/// <summary> Defines the different dash patterns associated with the line styles.
		/// 
		/// </summary>
		/// <seealso cref="Gc.setLineStyle">
		/// </seealso>
		public float[][] lineStyles = new float[][]{new float[]{10}, new float[]{2}, new float[]{2, 2, 10}};
		
		public Color secondaryFillColor;
		
		/// <summary>
		/// Gradient, texture and stroke are lazily built caches; Gc nulls them when colours or line
		/// settings change.
		/// </summary>
		public System.Object gradient;
		public int gradientWidth;
		
		// gradient style
		public const int GRAD_LEFT_RIGHT_MIRROR = 0;
		public const int GRAD_TOP_BOTTOM_MIRROR = 1;
		public const int GRAD_TOP_BOTTOM = 2;
		public const int GRAD_LEFT_RIGHT = 3;
		
		public int gradientType;

		public System.Object texture;
		public System.Object stroke;
		
		// texture style
		public const int TEXTURE_IMAGE = - 1;
		public const int TEXTURE_H_STRIPE = 0;
		public const int TEXTURE_V_STRIPE = 1;
		public const int TEXTURE_DOWN_STRIPE = 2;
		public const int TEXTURE_UP_STRIPE = 3;
		public const int TEXTURE_CROSS_STRIPE = 4;
		
		public int textureType;
		
		public Gc baseGc;
		
		public GcHelper(Gc gc)
		{
			init();
			baseGc = gc;
		}
		
		private void  buildGradient(int width)
		{
		}
		
		public virtual void  buildTexture()
		{
		}
		
		public virtual void  drawLine(java.awt.Graphics g, java.awt.Point p1, java.awt.Point p2)
		{
		}
		
		public virtual void  drawPolygon(java.awt.Graphics g, float[] x, float[] y)
		{
		}
		
		public virtual void  drawPolygon(java.awt.Graphics g, java.awt.Point[] pts)
		{
		}
		
		public virtual void  drawPolyline(java.awt.Graphics g, java.awt.Point[] points)
		{
		}
		
		/// <summary> Draws str next to (startx, starty), y up from the bottom: centred below it
		/// (Gc.keepBELOW), to its left (keepLEFT), centred above it (keepABOVE) or to its right
		/// (keepRIGHT), centred vertically for the sides. Text at an angle (degrees counterclockwise)
		/// is placed the same way by its turned box.</summary>
		public static void  drawSmartString(java.awt.Graphics g, int startx, int starty, int alignment, int angle, java.awt.FontMetrics fm, System.String str, Globals globals)
		{
			if (str == null)
				return;
			if (angle != 0)
			{
				drawRotatedString(g, startx, globals.maxY - starty, alignment, angle, fm, str, globals);
				return;
			}
			int w = fm.stringWidth(str);
			int y = globals.maxY - starty;
			switch (alignment)
			{
				case Gc.keepBELOW: g.drawString(str, startx - w / 2, y + fm.getAscent()); break;
				case Gc.keepLEFT: g.drawString(str, startx - w, y + fm.getAscent() / 2); break;
				case Gc.keepABOVE: g.drawString(str, startx - w / 2, y - fm.getDescent()); break;
				default: g.drawString(str, startx, y + fm.getAscent() / 2); break;
			}
		}
		
		/// <summary> Plain Graphics does not rotate text: the painter's rotator turns it into the image
		/// the chart is drawn into. A chart drawn straight into a Graphics has neither, so a
		/// RotateString turns it into an image of the text's box, which is then drawn on g.</summary>
		private static void  drawRotatedString(java.awt.Graphics g, int x, int y, int alignment, int angle, java.awt.FontMetrics fm, System.String str, Globals globals)
		{
			IRotateString r = globals.stringRotator;
			java.awt.Panel owner = r == null ? new java.awt.Panel() : null;
			if (owner != null)
				r = new RotateString(owner);
			r.setFont(g.getFont());
			r.setColor(g.getColor());
			java.awt.Rectangle box = r.getExtent(str, 0, 0, angle, fm);
			if (alignment == Gc.keepBELOW || alignment == Gc.keepABOVE)
				x -= box.width / 2;
			else if (alignment == Gc.keepLEFT)
				x -= box.width;
			if (alignment == Gc.keepABOVE)
				y -= box.height;
			else if (alignment != Gc.keepBELOW)
				y -= box.height / 2;
			if (owner == null)
			{
				r.drawString(str, x - box.x, y - box.y, angle, globals.image);
				return;
			}
			java.awt.Image img = owner.createImage(box.width, box.height);
			r.drawString(str, -box.x, -box.y, angle, img);
			g.drawImage(img, x, y, null);
		}
		
		/// <summary> Draws str with its baseline at (x, y), y up from the bottom.</summary>
		public static void  drawString(java.awt.Graphics g, int x, int y, System.String str, Globals globals)
		{
			if (str != null)
				g.drawString(str, x, globals.maxY - y);
		}
		
		/* Filling Methods */
		public virtual void  fillRect(java.awt.Graphics g, java.awt.Point ll, java.awt.Point ur)
		{
		}

		static GcHelper()
		{
			dashArray = new float[]{10};
			dotArray = new float[]{2};
			dotDashArray = new float[]{2, 2, 10};
		}
		
		private void  init()
		{
			secondaryFillColor = java.awt.Color.white;

			// The default texture is down-stripe, and the default secondary colour is white.
			textureType = TEXTURE_DOWN_STRIPE;
		}
	}
}
