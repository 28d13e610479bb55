using com.ms.vjsharp.cor;
using java.util;

namespace valrinex.kavachart.chart
{
	/// <summary>
	/// Derives from BarChart, not DateColumnChart, so drawing comes from BarChart. Only the axes
	/// and the representation change here.
	/// </summary>
	public class DateStackColumnChart : BarChart
	{
		public DateStackColumnChart()
		{
		}
		
		/**
		 * Creates a stack bar chart with the specified title.
		 * @param s the title of the stack bar chart.
		 */
		public DateStackColumnChart(string s) : base(s) 
		{
		}
		
		[JavaFlags(4)]
		public override void initAxes()
		{
	        setXAxis(new DateAxis());
			xAxis.setBarScaling(true);
			xAxis.setSide(Axis.BOTTOM);
	        // The value axis is a StackAxis, paired with the StackColumn that initChart creates.
	        setYAxis(new StackAxis());
			yAxis.setBarScaling(true);
		}
		
		/**
		 * Initializes the chart.
		 * This method is called when a container calls the stack bar chart's
		 * init() method.
		 * @see java.awt.Frame#init
		 */
		[JavaFlags(4)]
		public override void initChart()
		{
			initGlobals();
			setPlotarea(new Plotarea());
			setBackground(new Background());
			this.initDatasets();
			initAxes();
			// StackColumn goes into the inherited bar field so the BarChart drawing path uses it.
			bar = new StackColumn();
			bar.unitScaling = false;
			setDataRepresentation(bar);
			setLegend(new Legend());
			resize(640, 480);
		}

		/**
	 	 * Creates a stack bar chart ith the specified title and locale.
	 	 * @param s the title of the stack bar chart
	 	 * @param	locale the chart's locale
	 	 */
		public DateStackColumnChart(string name, Locale locale) : base(name, locale) 
		{
		}
		
		/**
	 	 * Creates a stack bar chart with the specified locale.
	 	 * @param locale the chart's locale
	 	 */
		public DateStackColumnChart(Locale locale) : base(locale) 
		{
		}
	}
}
