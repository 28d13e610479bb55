using com.ms.vjsharp.cor;
using com.sun.jimi.core.options;

using java.awt;
using java.awt.image;
using java.util;

namespace com.sun.jimi.core.raster
{
	/// <summary>
	/// The common part of the raster images: size, colour model, properties and options, and production of
	/// the whole image or a cropped region to image consumers.
	/// </summary>
	[JavaInterfaces("2;com/sun/jimi/core/raster/JimiRasterImage;com/sun/jimi/core/MutableJimiImage;")]
	public abstract class JimiRasterImageSupport : JimiRasterImage, MutableJimiImage
	{
		[JavaFlags(4)]
		public int width;

		[JavaFlags(4)]
		public int height;

		[JavaFlags(4)]
		public ColorModel colorModel;

		[JavaFlags(4)]
		public Hashtable properties;

		[JavaFlags(4)]
		public FormatOptionSet options;

		[JavaFlags(4)]
		public JimiRasterImageSupport(int width, int height, ColorModel colorModel)
		{
			this.width = width;
			this.height = height;
			this.colorModel = colorModel;
			properties = new Hashtable();
			options = new BasicFormatOptionSet();
		}

		public virtual int getWidth()
		{
			return width;
		}

		public virtual int getHeight()
		{
			return height;
		}

		public virtual ColorModel getColorModel()
		{
			return colorModel;
		}

		public virtual Hashtable getProperties()
		{
			return properties;
		}

		public virtual void setOptions(FormatOptionSet optionSet)
		{
			options = optionSet;
		}

		/// <summary>
		/// The pixels are held in memory, so size and properties are known as soon as the image exists.
		/// </summary>
		public virtual void waitInfoAvailable()
		{
		}

		public virtual ImageProducer getImageProducer()
		{
			return new CroppedRasterImageProducer(this, 0, 0, width, height);
		}

		/// <summary>
		/// Sends the region (clipped to the image) to the consumer as a complete static image whose top left
		/// corner is the region's.
		/// </summary>
		public virtual void produceCroppedImage(ImageConsumer consumer, Rectangle region)
		{
			int left = System.Math.Max(region.x, 0);
			int top = System.Math.Max(region.y, 0);
			int clipWidth = System.Math.Max(System.Math.Min(region.x + region.width, width) - left, 0);
			int clipHeight = System.Math.Max(System.Math.Min(region.y + region.height, height) - top, 0);
			consumer.setDimensions(clipWidth, clipHeight);
			consumer.setProperties(properties);
			consumer.setColorModel(getProducedColorModel());
			consumer.setHints(2 | 4 | 8 | 16);
			if (clipWidth > 0 && clipHeight > 0)
			{
				produceRegion(consumer, left, top, clipWidth, clipHeight);
			}
			consumer.imageComplete(3);
		}

		[JavaFlags(4)]
		public virtual ColorModel getProducedColorModel()
		{
			return colorModel;
		}

		/// <summary>
		/// Sends the pixels of the region, moved so that it starts at (0, 0).
		/// </summary>
		[JavaFlags(4)]
		public abstract void produceRegion(ImageConsumer consumer, int x, int y, int regionWidth, int regionHeight);

		[JavaFlags(32768)]
		public override string ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}
