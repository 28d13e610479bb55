using java.awt;
using valrinex.kavachart.chart;

namespace valrinex.kavachart.parts
{
	/// <summary>
	/// A FinanceAxis whose date labels sit inside the plot area, just above the axis line, so
	/// stacked chart windows need no room below each window for them.
	/// </summary>
	public class InsetDateAxis : FinanceAxis
	{
		/// <summary> The flag marks an x axis, which a finance axis always is.</summary>
		public InsetDateAxis(Dataset[] datasets, bool isXAxis, Plotarea plotarea) : base(datasets, plotarea)
		{
		}

		/// <summary> Draws the FinanceAxis labels raised by a tick and a line of text.</summary>
		public override void drawLabels(Graphics g)
		{
			FontMetrics fm = g.getFontMetrics(this.getLabelFont());
			int lift = fm.getMaxAscent() + fm.getMaxDescent() + 2;
			if (this.getMajTickVis())
				lift += this.getMajTickLength();
			Graphics inset = g.create();
			inset.translate(0, -lift);
			base.drawLabels(inset);
			inset.dispose();
		}
	}
}
