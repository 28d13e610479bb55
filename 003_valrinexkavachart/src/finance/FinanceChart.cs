/*
 * An empty placeholder type whose only members are a constructor and the ObjectImpl-based clone
 * and string conversion.
 */
using com.ms.vjsharp.cor;
namespace valrinex.kavachart.finance
{
	using System;
	
	using Chart = valrinex.kavachart.chart.Chart;
	
	using Axis = valrinex.kavachart.chart.Axis;
	
	public class FinanceChart
	{  
		public FinanceChart()
		{
		}
		
		[JavaFlags(32772), JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		[JavaFlags(32769)]
		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}
