using System;
using java.awt;
using java.util;
namespace valrinex.kavachart.chart
{
	/// <summary> One data point: x and y, with y2 and y3 for a second and third value (low and close of
	/// hi-lo data, z of 3D data, or the error of a bar; negative infinity when absent), an optional
	/// label and, for individually coloured points, a Gc of its own.</summary>
	public class Datum : java.io.Serializable
	{
		public double x;
		public double y;
		public double y2 = System.Double.NegativeInfinity;
		public double y3 = System.Double.NegativeInfinity;
		public System.String label;
		public int setNumber;
		public Gc gc;
		public Globals globals;

		public Datum(double dataX, double dataY, Globals g)
		{
			x = dataX; y = dataY; globals = g;
		}

		public Datum(double dataX, double dataY, bool individual, Globals g) : this(dataX, dataY, g)
		{
			if (individual)
				gc = new Gc(true, g, false);
		}

		public Datum(double dataX, double dataY, int element, Globals g) : this(dataX, dataY, g)
		{
			setNumber = element;
		}

		public Datum(double dataX, double dataY, System.String str, int element, Globals g) : this(dataX, dataY, element, g)
		{
			label = str;
		}

		public Datum(double dataX, double dataY, System.String str, bool individual, Globals g) : this(dataX, dataY, individual, g)
		{
			label = str;
		}

		public Datum(double dataX, double dataY, double dataZ, int element, Globals g) : this(dataX, dataY, element, g)
		{
			y2 = dataZ;
		}

		public Datum(double dataX, double dataY, double dataZ, System.String str, int element, Globals g) : this(dataX, dataY, dataZ, element, g)
		{
			label = str;
		}

		public Datum(double dataX, double hi, double lo, double close, Globals g) : this(dataX, hi, g)
		{
			y2 = lo; y3 = close;
		}

		/// <summary> A labelled value without x: x is left at 0.</summary>
		public Datum(double dataY, System.String str, int element, Globals g) : this(0, dataY, str, element, g)
		{
		}

		public virtual double getX() { return x; }
		public virtual double getY() { return y; }
		public virtual double getY2() { return y2; }
		public virtual double getY3() { return y3; }
		public virtual void setX(double d) { x = d; }
		public virtual void setY(double d) { y = d; }
		public virtual void setY2(double d) { y2 = d; }
		public virtual System.String getLabel() { return label; }
		/// <summary> The point's text (its label).</summary>
		public virtual System.String getString() { return label; }
		public virtual void setLabel(System.String s) { label = s; }
		public virtual Gc getGc() { return gc; }
		public virtual void setGc(Gc g) { gc = g; }
		/// <summary> A leaf value of a stem-and-leaf point (LeafDatum); a plain point keeps none.</summary>
		public virtual void addValue(java.lang.Double d) { }
		/// <summary> The stem of a stem-and-leaf point (LeafDatum); a plain point's is its y.</summary>
		public virtual double getStemSize() { return y; }
	}
}
