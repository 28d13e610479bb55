using System;
using java.awt;
using java.util;
namespace valrinex.kavachart.chart
{
	/// <summary> A bar chart of horizontal bars from each point's low (y2) to its high (y): categories
	/// on the left, a hi-lo value axis along the bottom.</summary>
	public class HorizHiLoBarChart : BarChart
	{
		public HorizHiLoBarChart()
		{
		}

		public HorizHiLoBarChart(System.String s) : base(s)
		{
		}

		public HorizHiLoBarChart(System.String name, java.util.Locale locale) : base(name, locale)
		{
		}

		public HorizHiLoBarChart(java.util.Locale locale) : base(locale)
		{
		}

		public override void initAxes()
		{
			setXAxis(new LabelAxis());
			xAxis.setSide(Axis.LEFT);
			xAxis.setBarScaling(true);
			setYAxis(new HiLoAxis());
			yAxis.setSide(Axis.BOTTOM);
		}

		public override void initChart()
		{
			base.initChart();
			setBar(new HorizBar());
		}

		/// <summary> Adds a dataset of highs y and lows y2.</summary>
		public override void addDataset(System.String s, double[] y, double[] y2)
		{
			addDataset(s, null, y, y2, null, null);
		}

		public override void addDataset(System.String s, double[] y, double[] y2, System.String[] dataLabels)
		{
			addDataset(s, null, y, y2, null, dataLabels);
		}
	}
}
