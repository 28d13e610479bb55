using java.awt.image;

namespace com.sun.jimi.core.filters
{
	/// <summary>
	/// Makes pixels of unequal horizontal and vertical resolution square by stretching the side with the
	/// lower resolution, repeating its pixels.
	/// </summary>
	public class AspectAdjustReplicateScaleFilter : ReplicateScaleFilter
	{
		private readonly double xResolution;

		private readonly double yResolution;

		public AspectAdjustReplicateScaleFilter(double xResolution, double yResolution) : base(-1, -1)
		{
			this.xResolution = xResolution;
			this.yResolution = yResolution;
		}

		public override void setDimensions(int w, int h)
		{
			destWidth = w;
			destHeight = h;
			if (xResolution > yResolution)
			{
				destHeight = (int)System.Math.Round(h * xResolution / yResolution);
			}
			else
			{
				destWidth = (int)System.Math.Round(w * yResolution / xResolution);
			}
			base.setDimensions(w, h);
		}
	}
}
