/*
 * An Axis subclass whose two constructors only pass their arguments to Axis and add no behavior of
 * their own.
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

    public class MixedBarAxis : Axis
    {

		public MixedBarAxis()
		{
		}

        public MixedBarAxis(Dataset[] dsets, bool xAxis, Plotarea plt)
            : base(dsets, xAxis, plt)
        {
        }
	}
}
