/*
 * A minimal applet that builds a horizontal bar chart of two datasets, each with five values, in
 * init and draws it in paint. paint uses the chart that init creates, so init must run first.
 */
namespace valrinex.kavachart.contrib
{
	using com.ms.vjsharp.cor;
	using valrinex.kavachart.applet;
	using valrinex.kavachart.chart;
	using java.awt;
	using java.awt.image;
	using java.lang;
	using java.util;
	using System.ComponentModel;

	/**
	* Example program for building a chart.
	*/
	public class simpleChart : java.applet.Applet
	{
		[JavaFlags(4)]
		public HorizBarChart chart;
		
		public override void  init()
		{
			Color legendColor = new Color(255, 255, 255);
            this.chart = new HorizBarChart("My Chart");
            double[] data1 = new double[] { 5, 8, 0.5, 1.5, 1.3 };
            chart.addDataset("Us", data1);
            double[] data2 = new double[] { 7.5, 1.9, 4.6, 7.8, 6.5 };
            chart.addDataset("Them", data2);
            chart.getLegend().setLabelColor(legendColor);
            // The chart is sized only here, to the applet's size at init; paint does not resize it
            // later.
            chart.resize(this.getSize().width, this.getSize().height);
		}
		
		public override void  paint(Graphics g)
		{
            chart.drawGraph(g);
        }

		public simpleChart()
		{
			this.InitInstanceFields();
		}

		[EditorBrowsable(EditorBrowsableState.Never)]private void InitInstanceFields()
		{
			this.chart = null;
		}
	}
}
