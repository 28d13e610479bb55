using System;

using com.sun.jimi.core;
using com.sun.jimi.core.raster;

using java.awt;

namespace JimiExample
{
	/// <summary>
	/// Reads sample.png, 64 x 32 pixels that are twice as tall as wide (144 by 72 dots per inch), makes a
	/// thumbnail that fits 16 x 16 and a square-pixel copy of it, and tries to save the thumbnail.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			string pngFile = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample.png");
			Console.WriteLine("source: sample.png, 64 x 32, 144 x 72 dots per inch");

			Image thumbnail = JimiUtils.getThumbnail(pngFile, 16, 16, 0);
			Console.WriteLine("thumbnail: " + thumbnail.getWidth(null) + " x " + thumbnail.getHeight(null));

			JimiRasterImage raster = Jimi.createRasterImage(Jimi.getImageProducer(pngFile, 0));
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
