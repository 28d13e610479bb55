using System;
using java.awt;
using java.util;
namespace valrinex.kavachart.chart
{
	/// <summary> A chart of lines: a value x axis along the bottom, a value y axis, a Line data
	/// representation and a line legend.</summary>
	public class LineChart : Chart
	{
		public Line line;

		public LineChart()
		{
		}

		public LineChart(System.String s) : base(s)
		{
		}

		public LineChart(System.String name, java.util.Locale locale) : base(name, locale)
		{
		}

		public LineChart(java.util.Locale locale) : base(locale)
		{
		}

		public virtual Line getLine()
		{
			return (Line) dataRepresentation;
		}

		/// <summary> Hidden lines leave the markers alone, as in a scatter plot.</summary>
		public virtual void setLineVisible(bool b)
		{
			getLine().setScatterPlot(!b);
		}

		public virtual void initAxes()
		{
			setXAxis(new Axis());
			xAxis.setSide(Axis.BOTTOM);
			setYAxis(new Axis());
		}

		public override void initChart()
		{
			initGlobals();
			setPlotarea(new Plotarea());
			setBackground(new Background());
			initDatasets();
			initAxes();
			line = new Line();
			setDataRepresentation(line);
			setLegend(new LineLegend());
			resize(640, 480);
		}

		/// <summary> Lines are drawn one pixel wide.</summary>
		public virtual void setDefaultLineWidths()
		{
			for (int i = 0; datasets[i] != null; i++)
				datasets[i].getGc().setLineWidth(1);
		}

		public override void addDataset(System.String s, double[] x, double[] y, double[] y2, double[] y3, System.String[] labels)
		{
			base.addDataset(s, x, y, y2, y3, labels);
			setDefaultLineWidths();
		}

		public override void drawGraph()
		{
			if (canvas == null)
				return;
			drawGraph(canvas);
		}

		public override void drawGraph(java.awt.Graphics g)
		{
			if (g == null)
				return;
			base.drawGraph(g);
			background.draw(g);
			plotarea.draw(g);
			if (xAxisVisible)
				xAxis.draw(g);
			else if (xAxis.getAutoScale())
				xAxis.scale();
			if (yAxisVisible)
				yAxis.draw(g);
			else if (yAxis.getAutoScale())
				yAxis.scale();
			dataRepresentation.draw(g);
			drawAxisOverlays(g);
			if (legendVisible)
				legend.draw(g);
		}
	}
}
