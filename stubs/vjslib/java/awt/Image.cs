// Stand-in for the J# class library (vjslib): java.awt.Image, Toolkit, held as 32-bit ARGB System.Drawing bitmaps.
namespace java.awt
{
	public abstract class Image
	{
		public abstract int getWidth(java.awt.image.ImageObserver observer);
		public abstract int getHeight(java.awt.image.ImageObserver observer);
		public abstract Graphics getGraphics();

		public virtual void flush()
		{
		}

		/// <summary>The pixels as a bitmap, with everything drawn so far flushed into it.</summary>
		internal abstract System.Drawing.Bitmap GetBitmap();
	}

	/// <summary>An image over a bitmap: either drawn into (createImage(w, h)) or filled from a producer.</summary>
	internal sealed class BitmapImage : Image
	{
		private System.Drawing.Bitmap bitmap;
		private DrawingSurface surface;

		internal BitmapImage(System.Drawing.Bitmap bitmap)
		{
			this.bitmap = bitmap;
		}

		/// <summary>An off-screen image filled with the given background (clear when null).</summary>
		internal static BitmapImage CreateOffscreen(int width, int height, Color background)
		{
			System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(System.Math.Max(width, 1), System.Math.Max(height, 1), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			if (background != null)
			{
				using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp))
					g.Clear(background.ToDrawing());
			}
			return new BitmapImage(bmp);
		}

		internal static System.Drawing.Bitmap FromPixels(int width, int height, int[] argb)
		{
			System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(System.Math.Max(width, 1), System.Math.Max(height, 1), System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			if (width > 0 && height > 0)
			{
				System.Drawing.Imaging.BitmapData data = bmp.LockBits(new System.Drawing.Rectangle(0, 0, width, height), System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
				for (int row = 0; row < height; row++)
					System.Runtime.InteropServices.Marshal.Copy(argb, row * width, data.Scan0 + row * data.Stride, width);
				bmp.UnlockBits(data);
			}
			return bmp;
		}

		/// <summary>Reads the pixels as AWT's default RGB model does: 0xAARRGGBB, row by row.</summary>
		internal static int[] ToPixels(System.Drawing.Bitmap bmp)
		{
			int width = bmp.Width, height = bmp.Height;
			int[] argb = new int[width * height];
			System.Drawing.Imaging.BitmapData data = bmp.LockBits(new System.Drawing.Rectangle(0, 0, width, height), System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			for (int row = 0; row < height; row++)
				System.Runtime.InteropServices.Marshal.Copy(data.Scan0 + row * data.Stride, argb, row * width, width);
			bmp.UnlockBits(data);
			return argb;
		}

		public override int getWidth(java.awt.image.ImageObserver observer) { return bitmap.Width; }
		public override int getHeight(java.awt.image.ImageObserver observer) { return bitmap.Height; }

		public override Graphics getGraphics()
		{
			if (surface == null)
				surface = DrawingSurface.ForBitmap(bitmap);
			return new SurfaceGraphics(surface);
		}

		internal override System.Drawing.Bitmap GetBitmap()
		{
			if (surface != null)
				surface.Target.Flush(System.Drawing.Drawing2D.FlushIntention.Sync);
			return bitmap;
		}
	}

	/// <summary>
	/// The toolkit of a machine with no display: images and metrics are real, the screen is a fixed virtual
	/// 1024 x 768 one because the stand-in opens no native window.
	/// </summary>
	public class Toolkit
	{
		private static readonly Toolkit defaultToolkit = new Toolkit();

		protected Toolkit()
		{
		}

		public static Toolkit getDefaultToolkit() { return defaultToolkit; }

		public virtual Dimension getScreenSize() { return new Dimension(1024, 768); }

		/// <summary>There is no sound device behind the stand-in, so the beep is silent.</summary>
		public virtual void beep()
		{
		}

		public virtual FontMetrics getFontMetrics(Font font) { return new FontMetrics(font); }
	}
}
