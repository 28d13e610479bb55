/*
 * A DecimalFormat that shortens large magnitudes. The double overload of format picks the largest
 * of billion, million, thousand or hundred that the value's magnitude reaches. It formats the
 * quotient with the base pattern and appends B, M, T or H.
 */
using System;
namespace valrinex.kavachart.parts
{
    public class SymbolFormat : java.text.DecimalFormat
	{
		public const double BILLION = 1E09;
		public const double MILLION = 1E06;
		public const double THOUSAND = 1E03;
		public const double HUNDRED = 1E02;
		public SymbolFormat()
		{
		}
		public SymbolFormat(System.String pattern):base(pattern)
		{
		}
		public SymbolFormat(System.String pattern, java.text.DecimalFormatSymbols symbols):base(pattern, symbols)
		{
		}
        public override java.lang.StringBuffer format(double inVal, java.lang.StringBuffer sb, java.text.FieldPosition fp)
		{
			// Thresholds are inclusive, so exactly 1000 formats as 1 followed by "T". Values
			// strictly between -100 and 100 pass through unscaled.
			if (inVal >= BILLION)
			{
				// The suffix is added only after base.format has written the digits into sb.
				// Example: with pattern "0.0", 1,234,000 becomes 1.234, which prints as "1.2M".
				sb = base.format(inVal / BILLION, sb, fp);
				sb.append("B");
			}
			else if (inVal >= MILLION)
			{
				sb = base.format(inVal / MILLION, sb, fp);
				sb.append("M");
			}
			else if (inVal >= THOUSAND)
			{
				sb = base.format(inVal / THOUSAND, sb, fp);
				sb.append("T");
			}
			else if (inVal >= HUNDRED)
			{
				sb = base.format(inVal / HUNDRED, sb, fp);
				sb.append("H");
			}
			
			else if (inVal <= - 1.0E09)
			{
				sb = base.format(inVal / BILLION, sb, fp);
				sb.append("B");
			}
			else if (inVal <= - 1000000.0)
			{
				sb = base.format(inVal / MILLION, sb, fp);
				sb.append("M");
			}
			else if (inVal <= - 1000.0)
			{
				sb = base.format(inVal / THOUSAND, sb, fp);
				sb.append("T");
			}
			else if (inVal <= - 100.0)
			{
				sb = base.format(inVal / HUNDRED, sb, fp);
				sb.append("H");
			}
			
			else
				sb = base.format(inVal, sb, fp);
			return sb;
		}
}
}
