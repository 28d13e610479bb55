using System;
using java.awt;
using java.util;
namespace valrinex.kavachart.chart
{
	/// <summary> The base of what draws datasets inside a plot area against two axes (bars, lines,
	/// hi-lo bars, pies, needles): the shared references, label settings and formatting.</summary>
	public abstract class DataRepresentation : java.io.Serializable
	{
		public Dataset[] datasets;
		public AxisInterface xAxis;
		public AxisInterface yAxis;
		public Plotarea plotarea;
		public Globals globals;
		public bool labelsOn;
		public int labelAngle;
		public java.text.Format labelFormat;
		public bool useDisplayList = true;
		public java.text.NumberFormat numberFormat;

		public DataRepresentation()
		{
		}

		public DataRepresentation(Dataset[] d, AxisInterface xAx, AxisInterface yAx, Plotarea subplot)
		{
			datasets = d;
			xAxis = xAx;
			yAxis = yAx;
			plotarea = subplot;
			globals = subplot.globals;
		}

		public abstract void draw(java.awt.Graphics g);

		public virtual void setXAxis(AxisInterface a) { xAxis = a; }
		public virtual void setYAxis(AxisInterface a) { yAxis = a; }
		public virtual void setLabelsOn(bool b) { labelsOn = b; }
		public virtual int getLabelAngle() { return labelAngle; }
		public virtual void setLabelAngle(int a) { labelAngle = a; }
		public virtual java.text.Format getLabelFormat() { return labelFormat; }
		public virtual void setLabelFormat(java.text.Format f) { labelFormat = f; }

		/// <summary> A value label: through the label format, or the locale's number format.</summary>
		public virtual System.String formatLabel(double value)
		{
			if (labelFormat != null)
				return labelFormat.format(new java.lang.Double(value));
			if (numberFormat == null)
				numberFormat = java.text.NumberFormat.getInstance(globals.locale);
			return numberFormat.format(value);
		}

		/// <summary> The smallest x distance between neighbouring points of a dataset (1 when it has
		/// fewer than two, or is missing: no data was read).</summary>
		public virtual double calculateObservationDelta(Dataset d)
		{
			double delta = System.Double.MaxValue;
			for (int i = 1; d != null && i < d.data.size(); i++)
			{
				double dx = System.Math.Abs(d.getDataElementAt(i).x - d.getDataElementAt(i - 1).x);
				if (dx > 0 && dx < delta)
					delta = dx;
			}
			return delta == System.Double.MaxValue ? 1 : delta;
		}
	}
}
