/*
 * Draws one box-and-whisker glyph per dataset from its mean and population standard deviation,
 * placing each dataset at x equal to its slot index. draw first computes per-set statistics and,
 * when the y axis scales itself, sets the range to the widest mean ± 3σ. It then builds a pixel
 * transform from the current axis ranges and draws each box, stopping at the first null dataset.
 * The four statistics arrays have Chart.MAX_DATASETS slots indexed by dataset slot, so a null must
 * occur in datasets before that count.
 */
using com.ms.vjsharp.cor;
namespace valrinex.kavachart.parts
{
    using System;
    using System.ComponentModel;

    using Chart = valrinex.kavachart.chart.Chart;
    using CoordinatePair = valrinex.kavachart.chart.CoordinatePair;
    using DataRepresentation = valrinex.kavachart.chart.DataRepresentation;
    using DataTransform = valrinex.kavachart.chart.DataTransform;
    using Dataset = valrinex.kavachart.chart.Dataset;
    using Datum = valrinex.kavachart.chart.Datum;
    using Gc = valrinex.kavachart.chart.Gc;
    using Transform = valrinex.kavachart.chart.Transform;


    public class BoxJenkins : DataRepresentation
    {
        [JavaFlags(4)]
         public double[] highVals;
        [JavaFlags(4)]
         public double[] lowVals;
        [JavaFlags(4)]
         public double[] stdDev;
        [JavaFlags(4)]
         public double[] meanVals;
        [JavaFlags(4)]
         public Transform dataXfm;
        [JavaFlags(0)]
         public double boxWidth;
        /// <summary>
        /// lcl, ucl and xBar are only stored and returned by their accessors in this class.
        /// </summary>
        [JavaFlags(0)]
         public double[] lcl;
        [JavaFlags(0)]
         public double[] ucl;
        [JavaFlags(0)]
         public java.lang.Double xBar;
        [JavaFlags(0)]
         public Gc lineGc;

        /// <summary>
        /// When true, doBox adds a 10-pixel dot at the mean.
        /// </summary>
        [JavaFlags(0)]
         public bool showMeans;
        public java.awt.Color lastObservationColor;

        public BoxJenkins()
        {
            BoxJenkins t = this;
            t.initFields();
        }
        private double avg(double d1, double d2)
        {
            return (d1 + d2) / 2.0;
        }
        [JavaFlags(4)]
        public virtual void buildDataXfm()
        {
            // Arguments go y before x, matching dataXfm.point(y, x) throughout this class. The
            // pixel corners are plot-area fractions times the global size, and draw rebuilds the
            // transform after calculateRanges may have changed the axis range.
            this.dataXfm = new Transform(this.yAxis.getAxisStart(), this.xAxis.getAxisStart(), this.yAxis.getAxisEnd(), this.xAxis.getAxisEnd(), new java.awt.Point(com.ms.vjsharp.util.Utilities.doubleToInt(this.plotarea.getLlX() * this.globals.getMaxX()), com.ms.vjsharp.util.Utilities.doubleToInt(this.plotarea.getLlY() * this.globals.getMaxY())), new java.awt.Point(com.ms.vjsharp.util.Utilities.doubleToInt(this.plotarea.getUrX() * this.globals.getMaxX()), com.ms.vjsharp.util.Utilities.doubleToInt(this.plotarea.getUrY() * this.globals.getMaxY())));
        }
        /// <summary>
        /// Example: mean 10 with σ 2 and mean 20 with σ 1 give a y range of 4..23.
        /// </summary>
        public virtual void calculateRanges()
        {
            BoxJenkins t = this;
            int i = 0;
            while (datasets[i] != null)
            {
                t.calculateVals(datasets[i], i);
                i++;
            }

            if (yAxis.getAutoScale())
            {
                double yAxisStart = Double.PositiveInfinity;
                double yAxisEnd = Double.NegativeInfinity;

                i = 0;
                while (datasets[i] != null)
                {
                    yAxisStart = java.lang.Math.min(yAxisStart, meanVals[i] - (3.0 * stdDev[i]));
                    yAxisEnd = java.lang.Math.max(yAxisEnd, meanVals[i] + (3.0 * stdDev[i]));
                    i++;
                }

                yAxis.setAxisStart(yAxisStart);
                yAxis.setAxisEnd(yAxisEnd);
            }
        }

        /// <summary>
        /// Example: values 2, 4, 6 give mean 4, variance 8/3 and σ ≈ 1.633, so the whiskers span
        /// about 0.734..7.266. An empty set divides 0 by 0 and leaves NaN in every entry.
        /// </summary>
        private void calculateVals(Dataset d, int whichSet)
        {
            BoxJenkins t = this;
            double[] vals = d.getYValues();
            meanVals[whichSet] = meanVal(vals);
            stdDev[whichSet] = t.stddev(meanVals[whichSet], vals);
            highVals[whichSet] = meanVals[whichSet] + (2 * stdDev[whichSet]);
            lowVals[whichSet] = meanVals[whichSet] - (2 * stdDev[whichSet]);
        }
        /// <summary>
        /// The box spans mean ± σ over boxWidth centred on the slot index; width 0.6 at slot 2
        /// covers x 1.7..2.3. The centre whisker runs over ±2σ. The box is filled with the
        /// dataset's Gc and outlined with lineGc, which initFields leaves null, so lineGc must be
        /// set before drawing.
        /// </summary>
        [JavaFlags(4)]
        public virtual void doBox(java.awt.Graphics g, int whichSet)
        {
            double x1, x2, y1, y2;
            double halfB = 0.5 * boxWidth;
            x1 = (double)whichSet - halfB;
            x2 = x1 + boxWidth;
            y1 = meanVals[whichSet] - stdDev[whichSet];
            y2 = meanVals[whichSet] + stdDev[whichSet];
            lineGc.drawLine(g, dataXfm.point(highVals[whichSet], whichSet), dataXfm.point(lowVals[whichSet], whichSet));
            java.awt.Point ll = dataXfm.point(y1, x1);
            java.awt.Point ur = dataXfm.point(y2, x2);

            datasets[whichSet].getGc().fillRect(g, ll, ur);
            lineGc.drawLine(g, ll.x, ll.y, ll.x, ur.y);
            lineGc.drawLine(g, ll.x, ur.y, ur.x, ur.y);
            lineGc.drawLine(g, ur.x, ur.y, ur.x, ll.y);
            lineGc.drawLine(g, ll.x, ll.y, ur.x, ll.y);
            // The box is registered for display-list lookup only when both this representation and
            // globals enable it.
            if (useDisplayList && globals.getUseDisplayList())
            {
                globals.getDisplayList().addRectangle(datasets[whichSet], ll, ur);
            }
            java.awt.Point pt;
            // Mean bar across the box; one end is shifted one pixel in y.
            pt = dataXfm.point(meanVals[whichSet], x2);
            ur = dataXfm.point(meanVals[whichSet], x1);
            ur.translate(0, 1);
            lineGc.drawLine(g, pt, ur);
            // Dots of 7 pixels at ±3σ, the same bounds calculateRanges uses for an auto-scaled
            // axis.
            pt = dataXfm.point(meanVals[whichSet] + stdDev[whichSet] * 3, whichSet);
            lineGc.fillArc(g, pt, new java.awt.Point(7, 7), 0, 360);
            pt = dataXfm.point(meanVals[whichSet] - stdDev[whichSet] * 3, whichSet);
            lineGc.fillArc(g, pt, new java.awt.Point(7, 7), 0, 360);
            if (showMeans)
            {
                pt = dataXfm.point(meanVals[whichSet], whichSet);
                lineGc.fillArc(g, pt, new java.awt.Point(10, 10), 0, 360);
            }
            drawLastObservation(g, (Datum)datasets[whichSet].getData().lastElement(),
                whichSet);
        }
        /// <summary>
        /// Computes the ranges (rescaling the y axis when it scales itself), then draws a box per
        /// dataset up to the first null one.
        /// </summary>
        public override void draw(java.awt.Graphics g)
        {
            calculateRanges();
            buildDataXfm();
            for (int i = 0; datasets[i] != null; i++)
                doBox(g, i);
        }
        /// <summary>
        /// Draws straight on g, flipping y with maxY - y. The tip sits at the last value and the
        /// 10-pixel-wide base lies 10 pixels below it, in lastObservationColor.
        /// </summary>
        public virtual void drawLastObservation(java.awt.Graphics g, Datum dat, int whichSet)
        {
            g.setColor(lastObservationColor);
            java.awt.Point pt = dataXfm.point(dat.getY(), whichSet);
            pt.y = globals.getMaxY() - pt.y;
            java.awt.Polygon p = new java.awt.Polygon();
            p.addPoint(pt.x, pt.y);
            p.addPoint(pt.x + 5, pt.y + 10);
            p.addPoint(pt.x - 5, pt.y + 10);
            g.fillPolygon(p);
        }
        public virtual double getBoxWidth()
        {
            return boxWidth;
        }
        public virtual double[] getLCL()
        {
            return lcl;
        }
        public virtual bool getMeansVisible()
        {
            return showMeans;
        }
        public virtual double[] getUCL()
        {
            return ucl;
        }

        public virtual java.lang.Double getXBar()
        {
            return xBar;
        }
        /// <summary>
        /// Arithmetic mean.
        /// </summary>
        private static double meanVal(double[] vals)
        {
            double t = 0;
            for (int i = 0; i < vals.Length; i++)
            {
                t = t + vals[i];
            }
            t = t / vals.Length;
            return t;
        }
        public virtual void setBoxWidth(double d)
        {
            boxWidth = d;
        }
        public virtual void setLCL(double[] val)
        {
            lcl = val;
        }
        public virtual void setMeansVisible(bool onOff)
        {
            showMeans = onOff;
        }
        public virtual void setUCL(double[] val)
        {
            ucl = val;
        }
        public virtual void setXBar(java.lang.Double val)
        {
            xBar = val;
        }
        private double stddev(double mean, double[] vals)
        {
            BoxJenkins t = this;
            return java.lang.Math.sqrt(t.variance(mean, vals));
        }
        /// <summary>
        /// Population variance: it divides by n, not n - 1.
        /// </summary>
        private double variance(double mean, double[] vals)
        {
            double t = 0;
            int i;
            for (i = 0; i < vals.Length; i++)
            {
                double t2;
                t2 = vals[i] - mean;
                t = t + (t2 * t2);
            }
            t = t / vals.Length;
            return t;
        }
        /// <summary>
        /// The statistics arrays get Chart.MAX_DATASETS slots; boxWidth defaults to 0.6 in data
        /// units and the marker colour to gray.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), JavaFlags(32770)]
        private void initFields()
        {
            BoxJenkins t = this;
            int num = chart.Chart.MAX_DATASETS;
            if (num < 0) throw new java.lang.NegativeArraySizeException();
            t.highVals = new double[num];
            BoxJenkins t1 = this;
            num = chart.Chart.MAX_DATASETS;
            if (num < 0) throw new java.lang.NegativeArraySizeException();
            t1.lowVals = new double[num];
            BoxJenkins t2 = this;
            num = chart.Chart.MAX_DATASETS;
            if (num < 0) throw new java.lang.NegativeArraySizeException();
            t2.stdDev = new double[num];
            BoxJenkins t3 = this;
            num = chart.Chart.MAX_DATASETS;
            if (num < 0) throw new java.lang.NegativeArraySizeException();
            t3.meanVals = new double[num];
            boxWidth = 0.6;
            lcl = null;
            ucl = null;
            xBar = null;
            lineGc = null;
            showMeans = false;
            lastObservationColor = java.awt.Color.gray;
        }
    }
}
