namespace valrinex.kavachart.contrib
{
	/**
	* A java.awt.Graphics that draws with .Net primitives on a System.Drawing.Graphics owned by the
	* caller (JSharpRenderer's bitmap), and draws text at an angle for JSharpRotateString. dispose
	* leaves that Graphics open.
	*/
	public class JSharpGraphics : java.awt.Graphics
	{
		private System.Drawing.Graphics target;

		public JSharpGraphics(System.Drawing.Graphics g) : base(g)
		{
			target = g;
		}

		/**
		* Draws str with its baseline starting at (x, y), turned angle degrees counterclockwise
		* about that point, in the current colour and font.
		*/
		public virtual void drawString(System.String str, int x, int y, int angle)
		{
			java.awt.Font f = getFont();
			java.awt.Color c = getColor();
			System.Drawing.FontStyle style = System.Drawing.FontStyle.Regular;
			if ((f.getStyle() & java.awt.Font.BOLD) != 0)
				style |= System.Drawing.FontStyle.Bold;
			if ((f.getStyle() & java.awt.Font.ITALIC) != 0)
				style |= System.Drawing.FontStyle.Italic;
			System.Drawing.Drawing2D.GraphicsState state = target.Save();
			using (System.Drawing.Font font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, f.getSize(), style, System.Drawing.GraphicsUnit.Pixel))
			using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(c.getRed(), c.getGreen(), c.getBlue())))
			{
				target.ResetTransform();
				target.TranslateTransform(x, y);
				target.RotateTransform(-angle);
				// The ascent puts the baseline, not the top of the text box, at the anchor.
				float ascent = font.Size * font.FontFamily.GetCellAscent(style) / font.FontFamily.GetEmHeight(style);
				target.DrawString(str, font, brush, 0, -ascent);
			}
			target.Restore(state);
		}
	}
}
