/*
 * Chooses an encoder factory by MIME type or file extension from two static tables filled once by
 * the static constructor. Each factory makes a DrawingEncoder that takes the first image of an
 * enumeration, grabs its pixels as ints, copies them into a System.Drawing bitmap and saves that
 * bitmap in its format to the output stream. Keys are stored in lower case and lookups lower-case
 * their argument, so matching ignores case.
 */
using com.ms.vjsharp.cor;
using com.sun.jimi.core.raster;
using com.sun.jimi.core.util;

using java.awt.image;
using java.io;
using java.util;

namespace com.sun.jimi.core
{
	/// <summary>
	/// Finds the encoder factory for a MIME type or a file name's extension. The formats are the ones
	/// System.Drawing writes: PNG, JPEG, GIF and BMP.
	/// </summary>
	public class JimiControl
	{
		private static readonly Hashtable encodersByType = new Hashtable();

		private static readonly Hashtable encodersByExtension = new Hashtable();

		static JimiControl()
		{
			addEncoder(new DrawingEncoderFactory(System.Drawing.Imaging.ImageFormat.Png), new string[] { "image/png" }, new string[] { "png" });
			// One factory instance serves every type and extension listed with it, so "jpg" and
			// "image/jpeg" give the same object.
			addEncoder(new DrawingEncoderFactory(System.Drawing.Imaging.ImageFormat.Jpeg), new string[] { "image/jpeg", "image/jpg" }, new string[] { "jpg", "jpeg" });
			addEncoder(new DrawingEncoderFactory(System.Drawing.Imaging.ImageFormat.Gif), new string[] { "image/gif" }, new string[] { "gif" });
			addEncoder(new DrawingEncoderFactory(System.Drawing.Imaging.ImageFormat.Bmp), new string[] { "image/bmp" }, new string[] { "bmp" });
		}

		private static void addEncoder(JimiEncoderFactory factory, string[] types, string[] extensions)
		{
			foreach (string type in types)
			{
				encodersByType.put(type, factory);
			}
			foreach (string extension in extensions)
			{
				encodersByExtension.put(extension, factory);
			}
		}

		/// <summary>
		/// Null when no encoder writes the type.
		/// </summary>
		internal static JimiEncoderFactory getEncoderByType(string mimeType)
		{
			// A type such as "Image/PNG" is lower-cased to "image/png" and found; a null type
			// gives null without a lookup.
			return mimeType == null ? null : (JimiEncoderFactory)encodersByType.get(mimeType.ToLowerInvariant());
		}

		/// <summary>
		/// Null when the name has no extension or no encoder writes it.
		/// </summary>
		internal static JimiEncoderFactory getEncoderByFileExtension(string fileName)
		{
			// The last dot is used, so "photo.v2.JPG" gives "jpg"; a name ending in a dot gives an
			// empty extension, which no key matches.
			int dot = fileName.LastIndexOf('.');
			if (dot < 0)
			{
				return null;
			}
			return (JimiEncoderFactory)encodersByExtension.get(fileName.Substring(dot + 1).ToLowerInvariant());
		}

		private sealed class DrawingEncoderFactory : JimiEncoderFactory
		{
			private readonly System.Drawing.Imaging.ImageFormat format;

			internal DrawingEncoderFactory(System.Drawing.Imaging.ImageFormat format)
			{
				this.format = format;
			}

			public JimiEncoder createEncoder()
			{
				return new DrawingEncoder(format);
			}
		}

		/// <summary>
		/// Writes the first image of the enumeration (the formats hold one image each).
		/// </summary>
		private sealed class DrawingEncoder : JimiEncoder
		{
			private readonly System.Drawing.Imaging.ImageFormat format;

			internal DrawingEncoder(System.Drawing.Imaging.ImageFormat format)
			{
				this.format = format;
			}

			public override void encodeImages(JimiImageEnumeration images, OutputStream output)
			{
				// An empty enumeration is refused before the listener hears of a start.
				if (!images.hasMoreImages())
				{
					JimiException ex = new JimiException("No image to encode.");
					throw ex;
				}
				if (listener != null)
				{
					listener.setStarted();
				}
				// Only this one image is taken; any further images stay in the enumeration.
				JimiRasterImage image = JimiUtil.asJimiRasterImage(images.getNextImage());
				int width = image.getWidth(), height = image.getHeight();
				int[] argb = new int[width * height];
				PixelGrabber grabber = new PixelGrabber(image.getImageProducer(), 0, 0, width, height, argb, 0, width);
				if (!grabber.grabPixels())
				{
					JimiException ex = new JimiException("Cannot read the image's pixels.");
					throw ex;
				}
				using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb))
				using (System.IO.MemoryStream encoded = new System.IO.MemoryStream())
				{
					// Bitmap rows may be padded beyond width times four bytes, so each row of the
					// packed argb array is copied to its own Stride offset.
					System.Drawing.Imaging.BitmapData bits = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, width, height), System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
					for (int row = 0; row < height; row++)
					{
						System.Runtime.InteropServices.Marshal.Copy(argb, row * width, bits.Scan0 + row * bits.Stride, width);
					}
					bitmap.UnlockBits(bits);
					// The image is encoded into memory first, so the output stream gets one write
					// of the finished bytes.
					bitmap.Save(encoded, format);
					try
					{
						output.write((sbyte[])(System.Array)encoded.ToArray(), 0, (int)encoded.Length);
						output.flush();
					}
					catch (IOException ex)
					{
						// An IOException while writing is passed on as a JimiException with the
						// same message.
						JimiException ex2 = new JimiException(((java.lang.Throwable)ex).getMessage());
						throw ex2;
					}
				}
				if (listener != null)
				{
					// No progress is reported between start and finish; it jumps to 100 once the
					// bytes are written.
					listener.setProgress(100);
					listener.setFinished();
				}
			}
		}
	}
}
