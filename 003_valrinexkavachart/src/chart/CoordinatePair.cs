using System;
namespace valrinex.kavachart.chart
{
	/// <summary> A pair of coordinates; parts/BoxJenkins names it by an alias and uses no member.</summary>
	public class CoordinatePair
	{
	}
}
