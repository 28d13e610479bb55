/*
 * A DecimalFormat that scales each value by 100 and puts a dollar sign in front.
 */
using System;
using java.util;
using java.io;
using java.lang;
using java.text;
using com.ms.vjsharp.cor;
using valrinex.kavachart.chart;

using Globals = valrinex.kavachart.chart.Globals;

namespace valrinex.kavachart.parts
{
	public class AnotherDollarFormat:DecimalFormat
	{
		[JavaFlags(24)]
		public const double MULTIPLIER = 100.0;

		public AnotherDollarFormat():base()
		{
		}

		public AnotherDollarFormat(System.String pattern):base(pattern)
		{
		}

		public AnotherDollarFormat(System.String pattern, DecimalFormatSymbols symbols):base(pattern, symbols)
		{
		}

		/// <summary>
		/// Example: 0.1234 with pattern "0.00" formats 12.34 and returns "$12.34". The '$' goes at
		/// index 0 of the buffer, ahead of any text it already held.
		/// </summary>
		public  override StringBuffer format(double inVal, StringBuffer sb, FieldPosition fp)
		{
			sb = base.format(inVal * MULTIPLIER, sb, fp);
			sb.insert(0, '$');
			return sb;
		}
	}
}
