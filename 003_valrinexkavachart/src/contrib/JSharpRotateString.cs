/*
 * Gives the chart a way to draw rotated text and to measure the screen box that rotated text
 * covers. Drawing is passed straight to the JSharpGraphics given to the constructor, rotating
 * about the text's own start point. getExtent builds the unrotated box from the font metrics and,
 * for a non-zero angle, rotates its corners about that same start point, returning the
 * axis-aligned rectangle that holds them. setColor and setFont record the Java value alongside a
 * converted .NET Color or Font.
 */
namespace valrinex.kavachart.contrib
{
	using com.ms.vjsharp.cor;
	using valrinex.kavachart.chart;
	using System;
	using System.Drawing;
	
	/** Provides in-Java-Graphics rotated text string rendering function.
	*/
	[JavaInterfaces("1;com/ve/kavachart/chart/IRotateString;")]
	public class JSharpRotateString : valrinex.kavachart.chart.IRotateString
	{
        public JSharpRotateString(JSharpGraphics grapx)
        {
            jColor = null;
            jFont = null;
            jsGraphics = grapx;
        }


        private void  drawString(String str, int x, int y, int ax, int ay, int angle)
        {
            this.jsGraphics.drawString(str, x, y, angle);
        }


        public virtual void  drawString(String str, int x, int y, int angle, java.awt.Image img)
        {
            // The anchor passed on is the start point itself, so the text turns about (x, y).
            this.drawString(str, x, y, x, y, angle);
        }

        public virtual java.awt.Rectangle getExtent(String str, int x, int y, int angle, java.awt.FontMetrics fm)
		{
			return this.getExtent(str, x, y, x, y, angle, fm);
		}
		
		private java.awt.Rectangle getExtent(String str, int x, int y, int ax, int ay, int angle, java.awt.FontMetrics fm)
		{
			java.awt.Rectangle rect = new java.awt.Rectangle();
			int descent = fm.getMaxDescent();
			int ascent = fm.getMaxAscent();
			rect.x = x;
			// y is taken as the bottom edge of the box: ascent 10, descent 3 and y 50 give a box
			// from 37 to 50.
			rect.y = y - (ascent + descent);
			rect.width = fm.stringWidth(str);
			rect.height = ascent + descent;
			if (angle != 0)
			{
				// Degrees become radians and are negated for screen coordinates, where y grows
				// downwards, so 90 becomes -π/2.
				rect = this.rotateRectangle(rect, ax, ay, - System.Math.PI * angle / 180);
			}
			return rect;
		}
		
		/// <summary>
		/// Rotates all four corners about (ax, ay) and bounds them. LLx and LRx track the smallest
		/// and largest rotated x, and ULx and URx the smallest and largest rotated y. LRy and LLy
		/// are scratch values holding each corner's rotated x and y. For example, a box at (0,0) of
		/// 10 by 4 with anchor (0,0) and th -π/2 has corners landing at (0,0), (0,-9), (3,0) and
		/// (3,-9), giving x 0, y -9, width 4 and height 10.
		/// </summary>
		private java.awt.Rectangle rotateRectangle(java.awt.Rectangle rect, int ax, int ay, double th)
		{
			double LLx, LRx, ULx, URx, LLy, LRy;
			LLx = LRx = (rect.x - ax) * java.lang.Math.cos(th) - (rect.y - ay) * java.lang.Math.sin(th);
			URx = ULx = (rect.x - ax) * java.lang.Math.sin(th) + (rect.y - ay) * java.lang.Math.cos(th);
			LRy = (rect.x + rect.width - 1 - ax) * java.lang.Math.cos(th) - (rect.y - ay) * java.lang.Math.sin(th);
			LLy = (rect.x + rect.width - 1 - ax) * java.lang.Math.sin(th) + (rect.y - ay) * java.lang.Math.cos(th);
			// Widens the tracked x and y ranges with corner (x+w-1, y).
			if (LRy < LLx)
			{
				LLx = LRy;
			}
			if (LRy > LRx)
			{
				LRx = LRy;
			}
			if (LLy < ULx)
			{
				ULx = LLy;
			}
			if (LLy > URx)
			{
				URx = LLy;
			}
			// Corner (x, y+h-1).
			LRy = (rect.x - ax) * java.lang.Math.cos(th) - (rect.y + rect.height - 1 - ay) * java.lang.Math.sin(th);
			LLy = (rect.x - ax) * java.lang.Math.sin(th) + (rect.y + rect.height - 1 - ay) * java.lang.Math.cos(th);
			if (LRy < LLx)
			{
				LLx = LRy;
			}
			if (LRy > LRx)
			{
				LRx = LRy;
			}
			if (LLy < ULx)
			{
				ULx = LLy;
			}
			if (LLy > URx)
			{
				URx = LLy;
			}
			// Corner (x+w-1, y+h-1).
			LRy = (rect.x + rect.width - 1 - ax) * java.lang.Math.cos(th) - (rect.y + rect.height - 1 - ay) * java.lang.Math.sin(th);
			LLy = (rect.x + rect.width - 1 - ax) * java.lang.Math.sin(th) + (rect.y + rect.height - 1 - ay) * java.lang.Math.cos(th);
			if (LRy < LLx)
			{
				LLx = LRy;
			}
			if (LRy > LRx)
			{
				LRx = LRy;
			}
			if (LLy < ULx)
			{
				ULx = LLy;
			}
			if (LLy > URx)
			{
				URx = LLy;
			}
			// The corner offsets were relative to the anchor, so the anchor is added back; the +1
			// on width and height undoes the -1 used for the far corners.
			rect.x = com.ms.vjsharp.util.Utilities.doubleToInt(LLx) + ax;
			rect.y = com.ms.vjsharp.util.Utilities.doubleToInt(ULx) + ay;
			rect.width = com.ms.vjsharp.util.Utilities.doubleToInt(LRx - LLx + 1);
			rect.height = com.ms.vjsharp.util.Utilities.doubleToInt(URx - ULx + 1);
			return rect;
		}
		
		public virtual void  setColor(java.awt.Color color)
		{
			jColor = color;
			// The three-value FromArgb gives a fully opaque colour.
			netColor = System.Drawing.Color.FromArgb(color.getRed(), color.getGreen(), color.getBlue());
		}
		
		public virtual void  setFont(java.awt.Font font)
		{
			jFont = font;
			System.Drawing.FontStyle style = 0;
			if (font.isBold())
			{
				style |= System.Drawing.FontStyle.Bold;
			}
			if (font.isItalic())
			{
                style |= System.Drawing.FontStyle.Italic;
			}
			// The size is given in pixels, not points, and only bold and italic carry over; a font
			// with neither gets style 0, the regular style.
			netFont = new System.Drawing.Font(font.getName(), font.getSize(), style, System.Drawing.GraphicsUnit.Pixel);
		}
		
		[JavaFlags(4100)]
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
		
		[JavaFlags(4097)]
		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
		private java.awt.Color jColor;
		private java.awt.Font jFont;
        private JSharpGraphics jsGraphics;
		private System.Drawing.Font netFont;
		private System.Drawing.Color netColor;
    }
}
