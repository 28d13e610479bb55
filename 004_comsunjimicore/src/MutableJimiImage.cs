namespace com.sun.jimi.core
{
	/// <summary>
	/// An image whose options (and, for raster images, pixels) may be changed after it was made.
	/// </summary>
	public interface MutableJimiImage : JimiImage
	{
	}
}
