namespace com.sun.jimi.core
{
	/// <summary>
	/// A decoder for formats holding several raster images, decoded one after the other.
	/// </summary>
	public abstract class JimiMultiImageRasterDecoder
	{
		/// <summary>
		/// Starts decoding the next image and returns its controller.
		/// </summary>
		public abstract JimiDecodingController initNextDecoding();

		public abstract bool hasMoreImages();
	}
}
