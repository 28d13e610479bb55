using java.awt.image;

namespace com.sun.jimi.core.filters
{
	/// <summary>
	/// Scales an image to fit inside the given width and height, keeping its aspect ratio, by repeating or
	/// dropping pixels.
	/// </summary>
	public class AspectReplicateScaleFilter : ReplicateScaleFilter
	{
		public AspectReplicateScaleFilter(int width, int height) : base(width, height)
		{}

		public override void setDimensions(int w, int h)
		{
			// The side that must shrink the more sets the scale; the other follows it.
			if ((long)destWidth * h <= (long)destHeight * w)
			{
				destHeight = System.Math.Max(1, (int)((long)h * destWidth / w));
			}
			else
			{
				destWidth = System.Math.Max(1, (int)((long)w * destHeight / h));
			}
			base.setDimensions(w, h);
		}
	}
}
