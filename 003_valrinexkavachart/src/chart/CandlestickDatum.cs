using System;
namespace valrinex.kavachart.chart
{
	/// <summary> A price point: high in y, low in y2, close in y3, and the open.</summary>
	public class CandlestickDatum : Datum
	{
		public double open;

		public CandlestickDatum(double x, double high, double low, double open, double close, Globals g) : base(x, high, low, close, g)
		{
			this.open = open;
		}

		public virtual double getHigh() { return y; }
		public virtual double getLow() { return y2; }
		public virtual double getOpen() { return open; }
		public virtual double getClose() { return y3; }
	}
}
