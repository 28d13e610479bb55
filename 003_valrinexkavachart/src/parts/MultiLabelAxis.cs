/*
 * A label axis that draws no labels of its own: drawLabels does nothing and fmtLabel returns null.
 * addBar and addLine make this axis the x axis of the given bar or line representation, so those
 * representations use it for their x positions.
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

    public class MultiLabelAxis : LabelAxis
    {
        public MultiLabelAxis(Dataset[] dsets, bool xAxis, Plotarea plt)
            : base(dsets, xAxis, plt)
        {
        }

        public virtual void addBar(Bar b)
        {
            ((DataRepresentation)b).setXAxis((AxisInterface)this);
        }

        public virtual void addLine(Line l)
        {
            ((DataRepresentation)l).setXAxis((AxisInterface)this);
        }

        [JavaFlags(4)]
        public override void drawLabels(Graphics g)
        {
        }

        [JavaFlags(4)]
        public override string fmtLabel(double inVal)
        {
            return null;
        }

    }
}
