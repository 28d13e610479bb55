using com.ms.vjsharp.cor;
using com.sun.jimi.core.options;

using java.awt;
using java.awt.image;

namespace com.sun.jimi.core
{
	/// <summary>
	/// The images an encoder writes, in order; AWT images and producers are first made raster images.
	/// </summary>
	public class JimiImageEnumeration
	{
		[JavaFlags(4)]
		public JimiImage[] images;

		[JavaFlags(4)]
		public int index;

		public JimiImageEnumeration(JimiImage image) : this(new JimiImage[] { image })
		{}

		public JimiImageEnumeration(JimiImage[] imageArray)
		{
			images = imageArray;
		}

		[JavaThrownExceptions("1;com/sun/jimi/core/JimiException;")]
		public JimiImageEnumeration(Image[] imageArray)
		{
			images = new JimiImage[imageArray.Length];
			for (int i = 0; i < imageArray.Length; i++)
			{
				images[i] = Jimi.createRasterImage(imageArray[i].getSource());
			}
		}

		[JavaThrownExceptions("1;com/sun/jimi/core/JimiException;")]
		public JimiImageEnumeration(ImageProducer[] producers)
		{
			images = new JimiImage[producers.Length];
			for (int i = 0; i < producers.Length; i++)
			{
				images[i] = Jimi.createRasterImage(producers[i]);
			}
		}

		public virtual bool hasMoreImages()
		{
			return index < images.Length;
		}

		public virtual JimiImage getNextImage()
		{
			return images[index++];
		}

		/// <summary>
		/// Every image of the enumeration gets the same option set.
		/// </summary>
		public virtual void setOptions(FormatOptionSet options)
		{
			for (int i = 0; i < images.Length; i++)
			{
				images[i].setOptions(options);
			}
		}
	}
}
