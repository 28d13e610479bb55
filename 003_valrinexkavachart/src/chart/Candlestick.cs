using System;
namespace valrinex.kavachart.chart
{
	/// <summary> Candlesticks: the hi-lo line as the wick and, for CandlestickDatum points, a body
	/// from open to close, outlined when the close is higher and filled when it is lower.</summary>
	public class Candlestick : HiLoClose
	{
		public Candlestick(Dataset[] d, AxisInterface xAx, AxisInterface yAx, Plotarea subplot) : base(d, xAx, yAx, subplot)
		{
		}

		public override void doExtra(java.awt.Graphics g, int whichSet, Datum d, double x)
		{
			if (!(d is CandlestickDatum))
				return;
			CandlestickDatum c = (CandlestickDatum) d;
			java.awt.Point open = dataXfm.point(x, c.open);
			java.awt.Point close = dataXfm.point(x, c.y3);
			java.awt.Point ll = new java.awt.Point(open.x - tickWidth, System.Math.Min(open.y, close.y));
			java.awt.Point ur = new java.awt.Point(open.x + tickWidth, System.Math.Max(open.y, close.y));
			Gc gc = datasets[whichSet].gc;
			if (c.y3 < c.open)
				gc.fillRect(g, ll, ur);
			else
			{
				gc.drawLine(g, ll.x, ll.y, ur.x, ll.y);
				gc.drawLine(g, ur.x, ll.y, ur.x, ur.y);
				gc.drawLine(g, ur.x, ur.y, ll.x, ur.y);
				gc.drawLine(g, ll.x, ur.y, ll.x, ll.y);
			}
		}
	}
}
