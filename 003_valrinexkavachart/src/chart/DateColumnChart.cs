using com.ms.vjsharp.cor;
using System.ComponentModel;
using java.util;
using java.awt;

namespace valrinex.kavachart.chart
{
	/// <summary>
	/// Vertical column chart with dates along the bottom axis and values on the vertical axis.
	/// </summary>
	public class DateColumnChart : Chart
	{
		public DateColumnChart()
		{
			initFields();
		}
		
		/**
		 * Creates a bar chart with the specified title .
		 * @param s the title of the bar chart.
		 */
		public DateColumnChart(string s) : base(s)
		{
			initFields();
		}
		
		/**
		 * Draws a bar chart onto the chart's internal canvas.
		 * This method is called in paint().
		 * @see java.awt.Graphics
		 */
		public override void drawGraph()
		{
			if (canvas == null)
			{
				return;
			}

			drawGraph(canvas);
		}
		
		/**
		 * Draws a bar chart onto the specified Graphics context.
		 * This method is called in paint().
		 * @see java.awt.Graphics
		 */
		public override void drawGraph(Graphics g)
		{
			if (g == null)
			{
				return;
			}

			base.drawGraph();

			background.draw(g);
			plotarea.draw(g);
			// A hidden axis is still scaled, so the columns always have a value range to draw
			// against.
			if (xAxisVisible)
			{
				xAxis.draw(g);
			}
			else
			{
				xAxis.scale();
			}

			if (yAxisVisible)
			{
				yAxis.draw(g);
			}
			else
			{
				yAxis.scale();
			}
			// drawInd gives each column its own colour. setIndividualColors also swaps in a
			// PieLegend to match.
			if (individualColors)
			{
				bar.drawInd(g);
			}
			else
			{
				bar.draw(g);
			}
			
			base.drawAxisOverlays(g);

			if (legendVisible)
			{
				legend.draw(g);
			}
		}
		
		/**
	 	 * returns bar.
	 	 */
	 	
		public virtual Bar getBar()
		{
		  	return bar;
		}
		
		/**
	 	 * returns individualColors.
	 	 */
	 	
		public virtual bool getIndividualColors()
		{
		  	return individualColors;
		}
		
		[JavaFlags(4)]
		public virtual void initAxes()
		{
	        // The date axis is placed along the bottom. The value axis keeps its default side.
	        setXAxis(new DateAxis());
			xAxis.setBarScaling(true);
			xAxis.setSide(Axis.BOTTOM);
	        setYAxis(new Axis());
			yAxis.setBarScaling(true);
		}
		
		/**
		 * Initializes the chart.
		 * This method is called when a container calls the bar chart's
		 * init() method.
		 * @see java.awt.Frame#init
		 */
		[JavaFlags(4)]
		public override void initChart()
		{
			// The axes are created before the Bar is built and registered as the data
			// representation.
			initGlobals();
			setPlotarea(new Plotarea());
			setBackground(new Background());
			this.initDatasets();
			initAxes();
			bar = new Bar();
			bar.unitScaling = false;
			setDataRepresentation(bar);
			setLegend(new Legend());
			resize(640, 480);
		}
		
		/**
	 	 * sets bar.
	 	 */
	 	
		public virtual void setBar(Bar b)
	 	{
	 	 	// drawGraph draws through the bar field, so the field and the chart's data
	 	 	// representation must be changed together.
	 	 	bar = b;
			setDataRepresentation(b);
	 	}
		
		/**
	 	 * sets individualColors.
	 	 */
	 	
		public virtual void setIndividualColors(bool ind)
	 	{
	 	 	// Every call installs a new PieLegend, even with false; the standard Legend is not put
	 	 	// back.
	 	 	individualColors = ind;
			setLegend(new PieLegend());
		}
		
		/**
	 	 * Creates a bar chart with the specified title and locale.
	 	 * @param s the title of the bar chart
	 	 * @param locale the chart's locale
	 	 */
	 	
		public DateColumnChart(string name, Locale locale) : base(name, locale) 
		{
			initFields();
		}
		
		/**
	 	 * Creates a bar chart with the specified  locale.
	 	 * @param locale the chart's locale
	 	 */
	 	
		public DateColumnChart(Locale locale) : base(locale) 
		{
			initFields();
		}
		[JavaFlags(0)]
		public Bar bar = null;
		[JavaFlags(0)]
		public bool individualColors;
		
		[JavaFlags(32770)]
		[EditorBrowsableAttribute(EditorBrowsableState.Never)]
		private void initFields()
		{
			individualColors = false;
		}
	}
}
