using System;
namespace valrinex.kavachart.chart
{
	/// <summary> A line chart over categories: a label axis along the bottom, one slot per point.</summary>
	public class LabelLineChart : LineChart
	{
		public LabelLineChart()
		{
		}

		public LabelLineChart(System.String s) : base(s)
		{
		}

		public LabelLineChart(System.String name, java.util.Locale locale) : base(name, locale)
		{
		}

		public LabelLineChart(java.util.Locale locale) : base(locale)
		{
		}

		public override void initAxes()
		{
			setXAxis(new LabelAxis());
			xAxis.setSide(Axis.BOTTOM);
			setYAxis(new Axis());
		}
	}
}
