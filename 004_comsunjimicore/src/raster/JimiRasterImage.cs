using java.awt.image;
using java.util;

namespace com.sun.jimi.core.raster
{
	/// <summary>
	/// An image held as a rectangle of pixels in a colour model, with the properties its decoder found
	/// (such as the "xres" and "yres" resolutions).
	/// </summary>
	public interface JimiRasterImage : JimiImage
	{
		int getWidth();

		int getHeight();

		ColorModel getColorModel();

		Hashtable getProperties();

		/// <summary>
		/// Returns once the size and properties are known.
		/// </summary>
		void waitInfoAvailable();
	}
}
