using System;
using java.awt;
using java.util;
namespace valrinex.kavachart.chart
{
	/// <summary> What a chart asks of its legend.</summary>
	public interface LegendInterface
	{
		void draw(java.awt.Graphics g);
		void setDatasets(Dataset[] d);
		void setGlobals(Globals g);
		void setLabelColor(java.awt.Color c);
		double getLlY();
		double getUrY();
		void setLlY(double d);
	}
}
