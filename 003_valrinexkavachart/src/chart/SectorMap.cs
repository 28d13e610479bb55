/*
 * Lays out and paints a treemap-style chart. Each leading non-null dataset gets a rectangle of the
 * plot area in proportion to its share of the grand y total. That rectangle is then split among
 * the dataset's points by each point's share of the set's total. doSectorMap rebuilds everything
 * on every draw: it counts datasets, builds the sectors vectors through initSectors and
 * populateSectors, sorts each set's point sectors, computes rectangles with the two recursive
 * define methods, then paints through doDraw. Painting fills each point rectangle (optionally with
 * a color blended from its x value), outlines datasets, registers rectangles in the display list
 * and centers labels.
 */
namespace valrinex.kavachart.chart {
    using System;
    using com.ms.vjsharp.util;
    using java.awt;
    using System.ComponentModel;
    
    
/// <summary>
/// Fields left at their unset values (baseValue -Infinity, secondaryColor null) are filled in by
/// doDraw, and those changes stay for later draws.
/// </summary>
public class SectorMap : DataRepresentation {
        
        /// <summary>
        /// Count of leading non-null datasets, recomputed by doSectorMap through datasetsInUse;
        /// every per-dataset loop stops here.
        /// </summary>
        public int numDatasets;
        
        /// <summary>
        /// One inner Vector per dataset: element 0 is the Sector for the whole dataset, elements
        /// 1..n are one Sector per data point, reordered by sortVector, so a point's position is
        /// not its index and getDatumSector searches by datumNumber.
        /// </summary>
        public java.util.Vector sectors;
        
        /// <summary>
        /// Sum of every dataset's y total, reset by initSectors and accumulated by populateSectors;
        /// the divisor for each dataset's share.
        /// </summary>
        public double datasetTotal;
        
        /// <summary>
        /// Per-dataset y totals indexed by dataset number; initDefaults allocates
        /// Chart.MAX_DATASETS slots.
        /// </summary>
        public double[] dataTotals;
        
        /// <summary>
        /// Gradient color at baseValue: points at or above baseValue blend from it toward the Gc
        /// fill color, points below blend toward it from secondaryColor.
        /// </summary>
        public java.awt.Color baseColor;
        
        /// <summary>
        /// Gradient pivot on x; -Infinity means unset, and doDraw then replaces it with the
        /// dataset's minimum x.
        /// </summary>
        public double baseValue;
        
        /// <summary>
        /// Gradient color at the minimum x; when null, doDraw takes the dataset's secondary fill
        /// color.
        /// </summary>
        public java.awt.Color secondaryColor;
        
        /// <summary>
        /// When true, doDatumSector colors each point rectangle by its x value instead of the plain
        /// fill color.
        /// </summary>
        public bool useGradientColoring;
        
        /// <summary>
        /// A whole rectangle's share: the starting percent of both layout passes and the
        /// placeholder share of each dataset sector.
        /// </summary>
        public const double MAX_PERCENT = 1;
        
        /// <summary>
        /// Layout closes the first group once its accumulated share passes this fraction of the
        /// range's total, giving roughly even halves.
        /// </summary>
        public const double THRESHOLD = 0.5;
        
        /// <summary>
        /// labelStyle value: label each point with its formatted y.
        /// </summary>
        public const int LABEL_Y_VALUE = 0;
        
        /// <summary>
        /// labelStyle value: label each point with its formatted x.
        /// </summary>
        public const int LABEL_X_VALUE = 1;
        
        /// <summary>
        /// labelStyle value: use the point's own label, falling back to formatted y when it has
        /// none.
        /// </summary>
        public const int LABEL_STRING = 2;
        
        /// <summary>
        /// One of the LABEL_ constants; any other value keeps the point's own label.
        /// </summary>
        public int labelStyle;
        
        /// <summary>
        /// Datasets, plotarea and globals are assigned later; initDefaults allocates dataTotals and
        /// sets the gradient and label defaults.
        /// </summary>
        public SectorMap() {
            this.initDefaults();
        }
        
        /// <summary>
        /// Nothing is laid out here; sectors are built only when draw or drawInd runs.
        /// </summary>
        public SectorMap(Dataset[] d, Plotarea p, Globals g) {
            this.initDefaults();
            this.datasets = d;
            this.plotarea = p;
            this.globals = g;
        }
        
        /// <summary>
        /// Returns the index of the first null slot, or the array length when none is null, so
        /// datasets after a gap are ignored. Example: [a, b, null, c] gives 2.
        /// </summary>
        public virtual int datasetsInUse() {
            int i = 0;
            for (; (i < this.datasets.Length); i = (i + 1)) {
                if ((this.datasets[i] == null)) {
                    return i;
                }
            }
            return i;
        }
        
        /// <summary>
        /// Recursively splits the rectangle among dataset sectors start0..end0 (inclusive), whose
        /// percentages sum to percent. A single sector takes the whole rectangle. Otherwise sectors
        /// are taken from start0 until their share passes half of percent. The rectangle is cut in
        /// that proportion across the width when horizontal, or down the height otherwise. Each
        /// part then recurses with the opposite orientation.
        /// </summary>
        public virtual void defineDatasetSectors(int x, int y, int width, int height, double percent, bool horizontal, int start0, int end0) {
            if ((start0 == end0)) {
                Sector s = this.getDatasetSector(start0);
                s.xLoc = x;
                s.yLoc = y;
                s.width = width;
                s.height = height;
            }
            else {
                // Decide if we have to change the shape based on the
                // dimensions of the plot area
                if (((end0 - start0) 
                            == 1)) {
                    // For a two-sector range, a rectangle at least twice as wide as tall is cut
                    // across its width and one at least twice as tall as wide is cut down its
                    // height, keeping both pieces nearer to square.
                    if (((width >= (2 * height)) 
                                && !horizontal)) {
                        horizontal = true;
                    }
                    if ((height >= (2 * width))) {
                        if (horizontal) {
                            horizontal = false;
                        }
                    }
                }
                // Count off the number of datasets that
                // are in this set of datasets
                int numDataInThisGroup = start0;
                // After the loop numDataInThisGroup is one past the first group's last sector;
                // firstDataPlaced walks the sectors being summed.
                int firstDataPlaced = start0;
                // Count the cumulative percentage for this group
                double cumulativePercent = 0;
                // The loop always takes at least one sector and breaks before end0 is taken, so
                // both groups are non-empty. Example: shares 0.2, 0.3, 0.5 over 0..2 with percent
                // 1: after 0.2 the ratio is 0.2, so the loop goes on; after adding 0.3
                // numDataInThisGroup equals end0 and it breaks, giving group 0..1 with 0.5.
                do  {
                    numDataInThisGroup++;
                    Sector s = this.getDatasetSector(firstDataPlaced);
                    cumulativePercent = (cumulativePercent + s.percentage);
                    firstDataPlaced++;
                    if ((numDataInThisGroup == end0)) {
                        break;
                    }
                }
                while (((cumulativePercent / percent) 
                            <= THRESHOLD));
                // determine new edges
                int edgeX = (x + Utilities.doubleToInt((width * (cumulativePercent / percent))));
                int edgeY = (y + Utilities.doubleToInt((height * (cumulativePercent / percent))));
                // recursion
                if (horizontal) {
                    // The second part takes the leftover width and percent, so the two widths
                    // always add up to width whatever the int conversion does.
                    this.defineDatasetSectors(x, y, (edgeX - x), height, cumulativePercent, false, start0, (numDataInThisGroup - 1));
                    this.defineDatasetSectors(edgeX, y, (width - (edgeX - x)), height, (percent - cumulativePercent), false, numDataInThisGroup, end0);
                }
                else {
                    // Example continued: the 100x25 part for 0..1 arrives horizontal, its width is
                    // at least twice its height, and it splits at x + 100 * 0.2 / 0.5 = x + 40
                    // into 40x25 and 60x25.
                    this.defineDatasetSectors(x, y, width, (edgeY - y), cumulativePercent, true, start0, (numDataInThisGroup - 1));
                    this.defineDatasetSectors(x, edgeY, width, (height - (edgeY - y)), (percent - cumulativePercent), true, numDataInThisGroup, end0);
                }
            }
        }
        
        /// <summary>
        /// Same layout as defineDatasetSectors, applied to the point sectors of dataset which
        /// inside that dataset's rectangle. Indices are positions in the sorted inner Vector, from
        /// 1 upward, so the dataset sector at position 0 is never touched.
        /// </summary>
        public virtual void defineDatumSectors(int x, int y, int width, int height, double percent, bool horizontal, int start0, int end0, int which) {
            if ((start0 == end0)) {
                Sector s = ((Sector)(((java.util.Vector)(this.sectors.elementAt(which))).elementAt(start0)));
                s.xLoc = x;
                s.yLoc = y;
                s.width = width;
                s.height = height;
            }
            else {
                // Decide if we have to change the shape based on the
                // dimensions of the plot area
                if (((end0 - start0) 
                            == 1)) {
                    if (((width >= (2 * height)) 
                                && !horizontal)) {
                        horizontal = true;
                    }
                    if ((height >= (2 * width))) {
                        if (horizontal) {
                            horizontal = false;
                        }
                    }
                }
                // Count off the number of datasets that
                // are in this set of datasets
                int numDataInThisGroup = start0;
                int firstDataPlaced = start0;
                // Count the cumulative percentage for this group
                double cumulativePercent = 0;
                do  {
                    numDataInThisGroup++;
                    Sector s = ((Sector)(((java.util.Vector)(this.sectors.elementAt(which))).elementAt(firstDataPlaced)));
                    cumulativePercent = (cumulativePercent + s.percentage);
                    firstDataPlaced++;
                    if ((numDataInThisGroup == end0)) {
                        break;
                    }
                }
                while (((cumulativePercent / percent) 
                            <= THRESHOLD));
                // determine new edges
                int edgeX = (x + Utilities.doubleToInt((width * (cumulativePercent / percent))));
                int edgeY = (y + Utilities.doubleToInt((height * (cumulativePercent / percent))));
                // recursion
                if (horizontal) {
                    this.defineDatumSectors(x, y, (edgeX - x), height, cumulativePercent, false, start0, (numDataInThisGroup - 1), which);
                    this.defineDatumSectors(edgeX, y, (width - (edgeX - x)), height, (percent - cumulativePercent), false, numDataInThisGroup, end0, which);
                }
                else {
                    this.defineDatumSectors(x, y, width, (edgeY - y), cumulativePercent, true, start0, (numDataInThisGroup - 1), which);
                    this.defineDatumSectors(x, edgeY, width, (height - (edgeY - y)), (percent - cumulativePercent), true, numDataInThisGroup, end0, which);
                }
            }
        }
        
        /// <summary>
        /// Scales the plot area's fractional corners by globals.maxX and maxY into pixels, lays out
        /// the datasets across that rectangle, then lays out each dataset's points inside its own
        /// rectangle. It reads shares and order from sectors, so initSectors and sorting must come
        /// first.
        /// </summary>
        public virtual void defineSectors() {
            int x = Utilities.doubleToInt((this.plotarea.llX * this.globals.maxX));
            int y = Utilities.doubleToInt((this.plotarea.llY * this.globals.maxY));
            int width = Utilities.doubleToInt(((this.plotarea.urX - this.plotarea.llX) 
                            * this.globals.maxX));
            int height = Utilities.doubleToInt(((this.plotarea.urY - this.plotarea.llY) 
                            * this.globals.maxY));
            // Dataset shares add up to MAX_PERCENT, matching the whole plot rectangle.
            this.defineDatasetSectors(x, y, width, height, MAX_PERCENT, false, 0, (this.sectors.size() - 1));
            {
                int i = 0;
                for (; (i < this.numDatasets); i = (i + 1)) {
                    Sector s = this.getDatasetSector(i);
                    x = s.xLoc;
                    y = s.yLoc;
                    width = s.width;
                    height = s.height;
                    // Each set's values split that set's rectangle, and their percentages also sum
                    // to 1. A set with no data has no datum sectors to lay out.
                    if ((((java.util.Vector)(this.sectors.elementAt(i))).size() > 1)) {
                        // The range starts at 1 to skip the dataset sector at position 0.
                        this.defineDatumSectors(x, y, width, height, MAX_PERCENT, false, 1, (((java.util.Vector)(this.sectors.elementAt(i))).size() - 1), i);
                    }
                }
            }
        }
        
        /// <summary>
        /// Blends each RGB channel linearly, on a 0..1 scale, from startColor at lowVal to endColor
        /// at highVal. Example: start (0,0,0), end (255,0,0), lowVal 0, highVal 10, val 5 gives t =
        /// 0.5 and red 0.5, about 128 of 255.
        /// </summary>
        public virtual Color determineGradientColor(Color startColor, Color endColor, double lowVal, double highVal, double val) {
            float r0 = (((float)(startColor.getRed())) / 255F);
            float g0 = (((float)(startColor.getGreen())) / 255F);
            float b0 = (((float)(startColor.getBlue())) / 255F);
            float r1 = (((float)(endColor.getRed())) / 255F);
            float g1 = (((float)(endColor.getGreen())) / 255F);
            float b1 = (((float)(endColor.getBlue())) / 255F);
            float t = ((float)(((val - lowVal) 
                            / (highVal - lowVal))));
            float r = ((float)((((r1 - r0) 
                                * t) 
                                + r0)));
            float g = ((float)((((g1 - g0) 
                                * t) 
                                + g0)));
            float b = ((float)((((b1 - b0) 
                                * t) 
                                + b0)));
            return new Color(r, g, b);
        }
        
        /// <summary>
        /// Outlines a dataset's rectangle with its Gc only when outlineFills is set; doDraw turns
        /// that on for every dataset in shared-color mode.
        /// </summary>
        public virtual void doDatasetSector(Graphics g, int which, bool individualColors) {
            Gc gc = this.datasets[which].getGc();
            if ((gc.outlineFills == false)) {
                return ;
            }
            Sector s = this.getDatasetSector(which);
            Point[] pts = new Point[5];
            pts[0] = new Point(s.xLoc, s.yLoc);
            pts[1] = new Point(s.xLoc, (s.yLoc + s.height));
            pts[2] = new Point((s.xLoc + s.width), (s.yLoc + s.height));
            pts[3] = new Point((s.xLoc + s.width), s.yLoc);
            // The fifth point repeats the first so the polyline closes the rectangle.
            pts[4] = pts[0];
            gc.drawPolyline(g, pts);
        }
        
        /// <summary>
        /// Fills one point's rectangle with the point's own Gc in individual mode, otherwise with
        /// the dataset's Gc. minX and maxX are the dataset's x range, passed by doDraw for gradient
        /// scaling.
        /// </summary>
        public virtual void doDatumSector(Graphics g, int whichSet, int whichSector, bool individualColors, double minX, double maxX) {
            Gc gc;
            if (individualColors) {
                gc = this.datasets[whichSet].getDataElementAt(whichSector).gc;
            }
            else {
                gc = this.datasets[whichSet].gc;
            }
            // Looked up by datum number, because sorting moved sectors away from data order.
            Sector s = this.getDatumSector(whichSet, whichSector);
            Point p0 = new Point(s.xLoc, s.yLoc);
            Point p1 = new Point((s.xLoc + s.width), (s.yLoc + s.height));
            // With gradient coloring the point's x picks the color. At or above baseValue it
            // blends from baseColor to the Gc fill color over baseValue..maxX. Below it, it blends
            // from secondaryColor to baseColor over minX..baseValue.
            if (this.useGradientColoring) {
                double val = this.datasets[whichSet].getDataElementAt(whichSector).x;
                Color origFillColor = gc.fillColor;
                if ((val >= this.baseValue)) {
                    gc.fillColor = this.determineGradientColor(this.baseColor, origFillColor, this.baseValue, maxX, val);
                }
                else {
                    gc.fillColor = this.determineGradientColor(this.secondaryColor, this.baseColor, minX, this.baseValue, val);
                }
                gc.fillRect(g, p0, p1);
                // The Gc is shared by other points (the whole dataset in shared mode), so its
                // original fill color is put back.
                gc.fillColor = origFillColor;
            }
            else {
                gc.fillRect(g, p0, p1);
            }
            // Both this representation's and the globals' display-list flags must be on. The same
            // rectangle is registered for the point, the dataset and this map, with the point
            // first in individual mode and the dataset first otherwise.
            if ((this.useDisplayList 
                        && this.globals.useDisplayList)) {
                if (individualColors) {
                    this.globals.displayList.addRectangle(this.datasets[whichSet].getDataElementAt(whichSector), p0, p1);
                    this.globals.displayList.addRectangle(this.datasets[whichSet], p0, p1);
                }
                else {
                    this.globals.displayList.addRectangle(this.datasets[whichSet], p0, p1);
                    this.globals.displayList.addRectangle(this.datasets[whichSet].getDataElementAt(whichSector), p0, p1);
                }
                this.globals.displayList.addRectangle(this, p0, p1);
            }
        }
        
        /// <summary>
        /// Per dataset, paints every point and then the dataset outline over them. With labels on,
        /// all labels follow after every fill, so no later rectangle covers them.
        /// </summary>
        public virtual void doDraw(Graphics g, bool individualColors) {
            int i;
            int j;
            // These stay at -Infinity when gradient coloring is off; doDatumSector reads them only
            // with gradient coloring on.
            double minX = double.NegativeInfinity;
            double maxX = double.NegativeInfinity;
            // In shared-color mode each dataset without outlines is switched to a black outline so
            // set boundaries show; the change stays on the dataset's Gc after drawing.
            if ((individualColors == false)) {
                for (i = 0; (i < this.numDatasets); i = (i + 1)) {
                    if ((this.datasets[i].gc.outlineFills 
                                == false)) {
                        this.datasets[i].gc.outlineFills = true;
                        this.datasets[i].gc.lineColor = Color.black;
                    }
                }
            }
            for (i = 0; (i < this.numDatasets); i = (i + 1)) {
                // The gradient range is taken per dataset. A null secondaryColor is filled from
                // the dataset's secondary fill color; if that is also null, baseValue becomes
                // minX, so every point falls in the baseColor-to-fill-color half.
                if (this.useGradientColoring) {
                    maxX = this.datasets[i].maxX();
                    minX = this.datasets[i].minX();
                    if ((this.secondaryColor == null)) {
                        this.secondaryColor = this.datasets[i].gc.getSecondaryFillColor();
                        if ((this.secondaryColor == null)) {
                            this.baseValue = minX;
                        }
                    }
                }
                // An unset baseValue becomes the dataset's minimum x, and a non-null
                // secondaryColor then replaces baseColor. With gradient coloring off, minX is
                // -Infinity, so this branch runs again for each dataset.
                if ((this.baseValue 
                            == double.NegativeInfinity)) {
                    this.baseValue = minX;
                    if ((this.secondaryColor != null)) {
                        this.baseColor = this.secondaryColor;
                    }
                }
                for (j = 0; (j < this.datasets[i].data.size()); j = (j + 1)) {
                    this.doDatumSector(g, i, j, individualColors, minX, maxX);
                }
                this.doDatasetSector(g, i, individualColors);
            }
            if (this.labelsOn) {
                for (i = 0; (i < this.numDatasets); i = (i + 1)) {
                    for (j = 0; (j < this.datasets[i].data.size()); j = (j + 1)) {
                        this.doSectorLabel(g, i, j);
                    }
                }
            }
        }
        
        /// <summary>
        /// Chooses the label text by labelStyle and returns when there is none. It centers the text
        /// in the point's rectangle: x is the center minus half the text width, y the center minus
        /// half the font's maximum ascent. The text is drawn through the dataset's Gc with its
        /// label font and color. doDraw calls this only while labelsOn is true.
        /// </summary>
        public virtual void doSectorLabel(Graphics g, int whichSet, int whichSector) {
            String labelString;
            Datum d = this.datasets[whichSet].getDataElementAt(whichSector);
            labelString = d.getLabel();
            Sector s = this.getDatumSector(whichSet, whichSector);
            if (this.labelsOn) {
                // LABEL_STRING keeps the point's label and falls back to formatted y; the other
                // two styles replace it; an unknown style keeps it.
                if ((this.labelStyle == LABEL_STRING)) {
                    if ((labelString == null)) {
                        labelString = this.formatLabel(d.y);
                    }
                }
                else {
                    if ((this.labelStyle == LABEL_Y_VALUE)) {
                        labelString = this.formatLabel(d.y);
                    }
                    else {
                        if ((this.labelStyle == LABEL_X_VALUE)) {
                            labelString = this.formatLabel(d.x);
                        }
                    }
                }
                if ((labelString == null)) {
                    return ;
                }
            }
            g.setFont(this.datasets[whichSet].getLabelFont());
            g.setColor(this.datasets[whichSet].labelColor);
            FontMetrics fm = g.getFontMetrics();
            Point p = new Point((s.xLoc + (s.width / 2)), (s.yLoc + (s.height / 2)));
            this.datasets[whichSet].getGc().drawString(g, (p.x - (fm.stringWidth(labelString) / 2)), (p.y - (fm.getMaxAscent() / 2)), labelString);
        }
        
        /// <summary>
        /// Rebuilds all sector state from the current datasets on every call, in an order each step
        /// depends on: count, allocate, compute shares, sort each set's points, lay out rectangles,
        /// paint.
        /// </summary>
        public virtual void doSectorMap(Graphics g, bool individualColors) {
            this.numDatasets = this.datasetsInUse();
            this.sectors = new java.util.Vector(this.numDatasets);
            this.initSectors();
            for (int i = 0; (i < this.numDatasets); i = (i + 1)) {
                // Only positions 1..n are sorted; the dataset sector stays at position 0.
                this.sortVector(((java.util.Vector)(this.sectors.elementAt(i))));
            }
            this.defineSectors();
            this.doDraw(g, individualColors);
        }
        
        /// <summary>
        /// Shared-color drawing, where dataset Gcs color the points; a null Graphics draws nothing.
        /// </summary>
        public override void draw(Graphics g) {
            if ((g == null)) {
                return ;
            }
            this.doSectorMap(g, false);
        }
        
        /// <summary>
        /// Individual-color drawing, where each point's own Gc colors it; a null Graphics draws
        /// nothing.
        /// </summary>
        public virtual void drawInd(Graphics g) {
            if ((g == null)) {
                return ;
            }
            this.doSectorMap(g, true);
        }
        
        public virtual java.awt.Color getBaseColor() {
            return this.baseColor;
        }
        
        public virtual double getBaseValue() {
            return this.baseValue;
        }
        
        /// <summary>
        /// Position 0 of the dataset's inner Vector; valid only after initSectors has filled
        /// sectors.
        /// </summary>
        public virtual Sector getDatasetSector(int which) {
            return ((Sector)(((java.util.Vector)(this.sectors.elementAt(which))).elementAt(0)));
        }
        
        /// <summary>
        /// Linear search over positions 1..n for the sector with the given datum number; returns
        /// null when none matches.
        /// </summary>
        public virtual Sector getDatumSector(int whichSet, int whichDatum) {
            Sector s = null;
            bool found = false;
            java.util.Vector v = ((java.util.Vector)(this.sectors.elementAt(whichSet)));
            for (int i = 1; ((i < v.size()) 
                        && (found == false)); i = (i + 1)) {
                s = ((Sector)(v.elementAt(i)));
                if ((s.datumNumber == whichDatum)) {
                    found = true;
                }
            }
            if ((found == false)) {
                s = null;
            }
            return s;
        }
        
        public virtual java.awt.Color getSecondaryColor() {
            return this.secondaryColor;
        }
        
        public virtual bool getUseGradientColoring() {
            return this.useGradientColoring;
        }
        
        public virtual int getLabelStyle() {
            return this.labelStyle;
        }
        
        /// <summary>
        /// Expects the empty sectors Vector that doSectorMap supplies. It appends one inner Vector
        /// per dataset, sized for the dataset sector plus each point, and fills them. Only then are
        /// dataset shares set, because datasetTotal is complete only after every set is summed.
        /// Example: totals 30 and 70 give shares 0.3 and 0.7.
        /// </summary>
        public virtual void initSectors() {
            this.datasetTotal = 0;
            for (int i = 0; (i < this.numDatasets); i = (i + 1)) {
                this.sectors.addElement(new java.util.Vector((this.datasets[i].getData().size() + 1)));
            }
            for (int i = 0; (i < this.numDatasets); i = (i + 1)) {
                this.populateSectors(i);
            }
            for (int i = 0; (i < this.numDatasets); i = (i + 1)) {
                Sector s = this.getDatasetSector(i);
                s.percentage = (this.dataTotals[i] / this.datasetTotal);
            }
        }
        
        /// <summary>
        /// Sums the dataset's y values into dataTotals and datasetTotal. It then appends the
        /// dataset sector, followed by one sector per point holding y over the set total. Example:
        /// y values 2, 3, 5 give a total of 10 and shares 0.2, 0.3, 0.5.
        /// </summary>
        public virtual void populateSectors(int whichSet) {
            int i;
            int numData = this.datasets[whichSet].getData().size();
            double setTotal = 0;
            double p;
            java.util.Vector v = ((java.util.Vector)(this.sectors.elementAt(whichSet)));
            for (i = 0; (i < numData); i = (i + 1)) {
                setTotal = (setTotal 
                            + this.datasets[whichSet].getDataElementAt(i).y);
            }
            this.dataTotals[whichSet] = setTotal;
            this.datasetTotal = (this.datasetTotal + setTotal);
            // Passed -1 where point sectors pass their index i, and MAX_PERCENT until initSectors
            // sets the real share.
            v.addElement(new Sector(whichSet, -1, MAX_PERCENT, true));
            for (i = 0; (i < numData); i = (i + 1)) {
                p = (this.datasets[whichSet].getDataElementAt(i).y / setTotal);
                v.addElement(new Sector(whichSet, i, p, false));
            }
        }
        
        public virtual void setBaseColor(java.awt.Color _base) {
            this.baseColor = _base;
        }
        
        public virtual void setBaseValue(double _base) {
            this.baseValue = _base;
        }
        
        public virtual void setSecondaryColor(java.awt.Color c) {
            this.secondaryColor = c;
        }
        
        public virtual void setUseGradientColoring(bool tf) {
            this.useGradientColoring = tf;
        }
        
        public virtual void setLabelStyle(int style) {
            this.labelStyle = style;
        }
        
        /// <summary>
        /// Recursive quicksort over x[lo0..hi0], ordered by Sector.compare and partitioned around
        /// the middle element. Ranges of zero or one element are left as they are. A two-element
        /// range is swapped directly when compare(x[hi], x[lo]) holds.
        /// </summary>
        private void sort(Sector[] x, int lo0, int hi0) {
            int lo = lo0;
            int hi = hi0;
            if ((hi0 == (lo0 + 1))) {
                // only two elements
                if (Sector.compare(x[hi], x[lo])) {
                    this.swap(x, lo, hi);
                }
                return ;
            }
            else {
                if ((hi0 > lo0)) {
                    Sector mid = x[((lo0 + hi0) / 2)];
                    while ((lo <= hi)) {
                        // lo stops at an element for which compare(element, mid) fails, and hi at
                        // one for which compare(mid, element) fails. The pair is swapped and both
                        // move inward until they cross.
                        for (; ((lo < hi0) 
                                    && Sector.compare(x[lo], mid)); lo = (lo + 1)) {
                        }
                        for (; ((hi > lo0) 
                                    && Sector.compare(mid, x[hi])); hi = (hi - 1)) {
                        }
                        if ((lo <= hi)) {
                            this.swap(x, lo, hi);
                            lo = (lo + 1);
                            hi = (hi - 1);
                        }
                    }
                    // After crossing, lo0..lo-1 and hi+1..hi0 are sorted separately.
                    if ((lo0 < hi)) {
                        this.sort(x, lo0, (lo - 1));
                    }
                    this.sort(x, (hi + 1), hi0);
                }
            }
        }
        
        /// <summary>
        /// Copies positions 1..n into an array, sorts it and writes it back, leaving the dataset
        /// sector at 0. A dataset with no points gives an empty array, and sort does nothing with
        /// it.
        /// </summary>
        private void sortVector(java.util.Vector v) {
            int i;
            Sector[] a = new Sector[(v.size() - 1)];
            for (i = 0; (i < a.Length); i = (i + 1)) {
                a[i] = ((Sector)(v.elementAt((i + 1))));
            }
            this.sort(a, 0, (a.Length - 1));
            for (i = 0; (i < a.Length); i = (i + 1)) {
                v.setElementAt(a[i], (i + 1));
            }
        }
        
        private void swap(Sector[] x, int i, int j) {
            if ((i == j)) {
                return ;
            }
            Sector tmp = x[i];
            x[i] = x[j];
            x[j] = tmp;
        }
        
        /// <summary>
        /// Shared by both constructors. baseValue -Infinity and a null secondaryColor serve as
        /// unset markers that doDraw replaces; labels default to LABEL_STRING.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void initDefaults() {
            this.dataTotals = new double[Chart.MAX_DATASETS];
            this.baseColor = java.awt.Color.black;
            this.baseValue = double.NegativeInfinity;
            this.secondaryColor = null;
            this.useGradientColoring = false;
            this.labelStyle = LABEL_STRING;
        }
    }
}
