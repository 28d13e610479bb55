using com.ms.vjsharp.cor;
using com.sun.jimi.core.raster;
using com.sun.jimi.core.util;

using java.awt.image;
using java.io;
using java.net;
using java.util;

namespace com.sun.jimi.core
{
	/// <summary>
	/// Reads images from files, streams and URLs, and turns image producers into raster images. GIF, JPEG,
	/// PNG and BMP data are decoded by System.Drawing and handed on as java.awt.image producers.
	/// </summary>
	public class Jimi
	{
		/// <summary>
		/// This copy holds no licence key, so it is crippled (saving is refused) and limited. Only JimiWriter
		/// reads the flags; nothing outside this assembly can see or change them.
		/// </summary>
		internal static readonly bool crippled = true;

		internal static readonly bool limited = true;

		[JavaThrownExceptions("1;com/sun/jimi/core/JimiException;")]
		public static JimiRasterImage createRasterImage(ImageProducer producer)
		{
			RasterImageBuilder builder = new RasterImageBuilder();
			producer.startProduction(builder);
			producer.removeConsumer(builder);
			if (builder.image == null || builder.status == 1 || builder.status == 4)
			{
				JimiException ex = new JimiException("Error creating raster image.");
				throw ex;
			}
			return builder.image;
		}

		/// <summary>
		/// The hints are not needed: decoding runs to the end on the caller's thread. Unreadable data gives
		/// the error image producer.
		/// </summary>
		public static ImageProducer getImageProducer(InputStream input, int hints)
		{
			try
			{
				ByteArrayOutputStream bytes = new ByteArrayOutputStream();
				sbyte[] buffer = new sbyte[8192];
				int count;
				while ((count = input.read(buffer, 0, buffer.Length)) > 0)
				{
					bytes.write(buffer, 0, count);
				}
				return decode((byte[])(System.Array)bytes.toByteArray());
			}
			catch (IOException)
			{
				return JimiUtil.getErrorImageProducer();
			}
		}

		/// <summary>
		/// The decoder recognises the format from the data, so the MIME type is not needed.
		/// </summary>
		public static ImageProducer getImageProducer(InputStream input, string mimeType, int hints)
		{
			return getImageProducer(input, hints);
		}

		public static ImageProducer getImageProducer(string fileName, int hints)
		{
			try
			{
				InputStream input = new FileInputStream(fileName);
				try
				{
					return getImageProducer(input, hints);
				}
				finally
				{
					input.close();
				}
			}
			catch (IOException)
			{
				return JimiUtil.getErrorImageProducer();
			}
		}

		public static ImageProducer getImageProducer(URL url, int hints)
		{
			try
			{
				InputStream input = url.openStream();
				try
				{
					return getImageProducer(input, hints);
				}
				finally
				{
					input.close();
				}
			}
			catch (IOException)
			{
				return JimiUtil.getErrorImageProducer();
			}
		}

		/// <summary>
		/// Decodes the data into a default-RGB raster image whose "xres" and "yres" properties are the
		/// resolutions (dots per inch) found in the data. System.Drawing gives 0 for a file without them
		/// (a BMP, a JPEG with no density); the properties are then left out.
		/// </summary>
		private static ImageProducer decode(byte[] data)
		{
			System.Drawing.Bitmap bitmap;
			float xres, yres;
			try
			{
				using (System.IO.MemoryStream stream = new System.IO.MemoryStream(data))
				using (System.Drawing.Image decoded = System.Drawing.Image.FromStream(stream))
				{
					bitmap = new System.Drawing.Bitmap(decoded.Width, decoded.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
					using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bitmap))
					{
						g.DrawImage(decoded, new System.Drawing.Rectangle(0, 0, decoded.Width, decoded.Height), 0, 0, decoded.Width, decoded.Height, System.Drawing.GraphicsUnit.Pixel);
					}
					xres = decoded.HorizontalResolution;
					yres = decoded.VerticalResolution;
				}
			}
			catch (System.ArgumentException)
			{
				return JimiUtil.getErrorImageProducer();
			}
			using (bitmap)
			{
				int width = bitmap.Width, height = bitmap.Height;
				MemoryIntRasterImage image = new MemoryIntRasterImage(width, height, ColorModel.getRGBdefault());
				System.Drawing.Imaging.BitmapData bits = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, width, height), System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
				for (int row = 0; row < height; row++)
				{
					System.Runtime.InteropServices.Marshal.Copy(bits.Scan0 + row * bits.Stride, image.pixels, row * width, width);
				}
				bitmap.UnlockBits(bits);
				if (xres > 0)
				{
					image.getProperties().put("xres", new java.lang.Double(xres));
				}
				if (yres > 0)
				{
					image.getProperties().put("yres", new java.lang.Double(yres));
				}
				return image.getImageProducer();
			}
		}

		/// <summary>
		/// Collects what a producer sends into a default-RGB raster image, keeping its properties.
		/// </summary>
		private sealed class RasterImageBuilder : ImageConsumer
		{
			internal MemoryIntRasterImage image;
			internal int status;
			private Hashtable properties;

			public void setDimensions(int width, int height)
			{
				image = new MemoryIntRasterImage(width, height, ColorModel.getRGBdefault());
				if (properties != null)
				{
					image.properties = properties;
				}
			}

			public void setProperties(Hashtable props)
			{
				properties = (Hashtable)props.clone();
				if (image != null)
				{
					image.properties = properties;
				}
			}

			public void setColorModel(ColorModel model)
			{
			}

			public void setHints(int hintflags)
			{
			}

			public void setPixels(int x, int y, int w, int h, ColorModel model, sbyte[] pixels, int off, int scansize)
			{
				for (int row = 0; row < h; row++)
				{
					for (int col = 0; col < w; col++)
					{
						image.pixels[(y + row) * image.width + x + col] = model.getRGB(pixels[off + row * scansize + col] & 0xFF);
					}
				}
			}

			public void setPixels(int x, int y, int w, int h, ColorModel model, int[] pixels, int off, int scansize)
			{
				for (int row = 0; row < h; row++)
				{
					for (int col = 0; col < w; col++)
					{
						image.pixels[(y + row) * image.width + x + col] = model.getRGB(pixels[off + row * scansize + col]);
					}
				}
			}

			public void imageComplete(int status)
			{
				this.status = status;
			}
		}
	}
}
