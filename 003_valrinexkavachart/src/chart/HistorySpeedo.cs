using System;
using java.awt;
using java.util;
namespace valrinex.kavachart.chart
{
	/// <summary> A speedometer that also shows a remembered value: the arc swept up to the history
	/// value in the history Gc's colour, under the needles.</summary>
	public class HistorySpeedo : Speedo
	{
		public double historyVal = System.Double.NaN;
		public Gc historyGc;

		public HistorySpeedo()
		{
		}

		public HistorySpeedo(Dataset[] d, SpeedoAxis ax, Plotarea subplot) : base(d, ax, subplot)
		{
			historyGc = new Gc(java.awt.Color.lightGray, globals);
		}

		public virtual void setHistoryVal(double d) { historyVal = d; }
		public virtual Gc getHistoryGc() { return historyGc; }

		public override void draw(java.awt.Graphics g)
		{
			if (g == null)
				return;
			if (!System.Double.IsNaN(historyVal) && datasets[0] != null)
			{
				Datum d = datasets[0].getDataElementAt(0);
				double y = d.y;
				Gc gc = datasets[0].gc;
				int style = needleStyle;
				d.y = historyVal;
				datasets[0].gc = historyGc;
				needleStyle = 3;
				doNeedle(0, g);
				needleStyle = style;
				datasets[0].gc = gc;
				d.y = y;
			}
			base.draw(g);
		}
	}
}
