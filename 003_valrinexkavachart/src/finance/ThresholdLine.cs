/*
 * Draws a horizontal line at a fixed y value across a given pixel range, solid or dashed in a
 * chosen colour. ChartWindow calls draw with its own transform and the plot area's left and right
 * edges. The defaults are black and dashed.
 */
using com.ms.vjsharp.cor;
namespace valrinex.kavachart.finance
{
	using System;
	using System.ComponentModel;
	using DataTransform = valrinex.kavachart.chart.DataTransform;
	using Datum = valrinex.kavachart.chart.Datum;
	using Globals = valrinex.kavachart.chart.Globals;

	public class ThresholdLine
	{
		
		[JavaFlags(24)]
		public const int DASH = 0;

		[JavaFlags(24)]
		public const int SOLID = 1;
		
		public double value;
		
		public java.awt.Color color;
		
		public int style;

		

		[JavaFlags(24)]
		public const int DASH_LENGTH = 4;
		[JavaFlags(24)]
		public const int GAP_LENGTH = 3;

		public ThresholdLine()
		{
			ThresholdLine t = this;
			t.initFields();
		}

        /// <summary>
        /// Only y comes from the transform; x is overwritten with startX. In the dashed case, with
        /// startX 40 and endX 56, dashes cover 40..44 and 47..51, then the 7-pixel step leaves p1.x
        /// at 54 and a short tail 54..56 is drawn. A style that is neither SOLID nor DASH draws
        /// nothing.
        /// </summary>
        public virtual void draw(java.awt.Graphics g, DataTransform dt, int startX, int endX)
		{
			java.awt.Point p1 = dt.datumToPoint(new Datum(0, value, (Globals)null));
			p1.x = startX; // can set directly, instead of going through datumToPoint
			java.awt.Point p2 = new java.awt.Point(endX, p1.y);
			g.setColor(this.color);
			if (this.style == ThresholdLine.SOLID)
			{
				g.drawLine(p1.x, p1.y, p2.x, p2.y);
			}
			else if (this.style == ThresholdLine.DASH)
			{
				for (int i = startX + DASH_LENGTH; i <= endX; i = i + DASH_LENGTH + GAP_LENGTH)
				{
					g.drawLine(p1.x, p1.y, i, p2.y);
					p1.x = p1.x + DASH_LENGTH + GAP_LENGTH;
				}
				if (p1.x < endX)
				{
					g.drawLine(p1.x, p1.y, p2.x, p2.y);
				}
			}
		}
		[EditorBrowsable(EditorBrowsableState.Never), JavaFlags(32770)]
		private void initFields()
		{
			this.color = java.awt.Color.black;
			this.style = DASH;
		}

		[JavaFlags(32772), JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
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
