/*
 * Chart whose data representation is a SectorMap. initChart builds globals, plot area, background,
 * datasets, the map and a legend. drawGraph paints background, map, annotation and (when visible)
 * the legend in that order, so later layers cover earlier ones. The individualColors flag picks
 * per-point or per-dataset coloring of the map, and setIndividualColors swaps the legend between
 * PieLegend and Legend to match, carrying over its appearance settings.
 */
namespace valrinex.kavachart.chart {
    using System;
    using java.awt;
    using System.ComponentModel;
    
    
public class SectorMapChart : Chart {
        
        /// <summary>
        /// Kept in step with the chart's dataRepresentation by initChart and setSectorMap.
        /// </summary>
        public SectorMap sectorMap;
        
        /// <summary>
        /// When true, drawGraph calls drawInd, which colors each point with its own Gc.
        /// </summary>
        public bool individualColors;
        
        public SectorMapChart() {
            this.initDefaults();
        }
        
        public SectorMapChart(String s) : 
                base(s) {
            this.initDefaults();
        }
        
        public SectorMapChart(java.util.Locale locale) : 
                base(locale) {
            this.initDefaults();
        }
        
        public SectorMapChart(String name, java.util.Locale locale) : 
                base(name, locale) {
            this.initDefaults();
        }
        
        /// <summary>
        /// Draws onto the chart's canvas; without one nothing happens.
        /// </summary>
        public override void drawGraph() {
            if ((this.canvas == null)) {
                return ;
            }
            this.drawGraph(this.canvas);
        }
        
        /// <summary>
        /// base.drawGraph(), the base class's own body, only clears the display list. The drawing
        /// on g then follows.
        /// </summary>
        public override void drawGraph(Graphics g) {
            if ((g == null)) {
                return ;
            }
            base.drawGraph();
            this.background.draw(g);
            // Individual mode casts the representation to SectorMap, so it has to hold one, as
            // initChart and setSectorMap set it.
            if (this.individualColors) {
                ((SectorMap)(this.dataRepresentation)).drawInd(g);
            }
            else {
                this.dataRepresentation.draw(g);
            }
            this.drawAnnotation(g);
            if (this.legendVisible) {
                this.legend.draw(g);
            }
        }
        
        public virtual bool getIndividualColors() {
            return this.individualColors;
        }
        
        public virtual SectorMap getSectorMap() {
            return this.sectorMap;
        }
        
        /// <summary>
        /// Creates the parts in this order, making the new SectorMap the representation after
        /// datasets are initialized, then sizes the chart to 640 by 480.
        /// </summary>
        public override void initChart() {
            this.initGlobals();
            this.setPlotarea(new Plotarea());
            this.setBackground(new Background());
            this.initDatasets();
            this.sectorMap = new SectorMap();
            this.setDataRepresentation(this.sectorMap);
            this.setLegend(new Legend());
            this.resize(640, 480);
        }
        
        /// <summary>
        /// Swaps the legend type when the mode changes: Legend for per-dataset mode, PieLegend for
        /// individual mode. Font, background Gc, label color, icon size and gap, position and the
        /// display-list flag are copied; other legend settings are not carried over.
        /// </summary>
        public virtual void setIndividualColors(bool ind) {
            this.individualColors = ind;
            if (((this.individualColors == false) 
                        && (this.legend is PieLegend))) {
                Legend newL = new Legend();
                PieLegend oldL = ((PieLegend)(this.legend));
                newL.userLabelFont = oldL.userLabelFont;
                newL.backgroundGc = oldL.backgroundGc;
                newL.labelColor = oldL.labelColor;
                newL.iconWidth = oldL.iconWidth;
                newL.iconHeight = oldL.iconHeight;
                newL.iconGap = oldL.iconGap;
                newL.llX = oldL.llX;
                newL.llY = oldL.llY;
                newL.useDisplayList = oldL.useDisplayList;
                this.setLegend(newL);
            }
            else {
                if ((this.individualColors 
                            && (this.legend is PieLegend == false))) {
                    PieLegend newL = new PieLegend();
                    Legend oldL = ((Legend)(this.legend));
                    newL.userLabelFont = oldL.userLabelFont;
                    newL.backgroundGc = oldL.backgroundGc;
                    newL.labelColor = oldL.labelColor;
                    newL.iconWidth = oldL.iconWidth;
                    newL.iconHeight = oldL.iconHeight;
                    newL.iconGap = oldL.iconGap;
                    newL.llX = oldL.llX;
                    newL.llY = oldL.llY;
                    newL.useDisplayList = oldL.useDisplayList;
                    this.setLegend(newL);
                }
            }
        }
        
        /// <summary>
        /// Sets both the field and the chart's data representation, so drawGraph and getSectorMap
        /// use the same map.
        /// </summary>
        public virtual void setSectorMap(SectorMap sm) {
            this.sectorMap = sm;
            this.setDataRepresentation(sm);
        }
        
        [EditorBrowsable(EditorBrowsableState.Never)]
        private void initDefaults() {
            this.individualColors = false;
        }
    }
}
