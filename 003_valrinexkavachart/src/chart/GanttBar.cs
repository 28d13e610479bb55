/*
 * Draws Gantt bars where each dataset is one row and each datum one segment from its Y2 value to
 * its Y value. A datum with a negative Y is drawn as a fixed-width outline with a zigzag edge
 * instead of a filled rectangle. doBar and doBarLabel place bars and labels through dataXfm, which
 * buildDataXfm builds from the current axis ranges.
 */
using System.ComponentModel;
using java.awt;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.util;

namespace valrinex.kavachart.chart {
    public class GanttBar : Bar {
        
        [JavaFlags(0)]
        public bool clusterBars;
        
        [JavaFlags(0)]
        public int discontinuityPixels;
        
        public GanttBar() {
            this.initFieldDefaults();
        }
        
        public GanttBar(Dataset[] d, AxisInterface xAx, AxisInterface yAx, Plotarea subplot) : 
                base(d, xAx, yAx, subplot) {
            this.initFieldDefaults();
        }
        
        [JavaFlags(4)]
        public override void buildDataXfm() {
            double xMin = this.xAxis.getAxisStart();
            double xMax = this.xAxis.getAxisEnd();
            double yMin = this.yAxis.getAxisStart();
            double yMax = this.yAxis.getAxisEnd();
            Point p1Of = new Point(Utilities.doubleToInt((this.globals.getMaxX() * this.plotarea.getLlX())), 
                    Utilities.doubleToInt((this.globals.getMaxY() * this.plotarea.getLlY())));
            Point p2Of = new Point(Utilities.doubleToInt((this.globals.getMaxX() * this.plotarea.getUrX())), 
                    Utilities.doubleToInt((this.globals.getMaxY() * this.plotarea.getUrY())));
            this.dataXfm = new Transform(yMin, xMin, yMax, xMax, p1Of, p2Of);
        }
        
        [JavaFlags(4)]
        public override void doBar(java.awt.Graphics g, double howWide, int whichSet, int whichBar, bool individualColors) {
            double barYUL;
            double barYLR;
            double barXUL;
            double barXLR;
            double halfCluster = (0.5 * this.clusterWidth);
            Datum d = this.datasets[whichSet].getDataElementAt(whichBar);
            // The row is the dataset index, not the datum's x; the bar spans clusterWidth centred
            // on it, so with clusterWidth 0.8, dataset 2 covers 1.6 to 2.4.
            barXLR = (whichSet 
                        - halfCluster);
            barXUL = (barXLR + this.clusterWidth);
            barYUL = d.getY();
            barYLR = d.getY2();
            Point p1Of = this.dataXfm.point(barYLR, barXLR);
            Point p2Of = this.dataXfm.point(barYUL, barXUL);
            // A negative end marks an open task, and the bar is cut to discontinuityPixels wide
            // from its start.
            if ((barYUL < 0)) {
                p2Of.x = (p1Of.x + this.discontinuityPixels);
            }
            // When p2.y exceeds p1.y by less than one pixel, p2.y is raised by one, so a flat bar
            // gets a one-pixel extent.
            if (((p2Of.y - p1Of.y) < 1)) {
                p2Of.translate(0, 1);
            }
            if ((barYUL < 0)) {
                if ((individualColors != false)) {
                    this.drawDiscontinuityBar(g, d.getGc(), p1Of, p2Of);
                }
                else {
                    this.drawDiscontinuityBar(g, this.datasets[whichSet].getGc(), p1Of, p2Of);
                }
            }
            else {
                if ((individualColors == false)) {
                    this.datasets[whichSet].getGc().fillRect(g, p1Of, p2Of);
                }
                else {
                    d.getGc().fillRect(g, p1Of, p2Of);
                }
            }
            // When display lists are on both for this bar and globally, the dataset and the datum
            // are each registered with the same rectangle.
            if (((this.useDisplayList != false) 
                        && this.globals.getUseDisplayList())) {
                this.globals.getDisplayList().addRectangle(this.datasets[whichSet], p1Of, p2Of);
                this.globals.getDisplayList().addRectangle(d, p1Of, p2Of);
            }
        }
        
        /// <summary>
        /// Outlines the bar with a zigzag p2 side: integer division splits the height into fifths,
        /// and points alternate 2 pixels either side of p2.x. With p1 (100,10) and p2 (120,60),
        /// each is 10 and the points are (100,10), (100,60), (120,60), (118,50), (122,40),
        /// (118,30), (122,20), (120,10).
        /// </summary>
        private void drawDiscontinuityBar(java.awt.Graphics g, Gc gc, Point p1, Point p2) {
            int each = ((p2.y - p1.y) / 5);
            int inset = 2;
            Point[] pts = new Point[8];
            int y = 0;
            pts[0] = p1;
            pts[1] = new Point(p1.x, p2.y);
            pts[2] = p2;
            y = (p2.y - each);
            pts[3] = new Point((p2.x - inset), y);
            y = (y - each);
            pts[4] = new Point((p2.x + inset), y);
            y = (y - each);
            pts[5] = new Point((p2.x - inset), y);
            y = (y - each);
            pts[6] = new Point((p2.x + inset), y);
            pts[7] = new Point(p2.x, p1.y);
            gc.drawPolygon(g, pts);
        }
        
        [JavaFlags(4)]
        public override void doBarLabel(java.awt.Graphics g, double howWide, int whichSet, int whichBar) {
            double halfCluster = (0.5 * this.clusterWidth);
            Datum d = this.datasets[whichSet].getDataElementAt(whichBar);
            double barXLR = (whichSet 
                        - halfCluster);
            double barXUL = (barXLR + this.clusterWidth);
            double barYUL = d.getY();
            double barYLR = d.getY2();
            Point p1Of = this.dataXfm.point(barYLR, barXLR);
            Point p2Of = this.dataXfm.point(barYUL, barXUL);
            if ((barYUL < 0)) {
                p2Of.x = (p1Of.x + this.discontinuityPixels);
            }
            if (((p2Of.y - p1Of.y) < 1)) {
                p2Of.translate(0, 1);
            }
            string label;
            // A datum's own label is used unless useValueLabels is set; otherwise the end value Y
            // is formatted.
            if (((!(d.getLabel() == null)) 
                        && (this.useValueLabels == false))) {
                label = d.getLabel();
            }
            else {
                label = this.formatLabel(d.getY());
            }
            g.setFont(this.datasets[whichSet].getLabelFont());
            FontMetrics metrics = g.getFontMetrics();
            // The label is centred on the data midpoint of start, end and row, then lifted by half
            // the font's maximum ascent.
            Point lp = this.dataXfm.point((barYLR + ((barYUL - barYLR) / 2)), 
                    (barXLR + ((barXUL - barXLR) / 2)));
            lp.translate(0, (0 - (metrics.getMaxAscent() / 2)));
            g.setColor(this.datasets[whichSet].getLabelColor());
            this.datasets[whichSet].getGc().drawSmartString(g, lp.x, lp.y, 2, this.labelAngle, metrics, label);
        }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        [JavaFlags(32770)]
        private void initFieldDefaults() {
            this.clusterBars = true;
            this.discontinuityPixels = 20;
        }
    }
}
