using com.sun.jimi.core.raster;

using java.awt.image;

namespace com.sun.jimi.core
{
	/// <summary>
	/// Makes empty raster images of one storage kind, to be filled by a decoder.
	/// </summary>
	public interface JimiImageFactory
	{
		BitRasterImage createBitRasterImage(int width, int height, ColorModel colorModel);

		ByteRasterImage createByteRasterImage(int width, int height, ColorModel colorModel);

		ChanneledIntRasterImage createChanneledIntRasterImage(int width, int height, ColorModel colorModel);

		IntRasterImage createIntRasterImage(int width, int height, ColorModel colorModel);
	}
}
