// Stand-in for the J# class library (vjslib): the java.awt.image producer/consumer model (ImageProducer,
// ImageConsumer, MemoryImageSource, PixelGrabber, FilteredImageSource and the image filters). Producers deliver
// synchronously on the caller's thread; PixelGrabber still waits for imageComplete as AWT's does.
using System.Collections.Generic;

namespace java.awt.image
{
	public interface ImageProducer
	{
		void addConsumer(ImageConsumer ic);
		bool isConsumer(ImageConsumer ic);
		void removeConsumer(ImageConsumer ic);
		void startProduction(ImageConsumer ic);
		void requestTopDownLeftRightResend(ImageConsumer ic);
	}

	/// <summary>
	/// Hints: RANDOMPIXELORDER 1, TOPDOWNLEFTRIGHT 2, COMPLETESCANLINES 4, SINGLEPASS 8, SINGLEFRAME 16.
	/// imageComplete status: IMAGEERROR 1, SINGLEFRAMEDONE 2, STATICIMAGEDONE 3, IMAGEABORTED 4.
	/// </summary>
	public interface ImageConsumer
	{
		void setDimensions(int width, int height);
		void setProperties(java.util.Hashtable props);
		void setColorModel(ColorModel model);
		void setHints(int hintflags);
		void setPixels(int x, int y, int w, int h, ColorModel model, sbyte[] pixels, int off, int scansize);
		void setPixels(int x, int y, int w, int h, ColorModel model, int[] pixels, int off, int scansize);
		void imageComplete(int status);
	}

	/// <summary>Produces an image from an array of pixels in a colour model.</summary>
	public class MemoryImageSource : ImageProducer
	{
		private readonly int width, height, offset, scan;
		private readonly ColorModel model;
		private readonly int[] intPixels;
		private readonly sbyte[] bytePixels;
		private readonly java.util.Hashtable properties;
		private readonly List<ImageConsumer> consumers = new List<ImageConsumer>();

		public MemoryImageSource(int w, int h, ColorModel cm, int[] pix, int off, int scan)
			: this(w, h, cm, pix, null, off, scan, null) { }

		private MemoryImageSource(int w, int h, ColorModel cm, int[] ints, sbyte[] bytes, int off, int scan, java.util.Hashtable props)
		{
			width = w;
			height = h;
			model = cm;
			intPixels = ints;
			bytePixels = bytes;
			offset = off;
			this.scan = scan;
			properties = props ?? new java.util.Hashtable();
		}

		public virtual void addConsumer(ImageConsumer ic)
		{
			if (!consumers.Contains(ic))
				consumers.Add(ic);
			Produce(ic);
		}

		public virtual bool isConsumer(ImageConsumer ic) { return consumers.Contains(ic); }
		public virtual void removeConsumer(ImageConsumer ic) { consumers.Remove(ic); }
		public virtual void startProduction(ImageConsumer ic) { addConsumer(ic); }
		public virtual void requestTopDownLeftRightResend(ImageConsumer ic) { Produce(ic); }

		private void Produce(ImageConsumer ic)
		{
			ic.setDimensions(width, height);
			ic.setProperties(properties);
			ic.setColorModel(model);
			ic.setHints(2 | 4 | 8 | 16);
			if (intPixels != null)
				ic.setPixels(0, 0, width, height, model, intPixels, offset, scan);
			else
				ic.setPixels(0, 0, width, height, model, bytePixels, offset, scan);
			ic.imageComplete(3);
			consumers.Remove(ic);
		}
	}

	/// <summary>Collects a rectangle of an image's pixels as default-RGB (0xAARRGGBB) ints.</summary>
	public class PixelGrabber : ImageConsumer
	{
		private readonly ImageProducer producer;
		// The rectangle wanted (a negative size: to the image's edge), and where its top left pixel and each
		// following row go in the array.
		private readonly int left, top, start;
		private int width, height, rowLength;
		private int[] pixels;
		private readonly object sync = new object();
		private bool done;
		private int status;

		public PixelGrabber(Image img, int x, int y, int w, int h, int[] pix, int off, int scansize)
			: this(img.getSource(), x, y, w, h, pix, off, scansize) { }

		public PixelGrabber(ImageProducer ip, int x, int y, int w, int h, int[] pix, int off, int scansize)
		{
			producer = ip;
			left = x;
			top = y;
			width = w;
			height = h;
			pixels = pix;
			start = off;
			rowLength = scansize;
		}

		/// <summary>Grabs the whole image, sized when the producer reports its dimensions.</summary>
		internal PixelGrabber(ImageProducer ip) : this(ip, 0, 0, -1, -1, null, 0, 0) { }

		/// <summary>Starts production and waits for it to finish; true when a frame or the whole image arrived.</summary>
		public virtual bool grabPixels()
		{
			producer.startProduction(this);
			lock (sync)
			{
				while (!done)
					System.Threading.Monitor.Wait(sync);
			}
			return status == 2 || status == 3;
		}

		internal int[] getPixels() { return pixels; }
		internal int getWidth() { return width; }
		internal int getHeight() { return height; }

		public virtual void setDimensions(int imageWidth, int imageHeight)
		{
			if (width < 0)
				width = imageWidth - left;
			if (height < 0)
				height = imageHeight - top;
			if (pixels == null)
			{
				rowLength = System.Math.Max(width, 0);
				pixels = new int[rowLength * System.Math.Max(height, 0)];
			}
		}

		public virtual void setProperties(java.util.Hashtable props) { }
		public virtual void setColorModel(ColorModel model) { }
		public virtual void setHints(int hintflags) { }

		public virtual void setPixels(int x, int y, int w, int h, ColorModel model, sbyte[] pix, int off, int scansize)
		{
			for (int row = System.Math.Max(y, top); row < System.Math.Min(y + h, top + height); row++)
				for (int col = System.Math.Max(x, left); col < System.Math.Min(x + w, left + width); col++)
					pixels[start + (row - top) * rowLength + col - left] = model.getRGB(pix[off + (row - y) * scansize + col - x] & 0xFF);
		}

		public virtual void setPixels(int x, int y, int w, int h, ColorModel model, int[] pix, int off, int scansize)
		{
			for (int row = System.Math.Max(y, top); row < System.Math.Min(y + h, top + height); row++)
				for (int col = System.Math.Max(x, left); col < System.Math.Min(x + w, left + width); col++)
					pixels[start + (row - top) * rowLength + col - left] = model.getRGB(pix[off + (row - y) * scansize + col - x]);
		}

		public virtual void imageComplete(int status)
		{
			producer.removeConsumer(this);
			lock (sync)
			{
				this.status = status;
				done = true;
				System.Threading.Monitor.PulseAll(sync);
			}
		}
	}

	/// <summary>A producer that runs another producer's pixels through a filter, one filter instance per consumer.</summary>
	public class FilteredImageSource : ImageProducer
	{
		private readonly ImageProducer src;
		private readonly ImageFilter filter;
		private readonly Dictionary<ImageConsumer, ImageFilter> proxies = new Dictionary<ImageConsumer, ImageFilter>();

		public FilteredImageSource(ImageProducer orig, ImageFilter imgf)
		{
			src = orig;
			filter = imgf;
		}

		private ImageFilter Proxy(ImageConsumer ic)
		{
			ImageFilter f;
			if (!proxies.TryGetValue(ic, out f))
			{
				f = filter.getFilterInstance(ic);
				proxies[ic] = f;
			}
			return f;
		}

		public virtual void addConsumer(ImageConsumer ic) { src.addConsumer(Proxy(ic)); }
		public virtual bool isConsumer(ImageConsumer ic) { return proxies.ContainsKey(ic); }

		public virtual void removeConsumer(ImageConsumer ic)
		{
			ImageFilter f;
			if (proxies.TryGetValue(ic, out f))
			{
				src.removeConsumer(f);
				proxies.Remove(ic);
			}
		}

		public virtual void startProduction(ImageConsumer ic) { src.startProduction(Proxy(ic)); }
		public virtual void requestTopDownLeftRightResend(ImageConsumer ic) { src.requestTopDownLeftRightResend(Proxy(ic)); }
	}

	/// <summary>Passes everything through to its consumer; subclasses change what they override.</summary>
	public class ImageFilter : ImageConsumer, java.lang.Cloneable
	{
		protected ImageConsumer consumer;

		public virtual ImageFilter getFilterInstance(ImageConsumer ic)
		{
			ImageFilter instance = (ImageFilter)MemberwiseClone();
			instance.consumer = ic;
			return instance;
		}

		public virtual void setDimensions(int width, int height) { consumer.setDimensions(width, height); }
		public virtual void setProperties(java.util.Hashtable props) { consumer.setProperties(props); }
		public virtual void setColorModel(ColorModel model) { consumer.setColorModel(model); }
		public virtual void setHints(int hints) { consumer.setHints(hints); }

		public virtual void setPixels(int x, int y, int w, int h, ColorModel model, sbyte[] pixels, int off, int scansize)
		{
			consumer.setPixels(x, y, w, h, model, pixels, off, scansize);
		}

		public virtual void setPixels(int x, int y, int w, int h, ColorModel model, int[] pixels, int off, int scansize)
		{
			consumer.setPixels(x, y, w, h, model, pixels, off, scansize);
		}

		public virtual void imageComplete(int status) { consumer.imageComplete(status); }
	}

	/// <summary>
	/// Scales to destWidth x destHeight by nearest pixel: each pixel of the result copies the source pixel under
	/// its centre, so rows and columns are repeated or dropped.
	/// </summary>
	public class ReplicateScaleFilter : ImageFilter
	{
		protected int destWidth;
		protected int destHeight;
		private int sourceWidth, sourceHeight;

		/// <summary>A negative width or height keeps the source's aspect for that side.</summary>
		public ReplicateScaleFilter(int width, int height)
		{
			destWidth = width;
			destHeight = height;
		}

		public override void setDimensions(int w, int h)
		{
			sourceWidth = w;
			sourceHeight = h;
			if (destWidth < 0 && destHeight < 0)
			{
				destWidth = w;
				destHeight = h;
			}
			else if (destWidth < 0)
				destWidth = w * destHeight / h;
			else if (destHeight < 0)
				destHeight = h * destWidth / w;
			consumer.setDimensions(destWidth, destHeight);
		}

		/// <summary>The source row or column under the middle of row or column i of the result.</summary>
		private static int Under(int i, int sourceSize, int resultSize)
		{
			return (2 * i + 1) * sourceSize / (2 * resultSize);
		}

		public override void setPixels(int x, int y, int w, int h, ColorModel model, sbyte[] pixels, int off, int scansize)
		{
			Scale(x, y, w, h, pixels, off, scansize, (left, row, line, n) => consumer.setPixels(left, row, n, 1, model, line, 0, n));
		}

		public override void setPixels(int x, int y, int w, int h, ColorModel model, int[] pixels, int off, int scansize)
		{
			Scale(x, y, w, h, pixels, off, scansize, (left, row, line, n) => consumer.setPixels(left, row, n, 1, model, line, 0, n));
		}

		/// <summary>
		/// Sends on, one row at a time, the pixels of the result that take their colour from the block given
		/// (a block covers a run of neighbouring result columns).
		/// </summary>
		private void Scale<T>(int x, int y, int w, int h, T[] pixels, int off, int scansize, System.Action<int, int, T[], int> send)
		{
			T[] line = new T[destWidth];
			for (int row = 0; row < destHeight; row++)
			{
				int sourceRow = Under(row, sourceHeight, destHeight);
				if (sourceRow < y || sourceRow >= y + h)
					continue;
				int left = -1, n = 0;
				for (int col = 0; col < destWidth; col++)
				{
					int sourceCol = Under(col, sourceWidth, destWidth);
					if (sourceCol < x || sourceCol >= x + w)
						continue;
					if (left < 0)
						left = col;
					line[n++] = pixels[off + (sourceRow - y) * scansize + sourceCol - x];
				}
				if (n > 0)
					send(left, row, line, n);
			}
		}
	}
}
