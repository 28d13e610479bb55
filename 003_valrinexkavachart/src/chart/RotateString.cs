/*
 * Draws a string rotated by whole degrees about an anchor, working pixel by pixel. drawString
 * renders the text unrotated in black into a scratch image, reads those pixels with PixelGrabber,
 * then fills the rotated bounding box by mapping each pixel back through the inverse rotation. The
 * result goes through a MemoryImageSource onto the target image. Font and color come from setFont
 * and setColor, or else from the target's Graphics on first draw, and are then kept.
 */
namespace valrinex.kavachart.chart
{
	using System;
	using com.ms.vjsharp.cor;
	using com.ms.vjsharp.lang;
	using com.ms.vjsharp.util;
	using java.awt;
	using java.awt.image;
	
	
	[JavaInterfaces("2;java/io/Serializable;com/ve/kavachart/chart/IRotateString;")]
	public class RotateString : java.io.Serializable, valrinex.kavachart.chart.IRotateString
	{
		/// <summary>
		/// This component measures fonts and creates both scratch images.
		/// </summary>
		private java.awt.Component parent;
		private java.awt.Color c;
		private java.awt.Font f;
		[JavaFlags(130)]
		[NonSerialized]
		private java.awt.Image tmp;
		
		public RotateString(java.awt.Component p)
		{
			parent = p;
			c = null;
			f = null;
		}
		private void  drawString(System.String str, int x, int y, int ax, int ay, int angle, java.awt.Image img)
		{
			
			java.awt.Rectangle rect;
			if (str == null || img == null)
				return ;
			// The angle is in degrees and is negated, so on a y-down screen a positive angle turns
			// the text counterclockwise; for example, 90 gives th = -pi/2.
			double th = - System.Math.PI * angle / 180;
			java.awt.Graphics tg;
			java.awt.Graphics g = img.getGraphics();
			if (f == null)
				f = g.getFont();
			if (c == null)
				c = g.getColor();
			// Falls back to black when neither setColor nor the image's Graphics gave a color.
			if (c == null)
				c = java.awt.Color.black;
			int w, h, x2, y2, wa, ha, w2, h2;
			int[] pixels;
			int[] tpixels;
			rect = this.getExtent(str, x, y, 0, f);
			x2 = rect.x;
			y2 = rect.y;
			w2 = rect.width;
			h2 = rect.height;
			// At angle 0 the destination box is the unrotated extent; otherwise it is the box
			// around the rotated corners.
			if (angle == 0)
			{
				w = x2;
				h = y2;
				wa = w2;
				ha = h2;
			}
			else
			{
				rect = this.rotateRectangle(rect, ax, ay, th);
				w = rect.x;
				h = rect.y;
				wa = rect.width;
				ha = rect.height;
			}
			tmp = parent.createImage(w2, h2);
			tg = tmp.getGraphics();
			int rgb = c.getRGB();
			int orgb;
			orgb = rgb;
			// The text is drawn in black so its pixels can be found by exact match on black's RGB
			// value; the real color, kept in orgb, goes only to matching pixels.
			rgb = java.awt.Color.black.getRGB();
			tg.setColor(java.awt.Color.black);
			tg.setFont(f);
			tg.drawString(str, x - x2, y - y2);
			pixels = new int[w2 * h2];
			java.awt.image.PixelGrabber pg = new java.awt.image.PixelGrabber(tmp, 0, 0, w2, h2, pixels, 0, w2);
			try
			{
				pg.grabPixels();
			}
			catch (java.lang.InterruptedException)
			{
			}
			tpixels = new int[wa * ha];
			int ix, ixa, ij, x3, y3, iji;
			// ix walks destination rows and ij walks columns. ixa indexes tpixels and advances for
			// every pixel, hit or not.
			ix = h;
			ixa = 0;
			for (; ix < ha + h; ++ix)
			{
				for (ij = w; ij < wa + w; ++ij)
				{
					// Inverse rotation about (ax, ay), with 0.5 added before conversion, then
					// shifted by the source origin. Pixels that map outside the scratch image stay
					// 0, which is fully transparent in the default ARGB model.
					x3 = Utilities.doubleToInt(0.5 + (ij - ax) * System.Math.Cos( - th) - (ix - ay) * System.Math.Sin( - th) + ax);
					y3 = Utilities.doubleToInt(0.5 + (ij - ax) * System.Math.Sin( - th) + (ix - ay) * System.Math.Cos( - th) + ay);
					x3 -= x2;
					y3 -= y2;
					if (x3 >= 0 && y3 >= 0 && x3 < w2 && y3 < h2)
					{
						iji = y3 * w2 + x3;
						if (pixels[iji] == rgb)
                        {
                            tpixels[ixa] = orgb;
                        }
					}
					++ixa;
				}
			}
			tmp = parent.createImage(new java.awt.image.MemoryImageSource(wa, ha, java.awt.image.ColorModel.getRGBdefault(), tpixels, 0, wa));
			g.drawImage(tmp, w, h, null);
			tg.dispose();
		}
		virtual public void  drawString(System.String str, int x, int y, int angle, java.awt.Image img)
		{
			this.drawString(str, x, y, x, y, angle, img);
		}
		private java.awt.Rectangle getExtent(System.String str, int x, int y, int angle)
		{
			return this.getExtent(str, x, y, x, y, angle, this.f);
		}
		private java.awt.Rectangle getExtent(System.String str, int x, int y, int ax, int ay, int angle)
		{
			return this.getExtent(str, x, y, ax, ay, angle, this.f);
		}
		private java.awt.Rectangle getExtent(System.String str, int x, int y, int ax, int ay, int angle, java.awt.Font fn)
		{
            java.awt.Rectangle rect;
            rect = new java.awt.Rectangle();
			java.awt.FontMetrics fm;
			int i64Descent;
			int i64Ascent;
			fm = parent.getFontMetrics(fn);
			i64Descent = fm.getMaxDescent();
			i64Ascent = fm.getMaxAscent();
			rect.x = x;
			// This Font variant puts the box top ascent minus descent above y and makes it ascent
			// tall, unlike the FontMetrics variant, which spans ascent plus descent.
			rect.y = y - i64Ascent + i64Descent;
			rect.width = fm.stringWidth(str);
			rect.height = i64Ascent;
			if (angle != 0)
				rect = this.rotateRectangle(rect, ax, ay, - System.Math.PI * angle / 180);
			return rect;
		}
		private java.awt.Rectangle getExtent(System.String str, int x, int y, int ax, int ay, int angle, java.awt.FontMetrics fm)
		{
            java.awt.Rectangle rect;
            rect = new java.awt.Rectangle();
			int i64Descent;
			int i64Ascent;
			i64Descent = fm.getMaxDescent();
			i64Ascent = fm.getMaxAscent();
			rect.x = x;
			rect.y = y - (i64Ascent + i64Descent);
			rect.width = fm.stringWidth(str);
			rect.height = i64Ascent + i64Descent;
			if (angle != 0)
				rect = this.rotateRectangle(rect, ax, ay, - System.Math.PI * angle / 180);
			return rect;
		}
		private java.awt.Rectangle getExtent(System.String str, int x, int y, int angle, java.awt.Font fn)
		{
			return this.getExtent(str, x, y, x, y, angle, fn);
		}
		virtual public java.awt.Rectangle getExtent(System.String str, int x, int y, int angle, java.awt.FontMetrics fm)
		{
			return this.getExtent(str, x, y, x, y, angle, fm);
		}
		private java.awt.Rectangle rotateRectangle(java.awt.Rectangle rect, int ax, int ay, double th)
		{
			double x1, y1, x2, y2, nx2, ny2;
			// Rotates all four corners about (ax, ay), using width-1 and height-1 so each corner
			// is the last pixel, and keeps the min and max. For example, a 10 by 4 box at the
			// anchor turned by pi/2 spans x -3 to 0 and y 0 to 9, about 4 by 10 after
			// Utilities.doubleToInt.
			x1 = x2 = (rect.x - ax) * System.Math.Cos(th) - (rect.y - ay) * System.Math.Sin(th);
			y1 = y2 = (rect.x - ax) * System.Math.Sin(th) + (rect.y - ay) * System.Math.Cos(th);
			nx2 = (rect.x + rect.width - 1 - ax) * System.Math.Cos(th) - (rect.y - ay) * System.Math.Sin(th);
			ny2 = (rect.x + rect.width - 1 - ax) * System.Math.Sin(th) + (rect.y - ay) * System.Math.Cos(th);
			if (nx2 < x1)
				x1 = nx2;
			if (nx2 > x2)
				x2 = nx2;
            if (ny2 < y1)
                y1 = ny2;
            if (ny2 > y2)
                y2 = ny2;
            nx2 = (rect.x - ax) * System.Math.Cos(th) - (rect.y + rect.height - 1 - ay) * System.Math.Sin(th);
            ny2 = (rect.x - ax) * System.Math.Sin(th) + (rect.y + rect.height - 1 - ay) * System.Math.Cos(th);
            if (nx2 < x1)
                x1 = nx2;
            if (nx2 > x2)
                x2 = nx2;
            if (ny2 < y1)
                y1 = ny2;
            if (ny2 > y2)
                y2 = ny2;
            nx2 = (rect.x + rect.width - 1 - ax) * System.Math.Cos(th) - (rect.y + rect.height - 1 - ay) * System.Math.Sin(th);
            ny2 = (rect.x + rect.width - 1 - ax) * System.Math.Sin(th) + (rect.y + rect.height - 1 - ay) * System.Math.Cos(th);
            if (nx2 < x1)
                x1 = nx2;
            if (nx2 > x2)
                x2 = nx2;
            if (ny2 < y1)
                y1 = ny2;
            if (ny2 > y2)
                y2 = ny2;
            rect.x = Utilities.doubleToInt(x1) + ax;
			rect.y = Utilities.doubleToInt(y1) + ay;
			rect.width = Utilities.doubleToInt(x2 - x1 + 1);
			rect.height = Utilities.doubleToInt(y2 - y1 + 1);
			return rect;
        }
        virtual public void setColor(java.awt.Color color)
        {
            this.c = color;
        }
        virtual public void setFont(java.awt.Font font)
        {
            this.f = font;
        }
        [JavaFlags(32772)]
        [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        public virtual System.Object MemberwiseClone()
        {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
        [JavaFlags(32769)]
        public override System.String ToString()
        {
            return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
        }
    }
}
