using System;
using java.awt;
using java.util;
namespace valrinex.kavachart.chart
{
	/// <summary> A value axis for hi-lo data: its range covers the highs (y) and the lows (y2).</summary>
	public class HiLoAxis : Axis
	{
		public HiLoAxis()
		{
		}

		public HiLoAxis(Dataset[] dsets, bool xAxis, Plotarea plt) : base(dsets, xAxis, plt)
		{
		}

		public override double getMinValsFromData(int nmsets)
		{
			double min = base.getMinValsFromData(nmsets);
			if (userAxisStart != null || isXAxis)
				return min;
			for (int set = 0; set < nmsets; set++)
				min = System.Math.Min(min, datasets[set].minY2());
			return min;
		}

		public override double getMaxValsFromData(int nmsets)
		{
			double max = base.getMaxValsFromData(nmsets);
			if (userAxisEnd != null || isXAxis)
				return max;
			for (int set = 0; set < nmsets; set++)
				max = System.Math.Max(max, datasets[set].maxY2());
			return max;
		}
	}
}
