using System;
namespace valrinex.kavachart.chart
{
	/// <summary> A threshold on an axis: a value and the Gc its band is drawn with.</summary>
	public class ThresholdLine : java.io.Serializable
	{
		public double value;
		public Gc gc;

		public ThresholdLine(double value, Gc gc)
		{
			this.value = value;
			this.gc = gc;
		}
	}
}
