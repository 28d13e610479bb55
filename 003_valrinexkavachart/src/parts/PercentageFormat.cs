/*
 * Formats numbers that are already in percent units. The double overload of format divides the
 * value by 100 and passes it to a percent NumberFormat, which multiplies by 100 again and adds the
 * percent sign.
 */
using System;
using System.ComponentModel;
namespace valrinex.kavachart.parts
{
    public class PercentageFormat : java.text.DecimalFormat
	{
		public java.text.NumberFormat internalFormatter;
		public PercentageFormat()
		{
            InitializeFields();
		}
		public PercentageFormat(System.String pattern):base(pattern)
		{
			InitializeFields();
		}
		public PercentageFormat(System.String pattern, java.text.DecimalFormatSymbols symbols):base(pattern, symbols)
		{
			InitializeFields();
		}
		public override java.lang.StringBuffer format(double inVal, java.lang.StringBuffer sb, java.text.FieldPosition fp)
		{
			// Example: 25 becomes 0.25, which the percent formatter prints as "25%".
			return internalFormatter.format(inVal / 100.0, sb, fp);
		}

        [EditorBrowsable(EditorBrowsableState.Never)]
        private void InitializeFields()
        {
            internalFormatter = java.text.NumberFormat.getPercentInstance();
        }
}
}
