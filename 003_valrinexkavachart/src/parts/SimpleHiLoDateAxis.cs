/*
 * A date axis that takes its minimum from each dataset's minY2 values, unless a user axis start
 * has been set.
 */
using System;
using valrinex.kavachart.chart;
namespace valrinex.kavachart.parts
{
    public class SimpleHiLoDateAxis:SimpleDateAxis, AxisInterface
	{
		public SimpleHiLoDateAxis():base()
		{
		}
		public SimpleHiLoDateAxis(Dataset[] dsets, bool xAxis, Plotarea plt):base(dsets, xAxis, plt)
		{
		}

        public override double getMinValsFromData(int nmsets)
		{
			int set;

			// 9E35 is the starting ceiling. If nmsets is zero, that value is returned unchanged.
			double min = 9E35;
			if (userAxisStart != null)
				return userAxisStart.doubleValue();
			for (set = 0; set < nmsets; set++)
				min = java.lang.Math.min(min, getDatasets()[set].minY2());
			return min;
		}
}
}
