/*
 * Draws a gauge-style axis as an elliptical arc fitted to the plot area, with threshold bands,
 * major and minor ticks and value labels placed by angle. setSpeedoPosition chooses the start
 * angle and the signed sweep in degrees. Each draw then recomputes the ellipse center and
 * diameters from the plot area in drawSALine, and the tick and label methods read those shared
 * fields, so drawSALine has to run before drawScale. Values run backwards along the arc: axisStart
 * is placed at startAngle + arcLength and axisEnd at startAngle. Threshold bands are filled
 * polygons built by doArc that cover the arc from each threshold value up to axisEnd.
 */
using System;
using System.Runtime.CompilerServices;

namespace valrinex.kavachart.chart {
    /// <summary>
    /// An implementation of the Axis interface for speedo style axes.
    /// </summary>
    public class SpeedoAxis : Axis, AxisInterface {
        /// <summary>
        /// Selects one of nine layouts (0 to 9 exclusive). Any other value is stored, but neither
        /// setSpeedoPosition nor drawSALine has a case for it, so the angles and ellipse fields
        /// keep whatever they held before.
        /// </summary>
        public int speedoPosition;
        public bool labelsInside;
        /// <summary>
        /// In degrees. The tick and label loops step from startAngle + arcLength back toward this
        /// angle.
        /// </summary>
        public int startAngle;
        /// <summary>
        /// Signed sweep in degrees. A negative value sweeps the other way, and doArc and the loops
        /// handle either sign.
        /// </summary>
        public int arcLength;
        /// <summary>
        /// Ellipse center in plot-area coordinates, rewritten by drawSALine on every draw. The init
        /// value of 0.5 is used only when the position has no case.
        /// </summary>
        public double centerX;
        public double centerY;
        /// <summary>
        /// Full ellipse width and height (diameters), not radii. This is why a radius factor of 0.5
        /// places a point exactly on the arc.
        /// </summary>
        public double hCircleSize;
        public double vCircleSize;
        /// <summary>
        /// Declared with new, so it hides an inherited member of the same name.
        /// </summary>
        public new const int nCirclePoints = 100;
        public SpeedoAxis() {
            // init sets arcLength to 360, but setSpeedoPosition(1) replaces it straight away with
            // the 0 to 180 degree north layout.
            init();
            setSpeedoPosition(1);
        }

        /// <summary>
        /// Construct a new axis.
        /// </summary>
        /// <param name="dsets">Datasets for which this axis is defined.</param>
        /// <param name="xAxis">Ignored; a speedo axis is always a y axis.</param>
        /// <param name="plt">The ambient plotarea.</param>
        public SpeedoAxis(Dataset[] dsets, bool xAxis, Plotarea plt) : base(dsets, false, plt) {
            init();
            setSpeedoPosition(1);
        }

        /// <summary>
        /// Locks the instance for the whole draw. drawSALine writes centerX, centerY and the sizes,
        /// and the tick and label methods read them back, so two draws of the same axis must not
        /// interleave.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public override void draw(java.awt.Graphics g) {
            if (autoScale)
                scale();
            initFonts();
            // Must come before drawScale, because it computes the center and diameters that every
            // tick and label position uses.
            drawSALine(g);
            drawScale(g);
        }

        void drawInsideLabels(java.awt.Graphics g) {
            g.setFont(getLabelFont());
            g.setColor(labelColor);
            float angleIncrement;
            double labelIncrement, angle;
            int ii;
            double ox, oy, oRadius;
            java.awt.FontMetrics fm = g.getFontMetrics();
            // Labels sit at the inner end of the major ticks. With majTickLength / globals.maxY
            // equal to 0.05, the radius factor is 0.45 of each diameter, against 0.5 for the arc
            // itself.
            oRadius = 0.5 - ((double) majTickLength / globals.maxY);
            // With an axis of 0 to 100 and numLabels 4, the loop writes 0, 25, 50 and 75, and the
            // closing label after the loop writes 100.
            labelIncrement = (axisEnd - axisStart) / numLabels;
            angleIncrement = getIncrement(startAngle + arcLength, startAngle, numLabels);
            for (ii = 0; ii < numLabels; ii++) {
                // Angles count down from the arc's end. With startAngle 0, arcLength 180 and an
                // angle step of 45, the labels land at 180, 135, 90 and 45 degrees.
                angle = (((startAngle + arcLength) - (ii * angleIncrement)) / 180.0) * Math.PI;
                ox = centerX + (hCircleSize * oRadius * Math.Cos(angle));
                oy = centerY + (vCircleSize * oRadius * Math.Sin(angle));
                java.awt.Point p = plotarea.transform.point(ox, oy);
                string s = getLabel(axisStart + labelIncrement * ii, 0);
                // The shift of (1 + cos) * width / 2 moves text leftward by its full width on the
                // right side (cos 1), centres it at the top (cos 0), and leaves it unshifted on
                // the left (cos -1). This keeps each label inside the ring. Points with positive
                // sine have y reduced by the ascent; others get y + 3.
                if (Math.Sin(angle) > 0)
                    lineGc.drawString(g, p.x - com.ms.vjsharp.util.Utilities.doubleToInt((1 + Math.Cos(angle)) * fm.stringWidth(s) / 2), p.y - fm.getAscent(), s);
                else
                    lineGc.drawString(g, p.x - com.ms.vjsharp.util.Utilities.doubleToInt((1 + Math.Cos(angle)) * fm.stringWidth(s) / 2), p.y + 3, s);
            }
            // Adds the closing label at startAngle itself, so numLabels + 1 labels are drawn in
            // total.
            angle = (startAngle / 180.0) * Math.PI;
            ox = centerX + (hCircleSize * oRadius * Math.Cos(angle));
            oy = centerY + (vCircleSize * oRadius * Math.Sin(angle));
            java.awt.Point pp = plotarea.transform.point(ox, oy);
            // After the loop ii equals numLabels, so this value is axisStart + (axisEnd -
            // axisStart), which is axisEnd.
            string ss = getLabel(axisStart + labelIncrement * ii, 0);
            if (Math.Sin(angle) > 0)
                lineGc.drawString(g, pp.x - com.ms.vjsharp.util.Utilities.doubleToInt((1 + Math.Cos(angle)) * fm.stringWidth(ss) / 2), pp.y - fm.getAscent(), ss);
            else
                lineGc.drawString(g, pp.x - com.ms.vjsharp.util.Utilities.doubleToInt((1 + Math.Cos(angle)) * fm.stringWidth(ss) / 2), pp.y + 3, ss);
        }

        void drawMajTicks(java.awt.Graphics g) {
            float angleIncrement;
            int ii;
            double xi, yi, xo, yo, angle, iRadius;
            // Each tick runs from this inner radius factor out to 0.5, which lies on the arc, so
            // its length matches majTickLength in the same ratio used for the inside labels.
            iRadius = 0.5 - ((double) majTickLength / globals.maxY);
            angleIncrement = getIncrement(startAngle + arcLength, startAngle, numMajTicks);
            for (ii = 0; ii < numMajTicks; ii++) {
                angle = (((startAngle + arcLength) - (ii * angleIncrement)) / 180.0) * Math.PI;
                xo = centerX + (hCircleSize * 0.5 * Math.Cos(angle));
                yo = centerY + (vCircleSize * 0.5 * Math.Sin(angle));
                xi = centerX + (hCircleSize * iRadius * Math.Cos(angle));
                yi = centerY + (vCircleSize * iRadius * Math.Sin(angle));
                tickGc.drawLine(g, plotarea.transform.point(xi, yi), plotarea.transform.point(xo, yo));
            }
            // Closing tick at startAngle, giving numMajTicks + 1 ticks spaced like the labels.
            angle = (startAngle / 180.0) * Math.PI;
            xo = centerX + (hCircleSize * 0.5 * Math.Cos(angle));
            yo = centerY + (vCircleSize * 0.5 * Math.Sin(angle));
            xi = centerX + (hCircleSize * iRadius * Math.Cos(angle));
            yi = centerY + (vCircleSize * iRadius * Math.Sin(angle));
            tickGc.drawLine(g, plotarea.transform.point(xi, yi), plotarea.transform.point(xo, yo));
        }

        void drawMinTicks(java.awt.Graphics g) {
            float angleIncrement;
            int ii;
            double xi, yi, xo, yo, angle, iRadius;
            // Same geometry as the major ticks but shorter. drawScale draws these after the
            // labels.
            iRadius = 0.5 - ((double) minTickLength / globals.maxY);
            angleIncrement = getIncrement(startAngle + arcLength, startAngle, numMinTicks);
            for (ii = 0; ii < numMinTicks; ii++) {
                angle = (((startAngle + arcLength) - (ii * angleIncrement)) / 180.0) * Math.PI;
                xo = centerX + (hCircleSize * 0.5 * Math.Cos(angle));
                yo = centerY + (vCircleSize * 0.5 * Math.Sin(angle));
                xi = centerX + (hCircleSize * iRadius * Math.Cos(angle));
                yi = centerY + (vCircleSize * iRadius * Math.Sin(angle));
                tickGc.drawLine(g, plotarea.transform.point(xi, yi), plotarea.transform.point(xo, yo));
            }
            angle = (startAngle / 180.0) * Math.PI;
            xo = centerX + (hCircleSize * 0.5 * Math.Cos(angle));
            yo = centerY + (vCircleSize * 0.5 * Math.Sin(angle));
            xi = centerX + (hCircleSize * iRadius * Math.Cos(angle));
            yi = centerY + (vCircleSize * iRadius * Math.Sin(angle));
            tickGc.drawLine(g, plotarea.transform.point(xi, yi), plotarea.transform.point(xo, yo));
        }

        void drawOutsideLabels(java.awt.Graphics g) {
            g.setFont(getLabelFont());
            g.setColor(labelColor);
            float angleIncrement;
            double labelIncrement, angle;
            int ii;
            double ox, oy, oRadius;
            java.awt.FontMetrics fm = g.getFontMetrics();
            // A factor of 0.52 sits 2% of each diameter beyond the arc's 0.5, so outside labels
            // clear the line.
            oRadius = 0.52;
            labelIncrement = (axisEnd - axisStart) / numLabels;
            angleIncrement = getIncrement(startAngle + arcLength, startAngle, numLabels);
            for (ii = 0; ii < numLabels; ii++) {
                angle = (((startAngle + arcLength) - (ii * angleIncrement)) / 180.0) * Math.PI;
                ox = centerX + (hCircleSize * oRadius * Math.Cos(angle));
                oy = centerY + (vCircleSize * oRadius * Math.Sin(angle));
                java.awt.Point p = plotarea.transform.point(ox, oy);
                String s = getLabel(axisStart + labelIncrement * ii, 0);
                // Alignment is chosen by quadrant. Where cos > 0 the text starts at the point;
                // otherwise it ends there (x minus the string width). Where sin < 0, y is also
                // reduced by the font ascent.
                if (Math.Cos(angle) > 0) {
                    if (Math.Sin(angle) >= 0) lineGc.drawString(g, p.x, p.y, s);
                    else lineGc.drawString(g, p.x, p.y - fm.getAscent(), s);
                } else {
                    if (Math.Sin(angle) >= 0) lineGc.drawString(g, p.x - fm.stringWidth(s), p.y, s);
                    else lineGc.drawString(g, p.x - fm.stringWidth(s), p.y - fm.getAscent(), s);
                }
            }
            angle = (startAngle / 180.0) * Math.PI;
            ox = centerX + (hCircleSize * oRadius * Math.Cos(angle));
            oy = centerY + (vCircleSize * oRadius * Math.Sin(angle));
            java.awt.Point pp = plotarea.transform.point(ox, oy);
            // As with the inside labels, ii equals numLabels here, so this closing label at
            // startAngle shows axisEnd.
            String ss = getLabel(axisStart + labelIncrement * ii, 0);
            if (Math.Cos(angle) > 0) {
                if (Math.Sin(angle) >= 0) lineGc.drawString(g, pp.x, pp.y, ss);
                else lineGc.drawString(g, pp.x, pp.y - fm.getAscent(), ss);
            } else {
                if (Math.Sin(angle) >= 0) lineGc.drawString(g, pp.x - fm.stringWidth(ss), pp.y, ss);
                else lineGc.drawString(g, pp.x - fm.stringWidth(ss), pp.y - fm.getAscent(), ss);
            }
        }

        void drawSALabels(java.awt.Graphics g) {
            if (labelsInside) drawInsideLabels(g);
            else drawOutsideLabels(g);
        }

        void drawSALine(java.awt.Graphics g) {
            // Each case fits the ellipse to the plot area. Full circles use the plot size as the
            // diameter. Half circles double the dimension across the flat side and put the center
            // on that edge. Quadrants double both dimensions and put the center on a corner.
            switch (speedoPosition) {
                case 0: // flat
                    hCircleSize = plotarea.urX - plotarea.llX;
                    centerX = plotarea.llX + hCircleSize / 2;
                    vCircleSize = plotarea.urY - plotarea.llY;
                    centerY = plotarea.llY + vCircleSize / 2;
                    break;
                case 1: // north
                    hCircleSize = plotarea.urX - plotarea.llX;
                    centerX = plotarea.llX + hCircleSize / 2;
                    centerY = plotarea.llY;
                    // Example: a plot area from (0.1, 0.1) to (0.9, 0.7) gives center (0.5, 0.1),
                    // width 0.8 and height 1.2. The vertical radius of 0.6 then reaches the top
                    // edge exactly.
                    vCircleSize = 2 * (plotarea.urY - plotarea.llY);
                    break;
                case 2: // south
                    hCircleSize = plotarea.urX - plotarea.llX;
                    centerX = plotarea.llX + hCircleSize / 2;
                    centerY = plotarea.urY;
                    vCircleSize = 2 * (plotarea.urY - plotarea.llY);
                    break;
                case 3: // west
                    // The center sits on the left edge, and doubling the width makes the
                    // horizontal radius equal to the plot width.
                    hCircleSize = 2 * (plotarea.urX - plotarea.llX);
                    centerX = plotarea.llX;
                    vCircleSize = plotarea.urY - plotarea.llY;
                    centerY = plotarea.llY + vCircleSize / 2;
                    break;
                case 4: // east
                    hCircleSize = 2 * (plotarea.urX - plotarea.llX);
                    centerX = plotarea.urX;
                    vCircleSize = plotarea.urY - plotarea.llY;
                    centerY = plotarea.llY + vCircleSize / 2;
                    break;
                case 5: // northwest
                    // The center sits on the lower-left corner, and both radii equal the plot
                    // sides, so the quarter arc spans the whole area.
                    hCircleSize = 2 * (plotarea.urX - plotarea.llX);
                    centerX = plotarea.llX;
                    vCircleSize = 2 * (plotarea.urY - plotarea.llY);
                    centerY = plotarea.llY;
                    break;
                case 6: // northeast
                    hCircleSize = 2 * (plotarea.urX - plotarea.llX);
                    centerX = plotarea.urX;
                    vCircleSize = 2 * (plotarea.urY - plotarea.llY);
                    centerY = plotarea.llY;
                    break;
                case 7: // southeast
                    hCircleSize = 2 * (plotarea.urX - plotarea.llX);
                    centerX = plotarea.urX;
                    vCircleSize = 2 * (plotarea.urY - plotarea.llY);
                    centerY = plotarea.urY;
                    break;
                case 8: // southwest
                    hCircleSize = 2 * (plotarea.urX - plotarea.llX);
                    centerX = plotarea.llX;
                    vCircleSize = 2 * (plotarea.urY - plotarea.llY);
                    centerY = plotarea.urY;
                    break;
            }
            // Bands are drawn before the arc line, so the line ends up on top of them.
            doThresholdAreas(g, plotarea.transform.point(centerX, centerY), plotarea.transform.point(hCircleSize, vCircleSize), startAngle, arcLength);
            if (lineVis) {
                lineGc.fillColor = lineGc.lineColor;
                lineGc.drawArc(g, plotarea.transform.point(centerX, centerY), plotarea.transform.point(hCircleSize, vCircleSize), startAngle, arcLength);
            }
        }

        void doThresholdAreas(java.awt.Graphics g, java.awt.Point center, java.awt.Point size, int startAngle, int arcLength) {
            // A null threshold list draws nothing. Thresholds outside axisStart..axisEnd are
            // skipped one by one.
            if (thresholdLines == null) return;
            for (int ii = 0; ii < thresholdLines.size(); ii++) {
                ThresholdLine t = (ThresholdLine) thresholdLines.elementAt(ii);
                if ((t.value <= axisEnd) && (t.value >= axisStart)) {
                    // Hands the axis globals to the threshold's Gc before doArc draws with it.
                    t.gc.globals = globals;
                    // Fraction of the axis range at the threshold. Example: axis 0 to 100 with
                    // threshold 75 gives 0.75.
                    double percent = ((double) (t.value - axisStart)) / ((double) (axisEnd - axisStart));
                    double firstPart = startAngle + (percent * arcLength);
                    // This equals arcLength * (1 - percent). With start 0 and sweep 180 it is 45,
                    // so the band spans 0 to 45 degrees, which is where values 75 to 100 fall.
                    double secondPart = arcLength - (firstPart - startAngle);
                    doArc(g, t.gc, center, size, startAngle, secondPart);
                }
            }
        }

        /// <summary>
        /// Builds a closed ring-segment polygon. It runs along the outer ellipse from startAngle to
        /// the end, then along an ellipse 40 units smaller in each diameter back to startAngle.
        /// Each point goes into both float lists and a rounded Point list, so either drawing path
        /// can be used.
        /// </summary>
        public virtual void doArc(java.awt.Graphics g, Gc gc, java.awt.Point center, java.awt.Point heightWidth, double startAngle, double arcLength) {
            double x, y;
            java.util.Vector xx = new java.util.Vector();
            java.util.Vector yy = new java.util.Vector();
            // convert sweep angle and start angle to radians and a step size
            double sa = startAngle / 180 * Math.PI;
            double ea = (startAngle + arcLength) / 180 * Math.PI;
            // The step is the sweep in radians divided by 200. For a 45 degree sweep it is about
            // 0.003927, giving roughly 200 outer points across 0.785 radians.
            double incr = arcLength / 360 * Math.PI / 100;

            java.util.Vector pts = new java.util.Vector();

            // first part of the arc, from startAngle to endAngle
            double tInc = Math.Abs(incr);
            // Absolute sweep in radians. The two loops count their progress against it with the
            // unsigned step, so a negative sweep steps clockwise but still ends.
            double theta = Math.Abs((arcLength / 360 * Math.PI) * 2);
            double tOFlow = 0.0;
            double t = sa;

            // With a zero sweep the step is 0 and theta is 0, so both loops are skipped and the
            // polygon is just the end and start points.
            while (tOFlow < theta) {
                // heightWidth.x / 2 is integer division because Point fields are ints, so an odd
                // diameter such as 301 gives a radius of 150.
                x = center.x + Math.Cos(t) * (heightWidth.x / 2);
                y = center.y + Math.Sin(t) * (heightWidth.y / 2);
                xx.addElement(new java.lang.Float(x));
                yy.addElement(new java.lang.Float(y));
                pts.addElement(new java.awt.Point((int) java.lang.Math.round(x), (int) java.lang.Math.round(y)));
                t += incr;
                tOFlow += tInc;
            }

            // fill in the last point, the endAngle
            x = center.x + Math.Cos(ea) * (heightWidth.x / 2);
            y = center.y + Math.Sin(ea) * (heightWidth.y / 2);
            xx.addElement(new java.lang.Float(x));
            yy.addElement(new java.lang.Float(y));
            pts.addElement(new java.awt.Point((int) java.lang.Math.round(x), (int) java.lang.Math.round(y)));

            // do the radial part
            heightWidth = new java.awt.Point(heightWidth.x - 40, heightWidth.y - 40);

            // the second part of the arc, form endAngle to start angle
            while (theta > 0) {
                x = center.x + Math.Cos(t) * (heightWidth.x / 2);
                y = center.y + Math.Sin(t) * (heightWidth.y / 2);
                xx.addElement(new java.lang.Float(x));
                yy.addElement(new java.lang.Float(y));
                pts.addElement(new java.awt.Point((int) java.lang.Math.round(x), (int) java.lang.Math.round(y)));
                t -= incr;
                theta -= tInc;
            }

            // fill in the last pt of the arc, the start pt
            x = center.x + Math.Cos(sa) * (heightWidth.x / 2);
            y = center.y + Math.Sin(sa) * (heightWidth.y / 2);
            xx.addElement(new java.lang.Float(x));
            yy.addElement(new java.lang.Float(y));
            pts.addElement(new java.awt.Point((int) java.lang.Math.round(x), (int) java.lang.Math.round(y)));

            // kind of gross, but now we need to convert the Vectors to basic arrays

            if (gc.getHelper() != null) {
                float[] pp = new float[xx.size()];
                float[] pp1 = new float[pp.Length];
                for (int jj = 0; jj < pp.Length; jj++) {
                    pp[jj] = ((java.lang.Float) xx.elementAt(jj)).floatValue();
                    pp1[jj] = ((java.lang.Float) yy.elementAt(jj)).floatValue();
                }
                gc.getHelper().drawPolygon(g, pp, pp1);
            } else {
                java.awt.Point[] gp = new java.awt.Point[pts.size()];
                for (int jj = 0; jj < gp.Length; jj++) {
                    gp[jj] = ((java.awt.Point) pts.elementAt(jj));
                }
                gc.drawPolygon(g, gp);
            }
        }

        // draw scale.
        void drawScale(java.awt.Graphics g) {
            // Order is major ticks, then labels, then minor ticks, so later items paint over
            // earlier ones. Each is gated by its own visibility flag.
            if (majTickVis) {
                drawMajTicks(g);
            }
            if (labelVis) {
                drawSALabels(g);
            }
            if (minTickVis) {
                drawMinTicks(g);
            }
        }

        public virtual bool getLabelsInside() {
            return labelsInside;
        }

        public virtual int getSpeedoPosition() {
            return speedoPosition;
        }

        public virtual void setLabelsInside(bool yesNo) {
            labelsInside = yesNo;
        }

        /// <summary>
        /// The body is empty, so calling this leaves the current scaling unchanged.
        /// </summary>
        public override void setLogScaling(bool yesNo) {
            // log axes not permitted on semi circular axes!
        }

        public virtual void setSpeedoPosition(int pos) {
            // The position is stored before the switch. Values outside 0 to 8 therefore stick,
            // while startAngle and arcLength keep their previous values.
            speedoPosition = pos;
            switch (speedoPosition) {
                // flat
                case 0:
                    // draws a 270 degree arc starting at 315 degrees
                    startAngle = 315;
                    arcLength = 270;
                    break;
                // north, (default position)
                case 1:
                    // draws a clockwise semicircle above the plot area
                    startAngle = 0;
                    arcLength = 180;
                    break;
                // south
                case 2:
                    // draws a counter clockwise semicircle below the plot area
                    startAngle = 0;
                    arcLength = -180;
                    break;
                // west
                case 3:
                    // draws a counter clockwise semicircle to the left of the plot area
                    startAngle = 90;
                    arcLength = -180;
                    break;
                // east
                case 4:
                    // draws a clockwise semicircle to the right of the plot area
                    startAngle = 90;
                    arcLength = 180;
                    break;
                // northwest
                case 5:
                    // draws a counter clockwise quadrant in the upper left over the plot area
                    startAngle = 90;
                    arcLength = -90;
                    break;
                // northeast
                case 6:
                    // draws a clockwise quadrant in the upper right over the plot area
                    startAngle = 90;
                    arcLength = 90;
                    break;
                // southeast
                case 7:
                    // draws a counter clockwise quadrant in the lower right over the plot area
                    startAngle = 180;
                    arcLength = 90;
                    break;
                // southwest
                case 8:
                    // draws a counter clockwise quadrant in the lower left over the plot area
                    startAngle = 0;
                    arcLength = -90;
                    break;
            }
        }

        /// <summary>
        /// Defaults. Both constructors follow this with setSpeedoPosition(1), so a new axis ends up
        /// with startAngle 0, arcLength 180 and labels inside.
        /// </summary>
        private void init() {
            speedoPosition = 1;
            labelsInside = true;
            startAngle = 0;
            arcLength = 360;
            centerX = 0.5;
            centerY = 0.5;
        }
    }
}
