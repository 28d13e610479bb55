/*
 * A hi-lo axis that, in log mode, places labels and ticks at evenly spaced linear values on a log
 * scale. scale first runs the base linear scaling with log mode off to get axisStart and axisEnd.
 * It then derives the label and tick steps from that range, converts both ends to base-10 logs and
 * turns log mode back on. getLabel and whereOnAxis rebuild each step's linear value from
 * linearStart and those steps. The min and max data values are captured whenever the base class
 * reports them.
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
	
	public class NonIntegerHiLoLogAxis : HiLoAxis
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
		[JavaFlags(0)]
		public double maxDataVal;
		[JavaFlags(0)]
		public double minDataVal;
        public NonIntegerHiLoLogAxis()
        {
            this.initFields();
        }

        public NonIntegerHiLoLogAxis(Dataset[] dsets, bool xAxis, Plotarea plt)
            : base(dsets, xAxis, plt)
        {
            this.initFields();
        }


        [JavaFlags(4)]
        public override string getLabel(double inVal, int count)
        {
            if (conventionalLogScaling||!((Axis)this).getLogScaling())
            {
                return base.getLabel(inVal, count);
            }
            // The count-th label shows linearStart plus count label steps. An axis label format,
            // if one is set, takes priority over the default-locale NumberFormat.
            double d = linearStart + (((double)count) * labelIncrement);
            Format labelFormat = ((Axis)this).getLabelFormat();
            if (labelFormat != null)
            {
                return labelFormat.format((object)new Double(d));
            }
            return numberFormat.format(d);
        }

        [JavaFlags(4)]
        public override double getMaxValsFromData(int nmsets)
        {
            
            maxDataVal = base.getMaxValsFromData(nmsets);
            return maxDataVal;
        }

        [JavaFlags(4)]
        public override double getMinValsFromData(int nmsets)
        {
            
            minDataVal = base.getMinValsFromData(nmsets);
            return minDataVal;
        }

        [JavaFlags(8)]
        public static double log10(double inVal)
        {
            // The natural log times log10(e) gives the base-10 log, and zero gives negative
            // infinity.
            return Math.log(inVal) * 0.4342942;
        }
		
		/// <summary>
		/// Keeps only the leading digit of a positive value. For 347, the log is 2.54, the power is
		/// 100 and the digit is 3, giving 300; 0.042 gives a power of 0.01 and a result of 0.04.
		/// </summary>
		private double roundToTenPowerMultiple(double val)
		{
			double exponent = log10(val);
			double power = Math.pow(10D, Math.floor(exponent));
			int digit = Utilities.doubleToInt(val / power);
			return (((double) digit)) * power;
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
            // A zero start has no log, so the start moves to minDataVal cut to its leading digit
            // and the end shifts by the same amount, which keeps the range width. Start 0, end
            // 1000 and minimum 347 become 300 to 1300.
            if (((double)axisStart) == 0d)
            {
                axisStart = roundToTenPowerMultiple(minDataVal);
                axisEnd += axisStart;
            }
            // For example, start 2, end 12 and 5 labels give a label step of 2 starting from
            // linearStart 2.
            labelIncrement = (((double)(axisEnd - axisStart))) / ((double)(numLabels));
            minTickIncrement = (((double)(axisEnd - axisStart))) / ((double)(numMinTicks));
            linearStart = axisStart;
            axisStart = log10(axisStart);
            axisEnd = log10(axisEnd);
            setLogScaling(true);
        }

        
        /// <summary>
        /// Routes the one-argument call to the two-argument base version with no chart.
        /// </summary>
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
            if (datum == null)
            {
                datum = new Datum(0d, 0d, globals);
            }
            // Element 3 is spaced by minTickIncrement, and any other element by labelIncrement.
            if (whichElement == 3)
            {
                datum.setY(linearStart + ((double)whichStep) * minTickIncrement);
            }
            else
            {
                datum.setY(linearStart + ((double)whichStep) * labelIncrement);
            }
            // transformer starts null, so it must be assigned before positions are requested in
            // log mode. The result turns screen y into a distance from the bottom edge.
            Point p = transformer.datumToPoint(datum);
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
