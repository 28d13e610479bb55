/*
 * Keeps decoded pixels in flat arrays of width times height entries, row by row, and hands them to
 * image consumers. Decoders fill an image through setRectangle, or for channeled ints one byte
 * channel at a time. JimiRasterImageSupport.produceCroppedImage clips a region and calls
 * produceRegion, which sends that region starting at (0, 0). The byte, bit and int images pass
 * their arrays straight to the consumer; the long image first converts each pixel to a default RGB
 * int, since consumers take only byte or int pixels.
 */
using com.ms.vjsharp.cor;
using com.sun.jimi.core.util;

using java.awt.image;

namespace com.sun.jimi.core.raster
{
	/// <summary>
	/// Byte pixels held in memory, produced as often as asked.
	/// </summary>
	[JavaInterfaces("1;com/sun/jimi/core/raster/ByteRasterImage;")]
	public class MemoryByteRasterImage : JimiRasterImageSupport, ByteRasterImage
	{
		[JavaFlags(4)]
		public sbyte[] pixels;

		public MemoryByteRasterImage(int width, int height, ColorModel colorModel) : base(width, height, colorModel)
		{
			pixels = new sbyte[width * height];
		}

		/// <summary>
		/// Copies rectHeight rows of rectWidth values; source row r starts at offset + r *
		/// scanSize, so scanSize may exceed rectWidth to skip padding. The rectangle must lie
		/// inside the image: a row past the right edge runs on into the next row.
		/// </summary>
		public virtual void setRectangle(int x, int y, int rectWidth, int rectHeight, sbyte[] source, int offset, int scanSize)
		{
			for (int row = 0; row < rectHeight; row++)
			{
				System.Array.Copy(source, offset + row * scanSize, pixels, (y + row) * width + x, rectWidth);
			}
		}

		[JavaFlags(4)]
		public override void produceRegion(ImageConsumer consumer, int x, int y, int regionWidth, int regionHeight)
		{
			// Offset y * width + x is the region's top left pixel and scan size width steps whole
			// image rows, so this code makes no copy; for example x 2, y 3 in a 10-wide image
			// starts at index 32.
			consumer.setPixels(0, 0, regionWidth, regionHeight, colorModel, pixels, y * width + x, width);
		}
	}

	/// <summary>
	/// Bit pixels held in memory one to a byte; only the low bit of each value set is kept.
	/// </summary>
	[JavaInterfaces("1;com/sun/jimi/core/raster/BitRasterImage;")]
	public class MemoryBitRasterImage : MemoryByteRasterImage, BitRasterImage
	{
		public MemoryBitRasterImage(int width, int height, ColorModel colorModel) : base(width, height, colorModel)
		{}

		/// <summary>
		/// Each value is masked to its low bit, so 3 stores 1 and 2 stores 0.
		/// </summary>
		public override void setRectangle(int x, int y, int rectWidth, int rectHeight, sbyte[] source, int offset, int scanSize)
		{
			for (int row = 0; row < rectHeight; row++)
			{
				for (int col = 0; col < rectWidth; col++)
				{
					pixels[(y + row) * width + x + col] = (sbyte)(source[offset + row * scanSize + col] & 1);
				}
			}
		}
	}

	/// <summary>
	/// Int pixels held in memory, produced as often as asked.
	/// </summary>
	[JavaInterfaces("1;com/sun/jimi/core/raster/IntRasterImage;")]
	public class MemoryIntRasterImage : JimiRasterImageSupport, IntRasterImage
	{
		[JavaFlags(4)]
		public int[] pixels;

		public MemoryIntRasterImage(int width, int height, ColorModel colorModel) : base(width, height, colorModel)
		{
			pixels = new int[width * height];
		}

		public virtual void setRectangle(int x, int y, int rectWidth, int rectHeight, int[] source, int offset, int scanSize)
		{
			for (int row = 0; row < rectHeight; row++)
			{
				System.Array.Copy(source, offset + row * scanSize, pixels, (y + row) * width + x, rectWidth);
			}
		}

		[JavaFlags(4)]
		public override void produceRegion(ImageConsumer consumer, int x, int y, int regionWidth, int regionHeight)
		{
			consumer.setPixels(0, 0, regionWidth, regionHeight, colorModel, pixels, y * width + x, width);
		}
	}

	/// <summary>
	/// Int pixels held in memory that may be filled one channel (byte) at a time.
	/// </summary>
	[JavaInterfaces("1;com/sun/jimi/core/raster/ChanneledIntRasterImage;")]
	public class MemoryChanneledIntRasterImage : MemoryIntRasterImage, ChanneledIntRasterImage
	{
		public MemoryChanneledIntRasterImage(int width, int height, ColorModel colorModel) : base(width, height, colorModel)
		{}

		public virtual void setChannelRectangle(int channel, int x, int y, int rectWidth, int rectHeight, sbyte[] source, int offset, int scanSize)
		{
			// The mask clears only the channel's byte; for channel 8 it is ~0xFF00, which leaves
			// the pixel's other three bytes as set earlier.
			int mask = ~(0xFF << channel);
			for (int row = 0; row < rectHeight; row++)
			{
				for (int col = 0; col < rectWidth; col++)
				{
					int index = (y + row) * width + x + col;
					// The & 0xFF stops sign extension: source byte -128 becomes 0x80, shifted to
					// 0x8000 for channel 8, where without it 0xFFFFFF80 would overwrite the higher
					// bytes too.
					pixels[index] = (pixels[index] & mask) | ((source[offset + row * scanSize + col] & 0xFF) << channel);
				}
			}
		}
	}

	/// <summary>
	/// Long pixels held in memory; they are produced as default RGB ints through the long colour model.
	/// </summary>
	[JavaInterfaces("1;com/sun/jimi/core/raster/LongRasterImage;")]
	public class MemoryLongRasterImage : JimiRasterImageSupport, LongRasterImage
	{
		[JavaFlags(4)]
		public long[] pixels;

		[JavaFlags(4)]
		public LongColorModel longColorModel;

		/// <summary>
		/// The produced colour model is default RGB because produceRegion sends converted ints; the
		/// long model is used only for that conversion.
		/// </summary>
		public MemoryLongRasterImage(int width, int height, LongColorModel longColorModel) : base(width, height, ColorModel.getRGBdefault())
		{
			this.longColorModel = longColorModel;
			pixels = new long[width * height];
		}

		public virtual void setRectangle(int x, int y, int rectWidth, int rectHeight, long[] source, int offset, int scanSize)
		{
			for (int row = 0; row < rectHeight; row++)
			{
				System.Array.Copy(source, offset + row * scanSize, pixels, (y + row) * width + x, rectWidth);
			}
		}

		[JavaFlags(4)]
		public override void produceRegion(ImageConsumer consumer, int x, int y, int regionWidth, int regionHeight)
		{
			// One row buffer is reused for every line, and each setPixels call sends a single line
			// of the region.
			int[] row = new int[regionWidth];
			for (int line = 0; line < regionHeight; line++)
			{
				for (int col = 0; col < regionWidth; col++)
				{
					row[col] = longColorModel.getRGB(pixels[(y + line) * width + x + col]);
				}
				consumer.setPixels(0, line, regionWidth, 1, colorModel, row, 0, regionWidth);
			}
		}
	}
}
