/*
 * Adapts a multi-image raster decoder to the ImageSeriesDecodingController base class by
 * forwarding both the more-images test and the next-controller request to the decoder.
 */
using com.ms.vjsharp.cor;

using com.sun.jimi.core.raster;

namespace com.sun.jimi.core
{
	[JavaFlags(0x20)]
	public class MImageSeriesDecodingController : ImageSeriesDecodingController
	{
		[JavaFlags(4)]
		public JimiMultiImageRasterDecoder decoder;

		public MImageSeriesDecodingController(JimiMultiImageRasterDecoder multiImageDecoder)
		{
			decoder = multiImageDecoder;
		}

		[JavaFlags(4)]
		public override JimiDecodingController createNextController()
		{
			// Each call asks the decoder to begin decoding its next image.
			return decoder.initNextDecoding();
		}

		public override bool hasMoreImages()
		{
			return decoder.hasMoreImages();
		}
	}
}
