/*
 * Fits a date axis to its data by snapping its ends to calendar boundaries and choosing an even
 * step for the active scale, then turns label indexes into formatted dates and pixel positions.
 * Each do...Scale method sizes a step, mostly through a get...Increment helper, often rewrites
 * startDate and endDate, and always sets axisStart, axisEnd, stepSize and numLabels. The label
 * getters and whereOnAxis read those fields afterwards, so a scale method has to run first.
 * stepSize is in milliseconds for the second, minute, hour, day and week scales, but it is a count
 * of months or years for the month and year scales.
 */
using System;

namespace valrinex.kavachart.chart
{
	
	public class SimpleDateAxis:DateAxis
	{
		[com.ms.vjsharp.cor.JavaFlags(24)]
		public const long oneMinute = 60000;
		[com.ms.vjsharp.cor.JavaFlags(24)]
		public const long oneHour = 3600000;
		[com.ms.vjsharp.cor.JavaFlags(24)]
		public const long oneDay = 86400000;
		[com.ms.vjsharp.cor.JavaFlags(24)]
		public const long oneWeek = 604800000;
		/// <summary>
		/// A fixed 30-day month and 365-day year in milliseconds. The month and year scales step by
		/// calendar fields instead of by these spans.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(24)]
		public const long oneMonth = 2592000000;
		[com.ms.vjsharp.cor.JavaFlags(24)]
		public const long oneYear = 31536000000;
		public SimpleDateAxis():base()
		{
			// Side 0 is one of the two sides (with side 2) that whereOnAxis measures along x.
			isXAxis = true;
			side = 0;
		}
		public SimpleDateAxis(Dataset[] datasets, bool yesNo, Plotarea plotarea) :base(datasets, yesNo, plotarea)
		{
		}
		
		/// <summary>
		/// Snaps both ends to midnight and pushes the end one day forward if it had any time past
		/// midnight. It then widens the end until the day count divides evenly by the step.
		/// Example: a start at midnight and an end ten days later at 14:00 become a ten-day span.
		/// getDayIncrement turns that into a two-day step, giving numLabels of 5.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override void  doDayScale()
		{
			long milMax;
			long te = endDate.getTime();
			
			endDate.setHours(0); endDate.setMinutes(0); endDate.setSeconds(0);
			//to make sure endDate is beyond the maximum value of the plots
			
			long f = endDate.getTime();
			if (te - f > 0)
			{
				te = endDate.getTime();
				endDate.setTime(te + oneDay);
			}
			
			startDate.setHours(0); startDate.setMinutes(0); startDate.setSeconds(0);
			
			long ts = startDate.getTime(); te = endDate.getTime();
			milMax = te - ts;
			long dayIncrement = getDayIncrement(milMax);
			int numDays = (int) ((endDate.getTime() - startDate.getTime()) / oneDay);
			// Counts up whole days until the count is a multiple of the step, so the last label
			// falls exactly on endDate.
			for (; numDays % dayIncrement != 0; numDays++)
			{
			}
			endDate.setTime(startDate.getTime() + numDays * oneDay);
			
			axisStart = startDate.getTime(); axisEnd = endDate.getTime();
			stepSize = oneDay * dayIncrement;
			numLabels = com.ms.vjsharp.util.Utilities.doubleToInt((axisEnd - axisStart) / stepSize);
			
			Console.Out.WriteLine("startDate is " + startDate.ToString());
			Console.Out.WriteLine("endDate is " + endDate.ToString());
		}
		
		
		/// <summary>
		/// Truncates both ends to whole hours of epoch time and moves the end up an hour if it had
		/// minutes. It then lowers the start hour to a multiple of the step and walks whole steps
		/// from the start until it reaches the end. Example: 09:20 to 17:45 becomes 09:00 to 18:00.
		/// The eight-hour span gives a three-hour step and numLabels of 3.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override void  doHourScale()
		{
			long ts, te, milMax, hourIncrement;
			int  endMinutes = endDate.getMinutes();
			
			te = endDate.getTime(); te /= oneHour; te *= oneHour;
			if (endMinutes > 0)
			{
				endDate.setTime(te + oneHour); // this way the max value will rest nestled rather than causing an additional point to appear
			}
			else
			{
				endDate.setTime(te);   // this way the max value will be covered
			}
			
			ts = startDate.getTime(); ts /= oneHour; ts *= oneHour; startDate.setTime(ts);
			
			// te still holds the truncated end, before any one-hour bump, so the step is sized on
			// that value.
			milMax = te - ts;
			hourIncrement = getHourIncrement(milMax);
			
			int numFailures = startDate.getHours();
			// Steps the start hour down to a multiple of the step, so labels fall on hours such as
			// 0, 3, 6. Hour 0 always satisfies the test, so the loop ends there at the latest.
			for (; numFailures % hourIncrement != 0; numFailures--)
			{
			}
			startDate.setHours(numFailures);
			
			te = startDate.getTime();
			// Advancing from the aligned start keeps the end on the same step grid and at or past
			// the snapped end.
			while (te < endDate.getTime())
			{
				te += hourIncrement * oneHour;
			}
			endDate.setTime(te);
			
			stepSize = hourIncrement * oneHour;
			axisStart = startDate.getTime(); axisEnd = endDate.getTime();
			numLabels = com.ms.vjsharp.util.Utilities.doubleToInt((axisEnd - axisStart) / stepSize);
		}
		
		/// <summary>
		/// Works on raw epoch milliseconds. Both ends are truncated to whole seconds, then the
		/// start moves down and the end moves up a second at a time to multiples of the step. Every
		/// step from getMinuteIncrement is a whole number of seconds, so both loops end. Example: a
		/// 1,200,000 ms span gives a 360,000 ms step.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override void  doMinuteScale()
		{
			long ts, te, milMax;
			
			te = endDate.getTime();
			
			ts = startDate.getTime();
			
			milMax = te - ts;
			long minuteIncrement = getMinuteIncrement(milMax);
			
			ts = ts / 1000 * 1000;
			for (; ts % minuteIncrement != 0; ts = ts - 1000)
			{
			}
			te = te / 1000 * 1000;
			for (; te % minuteIncrement != 0; te = te + 1000)
			{
			}
			
			stepSize = minuteIncrement;
			axisStart = ts;
			axisEnd = te;
			numLabels = com.ms.vjsharp.util.Utilities.doubleToInt((axisEnd - axisStart) / stepSize);
		}
		
		
		/// <summary>
		/// Moves the end to the first of the next month unless it is already on day 1. The step is
		/// a fifth of the month count, at least one, and the end is extended month by month until
		/// the count divides evenly. Example: 13 months gives a step of 2, the end grows to 14
		/// months, and numLabels is 7.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override void  doMonthScale()
		{
			if (endDate.getDate() > 1)
			{
				endDate.setMonth(endDate.getMonth() + 1);
			}
			endDate.setDate(1); endDate.setHours(0); endDate.setMinutes(0); endDate.setSeconds(0);
			// to make sure endDate is beyond the maximum value of the plots
			
			startDate.setDate(1); startDate.setHours(0); startDate.setMinutes(0); startDate.setSeconds(0);
			
			int numMonths, startMonths, endMonths;
			// Counting months as year*12 plus month lets spans that cross a year boundary subtract
			// directly; the +1 cancels out in the difference.
			startMonths = startDate.getYear() * 12 + (startDate.getMonth() + 1);
			endMonths = endDate.getYear() * 12 + (endDate.getMonth() + 1);
			numMonths = endMonths - startMonths;
			int monthIncrement = numMonths / 5;
			if (monthIncrement == 0)
				monthIncrement = 1;
			for (; numMonths % monthIncrement != 0; numMonths++)
			{
				endDate.setMonth(endDate.getMonth() + 1);
			}
			
			axisStart = startDate.getTime(); axisEnd = endDate.getTime();
			stepSize = monthIncrement;
			numLabels = numMonths / (int) stepSize;
		}
		
		/// <summary>
		/// getMagnitude is negative only for spans up to 2000 ms, and those spans take millisecond
		/// steps from getMsIncrement. Longer spans use getSIncrement. In both cases the ends move
		/// outward one millisecond at a time to multiples of the step.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override void  doSecondScale()
		{
			long te, ts, milMax, magnitude;
			te = endDate.getTime();
			ts = startDate.getTime();
			
			milMax = te - ts;
			magnitude = getMagnitude(milMax);
			
			long secondIncrement;
			if (magnitude < 0)
			{
				secondIncrement = getMsIncrement(milMax, magnitude);
				for (; ts % secondIncrement != 0; ts--)
				{
				}
				for (; te % secondIncrement != 0; te++)
				{
				}
			}
			else
			{
				secondIncrement = getSIncrement(milMax, magnitude);
				for (; ts % secondIncrement != 0; ts--)
				{
				}
				for (; te % secondIncrement != 0; te++)
				{
				}
			}
			
			stepSize = secondIncrement;
			axisStart = ts;
			axisEnd = te;
			numLabels = com.ms.vjsharp.util.Utilities.doubleToInt((axisEnd - axisStart) / stepSize);
		}
		
		/// <summary>
		/// Snaps both ends to midnight, pushing the end a day forward if its hour was past 0. It
		/// then advances the end until it falls on the start's weekday, so the span is whole weeks.
		/// Finally the end grows a day at a time while the span leaves more than a day over the
		/// step. Example: 28 days gives a three-day step and a one-day remainder, which is kept;
		/// numLabels is 9.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override void  doWeekScale()
		{
			long ts, te, milMax, weekIncrement;
			int hours;
			
			hours = endDate.getHours(); te = endDate.getTime();
			endDate.setHours(0); endDate.setMinutes(0); endDate.setSeconds(0);
			if (hours > 0)
			{
				te = endDate.getTime(); endDate.setTime(te + oneDay);
			}
			
			startDate.setHours(0); startDate.setMinutes(0); startDate.setSeconds(0);
			
			// hours is reused here to hold the start's day of the week.
			hours = startDate.getDay();
			while (endDate.getDay() != hours)
			{
				endDate.setDate(endDate.getDate() + 1);
			}
			ts = startDate.getTime(); te = endDate.getTime();
			milMax = te - ts;
			weekIncrement = getWIncrement(milMax);
			
			while (milMax % weekIncrement > oneDay)
			{
				te += oneDay;
				milMax = te - ts;
			}
			endDate.setTime(te);
			
			axisStart = startDate.getTime(); axisEnd = endDate.getTime();
			stepSize = weekIncrement;
			numLabels = com.ms.vjsharp.util.Utilities.doubleToInt((axisEnd - axisStart) / stepSize);
		}
		
		/// <summary>
		/// Moves the end to the first day of the next year unless it is already there, and snaps
		/// the start to the first day of its year. The step is a fifth of the year count, at least
		/// one. Example: 11 years gives a step of 2, the end moves out to 12 years, and numLabels
		/// is 6.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override void  doYearScale()
		{
			if (endDate.getMonth() > 0 || endDate.getDate() > 1)
			{
				endDate.setYear(endDate.getYear() + 1);
			}
			endDate.setMonth(0); endDate.setDate(1); endDate.setHours(0); endDate.setMinutes(0); endDate.setSeconds(0);
			
			startDate.setMonth(0); startDate.setDate(1); startDate.setHours(0); startDate.setMinutes(0); startDate.setSeconds(0);
			
			int numYears, startYears, endYears;
			startYears = startDate.getYear(); endYears = endDate.getYear(); numYears = endYears - startYears;
			int yearIncrement = numYears / 5;
			if (yearIncrement == 0)
				yearIncrement = 1;
			for (; numYears % yearIncrement != 0; numYears++)
			{
				endDate.setYear(endDate.getYear() + 1);
			}
			
			axisStart = startDate.getTime(); axisEnd = endDate.getTime();
			stepSize = yearIncrement;
			numLabels = (int) ((endDate.getYear() - startDate.getYear()) / yearIncrement);
		}
		
		/// <summary>
		/// Returns the step in days. Spans up to one week give 1, up to two weeks give 2, and up to
		/// 28 days give 3. Longer spans take a fifth of the span, cut to whole days, and raise it
		/// to whole weeks. Example: 60 days gives 12 days, raised to 14.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public override long getDayIncrement(long diff)
		{
			if (diff <= 604800000)
				return 1;
			else if (diff <= 1209600000)
				return 2;
			else if (diff <= 2419200000L)
				return 3;
			else
			{
				long dayIncrement = diff / 5;
				dayIncrement /= oneDay; dayIncrement *= oneDay;
				for (; dayIncrement % oneWeek > 0; dayIncrement += oneDay)
				{
				}
				return (dayIncrement / oneDay);
			}
		}
		
		/// <summary>
		/// The label time is axisStart plus whichLabel millisecond steps, written into the shared
		/// tmpDate. dateFormat is built only while it is null, so whichever label method runs first
		/// fixes the style and time zone for all later labels.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override System.String getDayLabel(int whichLabel)
		{
			if (dateFormat == null)
			{
				try
				{
					dateFormat = java.text.DateFormat.getDateInstance(java.text.DateFormat.SHORT, globals.locale);
				}
				catch (java.util.MissingResourceException)   // if user-specify locale is not available, use application locale
				{
					Console.Out.WriteLine("locale is not available, using default locale instead");
					dateFormat = java.text.DateFormat.getDateInstance(java.text.DateFormat.SHORT);
				}
				if (timeZone != null)
					dateFormat.setTimeZone(timeZone);
			}
			tmpDate.setTime(com.ms.vjsharp.util.Utilities.doubleToLong(axisStart) + whichLabel * stepSize);
			return dateFormat.format(tmpDate);
		}
		
		/// <summary>
		/// Returns hours. Spans up to three hours give 1. Otherwise a fifth of the span in minutes
		/// gives 2 up to 60 minutes and 3 up to 180; beyond that it is raised to a multiple of 360
		/// minutes, which is six hours. Example: two days gives 576 minutes, raised to 720, a
		/// 12-hour step.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public override long getHourIncrement(long diff)
		{
			if (diff <= 10800000)
				return 1;
			else
			{
				long hourIncrement = diff / 5 / 60000;
				if (hourIncrement <= 60)
				{ return 2; }
				else if (hourIncrement <= 180)
				{ return 3; }
				else
				{
					for (; hourIncrement % 360 > 0; hourIncrement++)
					{
					}
					return (hourIncrement / 60);
				}
			}
		}
		
		/// <summary>
		/// A label that falls on hour 0 shows a date instead of a time. It uses
		/// secondaryUserDateFormat when that is set, or else a short date format built on each such
		/// call.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override System.String getHourLabel(int whichLabel)
		{
			if (dateFormat == null)
			{
				try
				{
					dateFormat = java.text.DateFormat.getTimeInstance(java.text.DateFormat.SHORT, globals.locale);
				}
				catch (java.util.MissingResourceException)   // if user-specify locale is not available, use application locale
				{
					Console.Out.WriteLine("locale is not available, using default locale instead");
					dateFormat = java.text.DateFormat.getTimeInstance(java.text.DateFormat.SHORT);
				}
				if (timeZone != null)
					dateFormat.setTimeZone(timeZone);
			}
			tmpDate.setTime(com.ms.vjsharp.util.Utilities.doubleToLong(axisStart) + whichLabel * stepSize);
			double value = tmpDate.getHours();
			if (value == 0)
			{
				if (secondaryUserDateFormat == null)
				{
					java.text.DateFormat dayFormat = null;
					try
					{
						dayFormat = java.text.DateFormat.getDateInstance(java.text.DateFormat.SHORT, globals.locale);
					}
					catch (java.util.MissingResourceException)   // if user-specify locale is not available, use application locale
					{
						Console.Out.WriteLine("locale is not available, using default locale instead");
						dayFormat = java.text.DateFormat.getDateInstance(java.text.DateFormat.SHORT);
					}
					if (timeZone != null)
						dayFormat.setTimeZone(timeZone);
					
					return dayFormat.format(tmpDate);
				}
				else
					return secondaryUserDateFormat.format(tmpDate);
			}
			
			
			return dateFormat.format(tmpDate);
		}
		
		/// <summary>
		/// Above 2000 the loop counts whole 15,000 ms blocks and returns the span divided by 15,000
		/// rounded down: 45,000 gives 3 and 14,999 gives 0. Smaller spans return -1 under 10 ms, -2
		/// under 100 ms and -3 otherwise.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public override long getMagnitude(long num)
		{
			if (num > 2000)
			{
				int count;
				long ms = ((5 * 3000));
				for (count = 1; ms <= num; ms += ((5 * 3000)), count++)
				{
				}
				return (count - 1);
			}
			else if (num < 10)
				return ((- 1));
			else if (num < 100)
				return ((- 2));
			else
				return ((- 3));
		}
		
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public override long getMinuteIncrement(long diff)
		{    // returns milliseconds for anything greater than regular increment
			if (diff <= 300000)    // 5 minutes
				return 60000;
			else
			{
				long minuteIncrement = diff / 4;   // divide by four b/c we want the labels spread out, but not that much.  result is specified in msecs
				minuteIncrement /= 1000; minuteIncrement *= 1000;				// round down the increment
				// A quarter-span up to five minutes is raised second by second to a multiple of
				// two minutes. Example: a 20-minute span gives 300,000, raised to 360,000.
				if (minuteIncrement <= 300000)
				{
					for (; minuteIncrement % (1000 * 60 * 2) > 0; minuteIncrement += 1000)
					{
					}
				}
				else if (minuteIncrement <= 300000)    // 5 minutes
				{
					for (; minuteIncrement % (1000 * 60 * 5) > 0; minuteIncrement += 1000)
					{
					}
				}
				else
				{
					// Larger quarter-spans are raised to multiples of fifteen minutes. Example: a
					// one-hour span gives exactly 900,000.
					for (; minuteIncrement % (1000 * 60 * 15) > 0; minuteIncrement += 1000)
					{
					}
				}
				return minuteIncrement;
			}
		}
		
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override System.String getMinuteLabel(int whichLabel)
		{
			
			tmpDate.setTime(com.ms.vjsharp.util.Utilities.doubleToLong(axisStart) + whichLabel * stepSize);
			
			if (dateFormat == null)
			{
				try
				{
					dateFormat = java.text.DateFormat.getTimeInstance(java.text.DateFormat.SHORT, globals.locale);
				}
				catch (java.util.MissingResourceException)   // if user-specify locale is not available, use application locale
				{
					Console.Out.WriteLine("locale is not available, using default locale instead");
					dateFormat = java.text.DateFormat.getTimeInstance(java.text.DateFormat.SHORT);
				}
				if (timeZone != null)
					dateFormat.setTimeZone(timeZone);
			}
			
			return dateFormat.format(tmpDate);
		}
		
		/// <summary>
		/// Adds whichLabel steps of months to the start month and splits the total into years and a
		/// month index. Example: start month 10, step 2 and label 3 give 16, which is one year on
		/// with month index 4. doMonthScale set the start to day 1, so changing the month cannot
		/// spill into the next month.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override System.String getMonthLabel(int whichLabel)
		{
			
			if (dateFormat == null)
			{
				try
				{
					dateFormat = java.text.DateFormat.getDateInstance(java.text.DateFormat.SHORT, globals.locale);
				}
				catch (java.util.MissingResourceException)   // if user-specify locale is not available, use application locale
				{
					Console.Out.WriteLine("locale is not available, using default locale instead");
					dateFormat = java.text.DateFormat.getDateInstance(java.text.DateFormat.SHORT);
				}
				if (timeZone != null)
					dateFormat.setTimeZone(timeZone);
			}
			
			
			tmpDate.setTime(com.ms.vjsharp.util.Utilities.doubleToLong(axisStart));
			int years, months, val = tmpDate.getMonth();
			years = (int) (whichLabel * stepSize + val) / 12;
			months = (int) (whichLabel * stepSize + val) % 12;
			
			tmpDate.setYear(tmpDate.getYear() + years);
			tmpDate.setMonth(months);
			
			return dateFormat.format(tmpDate);
		}
		
		/// <summary>
		/// Returns the label's epoch time. java.util.Date carries month values past 11 into later
		/// years, so no year split is needed here.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public virtual long getMonthPosition(int whichLabel)
		{
			tmpDate.setTime(com.ms.vjsharp.util.Utilities.doubleToLong(axisStart));
			tmpDate.setMonth(tmpDate.getMonth() + ((int) (whichLabel * stepSize)));
			return tmpDate.getTime();
		}
		
		/// <summary>
		/// Starts from a base of 1, 10 or 100 ms for magnitude -1, -2 or any other value, then
		/// compares the span with five base steps. The base is halved below half of that, doubled
		/// between one and nine times that, and otherwise kept. Example: 1500 ms at magnitude -3
		/// gives 3, so a 200 ms step; exactly 500 ms falls in no range and keeps 100.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public override long getMsIncrement(long diff, long magnitude)
		{  // returns milliseconds for anything greater than regular increment
			double temp;
			if (magnitude == - 1)
			{
				temp = 1;
			}
			else if (magnitude == - 2)
			{
				temp = 10;
			}
			else
			{
				temp = 100;
			}
			double diffDivInc = diff / (5 * temp);
			if (diffDivInc > 0 && diffDivInc < 0.5)
			{
				temp *= 0.5;
			}
			
			else if (diffDivInc > 0.5 && diffDivInc < 1)
			{
			}
			else if (diffDivInc > 1 && diffDivInc < 9)
			{
				temp *= 2D;
			}
			
			return com.ms.vjsharp.util.Utilities.doubleToLong(temp);
		}
		
		/// <summary>
		/// Uses the medium time style so that seconds show. With sub-second steps, a label whose
		/// time lies in second zero of a minute shows a date instead.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override System.String getSecondLabel(int whichLabel)
		{
			
			tmpDate.setTime(com.ms.vjsharp.util.Utilities.doubleToLong(axisStart) + whichLabel * stepSize);
			
			
			if (dateFormat == null)
			{
				try
				{
					dateFormat = java.text.DateFormat.getTimeInstance(java.text.DateFormat.MEDIUM, globals.locale);
				}
				catch (java.util.MissingResourceException)   // if user-specify locale is not available, use application locale
				{
					Console.Out.WriteLine("locale is not available, using default locale instead");
					dateFormat = java.text.DateFormat.getTimeInstance();
				}
				if (timeZone != null)
					dateFormat.setTimeZone(timeZone);
			}
			
			if (stepSize < 1000)
			{
				int seconds = tmpDate.getSeconds();
				if (seconds == 0)
				{
					if (secondaryUserDateFormat == null)
					{
						java.text.DateFormat dayFormat = null;
						try
						{
							dayFormat = java.text.DateFormat.getDateInstance(java.text.DateFormat.SHORT, globals.locale);
						}
						catch (java.util.MissingResourceException)   // if user-specify locale is not available, use application locale
						{
							Console.Out.WriteLine("locale is not available, using default locale instead");
							dayFormat = java.text.DateFormat.getDateInstance(java.text.DateFormat.SHORT);
						}
						if (timeZone != null)
							dayFormat.setTimeZone(timeZone);
						
						return dayFormat.format(tmpDate);
					}
					else
						return secondaryUserDateFormat.format(tmpDate);
				}
			}
			
			return dateFormat.format(tmpDate);
		}
		
		/// <summary>
		/// Returns milliseconds: 1000 for spans up to five seconds. Otherwise a quarter of the span
		/// is raised to a multiple of 2000 if it is at most 5000, or else to a multiple of 5000.
		/// Example: 12,000 gives 3000, raised to 4000.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public override long getSIncrement(long diff, long magnitude)
		{
			if (diff <= 5000)
				return 1000;
			else
			{
				long secondIncrement = diff / 4;
				
				if (secondIncrement <= 5000)
				{ for (; secondIncrement % (1000 * 2) > 0; secondIncrement++)
					{
					}
				}
				else
				{ for (; secondIncrement % (1000 * 5) > 0; secondIncrement++)
					{
					}
				}
				return secondIncrement;
			}
		}
		
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override System.String getWeekLabel(int whichLabel)
		{
			if (dateFormat == null)
			{
				try
				{
					dateFormat = java.text.DateFormat.getDateInstance(java.text.DateFormat.SHORT, globals.locale);
				}
				catch (java.util.MissingResourceException)   // if user-specify locale is not available, use application locale
				{
					Console.Out.WriteLine("locale is not available, using default locale instead");
					dateFormat = java.text.DateFormat.getDateInstance(java.text.DateFormat.SHORT);
				}
				if (timeZone != null)
					dateFormat.setTimeZone(timeZone);
			}
			tmpDate.setTime(com.ms.vjsharp.util.Utilities.doubleToLong(axisStart) + whichLabel * stepSize);
			return dateFormat.format(tmpDate);
		}
		
		/// <summary>
		/// Follows getDayIncrement's rule but returns milliseconds. Example: 70 days gives 14 days,
		/// which is 1,209,600,000 ms.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public override long getWIncrement(long diff)
		{    // returns milliseconds for anything greater than regular increment
			if (diff <= 604800000)
				return oneDay;
			else if (diff <= 1209600000)
				return oneDay * 2;
			else if (diff <= 2419200000L)
				return oneDay * 3;
			else
			{
				long weekIncrement = diff / 5;
				weekIncrement /= oneDay; weekIncrement *= oneDay;
				for (; weekIncrement % oneWeek > 0; weekIncrement += oneDay)
				{
				}
				return weekIncrement;
			}
		}
		
		/// <summary>
		/// Adds whichLabel times the year step to the start year. doYearScale left axisStart on the
		/// first day of a year.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override System.String getYearLabel(int whichLabel)
		{
			
			if (dateFormat == null)
			{
				try
				{
					dateFormat = java.text.DateFormat.getDateInstance(java.text.DateFormat.SHORT, globals.locale);
				}
				catch (java.util.MissingResourceException)   // if user-specify locale is not available, use application locale
				{
					Console.Out.WriteLine("locale is not available, using default locale instead");
					dateFormat = java.text.DateFormat.getDateInstance(java.text.DateFormat.SHORT);
				}
				if (timeZone != null)
					dateFormat.setTimeZone(timeZone);
			}
			
			tmpDate.setTime(com.ms.vjsharp.util.Utilities.doubleToLong(axisStart));
			
			
			tmpDate.setYear(tmpDate.getYear() + ((int) (whichLabel * stepSize)));
			
			return dateFormat.format(tmpDate);
		}
		
		/// <summary>
		/// Returns the calendar epoch time of a year step, so a leap year takes its real share of
		/// the axis.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(0)]
		public virtual long getYearPosition(int whichLabel)
		{
			tmpDate.setTime(com.ms.vjsharp.util.Utilities.doubleToLong(axisStart));
			tmpDate.setYear(tmpDate.getYear() + ((int) (whichLabel * stepSize)));
			return tmpDate.getTime();
		}
		
		/// <summary>
		/// Without autoscaling, stepSize is rebuilt from the end dates. Scaling type 6 uses the
		/// months between them, type 7 the years, and any other type the millisecond span. It is
		/// then divided by numLabels, numGrids, numMinTicks or numMajTicks when whichElement is 1,
		/// 2, 3 or 4, and kept at least 1.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(4)]
		public override int whereOnAxis(int whichStep, int whichElement)
		{
			
			if (!autoScale)
			{
				if (scalingType == 6)
				{
					stepSize = endDate.getYear() - startDate.getYear();
					stepSize = stepSize * 12 - startDate.getMonth() + endDate.getMonth();
				}
				else if (scalingType == 7)
				{
					stepSize = endDate.getYear() - startDate.getYear();
				}
				else
				{
					stepSize = com.ms.vjsharp.util.Utilities.doubleToLong(axisEnd - axisStart);
				}
				if (whichElement == 2)
				{
					stepSize /= numGrids;
				}
				if (whichElement == 1)
				{
					stepSize /= numLabels;
				}
				if (whichElement == 4)
				{
					stepSize /= numMajTicks;
				}
				if (whichElement == 3)
				{
					stepSize /= numMinTicks;
				}
				if (stepSize == 0)
					stepSize = 1;
			}
			// Types other than 6 and 7 place steps linearly through the increment field. Sides 0
			// and 2 run along x and the other sides along y.
			if (scalingType != 6 && scalingType != 7)
			{
				if (side == 0 || side == 2)
				{
					return startPoint.x + com.ms.vjsharp.util.Utilities.floatToInt(increment * whichStep);
				}
				else
				{
					return startPoint.y + com.ms.vjsharp.util.Utilities.floatToInt(increment * whichStep);
				}
			}
			else
			{
				// Month and year steps differ in length, so a step's calendar time is taken as a
				// fraction of the axis span. Example: a one-year axis from the first day of a
				// non-leap year with a six-month step places step 1 at 181/365 of the pixel
				// length.
				double miles;           
				if (scalingType == 6)
				{
					miles = getMonthPosition(whichStep) - axisStart;
				}
				else
				{
					miles = getYearPosition(whichStep) - axisStart;
				}
				double fraction = (double) (miles / (axisEnd - axisStart));
				if (side == 0 || side == 2)
				{
					return startPoint.x + com.ms.vjsharp.util.Utilities.doubleToInt(fraction * (endPoint.x - startPoint.x));
				}
				else
				{
					return startPoint.y + com.ms.vjsharp.util.Utilities.doubleToInt(fraction * (endPoint.y - startPoint.y));
				}
			}
		}
	}
}
