// Stand-in for the J# class library (vjslib): java.awt.Font and java.awt.FontMetrics, measured with System.Drawing.
namespace java.awt
{
	public class Font
	{
		public const int PLAIN = 0;
		public const int BOLD = 1;
		public const int ITALIC = 2;

		protected string name;
		protected int style;
		protected int size;
		private System.Drawing.Font drawingFont;

		/// <summary>Size is in points; AWT draws at 72 dpi, so one point is one pixel.</summary>
		public Font(string name, int style, int size)
		{
			// Java's Font turns a null name into "Default" and a style with bits other than BOLD
			// and ITALIC into PLAIN; this stub keeps both exactly as given.
			this.name = name;
			this.style = style;
			this.size = size;
		}

		public virtual string getName() { return name; }
		/// <summary>
		/// Java gives a logical font's own family name, such as Dialog; this stub gives the name of
		/// the System.Drawing family that ToDrawing maps the font to.
		/// </summary>
		public virtual string getFamily() { return ToDrawing().FontFamily.Name; }
		public virtual int getStyle() { return style; }
		public virtual int getSize() { return size; }
		public virtual bool isBold() { return (style & BOLD) != 0; }
		public virtual bool isItalic() { return (style & ITALIC) != 0; }

		public override bool Equals(object obj)
		{
			Font f = obj as Font;
			return f != null && f.style == style && f.size == size && f.name == name;
		}

		public override int GetHashCode() { return (name == null ? 0 : name.GetHashCode()) ^ style ^ size; }

		public override string ToString()
		{
			string s = isBold() ? (isItalic() ? "bolditalic" : "bold") : (isItalic() ? "italic" : "plain");
			return "java.awt.Font[family=" + getFamily() + ",name=" + name + ",style=" + s + ",size=" + size + "]";
		}

		/// <summary>The logical AWT names map to the generic families; other names are looked up as installed fonts.</summary>
		internal System.Drawing.Font ToDrawing()
		{
			if (drawingFont == null)
			{
				System.Drawing.FontFamily family;
				string n = name == null ? "" : name.ToLowerInvariant();
				if (n == "serif" || n == "timesroman")
					family = System.Drawing.FontFamily.GenericSerif;
				else if (n == "monospaced" || n == "courier" || n == "dialoginput")
					family = System.Drawing.FontFamily.GenericMonospace;
				else if (n == "sansserif" || n == "helvetica" || n == "dialog" || n == "")
					family = System.Drawing.FontFamily.GenericSansSerif;
				else
				{
					try { family = new System.Drawing.FontFamily(name); }
					catch (System.ArgumentException) { family = System.Drawing.FontFamily.GenericSansSerif; }
				}
				System.Drawing.FontStyle fs = System.Drawing.FontStyle.Regular;
				if (isBold()) fs |= System.Drawing.FontStyle.Bold;
				if (isItalic()) fs |= System.Drawing.FontStyle.Italic;
				if (!family.IsStyleAvailable(fs))
					fs = System.Drawing.FontStyle.Regular;
				drawingFont = new System.Drawing.Font(family, System.Math.Max(size, 1), fs, System.Drawing.GraphicsUnit.Pixel);
			}
			return drawingFont;
		}
	}

	public class FontMetrics
	{
		protected Font font;
		private static readonly System.Drawing.Bitmap measureBitmap = new System.Drawing.Bitmap(1, 1);
		private static readonly System.Drawing.Graphics measureGraphics = CreateMeasureGraphics();

		protected internal FontMetrics(Font font)
		{
			this.font = font;
		}

		private static System.Drawing.Graphics CreateMeasureGraphics()
		{
			System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(measureBitmap);
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
			return g;
		}

		internal static System.Drawing.StringFormat TextFormat()
		{
			System.Drawing.StringFormat f = (System.Drawing.StringFormat)System.Drawing.StringFormat.GenericTypographic.Clone();
			f.FormatFlags |= System.Drawing.StringFormatFlags.MeasureTrailingSpaces | System.Drawing.StringFormatFlags.NoWrap;
			return f;
		}

		private double DesignToPixels(int designUnits)
		{
			System.Drawing.Font f = font.ToDrawing();
			return designUnits * (double)f.Size / f.FontFamily.GetEmHeight(f.Style);
		}

		public virtual int getAscent()
		{
			System.Drawing.Font f = font.ToDrawing();
			return (int)System.Math.Ceiling(DesignToPixels(f.FontFamily.GetCellAscent(f.Style)));
		}

		public virtual int getDescent()
		{
			System.Drawing.Font f = font.ToDrawing();
			return (int)System.Math.Ceiling(DesignToPixels(f.FontFamily.GetCellDescent(f.Style)));
		}

		public virtual int getLeading()
		{
			System.Drawing.Font f = font.ToDrawing();
			return System.Math.Max(0, (int)System.Math.Round(DesignToPixels(f.FontFamily.GetLineSpacing(f.Style))) - getAscent() - getDescent());
		}

		public virtual int getHeight() { return getLeading() + getAscent() + getDescent(); }
		public virtual int getMaxAscent() { return getAscent(); }
		public virtual int getMaxDescent() { return getDescent(); }

		public virtual int stringWidth(string str)
		{
			if (string.IsNullOrEmpty(str))
				return 0;
			using (System.Drawing.StringFormat format = TextFormat())
			{
				lock (measureGraphics)
					return (int)System.Math.Round(measureGraphics.MeasureString(str, font.ToDrawing(), System.Drawing.PointF.Empty, format).Width);
			}
		}

	}
}
