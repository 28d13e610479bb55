using com.ms.vjsharp.cor;

using java.awt;
using java.awt.image;

namespace com.sun.jimi.core.raster
{
	/// <summary>
	/// Byte (or, when asked, bit) pixels that are produced once only: the pixels are let go after the first
	/// production, and any later consumer is told of an image error.
	/// </summary>
	[JavaInterfaces("2;com/sun/jimi/core/raster/ByteRasterImage;com/sun/jimi/core/raster/BitRasterImage;")]
	public class OneshotByteRasterImage : MemoryByteRasterImage, BitRasterImage
	{
		[JavaFlags(4)]
		public bool bitImage;

		public OneshotByteRasterImage(int width, int height, ColorModel colorModel, bool bitImage) : base(width, height, colorModel)
		{
			this.bitImage = bitImage;
		}

		public override void setRectangle(int x, int y, int rectWidth, int rectHeight, sbyte[] source, int offset, int scanSize)
		{
			for (int row = 0; row < rectHeight; row++)
			{
				for (int col = 0; col < rectWidth; col++)
				{
					sbyte value = source[offset + row * scanSize + col];
					pixels[(y + row) * width + x + col] = bitImage ? (sbyte)(value & 1) : value;
				}
			}
		}

		public override void produceCroppedImage(ImageConsumer consumer, Rectangle region)
		{
			if (pixels == null)
			{
				consumer.imageComplete(1);
				return;
			}
			base.produceCroppedImage(consumer, region);
			pixels = null;
		}
	}

	/// <summary>
	/// Int pixels that are produced once only, like OneshotByteRasterImage.
	/// </summary>
	public class OneshotIntRasterImage : MemoryIntRasterImage
	{
		public OneshotIntRasterImage(int width, int height, ColorModel colorModel) : base(width, height, colorModel)
		{}

		public override void produceCroppedImage(ImageConsumer consumer, Rectangle region)
		{
			if (pixels == null)
			{
				consumer.imageComplete(1);
				return;
			}
			base.produceCroppedImage(consumer, region);
			pixels = null;
		}
	}
}
