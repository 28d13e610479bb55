using System;
using java.awt;
using java.util;
namespace valrinex.kavachart.chart
{
	/// <summary> A category axis: one slot per point of the first dataset, labelled with the point's
	/// label (or its formatted x value), the range running from -0.5 to n-0.5 so slot k centres on k.</summary>
	public class LabelAxis : Axis
	{
		public LabelAxis()
		{
		}

		public LabelAxis(Dataset[] dsets, bool xAxis, Plotarea plt) : base(dsets, xAxis, plt)
		{
		}

		public override void scale()
		{
			int n = 0;
			for (int i = 0; i < datasetsInUse(); i++)
				n = System.Math.Max(n, datasets[i].getData().size());
			if (n == 0)
				return;
			axisStart = userAxisStart != null ? userAxisStart.doubleValue() : -0.5;
			axisEnd = userAxisEnd != null ? userAxisEnd.doubleValue() : n - 0.5;
			numLabels = barScaling ? n : n - 1;
			numMajTicks = n;
			numGrids = n;
			numMinTicks = n;
		}

		/// <summary> Label k sits at the centre of slot k (for categories), or at k.</summary>
		public override int whereOnAxis(int whichStep, int whichElement)
		{
			if (whichElement != 1)
				return base.whereOnAxis(whichStep, whichElement);
			bool horiz = side == BOTTOM || side == TOP;
			int s = horiz ? startPoint.x : startPoint.y;
			int e = horiz ? endPoint.x : endPoint.y;
			return s + com.ms.vjsharp.util.Utilities.doubleToInt((whichStep - axisStart) / (axisEnd - axisStart) * (e - s));
		}

		public override System.String getLabel(double value, int which)
		{
			if (userLabels != null)
				return base.getLabel(value, which);
			Datum d = datasets[0] != null && which < datasets[0].getData().size() ? datasets[0].getDataElementAt(which) : null;
			if (d != null && d.label != null)
				return d.label;
			return fmtLabel(d != null ? d.x : which);
		}

		/// <summary> A value as label text.</summary>
		public virtual System.String fmtLabel(double inVal)
		{
			return base.getLabel(inVal, 0);
		}
	}
}
