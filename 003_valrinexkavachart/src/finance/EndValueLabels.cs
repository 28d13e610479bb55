/*
 * Writes the last y value of each line dataset as a coloured label just right of that series' end
 * on a ChartWindow. The number format is built on the first draw from usePercentageFormat and
 * precision, then cached, so changing either afterwards has no effect unless numberFormat is reset
 * to null. Output is optionally prefixed with a dollar sign.
 */
using com.ms.vjsharp.cor;
namespace valrinex.kavachart.finance
{
	using System;
	using System.ComponentModel;
	using Chart = valrinex.kavachart.chart.Chart;
	using Dataset = valrinex.kavachart.chart.Dataset;
	using DataTransform = valrinex.kavachart.chart.DataTransform;

	public class EndValueLabels
	{
		[JavaFlags(0)]
		public java.text.NumberFormat numberFormat;

		[JavaFlags(0)]
		public bool usePercentageFormat;

		[JavaFlags(0)]
		public bool useDollarSign;

		[JavaFlags(0)]
		public int precision;

		public EndValueLabels()
		{
			EndValueLabels t = this;
			t.initFields();
		}
		
		/// <summary>
		/// With the default precision of 2, a value of 12.5 prints as 12.50, or as $12.50 with
		/// useDollarSign. A percent format prints 0.125 as 12.50%.
		/// </summary>
		public virtual void draw(Chart c, java.awt.Graphics g)
		{
			if (this.numberFormat == null)
			{
				if (this.usePercentageFormat)
				{
					this.numberFormat = java.text.NumberFormat.getPercentInstance();
				}
				else
				{
					this.numberFormat = java.text.NumberFormat.getInstance();
				}
				this.numberFormat.setMinimumFractionDigits(this.precision);
				this.numberFormat.setMaximumFractionDigits(this.precision);
			}
			DataTransform dt = new DataTransform(c);
			// c must be a ChartWindow, or the cast throws; every slot is scanned and null ones are
			// skipped.
			Dataset[] sets = ((ChartWindow)c).lineDatasets;
			for (int i = 0; i < sets.Length; i++)
			{
				if (sets[i] != null)
				{
					// An empty dataset makes lastElement throw NoSuchElementException.
					valrinex.kavachart.chart.Datum d = ((valrinex.kavachart.chart.Datum)sets[i].getData().lastElement());
					double oldX = d.getX();
					// The position uses x equal to the point count, for example 50 for 50 points;
					// the datum's own x is restored right after.
					d.setX((double)sets[i].getData().size());
					java.awt.Point p = dt.datumToPoint(d);
					d.setX(oldX);
					g.setColor(sets[i].getGc().getLineColor());
					g.setFont(sets[i].getLabelFont());
					String label;
					if (this.useDollarSign)
						label = new java.lang.StringBuffer().append("$").append(this.numberFormat.format(d.getY())).ToString();
					else
						label = this.numberFormat.format(d.getY());
					// Drawn 2 pixels right of the computed point.
					g.drawString(label, p.x + 2, p.y);
				}
			}
		}
		[JavaFlags(32770), EditorBrowsable(EditorBrowsableState.Never)]
		private void initFields()
		{
			this.numberFormat = null;
			this.usePercentageFormat = false;
			this.useDollarSign = false;
			this.precision = 2;
		}

		[JavaFlags(32772), JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		[JavaFlags(32769)]
		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}
	}
}
