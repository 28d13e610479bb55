using com.ms.vjsharp.cor;
using com.sun.jimi.core.raster;

using java.awt.image;

namespace com.sun.jimi.core.util
{
	public class JimiUtil
	{
		private const int ErrorImageSize = 16;

		/// <summary>
		/// A raster image is returned as it is; any other image is built into one from its producer.
		/// </summary>
		[JavaThrownExceptions("1;com/sun/jimi/core/JimiException;")]
		public static JimiRasterImage asJimiRasterImage(JimiImage image)
		{
			if (image is JimiRasterImage)
			{
				return (JimiRasterImage)image;
			}
			return Jimi.createRasterImage(image.getImageProducer());
		}

		/// <summary>
		/// The image shown for one that cannot be read: a red cross on white, 16 pixels square.
		/// </summary>
		public static ImageProducer getErrorImageProducer()
		{
			int[] pixels = new int[ErrorImageSize * ErrorImageSize];
			for (int y = 0; y < ErrorImageSize; y++)
			{
				for (int x = 0; x < ErrorImageSize; x++)
				{
					bool cross = x == y || x == ErrorImageSize - 1 - y;
					pixels[y * ErrorImageSize + x] = cross ? unchecked((int)0xFFFF0000) : unchecked((int)0xFFFFFFFF);
				}
			}
			return new MemoryImageSource(ErrorImageSize, ErrorImageSize, ColorModel.getRGBdefault(), pixels, 0, ErrorImageSize);
		}
	}
}
