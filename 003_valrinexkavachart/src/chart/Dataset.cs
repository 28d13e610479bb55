using System;
using java.awt;
using java.util;
namespace valrinex.kavachart.chart
{
	/// <summary> A named series of Datum objects with its drawing attributes (Gc, label font and
	/// colour) and the extremes the axes scale from.</summary>
	public class Dataset : java.io.Serializable
	{
		public java.util.Vector data = new java.util.Vector();
		public System.String name;
		public Gc gc;
		public java.awt.Color labelColor = java.awt.Color.black;
		public java.awt.Font labelFont;
		public Globals globals;
		public int setNumber;

		public Dataset()
		{
		}

		public Dataset(System.String name, double[] y, int setNum, Globals g) : this(name, null, y, null, null, setNum, g)
		{
		}

		public Dataset(System.String name, double[] x, double[] y, int setNum, Globals g) : this(name, x, y, null, null, setNum, g)
		{
		}

		public Dataset(System.String name, double[] x, double[] y, System.String[] labels, int setNum, Globals g) : this(name, x, y, null, labels, setNum, g)
		{
		}

		public Dataset(System.String name, double[] x, double[] y, double[] y2, int setNum, Globals g) : this(name, x, y, y2, null, setNum, g)
		{
		}

		public Dataset(System.String name, double[] x, double[] y, double[] y2, System.String[] labels, int setNum, Globals g) : this(name, x, y, y2, null, labels, setNum, g)
		{
		}

		/// <summary> Builds one Datum per y value, each with a Gc of its own for individual colours; x
		/// defaults to the index, y2 and y3 to none.</summary>
		public Dataset(System.String name, double[] x, double[] y, double[] y2, double[] y3, System.String[] labels, int setNum, Globals g)
		{
			this.name = name;
			setNumber = setNum;
			globals = g;
			gc = new Gc(setNum, g);
			for (int i = 0; i < y.Length; i++)
			{
				Datum d = new Datum(x != null ? x[i] : i, y[i], true, g);
				if (y2 != null)
					d.y2 = y2[i];
				if (y3 != null)
					d.y3 = y3[i];
				if (labels != null && i < labels.Length)
					d.label = labels[i];
				data.addElement(d);
			}
		}

		public virtual System.String getName() { return name; }
		public virtual void setName(System.String s) { name = s; }
		public virtual Gc getGc() { return gc; }
		public virtual void setGc(Gc g) { gc = g; }
		public virtual void setGlobals(Globals g) { globals = g; }
		public virtual java.awt.Color getLabelColor() { return labelColor; }
		public virtual void setLabelColor(java.awt.Color c) { labelColor = c; }
		public virtual java.awt.Font getLabelFont() { return labelFont != null ? labelFont : (globals != null ? globals.defaultFont : Gc.defaultFont); }
		public virtual void setLabelFont(java.awt.Font f) { labelFont = f; }
		public virtual java.util.Vector getData() { return data; }
		public virtual Datum getDataElementAt(int i) { return (Datum) data.elementAt(i); }
		public virtual int size() { return data.size(); }

		public virtual double[] getXValues()
		{
			double[] v = new double[data.size()];
			for (int i = 0; i < v.Length; i++)
				v[i] = getDataElementAt(i).x;
			return v;
		}

		public virtual double[] getYValues()
		{
			double[] v = new double[data.size()];
			for (int i = 0; i < v.Length; i++)
				v[i] = getDataElementAt(i).y;
			return v;
		}

		// Extremes over the data; an empty set gives the opposite infinity. Missing values
		// (negative infinity: gaps, padding points and absent y2 values) are skipped.
		private double extreme(int which, bool max)
		{
			double r = max ? System.Double.NegativeInfinity : System.Double.PositiveInfinity;
			for (int i = 0; i < data.size(); i++)
			{
				Datum d = getDataElementAt(i);
				double v = which == 0 ? d.x : which == 1 ? d.y : d.y2;
				if (System.Double.IsNegativeInfinity(v))
					continue;
				r = max ? System.Math.Max(r, v) : System.Math.Min(r, v);
			}
			return r;
		}

		/// <summary> Replaces one coordinate of the points in order (field 0 x, 1 y, 2 y2, 3 label):
		/// extra values add points, points past the last value are removed.</summary>
		private void replace(int field, double[] vals, System.String[] labels)
		{
			int n = vals != null ? vals.Length : labels.Length;
			while (data.size() > n)
				data.removeElementAt(data.size() - 1);
			for (int i = 0; i < n; i++)
			{
				if (i == data.size())
					data.addElement(new Datum(i, 0, true, globals));
				Datum d = (Datum) data.elementAt(i);
				if (field == 0)
					d.x = vals[i];
				else if (field == 1)
					d.y = vals[i];
				else if (field == 2)
					d.y2 = vals[i];
				else
					d.label = labels[i];
			}
		}

		public virtual void replaceXData(double[] x) { replace(0, x, null); }
		public virtual void replaceYData(double[] y) { replace(1, y, null); }
		public virtual void replaceY2Data(double[] y2) { replace(2, y2, null); }
		public virtual void replaceLabels(System.String[] labels) { replace(3, null, labels); }

		public virtual double maxX() { return extreme(0, true); }
		public virtual double minX() { return extreme(0, false); }
		public virtual double maxY() { return extreme(1, true); }
		public virtual double minY() { return extreme(1, false); }
		public virtual double maxY2() { return extreme(2, true); }
		public virtual double minY2() { return extreme(2, false); }
	}
}
