using System;

namespace PelnoTro.PrilaTro
{
	/// <summary>
	/// This class contains methods for manipulating PrilaTro dates, which is a lot like Excel date serial numbers,
	/// but has a few other conveniences 
	/// </summary>
	public class EDate
	{
		#region Fields
		private Spreadsheet.calc.EDate myEDate;
		#endregion

		#region Properties

		// Used to access the raw prilatro dates easily from internal methods
		internal Spreadsheet.calc.EDate RawEDate
		{	get { return myEDate; }	}

		/// <summary>
		/// Setting this replaces the wrapped date, and Year, Day, Hour and the other getters follow
		/// it.
		/// </summary>
		public virtual double SerialNum
		{
			get { return myEDate.getSerialNum(); }
			set { myEDate.setSerialNum(value); }
		}

		public virtual int Year
		{
			get	{ return myEDate.getYear();	}
		}

		public virtual int Month
		{
			get { return myEDate.getMonth(); }
		}

		public virtual int Day
		{
			get	{ return myEDate.getDay(); }
		}

		public virtual int DOW
		{
			get	{	return myEDate.getDOW(); }
		}

		public virtual int Hour
		{
			get	{ return myEDate.getHour(); }
		}

		public virtual int Minute
		{
			get	{ return myEDate.getMinute(); }
		}

		public virtual int Second
		{
			get	{ return myEDate.getSecond(); }
		}
		#endregion

		#region Constructors
		/// <summary>
		/// For internal use only
		/// </summary>
		internal EDate(Spreadsheet.calc.EDate date)
		{
			myEDate = date;
		}

		public EDate()
		{
			myEDate = new Spreadsheet.calc.EDate();
		}

		public EDate(double serialNum)
		{
			myEDate = new Spreadsheet.calc.EDate(serialNum);
		}

		public EDate(int year, int month, int day, int hours, int minutes, double seconds)
		{
			myEDate = new Spreadsheet.calc.EDate(year, month, day, hours, minutes, seconds);
		}

		public EDate(int year, int month, int day)
		{
			myEDate = new Spreadsheet.calc.EDate(year, month, day);
		}

		public EDate(string date)
		{
			myEDate = new Spreadsheet.calc.EDate(date);
		}
		#endregion

		#region Methods
		public static bool IsLeapYear(int year)
		{
			return Spreadsheet.calc.EDate.isLeapYear(year);
		}

		/// <summary>
		/// Month comes before year here.
		/// </summary>
		public static int GetDaysInMonth(int month, int year)
		{
			return Spreadsheet.calc.EDate.getDaysInMonth(month,year);
		}

		public override String ToString()
		{
			// Concatenating with an empty string yields an empty string when the wrapped date is
			// null, rather than throwing.
			return "" + myEDate;
		}
		#endregion
	}
}
