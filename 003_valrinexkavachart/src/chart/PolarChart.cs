/*
 * Sets up a chart that plots datasets on one polar axis. initChart builds the parts in a fixed
 * order: plot area and background, then datasets, then initAxes, which needs those datasets for
 * its single PolarAxis, then the Polar representation and a line legend, and finally resize, which
 * centers the axis. drawGraph paints background, plot area, axis, data, the optional legend and
 * annotations in that order, so later layers cover earlier ones.
 */
namespace valrinex.kavachart.chart
{
	using System;
	using com.ms.vjsharp.cor;
	using com.ms.vjsharp.lang;
	using java.awt;
	
	public class PolarChart : valrinex.kavachart.chart.Chart
	{
		[JavaFlags(0)]
		public valrinex.kavachart.chart.Polar polar;
		[JavaFlags(0)]
		public valrinex.kavachart.chart.PolarAxis axis;
		[JavaFlags(0)]
		public bool lineVisible;
		public PolarChart()
		{
			this.initFields();
		}
		public PolarChart(System.String s) : base(s)
		{
			this.initFields();
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		override public void  drawGraph()
		{
			// With no canvas there is nothing to paint on, so the call does nothing.
			if (canvas == null)
				return ;
			drawGraph(canvas);
		}
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		override public void  drawGraph(java.awt.Graphics g)
		{
			if (g == null)
				return ;
			base.drawGraph(g);
			background.draw(g);
			plotarea.draw(g);
			axis.draw(g);
			polar.draw(g);
			if (legendVisible == true)
				legend.draw(g);
			drawAnnotation(g);
		}
		virtual public bool getLineVisible()
		{
			return lineVisible;
		}
		virtual public valrinex.kavachart.chart.Polar getPolar()
		{
			return polar;
		}
		override public valrinex.kavachart.chart.AxisInterface getXAxis()
		{
			return axis;
		}
		override public valrinex.kavachart.chart.AxisInterface getYAxis()
		{
			return axis;
		}
		[JavaFlags(4)]
		virtual public void  initAxes()
		{
			// One PolarAxis serves as both getXAxis and getYAxis; yAxis is pointed at the same
			// object so base-class code uses it too.
			axis = new valrinex.kavachart.chart.PolarAxis(datasets, false, plotarea);
			yAxis = axis;
		}
		[JavaFlags(4)]
		override public void  initChart()
		{
			initGlobals();
			setPlotarea(new Plotarea());
			setBackground(new Background());
			initDatasets();
			initAxes();
			polar = new valrinex.kavachart.chart.Polar();
			setDataRepresentation(polar);
			setLegend(new valrinex.kavachart.chart.LineLegend());
			resize(640, 480);
		}
		override public void  resize(int newWidth, int newHeight)
		{
			base.resize(newWidth, newHeight);
			// The polar center follows every resize; for example, 640 by 480 puts it at (320,
			// 240).
			axis.center = new java.awt.Point(newWidth / 2, newHeight / 2);
		}
		virtual public void  setLineVisible(bool onOff)
		{
			lineVisible = onOff;
			// Visible lines mean the Polar is not a scatter plot, so the flag is passed inverted.
			polar.setScatterPlot(!onOff);
		}
		public PolarChart(System.String name, java.util.Locale locale) : base(name, locale)
		{
			this.initFields();
		}
		public PolarChart(java.util.Locale locale) : base(locale)
		{
			this.initFields();
		}
		[JavaFlags(4)]
		override public void  applyPaletteToDatasets(valrinex.kavachart.chart.Dataset[] sets)
		{
			// Stops at the first null entry, so the array needs a null after the last dataset.
			for (int i = 0; sets[i] != null; ++i)
			{
				valrinex.kavachart.chart.Dataset set = sets[i];
				set.getGc().setFillColor(globals.colorPalette.getItemColor(i));
				set.getGc().setLineColor(globals.colorPalette.getItemColor(i));
				set.setLabelColor(globals.colorPalette.getPrimaryForegroundColor());
				for (int j = set.getData().size(), k = 0; k < j; ++k)
				{
					valrinex.kavachart.chart.Gc dataGc = set.getDataElementAt(k).getGc();
					// Each point gets a palette color by its position k, so point 2 of every
					// dataset shares a color, while point outlines use the foreground color.
					dataGc.setFillColor(globals.colorPalette.getItemColor(k));
					dataGc.setLineColor(globals.colorPalette.getPrimaryForegroundColor());
				}
			}
		}
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		[JavaFlags(32770)]
		private void  initFields()
		{
			lineVisible = true;
		}
	}
}
