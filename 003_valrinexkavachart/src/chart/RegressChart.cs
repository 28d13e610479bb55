/*
 * A line chart whose data representation is Regress, so each dataset shows as its fitted straight
 * line plus markers. initChart repeats the usual setup but installs Regress.
 */
namespace valrinex.kavachart.chart
{
	using System;
	using com.ms.vjsharp.cor;
	using com.ms.vjsharp.lang;
	using java.awt;
	using java.awt.image;
	using java.util;
	
	public class RegressChart : valrinex.kavachart.chart.LineChart
	{
		public RegressChart()
		{
		}
		public RegressChart(System.String s) : base(s)
		{
		}
		[JavaFlags(4)]
		override public void  setDefaultLineWidths()
		{
			base.setDefaultLineWidths();
			// Stops at the first null dataset. Each dataset gets marker style 0 and a fill one
			// shade brighter than its line color.
			for (int i = 0; datasets[i] != null; i++)
			{
				datasets[i].getGc().setMarkerStyle(0);
				datasets[i].getGc().setFillColor(datasets[i].getGc().getLineColor().brighter());
			}
		}
		[JavaFlags(4)]
		override public void  initChart()
		{
			initGlobals();
			setPlotarea(new Plotarea());
			setBackground(new Background());
			initDatasets();
			initAxes();
			valrinex.kavachart.chart.Line line = new valrinex.kavachart.chart.Regress();
			setDataRepresentation(line);
			setLegend(new valrinex.kavachart.chart.LineLegend());
			resize(640, 480);
		}
		public RegressChart(System.String name, java.util.Locale locale) : base(name, locale)
		{
		}
		public RegressChart(java.util.Locale locale) : base(locale)
		{
		}
	}
}
