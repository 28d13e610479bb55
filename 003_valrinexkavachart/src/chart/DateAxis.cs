/*
 * Turns millisecond timestamps into a calendar-aligned date axis. scale either takes the unit from
 * userScalingType or picks one from second to year by the data span. It then runs a do*Scale
 * method, which snaps startDate and endDate to unit boundaries, picks a step through a
 * get*Increment helper, and stores axisStart, axisEnd, stepSize and numLabels. draw calls scale
 * when autoScale is set; otherwise it resets stepSize to -1 so that whereOnAxis derives steps from
 * the current span. getLabel sends each label request to a per-unit formatter that adds whichLabel
 * times stepSize units to axisStart. The two calendars and tmpDate are scratch state that almost
 * every method overwrites, so a caller can only rely on what the last call left in them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.CompilerServices;
namespace valrinex.kavachart.chart
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;com/ve/kavachart/chart/AxisInterface;")]
	public class DateAxis : valrinex.kavachart.chart.Axis, valrinex.kavachart.chart.AxisInterface
	{
		/// <summary>
		/// Working start of the axis. scale seeds it from the data minimum, the do*Scale methods
		/// move it to a unit boundary, setAxisStart writes it, and getPosition overwrites it from
		/// axisStart each time it runs.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public java.util.Date startDate;
		/// <summary>
		/// Working end of the axis, handled like startDate. doHourScale changes this Date object in
		/// place with setTime, while the other scalings replace it.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public java.util.Date endDate;
		/// <summary>
		/// Scratch Date shared by the label getters, doDayScale and doHourScale. The label getters
		/// replace it with each computed label time, so its content only lasts until the next call.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public java.util.Date tmpDate;
		/// <summary>
		/// Main calendar for all unit arithmetic. getSpan, getDayIncrement and the label getters
		/// move it, so callers set its time again before reading it. setCalendar replaces it.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public java.util.Calendar calendar;
		/// <summary>
		/// Second calendar, cloned from calendar in ck and setCalendar. It is used where two
		/// instants must be held at once, such as the end date in getSpan and doMinuteScale.
		/// setTimeZone keeps its zone in step with calendar.
		/// </summary>
		private java.util.Calendar tmpCalendar;
		/// <summary>
		/// Formatter used for labels during one draw. draw copies userDateFormat into it, each
		/// label getter creates a locale default if it is still null, and draw sets it back to null
		/// at the end.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public java.text.DateFormat dateFormat;
		/// <summary>
		/// Label format chosen by the user, set through setDateFormat or setLabelFormat. It
		/// replaces the built-in defaults on every draw.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public java.text.DateFormat userDateFormat;
		/// <summary>
		/// Used instead of the built-in date formatter for hour, minute, month and second labels
		/// that fall on a boundary (midnight, or January for months). When null, a SHORT or MEDIUM
		/// date format is built for each such label.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public java.text.DateFormat secondaryUserDateFormat;
		/// <summary>
		/// Null lets scale choose the unit from the data span. A value forces scale to run the
		/// matching do*Scale method. It is written only by setScalingType.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public java.lang.Integer userScalingType;
		/// <summary>
		/// Null unless setStepSize got something other than -1. It is read only in manual mode, by
		/// calculateElementCount and whereOnAxis.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public java.lang.Integer userStepSize;
		/// <summary>
		/// Units per label. For second scaling it is milliseconds. For every other scaling it is a
		/// count of that scaling's unit (minutes, hours, days, weeks, months, years). In manual
		/// mode, -1 means not yet derived.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public long stepSize;
		/// <summary>
		/// Current unit, one of the *_SCALING constants. ck sets it to DAY_SCALING, and every
		/// automatic scale pass overwrites it.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public int scalingType;
		/// <summary>
		/// Scaling by one second </summary>
		public const int SECOND_SCALING = 1;
		/// <summary>
		/// Scaling by one minute </summary>
		public const int MINUTE_SCALING = 2;
		/// <summary>
		/// Scaling by one hour </summary>
		public const int HOUR_SCALING = 3;
		/// <summary>
		/// Scaling by one day </summary>
		public const int DAY_SCALING = 4;
		/// <summary>
		/// Scaling by one week </summary>
		public const int WEEK_SCALING = 5;
		/// <summary>
		/// Scaling by one month </summary>
		public const int MONTH_SCALING = 6;
		/// <summary>
		/// Scaling by one year </summary>
		public const int YEAR_SCALING = 7;
		/// <summary>
		/// Fixed unit lengths in milliseconds. oneMonth counts 30 days and oneYear 365 days, so
		/// neither follows real calendar months or years.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(24)]
		public const long oneMinute = (long)60000;
		[com.ms.vjsharp.cor.JavaFlags(24)]
		public const long oneHour = (long)3600000;
		[com.ms.vjsharp.cor.JavaFlags(24)]
		public const long oneDay = (long)86400000;
		[com.ms.vjsharp.cor.JavaFlags(24)]
		public const long oneWeek = (long)604800000;
		[com.ms.vjsharp.cor.JavaFlags(24)]
		public const long oneMonth = (long)2592000000L;
		[com.ms.vjsharp.cor.JavaFlags(24)]
		public const long oneYear = (long)31536000000L;
		/// <summary>
		/// Null leaves new formatters in their default zone. Otherwise the label getters apply it
		/// to each formatter they create, and setTimeZone also pushes it into both calendars and
		/// any existing formatters.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public java.util.TimeZone timeZone;
		/// <summary>
		/// Default constructor </summary>
		public DateAxis()
		{
			// Shared field setup that both constructors run before the axis is used.
			this.ck();
		}
		/// <summary>
		/// Calculates the number of labels to display from the span of
		/// the axis divided by the preferred step size.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override void calculateElementCount()
		{
			// Manual-mode label count: the span in whole units of scalingType divided by the user
			// step. For example, day scaling from Jan 1 to Jan 11 gives 10 days, and a step of 2
			// gives 5 labels. Without a user step it returns with nothing changed, and the step
			// must not be zero.
			int yeah = 0;
			if (this.userStepSize == null)
			{
				return;
			}
			int steps = this.userStepSize.intValue();
			switch (this.scalingType)
			{
				case valrinex.kavachart.chart.DateAxis.YEAR_SCALING: 
				{
					yeah = this.getSpan(java.util.Calendar.YEAR, this.startDate, this.endDate);
					break;
				}

				case valrinex.kavachart.chart.DateAxis.MONTH_SCALING: 
				{
					yeah = this.getMonthSpan(this.startDate, this.endDate);
					break;
				}

				case valrinex.kavachart.chart.DateAxis.WEEK_SCALING: 
				{
					yeah = this.getSpan(java.util.Calendar.DATE, this.startDate, this.endDate);
					// Whole days divided by the calendar's largest DAY_OF_WEEK value, 7 for the
					// Gregorian calendar, so leftover days are dropped.
					yeah /= this.calendar.getMaximum(java.util.Calendar.DAY_OF_WEEK);
					break;
				}

				case valrinex.kavachart.chart.DateAxis.DAY_SCALING: 
				{
					yeah = this.getSpan(java.util.Calendar.DATE, this.startDate, this.endDate);
					break;
				}

				case valrinex.kavachart.chart.DateAxis.HOUR_SCALING: 
				{
					int num = 0;
					// Steps in fixed 3,600,000 ms hours, so a partial last hour counts as a full
					// one: a 90-minute span counts 2.
					for (long i = this.startDate.getTime(); i < this.endDate.getTime(); i += valrinex.kavachart.chart.DateAxis.oneHour)
					{
						num++;
					}
					yeah = num;
					break;
				}

				case valrinex.kavachart.chart.DateAxis.MINUTE_SCALING: 
				{
					yeah = this.getSpan(12, this.startDate, this.endDate);
					break;
				}

				default: 
				{
					// The fallback, reached for second scaling, turns the millisecond span of the
					// axis into whole seconds.
					yeah = com.ms.vjsharp.util.Utilities.doubleToInt((this.axisEnd - this.axisStart) / 1000);
					break;
				}
			}
			// yeah / steps is integer division, so the remainder is dropped before Floor. Grids
			// and major ticks take the same count as labels.
			this.numLabels = com.ms.vjsharp.util.Utilities.doubleToInt(System.Math.Floor((double)(yeah / steps)));
			this.numGrids = this.numLabels;
			this.numMajTicks = this.numLabels;
		}
		/// <summary>
		/// Constructor accepting a dataset, whether or not to make the axis
		/// vertical and a reference to the plotarea. </summary>
		public DateAxis(valrinex.kavachart.chart.Dataset[] datasets, bool yesNo, valrinex.kavachart.chart.Plotarea plotarea) : base(datasets, yesNo, plotarea)
		{
			// Sets up the shared fields after the base constructor has stored the datasets,
			// orientation and plot area.
			this.ck();
		}
		/// <summary>
		/// Called from scale to calculate day related information. </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual void doDayScale()
		{
			// Rounds the end up to the next midnight unless it is already exactly midnight. For
			// example, Jan 5 14:30 becomes Jan 6 00:00, while Jan 5 00:00 stays.
			this.calendar.setTime(this.endDate);
			long time = this.calendar.getTime().getTime() ;
			this.calendar.set(java.util.Calendar.HOUR_OF_DAY, 0);
			this.calendar.set(java.util.Calendar.MINUTE, 0);
			this.calendar.set(java.util.Calendar.SECOND, 0);
			this.calendar.set(java.util.Calendar.MILLISECOND, 0);
			long time2 = this.calendar.getTime().getTime() ;
			if ((time - time2) > 0)
			{
				this.calendar.add(java.util.Calendar.DATE, 1);
			}
			this.endDate = this.calendar.getTime();
			// Moves the start down to midnight of its own day, so the axis covers whole days.
			this.calendar.setTime(this.startDate);
			this.calendar.set(java.util.Calendar.HOUR_OF_DAY, 0);
			this.calendar.set(java.util.Calendar.MINUTE, 0);
			this.calendar.set(java.util.Calendar.SECOND, 0);
			this.calendar.set(java.util.Calendar.MILLISECOND, 0);
			this.startDate = this.calendar.getTime();
			// getDayIncrement leaves calendar at the end date, which is why calendar is set back
			// to startDate on the next line before counting.
			int increment = this.getDayIncrement(this.startDate, this.endDate);
			this.calendar.setTime(this.startDate);
			this.startDate = this.calendar.getTime();
			// Counts whole days from start to end by stepping the calendar one day at a time.
			int num = 0;
			this.tmpDate = this.calendar.getTime();
			while (this.tmpDate.before(this.endDate))
			{
				this.calendar.add(java.util.Calendar.DATE, 1);
				this.tmpDate = this.calendar.getTime();
				
				num += 1;
			}
			// Extends the end one day at a time until the day count is a multiple of the
			// increment. For example, 20 days with increment 3 grows to 21 days, the end moves one
			// day, and there are 7 labels.
			this.calendar.setTime(this.endDate);
			while (num % increment != 0)
			{
				this.calendar.add(java.util.Calendar.DATE, 1);
				
				num += 1;
			}
			this.endDate = this.calendar.getTime();
			this.axisStart = this.startDate.getTime();
			this.axisEnd = this.endDate.getTime();
			this.stepSize = increment;
			this.numLabels = num / increment;
		}
		/// <summary>
		/// Called from scale to calculate hour related information. </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual void doHourScale()
		{
			int span;
			int num;
			// The local name calendar points to tmpCalendar and hides the field, so in this method
			// calendar tracks the end and this.calendar tracks the start.
			java.util.Calendar calendar = this.tmpCalendar;
			calendar.setTime(this.endDate);
			// Only the minute field is checked. An end with minutes past the hour moves up to the
			// next whole hour, while an end such as 10:00:30 keeps its seconds.
			num = calendar.get(java.util.Calendar.MINUTE);
			if (num > 0)
			{
				calendar.set(java.util.Calendar.HOUR_OF_DAY, calendar.get(java.util.Calendar.HOUR_OF_DAY) + 1);
				calendar.set(java.util.Calendar.MINUTE, calendar.getMinimum(java.util.Calendar.MINUTE));
				calendar.set(java.util.Calendar.SECOND, calendar.getMinimum(java.util.Calendar.SECOND));
				calendar.set(java.util.Calendar.MILLISECOND, calendar.getMinimum(java.util.Calendar.MILLISECOND));
				this.endDate = calendar.getTime();
			}
			// Moves the start down to the top of its hour.
			this.calendar.setTime(this.startDate);
			this.calendar.set(java.util.Calendar.MINUTE, 0);
			this.calendar.set(java.util.Calendar.SECOND, this.calendar.getMinimum(java.util.Calendar.SECOND));
			this.calendar.set(java.util.Calendar.MILLISECOND, this.calendar.getMinimum(java.util.Calendar.MILLISECOND));
			this.startDate = this.calendar.getTime();
			// Counts fixed-length hours from the start up to the end held in the local calendar.
			int hours = 0;
			long time = this.startDate.getTime();
			for (; time < calendar.getTime().getTime(); time += valrinex.kavachart.chart.DateAxis.oneHour)
			{
				hours++;
			}
			span = this.getHourIncrement(hours);
			this.calendar.setTime(this.startDate);
			num = this.calendar.get(java.util.Calendar.HOUR_OF_DAY);
			time = this.startDate.getTime();

			// Steps the start back one hour at a time until its hour of day is a multiple of the
			// span, adding each hour to the count. With span 3, a start at 10:00 moves to 09:00.
			while (num % span != 0)
			{
				time -= valrinex.kavachart.chart.DateAxis.oneHour;
				this.startDate.setTime(time);
				this.calendar.setTime(this.startDate);
				num = this.calendar.get(java.util.Calendar.HOUR_OF_DAY);
				hours++;
			}
			// Same alignment for the end, stepping forward. The local calendar still holds the end
			// set above.
			num = calendar.get(java.util.Calendar.HOUR_OF_DAY);
			time = this.endDate.getTime();
			while (num % span != 0)
			{
				time += valrinex.kavachart.chart.DateAxis.oneHour;
				this.endDate.setTime(time);
				calendar.setTime(this.endDate);
				num = calendar.get(java.util.Calendar.HOUR_OF_DAY);
				hours++;
			}
			this.endDate.setTime(time);
			this.stepSize = span;
			this.axisStart = this.startDate.getTime();
			this.axisEnd = this.endDate.getTime();
			this.numLabels = hours / span;
			// Compares a fixed-millisecond offset with calendar hour arithmetic over the same
			// number of hours. If the calendar lands earlier, one more label is added.
			this.tmpDate.setTime(this.startDate.getTime() + (3600000 * hours));
			this.calendar.setTime(this.startDate);
			this.calendar.add(java.util.Calendar.HOUR_OF_DAY, hours);
			if ((this.calendar.getTime().getTime()) < (this.tmpDate.getTime()))
			{
				this.numLabels++;
			}
		}
		/// <summary>
		/// Called from scale to calculate minute related information. </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual void doMinuteScale()
		{
			int span;
			// Here tmpCalendar (sCalendar) holds the end and the main calendar (eCalendar) holds
			// the start.
			java.util.Calendar sCalendar = this.tmpCalendar;
			java.util.Calendar eCalendar = this.calendar;
			bool needsExtra = false;
			eCalendar.setTime(this.startDate);
			eCalendar.set(java.util.Calendar.SECOND, eCalendar.getMinimum(java.util.Calendar.SECOND));
			eCalendar.set(java.util.Calendar.MILLISECOND, eCalendar.getMinimum(java.util.Calendar.MILLISECOND));
			sCalendar.setTime(this.endDate);
			// Remembers whether the end had seconds or milliseconds, because they are cut off next
			// and the lost part minute is added back later.
			if (sCalendar.get(java.util.Calendar.SECOND) > 0)
			{
				needsExtra = true;
			}
			if (!needsExtra && sCalendar.get(java.util.Calendar.MILLISECOND) > 0)
			{
				needsExtra = true;
			}
			sCalendar.set(java.util.Calendar.SECOND, sCalendar.getMinimum(java.util.Calendar.SECOND));
			sCalendar.set(java.util.Calendar.MILLISECOND, sCalendar.getMinimum(java.util.Calendar.MILLISECOND));
			this.startDate = eCalendar.getTime();
			this.endDate = sCalendar.getTime();
			// getSpan moves both calendars, so the next two lines set them back to the truncated
			// start and end.
			int minutes = this.getSpan(java.util.Calendar.MINUTE, this.startDate, this.endDate);
			eCalendar.setTime(this.startDate);
			sCalendar.setTime(this.endDate);
			span = this.getMinuteIncrement(minutes);
			int val = eCalendar.get(java.util.Calendar.MINUTE);
			// Moves the start back to a minute that is a multiple of the span, counting each
			// minute. With span 15, a start at 10:07 moves to 10:00 and adds 7 minutes.
			while (val % span != 0)
			{
				val += -1;
				eCalendar.add(java.util.Calendar.MINUTE, -1);
				minutes = minutes + 1;
			}
			if (needsExtra)
			{
				minutes = minutes + 1;
				sCalendar.add(java.util.Calendar.MINUTE, 1);
			}
			// Extends the end by whole minutes until the count is a multiple of the span, so
			// numLabels comes out exact.
			while (minutes % span != 0)
			{
				sCalendar.add(java.util.Calendar.MINUTE, 1);
				minutes = minutes + 1;
			}
			this.startDate = eCalendar.getTime();
			this.endDate = sCalendar.getTime();
			this.stepSize = span;
			this.axisStart = this.startDate.getTime();
			this.axisEnd = this.endDate.getTime();
			this.numLabels = minutes / span;
		}
		/// <summary>
		/// Called from scale to calculate month related information. </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual void doMonthScale()
		{
			// Rounds the end up to the first of the next month unless it is already on day 1; the
			// time of day is not checked. With barScaling one day is added first, so an end on Jan
			// 1 becomes Feb 1 instead of staying on Jan 1.
			this.calendar.setTime(this.endDate);
			if (this.barScaling)
			{
				this.calendar.add(java.util.Calendar.DATE, 1);
			}
			if (this.calendar.get(java.util.Calendar.DATE) > 1)
			{
				this.calendar.set(java.util.Calendar.MONTH, this.calendar.get(java.util.Calendar.MONTH) + 1);
			}
			this.calendar.set(java.util.Calendar.DATE, 1);
			this.calendar.set(java.util.Calendar.HOUR_OF_DAY, 0);
			this.calendar.set(java.util.Calendar.MINUTE, 0);
			this.calendar.set(java.util.Calendar.SECOND, 0);
			this.calendar.set(java.util.Calendar.MILLISECOND, 0);
			this.endDate = this.calendar.getTime();
			// Moves the start down to midnight on the first of its month.
			this.calendar.setTime(this.startDate);
			this.calendar.set(java.util.Calendar.DATE, 1);
			this.calendar.set(java.util.Calendar.HOUR_OF_DAY, 0);
			this.calendar.set(java.util.Calendar.MINUTE, 0);
			this.calendar.set(java.util.Calendar.SECOND, 0);
			this.calendar.set(java.util.Calendar.MILLISECOND, 0);
			this.startDate = this.calendar.getTime();
			int months = this.getSpan(java.util.Calendar.MONTH, this.startDate, this.endDate);
			int span;
			// About four labels: a quarter of the month count, at least 1. Spans above 2 are
			// snapped to 3, 6 or 12. For example, 18 months gives 4, which becomes 6, while 10
			// months gives 2, which stays.
			span = months / 4;
			if (span == 0)
			{
				span = 1;
			}
			if (span > 2)
			{
				if (months <= 12)
				{
					span = 3;
				}
				else if (months <= 24)
				{
					span = 6;
				}
				else
				{
					span = 12;
				}
			}
			// Extends the end month by month until the count is a multiple of the span. For
			// example, 20 months with span 6 grows to 24, and there are 4 labels.
			this.tmpCalendar.setTime(this.endDate);
			while (months % span != 0)
			{
				months = months + 1;
				this.tmpCalendar.add(java.util.Calendar.MONTH, 1);
			}
			this.endDate = this.tmpCalendar.getTime();
			this.axisStart = this.startDate.getTime();
			this.axisEnd = this.endDate.getTime();
			this.stepSize = span;
			this.numLabels = months / (int) this.stepSize;
		}
		/// <summary>
		/// Called from scale to calculate second related information. </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual void doSecondScale()
		{
			long increment;
			long diff;
			// Spans of 2000 ms or less get a negative magnitude and are stepped in milliseconds.
			// Longer spans are stepped in whole seconds.
			long end = this.endDate.getTime();
			long start = this.startDate.getTime();
			diff = end - start;
			long magnitude = this.getMagnitude(diff);
			if (magnitude < 0)
			{
				increment = this.getMsIncrement(diff, magnitude);
				// Only the local start and end are widened, one millisecond at a time, to
				// multiples of the increment. startDate and endDate keep their values in this
				// branch.
				while (start % increment != 0)
				{
					start = start + -1;
				}
				while (end % increment != 0)
				{
					end++;
				}
			}
			else
			{
				// The step in seconds comes from the span in whole seconds. For example, a 90,000
				// ms span gives 90 s, then 22, rounded to a 30 s step.
				increment = this.getSIncrement(diff / 1000, magnitude);
				// Cuts the start's milliseconds and steps back second by second until its second
				// field is a multiple of the increment.
				this.calendar.setTime(this.startDate);
				this.calendar.set(java.util.Calendar.MILLISECOND, 0);
				int value = this.calendar.get(java.util.Calendar.SECOND);
				while (value % increment != 0)
				{
					this.calendar.add(java.util.Calendar.SECOND, -1);
					value += -1;
				}
				this.startDate = this.calendar.getTime();
				this.calendar.setTime(this.endDate);
				// An end with leftover milliseconds moves up to the next whole second before being
				// pushed forward to a multiple of the increment.
				if (this.calendar.get(java.util.Calendar.MILLISECOND) > 0)
				{
					this.calendar.add(java.util.Calendar.SECOND, 1);
					this.calendar.set(java.util.Calendar.MILLISECOND, 0);
				}
				value = this.calendar.get(java.util.Calendar.SECOND);
				while (value % increment != 0)
				{
					this.calendar.add(java.util.Calendar.SECOND, 1);
					value++;
				}
				this.endDate = this.calendar.getTime();
				start = this.startDate.getTime();
				end = this.endDate.getTime();
				// The step goes back to milliseconds, so stepSize, axisStart and axisEnd share one
				// unit for the division below.
				increment = increment * 1000;
			}
			this.stepSize = increment;
			this.axisStart = start;
			this.axisEnd = end;
			this.numLabels = com.ms.vjsharp.util.Utilities.doubleToInt((this.axisEnd - this.axisStart) / this.stepSize);
		}
		/// <summary>
		/// Called from scale to calculate week related information. </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual void doWeekScale()
		{
			int increment;
			// The local calendar is tmpCalendar and holds the end, while this.calendar handles the
			// start.
			java.util.Calendar calendar = this.tmpCalendar;
			calendar.setTime(this.endDate);
			if (this.barScaling)
			{
				calendar.add(java.util.Calendar.DATE, 1);
			}
			// Reads HOUR, the 12-hour-clock field. Only a nonzero value moves the end to the next
			// day once the time fields are cleared.
			increment = calendar.get(java.util.Calendar.HOUR);
			calendar.set(java.util.Calendar.HOUR_OF_DAY, calendar.getMinimum(java.util.Calendar.HOUR_OF_DAY));
			calendar.set(java.util.Calendar.MINUTE, 0);
			calendar.set(java.util.Calendar.SECOND, 0);
			this.calendar.set(java.util.Calendar.MILLISECOND, 0);
			if (increment > 0)
			{
				calendar.add(java.util.Calendar.DATE, 1);
			}
			// Moves the start to midnight, then back day by day to the calendar's smallest
			// DAY_OF_WEEK value, which is Sunday in java.util.Calendar.
			this.calendar.setTime(this.startDate);
			this.calendar.set(java.util.Calendar.HOUR_OF_DAY, this.calendar.getMinimum(java.util.Calendar.HOUR_OF_DAY));
			this.calendar.set(java.util.Calendar.MINUTE, this.calendar.getMinimum(java.util.Calendar.MINUTE));
			this.calendar.set(java.util.Calendar.SECOND, this.calendar.getMinimum(java.util.Calendar.SECOND));
			this.calendar.set(java.util.Calendar.MILLISECOND, this.calendar.getMinimum(java.util.Calendar.MILLISECOND));
			increment = this.calendar.getMinimum(java.util.Calendar.DAY_OF_WEEK);
			while (this.calendar.get(java.util.Calendar.DAY_OF_WEEK) != increment)
			{
				this.calendar.add(java.util.Calendar.DATE, -1);
			}
			this.startDate = this.calendar.getTime();
			// Moves the end forward to the same weekday as the aligned start, so the span is a
			// whole number of weeks.
			increment = this.calendar.get(java.util.Calendar.DAY_OF_WEEK);
			while (calendar.get(java.util.Calendar.DAY_OF_WEEK) != increment)
			{
				calendar.add(java.util.Calendar.DATE, 1);
			}
			this.endDate = calendar.getTime();
			// Days turn into weeks by dividing by the largest DAY_OF_WEEK value, 7.
			int days = this.getSpan(java.util.Calendar.DATE, this.startDate, this.endDate);
			days /= this.calendar.getMaximum(java.util.Calendar.DAY_OF_WEEK);
			this.stepSize = this.getWIncrement(days);
			calendar.setTime(this.endDate);
			// Extends the end by whole weeks until the week count is a multiple of the step. For
			// example, 11 weeks with step 2 becomes 12, and there are 6 labels.
			while (days % this.stepSize != 0)
			{
				calendar.add(java.util.Calendar.DATE, 7);
				days++;
			}
			this.endDate = calendar.getTime();
			this.axisStart = this.startDate.getTime();
			this.axisEnd = this.endDate.getTime();
			this.numLabels = days / (int) this.stepSize;
		}
		/// <summary>
		/// Called from scale to calculate year related information. </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual void doYearScale()
		{
			// Rounds the end up to Jan 1 of the next year unless it is already on Jan 1; only the
			// month and day are checked. barScaling first adds one month.
			this.calendar.setTime(this.endDate);
			if (this.barScaling)
			{
				this.calendar.add(java.util.Calendar.MONTH, 1);
			}
			if (this.calendar.get(java.util.Calendar.MONTH) > 0 || this.calendar.get(java.util.Calendar.DATE) > 1)
			{
				this.calendar.set(java.util.Calendar.YEAR, this.calendar.get(java.util.Calendar.YEAR) + 1);
			}
			this.calendar.set(java.util.Calendar.MONTH, 0);
			this.calendar.set(java.util.Calendar.DATE, 1);
			this.calendar.set(java.util.Calendar.HOUR_OF_DAY, 0);
			this.calendar.set(java.util.Calendar.MINUTE, 0);
			this.calendar.set(java.util.Calendar.SECOND, 0);
			this.calendar.set(java.util.Calendar.MILLISECOND, 0);
			this.endDate = this.calendar.getTime();
			this.calendar.setTime(this.startDate);
			this.calendar.set(java.util.Calendar.MONTH, 0);
			this.calendar.set(java.util.Calendar.DATE, 1);
			this.calendar.set(java.util.Calendar.HOUR_OF_DAY, 0);
			this.calendar.set(java.util.Calendar.MINUTE, 0);
			this.calendar.set(java.util.Calendar.SECOND, 0);
			this.calendar.set(java.util.Calendar.MILLISECOND, 0);
			this.startDate = this.calendar.getTime();
			int years = this.getSpan(java.util.Calendar.YEAR, this.startDate, this.endDate);
			int span;
			// About five labels: a fifth of the year count, at least 1. For example, 13 years
			// gives step 2, grows to 14, and gives 7 labels.
			span = years / 5;
			java.util.Calendar cal = this.tmpCalendar;
			cal.setTime(this.endDate);
			if (span == 0)
			{
				span = 1;
			}
			while (years % span != 0)
			{
				years = years + 1;
				cal.add(java.util.Calendar.YEAR, 1);
			}
			this.axisStart = this.startDate.getTime();
			// axisEnd takes the extended date from cal, while endDate keeps the rounded value from
			// before the extension.
			this.axisEnd = cal.getTime().getTime();
			this.stepSize = span;
			this.numLabels = years / span;
		}
		/// <summary>
		/// Renders this axis.
		/// Axis line, ticks, labels, title and grids are rendered. 
		/// </summary>
		/// <param name="g"> graphics object </param>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public override void draw(java.awt.Graphics g)
		{
			// A user format takes priority for this draw. Otherwise each label getter fills
			// dateFormat with its default.
			if (this.userDateFormat != null)
			{
				this.dateFormat = this.userDateFormat;
			}
			// When autoScale is off, stepSize -1 tells whereOnAxis to derive the step from the
			// manual span. A label count is only computed when a user step exists.
			if (this.autoScale)
			{
				this.scale();
			}
			else
			{
				this.stepSize = -1;
				if (this.userStepSize != null)
				{
					this.calculateElementCount();
				}
			}
			// On 3D charts, sides 2 and 3 draw through a copy of the graphics made by create, so
			// the offset translation does not reach the caller's object.
			if (this.globals.threeD)
			{
				if (this.side == 3 || this.side == 2)
				{
					g = g.create();
					g.translate(this.globals.xOffset, -this.globals.yOffset);
				}
			}
			if (this.lineVis)
			{
				this.drawLine(g);
			}
			// Ticks are drawn whatever the visibility flags say. Grids use the 3D form when
			// globals.threeD is set.
			this.drawTicks(g);
			if (this.gridVis)
			{
				if (!this.globals.threeD)
				{
					this.drawGrids(g);
				}
				else
				{
					this.draw3Dgrids(g);
				}
			}
			// Fonts are set up just before the labels, the first step that measures text.
			this.initFonts();
			if (this.labelVis)
			{
				this.drawLabels(g);
			}
			if (this.titleString != null)
			{
				this.drawTitle(g, this.titleGap);
			}
			if (this.useDisplayList && this.globals.useDisplayList)
			{
				this.buildDisplayList();
			}
			// Clearing the format lets the next draw choose again, so a changed user format or
			// scaling type takes effect.
			this.dateFormat = null;
		}
		/// <summary>
		/// Returns the Calendar being used by this DateAxis </summary>
		public virtual java.util.Calendar getCalendar()
		{
			return this.calendar;
		}
		/// <summary>
		/// Gets the amount of intervals to use.
		/// A day to day interval would be 1, but as days goes up
		/// the interval increases. </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual int getDayIncrement(java.util.Date from, java.util.Date to)
		{
			// Counts days from from to to by stepping calendar, which ends up at to. Up to 7 days
			// steps by 1, up to 14 by 2 and up to 28 by 3. Longer spans use a fifth of the days,
			// rounded up to a multiple of 7. For example, 40 days gives 8, which becomes 14.
			int i = 0;
			this.calendar.setTime(from);
			java.util.Calendar cal = (java.util.Calendar) this.calendar.clone();
			cal.setTime(to);
			while (this.calendar.before(cal))
			{
				this.calendar.add(java.util.Calendar.DATE, 1);
				i++;
			}
			if (i <= 7)
			{
				return 1;
			}
			if (i <= 14)
			{
				return 2;
			}
			if (i <= 28)
			{
				return 3;
			}
			int num = i / 5;
			for (; num % this.calendar.getMaximum(java.util.Calendar.DAY_OF_WEEK) > 0; num++)
			{
			}
			return num;
		}
		/// <summary>
		/// Returns the day label associated with this item.
		/// If no format has been specified it uses SHORT Date format. </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual string getDayLabel(int whichLabel)
		{
			// Builds a SHORT date format in globals.locale on first use. If that locale's
			// resources are missing, it falls back to the default locale.
			if (this.dateFormat == null)
			{
				try
				{
					this.dateFormat = java.text.DateFormat.getDateInstance(java.text.DateFormat.SHORT, this.globals.locale);
				}
				catch (java.util.MissingResourceException e)
				{
					java.lang.System.@out.println("locale is not available, using default locale instead");
					this.dateFormat = java.text.DateFormat.getDateInstance(java.text.DateFormat.SHORT);
				}
				if (this.timeZone != null)
				{
					this.dateFormat.setTimeZone(this.timeZone);
				}
			}
			// Label n is axisStart plus n times stepSize days. For example, with a step of 3,
			// label 2 is six days after the start.
			this.tmpDate.setTime(com.ms.vjsharp.util.Utilities.doubleToLong(this.axisStart));
			this.calendar.setTime(this.tmpDate);
			this.calendar.add(java.util.Calendar.DATE, (int)(whichLabel * this.stepSize));
			this.tmpDate = this.calendar.getTime();
			return this.dateFormat.format(this.tmpDate);
		}
		/// <summary>
		/// Retrieves the amount of intervals to use for hours. </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual int getHourIncrement(int diff)
		{
			// Up to 3 hours steps by 1, 4 to 9 hours by 2, and 10 to 19 by 3. Longer spans use a
			// fifth of the hours rounded up to a multiple of 6. For example, 40 hours gives 8,
			// which becomes 12.
			if (diff <= 3)
			{
				return 1;
			}

			int num = diff / 5;
			if (num <= 1)
			{
				return 2;
			}
			if (num <= 3)
			{
				return 3;
			}
			for (; num % 6 > 0; num++)
			{
			}
			return num;
		}
		/// <summary>
		/// Returns the hour label associated with this item.
		/// If no format has been specified it uses SHORT time format. </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual string getHourLabel(int whichLabel)
		{
			// Times use a SHORT time format, built once per draw as in getDayLabel.
			if (this.dateFormat == null)
			{
				try
				{
					this.dateFormat = java.text.DateFormat.getTimeInstance(java.text.DateFormat.SHORT, this.globals.locale);
				}
				catch (java.util.MissingResourceException e)
				{
					java.lang.System.@out.println("locale is not available, using default locale instead");
					this.dateFormat = java.text.DateFormat.getTimeInstance(java.text.DateFormat.SHORT);
				}
				if (this.timeZone != null)
				{
					this.dateFormat.setTimeZone(this.timeZone);
				}
			}
			// Label n is axisStart plus n times stepSize hours.
			this.tmpDate.setTime(com.ms.vjsharp.util.Utilities.doubleToLong(this.axisStart));
			this.calendar.setTime(this.tmpDate);
			this.calendar.add(java.util.Calendar.HOUR_OF_DAY, (int)(whichLabel * this.stepSize));
			this.tmpDate = this.calendar.getTime();
			// A label at midnight is shown as a date, so the day change is visible. It uses
			// secondaryUserDateFormat when set, otherwise a SHORT date format built for this one
			// call.
			if (this.calendar.get(java.util.Calendar.HOUR_OF_DAY) == 0)
			{
				if (this.secondaryUserDateFormat == null)
				{
					java.text.DateFormat dateFormat = null;
					try
					{
						dateFormat = java.text.DateFormat.getDateInstance(java.text.DateFormat.SHORT, this.globals.locale);
					}
					catch (java.util.MissingResourceException e)
					{
						java.lang.System.@out.println("locale is not available, using default locale instead");
						dateFormat = java.text.DateFormat.getDateInstance(java.text.DateFormat.SHORT);
					}
					if (this.timeZone != null)
					{
						dateFormat.setTimeZone(this.timeZone);
					}
					return dateFormat.format(this.tmpDate);
				}
				else
				{
					return this.secondaryUserDateFormat.format(this.tmpDate);
				}
			}
			return this.dateFormat.format(this.tmpDate);
		}
		/// <summary>
		/// Returns the label of the which-th label.
		/// The value is ignored. </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override string getLabel(double unused, int which)
		{
			// && binds tighter than ||. With barScaling, the first label is always blank, and the
			// last is blank only under autoScale. Those are the padding slots that scale adds.
			if (this.barScaling)
			{
				if (which == 0 || which == (this.numLabels - 1) && this.autoScale)
				{
					return " ";
				}
			}
			switch (this.scalingType)
			{
				case valrinex.kavachart.chart.DateAxis.SECOND_SCALING: 
				{
					return this.getSecondLabel(which);
				}

				case valrinex.kavachart.chart.DateAxis.MINUTE_SCALING: 
				{
					return this.getMinuteLabel(which);
				}

				case valrinex.kavachart.chart.DateAxis.HOUR_SCALING: 
				{
					return this.getHourLabel(which);
				}

				case valrinex.kavachart.chart.DateAxis.DAY_SCALING: 
				{
					return this.getDayLabel(which);
				}

				case valrinex.kavachart.chart.DateAxis.WEEK_SCALING: 
				{
					return this.getWeekLabel(which);
				}

				case valrinex.kavachart.chart.DateAxis.MONTH_SCALING: 
				{
					return this.getMonthLabel(which);
				}

				case valrinex.kavachart.chart.DateAxis.YEAR_SCALING: 
				{
					return this.getYearLabel(which);
				}
			}
			// Any scalingType outside the seven constants gets this literal text.
			return "bad";
		}
		/// <summary>
		/// Returns the label format. </summary>
		public override java.text.Format getLabelFormat()
		{
			return this.userDateFormat;
		}
		/// <summary>
		/// Calculates the magnitude of this number.  Values above 2000
		/// return the number of whole 15000 intervals; smaller values
		/// return -1, -2 or -3. </summary>
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public virtual long getMagnitude(long num)
		{
			// For spans above 2000 it returns the number of whole 15,000 ms blocks. For example,
			// 2001 to 14999 gives 0 and 15000 to 29999 gives 1. Smaller spans give -1 (below 10),
			// -2 (below 100) or -3.
			if (num > 2000)
			{
				int val;
				long index = (long)15000;
				val = 1;
				while (true)
				{
					if (index > num)
					{
						return val - 1;
					}
					index += (long)15000;
					val = val + 1;
				}
			}
			else if (num < 10)
			{
				return -1;
			}
			else if (num < 100)
			{
				return -2;
			}
			else
			{
				return -3;
			}
		}
		/// <summary>
		/// Checks the array of datasets for the maximum value.
		/// If this is a bar scaling, it returns one above
		/// max. </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override double getMaxValsFromData(int nmsets)
		{
			// With barScaling the data maximum grows by one millisecond, so the last point lies
			// inside the padded range.
			if (this.barScaling)
			{
				return base.getMaxValsFromData(nmsets) + 1;
			}
			return base.getMaxValsFromData(nmsets);
		}
		/// <summary>
		/// Returns the proper interval for scaling minutes to use
		/// when deciding where stopping areas are. </summary>
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public virtual int getMinuteIncrement(int diff)
		{
			// Up to 5 minutes steps by 1. Otherwise it uses a quarter of the minutes: a quarter of
			// at most 5 is rounded up to an even number, and a larger one up to a multiple of 15.
			// For example, 20 minutes gives 5, which becomes 6, and 100 gives 25, which becomes
			// 30.
			if (diff <= 5)
			{
				return 1;
			}
			int num = diff / 4;
			if (num <= 5)
			{
				for (; num % 2 > 0; num++)
				{
				}
			}
			else if (num <= 5)
			{
				for (; num % 5 > 0; num++)
				{
				}
			}
			else
			{
				for (; num % 15 > 0; num++)
				{
				}
			}
			return num;
		}
		/// <summary>
		/// Returns the minute label associated with this item.
		/// If no format has been specified it uses SHORT time format. </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual string getMinuteLabel(int whichLabel)
		{
			// Times use a SHORT time format, built once per draw, with the same locale fallback as
			// the other getters.
			if (this.dateFormat == null)
			{
				try
				{
					this.dateFormat = java.text.DateFormat.getTimeInstance(java.text.DateFormat.SHORT, this.globals.locale);
				}
				catch (java.util.MissingResourceException e)
				{
					java.lang.System.@out.println("locale is not available, using default locale instead");
					this.dateFormat = java.text.DateFormat.getTimeInstance(java.text.DateFormat.SHORT);
				}
				if (this.timeZone != null)
				{
					this.dateFormat.setTimeZone(this.timeZone);
				}
			}
			this.tmpDate.setTime(com.ms.vjsharp.util.Utilities.doubleToLong(this.axisStart));
			this.calendar.setTime(this.tmpDate);
			this.calendar.add(java.util.Calendar.MINUTE, (int)(whichLabel * this.stepSize));
			this.tmpDate = this.calendar.getTime();
			// A label at exactly midnight is shown as a date. It uses secondaryUserDateFormat when
			// set, otherwise a MEDIUM date format built for this call.
			if (this.calendar.get(java.util.Calendar.MINUTE) == 0 && this.calendar.get(java.util.Calendar.HOUR_OF_DAY) == 0)
			{
				if (this.secondaryUserDateFormat == null)
				{
					java.text.DateFormat dateFormat = null;
					try
					{
						dateFormat = java.text.DateFormat.getDateInstance(java.text.DateFormat.MEDIUM, this.globals.locale);
					}
					catch (java.util.MissingResourceException e)
					{
						java.lang.System.@out.println("locale is not available, using default locale instead");
						dateFormat = java.text.DateFormat.getDateInstance(java.text.DateFormat.MEDIUM);
					}
					if (this.timeZone != null)
					{
						dateFormat.setTimeZone(this.timeZone);
					}
					this.tmpDate = this.calendar.getTime();
					return dateFormat.format(this.tmpDate);
				}
				else
				{
					return this.secondaryUserDateFormat.format(this.tmpDate);
				}
			}
			return this.dateFormat.format(this.tmpDate);
		}
		/// <summary>
		/// Checks the array of datasets for the minimum value.
		/// If it needs to bar scale, it backs it up by 10. </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override double getMinValsFromData(int nmsets)
		{
			// With barScaling the data minimum moves back by 10 ms to make room before the first
			// point.
			double temp = base.getMinValsFromData(nmsets);
			if (this.barScaling)
			{
				return temp - 10;
			}
			return temp;
		}
		/// <summary>
		/// Returns the month label associated with this item.
		/// If no format has been specified it uses SHORT Date format. </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual string getMonthLabel(int whichLabel)
		{
			// Month labels use a SHORT date format unless a format is already in place for this
			// draw.
			if (this.dateFormat == null)
			{
				try
				{
					this.dateFormat = java.text.DateFormat.getDateInstance(java.text.DateFormat.SHORT, this.globals.locale);
				}
				catch (java.util.MissingResourceException e)
				{
					java.lang.System.@out.println("locale is not available, using default locale instead");
					this.dateFormat = java.text.DateFormat.getDateInstance(java.text.DateFormat.SHORT);
				}
				if (this.timeZone != null)
				{
					this.dateFormat.setTimeZone(this.timeZone);
				}
			}
			// Label n is axisStart plus n times stepSize months.
			this.tmpDate.setTime(com.ms.vjsharp.util.Utilities.doubleToLong(this.axisStart));
			this.calendar.setTime(this.tmpDate);
			this.calendar.add(java.util.Calendar.MONTH, (int)(whichLabel * this.stepSize));
			this.tmpDate = this.calendar.getTime();
			// A label in the calendar's first month (January) is shown with
			// secondaryUserDateFormat, or a MEDIUM date format built for this call, so year
			// changes stand out.
			if (this.calendar.get(java.util.Calendar.MONTH) == this.calendar.getMinimum(java.util.Calendar.MONTH))
			{
				if (this.secondaryUserDateFormat == null)
				{
					java.text.DateFormat dateFormat = null;
					try
					{
						dateFormat = java.text.DateFormat.getDateInstance(java.text.DateFormat.MEDIUM, this.globals.locale);
					}
					catch (java.util.MissingResourceException e)
					{
						java.lang.System.@out.println("locale is not available, using default locale instead");
						dateFormat = java.text.DateFormat.getDateInstance(java.text.DateFormat.MEDIUM);
					}
					if (this.timeZone != null)
					{
						dateFormat.setTimeZone(this.timeZone);
					}
					this.tmpDate = this.calendar.getTime();
					return dateFormat.format(this.tmpDate);
				}
				else
				{
					return this.secondaryUserDateFormat.format(this.tmpDate);
				}
			}
			return this.dateFormat.format(this.tmpDate);
		}
		/// <summary>
		/// The day, hour and minute steps for a span in milliseconds (the form SimpleDateAxis
		/// overrides), through the forms above.</summary>
		public virtual long getDayIncrement(long diff)
		{
			// The millisecond span is laid out from the epoch to diff, and the day counting of the
			// Date form is reused.
			return this.getDayIncrement(new java.util.Date(0), new java.util.Date(diff));
		}
		public virtual long getHourIncrement(long diff)
		{
			// Whole hours in the span, with any part hour cut off. For example, 36,000,000 ms is
			// 10 hours, which gives a step of 3.
			return this.getHourIncrement((int)(diff / DateAxis.oneHour));
		}
		public virtual long getMinuteIncrement(long diff)
		{
			// Whole minutes in the span, cut off the same way, passed on to the minute step rules.
			return this.getMinuteIncrement((int)(diff / DateAxis.oneMinute));
		}
		/// <summary>
		/// Returns the actual period length of the magnitude passed in. </summary>
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public virtual long getMsIncrement(long diff, long magnitude)
		{
			// The base unit is 1, 10 or 100 ms for magnitude -1, -2 or -3. The step depends on
			// diff / (5 × base): below 0.5 gives half the base, 0.5 to 1 the base, and 1 to 9
			// twice the base. Exactly 0.5, exactly 1, and 9 or more fall back to the base. For
			// example, diff 1500 with base 100 gives 3, so 200 ms.
			double temp;
			if (magnitude == -1)
			{
				temp = 1;
			}
			else if (magnitude == -2)
			{
				temp = 10;
			}
			else
			{
				temp = 100;
			}
			double number = diff / (5 * temp);
			double ret;
			if (number > 0 && number < 0.5)
			{
				ret = temp * 0.5;
			}
			else if (number > 0.5 && number < 1)
			{
				ret = temp;
			}
			else if (number > 1 && number < 9)
			{
				ret = temp * 2;
			}
			else
			{
				ret = temp;
			}
			return com.ms.vjsharp.util.Utilities.doubleToLong(ret);
		}
		/// <summary>
		/// Returns the position of this label (in ms) for time-based
		/// scalings.  This is called from whereOnAxis.
		/// @return position 
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public virtual long getPosition(int whichLabel, int itemType)
		{
			// Resets startDate from axisStart, then adds whichLabel times stepSize of the given
			// Calendar field. The result is the absolute time in milliseconds, which whereOnAxis
			// turns into an offset.
			this.startDate.setTime(com.ms.vjsharp.util.Utilities.doubleToLong(this.axisStart));
			this.calendar.setTime(this.startDate);
			this.calendar.add(itemType, (int)(whichLabel * this.stepSize));
			return this.calendar.getTime().getTime() ;
		}
		/// <summary>
		/// Returns the scaling type. </summary>
		public virtual int getScalingType()
		{
			return this.scalingType;
		}
		/// <summary>
		/// Returns the second label associated with this item.
		/// If no format has been specified it uses MEDIUM time format. </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual string getSecondLabel(int whichLabel)
		{
			// Second labels default to a MEDIUM time format. If the locale's resources are
			// missing, the no-argument time instance is used.
			if (this.dateFormat == null)
			{
				try
				{
					this.dateFormat = java.text.DateFormat.getTimeInstance(java.text.DateFormat.MEDIUM, this.globals.locale);
				}
				catch (java.util.MissingResourceException e)
				{
					java.lang.System.@out.println("locale is not available, using default locale instead");
					this.dateFormat = java.text.DateFormat.getTimeInstance();
				}
				if (this.timeZone != null)
				{
					this.dateFormat.setTimeZone(this.timeZone);
				}
			}
			// For second scaling stepSize is in milliseconds, so the offset is added as
			// milliseconds.
			this.tmpDate.setTime(com.ms.vjsharp.util.Utilities.doubleToLong(this.axisStart));
			this.calendar.setTime(this.tmpDate);
			this.calendar.add(java.util.Calendar.MILLISECOND, (int)(whichLabel * this.stepSize));
			this.tmpDate = this.calendar.getTime();
			// HOUR is the 12-hour field, so labels at both midnight and noon, with zero minutes,
			// seconds and milliseconds, are shown as dates.
			if (this.calendar.get(java.util.Calendar.MILLISECOND) == 0 && this.calendar.get(java.util.Calendar.SECOND) == 0 && this.calendar.get(java.util.Calendar.MINUTE) == 0 && this.calendar.get(java.util.Calendar.HOUR) == 0)
			{
				if (this.secondaryUserDateFormat == null)
				{
					java.text.DateFormat dateFormat = null;
					try
					{
						dateFormat = java.text.DateFormat.getDateInstance(java.text.DateFormat.SHORT, this.globals.locale);
					}
					catch (java.util.MissingResourceException e)
					{
						java.lang.System.@out.println("locale is not available, using default locale instead");
						dateFormat = java.text.DateFormat.getDateInstance(java.text.DateFormat.SHORT);
					}
					if (this.timeZone != null)
					{
						dateFormat.setTimeZone(this.timeZone);
					}
					return dateFormat.format(this.tmpDate);
				}
				else
				{
					return this.secondaryUserDateFormat.format(this.tmpDate);
				}
			}
			return this.dateFormat.format(this.tmpDate);
		}
		/// <summary>
		/// Returns the actual period length of the magnitude passed in, and the
		/// raw difference passed in. </summary>
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public virtual long getSIncrement(long diff, long magnitude)
		{
			// diff is in seconds. Up to 5 seconds steps by 1. Otherwise it uses a quarter of the
			// span: up to 5 rounded up to even, up to 20 up to a multiple of 10, and anything
			// larger up to a multiple of 30. For example, 60 s gives 15, which becomes 20.
			if (diff <= 5)
			{
				return 1;
			}
			long num = diff / 4;
			if (num <= 5)
			{
				for (; num % 2 > 0; num++)
				{
				}
			}
			else if (num <= 20)
			{
				for (; num % 10 > 0; num++)
				{
				}
			}
			else
			{
				for (; num % 30 > 0; num++)
				{
				}
			}
			return num;
		}
		/// <summary>
		/// Returns the span between two dates inclusive. </summary>
		private int getSpan(int itemType, java.util.Date fromDate, java.util.Date toDate)
		{
			// Counts steps of itemType from fromDate until it reaches or passes toDate, so a part
			// unit at the end counts as a whole. For example, Jan 1 00:00 to Jan 3 12:00 in days
			// gives 3. It returns 0 when fromDate is not before toDate. Afterwards calendar sits
			// past the start and tmpCalendar holds toDate.
			java.util.Calendar cal1;
			java.util.Calendar cal2;
			cal1 = this.calendar;
			cal2 = this.tmpCalendar;
			cal1.setTime(fromDate);
			cal2.setTime(toDate);
			int num = 0;
			while (cal1.before(cal2))
			{
				cal1.add(itemType, 1);
				num+=1;
			}
			return num;
		}
		/// <summary>
		/// Returns the week label associated with this item.
		/// If no format has been specified it uses SHORT Date format. </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual string getWeekLabel(int whichLabel)
		{
			// Week labels use a SHORT date format unless a format is already in place for this
			// draw.
			if (this.dateFormat == null)
			{
				try
				{
					this.dateFormat = java.text.DateFormat.getDateInstance(java.text.DateFormat.SHORT, this.globals.locale);
				}
				catch (java.util.MissingResourceException e)
				{
					java.lang.System.@out.println("locale is not available, using default locale instead");
					this.dateFormat = java.text.DateFormat.getDateInstance(java.text.DateFormat.SHORT);
				}
				if (this.timeZone != null)
				{
					this.dateFormat.setTimeZone(this.timeZone);
				}
			}
			// Adding to WEEK_OF_YEAR moves by whole weeks, so label n is n times stepSize weeks
			// after axisStart.
			this.tmpDate.setTime(com.ms.vjsharp.util.Utilities.doubleToLong(this.axisStart));
			this.calendar.setTime(this.tmpDate);
			this.calendar.add(java.util.Calendar.WEEK_OF_YEAR, (int)(whichLabel * this.stepSize));
			this.tmpDate = this.calendar.getTime();
			return this.dateFormat.format(this.tmpDate);
		}
		/// <summary>
		/// Retrieves the amount of intervals to use for a week.
		/// diff is the total number of weeks. </summary>
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public virtual long getWIncrement(long diff)
		{
			// diff counts weeks. Up to 1 gives 1, 2 gives 2 and 3 to 4 give 3. Anything larger
			// uses a fifth of the weeks with no rounding. For example, 12 weeks gives 2.
			if (diff <= 1)
			{
				return 1;
			}
			if (diff <= 2)
			{
				return 2;
			}
			if (diff <= 4)
			{
				return 3;
			}
			else
			{
				return diff / 5;
			}
		}
		/// <summary>
		/// Returns the year label associated with this item.
		/// If no format has been specified it uses SHORT Date format. </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public virtual string getYearLabel(int whichLabel)
		{
			// Year labels use a SHORT date format unless a format is already in place for this
			// draw.
			if (this.dateFormat == null)
			{
				try
				{
					this.dateFormat = java.text.DateFormat.getDateInstance(java.text.DateFormat.SHORT, this.globals.locale);
				}
				catch (java.util.MissingResourceException e)
				{
					java.lang.System.@out.println("locale is not available, using default locale instead");
					this.dateFormat = java.text.DateFormat.getDateInstance(java.text.DateFormat.SHORT);
				}
				if (this.timeZone != null)
				{
					this.dateFormat.setTimeZone(this.timeZone);
				}
			}
			// Label n is n times stepSize years after axisStart.
			this.tmpDate.setTime(com.ms.vjsharp.util.Utilities.doubleToLong(this.axisStart));
			this.calendar.setTime(this.tmpDate);
			this.calendar.add(java.util.Calendar.YEAR, (int)(whichLabel * this.stepSize));
			this.tmpDate = this.calendar.getTime();
			return this.dateFormat.format(this.tmpDate);
		}
		/// <summary>
		/// Scales the axis based on a timeinterval.
		/// It takes the maximum and minimum of the datasets and 
		/// determines how many step_sizes (minutes, hours, days, ...) there
		/// are between them.
		/// This method will be called whenever axis endpoints are
		/// defined automatically.  </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public override void scale()
		{
			// With no datasets in use, scaling goes on only when both user axis bounds are set;
			// otherwise the previous scale is kept.
			int nmsets = this.datasetsInUse();
			long maxVal, minVal;
			if (nmsets == 0)
			{
				if (this.userAxisStart == null || this.userAxisEnd == null)
				{
					return;
				}
			}
			maxVal = com.ms.vjsharp.util.Utilities.doubleToLong(this.getMaxValsFromData(nmsets));
			minVal = com.ms.vjsharp.util.Utilities.doubleToLong(this.getMinValsFromData(nmsets));
			// Spans under 10,000 ms are widened to one day from the minimum. A single timestamp
			// therefore becomes a one-day axis.
			if ((maxVal - minVal) < 10000)
			{
				maxVal = minVal + DateAxis.oneDay;
			}
			long diff = maxVal - minVal;
			this.startDate.setTime(minVal);
			this.endDate.setTime(maxVal);
			// A forced unit runs its do*Scale method directly. A value outside the constants runs
			// none, and the previous numLabels stays.
			if (this.userScalingType != null)
			{
				this.scalingType = this.userScalingType.intValue();
				switch (this.scalingType)
				{
					case valrinex.kavachart.chart.DateAxis.SECOND_SCALING: 
					{
						this.doSecondScale();
						break;
					}

					case valrinex.kavachart.chart.DateAxis.MINUTE_SCALING: 
					{
						this.doMinuteScale();
						break;
					}

					case valrinex.kavachart.chart.DateAxis.HOUR_SCALING: 
					{
						this.doHourScale();
						break;
					}

					case valrinex.kavachart.chart.DateAxis.DAY_SCALING: 
					{
						this.doDayScale();
						break;
					}

					case valrinex.kavachart.chart.DateAxis.WEEK_SCALING: 
					{
						this.doWeekScale();
						break;
					}

					case valrinex.kavachart.chart.DateAxis.MONTH_SCALING: 
					{
						this.doMonthScale();
						break;
					}

					case valrinex.kavachart.chart.DateAxis.YEAR_SCALING: 
					{
						this.doYearScale();
						break;
					}
				}
			}
			else
			{
				// Picks the smallest unit whose threshold is above the span, and records it so
				// that getLabel and whereOnAxis use the same unit.
				if (diff < 180000) // 3 min
				{
					this.doSecondScale();
					this.scalingType = valrinex.kavachart.chart.DateAxis.SECOND_SCALING;
				}
				else if (diff < 14400000) // 4 hours
				{
					this.doMinuteScale();
					this.scalingType = valrinex.kavachart.chart.DateAxis.MINUTE_SCALING;
				}
				else if (diff < 172800000) // 48 hours
				{
					this.doHourScale();
					this.scalingType = valrinex.kavachart.chart.DateAxis.HOUR_SCALING;
				}
				else if (diff < 2419200000L) // 4 weeks
				{
					this.doDayScale();
					this.scalingType = valrinex.kavachart.chart.DateAxis.DAY_SCALING;
				}
				else if (diff < 10368000000L) // 4 months
				{
					this.doWeekScale();
					this.scalingType = valrinex.kavachart.chart.DateAxis.WEEK_SCALING;
				}
				else if (diff < 126144000000L) // 4 years
				{
					this.doMonthScale();
					this.scalingType = valrinex.kavachart.chart.DateAxis.MONTH_SCALING;
				}
				else
				{
					this.doYearScale();
					this.scalingType = valrinex.kavachart.chart.DateAxis.YEAR_SCALING;
				}
			}
			// Grids and major ticks follow the label count, with twice as many minor ticks.
			// barScaling adds one label slot, which getLabel leaves blank.
			this.numMajTicks = this.numLabels;
			this.numGrids = this.numLabels;
			this.numMinTicks = 2 * this.numLabels;
			if (this.barScaling)
			{
				this.numLabels = this.numLabels + 1;
			}
		}
		/// <summary>
		/// Sets the ending value for this axis </summary>
		public override void setAxisEnd(double num)
		{
			// Keeps endDate in step with the base axis end, since the manual span calculations
			// read the dates.
			base.setAxisEnd(num);
			this.endDate.setTime(com.ms.vjsharp.util.Utilities.doubleToLong(num));
		}
		/// <summary>
		/// Sets the starting value for this axis </summary>
		public override void setAxisStart(double num)
		{
			// Keeps startDate in step with the base axis start for the same reason.
			base.setAxisStart(num);
			this.startDate.setTime(com.ms.vjsharp.util.Utilities.doubleToLong(num));
		}
		/// <summary>
		/// Sets the Calendar for this DateAxis.  The default
		/// is set to the result of Calendar.getInstance(). </summary>
		public virtual void setCalendar(java.util.Calendar c)
		{
			// tmpCalendar is cloned from the new calendar so both share its zone and settings. A
			// timeZone set earlier is not applied again here.
			this.calendar = c;
			this.tmpCalendar = (java.util.Calendar) c.clone();
		}
		/// <summary>
		/// Sets the date format. </summary>
		public virtual void setDateFormat(java.text.DateFormat format)
		{
			this.userDateFormat = format;
		}
		/// <summary>
		/// Sets the label format. </summary>
		public override void setLabelFormat(java.text.Format format)
		{
			// Null or a DateFormat goes to userDateFormat, and null clears it. Any other Format is
			// handled by the base axis.
			if (format == null || format is java.text.DateFormat)
			{
				this.userDateFormat = (java.text.DateFormat) format;
			}
			else
			{
				base.setLabelFormat(format);
			}
		}
		/// <summary>
		/// Sets logarithmic scaling for this axis.
		/// DOES NOTHING for DateAxis. </summary>
		public override void setLogScaling(bool yesNo)
		{
		}
		/// <summary>
		/// Sets a preferred scaling type.  This value is ignored if set
		/// to -1, otherwise it accepts the constant scaling values in this class. </summary>
		public virtual void setScalingType(int typ)
		{
			// -1 clears the forced unit so scale picks one again. Any other value is stored as is
			// and also becomes scalingType at once for manual mode.
			if (typ == - 1)
			{
				this.userScalingType = null;
				return;
			}
			this.userScalingType = new java.lang.Integer(typ);
			this.scalingType = typ;
		}
		/// <summary>
		/// Sets the preferred number of units per label.
		/// Affects the step size between each label. </summary>
		public virtual void setStepSize(int step)
		{
			// -1 clears the preferred step. Any other value, including 0, is stored.
			if (step == -1)
			{
				this.userStepSize = null;
				return;
			}
			this.userStepSize = new java.lang.Integer(step);
		}
		/// <summary>
		/// Returns the units per label, if the preferred step size has been
		/// set.  This will return -1 if the step size has not been set. </summary>
		public virtual int getStepSize()
		{
			if (this.userStepSize == null)
			{
				return -1;
			}
			return this.userStepSize.intValue();
		}
		/// <summary>
		/// Sets a date format for the 'secondary' label. </summary>
		public virtual void setSecondaryDateFormat(java.text.DateFormat format)
		{
			this.secondaryUserDateFormat = format;
		}
		/// <summary>
		/// Retrieves secondary date format. </summary>
		public virtual java.text.DateFormat getSecondaryDateFormat()
		{
			return this.secondaryUserDateFormat;
		}

		/// <summary>
		/// Retrieves the location (on the screen) of this element.
		/// If the axis is not auto scaled and the step size is unset, it
		/// calculates the step size from the span of the axis.
		/// It finally calculates where on the screen, given its position
		/// using these intervals and end-to-end points. </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override int whereOnAxis(int whichStep, int whichElement)
		{
			// In manual mode, the first call after draw resets stepSize to -1 measures the span in
			// units of scalingType. Once stepSize is set, later calls skip this block.
			double num = 0;
			double temp;
			int foo;
			long time;
			if (!this.autoScale && this.stepSize == -1)
			{
				if (this.scalingType == valrinex.kavachart.chart.DateAxis.YEAR_SCALING)
				{
					this.stepSize = this.getSpan(java.util.Calendar.YEAR, this.startDate, this.endDate);
				}
				else if (this.scalingType == valrinex.kavachart.chart.DateAxis.MONTH_SCALING)
				{
					this.stepSize = this.getMonthSpan(this.startDate, this.endDate);
				}
				else if (this.scalingType == valrinex.kavachart.chart.DateAxis.WEEK_SCALING)
				{
					this.stepSize = this.getSpan(java.util.Calendar.DATE, this.startDate, this.endDate);
					this.stepSize /= this.calendar.getMaximum(java.util.Calendar.DAY_OF_WEEK);
				}
				else if (this.scalingType == valrinex.kavachart.chart.DateAxis.DAY_SCALING)
				{
					this.stepSize = this.getSpan(java.util.Calendar.DATE, this.startDate, this.endDate)  ;
				}
				else if (this.scalingType == valrinex.kavachart.chart.DateAxis.HOUR_SCALING)
				{
					foo = 0;
					for (time = this.startDate.getTime(); time < this.endDate.getTime(); time += valrinex.kavachart.chart.DateAxis.oneHour)
					{
						foo++;
					}
					this.stepSize = foo;
				}
				else if (this.scalingType == valrinex.kavachart.chart.DateAxis.MINUTE_SCALING)
				{
					this.stepSize = this.getSpan(java.util.Calendar.MINUTE, this.startDate, this.endDate)  ;
				}
				else
				{
					this.stepSize = com.ms.vjsharp.util.Utilities.doubleToLong(this.axisEnd - this.axisStart);
				}
				// For every unit except seconds, the count of the requested element moves toward a
				// divisor of the span. The count is numGrids for 2, numLabels for 1, numMajTicks
				// for 4 and numMinTicks for 3. It goes up when the span is larger and down
				// otherwise. For example, a 30-day span with 7 labels becomes 10, and a 5-day span
				// with 7 labels becomes 5.
				if (this.scalingType != valrinex.kavachart.chart.DateAxis.SECOND_SCALING)
				{
					switch (whichElement)
					{
						case 2: 
						{
							if (this.stepSize > this.numGrids)
							{
								while (this.stepSize % this.numGrids != 0)
								{
									this.numGrids++;
								}
							}
							else
							{
								while (this.stepSize % this.numGrids != 0)
								{
									this.numGrids += -1;
								}
							}
							break;
						}

						case 1: 
						{
							if (this.stepSize > this.numLabels)
							{
								while (this.stepSize % this.numLabels != 0)
								{
									this.numLabels++;
								}
							}
							else
							{
								while (this.stepSize % this.numLabels != 0)
								{
									this.numLabels += -1;
								}
							}
							break;
						}

						case 4: 
						{
							if (this.stepSize > this.numMajTicks)
							{
								while (this.stepSize % this.numMajTicks != 0)
								{
									this.numMajTicks++;
								}
							}
							else
							{
								while (this.stepSize % this.numMajTicks != 0)
								{
									this.numMajTicks += -1;
								}
							}
							break;
						}

						case 3: 
						{
							if (this.stepSize > this.numMinTicks)
							{
								while (this.stepSize % this.numMinTicks != 0)
								{
									this.numMinTicks++;
								}
							}
							else
							{
								while (this.stepSize % this.numMinTicks != 0)
								{
									this.numMinTicks += -1;
								}
							}
							break;
						}
					}
				}
				// A user step wins. Otherwise the span is split evenly by the adjusted count. A
				// result of 0 is raised to 1.
				if (this.userStepSize != null)
				{
					this.stepSize = this.userStepSize.intValue();
				}
				else
				{
					switch (whichElement)
					{
						case 2: 
						{
							this.stepSize /= this.numGrids;
							break;
						}

						case 1: 
						{
							this.stepSize /= this.numLabels;
							break;
						}

						case 4: 
						{
							this.stepSize /= this.numMajTicks;
							break;
						}

						case 3: 
						{
							this.stepSize /= this.numMinTicks;
							break;
						}
					}
				}
				if (this.stepSize == 0)
				{
					this.stepSize = 1;
				}
			}
			// Second scaling is placed linearly with the base increment and needs no calendar
			// arithmetic.
			if (this.scalingType == valrinex.kavachart.chart.DateAxis.SECOND_SCALING)
			{
				if (this.side == 0 || this.side == 2)
				{
					return this.startPoint.x + com.ms.vjsharp.util.Utilities.floatToInt(this.increment * whichStep);
				}
				return this.startPoint.y + com.ms.vjsharp.util.Utilities.floatToInt(this.increment * whichStep);
			}
			// Other units find the label's calendar time, turn its offset from axisStart into a
			// fraction of the axis span, and map that onto the pixels between startPoint and
			// endPoint. Week steps are taken as seven days each.
			switch (this.scalingType)
			{
				case valrinex.kavachart.chart.DateAxis.YEAR_SCALING: 
				{
					num = this.getPosition(whichStep, java.util.Calendar.YEAR) - this.axisStart;
					break;
				}

				case valrinex.kavachart.chart.DateAxis.MONTH_SCALING: 
				{
					num = this.getPosition(whichStep, java.util.Calendar.MONTH) - this.axisStart;
					break;
				}

				case valrinex.kavachart.chart.DateAxis.WEEK_SCALING: 
				{
					num = this.getPosition(whichStep * this.calendar.getMaximum(java.util.Calendar.DAY_OF_WEEK), java.util.Calendar.DATE) - this.axisStart;
					break;
				}

				case valrinex.kavachart.chart.DateAxis.DAY_SCALING: 
				{
					num = this.getPosition(whichStep, java.util.Calendar.DATE) - this.axisStart;
					break;
				}

				case valrinex.kavachart.chart.DateAxis.HOUR_SCALING: 
				{
					num = this.getPosition(whichStep, java.util.Calendar.HOUR) - this.axisStart;
					break;
				}

				case valrinex.kavachart.chart.DateAxis.MINUTE_SCALING: 
				{
					num = this.getPosition(whichStep, java.util.Calendar.MINUTE) - this.axisStart;
					break;
				}
			}
			temp = num / (this.axisEnd - this.axisStart);
			// Sides 0 and 2 run along x and the others along y. Positions beyond endPoint are
			// replaced by 32767.
			if (this.side == 0 || this.side == 2)
			{
				foo = this.startPoint.x + com.ms.vjsharp.util.Utilities.doubleToInt(temp * (this.endPoint.x - this.startPoint.x));
				if (foo > this.endPoint.x)
				{
					foo = 32767;
				}
			}
			else
			{
				foo = this.startPoint.y + com.ms.vjsharp.util.Utilities.doubleToInt(temp * (this.endPoint.y - this.startPoint.y));
				if (foo > this.endPoint.y)
				{
					foo = 32767;
				}
			}
			return foo;
		}
		public virtual java.util.TimeZone getTimeZone()
		{
			return this.timeZone;
		}
		/// <summary>
		/// Also sets the zone on both calendars and on every formatter that exists. Formatters
		/// created later pick it up in the label getters.
		/// </summary>
		public virtual void setTimeZone(java.util.TimeZone newTimeZone)
		{
			this.timeZone = newTimeZone;
			this.calendar.setTimeZone(newTimeZone);
			this.tmpCalendar.setTimeZone(newTimeZone);
			if (this.dateFormat != null)
			{
				this.dateFormat.setTimeZone(newTimeZone);
			}
			if (this.userDateFormat != null)
			{
				this.userDateFormat.setTimeZone(newTimeZone);
			}
			if (this.secondaryUserDateFormat != null)
			{
				this.secondaryUserDateFormat.setTimeZone(newTimeZone);
			}
		}
		/// <summary>
		/// Returns the span between two dates inclusive. </summary>
		private int getMonthSpan(java.util.Date fromDate, java.util.Date toDate)
		{
			// Walks day by day from fromDate and counts each move into a new month. When fromDate
			// is not the 1st, the first count only reaches the next month's start and is taken
			// off. For example, Jan 15 to Apr 10 counts 4, returning 3, and Jan 1 to Apr 1 counts
			// 3.
			java.util.Calendar calendar = this.calendar;
			java.util.Calendar cal2 = this.tmpCalendar;
			calendar.setTime(fromDate);
			int firstDayOfMonth = calendar.get(java.util.Calendar.DAY_OF_MONTH);
			cal2.setTime(toDate);
			int span = 0;
			while (calendar.before(cal2))
			{
				int CurrentMonth = calendar.get(java.util.Calendar.MONTH);
				while (CurrentMonth == calendar.get(java.util.Calendar.MONTH))
				{
					calendar.add(java.util.Calendar.DAY_OF_MONTH, 1);
				}
				span++;
			}
			if (firstDayOfMonth == 1)
			{
				return span;
			}
			else
			{
				return span - 1;
			}
		}
		/// <summary>
		/// Constructor function containing generic initializations. </summary>
		[EditorBrowsable(EditorBrowsableState.Never)][com.ms.vjsharp.cor.JavaFlags(32770)]
		private void ck()
		{
			// Every Date starts at the epoch, and calendar comes from the default zone and locale.
			// tmpCalendar is cloned from it, the formats and user choices start cleared, and the
			// unit defaults to days.
			this.startDate = new java.util.Date(0);
			this.endDate = new java.util.Date(0);
			this.tmpDate = new java.util.Date(0);
			this.calendar = java.util.Calendar.getInstance();
			this.tmpCalendar = (java.util.Calendar) this.calendar.clone();
			this.dateFormat = null;
			this.userDateFormat = null;
			this.secondaryUserDateFormat = null;
			this.userScalingType = null;
			this.userStepSize = null;
			this.scalingType = DateAxis.DAY_SCALING;
		}
	}
} // namespace valrinex.kavachart.chart
