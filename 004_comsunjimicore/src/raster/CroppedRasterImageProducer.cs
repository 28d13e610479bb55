/*
 * Serves a rectangular region of a raster image to AWT image consumers. Every registration path,
 * including startProduction and resend requests, goes through addConsumer. addConsumer records the
 * consumer once and asks the source image to deliver the cropped region to it.
 */
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using com.sun.jimi.core.util;

using java.awt;
using java.awt.image;
using java.util;

namespace com.sun.jimi.core.raster
{
	[JavaInterfaces("1;java/awt/image/ImageProducer;")]
	public class CroppedRasterImageProducer : ImageProducer
	{
		[JavaFlags(4)]
		public Rectangle region;

		[JavaFlags(4)]
		public JimiRasterImageSupport image;

		[JavaFlags(4)]
		public Vector consumers;

		public CroppedRasterImageProducer(JimiRasterImageSupport sourceImage, int x, int y, int width, int height)
		{
			consumers = new Vector();
			image = sourceImage;
			// The crop rectangle is fixed at construction and handed unchanged to the image for
			// every delivery.
			region = new Rectangle(x, y, width, height);
		}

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

		public virtual void addConsumer(ImageConsumer consumer)
		{
			if (!consumers.contains(consumer))
			{
				consumers.addElement(consumer);
			}
			// Delivery runs on every call, even for a consumer that is already registered, so each
			// startProduction call sends the region again.
			image.produceCroppedImage(consumer, region);
		}

		public virtual bool isConsumer(ImageConsumer consumer)
		{
			return consumers.contains(consumer);
		}

		public virtual void removeConsumer(ImageConsumer consumer)
		{
			// Removing a consumer only drops it from the list; the image is not told to stop.
			consumers.removeElement(consumer);
		}

		public virtual void requestTopDownLeftRightResend(ImageConsumer consumer)
		{
			// A top-down resend request is served by delivering the region again in the same way.
			addConsumer(consumer);
		}

		public virtual void startProduction(ImageConsumer consumer)
		{
			addConsumer(consumer);
		}
	}
}
