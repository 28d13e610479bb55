/*
 * Holds a date and time as a spreadsheet-style serial number. The integer part counts days from a
 * 1900 base, and serial 60 is kept for a February 29 1900 that the real calendar lacks; the
 * fraction is the elapsed part of the day. Constructors and setSerialNum store only serialNum and
 * mark the broken-out fields stale. The getters call update_fields on first use, which rebuilds
 * month, day and year through create_fields and splits the fraction into hour, minute and second.
 * Conversions in both directions go through shared static java.util.Calendar instances and the
 * millisecond offset EpochOffset.
 */
using System;
namespace Spreadsheet.calc
{
	
	[Serializable]
	public class EDate : java.io.Serializable
	{
		/// <summary>
		/// Indexed by month minus one; getDaysInMonth returns 29 instead of this table's entry for
		/// February in leap years.
		/// </summary>
		protected internal static int[] MonthLengths;
		protected internal const int BaseYear = 1900;
		private const int FakeLeapDay = 60;
		private const int SecondsPerHour = 3600;
		private const int SecondsPerDay = 86400;
		private const long MillisPerDay = 86400000L;
		private const long EpochOffset = -2209075199760L;
		private static java.util.Calendar calendar;
		protected internal const int FirstDay = 1;
		protected internal const int Feb29Serial = 60;
		private double serialNum;
		private int month;
		private int day;
		private int year;
		private int hour;
		private int minute;
		private double second;
		/// <summary>
		/// True whenever serialNum has changed since the calendar fields were last computed; every
		/// field getter checks it before reading them.
		/// </summary>
		private bool fields_out_of_date;
		private static ExpressionParser dateParser;
		private static java.util.Calendar parseCalendar;
		
		
		public EDate()
		{
			fields_out_of_date = true;
			// A fresh GregorianCalendar holds the current date and time, so the default instance
			// is "now" including its time fraction.
			java.util.GregorianCalendar tmpCal = new java.util.GregorianCalendar();
			serialNum = EDate.SerialFromCalendar(tmpCal);
		}
		
		public EDate(double num)
		{
			fields_out_of_date = true;
			serialNum = num;
		}
		
		public EDate(int year, int month, int day)
		{
			fields_out_of_date = true;
			serialNum = EDate.c_date_to_num(year, month, day);
		}
		
		public EDate(int year, int month, int day, int hour, int minute, double second)
		{
			fields_out_of_date = true;
			double date_part = EDate.c_date_to_num(year, month, day);
			// Seconds since midnight, divided by 86400 below to give the day fraction; for example
			// 6:30:00 gives 23400 / 86400 = 0.2708.
			double time_part = hour * SecondsPerHour + minute * 60 + second;
			serialNum = date_part + time_part / (24 * 60 * 60);
		}
		
		public EDate(System.String dateStr)
		{
			fields_out_of_date = true;
			serialNum = EDate.SerialFromString(dateStr);
		}
		
		
		public virtual int getDOW()
		{
			// Uses only the integer part and maps a remainder of 0 to 7, so results run 1 to 7:
			// serial 7 gives 7, serial 8 gives 1.
			int dow = ((int) serialNum) % 7;
			if (dow == 0)
				dow = 7;
			return dow;
		}
		
		
		public virtual int getDay()
		{
			EDate edate = this;
			if (fields_out_of_date)
				edate.update_fields();
			return day;
		}
		
		
		public static int getDaysInMonth(int mth, int yr)
		{
			// Month 0 yields -1; otherwise mth is 1-based, and because isLeapYear(1900) is true,
			// February 1900 reports 29 days.
			if (mth == 0)
				return - 1;
			else if (isLeapYear(yr) && mth == 2)
				return 29;
			else
				return MonthLengths[mth - 1];
		}
		
		
		public virtual int getHour()
		{
			EDate edate = this;
			if (fields_out_of_date)
				edate.update_fields();
			int h = hour;
			// The stored second can round up to 60 (59.6 becomes 60); with minute 59 the hour is
			// carried so that it agrees with getMinute and getSecond, which both wrap to 0 in that
			// case.
			int tmp = System.Convert.ToInt32(Math.Round(second, MidpointRounding.AwayFromZero));
			if (tmp >= 60 && minute == 59)
			{
				h++;
			}
			return h;
		}
		
		
		public virtual int getMinute()
		{
			EDate edate = this;
			if (fields_out_of_date)
				edate.update_fields();
			int m = minute;
			int tmp = System.Convert.ToInt32(Math.Round(second, MidpointRounding.AwayFromZero));
			// A second that rounds to 60 moves the minute up by one, wrapping 59 to 0.
			if (tmp >= 60)
			{
				m++;
				if (m >= 60)
					m = 0;
			}
			return m;
		}
		
		
		public virtual int getMonth()
		{
			EDate edate = this;
			if (fields_out_of_date)
				edate.update_fields();
			return month;
		}
		
		
		public virtual int getSecond()
		{
			EDate edate = this;
			if (fields_out_of_date)
				edate.update_fields();
			int tmp = System.Convert.ToInt32(Math.Round(second, MidpointRounding.AwayFromZero));
			// Shown as 0 because getMinute and getHour report the carry.
			if (tmp >= 60)
				tmp = 0;
			return tmp;
		}
		
		
		public virtual double getSerialNum()
		{
			return serialNum;
		}
		
		/// <summary>
		/// Java Calendar months are zero-based, hence month - 1 below. Years 1 and 60 are rewritten
		/// as special 1900 dates before conversion. The integer division by MillisPerDay drops any
		/// fraction of a day left in the calendar.
		/// </summary>
		private static int c_date_to_num(int year, int month, int day)
		{
			int result = 0;
			if (year == 1)
			{
				month = 1;
				day = 0;
				year = BaseYear;
			}
			else if (year == 60)
			{
				month = 2;
				day = 29;
				year = BaseYear;
			}
			calendar.set(year, month - 1, day);
			// February 29 1900 does not exist in the calendar, so it returns 60 directly. Days
			// before March 1900 use the plain day count, and later days add 1 to leave room for
			// that extra day.
			if (year == BaseYear && month == 2 && day == 29)
			{
				result = 60;
			}
			else if (year == BaseYear && month <= 2)
			{
				result = (int) ((calendar.getTime().getTime() - EpochOffset) / MillisPerDay);
			}
			else
			{
				result = (int) ((calendar.getTime().getTime() - EpochOffset) / MillisPerDay) + 1;
			}
			return result;
		}
		
		protected internal static double SerialFromCalendar(java.util.Calendar dt)
		{
			// Time of day in seconds, with milliseconds as a fraction; 18:00:00.000 gives 64800,
			// which becomes 0.75 of a day.
			double time_part = dt.get(java.util.Calendar.HOUR_OF_DAY) * SecondsPerHour + dt.get(java.util.Calendar.MINUTE) * 60 + dt.get(java.util.Calendar.SECOND) + dt.get(java.util.Calendar.MILLISECOND) / 1000d;
			double date_part = c_date_to_num(dt.get(java.util.Calendar.YEAR), dt.get(java.util.Calendar.MONTH) + 1, dt.get(java.util.Calendar.DAY_OF_MONTH));
			return date_part + time_part / (24 * 60 * 60);
		}
		
		protected internal static double SerialFromString(System.String dateStr)
		{
			// Reuses the static parseCalendar; the value from dateParser.Parse is handed to
			// setTime and then read back field by field.
			parseCalendar.setTime(dateParser.Parse(dateStr));
			return SerialFromCalendar(parseCalendar);
		}
		
		
		public virtual int getYear()
		{
			EDate edate = this;
			if (fields_out_of_date)
				edate.update_fields();
			return year;
		}
		
		public static bool isLeapYear(int year)
		{
			// 1900 counts as a leap year so that serial 60 has a date: 2000 gives true, 2100
			// false, 1900 true.
			if ((year % 400) == 0)
				return true;
			else if ((year % 4) == 0)
			{
				if ((year % 100) == 0 && year != BaseYear)
					return false;
				return true;
			}
			return false;
		}
		
		
		public virtual void  setSerialNum(double num)
		{
			serialNum = num;
			fields_out_of_date = true;
		}
		
		
		public override System.String ToString()
		{
			EDate edate = this;
			// Serials outside 0 to 2958465 print the NotAvailable text. Otherwise the format is
			// M/D/YYYY H:MM:SS, and month, day and hour are not zero-padded.
			if ((this.serialNum > 2958465) || this.serialNum < 0)
				return EvalException.NotAvailable.ToString();
			if (fields_out_of_date)
				edate.update_fields();
			System.Text.StringBuilder temp_buf = new System.Text.StringBuilder();
            temp_buf.Append(month);
            temp_buf.Append('/');
            temp_buf.Append(day);
            temp_buf.Append("/");
            temp_buf.Append(year);
            temp_buf.Append(" ");
            temp_buf.Append(hour);
            temp_buf.Append(":");
            if (minute < 10)
                temp_buf.Append("0").Append(minute);
            else
                temp_buf.Append(minute);
            temp_buf.Append(":");
            if (second < 10)
                temp_buf.Append("0").Append(System.Convert.ToInt32(Math.Round(second, MidpointRounding.AwayFromZero)));
            else
                temp_buf.Append(System.Convert.ToInt32(Math.Round(second, MidpointRounding.AwayFromZero)));
            return temp_buf.ToString();
        }

        private void create_fields()
        {
			// Floor, so a fractional serial maps to the day it falls in.
			int temp_ = (int) System.Math.Floor(serialNum);
			// Serial 0 is reported as day 0 of January 1900.
			if (temp_ == 0)
			{
				month = 1;
				day = 0;
				year = BaseYear;
			}
			else if (temp_ == 60)
			{
				month = 2;
				day = 29;
				year = BaseYear;
			}
			else if (temp_ < 60)
			{
				// convert from serial number to Gregorian date
				long itime = ((long)temp_ * 86400000 - 2209075199760L);
				java.util.Date date = new java.util.Date(itime);
				calendar.setTime(date);
				month = (calendar.get(java.util.Calendar.MONTH) + 1);
				day = calendar.get(java.util.Calendar.DAY_OF_MONTH);
				year = calendar.get(java.util.Calendar.YEAR);
			}
			else if (temp_ > 60)
			{
				// Drops the fake leap day, so serial 61 converts as 60 days and lands on the real
				// day after the one serial 59 gives.
				temp_ = (int) (temp_ - 1);
				long itime = ((long)temp_ * 86400000 - 2209075199760L);
				java.util.Date date = new java.util.Date(itime);
				calendar.setTime(date);
				month = (calendar.get(java.util.Calendar.MONTH) + 1);
				day = calendar.get(java.util.Calendar.DAY_OF_MONTH);
				year = calendar.get(java.util.Calendar.YEAR);
			}
		}

		private void update_fields()
		{
			EDate edate = this;
			edate.create_fields();
			
			// The fraction is peeled into hours, then minutes, then seconds; 0.75 gives hour 18,
			// minute 0, second 0.
			double temp = serialNum - System.Math.Floor(serialNum);
			hour = (int) System.Math.Floor((temp * 24));
			temp -= (hour / 24.0);
			minute = (int) System.Math.Floor((temp * 60 * 24));
			temp -= (minute / 1440.0);
			second = MoreMath.round(temp * 60 * 60 * 24, 3);
			
			// Rounding the seconds can give 60; this carries into the minute and then the hour.
			if (second >= 60)
			{
				second -= 60;
				minute++;
				if (minute >= 60)
				{
					minute -= 60;
					hour++;
				}
			}
			// Cleared only after every field has been set.
			fields_out_of_date = false;
		}
	}
}
