#define TRACE
#define DEBUG
using System;
namespace valrinex.kavachart.chart
{
	/// <summary> Hierarchy: valrinex.kavachart.chart.Chart.
	/// 
	/// KavaChart developers : Use this reference >
	/// <a href="../../../../../chart/BarAreaChart.html" >BarAreaChart.html</a>
	/// to find settings and requirements for this class.
	/// <p>
	/// This class draws a chart that combines two representations: each dataset
	/// is drawn either as bars or as an area.
	/// </summary>
	public partial class BarAreaChart:Chart
	{
		public Area area;
		public Bar bar;
		public bool individualColors;
		/// <summary>
		/// Maps each dataset index to BAR or AREA; initChart sets every entry to AREA.
		/// </summary>
		public int[] dataAllocation;
		public const int BAR = 0;
		public const int AREA = 1;
		
		/// <summary> Constructor. </summary>
		public BarAreaChart()
		{
			individualColors = false;
		}
		
		/// <summary> Constructor taking the name in the fields. </summary>
		public BarAreaChart(System.String s):base(s)
		{
			individualColors = false;
		}
		
		/// <summary> Constructor. </summary>
		public BarAreaChart(System.String name, java.util.Locale locale):base(name, locale)
		{
			individualColors = false;
		}
		
		/// <summary> Constructor taking a locale object.</summary>
		public BarAreaChart(java.util.Locale locale):base(locale)
		{
			individualColors = false;
		}
		
		/// <summary> Sets whether or not to stack bars.  Assumes a change from a non-stacked
		/// to a stacked chart.
		/// </summary>
		public virtual void  setStackedBar(bool trueFalse)
		{
			if (trueFalse)
				bar = new StackColumn(datasets, xAxis, yAxis, plotarea);
			else
				bar = new Bar(datasets, xAxis, yAxis, plotarea);
		}
		
		/// <summary> Distributes the chart data array into arrays for the individual data
		/// representations.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual void  distributeDatasets()
		{
			BarAreaChart thisLocal = this;
			int i, j;
			double maxA, maxB;
			Axis a = (Axis) yAxis;
			
			j = 0;
			// Both sub-arrays are cleared first, so datasets moved to the other representation do
			// not linger.
			for (i = 0; i < barData.Length; i++)
			{
				barData[i] = null;
				areaData[i] = null;
			}
			
			// The loop bound of 20 assumes dataAllocation and datasets hold at least 20 entries.
			for (i = 0; i < 20; i++)
			{
				if (dataAllocation[i] == BAR)
					barData[j++] = datasets[i];
			}
			bar.datasets = barData;
			
			j = 0;
			for (i = 0; i < 20; i++)
			{
				if (dataAllocation[i] == AREA)
					areaData[j++] = datasets[i];
			}
			area.datasets = areaData;
			
			// With a fixed y scale the axis keeps its own datasets.
			if (!yAxis.getAutoScale())
				return ;
			
			// Scale the y axis on the group holding the larger values
			maxA = thisLocal.getMaxValsFromData(areaData, true);
			// Stacked bars are measured by their summed heights, so the axis scales to the top of
			// each stack.
			if (bar is StackColumn)
				maxB = thisLocal.getMaxValsFromData(barData, true);
			else
				maxB = thisLocal.getMaxValsFromData(barData, false);
			
			if (maxA > maxB)
				a.datasets = areaData;
			else if (bar is StackColumn)
				a.datasets = barData;
			else
				a.datasets = thisLocal.maxDataset(barData);
		}
		
		public override void  drawGraph()
		{
			if (canvas == null)
				return ;
			drawGraph(canvas);
		}
		
		public override void  drawGraph(java.awt.Graphics g)
		{
			if (g == null)
				return ;
			
			// The base class is called first, and then the datasets are split before anything
			// scales or draws.
			base.drawGraph();
			distributeDatasets();
			background.draw(g);
			
			plotarea.draw(g);
			
			// A hidden axis is still scaled, because the data transforms depend on its start and
			// end.
			if (xAxisVisible)
				xAxis.draw(g);
			else
				xAxis.scale();
			
			if (yAxisVisible)
				yAxis.draw(g);
			else
				yAxis.scale();
			
			// Areas come before bars, so bars are drawn on top.
			area.draw(g);
			
			if (individualColors)
				bar.drawInd(g);
			else
				bar.draw(g);
			
			base.drawAxisOverlays(g);
			
			if (legendVisible)
				legend.draw(g);
		}
		
		/// <summary> Gets the Area (a kind of DataRepresentation) of the BarAreaChart.</summary>
		public virtual Area getArea()
		{
			return area;
		}
		
		/// <summary> Gets the Bar (a kind of DataRepresentation) of the BarAreaChart.</summary>
		public virtual Bar getBar()
		{
			return bar;
		}
		
		/// <summary> Gets whether or not bars get persnal colors.  True allows each bar to
		/// have its own color when bars are drawn, false draws each selection in a
		/// uniform dataset color.
		/// </summary>
		public virtual bool getIndividualColors()
		{
			return individualColors;
		}
		
		/// <summary> Initializes the axes. 
		/// 
		/// The x axis is a label axis along the bottom, the y axis a stack axis;
		/// both use bar scaling.</summary>
		public virtual void  initAxes()
		{
			setXAxis(new LabelAxis());
			xAxis.setBarScaling(true);
			// Side 0 places the x axis along the bottom.
			xAxis.setSide(0);
			
			setYAxis(new StackAxis());
			yAxis.setBarScaling(true);
		}
		
		/// <summary> Initializes the chart. 
		/// 
		/// Sets up the globals, the plotarea, background, datasets, how each dataset is rendered in the chart,
		/// the axes, the data representations and the legend.</summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public override void  initChart()
		{
			initGlobals();
			setPlotarea(new Plotarea());
			setBackground(new Background());
			initDatasets();
			initAxes();
			dataAllocation = new int[Chart.MAX_DATASETS];
			for (int i = 0; i < Chart.MAX_DATASETS; i++)
				dataAllocation[i] = AREA;
			bar = new Bar();
			setDataRepresentation(bar);
			
			area = new Area();
			setDataRepresentation(area);
			
			setLegend(new Legend());
			resize(640, 480);
		}
		
		/// <summary> Initializes the datasets to prepare for input by the user.  In chart
		/// engines that distribute datasets before rendering, you should
		/// make sure all these sub-arrays (done by distributeDatasets()) are created. </summary>
		public override void  initDatasets()
		{
			BarAreaChart thisLocal = this;
			datasets = new Dataset[Chart.MAX_DATASETS];
			thisLocal.barData = new Dataset[Chart.MAX_DATASETS];
			thisLocal.areaData = new Dataset[Chart.MAX_DATASETS];
		}
		
		/// <summary> Returns the dataset with the maximum value element.
		/// </summary>
		/// <returns>
		/// </returns>
		private Dataset[] maxDataset(Dataset[] d)
		{
			BarAreaChart thisLocal = this;
			int i = 0, maxIdx = 0;
			Dataset[] d1;
			double max, curMax;
			
			d1 = new Dataset[40];
			// A very low starting value, so any real maximum replaces it.
			max = -9e+35;
			// Reads until a null slot, so d needs a trailing null; an all-null array returns d[0],
			// which is null.
			while (d[i] != null)
			{
				d1[0] = d[i];
				curMax = thisLocal.getMaxValsFromData(d1, false);
				if (curMax > max)
				{
					max = curMax;
					maxIdx = i;
				}
				i++;
			}
			d1[0] = d[maxIdx];
			// A one-dataset array, so the y axis scales on that dataset alone.
			return d1;
		}
		
		/// <summary> Sets the Area (a kind of DataRepresentation) of the BarAreaChart.
		/// </summary>
		/// <param name="a">the data representation to render for the Area dataset
		/// </param>
		/// <seealso cref="DataRepresentation">
		/// </seealso>
		public virtual void  setArea(Area a)
		{
			area = a;
			setDataRepresentation(a);
		}
		
		/// <summary> Sets the Bar (a kind of DataRepresentation) of the BarAreaChart.
		/// </summary>
		/// <param name="b">the data representation to render for the Bar dataset
		/// </param>
		/// <seealso cref="DataRepresentation">
		/// </seealso>
		public virtual void  setBar(Bar b)
		{
			bar = b;
			setDataRepresentation(b);
		}
		
		/// <summary> Sets the dataset to a data representation</summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public virtual void  setChartType(int dataset, int type)
		{
			// Only BAR (0) and AREA (1) are accepted; anything else is reported and ignored.
			if (type < 0 || type > AREA)
			{
				System.Console.Out.WriteLine("bad Chart Type");
				return ;
			}
			if (dataset < 0 || dataset >= Chart.MAX_DATASETS)
			{
				System.Console.Out.WriteLine("bad dataset number");
				return ;
			}
			
			dataAllocation[dataset] = type;
		}
		
		/// <summary> Returns the dataset to a data representation</summary>
		/// <param name="dataset">the dataset number to test
		/// </param>
		/// <returns>the dataset type (0 for bar, 1 for area)
		/// </returns>
		public virtual int getChartType(int dataset)
		{
			// Indices past the end return -1. Negative indices are not checked here.
			if (dataset > dataAllocation.Length - 1)
				return - 1;
			return dataAllocation[dataset];
		}
		
		/// <summary> Sets whether or not bars get persnal colors.  True allows each bar to
		/// have its own color when bars are drawn, false draws each selection in a
		/// uniform dataset color.
		/// </summary>
		/// <param name="trueFalse">the flag for whether individual colors are used.
		/// </param>
		public virtual void  setIndividualColors(bool trueFalse)
		{
			individualColors = trueFalse;
		}
	}
}
