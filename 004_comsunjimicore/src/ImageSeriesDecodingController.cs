using com.ms.vjsharp.cor;

namespace com.sun.jimi.core
{
	/// <summary>
	/// Steps through the images of a series, one decoding controller per image.
	/// </summary>
	public abstract class ImageSeriesDecodingController
	{
		[JavaFlags(4)]
		public abstract JimiDecodingController createNextController();

		public abstract bool hasMoreImages();
	}
}
