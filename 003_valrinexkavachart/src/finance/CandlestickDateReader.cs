using System;

using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using valrinex.kavachart.chart;
using valrinex.kavachart.utility;

namespace valrinex.kavachart.finance
{
	/// <summary>
	/// Reads a comma-separated price stream: each line is a date followed by the fields of each
	/// dataset in turn. A dataset whose datasetNType is "candle" or "ohlc" takes four fields
	/// (open, high, low, close) and becomes a dataset of CandlestickDatum built by the applet or
	/// bean; any other dataset takes one field.
	/// </summary>
	public class CandlestickDateReader : valrinex.kavachart.applet.DateStreamReader
	{
		public CandlestickDateReader(ChartInterface c, GetParam g) : base(c, g)
		{
		}

		[JavaFlags(4)]
		public override void convertDataBlockToChartData(bool firstTime)
		{
			int rows = this.dataBlockStrings.size();
			double[] x = new double[rows];
			for (int row = 0; row < rows; row++)
				x[row] = this.getTimeElement(row);
			// One dataset per pass until the first line has no fields left.
			for (int m = 0; ((java.util.StringTokenizer) this.dataBlockStrings.elementAt(0)).hasMoreTokens(); m++)
			{
				String type = this.getParameter("dataset" + m + "Type");
				if (type != null && (StringImpl.equalsIgnoreCase(type, "candle") || StringImpl.equalsIgnoreCase(type, "ohlc")))
				{
					double[] open = new double[rows];
					double[] high = new double[rows];
					double[] low = new double[rows];
					double[] close = new double[rows];
					for (int row = 0; row < rows; row++)
					{
						open[row] = this.getDoubleElement(row);
						high[row] = this.getDoubleElement(row);
						low[row] = this.getDoubleElement(row);
						close[row] = this.getDoubleElement(row);
					}
					Dataset ds = this.buildCandleDataset(m, x, high, low, open, close);
					String name = this.getParameter("dataset" + m + "Name");
					ds.setName(name != null ? name : "dataset" + m);
					((Chart) this.chart).addDataset(ds);
					this.getDatasetPropertiesFromParameters(m, ds);
				}
				else
				{
					double[] y = new double[rows];
					for (int row = 0; row < rows; row++)
						y[row] = this.getDoubleElement(row);
					this.getDatasetParameters(m, x, y, null, null);
				}
			}
		}

		/// <summary> The candle dataset as the bean (buildCandleData) or the applet
		/// (buildCandleDataset, then getDataset) makes it.</summary>
		[JavaFlags(4)]
		public virtual Dataset buildCandleDataset(int which, double[] x, double[] high, double[] low, double[] open, double[] close)
		{
			if (this.getter is ChartImageBean)
				return ((ChartImageBean) this.getter).buildCandleData(x, high, low, open, close);
			valrinex.kavachart.applet.ChartAppShell app = (valrinex.kavachart.applet.ChartAppShell) this.getter;
			app.buildCandleDataset(x, high, low, open, close);
			return app.getDataset(this.chart, which);
		}
	}
}
