/*
 * Declares what a chart exposes to its users: its datasets and shared Globals, its two axes, plot
 * area, background, legend and data representation, several ways to add a series from arrays, and
 * drawing, resizing and painting into a Graphics.
 */
using System;
using java.awt;
using java.util;
namespace valrinex.kavachart.chart
{
	/// <summary> What every chart offers its users: data, parts and drawing.</summary>
	public interface ChartInterface
	{
		Dataset[] getDatasets();
		Globals getGlobals();
		AxisInterface getXAxis();
		AxisInterface getYAxis();
		Plotarea getPlotarea();
		Background getBackground();
		LegendInterface getLegend();
		DataRepresentation getDataRepresentation();
		void addDataset(System.String name, double[] y);
		void addDataset(System.String name, double[] x, double[] y);
		void addDataset(System.String name, double[] y, System.String[] labels);
		void addDataset(System.String name, double[] x, double[] y, System.String[] labels);
		void addDataset(System.String name, double[] x, double[] y, double[] y2);
		void addDataset(System.String name, double[] x, double[] y, double[] y2, System.String[] labels);
		/// <summary>
		/// In Datum, y2 and y3 hold a point's second and third values, such as low and close, and
		/// are negative infinity when absent.
		/// </summary>
		void addDataset(System.String name, double[] x, double[] y, double[] y2, double[] y3);
		void drawGraph();
		void drawGraph(java.awt.Graphics g);
		void resize(int width, int height);
		int getWidth();
		int getHeight();
		void setStringRotator(IRotateString r);
		void paint(java.awt.Graphics g);
	}
}
