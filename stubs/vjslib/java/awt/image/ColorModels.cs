// Stand-in for the J# class library (vjslib): java.awt.image.ColorModel, DirectColorModel and IndexColorModel.
namespace java.awt.image
{
	/// <summary>Turns a pixel value into alpha, red, green and blue (0-255 each).</summary>
	public abstract class ColorModel
	{
		private static ColorModel rgbDefault;
		protected int pixel_bits;

		protected ColorModel(int bits)
		{
			pixel_bits = bits;
		}

		/// <summary>32-bit 0xAARRGGBB pixels, the model of PixelGrabber and of drawn images.</summary>
		public static ColorModel getRGBdefault()
		{
			if (rgbDefault == null)
				rgbDefault = new DirectColorModel(32, 0x00FF0000, 0x0000FF00, 0x000000FF, unchecked((int)0xFF000000));
			return rgbDefault;
		}

		public abstract int getRed(int pixel);
		public abstract int getGreen(int pixel);
		public abstract int getBlue(int pixel);
		public abstract int getAlpha(int pixel);

		public virtual int getRGB(int pixel)
		{
			return (getAlpha(pixel) << 24) | (getRed(pixel) << 16) | (getGreen(pixel) << 8) | getBlue(pixel);
		}
	}

	/// <summary>Each component is a bit field of the pixel, scaled to 0-255; no alpha mask means opaque.</summary>
	public class DirectColorModel : ColorModel
	{
		private readonly int redMask, greenMask, blueMask, alphaMask;

		public DirectColorModel(int bits, int rmask, int gmask, int bmask, int amask) : base(bits)
		{
			redMask = rmask;
			greenMask = gmask;
			blueMask = bmask;
			alphaMask = amask;
		}

		private static int Extract(int pixel, int mask)
		{
			if (mask == 0)
				return 0;
			uint m = (uint)mask;
			int shift = 0;
			while ((m & 1) == 0) { m >>= 1; shift++; }
			uint v = ((uint)pixel >> shift) & m;
			return m == 0xFF ? (int)v : (int)(v * 255 / m);
		}

		public override int getRed(int pixel) { return Extract(pixel, redMask); }
		public override int getGreen(int pixel) { return Extract(pixel, greenMask); }
		public override int getBlue(int pixel) { return Extract(pixel, blueMask); }
		public override int getAlpha(int pixel) { return alphaMask == 0 ? 255 : Extract(pixel, alphaMask); }
	}

	/// <summary>Pixels index a colour map; one index may be the transparent one.</summary>
	public class IndexColorModel : ColorModel
	{
		private readonly int[] rgb;
		private readonly int mapSize;
		private int transparentPixel = -1;

		public IndexColorModel(int bits, int size, sbyte[] r, sbyte[] g, sbyte[] b) : this(bits, size, r, g, b, (sbyte[])null) { }

		public IndexColorModel(int bits, int size, sbyte[] r, sbyte[] g, sbyte[] b, sbyte[] a) : base(bits)
		{
			mapSize = size;
			rgb = new int[size];
			for (int i = 0; i < size; i++)
			{
				int alpha = a == null ? 255 : a[i] & 0xFF;
				rgb[i] = (alpha << 24) | ((r[i] & 0xFF) << 16) | ((g[i] & 0xFF) << 8) | (b[i] & 0xFF);
				if (alpha == 0 && transparentPixel < 0)
					transparentPixel = i;
			}
		}

		public override int getRed(int pixel) { return (rgb[pixel] >> 16) & 0xFF; }
		public override int getGreen(int pixel) { return (rgb[pixel] >> 8) & 0xFF; }
		public override int getBlue(int pixel) { return rgb[pixel] & 0xFF; }
		public override int getAlpha(int pixel) { return (rgb[pixel] >> 24) & 0xFF; }
		public override int getRGB(int pixel) { return rgb[pixel]; }
	}
}
