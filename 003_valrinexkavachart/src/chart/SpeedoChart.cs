using System;

namespace valrinex.kavachart.chart {
    /// <summary>
    /// An implementation of the Chart interface for speedo styles.
    /// </summary>
    public class SpeedoChart : Chart {
        public Speedo speedo;
        /// <summary>
        /// Constructor with no parameters.  Normal initialization code will be used.
        /// </summary>
        public SpeedoChart() {
        }

        /// <summary>
        /// Constructor with character parameter.
        /// </summary>
        /// <param name="s">Name of the chart.</param>
        public SpeedoChart(String s)
            : base(s) {
        }

        /// <summary>
        /// Construct this chart.
        /// </summary>
        public override void drawGraph() {
            if (canvas == null)
                return;
            drawGraph(canvas);
        }

        /// <summary>
        /// Construct this chart in a graphics object.
        /// </summary>
        /// <param name="g">The graphics object that the chart is drawn in.</param>
        public override void drawGraph(java.awt.Graphics g) {
            if (g == null)
                return;
            base.drawGraph();
            background.draw(g);
            plotarea.draw(g);
            // For needleStyle 3 or a HistorySpeedo, the axis is drawn both before and after the
            // speedo, so it also appears over the speedo. Otherwise the axis is drawn once, under
            // the speedo.
            if ((speedo.needleStyle == 3) || (((Object) speedo) is HistorySpeedo)) {
                if (yAxisVisible) {
                    yAxis.draw(g);
                }
                speedo.draw(g);
                if (yAxisVisible) {
                    yAxis.draw(g);
                }
            } else {
                if (yAxisVisible) {
                    yAxis.draw(g);
                } else {
                    // A hidden axis is still scaled so that the speedo draws against a valid
                    // range.
                    yAxis.scale();
                }
                speedo.draw(g);
            }
            this.drawAnnotation(g);
        }

        public virtual Speedo getSpeedo() {
            return speedo;
        }

        public override AxisInterface getYAxis() {
            return yAxis;
        }

        public virtual void initAxes() {
            // setYAxis accepts only a SpeedoAxis.
            setYAxis(new SpeedoAxis());
            yAxis.setBarScaling(true);
        }

        public override void initChart() {
            initGlobals();
            setPlotarea(new Plotarea());
            setBackground(new Background());
            initDatasets();
            initAxes();
            // The speedo is created after the axes exist and becomes the data representation.
            speedo = new Speedo();
            setDataRepresentation(speedo);
            resize(640, 480);
        }

        public virtual void setSpeedo(Speedo s) {
            speedo = s;
            setDataRepresentation(s);
        }

        public override void setYAxis(AxisInterface axis) {
            // Axes of any other type are ignored without error, and the current axis is kept.
            if (axis is SpeedoAxis)
                base.setYAxis(axis);
        }

        /// <summary>
        /// Construct this chart.
        /// </summary>
        /// <param name="name">A string value which identifies the name of the output file when producing PDF output.</param>
        /// <param name="locale">The locale to be used, for example when producing error or informational msgs.</param>
        public SpeedoChart(String name, java.util.Locale locale)
            : base(name, locale) {
        }

        /// <summary>
        /// Construct a blank chart instance with the given locale.
        /// </summary>
        /// <param name="locale">A reference to a valid Locale object.  Default locale is US English.</param>
        public SpeedoChart(java.util.Locale locale)
            : base(locale) {
        }
    }
    /// <summary>
    /// An axis that can suppress its first and last labels.
    /// </summary>
    public class SplitAxis : Axis {
        public bool ignoreFirstLabel;
        public bool ignoreLastLabel;
        public SplitAxis() {
            init();
        }

        /// <summary>
        /// Construct a new axis.
        /// </summary>
        /// <param name="dsets">Datasets for which this axis is defined.</param>
        /// <param name="xAxis">This axis is an x axis if true, a y axis if false.</param>
        /// <param name="plt">The ambient plotarea.</param>
        public SplitAxis(Dataset[] dsets, bool xAxis, Plotarea plt) : base(dsets, xAxis, plt) {
            init();
        }

        public override System.String getLabel(double inVal, int count) {
            if (ignoreFirstLabel && (count == 0))
                return " ";
            // Labels are counted from 0 to numLabels, so count == numLabels is the last label. A
            // blank string is returned instead of the value.
            if (ignoreLastLabel && (count == numLabels))
                return " ";
            return base.getLabel(inVal, count);
        }
        private void init() {
            ignoreFirstLabel = false;
            ignoreLastLabel = false;
        }
    }
    /// <summary>
    /// An implementation of the Axis interface with the added property that values line up
    /// on top of each other rather than next to each other.
    /// </summary>
    public class StackAxis : Axis, AxisInterface {
        public bool stackValues;
        public StackAxis() {
            init();
        }

        /// <summary>
        /// Construct a new axis.
        /// </summary>
        /// <param name="dsets">Datasets for which this axis is defined.</param>
        /// <param name="xAxis">This axis is an x axis if true, a y axis if false.</param>
        /// <param name="plt">The ambient plotarea.</param>
        public StackAxis(Dataset[] dsets, bool xAxis, Plotarea plt)
            : base(dsets, xAxis, plt) {
            init();
        }

        public virtual bool getStackValues() {
            return stackValues;
        }

        /// <summary>
        /// With stacked values the range covers the sums at each index: positive values stack up
        /// to the maximum, negative ones down to the minimum.
        /// </summary>
        public override double getMaxValsFromData(int nmsets) {
            if (!stackValues || userAxisEnd != null)
                return base.getMaxValsFromData(nmsets);
            return stackedExtreme(nmsets, true);
        }

        public override double getMinValsFromData(int nmsets) {
            if (!stackValues || userAxisStart != null)
                return base.getMinValsFromData(nmsets);
            return stackedExtreme(nmsets, false);
        }

        private double stackedExtreme(int nmsets, bool up) {
            double result = System.Double.NegativeInfinity;
            for (int j = 0; ; j++) {
                bool any = false;
                double sum = 0;
                for (int set = 0; set < nmsets; set++) {
                    if (j < datasets[set].getData().size()) {
                        any = true;
                        double y = datasets[set].getDataElementAt(j).y;
                        if ((y > 0) == up)
                            sum += y;
                    }
                }
                if (!any)
                    return result == System.Double.NegativeInfinity ? 0 : result;
                result = up ? Math.Max(result == System.Double.NegativeInfinity ? sum : result, sum) : min(result, sum);
            }
        }

        public virtual void setStackValues(bool stack) {
            stackValues = stack;
        }

        /// <summary>
        /// NegativeInfinity is treated as missing. If only one argument is missing the other is
        /// returned; if both are missing the result is 0.
        /// </summary>
        static double min(double a, double b) {
            if ((a == System.Double.NegativeInfinity) || (b == System.Double.NegativeInfinity)) {
                if (a != System.Double.NegativeInfinity) return a;
                if (b != System.Double.NegativeInfinity) return b;
                return 0;
            }
            return Math.Min(a, b);
        }

        private void init() {
            stackValues = true;
        }
    }
    /// <summary>
    /// An implementation of DataRepresentation for stacked Bar charts.
    /// </summary>
    public class StackBar : StackColumn {

        /// <summary>
        /// Constructor with no parameters.  One dataset is created, normal initialization code is ran.
        /// </summary>
        public StackBar() {
        }

        /// <summary>
        /// Constructor for the StackBar class.
        /// </summary>
        /// <param name="d">The datasets that this bar is defined for.</param>
        /// <param name="xAx">The x axis that this bar is to be drawn against.</param>
        /// <param name="yAx">The y axis that this bar is to be drawn against.</param>
        /// <param name="subplot">The subplot for which this bar is to be drawn.</param>
        public StackBar(Dataset[] d, AxisInterface xAx, AxisInterface yAx, Plotarea subplot) : base(d, xAx, yAx, subplot) {
        }

        /// <summary>
        /// Configure the data transform for this bar.
        /// </summary>
        public override void buildDataXfm() {
            // Bars are horizontal, so the y axis maps to the horizontal direction and the x axis
            // to the vertical. Log flags are swapped to match.
            xAxisStart = xAxis.getAxisStart();
            xAxisEnd = xAxis.getAxisEnd();
            yAxisStart = yAxis.getAxisStart();
            yAxisEnd = yAxis.getAxisEnd();
            dataXfm = new Transform(yAxisStart, xAxisStart, yAxisEnd, xAxisEnd, plotarea.transform.point(plotarea.llX, plotarea.llY), plotarea.transform.point(plotarea.urX, plotarea.urY));
            dataXfm.logXScaling = yAxis.getLogScaling();
            dataXfm.logYScaling = xAxis.getLogScaling();
        }

        /// <summary>
        /// Draws a single bar.
        /// </summary>
        /// <param name="g">The graphics object that the bar is drawn in.</param>
        /// <param name="howWide">The width of the dataset being drawn.</param>
        /// <param name="whichSet">Which dataset array element that this bar is drawn for.</param>
        /// <param name="whichBar">Which datum from the array of data.</param>
        /// <param name="individualColors">True indicates that each bar may have a different color.  False indicates that the colors are set by set index.</param>
        public override void doBar(java.awt.Graphics g, double howWide, int whichSet, int whichBar, bool individualColors) {
            double y1;
            double y2;
            double x1;
            double x2;
            // Half the cluster width, so the bar is centred on its x position.
            double middle = 0.5 * clusterWidth * observationDelta;
            Datum d = datasets[whichSet].getDataElementAt(whichBar);
            if (unitScaling)
                x1 = whichBar - middle;
            else
                x1 = d.x - middle;
            x2 = x1 + clusterWidth * observationDelta;
            // The bar starts on top of the earlier sets in the stack. See getBaseY.
            y1 = getBaseY(whichSet, whichBar);
            y2 = y1 + d.y;
            java.awt.Point p1 = dataXfm.point(y1, x1);
            if (whichSet == 0)
                p1.x += 1;
            java.awt.Point p2 = dataXfm.point(y2, x2);
            // Keeps every bar at least one pixel thick.
            if ((p2.y - p1.y) < 1)
                p2.translate(0, 1);
            if (!individualColors)
                datasets[whichSet].gc.fillRect(g, p1, p2);
            else
                d.gc.fillRect(g, p1, p2);
            // Both the dataset and the datum are registered for the same rectangle.
            if (useDisplayList && globals.useDisplayList) {
                globals.displayList.addRectangle((Dataset) datasets[whichSet], p1, p2);
                globals.displayList.addRectangle(d, p1, p2);
            }
        }
    }
    /// <summary> An implementaion of the Chart interface with default settings for
    /// stackbar charts.
    /// </summary>
    public class StackBarChart : BarChart {
        /// <summary>
        /// Construct this chart.
        /// </summary>
        public StackBarChart() {
        }

        /// <summary>
        /// Construct this chart.
        /// </summary>
        /// <param name="s">Name of the file to write a PDF of this chart to.</param>
        public StackBarChart(System.String s)
            : base(s) {
        }

        public override void initAxes() {
            setXAxis(new LabelAxis());
            xAxis.setSide(1);
            xAxis.setBarScaling(true);
            setYAxis(new StackAxis());
            yAxis.setBarScaling(true);
            yAxis.setSide(0);
        }

        public override void initChart() {
            initGlobals();
            setPlotarea(new Plotarea());
            setBackground(new Background());
            initDatasets();
            initAxes();
            bar = new StackBar();
            setDataRepresentation(bar);
            setLegend(new Legend());
            resize(640, 480);
        }
        /// <summary>
        /// Construct this chart.
        /// </summary>
        /// <param name="name">A string value which identifies the name of the output file when producing PDF output.</param>
        /// <param name="locale">The locale to be used, for example when producing error or informational msgs.</param>
        public StackBarChart(System.String name, java.util.Locale locale)
            : base(name, locale) {
        }

        /// <summary>
        /// Construct a blank chart instance with the given locale.
        /// </summary>
        /// <param name="locale">A reference to a valid Locale object.  Default locale is US English.</param>
        public StackBarChart(java.util.Locale locale)
            : base(locale) {
        }
    }

    /// <summary> An implementaion of DataRepresentation for a bar chart where the bars are
    /// stacked on top of each other.
    /// </summary>
    public class StackColumn : Bar {

        /// <summary>
        /// Constructor with no parameters.  One dataset is created, normal initialization code is ran.
        /// </summary>
        public StackColumn() {
        }

        /// <summary>
        /// Constructor for the StackColumn class.
        /// </summary>
        /// <param name="d">The datasets that this bar is defined for.</param>
        /// <param name="xAx">The x axis that this bar is to be drawn against.</param>
        /// <param name="yAx">The y axis that this bar is to be drawn against.</param>
        /// <param name="subplot">The subplot for which this bar is to be drawn.</param>
        public StackColumn(Dataset[] d, AxisInterface xAx, AxisInterface yAx, Plotarea subplot) : base(d, xAx, yAx, subplot) {
        }

        /// <summary>
        /// Draws the label for individual bars.
        /// </summary>
        /// <param name="g">The graphics object that the bar label is drawn in.</param>
        /// <param name="howWide">The width of the dataset being drawn.</param>
        /// <param name="whichSet">Which dataset array element that this bar is drawn for.</param>
        /// <param name="whichBar">Which datum from the array of data.</param>
        public override void doBarLabel(java.awt.Graphics g, double howWide, int whichSet, int whichBar) {
            System.String label;
            double x1;
            double x2;
            double y1;
            double y2;
            double middle = 0.5 * clusterWidth * observationDelta;
            java.awt.FontMetrics fm;
            java.awt.Point p1;
            Datum d = ((Datum) datasets[whichSet].getDataElementAt(whichBar));
            if (unitScaling)
                x1 = whichBar - middle;
            else
                x1 = d.x - middle;
            x2 = x1 + clusterWidth * observationDelta;
            y1 = getBaseY(whichSet, whichBar);
            y2 = y1 + d.y;
            if ((d.label != null) && (!useValueLabels))
                label = d.label;
            else {
                // Value labels are not drawn for zero values.
                if (d.y == 0)
                    return;
                label = formatLabel(d.y);
            }
            g.setFont(datasets[whichSet].getLabelFont());
            g.setColor(datasets[whichSet].labelColor);
            fm = g.getFontMetrics();
            // The label is placed at the centre of the bar segment.
            p1 = dataXfm.point(x1 + ((x2 - x1) / 2), y1 + ((y2 - y1) / 2));
            datasets[whichSet].gc.drawSmartString(g, p1.x, p1.y, 2, labelAngle, fm, label);
        }

        /// <summary>
        /// Draws one segment of a stacked column: from the top of the earlier sets' segments (see
        /// getBaseY) up by this point's value, across the whole cluster width. A MixedColumn gives
        /// set 0 the right half of the cluster and stacks the other sets in the left half.
        /// </summary>
        public override void doBar(java.awt.Graphics g, double howWide, int whichSet, int whichBar, bool individualColors) {
            double middle = 0.5 * clusterWidth * observationDelta;
            Datum d = datasets[whichSet].getDataElementAt(whichBar);
            double x1 = unitScaling ? whichBar - middle : d.x - middle;
            double x2 = x1 + clusterWidth * observationDelta;
            if (this is valrinex.kavachart.parts.MixedColumn) {
                if (whichSet == 0)
                    x1 += middle;
                else
                    x2 -= middle;
            }
            double y1 = getBaseY(whichSet, whichBar);
            java.awt.Point p1 = dataXfm.point(x1, y1);
            java.awt.Point p2 = dataXfm.point(x2, y1 + d.y);
            if (!individualColors)
                datasets[whichSet].gc.fillRect(g, p1, p2);
            else
                d.gc.fillRect(g, p1, p2);
            if (useDisplayList && globals.useDisplayList) {
                globals.displayList.addRectangle(datasets[whichSet], p1, p2);
                globals.displayList.addRectangle(d, p1, p2);
            }
        }

        /// <summary>
        /// Values above the baseline stack only on the earlier values above the baseline, and
        /// values at or below it stack only on the earlier values below it. For example, with
        /// baseline 0 and sets 3, -2, 4, the third bar's base is 3.
        /// </summary>
        public virtual double getBaseY(int whichSet, int whichBar) {
            int jj;
            double i = baseline;
            if (datasets[whichSet].getDataElementAt(whichBar).y > baseline) {
                jj = 0;
                while (jj < whichSet) {
                    if (datasets[jj].getDataElementAt(whichBar).y > baseline) {
                        i += datasets[jj].getDataElementAt(whichBar).y;
                    }
                    jj++;
                }
            } else {
                jj = 0;
                while (jj < whichSet) {
                    if (datasets[jj].getDataElementAt(whichBar).y < baseline) {
                        i += datasets[jj].getDataElementAt(whichBar).y;
                    }
                    jj++;
                }
            }
            return i;
        }
        /// <summary>
        /// Determines whether the given bar is the top of its stack.
        /// </summary>
        /// <param name="whichSet">Index of the dataset.</param>
        /// <param name="whichBar">Index of the datum.</param>
        /// <returns>true if no later set stacks above this bar, false otherwise.</returns>
        public virtual bool topBar(int whichSet, int whichBar) {
            int jj;
            // Only sets counted by datasetsInUse are considered for the last set.
            int lastSet = datasetsInUse() - 1;
            if ((whichSet == lastSet) && (datasets[whichSet].getDataElementAt(whichBar).y > baseline))
                return true;
            if (datasets[whichSet].getDataElementAt(whichBar).y == baseline) {
                jj = whichSet - 1;
                while (jj >= 0) {
                    if ((datasets[jj].getDataElementAt(whichBar).y >= baseline) && baseline > 0)
                        return true;
                    jj--;
                }
                return false;
            }
            jj = whichSet + 1;
            while (datasets[jj] != null) {
                if (datasets[jj].getDataElementAt(whichBar).y > baseline) {
                    return false;
                }
                jj++;
            }
            return true;
        }
    }
    public class StackColumnChart : BarChart {
        /// <summary>
        /// Construct this chart.
        /// </summary>
        public StackColumnChart() {
        }

        /// <summary>
        /// Construct this chart.
        /// </summary>
        /// <param name="s">Name of the file to write a PDF of this chart to.</param>
        public StackColumnChart(String s)
            : base(s) {
        }

        public override void initAxes() {
            setXAxis(new LabelAxis());
            xAxis.setBarScaling(true);
            xAxis.setSide(0);
            setYAxis(new StackAxis());
            yAxis.setBarScaling(true);
        }

        public override void initChart() {
            initGlobals();
            setPlotarea(new Plotarea());
            setBackground(new Background());
            initDatasets();
            initAxes();
            bar = new StackColumn();
            setDataRepresentation(bar);
            setLegend(new Legend());
            resize(640, 480);
        }
        /// <summary>
        /// Construct this chart.
        /// </summary>
        /// <param name="name">A string value which identifies the name of the output file when producing PDF output.</param>
        /// <param name="locale">The locale to be used, for example when producing error or informational msgs.</param>
        public StackColumnChart(System.String name, java.util.Locale locale)
            : base(name, locale) {
        }

        /// <summary>
        /// Construct a blank chart instance with the given locale.
        /// </summary>
        /// <param name="locale">A reference to a valid Locale object.  Default locale is US English.</param>
        public StackColumnChart(java.util.Locale locale)
            : base(locale) {
        }
    }
    /// <summary> An extension of Bar allowing for vertical bars of a specified width, vertically
    /// lined up upon a graph.
    /// </summary>
    public class Stick : Bar {
        public int width;
        private void init() {
            width = 0;
        }

        /// <summary>
        /// Constructor with no parameters.  
        /// </summary>
        public Stick() {
            init();
        }

        /// <summary>
        /// Constructor for the Stick class.
        /// </summary>
        /// <param name="d">The datasets that this bar is defined for.</param>
        /// <param name="xAx">The x axis that this bar is to be drawn against.</param>
        /// <param name="yAx">The y axis that this bar is to be drawn against.</param>
        /// <param name="subplot">The subplot for which this bar is to be drawn.</param>
        public Stick(Dataset[] d, AxisInterface xAx, AxisInterface yAx, Plotarea subplot) : base(d, xAx, yAx, subplot) {
            init();
        }

        public override void doBarLabel(java.awt.Graphics g, double howWide, int whichSet, int whichBar) {
            // does nothing as sticks don't have labels
        }

        /// <summary>
        /// A stick from the baseline to the value at the datum's x (its index under unit scaling):
        /// a line, or a bar width pixels wide.
        /// </summary>
        public override void doBar(java.awt.Graphics g, double howWide, int whichSet, int whichBar, bool individualColors) {
            Datum d = datasets[whichSet].getDataElementAt(whichBar);
            java.awt.Point p1 = dataXfm.point(unitScaling ? whichBar : d.x, baseline);
            java.awt.Point p2 = dataXfm.point(unitScaling ? whichBar : d.x, d.y);
            Gc gc = individualColors && d.gc != null ? d.gc : datasets[whichSet].gc;
            if (width <= 0) {
                gc.drawLine(g, p1, p2);
            } else {
                p1.x -= width / 2;
                p2.x = p1.x + width;
                gc.fillRect(g, p1, p2);
            }
            if (useDisplayList && globals.useDisplayList) {
                globals.displayList.addRectangle(d, p1, p2);
            }
        }

        /// <summary>
        /// Drawn the same way as a flat bar.
        /// </summary>
        public override void doDBar(java.awt.Graphics g, double howWide, int whichSet, int whichBar, bool individualColors) {
            doBar(g, howWide, whichSet, whichBar, individualColors);
        }

        public virtual int getWidth() {
            return width;
        }

        public virtual void setWidth(int width) {
            this.width = width;
        }
    }

    /// <summary>
    /// An implementation of the Chart interface with sticks (zero width bars) plotted
    /// against a non categorical x axis and a non zero baseline.
    /// </summary>
    public class StickBarChart : BarChart {

        /// <summary>
        /// Construct this chart.
        /// </summary>
        public StickBarChart() {
        }

        /// <summary>
        /// Construct this chart.
        /// </summary>
        /// <param name="s">Name of the file to write a PDF of this chart to.</param>
        public StickBarChart(String s)
            : base(s) {
        }

        public override void drawGraph() {
            if (canvas == null)
                return;
            drawGraph(canvas);
        }

        public override void initAxes() {
            setXAxis(new DateAxis());
            xAxis.setBarScaling(true);
            xAxis.setSide(0);
            setYAxis(new Axis());
            yAxis.setBarScaling(true);
        }

        public override void initChart() {
            initGlobals();
            setPlotarea(new Plotarea());
            setBackground(new Background());
            initDatasets();
            initAxes();
            bar = new Stick();
            // With unitScaling off, bars are placed at the datum x values (dates on the DateAxis)
            // rather than at their index.
            bar.unitScaling = (false);
            setDataRepresentation(bar);
            setLegend(new Legend());
            resize(640, 480);
        }
        /// <summary>
        /// Construct this chart.
        /// </summary>
        /// <param name="name">A string value which identifies the name of the output file when producing PDF output.</param>
        /// <param name="locale">The locale to be used, for example when producing error or informational msgs.</param>
        public StickBarChart(String name, java.util.Locale locale)
            : base(name, locale) {
        }

        /// <summary>
        /// Construct a blank chart instance with the given locale.
        /// </summary>
        /// <param name="locale">A reference to a valid Locale object.  Default locale is US English.</param>
        public StickBarChart(java.util.Locale locale)
            : base(locale) {
        }
    }
}
