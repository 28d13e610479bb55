namespace com.sun.jimi.core.util
{
	/// <summary>
	/// Colour model of 64-bit pixels with 16 bits per channel, alpha, red, green, blue from the top; a
	/// channel's high byte is its 8-bit value.
	/// </summary>
	public class LongColorModel
	{
		public virtual int getRGB(long pixel)
		{
			return (int)(((pixel >> 32) & 0xFF000000L) | ((pixel >> 24) & 0xFF0000L) | ((pixel >> 16) & 0xFF00L) | ((pixel >> 8) & 0xFFL));
		}
	}
}
