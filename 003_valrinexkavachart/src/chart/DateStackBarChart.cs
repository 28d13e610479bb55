using com.ms.vjsharp.cor;
using java.util;

namespace valrinex.kavachart.chart
{
	/// <summary>
	/// Drawing, the bar field and individual colours come from DateBarChart. Only the axes and the
	/// bar type change here.
	/// </summary>
	public class DateStackBarChart : DateBarChart
	{
		public DateStackBarChart()
		{
		}
		
		/**
		 * Creates a stack bar chart with the specified title.
		 * @param s the title of the stack bar chart.
		 */
		public DateStackBarChart(string s) : base(s) 
		{
		}
		
		[JavaFlags(4)]
		public override void initAxes()
		{
	        setXAxis(new DateAxis());
			xAxis.setSide(Axis.LEFT);
			xAxis.setBarScaling(true);
	        // The value axis is a StackAxis, paired with the StackBar that initChart creates.
	        setYAxis(new StackAxis());
			yAxis.setBarScaling(true);
			yAxis.setSide(Axis.BOTTOM);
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
			// StackBar is stored in the inherited bar field, so the inherited drawGraph draws it.
			bar = new StackBar();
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
		public DateStackBarChart(string name, Locale locale) : base(name, locale) 
		{
		}
		
		/**
	 	 * Creates a stack bar chart with the specified locale.
	 	 * @param locale the chart's locale
	 	 */
		public DateStackBarChart(Locale locale) : base(locale) 
		{
		}
	}
}
