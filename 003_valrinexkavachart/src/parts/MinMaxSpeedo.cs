/*
 * Draws a speedometer that marks both the highest and lowest values seen. The base class's history
 * needle is set to maxVal. After the normal drawing, a second needle is drawn at minVal by
 * temporarily swapping the first element's value, the dataset's Gc and the needle style, and every
 * swapped item is put back before the method returns.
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
	
	public class MinMaxSpeedo : HistorySpeedo
	{
		[JavaFlags(0)]
		public double minVal;
		[JavaFlags(0)]
		public double maxVal;
        private SpeedoAxis axis;

        public MinMaxSpeedo(Dataset[] d, SpeedoAxis ax, Plotarea subplot)
            : base(d, ax, subplot)
        {
            this.initFields();

            axis = ax;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public override void draw(Graphics g)
        {
            if (g == null)
            {
                return;
            }
            // Negative infinity marks "not set yet": the max starts from the current value, and
            // the min starts from the current value too.
            if (maxVal == double.NegativeInfinity)
            {
                maxVal = datasets[0].getDataElementAt(0).getY();
            }
            if (minVal == double.NegativeInfinity)
            {
                minVal = datasets[0].getDataElementAt(0).getY();
            }
            // maxVal is handed to the base class before drawing so that its history needle shows
            // it.
            base.setHistoryVal(maxVal);
            base.draw(g);
            int needleStyle = base.getNeedleStyle();
            double y = datasets[0].getDataElementAt(0).getY();
            Gc gc = datasets[0].getGc();
            Color fillColor = base.getHistoryGc().getFillColor();
            if (y < minVal)
            {
                minVal = y;
            }
            // doNeedle reads the value and the Gc from the dataset, so both are replaced here and
            // restored below. Without the restore, the next draw would show minVal as the current
            // value.
            datasets[0].getDataElementAt(0).setY(minVal);
            datasets[0].setGc(base.getHistoryGc());
            // This writes into the history Gc itself, because it is now the dataset's Gc, which is
            // why the saved fill color is put back at the end.
            datasets[0].getGc().setFillColor(plotarea.getGc().getFillColor());
            base.setNeedleStyle(3);
            ((Axis)axis).scale();
            doNeedle(0, g);
            // The axis is drawn after the min needle so that it lies on top of it.
            axis.draw(g);
            base.setNeedleStyle(needleStyle);
            datasets[0].getDataElementAt(0).setY(y);
            datasets[0].setGc(gc);
            base.getHistoryGc().setFillColor(fillColor);
        }

        public virtual double getMaxVal()
        {
            return this.maxVal;
        }

        public virtual double getMinVal()
        {
            return this.minVal;
        }

        /// <summary>
        /// Setting either bound back to negative infinity makes the next draw start it again from
        /// the current value.
        /// </summary>
        public virtual void setMaxVal(double d)
        {
            this.maxVal = d;
        }

        public virtual void setMinVal(double val)
        {
            this.minVal = val;
        }

        [JavaFlags(32770)]
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
        private void initFields()
        {
            this.minVal = double.NegativeInfinity;
            this.maxVal = double.NegativeInfinity;
        }

	}
}
