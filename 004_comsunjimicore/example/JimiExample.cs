using System;

using com.sun.jimi.core;
using com.sun.jimi.core.raster;

using java.awt;

namespace JimiExample
{
	/// <summary>
	/// Reads sample.png (64 x 32 pixels that are twice as tall as wide, 144 by 72 dots per inch) and prints the
	/// size and resolution it read, makes a thumbnail that fits 16 x 16 and a square-pixel copy of it, and tries
	/// to save the thumbnail.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			string pngFile = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample.png");
			JimiRasterImage raster = Jimi.createRasterImage(Jimi.getImageProducer(pngFile, 0));
			object xres = raster.getProperties().get("xres"), yres = raster.getProperties().get("yres");
			string resolution = xres == null || yres == null ? "no resolution"
				: ((java.lang.Number)xres).doubleValue().ToString("0.#") + " x " + ((java.lang.Number)yres).doubleValue().ToString("0.#") + " dots per inch";
			Console.WriteLine("source: sample.png, " + raster.getWidth() + " x " + raster.getHeight() + ", " + resolution);

			Image thumbnail = JimiUtils.getThumbnail(pngFile, 16, 16, 0);
			Console.WriteLine("thumbnail: " + thumbnail.getWidth(null) + " x " + thumbnail.getHeight(null));

			Image adjusted = Toolkit.getDefaultToolkit().createImage(JimiUtils.aspectAdjust(raster));
			Console.WriteLine("aspect-adjusted: " + adjusted.getWidth(null) + " x " + adjusted.getHeight(null));

			string savedFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "jimi-thumbnail.png");
			try
			{
				JimiWriter writer = new JimiWriter(savedFile);
				writer.setSource(thumbnail);
				writer.putImage(savedFile);
				Console.WriteLine("saved: " + savedFile);
			}
			catch (JimiException ex)
			{
				Console.WriteLine("save refused: " + ex.getMessage());
			}
			return 0;
		}
	}
}
