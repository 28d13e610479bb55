using System;
using java.util;
namespace valrinex.kavachart.chart
{
	/// <summary> The gap marking of DiscontinuousArea.</summary>
	public partial class DiscontinuousArea
	{
		/// <summary>
		/// Saves the point's y (set, element, y into saveBuffer, restored after drawing) and drops it
		/// to the area's floor (zero when the y axis spans it, else the axis start), so the fill
		/// breaks at the gap.
		/// </summary>
		private void setDiscontinuity(int whichSet, int whichElement)
		{
			Datum d = datasets[whichSet].getDataElementAt(whichElement);
			saveBuffer.addElement(new java.lang.Integer(whichSet));
			saveBuffer.addElement(new java.lang.Integer(whichElement));
			saveBuffer.addElement(new java.lang.Double(d.y));
			d.y = yAxis.getLogScaling() ? System.Math.Pow(10, yAxis.getAxisStart()) : yAxis.getAxisStart() < 0 && yAxis.getAxisEnd() > 0 ? 0 : yAxis.getAxisStart();
		}
	}
}
