/*
 * An axis that, in log mode, puts labels and ticks at evenly spaced linear values on a log scale.
 * scale computes a linear range first and then converts its ends to base-10 logs. getLabel and
 * whereOnAxis rebuild each step's linear value from linearStart and the stored increments. When
 * the linear start is zero, the axis falls back from then on to the base class's own log scaling.
 */
namespace valrinex.kavachart.parts
{
	
	using System.Runtime.CompilerServices;
	using com.ms.vjsharp.cor;
	using com.ms.vjsharp.util;
	using java.awt;
	using java.io;
	using java.lang;
	using java.text;
	using java.util;
	using valrinex.kavachart.chart;

    public class NonIntegerLogAxis : Axis
    {
        [JavaFlags(24)]
        public const double LOG_10_E = 0.4342942;
        [JavaFlags(0)]
        public double labelIncrement;
        [JavaFlags(0)]
        public double minTickIncrement;
        [JavaFlags(0)]
        public double linearStart;
        public DataTransform transformer;
        [JavaFlags(0)]
        public NumberFormat numberFormat;
        [JavaFlags(0)]
        public bool conventionalLogScaling;

        public NonIntegerLogAxis()
        {
            this.initFields();
        }

        public NonIntegerLogAxis(Dataset[] dsets, bool xAxis, Plotarea plt)
            : base(dsets, xAxis, plt)
        {
            this.initFields();
        }


        [JavaFlags(4)]
        public override string getLabel(double inVal, int count)
        {
            // In conventional log mode or linear mode, labeling is handed to the base class.
            if (conventionalLogScaling||!((Axis)this).getLogScaling())
            {
                return base.getLabel(inVal, count);
            }
            double d = linearStart + (((double)count) * labelIncrement);
            Format labelFormat = ((Axis)this).getLabelFormat();
            if (labelFormat != null)
            {
                return labelFormat.format((object)new Double(d));
            }
            return numberFormat.format(d);
        }

        [JavaFlags(8)]
        public static double log10(double inVal)
        {
            return Math.log(inVal) * 0.4342942;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public override void scale()
        {
            if (!((Axis)this).getLogScaling())
            {
                base.scale();
                return;
            }
            // Log mode is switched off so that base.scale produces a linear axisStart and axisEnd.
            setLogScaling(false);
            base.scale();
            // The log of zero is undefined, so the base class rescales in log mode itself. Setting
            // conventionalLogScaling makes getLabel and whereOnAxis defer to the base class, and
            // nothing in this class clears that flag.
            if (((double)axisStart) == 0d)
            {
                setLogScaling(true);
                conventionalLogScaling = true;
                base.scale();
                return;
            }
            // Start 2, end 12, numLabels 5 and numMinTicks 10 give a label step of 2 and a tick
            // step of 1, and the ends become about 0.301 and 1.079.
            labelIncrement = (((double)(axisEnd - axisStart))) / ((double)(numLabels));
            minTickIncrement = (((double)(axisEnd - axisStart))) / ((double)(numMinTicks));
            linearStart = axisStart;
            axisStart = log10(axisStart);
            axisEnd = log10(axisEnd);
            setLogScaling(true);
        }
        
        public override void setLogScaling(bool trueFalse)
        {
            base.setLogScaling(trueFalse, (Chart)null);
        }

        [JavaFlags(4)]
        public override int whereOnAxis(int whichStep, int whichElement)
        {
            if (conventionalLogScaling || !((Axis)this).getLogScaling())
            {
                return base.whereOnAxis(whichStep, whichElement);
            }
            // A single Datum is reused for every call and is created on first use.
            if (datum == null)
            {
                datum = new Datum(0d, 0d, globals);
            }
            if (whichElement == 3)
            {
                datum.setY(linearStart + ((double)whichStep) * minTickIncrement);
            }
            else
            {
                datum.setY(linearStart + ((double)whichStep) * labelIncrement);
            }
            Point p = transformer.datumToPoint(datum);
            // transformer is null until it is assigned, so it must be set before log positions are
            // requested. The result turns screen y into a distance from the bottom.
            return globals.getMaxY() - p.y;
        }

        [JavaFlags(32770)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        private void initFields()
        {
            this.labelIncrement = 0d;
            this.minTickIncrement = 0d;
            this.linearStart = 0d;
            this.transformer = null;
            this.datum = null;
            this.numberFormat = NumberFormat.getInstance();
            this.conventionalLogScaling = false;
        }

    }
}
