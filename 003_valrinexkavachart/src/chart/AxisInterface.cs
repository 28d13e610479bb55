/*
 * Declares what an axis must offer: drawing on a Graphics, scaling its range, reading and setting
 * its start and end, log and bar scaling, and settings for labels, ticks, grid lines and title.
 * Chart.setXAxis and setYAxis give each axis the chart's datasets and plot area, then mark it as
 * the x or y axis.
 */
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
		/// <summary>
		/// Chart passes its whole dataset array of MAX_DATASETS slots, so the slots past the sets
		/// in use hold null.
		/// </summary>
		void setDatasets(Dataset[] d);
		void setPlotarea(Plotarea p);
		/// <summary>
		/// Chart.setXAxis passes true and setYAxis passes false, each after setDatasets and
		/// setPlotarea.
		/// </summary>
		void setIsXAxis(bool yesNo);
		void setLabelFormat(java.text.Format f);
		void setLabelFormat(int format);
		void setLabelPrecision(int p);
		void setLabelFont(java.awt.Font f);
		void setLabelColor(java.awt.Color c);
		void setLabelAngle(int a);
		void setLabelVis(bool b);
		void setLineVis(bool b);
		void setGridVis(bool b);
		void setMajTickVis(bool b);
		void setMinTickVis(bool b);
		void setMajTickLength(int n);
		void setMinTickLength(int n);
		void setNumLabels(int n);
		void setNumGrids(int n);
		void setNumMajTicks(int n);
		void setNumMinTicks(int n);
		void setAutoScale(bool b);
		void setAxisStepSize(double d);
		void setTitleString(System.String s);
		void setTitleFont(java.awt.Font f);
		void setTitleColor(java.awt.Color c);
		void setTitleRotated(bool b);
		void addLabels(System.String[] labels);
		Gc getLineGc();
		Gc getGridGc();
		Gc getTickGc();
	}
}
