/*
 * Static checks on the number format of a data representation or an axis: whether one has been
 * created, and whether it uses a fixed number of fraction digits.
 */
using com.ms.vjsharp.cor;

namespace valrinex.kavachart.chart
{
    /// <summary>
    /// Summary description for Examiner.
    /// </summary>
	public class Examiner
	{
	    
		public static bool isNumberFormatInstantiated(DataRepresentation dr)
		{
			if (dr.numberFormat == null)
			{
				return false;
			}
			return true;
		}
		
		public static bool isNumberFormatInstantiated(Axis ax)
		{
			if (ax.numberFormat == null)
			{
				return false;
			}
			return true;
		}
		
		public static bool isNumberPrecisionValid(DataRepresentation dr)
		{
			if (dr.numberFormat == null)
			{
				return false;
			}
			// True only when minimum and maximum fraction digits are equal; 2 and 2 passes, 0 and
			// 3 fails, and a missing format always gives false.
			if (dr.numberFormat.getMaximumFractionDigits() ==
				dr.numberFormat.getMinimumFractionDigits())
			{
				return true;
			}
			return false;
		}		
		
		public static bool isNumberPrecisionValid(Axis dr)
		{
			if (dr.numberFormat == null)
			{
				return false;
			}
			if (dr.numberFormat.getMaximumFractionDigits() ==
				dr.numberFormat.getMinimumFractionDigits())
			{
				return true;
			}
			return false;
		}		
		public Examiner()
		{
		}
		[JavaFlags(32769)]
		public override string ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}

		[JavaFlags(32772)]
		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
	}
}
