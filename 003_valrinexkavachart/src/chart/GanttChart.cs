/*
 * Builds a Gantt chart on the horizontal high-low bar chart by swapping in a GanttAxis for rows, a
 * date axis for time and a GanttBar renderer, all over the chart's own datasets and plot area.
 * getYAxis and getBar return these replacements, so code using those getters works with the Gantt
 * parts. drawGraph draws the background, plot area and both axes, then the bars, axis overlays and
 * legend.
 */
using System;
using com.ms.vjsharp.cor;

namespace valrinex.kavachart.chart {
    
    
    public class GanttChart : HorizHiLoBarChart {
        
        [JavaFlags(0)]
        public valrinex.kavachart.parts.SimpleHiLoDateAxis timeAxis;
        
        [JavaFlags(0)]
        public GanttBar ganttBar;
        
        public GanttChart() {
            // This constructor calls initChart before initializeLocalVars, which reads getDatasets
            // and getPlotarea and so needs them created.
            this.initChart();
            this.initializeLocalVars();
        }
        
        public GanttChart(string name) : 
                base(name) {
            this.initializeLocalVars();
        }
        
        public GanttChart(string name, java.util.Locale locale) : 
                base(name, locale) {
            this.initializeLocalVars();
        }
        
        public GanttChart(java.util.Locale locale) : 
                base(locale) {
            this.initializeLocalVars();
        }
        
        /// <summary>
        /// X values are the row indices 0 to n-1. Y holds task ends and Y2 holds task starts (as GanttBar draws them), with
        /// a negative Y marking an open end. Past MAX_DATASETS, the dataset is dropped with a
        /// console message.
        /// </summary>
        public override void addDataset(string s, double[] y, double[] y2) {
            double[] y1 = new double[y.Length];
            int i;
            if ((base.numberOfDatasets < Chart.MAX_DATASETS)) {
                {
                    for (i = 0; (i < y.Length); i++) {
                        y1[i] = i;
                    }
                }
                // The new dataset takes the next free slot, and that slot index is also passed as
                // its number.
                base.getDatasets()[base.numberOfDatasets] = new valrinex.kavachart.chart.Dataset(s, y1, y, y2, base.numberOfDatasets, base.getGlobals());
                base.numberOfDatasets++;
            }
            else {
                System.Console.WriteLine(("max datasets is " 
                                + Chart.MAX_DATASETS));
            }
        }
        
        /// <summary>
        /// Same as the three-array overload, with per-element labels also passed to the Dataset.
        /// </summary>
        public override void addDataset(string s, double[] y, double[] y2, string[] dataLabels) {
            double[] y1 = new double[y.Length];
            int i;
            if ((base.numberOfDatasets < Chart.MAX_DATASETS)) {
                {
                    for (i = 0; (i < y.Length); i++) {
                        y1[i] = i;
                    }
                }
                base.getDatasets()[base.numberOfDatasets] = new valrinex.kavachart.chart.Dataset(s, y1, y, y2, dataLabels, base.numberOfDatasets, base.getGlobals());
                base.numberOfDatasets++;
            }
            else {
                System.Console.WriteLine(("max datasets is " 
                                + Chart.MAX_DATASETS));
            }
        }
        
        public override Bar getBar() {
            return this.ganttBar;
        }
        
        public override void drawGraph(java.awt.Graphics g) {
            if ((g == null)) {
                return;
            }
            // Clearing the display list first keeps entries from an earlier draw out of this one.
            if (this.getUseDisplayList()) {
                this.globals.getDisplayList().clear();
            }
            base.getBackground().draw(g);
            base.getPlotarea().draw(g);
            // Both axes are drawn before the bars, whose transform is built from the axes' start
            // and end values.
            base.getXAxis().draw(g);
            this.timeAxis.draw(g);
            if (base.getIndividualColors()) {
                this.ganttBar.drawInd(g);
            }
            else {
                this.ganttBar.draw(g);
            }
            base.drawAxisOverlays(g);
            if (base.isLegendVisible()) {
                base.getLegend().draw(g);
            }
        }
        
        public override AxisInterface getYAxis() {
            return this.timeAxis;
        }
        
        private void initializeLocalVars() {
            // The row axis uses bar scaling, which pads its range one unit below, and setXAxis
            // passes it to the base chart; the time axis spans the same datasets and plot area and
            // sits at the bottom without bar scaling.
            base.xAxis = new GanttAxis();
            base.xAxis.setSide(1);
            base.xAxis.setBarScaling(true);
            this.setXAxis(base.xAxis);
            this.timeAxis = new valrinex.kavachart.parts.SimpleHiLoDateAxis(this.getDatasets(), false, this.getPlotarea());
            this.timeAxis.setBarScaling(false);
            this.timeAxis.setSide(Axis.BOTTOM);
            this.ganttBar = new GanttBar(this.getDatasets(), this.getXAxis(), this.timeAxis, this.getPlotarea());
        }
    }
}
