/*
 * Implements JimiImageFactory by creating the in-memory raster image class that matches each
 * requested pixel storage kind: bit, byte, channeled int, int or long. Each method passes width,
 * height and colour model straight to the constructor and returns a new image, with no state kept
 * between calls.
 */
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.sun.jimi.core.raster;
using com.sun.jimi.core.util;

using java.awt.image;

namespace com.sun.jimi.core
{
	[JavaInterfaces("1;com/sun/jimi/core/JimiImageFactory;")]
	public class MemoryJimiImageFactory : JimiImageFactory
	{
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[JavaFlags(32772)]
		public virtual object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		[JavaFlags(32768)]
		public override string ToString()
		{
			return ObjectImpl.jloToString(this);
		}

		/// <summary>
		/// One Memory raster class per storage kind; nothing is validated here, so size and colour
		/// model checks are left to the constructors.
		/// </summary>
		public virtual BitRasterImage createBitRasterImage(int width, int height, ColorModel colorModel)
		{
			return new MemoryBitRasterImage(width, height, colorModel);
		}

		public virtual ByteRasterImage createByteRasterImage(int width, int height, ColorModel colorModel)
		{
			return new MemoryByteRasterImage(width, height, colorModel);
		}

		public virtual ChanneledIntRasterImage createChanneledIntRasterImage(int width, int height, ColorModel colorModel)
		{
			return new MemoryChanneledIntRasterImage(width, height, colorModel);
		}

		public virtual IntRasterImage createIntRasterImage(int width, int height, ColorModel colorModel)
		{
			return new MemoryIntRasterImage(width, height, colorModel);
		}

		/// <summary>
		/// Long rasters take a LongColorModel rather than an AWT ColorModel, unlike the other four
		/// methods.
		/// </summary>
		public virtual LongRasterImage createLongRasterImage(int width, int height, LongColorModel longColorModel)
		{
			return new MemoryLongRasterImage(width, height, longColorModel);
		}
	}
}
