/*
 * Reads per-dataset parameters for a combined candlestick chart. After the base reader fills a
 * dataset, it applies that dataset's type, window pane and legend settings to the chart.
 */
using System;

using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using valrinex.kavachart.chart;
using valrinex.kavachart.parts;
using valrinex.kavachart.utility;

namespace valrinex.kavachart.finance
{
	
	public class FinanceComboReader:CandlestickDateReader
	{
		public FinanceComboReader(ChartInterface c, GetParam g):base(c, g)
		{
		}
		
		public override void  getDatasetPropertiesFromParameters(int which, Dataset d)
		{
			base.getDatasetPropertiesFromParameters(which, d);
			// Runs after the base call, so the dataset's base properties are read before its pane
			// and type assignments.
			getWindowAndChartTypeAssignments(which);
		}
		
		
		/// <summary> reads the window assignment required by java to put the 
		/// dataset in a window pane and let you potentially redistribute datasets
		/// among panes
		/// INTERNAL METHOD
		/// </summary>
		[JavaFlags(4)]
		public virtual void  getWindowAndChartTypeAssignments(int which)
		{
			// Throws if the chart is not a CandlestickComboChart.
			CandlestickComboChart cc = (CandlestickComboChart) this.chart;
			
			String t = getParameter("dataset" + which + "Type");
			if (t != null)
			{
				// Matching ignores case. An unrecognized type leaves the chart type unchanged.
				if (StringImpl.equalsIgnoreCase(t, "line"))
					cc.setChartType(which, 0);
				else if (StringImpl.equalsIgnoreCase(t, "ohlc"))
					cc.setChartType(which, 1);
				else if (StringImpl.equalsIgnoreCase(t, "candle"))
					cc.setChartType(which, 2);
				else if (StringImpl.equalsIgnoreCase(t, "stick"))
					cc.setChartType(which, 3);
			}
			// A missing window parameter places the dataset in pane 0. Non-numeric text makes
			// parseInt throw.
			t = getParameter("dataset" + which + "Window");
			if (t != null)
				cc.assignDatasetToWindow(which, java.lang.Integer.parseInt(t));
			else
				cc.assignDatasetToWindow(which, 0);
			
			t = getParameter("dataset" + which + "VisibleInLegend");
			// Only "true" sets the flag. Any other value leaves the existing flag as it is.
			if (t != null && StringImpl.equalsIgnoreCase(t, "true"))
				cc.datasetAppearsInLegend[which] = true;
		}
	}
}
