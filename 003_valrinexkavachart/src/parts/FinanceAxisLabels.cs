using System;
using java.text;
using java.util;
using valrinex.kavachart.chart;
using com.ms.vjsharp.util;

namespace valrinex.kavachart.parts
{
	/// <summary> The label text of FinanceAxis: the date of a point of the first dataset.</summary>
	public partial class FinanceAxis
	{
		/// <summary>
		/// Label number which is point number which of the first dataset. The first label shows the
		/// whole date (primaryLabelFormat); the others show the period they start, in the minute,
		/// hour, day, month or year format of the current label frequency.
		/// </summary>
		public override string getLabel(int which)
		{
			// The dataset constructor leaves the formats null; they are built on first use.
			if (monthFormat == null)
				setDefaultFormats();
			Date date = new Date(Utilities.doubleToLong(datasets[0].getDataElementAt(which).getX()));
			if (which == 0)
				return primaryLabelFormat.format(date);
			switch (labelFrequency)
			{
				case MINUTE_LABELS:
					return minuteFormat.format(date);
				case HOUR_LABELS:
					return hourFormat.format(date);
				case DAY_LABELS:
					return dayFormat.format(date);
				case MONTH_LABELS:
					return monthFormat.format(date);
				default:
					return yearFormat.format(date);
			}
		}
	}
}
