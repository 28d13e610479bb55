// Stand-in for the J# class library (vjslib): java.awt.Image, Toolkit and MediaTracker, with images held as 32-bit ARGB System.Drawing bitmaps.
namespace java.awt
{
	public abstract class Image
	{
		public abstract int getWidth(java.awt.image.ImageObserver observer);
		public abstract int getHeight(java.awt.image.ImageObserver observer);
		public abstract Graphics getGraphics();
		public abstract java.awt.image.ImageProducer getSource();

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

		/// <summary>A producer of the pixels as they are now, in the default RGB model.</summary>
		public override java.awt.image.ImageProducer getSource()
		{
			System.Drawing.Bitmap bmp = GetBitmap();
			return new java.awt.image.MemoryImageSource(bmp.Width, bmp.Height, java.awt.image.ColorModel.getRGBdefault(), ToPixels(bmp), 0, bmp.Width);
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
	/// An image whose pixels come later, from a producer or a file: they are fetched on first use. An image
	/// that fails to load has width and height -1 and draws nothing.
	/// </summary>
	internal sealed class DeferredImage : Image
	{
		private readonly java.awt.image.ImageProducer producer;
		private readonly System.Func<System.Drawing.Bitmap> load;
		private BitmapImage pixels;
		internal bool Failed;

		internal DeferredImage(java.awt.image.ImageProducer producer)
		{
			this.producer = producer;
			load = () =>
			{
				java.awt.image.PixelGrabber grabber = new java.awt.image.PixelGrabber(producer);
				if (!grabber.grabPixels() || grabber.getWidth() < 0 || grabber.getHeight() < 0)
					return null;
				return BitmapImage.FromPixels(grabber.getWidth(), grabber.getHeight(), grabber.getPixels());
			};
		}

		internal DeferredImage(System.Func<System.Drawing.Bitmap> load)
		{
			this.load = load;
		}

		internal BitmapImage Load()
		{
			if (pixels == null)
			{
				System.Drawing.Bitmap bmp = null;
				try { bmp = load(); }
				catch (System.Exception) { }
				Failed = bmp == null;
				pixels = Failed ? BitmapImage.CreateOffscreen(1, 1, null) : new BitmapImage(bmp);
			}
			return pixels;
		}

		public override int getWidth(java.awt.image.ImageObserver observer) { Load(); return Failed ? -1 : pixels.getWidth(observer); }
		public override int getHeight(java.awt.image.ImageObserver observer) { Load(); return Failed ? -1 : pixels.getHeight(observer); }
		public override Graphics getGraphics() { return Load().getGraphics(); }
		public override java.awt.image.ImageProducer getSource() { return producer ?? Load().getSource(); }
		internal override System.Drawing.Bitmap GetBitmap() { return Load().GetBitmap(); }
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

		public virtual Image createImage(java.awt.image.ImageProducer producer) { return new DeferredImage(producer); }

		public virtual Image getImage(java.net.URL url)
		{
			return new DeferredImage(() =>
			{
				java.io.InputStream input = url.openStream();
				System.IO.MemoryStream bytes = new System.IO.MemoryStream();
				sbyte[] buffer = new sbyte[8192];
				int n;
				while ((n = input.read(buffer, 0, buffer.Length)) > 0)
					bytes.Write((byte[])(System.Array)buffer, 0, n);
				input.close();
				return Decode(bytes.ToArray());
			});
		}

		private static System.Drawing.Bitmap Decode(byte[] data)
		{
			using (System.IO.MemoryStream stream = new System.IO.MemoryStream(data))
			using (System.Drawing.Image decoded = System.Drawing.Image.FromStream(stream))
			{
				System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(decoded.Width, decoded.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
				using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp))
					g.DrawImage(decoded, new System.Drawing.Rectangle(0, 0, decoded.Width, decoded.Height), 0, 0, decoded.Width, decoded.Height, System.Drawing.GraphicsUnit.Pixel);
				return bmp;
			}
		}
	}

	/// <summary>Tracks images by id; waiting loads them, since loading here happens on the caller's thread.</summary>
	public class MediaTracker
	{
		private readonly Component target;
		private readonly System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, Image>> images = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, Image>>();

		public MediaTracker(Component comp)
		{
			target = comp;
		}

		public virtual void addImage(Image image, int id)
		{
			images.Add(new System.Collections.Generic.KeyValuePair<int, Image>(id, image));
		}

		public virtual void waitForID(int id)
		{
			foreach (System.Collections.Generic.KeyValuePair<int, Image> entry in images)
				if (entry.Key == id)
					entry.Value.GetBitmap();
		}
	}
}
