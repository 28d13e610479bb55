using System;
using java.awt;
using java.util;
namespace valrinex.kavachart.chart
{
	/// <summary> What charts and data representations ask of an axis.</summary>
	public interface AxisInterface
	{
		void draw(java.awt.Graphics g);
		void scale();
		double getAxisStart();
		double getAxisEnd();
		void setAxisStart(double num);
		void setAxisEnd(double num);
		bool getAutoScale();
		bool getLogScaling();
		void setLogScaling(bool yesNo);
		void setBarScaling(bool yesNo);
		int getSide();
		void setSide(int s);
		void setDatasets(Dataset[] d);
		void setPlotarea(Plotarea p);
		void setIsXAxis(bool yesNo);
		void setLabelFormat(java.text.Format f);
	}
}
