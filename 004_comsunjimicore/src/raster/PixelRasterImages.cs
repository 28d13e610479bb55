namespace com.sun.jimi.core.raster
{
	/// <summary>
	/// Pixels of one byte each, indices into the image's colour model.
	/// </summary>
	public interface ByteRasterImage : JimiRasterImage
	{
		void setRectangle(int x, int y, int width, int height, sbyte[] pixels, int offset, int scanSize);
	}

	/// <summary>
	/// Pixels of one bit each (0 or 1), held one to a byte.
	/// </summary>
	public interface BitRasterImage : JimiRasterImage
	{
		void setRectangle(int x, int y, int width, int height, sbyte[] pixels, int offset, int scanSize);
	}

	/// <summary>
	/// Pixels of one int each in the image's colour model.
	/// </summary>
	public interface IntRasterImage : JimiRasterImage
	{
		void setRectangle(int x, int y, int width, int height, int[] pixels, int offset, int scanSize);
	}

	/// <summary>
	/// Int pixels that may also be filled one 8-bit channel at a time; the channel is the bit shift of its
	/// byte in the pixel (0 blue, 8 green, 16 red, 24 alpha in the default RGB model).
	/// </summary>
	public interface ChanneledIntRasterImage : IntRasterImage
	{
		void setChannelRectangle(int channel, int x, int y, int width, int height, sbyte[] pixels, int offset, int scanSize);
	}

	/// <summary>
	/// Pixels of one long each, read through a long colour model.
	/// </summary>
	public interface LongRasterImage : JimiRasterImage
	{
		void setRectangle(int x, int y, int width, int height, long[] pixels, int offset, int scanSize);
	}
}
