using System;
namespace valrinex.kavachart.chart
{
	/// <summary> A bar chart with horizontal bars: categories on the left, values along the bottom.</summary>
	public class HorizBarChart : BarChart
	{
		public HorizBarChart()
		{
		}

		public HorizBarChart(System.String s) : base(s)
		{
		}

		public HorizBarChart(System.String name, java.util.Locale locale) : base(name, locale)
		{
		}

		public HorizBarChart(java.util.Locale locale) : base(locale)
		{
		}

		public override void initAxes()
		{
			setXAxis(new LabelAxis());
			xAxis.setBarScaling(true);
			xAxis.setSide(Axis.LEFT);
			setYAxis(new Axis());
			yAxis.setBarScaling(true);
			yAxis.setSide(Axis.BOTTOM);
		}

		public override void initChart()
		{
			base.initChart();
			setBar(new HorizBar());
		}
	}
}
