/*
 * Static helpers that turn an image source into an ImageProducer passed through a scaling filter.
 * aspectAdjust corrects images whose horizontal and vertical resolutions differ. The getThumbnail
 * family builds a producer from Jimi and wraps it in an AspectReplicateScaleFilter set up with the
 * requested width and height. The Image overloads hand that producer to the default AWT Toolkit.
 */
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.sun.jimi.core.filters;
using com.sun.jimi.core.raster;
using com.sun.jimi.core.util;

using java.awt;
using java.awt.image;

using java.io;
using java.lang;
using java.net;

namespace com.sun.jimi.core
{
	public class JimiUtils
	{
		public JimiUtils()
		{
		}

		public static ImageProducer aspectAdjust(JimiRasterImage param_raster)
		{
			// A null image yields the error-image producer from JimiUtil instead of throwing.
			if (param_raster == null)
			{
				return JimiUtil.getErrorImageProducer();
			}
			// Blocks until the raster's header information is known, so that its properties,
			// including any resolution values, can be read.
			param_raster.waitInfoAvailable();
			// Images carrying a fixedaspect property, or with no property table at all, are
			// returned unscaled.
			if ((param_raster.getProperties() != null) && (param_raster.getProperties().get("fixedaspect") == null))
			{
				object xResolutionValue = param_raster.getProperties().get("xres");
				object yResolutionValue = param_raster.getProperties().get("yres");
				// Both resolutions must be numeric; a missing value or any other type leaves the
				// image unchanged.
				if ((xResolutionValue is java.lang.Number) && (yResolutionValue is java.lang.Number))
				{
					double xResolution = ((java.lang.Number)xResolutionValue).doubleValue();
					double yResolution = ((java.lang.Number)yResolutionValue).doubleValue();
					// Equal resolutions, such as 72 by 72, need no correction; 300 by 150 goes
					// through the filter, which receives both values.
					if (xResolution != yResolution)
					{
						AspectAdjustReplicateScaleFilter filter = new AspectAdjustReplicateScaleFilter(xResolution, yResolution);
						return new FilteredImageSource(param_raster.getImageProducer(), filter);
					}
				}
			}
			return param_raster.getImageProducer();
		}

		public static Image getThumbnail(InputStream param_stream, int param_width, int param_height, int param_hints)
		{
			// Turns the filtered producer into an AWT Image; the scaling filter only runs when
			// that image's pixels are consumed.
			return Toolkit.getDefaultToolkit().createImage(getThumbnailProducer(param_stream, param_width, param_height, param_hints));
		}

		public static Image getThumbnail(InputStream param_stream, int param_width, int param_height, int param_hints, string param_mimeType)
		{
			return Toolkit.getDefaultToolkit().createImage(getThumbnailProducer(param_stream, param_width, param_height, param_hints, param_mimeType));
		}

		public static Image getThumbnail(string param_fileName, int param_width, int param_height, int param_hints)
		{
			return Toolkit.getDefaultToolkit().createImage(getThumbnailProducer(param_fileName, param_width, param_height, param_hints));
		}

		public static Image getThumbnail(URL param_url, int param_width, int param_height, int param_hints)
		{
			return Toolkit.getDefaultToolkit().createImage(getThumbnailProducer(param_url, param_width, param_height, param_hints));
		}

		public static ImageProducer getThumbnailProducer(InputStream param_stream, int param_width, int param_height, int param_hints)
		{
			ImageProducer imageProducer = Jimi.getImageProducer(param_stream, param_hints);
			// Width and height go to the filter unchanged; the hints only affect how Jimi builds
			// the source producer.
			AspectReplicateScaleFilter filter = new AspectReplicateScaleFilter(param_width, param_height);
			return new FilteredImageSource(imageProducer, filter);
		}

		public static ImageProducer getThumbnailProducer(InputStream param_stream, int param_width, int param_height, int param_hints, string param_mimeType)
		{
			// The MIME type is passed to Jimi along with the hints to choose how the stream is
			// decoded.
			ImageProducer imageProducer = Jimi.getImageProducer(param_stream, param_mimeType, param_hints);
			AspectReplicateScaleFilter filter = new AspectReplicateScaleFilter(param_width, param_height);
			return new FilteredImageSource(imageProducer, filter);
		}

		public static ImageProducer getThumbnailProducer(string param_fileName, int param_width, int param_height, int param_hints)
		{
			ImageProducer imageProducer = Jimi.getImageProducer(param_fileName, param_hints);
			AspectReplicateScaleFilter filter = new AspectReplicateScaleFilter(param_width, param_height);
			return new FilteredImageSource(imageProducer, filter);
		}

		public static ImageProducer getThumbnailProducer(URL param_url, int param_width, int param_height, int param_hints)
		{
			ImageProducer imageProducer = Jimi.getImageProducer(param_url, param_hints);
			AspectReplicateScaleFilter filter = new AspectReplicateScaleFilter(param_width, param_height);
			return new FilteredImageSource(imageProducer, filter);
		}

		[JavaFlags(32772)]
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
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
	}
}
