/*
 * An axis whose labels shorten large magnitudes. getLabel divides the value by the largest of
 * billion, million, thousand or hundred that it reaches, then appends B, M, T or H to the base
 * label.
 */
using System;
namespace valrinex.kavachart.parts
{
    public class SymbolAxis:valrinex.kavachart.chart.Axis
	{
		public const double BILLION = 1E09;
		public const double MILLION = 1E06;
		public const double THOUSAND = 1E03;
		public const double HUNDRED = 1E02;
		public SymbolAxis():base()
		{
		}
		public SymbolAxis(valrinex.kavachart.chart.Dataset[] dsets, bool xAxis, valrinex.kavachart.chart.Plotarea plt):base(dsets, xAxis, plt)
		{
		}
        public override System.String getLabel(double inVal, int count)
		{
			// Positive and negative values are tested against mirrored thresholds, and values
			// strictly between -100 and 100 keep their unscaled label. Example: 2,500,000 gives
			// the base label of 2.5 plus "M", and -150 gives that of -1.5 plus "H".
			if (inVal >= BILLION)
				return base.getLabel(inVal / BILLION, count) + "B";
			else if (inVal >= MILLION)
				return base.getLabel(inVal / MILLION, count) + "M";
			else if (inVal >= THOUSAND)
				return base.getLabel(inVal / THOUSAND, count) + "T";
			else if (inVal >= HUNDRED)
				return base.getLabel(inVal / HUNDRED, count) + "H";
			
			else if (inVal <= - 1.0E09)
				return base.getLabel(inVal / BILLION, count) + "B";
			else if (inVal <= - 1000000.0)
				return base.getLabel(inVal / MILLION, count) + "M";
			else if (inVal <= - 1000.0)
				return base.getLabel(inVal / THOUSAND, count) + "T";
			else if (inVal <= - 100.0)
				return base.getLabel(inVal / HUNDRED, count) + "H";
			
			else
				return base.getLabel(inVal, count);
		}
}
}
