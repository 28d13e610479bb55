/*
 * Holds numeric range state as plain fields. The limits start unbounded at negative and positive
 * infinity, isInclusive starts false and step starts at 1.
 */
namespace Spreadsheet.calc
   {
	[com.ms.vjsharp.cor.JavaFlags(32)]
	internal class NumericBounds
      {
		[com.ms.vjsharp.cor.JavaFlags(0)]
		internal double minimum;

		[com.ms.vjsharp.cor.JavaFlags(0)]
		internal double maximum;

		[com.ms.vjsharp.cor.JavaFlags(0)]
		internal double lowerLimit;

		[com.ms.vjsharp.cor.JavaFlags(0)]
		internal double upperLimit;

		[com.ms.vjsharp.cor.JavaFlags(0)]
		internal bool isInclusive;

		[com.ms.vjsharp.cor.JavaFlags(0)]
		internal double step;

		/// <summary>
		/// How many values were taken in.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(0)]
		internal int count;

		[com.ms.vjsharp.cor.JavaFlags(0)]
		internal NumericBounds()
         {
			lowerLimit=double.NegativeInfinity;
			upperLimit=double.PositiveInfinity;
			isInclusive=false;
			step=1;
		}
	}
}
