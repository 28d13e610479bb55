using com.ms.vjsharp.cor;
using java.util;

namespace valrinex.kavachart.chart
{
	/// <summary>
	/// Line chart whose x axis holds dates. Everything except the axes comes from LineChart.
	/// </summary>
	public class DateLineChart : LineChart
	{
		public DateLineChart()
		{
		}
		
		/**
		 * Creates a line chart with the specified title .
		 * @param s the title of the line chart.
		 */
		public DateLineChart(string s) : base(s) 
		{
		}
		
		/// <summary>
		/// Puts a DateAxis along the bottom and a plain value Axis beside it, neither with bar
		/// scaling.
		/// </summary>
		[JavaFlags(4)]
		public override void initAxes()
		{
	        setXAxis(new DateAxis());
			xAxis.setSide(Axis.BOTTOM);
	        setYAxis(new Axis());
		}
		
		/**
	 	 * Creates a line chart with the specified title and locale.
	 	 * @param s the title of the line chart
	 	 * @param locale the chart's locale
	 	 */
	 	
		public DateLineChart(string name, Locale locale) : base(name, locale) 
		{
		}
		
		/**
	 	 * Creates a line chart with the specified  locale.
	 	 * @param locale the chart's locale
	 	 */
	 	
		public DateLineChart(Locale locale) : base(locale) 
		{
		}
	}
}
