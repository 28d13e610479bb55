using System;
namespace valrinex.kavachart.chart
{
	/// <summary> High-low-open-close bars: the hi-lo line and close tick, and the open as a tick to
	/// the left for CandlestickDatum points.</summary>
	public class HLOC : HiLoClose
	{
		public HLOC(Dataset[] d, AxisInterface xAx, AxisInterface yAx, Plotarea subplot) : base(d, xAx, yAx, subplot)
		{
		}

		public override void doExtra(java.awt.Graphics g, int whichSet, Datum d, double x)
		{
			if (!(d is CandlestickDatum))
				return;
			java.awt.Point open = dataXfm.point(x, ((CandlestickDatum) d).open);
			datasets[whichSet].gc.drawLine(g, open.x - tickWidth, open.y, open.x, open.y);
		}
	}
}
