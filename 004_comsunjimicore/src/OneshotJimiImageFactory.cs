/*
 * Implements JimiImageFactory with one-shot raster images for bit, byte and int storage, while
 * channeled int images use the same in-memory class as MemoryJimiImageFactory. Unlike that
 * factory, it defines no long raster method.
 */
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.sun.jimi.core.raster;
using com.sun.jimi.core.util;

using java.awt.image;

namespace com.sun.jimi.core
{
	[JavaInterfaces("1;com/sun/jimi/core/JimiImageFactory;")]
	public class OneshotJimiImageFactory : JimiImageFactory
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

		public virtual BitRasterImage createBitRasterImage(int width, int height, ColorModel colorModel)
		{
			// Bit and byte rasters share OneshotByteRasterImage; the final argument, true here and
			// false for byte rasters, is the only difference between them.
			return new OneshotByteRasterImage(width, height, colorModel, true);
		}

		public virtual ByteRasterImage createByteRasterImage(int width, int height, ColorModel colorModel)
		{
			return new OneshotByteRasterImage(width, height, colorModel, false);
		}

		public virtual ChanneledIntRasterImage createChanneledIntRasterImage(int width, int height, ColorModel colorModel)
		{
			// Channeled int requests get an in-memory image rather than a one-shot one.
			return new MemoryChanneledIntRasterImage(width, height, colorModel);
		}

		public virtual IntRasterImage createIntRasterImage(int width, int height, ColorModel colorModel)
		{
			return new OneshotIntRasterImage(width, height, colorModel);
		}
	}
}
