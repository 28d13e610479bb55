/*
 * Draws a column chart in which the first dataset is an unstacked column beside a stack built from
 * all the other datasets. getBaseY places each segment: dataset 0 always starts at the baseline,
 * and each later set sits on the earlier sets of the same sign. doBars draws every segment and
 * then the labels, and topBar tells whether a segment ends its stack.
 */
namespace valrinex.kavachart.parts
{
	
	using com.ms.vjsharp.cor;
	using com.ms.vjsharp.util;
	using java.awt;
	using java.io;
	using java.lang;
	using java.text;
	using java.util;
	using valrinex.kavachart.chart;
	
    public class MixedColumn : StackColumn
    {

		public MixedColumn()
		{
		}

        [JavaFlags(4)]
        public override void doBarLabel(Graphics g, double howWide, int whichSet, int whichBar)
        {
            string label;
            double left;
            double bottom;
            double right;
            double top;
            double offset;
            // Dataset 0 takes the half-cluster to the right of the bar index, and every other set
            // takes the half to its left. At bar 4 with clusterWidth 0.8, set 0 spans 4 to 4.4 and
            // the stack spans 3.6 to 4.
            if (whichSet != 0)
            {
                offset = clusterWidth / 2d;
            }
            else
            {
                offset = 0d;
            }
            left = whichBar - offset;
            right = left + (clusterWidth / 2d);
            bottom = getBaseY(whichSet, whichBar);
            top = bottom + datasets[whichSet].getDataElementAt(whichBar).getY();
            // An element's own label is used unless useValueLabels is set. Value labels are
            // skipped for zero values, since those segments have no height.
            if ((datasets[whichSet].getDataElementAt(whichBar).getLabel() != null) && !useValueLabels)
            {
                
                label = datasets[whichSet].getDataElementAt(whichBar).getLabel();
            }
            else
            {
                if (datasets[whichSet].getDataElementAt(whichBar).getY() == 0d)
                {
                    return;
                }
                label = formatLabel(datasets[whichSet].getDataElementAt(whichBar).getY());
            }
            g.setFont(datasets[whichSet].getLabelFont());
            g.setColor(datasets[whichSet].getLabelColor());
            FontMetrics fontMetrics = g.getFontMetrics();
            // The label is centered in its segment, halfway across and halfway between the
            // segment's base and top.
            Point point = dataXfm.point(left + ((right - left) / 2d), bottom + ((top - bottom) / 2d));
            datasets[whichSet].getGc().drawSmartString(g, point.x, point.y, 2, (double)labelAngle, fontMetrics, label);
        }
		
        [JavaFlags(4)]
        public override void doBars(Graphics g, bool individualColors)
        {
            int set;
            int bar;
            int setCount;
            // The longest dataset sets how many bar positions the 3D pass visits.
            int maxBars = 0;
            setCount = datasetsInUse();
            set = 0;
            while (set < setCount)
            {
                if (maxBars < datasets[set].getData().size())
                {
                    maxBars = datasets[set].getData().size();
                }
                set++;
            }
            // The cluster is split evenly among the sets in use, and barWidth is passed to doBar
            // and doDBar for each segment.
            double barWidth = ((double)clusterWidth) / ((double)setCount);
            if (!globals.isThreeD())
            {
                set = 0;
                while (set < setCount)
                {
                    bar = 0;
                    while (bar < datasets[set].getData().size())
                    {
                        doBar(g, barWidth, set, bar, individualColors);
                        bar++;
                    }
                    set++;
                }
            }
            else
            {
                bar = 0;
                while (bar < maxBars)
                {
                    // In 3D, each bar position draws the stacked sets 1 and up first and dataset 0
                    // last, so dataset 0 is painted over them.
                    set = 1;
                    while (set < setCount)
                    {
                        doDBar(g, barWidth, set, bar, individualColors);
                        set++;
                    }
                    doDBar(g, barWidth, 0, bar, individualColors);
                    bar++;
                }
            }
            // Labels are drawn after all the bars so that no segment covers them.
            if (labelsOn)
            {
                set = 0;
                while (set < setCount)
                {
                    bar = 0;
                    while (bar < datasets[set].getData().size())
                    {
                        doBarLabel(g, barWidth, set, bar);
                        bar++;
                    }
                    set++;
                }
            }
        }

        [JavaFlags(4)]
        public override double getBaseY(int whichSet, int whichBar)
        {
            int set;
            double result = baseline;
            if (whichSet == 0)
            {
                return baseline;
            }
            // Positive values stack only on earlier positive sets, and negative values only on
            // earlier negative ones, with set 0 always left out. With baseline 0 and sets 1 to 3
            // holding 5, -2 and 3, set 3 starts at 5 and set 2 starts at 0.
            if (this.datasets[whichSet].getDataElementAt(whichBar).getY() > baseline)
            {
                
                set = 1;
                while (set < whichSet)
                {
                    if (this.datasets[set].getDataElementAt(whichBar).getY() > baseline)
                    {
                        result += this.datasets[set].getDataElementAt(whichBar).getY();
                    }
                    set++;
                }
            }
            else
            {
                
                set = 1;
                while (set < whichSet)
                {
                    if (this.datasets[set].getDataElementAt(whichBar).getY() < baseline)
                    {
                        result += this.datasets[set].getDataElementAt(whichBar).getY();
                    }
                    set++;
                }
            }
            return result;
        }

        [JavaFlags(4)]
        public override bool topBar(int whichSet, int whichBar)
        {
            // Dataset 0 stands alone, so it is always its own top. Values on the baseline are
            // never a top.
            if (whichSet == 0)
            {
                return true;
            }
            int i;
            int lastSet = datasetsInUse() - 1;
            if ((whichSet == lastSet) && (datasets[whichSet].getDataElementAt(whichBar).getY() > baseline))
            {
                return true;
            }
            if (datasets[whichSet].getDataElementAt(whichBar).getY() == baseline)
            {
                return false;
            }
            if (datasets[whichSet].getDataElementAt(whichBar).getY() > baseline)
            {
                i = whichSet + 1;
                // Later sets are scanned until a null slot in the datasets array, and any later
                // positive value means this segment is not the top.
                while (datasets[i] != null)
                {
                    if (datasets[i].getDataElementAt(whichBar).getY() > baseline)
                    {
                        return false;
                    }
                    i++;
                }
            }
            else
            {
                i = whichSet - 1;
                // For negative values, the scan goes back through the earlier sets down to set 1.
                while (i >= 1)
                {
                    if (datasets[i].getDataElementAt(whichBar).getY() < baseline)
                    {
                        return false;
                    }
                    i--;
                }
            }
            return true;
        }

	}
}
