#define TRACE
#define DEBUG
using System;
namespace valrinex.kavachart.chart
{
	/// <summary> Hierarchy: valrinex.kavachart.chart.Chart.
	/// 
	/// KavaChart developers : Use this reference >
	/// <a href="../../../../../chart/BarChart.html" >BarChart.html</a>
	/// to find settings and requirements for this class.
	/// 
	/// <h2>Synopsis</h2>
	/// 
	/// A class for representing bar charts.  This class extends the chart
	/// class and draws its data with a <code>Bar</code> data representation.
	/// </summary>
	public class BarChart:Chart
	{
		public Bar bar;
		public bool individualColors;
		
		/// <summary> Gets whether or not bars get personal colors.</summary>
		public virtual bool getIndividualColors()
		{
			return individualColors;
		}
		
		/// <summary> Sets whether or not bars get persnal colors.  True allows each bar to
		/// have its own color when bars are drawn, false draws each selection in a
		/// uniform dataset color.
		/// </summary>
		/// <param name="ind">the flag for whether individual colors are used.
		/// </param>
		public virtual void  setIndividualColors(bool ind)
		{
			individualColors = ind;
			
			// Reset legend types for this chart	
			if (!ind && legend is PieLegend)
			{
				Legend l = new Legend();
				PieLegend pl = (PieLegend) legend;
				l.verticalLayout = pl.verticalLayout;
				l.userLabelFont = pl.userLabelFont;
				l.backgroundGc = pl.backgroundGc;
				l.labelColor = pl.labelColor;
				l.iconWidth = pl.iconWidth;
				l.iconHeight = pl.iconHeight;
				l.iconGap = pl.iconGap;
				l.llX = pl.llX;
				l.llY = pl.llY;
				l.useDisplayList = pl.useDisplayList;
				
				setLegend(l);
			}
			else if (ind && !(legend is PieLegend))
			{
				PieLegend pl = new PieLegend();
				Legend l = (Legend) legend;
				pl.verticalLayout = l.verticalLayout;
				pl.userLabelFont = l.userLabelFont;
				pl.backgroundGc = l.backgroundGc;
				pl.labelColor = l.labelColor;
				pl.iconWidth = l.iconWidth;
				pl.iconHeight = l.iconHeight;
				pl.iconGap = l.iconGap;
				pl.llX = l.llX;
				pl.llY = l.llY;
				pl.useDisplayList = l.useDisplayList;
				
				setLegend(pl);
			}
		}
		
		/// <summary> Constructor. </summary>
		public BarChart()
		{
			individualColors = false;
		}
		
		/// <summary> Constructor taking the name in the fields. </summary>
		public BarChart(System.String s):base(s)
		{
			individualColors = false;
		}
		
		/// <summary> Constructor. </summary>
		public BarChart(System.String name, java.util.Locale locale):base(name, locale)
		{
			individualColors = false;
		}
		
		/// <summary> Constructor taking a locale object.</summary>
		public BarChart(java.util.Locale locale):base(locale)
		{
			individualColors = false;
		}
		
		/// <summary> The main public method that calls all the rendering methods.  
		/// Requires: Renderable components to be instantiated.
		/// Background, Legend, Axis
		/// </summary>
		public override void  drawGraph()
		{
			if (canvas == null)
				return ;
			
			drawGraph(canvas);
		}
		
		/// <summary> The main public rendering method that calls all the other methods.</summary>
		public override void  drawGraph(java.awt.Graphics g)
		{
			if (g == null)
				return ;
			
			base.drawGraph();
			background.draw(g);
			
			plotarea.draw(g);
			
			// A hidden axis is rescaled only when autoscaling; otherwise it keeps its current
			// range.
			if (xAxisVisible)
				xAxis.draw(g);
			else if (xAxis.getAutoScale())
				xAxis.scale();
			
			if (yAxisVisible)
				yAxis.draw(g);
			else if (yAxis.getAutoScale())
				yAxis.scale();
			
			if (individualColors)
				((Bar) dataRepresentation).drawInd(g);
			else
				dataRepresentation.draw(g);
			
			base.drawAxisOverlays(g);
			
			if (legendVisible)
				legend.draw(g);
		}
		
		/// <summary> Gets the Bar (a kind of DataRepresentation) of the BarChart.</summary>
		public virtual Bar getBar()
		{
			return bar;
		}
		
		/// <summary> Initializes the axes.  
		/// 
		/// The x axis is a label axis along the bottom, the y axis a value axis;
		/// both use bar scaling.</summary>
		public virtual void  initAxes()
		{
			setXAxis(new LabelAxis());
			xAxis.setBarScaling(true);
			xAxis.setSide(0);
			
			setYAxis(new Axis());
			yAxis.setBarScaling(true);
		}
		
		/// <summary> Initializes the chart. 
		/// 
		/// Sets up the globals, the plotarea, background, datasets,
		/// the axes, the data representation and the legend.</summary>
		public override void  initChart()
		{
			initGlobals();

			setPlotarea(new Plotarea());
			setBackground(new Background());
			initDatasets();
			initAxes();
			
			bar = new Bar();
			setDataRepresentation(bar);
			
			setLegend(new Legend());
			
			resize(640, 480);
		}
		
		/// <summary> Sets the <code>Bar</code> data representation for the <code>BarChart</code></summary>
		/// <seealso cref="Bar">
		/// </seealso>
		public virtual void  setBar(Bar b)
		{
			bar = b;
			setDataRepresentation(b);
		}
	}
}
