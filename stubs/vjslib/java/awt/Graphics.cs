// Stand-in for the J# class library (vjslib): java.awt.Graphics, drawing for real on a System.Drawing.Graphics.
namespace java.awt
{
	/// <summary>
	/// The drawing target shared by a Graphics and every Graphics created from it. Each Graphics keeps its
	/// own origin, clip, colour and font and applies them to the shared System.Drawing.Graphics before drawing.
	/// </summary>
	internal sealed class DrawingSurface
	{
		internal readonly System.Drawing.Graphics Target;

		internal DrawingSurface(System.Drawing.Graphics target)
		{
			Target = target;
		}

		/// <summary>A surface over a bitmap draws like AWT 1.1: aliased shapes and one-bit text.</summary>
		internal static DrawingSurface ForBitmap(System.Drawing.Bitmap bitmap)
		{
			System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap);
			g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
			return new DrawingSurface(g);
		}
	}

	internal sealed class SurfaceGraphics : Graphics
	{
		internal SurfaceGraphics(DrawingSurface surface) : base(surface) { }
	}

	public abstract class Graphics
	{
		private static readonly Font defaultFont = new Font("Dialog", Font.PLAIN, 12);

		private readonly DrawingSurface surface;
		private int originX;
		private int originY;
		private System.Drawing.Rectangle? clip;
		private Color color = Color.black;
		private Font font = defaultFont;

		/// <summary>Wraps a System.Drawing.Graphics that the caller owns; dispose leaves it open.</summary>
		protected Graphics(System.Drawing.Graphics target)
		{
			surface = new DrawingSurface(target);
		}

		internal Graphics(DrawingSurface surface)
		{
			this.surface = surface;
		}

		/// <summary>Applies this Graphics' origin and clip (kept in device pixels) to the shared target.</summary>
		private System.Drawing.Graphics Prepare()
		{
			System.Drawing.Graphics g = surface.Target;
			g.ResetTransform();
			if (clip.HasValue)
				g.SetClip(clip.Value);
			else
				g.ResetClip();
			g.TranslateTransform(originX, originY);
			return g;
		}

		private System.Drawing.Pen NewPen() { return new System.Drawing.Pen(color.ToDrawing(), 1); }
		private System.Drawing.SolidBrush NewBrush() { return new System.Drawing.SolidBrush(color.ToDrawing()); }

		public virtual Graphics create()
		{
			SurfaceGraphics g = new SurfaceGraphics(surface);
			g.originX = originX;
			g.originY = originY;
			g.clip = clip;
			g.color = color;
			g.font = font;
			return g;
		}

		public virtual Graphics create(int x, int y, int width, int height)
		{
			Graphics g = create();
			g.translate(x, y);
			g.clipRect(0, 0, width, height);
			return g;
		}

		public virtual void translate(int x, int y)
		{
			originX += x;
			originY += y;
		}

		public virtual Color getColor() { return color; }

		public virtual void setColor(Color c)
		{
			if (c != null)
				color = c;
		}

		public virtual Font getFont() { return font; }

		public virtual void setFont(Font f)
		{
			if (f != null)
				font = f;
		}

		public virtual FontMetrics getFontMetrics() { return getFontMetrics(font); }

		public virtual FontMetrics getFontMetrics(Font f) { return Toolkit.getDefaultToolkit().getFontMetrics(f); }

		/// <summary>Intersects the clip with the rectangle, given in this Graphics' coordinates.</summary>
		public virtual void clipRect(int x, int y, int width, int height)
		{
			System.Drawing.Rectangle r = new System.Drawing.Rectangle(x + originX, y + originY, System.Math.Max(width, 0), System.Math.Max(height, 0));
			if (clip.HasValue)
				r.Intersect(clip.Value);
			clip = r;
		}

		/// <summary>Draws both end points, as AWT does.</summary>
		public virtual void drawLine(int x1, int y1, int x2, int y2)
		{
			System.Drawing.Graphics g = Prepare();
			using (System.Drawing.SolidBrush b = NewBrush())
			{
				if (x1 != x2 || y1 != y2)
				{
					using (System.Drawing.Pen p = NewPen())
						g.DrawLine(p, x1, y1, x2, y2);
				}
				g.FillRectangle(b, x2, y2, 1, 1);
			}
		}

		/// <summary>Fills width by height pixels; nothing for an empty size.</summary>
		public virtual void fillRect(int x, int y, int width, int height)
		{
			if (width <= 0 || height <= 0)
				return;
			using (System.Drawing.SolidBrush b = NewBrush())
				Prepare().FillRectangle(b, x, y, width, height);
		}

		/// <summary>The outline covers width + 1 by height + 1 pixels.</summary>
		public virtual void drawRect(int x, int y, int width, int height)
		{
			if (width < 0 || height < 0)
				return;
			using (System.Drawing.Pen p = NewPen())
				Prepare().DrawRectangle(p, x, y, width, height);
		}

		public virtual void fillOval(int x, int y, int width, int height)
		{
			if (width <= 0 || height <= 0)
				return;
			using (System.Drawing.SolidBrush b = NewBrush())
				Prepare().FillEllipse(b, x, y, width, height);
		}

		/// <summary>AWT angles are degrees counter-clockwise from 3 o'clock; System.Drawing turns clockwise.</summary>
		public virtual void fillArc(int x, int y, int width, int height, int startAngle, int arcAngle)
		{
			if (width <= 0 || height <= 0 || arcAngle == 0)
				return;
			using (System.Drawing.SolidBrush b = NewBrush())
			{
				if (arcAngle >= 360 || arcAngle <= -360)
					Prepare().FillEllipse(b, x, y, width, height);
				else
					Prepare().FillPie(b, x, y, width, height, -startAngle, -arcAngle);
			}
		}

		private static System.Drawing.Point[] ToPoints(int[] xPoints, int[] yPoints, int nPoints)
		{
			System.Drawing.Point[] pts = new System.Drawing.Point[nPoints];
			for (int i = 0; i < nPoints; i++)
				pts[i] = new System.Drawing.Point(xPoints[i], yPoints[i]);
			return pts;
		}

		/// <summary>Filled with the even-odd rule; the outline is closed.</summary>
		public virtual void fillPolygon(int[] xPoints, int[] yPoints, int nPoints)
		{
			if (nPoints < 3)
				return;
			using (System.Drawing.SolidBrush b = NewBrush())
				Prepare().FillPolygon(b, ToPoints(xPoints, yPoints, nPoints), System.Drawing.Drawing2D.FillMode.Alternate);
		}

		public virtual void fillPolygon(Polygon p)
		{
			fillPolygon(p.xpoints, p.ypoints, p.npoints);
		}

		/// <summary>y is the baseline of the text, as in AWT; one-bit on a surface that asks for it.</summary>
		public virtual void drawString(string str, int x, int y)
		{
			if (string.IsNullOrEmpty(str))
				return;
			System.Drawing.Font f = font.ToDrawing();
			float ascent = f.Size * f.FontFamily.GetCellAscent(f.Style) / f.FontFamily.GetEmHeight(f.Style);
			using (System.Drawing.SolidBrush b = NewBrush())
			using (System.Drawing.StringFormat format = FontMetrics.TextFormat())
			{
				System.Drawing.Graphics g = Prepare();
				if (g.TextRenderingHint != System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit)
				{
					g.DrawString(str, f, b, x, y - ascent, format);
					return;
				}
				// libgdiplus smooths text whatever the hint, so one-bit text is made by hand: drawn into a
				// mask, each pixel at least half covered is set in the colour and the rest left clear.
				System.Drawing.SizeF size = g.MeasureString(str, f, System.Drawing.PointF.Empty, format);
				using (System.Drawing.Bitmap mask = new System.Drawing.Bitmap((int)size.Width + 4, (int)size.Height + 4, System.Drawing.Imaging.PixelFormat.Format32bppArgb))
				{
					using (System.Drawing.Graphics mg = System.Drawing.Graphics.FromImage(mask))
						mg.DrawString(str, f, b, 2, 2, format);
					for (int i = 0; i < mask.Width; i++)
						for (int j = 0; j < mask.Height; j++)
							mask.SetPixel(i, j, mask.GetPixel(i, j).A >= 128 ? color.ToDrawing() : System.Drawing.Color.Transparent);
					g.DrawImage(mask, new System.Drawing.Rectangle(x - 2, (int)System.Math.Round(y - ascent) - 2, mask.Width, mask.Height), 0, 0, mask.Width, mask.Height, System.Drawing.GraphicsUnit.Pixel);
				}
			}
		}

		/// <summary>Draws the image at its own size; transparent pixels leave the target as it was.</summary>
		public virtual bool drawImage(Image img, int x, int y, java.awt.image.ImageObserver observer)
		{
			System.Drawing.Bitmap bitmap = img.GetBitmap();
			System.Drawing.Graphics g = Prepare();
			g.DrawImage(bitmap, new System.Drawing.Rectangle(x, y, bitmap.Width, bitmap.Height), 0, 0, bitmap.Width, bitmap.Height, System.Drawing.GraphicsUnit.Pixel);
			return true;
		}

		/// <summary>Ends this Graphics; the shared target stays open for the others drawing on it.</summary>
		public virtual void dispose()
		{
		}
	}
}
