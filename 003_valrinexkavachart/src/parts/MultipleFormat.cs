/*
 * A number format that multiplies each double by multiple before DecimalFormat formats it, so a
 * multiple of 100 turns 0.25 into 25. initFields sets multiple to 1, and the constructor then
 * overwrites that with its argument.
 */
namespace valrinex.kavachart.parts
{
	
	using com.ms.vjsharp.cor;
	using com.ms.vjsharp.util;
	using java.awt;
	using java.io;
	using java.lang;
	using java.text;
	using java.util;
	using valrinex.kavachart.chart;
	
	public class MultipleFormat : DecimalFormat
	{
		[JavaFlags(0)]
		public double multiple;
        public MultipleFormat(double multiple)
        {
            this.initFields();

            this.multiple = multiple;
        }

        
        public override StringBuffer format(double inVal, StringBuffer sb, FieldPosition fp)
        {
            sb = base.format(multiple * inVal, sb, fp);
            return sb;
        }

        [JavaFlags(32770)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        private void initFields()
        {
            this.multiple = 1d;
        }
	}
}
