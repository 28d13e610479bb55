/*
 * Draws one financial chart that mixes high-low-close (HLOC), stick and line representations, with
 * each dataset slot assigned to one of the three through dataAllocation. On every draw,
 * distributeDatasets copies the shared datasets into per-kind arrays, which the representations
 * and axes were built over in initChart. distributeAxisAttributes then copies the main y axis's
 * look onto the two extra y axes. In the default split mode the plot area is cut into stacked
 * panes, HLOC on top, then line, then stick, each with its own y axis. Otherwise all three draw
 * over one plot area and one y axis.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using com.ms.vjsharp.cor;

namespace valrinex.kavachart.chart {
    
    public class FinComboChart : Chart {
        
        [JavaFlags(0)]
        public HiLoClose hiLoClose;
        
        [JavaFlags(0)]
        public Stick stick;
        
        [JavaFlags(0)]
        public Line line;
        
        /// <summary>
        /// Indexed by dataset slot (0 to 19 in the loops here), each entry holds LINE, STICK or
        /// HLOC; initChart fills every entry with LINE.
        /// </summary>
        public int[] dataAllocation;
        
        /// <summary>
        /// Y axis for the stick pane in split mode, built over stickData with bar scaling; only its
        /// appearance is copied from yAxis on each draw.
        /// </summary>
        public AxisInterface stickYAxis;
        
        /// <summary>
        /// Y axis for the line pane in split mode, created as a SplitAxis over lineData;
        /// setSplitWindow and drawGraph cast it to SplitAxis, so any other axis type here makes
        /// those casts throw.
        /// </summary>
        public AxisInterface lineYAxis;
        
        /// <summary>
        /// Stacked pane rectangles for split mode; drawGraph rewrites their bounds from the main
        /// plot area on every draw.
        /// </summary>
        [JavaFlags(0)]
        public Plotarea stickPlotarea;
        
        [JavaFlags(0)]
        public Plotarea linePlotarea;
        
        [JavaFlags(0)]
        public bool splitWindow;
        
        /// <summary>
        /// Set by distributeDatasets on each draw; in split mode each true flag adds one pane.
        /// </summary>
        [JavaFlags(0)]
        public bool hasStickData;
        
        [JavaFlags(0)]
        public bool hasLineData;
        
        [JavaFlags(0)]
        public bool hasHLOCData;
        
        public const int LINE = 0;
        
        public const int STICK = 1;
        
        public const int HLOC = 2;
        
        /// <summary>
        /// The constructors only set field defaults; the objects that drawGraph and resize use are
        /// created by initChart.
        /// </summary>
        public FinComboChart() {
            this.initFieldDefaults();
        }
        
        public FinComboChart(string s) : 
                base(s) {
            this.initFieldDefaults();
        }
        
        /// <summary>
        /// Copies tick, grid, label, line and side settings from the main y axis onto both pane
        /// axes, so settings made on yAxis also show in split mode. It runs on every draw, so any
        /// of these properties set directly on a pane axis is overwritten. All three axes must be
        /// Axis instances, or the casts throw.
        /// </summary>
        [JavaFlags(0)]
        public virtual void distributeAxisAttributes() {
            Axis x2Axis = ((Axis)(stickYAxis));
            Axis x0Axis = ((Axis)(yAxis));
            x2Axis.majTickVis = x0Axis.majTickVis;
            x2Axis.minTickVis = x0Axis.minTickVis;
            x2Axis.gridVis = x0Axis.gridVis;
            x2Axis.labelVis = x0Axis.labelVis;
            x2Axis.lineVis = x0Axis.lineVis;
            x2Axis.labelFormat = x0Axis.labelFormat;
            x2Axis.labelPrecision = x0Axis.labelPrecision;
            x2Axis.labelColor = x0Axis.labelColor;
            x2Axis.userLabelFont = x0Axis.userLabelFont;
            x2Axis.labelAngle = x0Axis.labelAngle;
            x2Axis.lineGc = x0Axis.lineGc;
            x2Axis.gridGc = x0Axis.gridGc;
            x2Axis.tickGc = x0Axis.tickGc;
            x2Axis.side = x0Axis.side;
            x2Axis = ((Axis)(lineYAxis));
            x2Axis.majTickVis = x0Axis.majTickVis;
            x2Axis.minTickVis = x0Axis.minTickVis;
            x2Axis.gridVis = x0Axis.gridVis;
            x2Axis.labelVis = x0Axis.labelVis;
            x2Axis.lineVis = x0Axis.lineVis;
            x2Axis.labelFormat = x0Axis.labelFormat;
            x2Axis.labelPrecision = x0Axis.labelPrecision;
            x2Axis.labelColor = x0Axis.labelColor;
            x2Axis.userLabelFont = x0Axis.userLabelFont;
            x2Axis.labelAngle = x0Axis.labelAngle;
            x2Axis.lineGc = x0Axis.lineGc;
            x2Axis.gridGc = x0Axis.gridGc;
            x2Axis.tickGc = x0Axis.tickGc;
            x2Axis.side = x0Axis.side;
        }
        
        /// <summary>
        /// Rebuilds lineData, stickData and hlocData from datasets according to dataAllocation,
        /// keeping slot order and packing each kind from index 0. For example, allocation {LINE,
        /// STICK, LINE, ...} with datasets A, B, C in slots 0 to 2 gives lineData {A, C, ...} and
        /// stickData {B}. The arrays are filled in place because the axes and representations hold
        /// references to them.
        /// </summary>
        [JavaFlags(0)]
        public virtual void distributeDatasets() {
            this.hasLineData = false;
            int i = 0;
            int count = 0;
            i = 0;
            for (; (i < 20); i++) {
                // hasLineData turns true only for a non-null slot; because unassigned slots
                // default to LINE, empty slots are copied in but do not create a line pane.
                if ((this.dataAllocation[i] == LINE)) {
                    this.lineData[count++] = datasets[i];
                    if ((datasets[i] != null)) {
                        this.hasLineData = true;
                    }
                }
            }
            this.hasStickData = false;
            count = 0;
            i = 0;
            for (; (i < 20); i++) {
                if ((this.dataAllocation[i] == STICK)) {
                    // Here and in the HLOC pass, the flag turns true as soon as any slot is
                    // assigned, whether or not that slot holds a dataset.
                    this.stickData[count++] = datasets[i];
                    this.hasStickData = true;
                }
            }
            this.hasHLOCData = false;
            count = 0;
            i = 0;
            for (; (i < 20); i++) {
                if ((this.dataAllocation[i] == HLOC)) {
                    this.hlocData[count++] = datasets[i];
                    this.hasHLOCData = true;
                }
            }
        }
        
        /// <summary>
        /// Draws onto the chart's own canvas and does nothing until one is set.
        /// </summary>
        public override void drawGraph() {
            if ((base.canvas == null)) {
                return;
            }
            this.drawGraph(base.canvas);
        }
        
        public override void drawGraph(java.awt.Graphics g) {
            if ((g == null)) {
                return;
            }
            // Runs the base no-argument drawGraph, then redistributes datasets and axis attributes
            // so the panes and flags match the current allocation.
            base.drawGraph();
            this.distributeDatasets();
            this.distributeAxisAttributes();
            background.draw(g);
            // Single-window mode scales one y axis over every dataset, and all three
            // representations share the main plot area.
            if ((this.splitWindow != true)) {
                this.yAxis.setDatasets(this.datasets);
                base.plotarea.draw(g);
                if ((this.xAxisVisible == true)) {
                    xAxis.draw(g);
                }
                else {
                    // A hidden axis is still scaled so the representations get its range.
                    xAxis.scale();
                }
                if ((this.yAxisVisible == true)) {
                    yAxis.draw(g);
                }
                else {
                    yAxis.scale();
                }
                if (((this.xAxisVisible == true) 
                            && (((Axis)(base.xAxis)).lineVis == true))) {
                    ((Axis)(base.xAxis)).drawLine(g);
                }
                this.hiLoClose.draw(g);
                // Stick and line are pointed back at the main plot area and y axis because split
                // mode reassigns them to their pane objects.
                this.stick.plotarea = base.plotarea;
                this.stick.yAxis = this.yAxis;
                this.stick.draw(g);
                this.line.plotarea = base.plotarea;
                this.line.yAxis = this.yAxis;
                this.line.draw(g);
            }
            else {
                // Despite its name, tempURY saves the lower bound, which the pane code below moves
                // down and then restores at the end.
                double tempURY = base.plotarea.llY;
                double each;
                double k = 0;
                if ((this.hasStickData == true)) {
                    k = (k + 1);
                }
                if ((this.hasLineData == true)) {
                    k = (k + 1);
                }
                if ((this.hasHLOCData == true)) {
                    k = (k + 1);
                }
                each = ((base.plotarea.urY - base.plotarea.llY) 
                            / k);
                if ((this.xAxisVisible == true)) {
                    xAxis.draw(g);
                }
                else {
                    xAxis.scale();
                }
                // The HLOC pane is the top slice, drawn on the main plot area with the main y axis
                // rescaled to hlocData only; without HLOC data, the lower bound is set to the top
                // so the line pane starts there.
                if ((this.hasHLOCData == true)) {
                    base.plotarea.llY = (base.plotarea.urY - each);
                    base.plotarea.draw(g);
                    this.yAxis.setDatasets(this.hlocData);
                    if ((this.yAxisVisible == true)) {
                        yAxis.draw(g);
                    }
                    else {
                        yAxis.scale();
                    }
                    this.hiLoClose.draw(g);
                }
                else {
                    base.plotarea.llY = base.plotarea.urY;
                }
                // Each later pane takes the slice just below base.plotarea.llY; the line branch
                // moves llY down so the stick pane lands beneath it.
                if ((this.hasLineData == true)) {
                    this.linePlotarea.gc = base.plotarea.gc;
                    this.linePlotarea.urY = base.plotarea.llY;
                    this.linePlotarea.llY = (base.plotarea.llY - each);
                    this.linePlotarea.llX = base.plotarea.llX;
                    this.linePlotarea.urX = base.plotarea.urX;
                    base.plotarea.llY = this.linePlotarea.llY;
                    this.linePlotarea.draw(g);
                    // ignoreLastLabel is set when an HLOC pane exists and ignoreFirstLabel when a
                    // stick pane exists; neither is cleared here, and only setSplitWindow resets
                    // ignoreFirstLabel.
                    if ((this.yAxisVisible == true)) {
                        if ((this.hasHLOCData == true)) {
                            ((SplitAxis)(this.lineYAxis)).ignoreLastLabel = true;
                        }
                        if ((this.hasStickData == true)) {
                            ((SplitAxis)(this.lineYAxis)).ignoreFirstLabel = true;
                        }
                        lineYAxis.draw(g);
                    }
                    else {
                        lineYAxis.scale();
                    }
                    this.line.plotarea = this.linePlotarea;
                    this.line.yAxis = this.lineYAxis;
                    this.line.draw(g);
                }
                if ((this.hasStickData == true)) {
                    this.stickPlotarea.gc = base.plotarea.gc;
                    this.stickPlotarea.urY = base.plotarea.llY;
                    this.stickPlotarea.llY = (base.plotarea.llY - each);
                    this.stickPlotarea.llX = base.plotarea.llX;
                    this.stickPlotarea.urX = base.plotarea.urX;
                    this.stickPlotarea.draw(g);
                    this.stick.plotarea = this.stickPlotarea;
                    if ((this.yAxisVisible == true)) {
                        stickYAxis.draw(g);
                    }
                    else {
                        stickYAxis.scale();
                    }
                    this.stick.yAxis = stickYAxis;
                    this.stick.draw(g);
                }
                // Restoring the saved lower bound lets the next draw split the full plot area
                // again.
                base.plotarea.llY = tempURY;
            }
            if ((this.legendVisible == true)) {
                legend.draw(g);
            }
        }
        
        public virtual HiLoClose getHiLoClose() {
            return this.hiLoClose;
        }
        
        public virtual bool getSplitWindow() {
            return this.splitWindow;
        }
        
        /// <summary>
        /// Creates a date x axis at the bottom and a HiLoAxis as the main y axis, then the two pane
        /// plot areas and their y axes over stickData and lineData. It runs after initDatasets
        /// because the pane axes take those arrays. setXAxis returns early here since the
        /// representations do not exist yet.
        /// </summary>
        [JavaFlags(4)]
        public virtual void initAxes() {
            this.setXAxis(new valrinex.kavachart.chart.DateAxis());
            base.xAxis.setBarScaling(false);
            base.xAxis.setSide(Axis.BOTTOM);
            this.setYAxis(new valrinex.kavachart.chart.HiLoAxis());
            base.yAxis.setBarScaling(false);
            this.stickPlotarea = new valrinex.kavachart.chart.Plotarea(this.getGlobals());
            this.linePlotarea = new valrinex.kavachart.chart.Plotarea(this.getGlobals());
            this.stickYAxis = new valrinex.kavachart.chart.Axis(this.stickData, false, this.stickPlotarea);
            this.stickYAxis.setBarScaling(true);
            this.lineYAxis = new valrinex.kavachart.chart.SplitAxis(this.lineData, false, this.linePlotarea);
        }
        
        /// <summary>
        /// Creation order matters: datasets come before axes, axes before the representations that
        /// take them, and the pane plot areas before the closing resize, which resizes them too.
        /// The line representation becomes the chart's dataRepresentation, and the legend covers
        /// all datasets, not one kind.
        /// </summary>
        [JavaFlags(4)]
        public override void initChart() {
            this.initGlobals();
            base.plotarea = new valrinex.kavachart.chart.Plotarea(base.globals);
            base.background = new valrinex.kavachart.chart.Background(base.globals);
            this.initDatasets();
            this.initAxes();
            this.dataAllocation = new int[20];
            {
                for (int x = 0; (x < 20); x++) {
                    this.dataAllocation[x] = LINE;
                }
            }
            this.hiLoClose = new valrinex.kavachart.chart.HiLoClose(base.hlocData, base.xAxis, base.yAxis, base.plotarea);
            this.hiLoClose.unitScaling = false;
            this.stick = new valrinex.kavachart.chart.Stick(base.stickData, base.xAxis, base.yAxis, base.plotarea);
            this.stick.unitScaling = false;
            this.line = new valrinex.kavachart.chart.Line(base.lineData, base.xAxis, base.yAxis, base.plotarea);
            base.dataRepresentation = this.line;
            this.legend = new valrinex.kavachart.chart.Legend(base.datasets, base.globals);
            this.resize(640, 480);
        }
        
        /// <summary>
        /// Each array is created once here and later refilled in place by distributeDatasets.
        /// </summary>
        [JavaFlags(4)]
        public override void initDatasets() {
            this.datasets = new valrinex.kavachart.chart.Dataset[MAX_DATASETS];
            this.lineData = new valrinex.kavachart.chart.Dataset[MAX_DATASETS];
            this.hlocData = new valrinex.kavachart.chart.Dataset[MAX_DATASETS];
            this.stickData = new valrinex.kavachart.chart.Dataset[MAX_DATASETS];
        }
        
        /// <summary>
        /// Needs initAxes to have created the pane plot areas.
        /// </summary>
        public override void resize(int width, int height) {
            base.resize(width, height);
            this.stickPlotarea.resize(width, height);
            this.linePlotarea.resize(width, height);
        }
        
        /// <summary>
        /// Assigns a slot to LINE (0), STICK (1) or HLOC (2), taking effect on the next draw. An
        /// out-of-range type, or a slot at or above MAX_DATASETS, prints a message and leaves the
        /// allocation unchanged; the slot must also be non-negative.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public virtual void setChartType(int dataset, int type) {
            if (((type < LINE) 
                        || (type > HLOC))) {
                System.Console.WriteLine("bad Chart Type");
                return;
            }
            if ((dataset >= Chart.MAX_DATASETS)) {
                System.Console.WriteLine("bad dataset number");
                return;
            }
            this.dataAllocation[dataset] = type;
        }
        
        public virtual void setHiLoClose(HiLoClose b) {
            this.hiLoClose = b;
        }
        
        /// <summary>
        /// In split mode the line axis drops its first label; turning splitting off clears that
        /// flag.
        /// </summary>
        public virtual void setSplitWindow(bool split) {
            this.splitWindow = split;
            if ((split != false)) {
                ((SplitAxis)(this.lineYAxis)).ignoreFirstLabel = true;
            }
            else {
                ((SplitAxis)(this.lineYAxis)).ignoreFirstLabel = false;
            }
        }
        
        /// <summary>
        /// Hands the new x axis to all three representations; during initAxes they are still null,
        /// so the stick check skips this step.
        /// </summary>
        public override void setXAxis(AxisInterface a) {
            base.setXAxis(a);
            if ((stick == null)) {
                return;
            }
            this.stick.xAxis = ((Axis)(a));
            this.line.xAxis = ((Axis)(a));
            this.hiLoClose.xAxis = ((Axis)(a));
        }
        
        /// <summary>
        /// Sets the same label format on the main y axis and both pane y axes.
        /// </summary>
        public virtual void setYAxisLabelFormat(java.text.Format f) {
            this.stickYAxis.setLabelFormat(f);
            this.lineYAxis.setLabelFormat(f);
            base.yAxis.setLabelFormat(f);
        }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [JavaFlags(32770)]
        private void initFieldDefaults() {
            this.splitWindow = true;
            this.hasStickData = false;
            this.hasLineData = false;
            this.hasHLOCData = false;
        }
        
        public FinComboChart(string name, java.util.Locale locale) : 
                base(name, locale) {
            this.initFieldDefaults();
        }
        
        public FinComboChart(java.util.Locale locale) : 
                base(locale) {
            this.initFieldDefaults();
        }
    }
}
