/*
 * Holds a date and time as one serial number: the whole part counts days from serial day 0, and
 * the fraction is the time of day, so x.5 is noon. Calendar dates reach that number through
 * SerialFromDate, which reserves serial 60 for a 29 February 1900. SplitDateTime splits out month,
 * day, year and time lazily on the first getter call, and they stay cached until setSerialNum. The
 * date conversions share one static GMT calendar and one static parser across all instances.
 */
namespace Spreadsheet.calc
{
	using System;
	
	public class EDate : java.io.Serializable
	{
		protected internal static int[] DaysInMonth;
		protected internal const int BaseYear = 1900;
		private const int SecondsPerMinute = 60;
		private const int SecondsPerHour = 3600;
		private const int SecondsPerDay = 86400;
		private const long MillisPerDay = 86400000;
		private const long SerialZeroMillis = - 2209075199760;
		private static java.util.Calendar calendar;
		protected internal const int FirstSerialDay = 1;
		protected internal const int LeapDaySerial = 60;
		private double serialNum;
		private int month;
		private int day;
		private int year;
		private int hour;
		private int minute;
		private double second;
		/// <summary>
		/// Set whenever serialNum changes; the getters call SplitDateTime only while it is true.
		/// </summary>
		private bool needsSplit;
		private static ExpressionParser dateParser;
		private static java.util.Calendar parseCalendar;
		/// <summary>
		/// The serial conversions run on a GMT calendar set at serial day 0, the instant that
		/// SplitDate also leaves it at; typed dates are read in the local time zone.
		/// </summary>
		static EDate()
		{
			EDate.DaysInMonth = new int[] { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };
			EDate.calendar = java.util.Calendar.getInstance(java.util.TimeZone.getTimeZone("GMT"));
			EDate.calendar.setTime(new java.util.Date(EDate.SerialZeroMillis));
			EDate.parseCalendar = new java.util.GregorianCalendar();
			EDate.dateParser = new ExpressionParser();
		}
		
		public EDate()
		{
			this.needsSplit = true;
			this.serialNum = this.SerialFromCalendar(new java.util.GregorianCalendar());
		}
		
		public EDate(double serialNum)
		{
			this.needsSplit = true;
			this.serialNum = serialNum;
		}
		
		public EDate(int yy, int mm, int dd)
		{
			this.needsSplit = true;
			this.serialNum = EDate.SerialFromDate(yy, mm, dd);
		}
		
		public EDate(int yy, int mm, int dd, int hh, int mi, double ss)
		{
			this.needsSplit = true;
			// Converts the time of day to seconds and then to a day fraction: 12:30:00 gives 45000
			// seconds, and 45000 / 86400 adds about 0.521.
			double frac = hh * EDate.SecondsPerHour + mi * 60 + ss;
			double days = EDate.SerialFromDate(yy, mm, dd);
			this.serialNum = days + frac / 86400;
		}
		
		public EDate(System.String str)
		{
			this.needsSplit = true;
			this.serialNum = this.SerialFromString(str);
		}
		
		/// <summary>
		/// Truncates the serial, takes it modulo 7 and maps a remainder of 0 to 7, so the result
		/// lies in 1 to 7: serial 14 gives 7 and serial 15 gives 1.
		/// </summary>
		public virtual int getDOW()
		{
			int dow = com.ms.vjsharp.util.Utilities.doubleToInt(this.serialNum) % 7;
			if (dow == 0)
			{
				dow = 7;
			}
			return dow;
		}
		
		public virtual int getDay()
		{
			if (this.needsSplit)
			{
				this.SplitDateTime();
			}
			return this.day;
		}
		
		public static int getDaysInMonth(int mm, int yy)
		{
			if (EDate.isLeapYear(yy) && mm == 2)
			{
				return 29;
			}
			return EDate.DaysInMonth[mm - 1];
		}
		
		public virtual int getHour()
		{
			if (this.needsSplit)
			{
				this.SplitDateTime();
			}
			int h = this.hour;
			int roundedSeconds = (int) java.lang.Math.round(this.second);
			// The time getters round seconds to whole numbers, so the hour rolls over only when
			// seconds round to 60 during minute 59; 10:59:59.6 returns 11 here, with minute 0 and
			// second 0 from the other getters.
			if (roundedSeconds >= 60 && this.minute == 59)
			{
				h++;
			}
			return h;
		}
		
		public virtual int getMinute()
		{
			if (this.needsSplit)
			{
				this.SplitDateTime();
			}
			int m = this.minute;
			int roundedSeconds = (int) java.lang.Math.round(this.second);
			if (roundedSeconds >= 60)
			{
				m = m + 1;
				if (m >= 60)
				{
					m = 0;
				}
			}
			return m;
		}
		
		public virtual int getMonth()
		{
			if (this.needsSplit)
			{
				this.SplitDateTime();
			}
			return this.month;
		}
		
		public virtual int getSecond()
		{
			if (this.needsSplit)
			{
				this.SplitDateTime();
			}
			int sec = (int) java.lang.Math.round(this.second);
			if (sec >= 60)
			{
				sec = 0;
			}
			return sec;
		}
		
		public virtual double getSerialNum()
		{
			return this.serialNum;
		}
		
		/// <summary>
		/// Converts a calendar date to a whole day serial by counting days from the serial-zero
		/// instant on the shared GMT calendar. A year of 1 is taken as day 0 of January 1900 and a
		/// year of 60 as 29 February 1900, whatever month and day are passed.
		/// </summary>
		private static int SerialFromDate(int yy, int mm, int dd)
		{
			int serialNum = 0;
			if (yy == 1)
			{
				mm = 1;
				dd = 0;
				yy = EDate.BaseYear;
			}
			else if (yy == 60)
			{
				mm = 2;
				dd = 29;
				yy = EDate.BaseYear;
			}
			// Only the date fields change, and the time fields keep the serial-zero time the
			// calendar was left at, so the difference below is whole days.
			EDate.calendar.set(yy, mm - 1, dd);
			if (yy == EDate.BaseYear && mm == 2 && dd == 29)
			{
				serialNum = 60;
			}
			else if (yy == EDate.BaseYear && mm <= 2)
			{
				serialNum = (int) ((EDate.calendar.getTime().getTime() - EDate.SerialZeroMillis) / EDate.MillisPerDay);
			}
			else
			{
				// From March 1900 on, the count gains one so that serial 60 stays free; SplitDate
				// removes that one again for serials above 60.
				serialNum = (int) ((EDate.calendar.getTime().getTime() - EDate.SerialZeroMillis) / EDate.MillisPerDay) + 1;
			}
			return serialNum;
		}
		
		protected internal virtual double SerialFromCalendar(java.util.Calendar cal)
		{
			double frac = cal.get(java.util.Calendar.HOUR_OF_DAY) * EDate.SecondsPerHour + cal.get(java.util.Calendar.MINUTE) * 60 + cal.get(java.util.Calendar.SECOND) + cal.get(java.util.Calendar.MILLISECOND) / 1000d;
			double days = EDate.SerialFromDate(cal.get(java.util.Calendar.YEAR), cal.get(java.util.Calendar.MONTH) + 1, cal.get(java.util.Calendar.DAY_OF_MONTH));
			return days + frac / 86400;
		}
		
		protected internal virtual double SerialFromString(System.String str)
		{
			EDate.parseCalendar.setTime(EDate.dateParser.Parse(str));
			return this.SerialFromCalendar(EDate.parseCalendar);
		}
		
		public virtual int getYear()
		{
			if (this.needsSplit)
			{
				this.SplitDateTime();
			}
			return this.year;
		}
		
		/// <summary>
		/// Gregorian rules, except that the base year 1900 counts as leap: 2000 is leap, 2100 is
		/// not, and 1900 is.
		/// </summary>
		public static bool isLeapYear(int year)
		{
			if (year % 400 == 0)
			{
				return true;
			}
			if (year % 4 == 0)
			{
				if (year % 100 == 0 && year != EDate.BaseYear)
				{
					return false;
				}
				return true;
			}
			return false;
		}
		
		public virtual void setSerialNum(double serialNum)
		{
			this.serialNum = serialNum;
			this.needsSplit = true;
		}
		
		/// <summary>
		/// Formats as month/day/year hour:minute:second, padding minute and second to two digits
		/// and rounding seconds; the hour is not padded, for example 3/5/2001 7:04:09.
		/// </summary>
		public override System.String ToString()
		{
			if (this.needsSplit)
			{
				this.SplitDateTime();
			}
			System.Text.StringBuilder buf = new System.Text.StringBuilder();
			buf.Append(this.month);
			buf.Append('/');
			buf.Append(this.day);
			buf.Append("/");
			buf.Append(this.year);
			buf.Append(" ");
			buf.Append(this.hour);
			buf.Append(":");
			if (this.minute < 10)
			{
				buf.Append("0").Append(this.minute);
			}
			else
			{
				buf.Append(this.minute);
			}
			buf.Append(":");
			if (this.second < 10)
			{
				buf.Append("0").Append(java.lang.Math.round(this.second));
			}
			else
			{
				buf.Append(java.lang.Math.round(this.second));
			}
			return buf.ToString();
		}
		
		private void SplitDate()
		{
			int dte = com.ms.vjsharp.util.Utilities.doubleToInt(Math.Floor(this.serialNum));
			// Serials 0 and 60 are set directly as 0 January and 29 February 1900, dates the
			// calendar cannot produce.
			if (dte == 0)
			{
				this.month = 1;
				this.day = 0;
				this.year = EDate.BaseYear;
			}
			else if (dte == 60)
			{
				this.month = 2;
				this.day = 29;
				this.year = EDate.BaseYear;
			}
			else
			{
				long l;
				if (dte < 60)
				{
					l = dte * EDate.MillisPerDay + EDate.SerialZeroMillis;
					EDate.calendar.setTime(new java.util.Date(l));
					this.month = EDate.calendar.get(java.util.Calendar.MONTH) + 1;
					this.day = EDate.calendar.get(java.util.Calendar.DAY_OF_MONTH);
					this.year = EDate.calendar.get(java.util.Calendar.YEAR);
				}
				else if (dte > 60)
				{
					// Above 60, one day is removed to undo the extra day SerialFromDate added, so
					// serial 61 reads as the day after serial 59.
					dte = dte - 1;
					l = dte * EDate.MillisPerDay + EDate.SerialZeroMillis;
					EDate.calendar.setTime(new java.util.Date(l));
					this.month = EDate.calendar.get(java.util.Calendar.MONTH) + 1;
					this.day = EDate.calendar.get(java.util.Calendar.DAY_OF_MONTH);
					this.year = EDate.calendar.get(java.util.Calendar.YEAR);
				}
			}
		}
		
		/// <summary>
		/// Splits the date, then takes hours, minutes and seconds off the day fraction: for serial
		/// 2.75, the fraction 0.75 gives hour 18 and leaves 0 for minutes and seconds.
		/// </summary>
		private void SplitDateTime()
		{
			this.SplitDate();
			double x = this.serialNum - System.Math.Floor(this.serialNum);
			this.hour = com.ms.vjsharp.util.Utilities.doubleToInt(System.Math.Floor(x * 24));
			x -= this.hour / 24d;
			this.minute = com.ms.vjsharp.util.Utilities.doubleToInt(System.Math.Floor(x * 60 * 24));
			x -= this.minute / 1440d;
			this.second = MoreMath.round(x * 60 * 60 * 24, 3);
			// Rounding can push seconds to 60, so the excess carries into the minute and from
			// there into the hour.
			if (this.second >= 60)
			{
				this.second -= 60;
				this.minute++;
				if (this.minute >= 60)
				{
					this.minute -= 60;
					this.hour++;
				}
			}
			this.needsSplit = false;
		}
	}
}
