/*
 * Exercises the image library's option checks, raster image factories, cropping, thumbnails,
 * aspect adjustment, reading a BMP file and the writer's refusal to save. Pixels are checked by
 * running each image's producer through Grab into packed ARGB ints, so each expected value holds
 * alpha, red, green and blue bytes in one int. Numbered fills an image whose pixels hold their own
 * row-major indexes, which makes cropped regions easy to read.
 */
using System;

using com.sun.jimi.core;
using com.sun.jimi.core.options;
using com.sun.jimi.core.raster;
using com.sun.jimi.core.util;

using java.awt.image;
using java.util;

using Xunit;

namespace Tests
{
	public class JimiTests
	{
		// An 8 x 4 RGB PNG at 144 x 72 dots per inch; pixel (x, y) is red x * 32, green y * 64, blue 128.
		private const string SamplePng = "iVBORw0KGgoAAAANSUhEUgAAAAgAAAAECAIAAAA8r+mnAAAACXBIWXMAABYlAAALEwHUsIWmAAAAQUlEQVR42hWLURUAQAiDFsUoi2IUohhlUYxyJ5/wkEQJixaIERErJFPGpg1mTMz6B6gzNMdAYP+sUMGhc25CwoYH+b4qAb+7aNgAAAAASUVORK5CYII=";

		private static int[] Grab(ImageProducer producer, int width, int height, out bool ok)
		{
			int[] pixels = new int[width * height];
			// Grabs a width-by-height block from the top-left corner into a row-major array whose
			// scan width equals the width. ok reports whether the grab completed.
			ok = new PixelGrabber(producer, 0, 0, width, height, pixels, 0, width).grabPixels();
			return pixels;
		}

		private static MemoryIntRasterImage Numbered(int width, int height)
		{
			MemoryIntRasterImage image = new MemoryIntRasterImage(width, height, ColorModel.getRGBdefault());
			int[] pixels = new int[width * height];
			for (int i = 0; i < pixels.Length; i++)
				pixels[i] = unchecked((int)0xFF000000) | i;
			image.setRectangle(0, 0, width, height, pixels, 0, width);
			return image;
		}

		[Fact]
		public void OptionsCheckRangesAndTypesAndEnumerateInOrder()
		{
			IntOption quality = new IntOption("quality", "Quality", 75, 1, 100);
			quality.setValue(new java.lang.Integer(1));
			// The Double 100.9 becomes 100 before the bounds check, since 100.9 itself is above
			// 100, so it is accepted.
			quality.setValue(new java.lang.Double(100.9));
			Assert.Equal(100, quality.getIntValue());
			// A value of 101 as an int lies outside 1 to 100 and throws.
			Assert.Equal("Value out of bounds.", Assert.Throws<OptionException>(() => quality.setIntValue(101)).getMessage());
			// Text that is not a number is refused with a message that quotes it.
			Assert.Equal("Invalid option: high", Assert.Throws<OptionException>(() => quality.setValue("high")).getMessage());

			FormatOption comment = new FormatOption("comment", "Comment", null, "none");
			JimiWriter writer = new JimiWriter();
			writer.setOptions(new BasicFormatOptionSet(new FormatOption[] { quality, comment }));
			writer.setProperty("quality", new java.lang.Integer(40));
			Assert.Equal(40, ((java.lang.Integer)writer.getProperty("quality")).intValue());
			// An unknown name reads as null through getProperty.
			Assert.Null(writer.getProperty("missing"));
			// Through the writer, an out-of-range value throws another exception type with the
			// same message, and asking for an unknown name's description throws.
			Assert.Equal("Value out of bounds.", Assert.Throws<InvalidOptionException>(() => writer.setProperty("quality", new java.lang.Integer(0))).getMessage());
			Assert.Equal("No such option.", Assert.Throws<InvalidOptionException>(() => writer.getPropertyDescription("missing")).getMessage());

			Enumeration names = writer.getPropertyNames();
			Assert.Same(quality, names.nextElement());
			Assert.Same(comment, names.nextElement());
			Assert.False(names.hasMoreElements());
			// Names enumerate in the order the options were given to the set, and past the end
			// nextElement throws IndexOutOfRangeException.
			Assert.Throws<IndexOutOfRangeException>(() => names.nextElement());
		}

		[Fact]
		public void FactoriesMakeImagesThatProduceTheirPixels()
		{
			sbyte[] reds = { 0, 127 }, greens = { 0, 0 }, blues = { 0, 64 };
			// A two-entry palette: index 0 is black, and index 1 has red 127 and blue 64, which
			// grabs as 0xFF7F0040.
			IndexColorModel palette = new IndexColorModel(8, 2, reds, greens, blues);
			foreach (JimiImageFactory factory in new JimiImageFactory[] { new MemoryJimiImageFactory(), new OneshotJimiImageFactory() })
			{
				ByteRasterImage bytes = factory.createByteRasterImage(2, 1, palette);
				bytes.setRectangle(0, 0, 2, 1, new sbyte[] { 1, 0 }, 0, 2);
				Assert.Equal(new[] { unchecked((int)0xFF7F0040), unchecked((int)0xFF000000) }, Grab(bytes.getImageProducer(), 2, 1, out bool ok));
				Assert.True(ok);

				BitRasterImage bits = factory.createBitRasterImage(2, 1, palette);
				// Only the low bit of each byte counts for a bit image: 3 picks entry 1 and 2
				// picks entry 0, giving the same pixels as above.
				bits.setRectangle(0, 0, 2, 1, new sbyte[] { 3, 2 }, 0, 2);
				Assert.Equal(new[] { unchecked((int)0xFF7F0040), unchecked((int)0xFF000000) }, Grab(bits.getImageProducer(), 2, 1, out ok));

				ChanneledIntRasterImage channels = factory.createChanneledIntRasterImage(2, 1, ColorModel.getRGBdefault());
				// Under the default RGB model, channel 24 is alpha and channel 8 is green. A value
				// of -1 sets alpha to 0xFF, and 0x10 and 0x20 land in green with red and blue left
				// at 0.
				channels.setChannelRectangle(24, 0, 0, 2, 1, new sbyte[] { -1, -1 }, 0, 2);
				channels.setChannelRectangle(8, 0, 0, 2, 1, new sbyte[] { 0x10, 0x20 }, 0, 2);
				Assert.Equal(new[] { unchecked((int)0xFF001000), unchecked((int)0xFF002000) }, Grab(channels.getImageProducer(), 2, 1, out ok));

				IntRasterImage ints = factory.createIntRasterImage(2, 1, ColorModel.getRGBdefault());
				ints.setRectangle(0, 0, 2, 1, new[] { unchecked((int)0xFF123456), 0 }, 0, 2);
				// The first grab must succeed for both factories; the second shows the difference
				// between them.
				Grab(ints.getImageProducer(), 2, 1, out ok);
				Assert.True(ok);
				// A one-shot image lets its pixels go after the first production.
				Grab(ints.getImageProducer(), 2, 1, out ok);
				Assert.Equal(factory is MemoryJimiImageFactory, ok);
			}

			LongRasterImage longs = new MemoryJimiImageFactory().createLongRasterImage(1, 1, new LongColorModel());
			// Each 16-bit channel contributes its high byte: 0xFFFF, 0x1234, 0x5678 and 0x9ABC
			// become 0xFF, 0x12, 0x56 and 0x9A, giving 0xFF12569A.
			longs.setRectangle(0, 0, 1, 1, new[] { unchecked((long)0xFFFF_1234_5678_9ABCUL) }, 0, 1);
			Assert.Equal(unchecked((int)0xFF12569A), Grab(longs.getImageProducer(), 1, 1, out bool longOk)[0]);
		}

		[Fact]
		public void CroppingProducesTheRegionClippedToTheImage()
		{
			MemoryIntRasterImage image = Numbered(4, 3);
			// The 2 x 2 region from (1, 1) holds 5, 6, 9 and 10, since each row of the 4-wide
			// image adds 4.
			JimiRasterImage crop = Jimi.createRasterImage(new CroppedRasterImageProducer(image, 1, 1, 2, 2));
			Assert.Equal(2, crop.getWidth());
			// The mask drops alpha, leaving the index.
			Assert.Equal(new[] { 5, 6, 9, 10 }, Array.ConvertAll(Grab(crop.getImageProducer(), 2, 2, out bool ok), p => p & 0xFFFFFF));

			// Starting at column 3, row 2 of a 4 x 3 image, only one pixel remains, so the crop is
			// clipped to 1 x 1.
			JimiRasterImage edge = Jimi.createRasterImage(new CroppedRasterImageProducer(image, 3, 2, 5, 5));
			Assert.Equal(1, edge.getWidth());
			Assert.Equal(1, edge.getHeight());
		}

		[Fact]
		public void ThumbnailsFitAndAspectAdjustMakesPixelsSquare()
		{
			byte[] data = Convert.FromBase64String(SamplePng);
			// The stream takes a signed byte array, so the decoded bytes are copied across bit for
			// bit.
			sbyte[] png = new sbyte[data.Length];
			Buffer.BlockCopy(data, 0, png, 0, data.Length);
			JimiRasterImage decoded = Jimi.createRasterImage(Jimi.getImageProducer(new java.io.ByteArrayInputStream(png), 0));
			Assert.Equal(8, decoded.getWidth());
			// Pixel (3, 2) is at index 2 * 8 + 3. Its red is 3 * 32 = 0x60 and its green is 2 * 64
			// = 0x80, which with blue 0x80 gives 0xFF608080.
			Assert.Equal(unchecked((int)0xFF608080), Grab(decoded.getImageProducer(), 8, 4, out bool ok)[2 * 8 + 3]);

			// Fitting 8 x 4 into 4 x 4 halves both sides and keeps the 2:1 shape, so the thumbnail
			// is 4 x 2.
			JimiRasterImage thumbnail = Jimi.createRasterImage(JimiUtils.getThumbnailProducer(new java.io.ByteArrayInputStream(png), 4, 4, 0));
			Assert.Equal(new[] { 4, 2 }, new[] { thumbnail.getWidth(), thumbnail.getHeight() });

			// 144 dots per inch across and 72 down: the height doubles.
			JimiRasterImage adjusted = Jimi.createRasterImage(JimiUtils.aspectAdjust(decoded));
			Assert.Equal(new[] { 8, 8 }, new[] { adjusted.getWidth(), adjusted.getHeight() });

			MemoryIntRasterImage fixedImage = Numbered(4, 2);
			// With xres 1 and yres 3 the width triples from 4 to 12. Once fixedaspect is set, the
			// width stays 4.
			fixedImage.getProperties().put("xres", new java.lang.Double(1));
			fixedImage.getProperties().put("yres", new java.lang.Double(3));
			Assert.Equal(12, Jimi.createRasterImage(JimiUtils.aspectAdjust(fixedImage)).getWidth());
			fixedImage.getProperties().put("fixedaspect", java.lang.Boolean.TRUE);
			Assert.Equal(4, Jimi.createRasterImage(JimiUtils.aspectAdjust(fixedImage)).getWidth());
			// Even a null image comes back as a 16-wide result.
			Assert.Equal(16, Jimi.createRasterImage(JimiUtils.aspectAdjust(null)).getWidth());
		}

		[Fact]
		public void BmpWithoutResolutionReadsWithItsPixels()
		{
			string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "jimi-test.bmp");
			using (System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(48, 16))
			{
				bitmap.SetPixel(40, 10, System.Drawing.Color.FromArgb(255, 10, 20, 30));
				bitmap.Save(file, System.Drawing.Imaging.ImageFormat.Bmp);
			}
			JimiRasterImage image = Jimi.createRasterImage(Jimi.getImageProducer(file, 0));
			Assert.Equal(new[] { 48, 16 }, new[] { image.getWidth(), image.getHeight() });
			// Pixel (40, 10) is at index 10 * 48 + 40, and its color 10, 20, 30 packs to
			// 0xFF0A141E.
			Assert.Equal(unchecked((int)0xFF0A141E), Grab(image.getImageProducer(), 48, 16, out bool ok)[10 * 48 + 40]);
			// A BMP with no resolution gives no xres property.
			Assert.Null(image.getProperties().get("xres"));
			java.awt.Image thumbnail = JimiUtils.getThumbnail(file, 16, 16, 0);
			// Fitting 48 x 16 into 16 x 16 scales by a third, so the height of 16 / 3 comes out as
			// 5.
			Assert.Equal(new[] { 16, 5 }, new[] { thumbnail.getWidth(null), thumbnail.getHeight(null) });
		}

		[Fact]
		public void WriterRefusesToSaveWithoutAKey()
		{
			// A name with a known extension, or a stream with a known MIME type, is refused for
			// saving. An unknown extension fails at the encoder lookup instead, so that lookup
			// runs before the saving check.
			Assert.Equal("Keyless operations does not permit saving.", Assert.Throws<JimiException>(() => new JimiWriter("out.png")).getMessage());
			Assert.Equal("Keyless operations does not permit saving.", Assert.Throws<JimiException>(() => new JimiWriter(new java.io.ByteArrayOutputStream(), "image/jpeg")).getMessage());
			Assert.Equal("Cannot find encoder for out.xyz", Assert.Throws<JimiException>(() => new JimiWriter("out.xyz")).getMessage());
		}
	}
}
