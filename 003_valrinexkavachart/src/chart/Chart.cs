using System;
using java.awt;
using java.util;
namespace valrinex.kavachart.chart
{
	/// <summary> The base of every chart: holds the globals, plot area, background, datasets, axes,
	/// data representation and legend, adds datasets, and sizes the parts. Each chart type builds its
	/// parts in initChart and draws them in drawGraph(Graphics).</summary>
	public abstract class Chart : ChartInterface, java.io.Serializable
	{
		public const int MAX_DATASETS = 20;
		public System.String name;
		public Globals globals;
		public Plotarea plotarea;
		public Background background;
		public Dataset[] datasets;
		public int numberOfDatasets;
		/// <summary> The datasets split out per representation by combination charts.</summary>
		public Dataset[] lineData, stickData, hlocData, barData, areaData;
		public AxisInterface xAxis;
		public AxisInterface yAxis;
		public DataRepresentation dataRepresentation;
		public LegendInterface legend;
		[NonSerialized]
		public java.awt.Graphics canvas;
		public bool xAxisVisible = true;
		public bool yAxisVisible = true;
		public bool legendVisible;
		public java.util.Vector annotations = new java.util.Vector();
		public java.util.Locale userLocale;

		public Chart()
		{
			initChart();
		}

		public Chart(System.String s)
		{
			name = s;
			initChart();
		}

		public Chart(System.String s, java.util.Locale locale)
		{
			name = s;
			userLocale = locale;
			initChart();
		}

		public Chart(java.util.Locale locale)
		{
			userLocale = locale;
			initChart();
		}

		public abstract void initChart();

		public virtual void initGlobals()
		{
			globals = new Globals();
			if (userLocale != null)
				globals.locale = userLocale;
		}

		public virtual void initDatasets()
		{
			datasets = new Dataset[MAX_DATASETS];
			numberOfDatasets = 0;
		}

		/// <summary> Prepares a drawing pass: the display list starts empty.</summary>
		public virtual void drawGraph()
		{
			if (globals.useDisplayList)
				globals.displayList.clear();
		}

		public virtual void drawGraph(java.awt.Graphics g)
		{
			if (globals.useDisplayList)
				globals.displayList.clear();
		}

		/// <summary> Draws what goes over the axes once the data is drawn: the annotations.</summary>
		public virtual void drawAxisOverlays(java.awt.Graphics g)
		{
			drawAnnotation(g);
		}

		/// <summary> Draws the annotations.</summary>
		public virtual void drawAnnotation(java.awt.Graphics g)
		{
			for (int i = 0; i < annotations.size(); i++)
				((Annotation) annotations.elementAt(i)).draw(g);
		}

		/// <summary> Sets the drawing size: the globals, background, plot area and, for images, a new
		/// canvas.</summary>
		public virtual void resize(int width, int height)
		{
			globals.maxX = width;
			globals.maxY = height;
			if (background != null)
				background.resize(width, height);
			if (plotarea != null)
				plotarea.resize(width, height);
		}

		/// <summary> Colours each dataset from the palette and its labels in the foreground colour.</summary>
		public virtual void applyPaletteToDatasets(Dataset[] sets)
		{
			for (int i = 0; i < sets.Length && sets[i] != null; i++)
			{
				sets[i].getGc().setFillColor(globals.colorPalette.getItemColor(i));
				sets[i].getGc().setLineColor(globals.colorPalette.getItemColor(i));
				sets[i].setLabelColor(globals.colorPalette.getPrimaryForegroundColor());
			}
		}

		public virtual void addDataset(System.String s, double[] y)
		{
			addDataset(s, null, y, null, null, null);
		}

		public virtual void addDataset(System.String s, double[] y, System.String[] labels)
		{
			addDataset(s, null, y, null, null, labels);
		}

		public virtual void addDataset(System.String s, double[] x, double[] y)
		{
			addDataset(s, x, y, null, null, null);
		}

		public virtual void addDataset(System.String s, double[] x, double[] y, System.String[] labels)
		{
			addDataset(s, x, y, null, null, labels);
		}

		public virtual void addDataset(System.String s, double[] x, double[] y, double[] y2)
		{
			addDataset(s, x, y, y2, null, null);
		}

		public virtual void addDataset(System.String s, double[] x, double[] y, double[] y2, System.String[] labels)
		{
			addDataset(s, x, y, y2, null, labels);
		}

		public virtual void addDataset(System.String s, double[] x, double[] y, double[] y2, double[] y3)
		{
			addDataset(s, x, y, y2, y3, null);
		}

		/// <summary> Adds a dataset in the next free slot (past MAX_DATASETS it is dropped with a
		/// message); its colour follows its slot.</summary>
		public virtual void addDataset(System.String s, double[] x, double[] y, double[] y2, double[] y3, System.String[] labels)
		{
			if (numberOfDatasets < MAX_DATASETS)
			{
				datasets[numberOfDatasets] = new Dataset(s, x, y, y2, y3, labels, numberOfDatasets, globals);
				numberOfDatasets++;
			}
			else
				java.lang.System.@out.println("too many datasets, max is " + MAX_DATASETS);
		}

		/// <summary> The largest y of the sets before the first null one; stacked, the largest sum of
		/// the y values at one index.</summary>
		public virtual double getMaxValsFromData(Dataset[] d, bool stacked)
		{
			double max = -9e+35;
			if (!stacked)
			{
				for (int i = 0; i < d.Length && d[i] != null; i++)
					max = System.Math.Max(max, d[i].maxY());
				return max;
			}
			for (int j = 0; ; j++)
			{
				bool any = false;
				double sum = 0;
				for (int i = 0; i < d.Length && d[i] != null; i++)
					if (j < d[i].getData().size())
					{
						any = true;
						sum += d[i].getDataElementAt(j).y;
					}
				if (!any)
					return max;
				max = System.Math.Max(max, sum);
			}
		}

		public virtual Dataset[] getDatasets() { return datasets; }
		public virtual Globals getGlobals() { return globals; }
		public virtual bool getUseDisplayList() { return globals.useDisplayList; }
		public virtual Plotarea getPlotarea() { return plotarea; }
		public virtual Background getBackground() { return background; }
		public virtual LegendInterface getLegend() { return legend; }
		public virtual DataRepresentation getDataRepresentation() { return dataRepresentation; }
		public virtual AxisInterface getXAxis() { return xAxis; }
		public virtual AxisInterface getYAxis() { return yAxis; }
		public virtual java.awt.Graphics getGraphics() { return canvas; }
		public virtual bool isLegendVisible() { return legendVisible; }
		public virtual void setLegendVisible(bool b) { legendVisible = b; }
		public virtual System.String getName() { return name; }

		public virtual void addAnnotation(Annotation a)
		{
			annotations.addElement(a);
		}

		public virtual void setPlotarea(Plotarea p)
		{
			plotarea = p;
			p.setGlobals(globals);
		}

		public virtual void setBackground(Background b)
		{
			background = b;
			b.globals = globals;
			b.gc.globals = globals;
			b.initFonts();
		}

		public virtual void setXAxis(AxisInterface a)
		{
			xAxis = a;
			a.setDatasets(datasets);
			a.setPlotarea(plotarea);
			a.setIsXAxis(true);
		}

		public virtual void setYAxis(AxisInterface a)
		{
			yAxis = a;
			a.setDatasets(datasets);
			a.setPlotarea(plotarea);
			a.setIsXAxis(false);
		}

		public virtual void setDataRepresentation(DataRepresentation d)
		{
			dataRepresentation = d;
			d.datasets = datasets;
			d.xAxis = xAxis;
			d.yAxis = yAxis;
			d.plotarea = plotarea;
			d.globals = globals;
		}

		public virtual void setLegend(LegendInterface l)
		{
			legend = l;
			l.setDatasets(datasets);
			l.setGlobals(globals);
		}

		/// <summary> Adds a dataset made elsewhere in the next free slot (past MAX_DATASETS it is
		/// dropped with a message); one without a Gc takes its slot's.</summary>
		public virtual void addDataset(Dataset d)
		{
			if (numberOfDatasets < MAX_DATASETS)
			{
				d.setNumber = numberOfDatasets;
				if (d.gc == null)
					d.gc = new Gc(numberOfDatasets, globals);
				datasets[numberOfDatasets] = d;
				numberOfDatasets++;
			}
			else
				java.lang.System.@out.println("too many datasets, max is " + MAX_DATASETS);
		}

		/// <summary> Adds a dataset made elsewhere; the type is read by charts that draw sets of several
		/// kinds (ChartWindow), here it is not.</summary>
		public virtual void addDataset(Dataset d, int type)
		{
			addDataset(d);
		}

		/// <summary> Removes a dataset; the later ones move down a slot.</summary>
		public virtual void deleteDataset(Dataset d)
		{
			for (int i = 0; i < numberOfDatasets; i++)
			{
				if (datasets[i] == d)
				{
					for (int j = i; j < MAX_DATASETS - 1; j++)
						datasets[j] = datasets[j + 1];
					datasets[MAX_DATASETS - 1] = null;
					numberOfDatasets--;
					return;
				}
			}
		}

		/// <summary> The image the chart was last drawn into and the rotator for text at an angle, as
		/// its painter set them; kept in the globals, where each Gc finds them.</summary>
		public virtual java.awt.Image getImage() { return globals.image; }
		public virtual void setImage(java.awt.Image img) { globals.image = img; }
		public virtual IRotateString getStringRotator() { return globals.stringRotator; }
		public virtual void setStringRotator(IRotateString r) { globals.stringRotator = r; }
		public virtual int getWidth() { return globals.maxX; }
		public virtual int getHeight() { return globals.maxY; }

		/// <summary> Draws the whole chart on g.</summary>
		public virtual void paint(java.awt.Graphics g)
		{
			drawGraph(g);
		}
	}
}
