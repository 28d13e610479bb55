/*
 * Provides a row axis for Gantt charts whose range and tick counts come from the number of
 * datasets in use rather than from data values. Positions along it are spaced evenly by major
 * tick, and log scaling is ignored.
 */
using System.Runtime.CompilerServices;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.util;

namespace valrinex.kavachart.chart {
    [JavaInterfaces("1;com/ve/kavachart/chart/AxisInterface;")]
    public class GanttAxis : Axis, AxisInterface {
        
        public GanttAxis() {
        }
        
        public GanttAxis(Dataset[] dsets, bool xAxis, Plotarea plt) : 
                base(dsets, xAxis, plt) {
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        private bool ganttScale() {
            int last = base.datasetsInUse();
            this.axisStart = 0;
            if ((!(this.userAxisStart == null))) {
                this.axisStart = this.userAxisStart.doubleValue();
            }
            if ((!(this.userAxisEnd == null))) {
                last = this.userAxisEnd.intValue();
            }
            if (this.getBarScaling()) {
                this.axisStart = (this.axisStart - 1);
                this.axisEnd = last;
                this.numLabels = last;
                this.numMajTicks = (this.numLabels + 1);
            }
            else {
                this.axisEnd = (last - 1);
                this.numLabels = (last - 1);
                this.numMajTicks = this.numLabels;
            }
            // A zero-width range, such as one dataset without bar scaling, is widened by one unit
            // with one label; grids and minor ticks are then set from the major tick count below.
            if ((this.axisStart == this.axisEnd)) {
                this.numLabels = 1;
                this.numMajTicks = this.numLabels;
                this.numGrids = this.numLabels;
                this.numMinTicks = this.numLabels;
                this.axisEnd = (this.axisEnd + 1);
            }
            this.numGrids = this.numMajTicks;
            this.numMinTicks = (this.numMajTicks * 2);
            return true;
        }
        
        public override void scale() {
            this.ganttScale();
        }
        
        public override void setLogScaling(bool yesNo) {
        }
        
        [JavaFlags(4)]
        public override int whereOnAxis(int whichStep, int whichElement) {
            if ((whichElement == 4) 
                        || ((whichElement == 3) 
                        || (whichElement == 2))) {
                return base.whereOnAxis(whichStep, whichElement);
            }
            float increment = 0;
            if (((this.getSide() == Axis.BOTTOM) 
                        || (this.getSide() == Axis.TOP))) {
                increment = this.getIncrement(this.endPoint.x, this.startPoint.x, this.numMajTicks);
                if (this.getBarScaling()) {
                    return (this.startPoint.x 
                                + Utilities.floatToInt((increment * (whichStep + 1))));
                }
                else {
                    return (this.startPoint.x 
                                + Utilities.floatToInt((increment * whichStep)));
                }
            }
            else {
                increment = this.getIncrement(this.endPoint.y, this.startPoint.y, this.numMajTicks);
                if (this.getBarScaling()) {
                    return (this.startPoint.y 
                                + Utilities.floatToInt((increment * (whichStep + 1))));
                }
                else {
                    return (this.startPoint.y 
                                + Utilities.floatToInt((increment * whichStep)));
                }
            }
        }
    }
}
