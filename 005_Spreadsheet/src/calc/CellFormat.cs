using System;
using com.ms.vjsharp.lang;
using com.ms.vjsharp.util;
using com.ms.vjsharp.cor;
using com.ms.vjsharp;
namespace Spreadsheet.calc
{
	
	/// <summary>
	/// This provides much of the setup for cell formatting.
	/// It is just intended to convert
	/// cell input to the required numeric format, insofar as possible.
	/// </summary>
	public partial class CellFormat {
		virtual public string getFormat()
		{
			
			return  formatName;
		}
		private string formatName;
		
		/// <summary>
		/// formatting choice for text.
		/// </summary>
		internal protected const int Text = 1;
		
		/// <summary>
		/// formatting choice for numbers with grouping separators.
		/// </summary>
		internal protected const int Grouped = 2;
		
		/// <summary>
		/// formatting choice for decimal numbers.
		/// </summary>
		internal protected const int Decimal = 4;
		
		/// <summary>
		/// formatting choice for percentages.
		/// </summary>
		internal protected const int Percent = 8;
		
		/// <summary>
		/// formatting choice for dates.
		/// </summary>
		internal protected const int DateOnly = 16;
		
		/// <summary>
		/// formatting choice for times.
		/// </summary>
		internal protected const int TimeOnly = 32;
		
		/// <summary>
		/// formatting choice for scientific notation.
		/// </summary>
		internal protected const int Scientific = 64;
		
		internal protected const int Integer = 128;
		
		internal protected const int Long = 256;
		
		/// <summary>
		/// formatting flags
		/// </summary>
		private int flags;
		
		/// <summary>
		/// formatting subchoice
		/// </summary>
		private int subChoice;
		
		/// <summary>
		/// formatter for dates
		/// </summary>
		private java.text.DateFormat dateFormat;
		
		/// <summary>
		/// formatter for numbers
		/// </summary>
		private java.text.NumberFormat numberFormat;

		/// <summary>
		/// shared formatter for dates
		/// </summary>
		private static readonly java.text.DateFormat sharedDateFormat;
		
		
		/// <summary>
		/// suffix and prefix.
		/// </summary>
		private CellFormat.FormatPart affix;
		
		/// <summary>
		/// formatter for the mantissa in scientific notation
		/// </summary>
		private static java.text.NumberFormat scientificFormat;
		/// <summary>
		/// Set up the number formatting.
		/// </summary>
		/// <param name="format">the kind of formatting to do.
		/// </param>
		internal protected CellFormat(string format) 
		{
			// subChoice is cleared before SetFormat runs, so any value SetFormat assigns is kept.
			this.subChoice = 0;
			SetFormat(format);
		}
		
		/// <summary>
		/// apply the format.
		/// </summary>
		/// <param name="value">the value to be formatted.
		/// </param>
		internal protected string ApplyAffix(FormulaValue value) 
		{
			string result = FormatValue(value);
			if (affix != null)
			{
				if (affix.Position == FormatPart.Prefix)
				{
					   result = (new java.lang.StringBuffer(StringImpl.valueOf(affix.Text))).append(result).ToString();
				}
				else if (affix.Position == -1)
				{
					   result = (new java.lang.StringBuffer(StringImpl.valueOf(result))).append(affix.Text).ToString();
				}
			}
			return result;
		}
		
		/// <summary>
		/// take a value and format it into the target.
		/// </summary>
		/// <param name="target">a value for return.
		/// </param>
		/// <param name="value">what to format. 
		/// </param>
		/// <returns>its formatted version, as a value.
		/// </returns>
		internal protected FormulaValue AppendValue(FormulaValue target, FormulaValue value) 
		{
			target.SetText(ApplyAffix(value));
			return target;
		}
		
		/// <summary>
		/// a named return of the category of formatting.
		/// </summary>
		/// <returns>
		/// the kind of formatting in use.
		/// </returns>
		internal protected virtual int GetFlags() 
		{
			return flags;
		}
		
		/// <summary>
		/// a replacement of NumberFormat.parse, which, because of
		/// some quirk, doesn't accept '$,000.000'.
		/// </summary>
		/// <param name="input">what to parse.
		/// </param>
		/// <returns>the parsed string.
		/// </returns>
		public virtual string parse(string input) 
		{
			string result = "";
			int index;
			if (affix != null) {
				if (affix.Position == FormatPart.Prefix) {
					// The prefix is cut only when it sits at the very start; the same text found
					// later in the input is kept.
					index = StringImpl.indexOf (input, affix.Text);
					if (index == 0)
						input = StringImpl.substring (input, index + StringImpl.length (affix.Text));
				} else if (affix.Position == -1) {
					// The search starts at index 1, so an input that is nothing but the suffix
					// text is left whole. The suffix is cut only when its match is the one ending
					// exactly at the end of the input.
					index = StringImpl.indexOf (input, affix.Text, 1);
					if (index == 
					    StringImpl.length (input) - StringImpl.length (affix.Text)
					    )
						input = StringImpl.substring (input, 0, index);
				}
			}
			try {
				if ((flags & Percent) == Percent) {
					// Without a percent sign, the input is parsed as a plain number, so "50" stays
					// 50. With the sign, the percent formatter handles any scaling of the value.
					if (StringImpl.indexOf (input, "%") == -1) {
						java.text.NumberFormat plainFormat = java.text.NumberFormat.getInstance ();
						java.lang.Number plainNumber = plainFormat.parse (input);
						result = ObjectImpl.toString (plainNumber);
					} else {
						java.lang.Number number = numberFormat.parse (input);
						result = StringImpl.valueOf (number.doubleValue ());
					}
				} else if ((flags & Decimal) == Decimal) {
					try {
						java.lang.Number number = numberFormat.parse (input);
						result = StringImpl.valueOf (number.doubleValue ());
					} catch (java.text.ParseException) {
						java.text.NumberFormat plainFormat = java.text.NumberFormat.getInstance ();
						java.lang.Number plainNumber = plainFormat.parse (input);
						result = ObjectImpl.toString (plainNumber);
					}
				} else if ((flags & Grouped) == Grouped) {
					java.lang.Number number;
					try {
						// Grouping is turned on for this parse alone, so grouped input like
						// "1,000" is read whole. It is set back afterwards so that formatting
						// output keeps its original setting.
						int grouping = numberFormat.isGroupingUsed () ? 1 : 0;
						if (grouping == 0)
							numberFormat.setGroupingUsed (true);
						number = numberFormat.parse (input);
						// If parse throws, this restore is skipped and grouping stays on for the
						// shared numberFormat.
						if (grouping == 0)
							numberFormat.setGroupingUsed (grouping != 0);
						result = StringImpl.valueOf (number.doubleValue ());
					} catch (java.text.ParseException) {
						java.text.NumberFormat plainFormat = java.text.NumberFormat.getInstance ();
						java.lang.Number plainNumber = plainFormat.parse (input);
						result = ObjectImpl.toString (plainNumber);
					}
				} else if ((flags & DateOnly) == DateOnly || (flags & TimeOnly) == TimeOnly) {
					result = StringImpl.valueOf (EDate.a (input));
				} else {
					result = input;
				}
			} catch (java.text.ParseException) {
				result = input;
			}
			return result;
		
		}
		
		/// <summary>
		/// a numeric formatter because the major one can't handle
		/// E notation very well.  Depends on MoreMath.
		/// </summary>
		/// <param name="number">the number to format.
		/// </param>
		/// <param name="digits">the number of digits to show.
		/// </param> 
		/// <returns>the number, formatted as required.
		/// </returns>
		internal protected static string FormatScientific(double number, int digits) 
		{
			string sign = "";
			if (number < 0) 
			{
				sign = "-";
				number = java.lang.Math.abs(number);
			}
			int exponent;
			double logValue = 0;
			if (number == 0) 
			{
				exponent = 0;
			}
			else 
			{
				logValue = MoreMath.log10(number);
				exponent = Utilities.doubleToInt(logValue);
			}
			// Converting to an int can round a negative logarithm toward zero, so a number below
			// one would get an exponent one too high. For 0.05 the log is about -1.3 and converts
			// to -1; this step lowers it to -2, making the mantissa 5.
			if (logValue < exponent) 
			{
				exponent = -1 + exponent;
			}
			// The mantissa is the magnitude scaled to the range 1 to 10, for example 12345 with
			// exponent 4 gives 1.2345.
			double mantissa = number / System.Math.Pow(10, (double) exponent);

			  // scientificFormat is static, so this setting is shared by every caller and stays in
			  // effect until the next call.
			  CellFormat.scientificFormat.setMinimumFractionDigits(digits);
			string plus = "";
			  // Rounding can push a mantissa such as 9.996 up to 10.00, and the exponent is not
			  // adjusted afterwards.
			  mantissa = MoreMath.round(mantissa, digits);
			// A plus sign is written only for positive exponents; a zero exponent prints as "E0"
			// and negative ones carry their own minus sign.
			if (exponent > 0) 
			{
				   plus = "+";
			}
			string result;
			result = new java.lang.StringBuffer(StringImpl.valueOf(sign)).append(CellFormat.scientificFormat.format(mantissa)).append("E").append(plus).append(exponent).ToString();

			return result;
		}



		/// <summary>
		/// keeps track of any preceding or succeeding mark in the cell(like $).
		/// </summary>
		internal class FormatPart {
			internal FormatPart(CellFormat owner, string text, int position) {
				this.owner = owner;
				Text = text;
				this.Position = position;
			}
			private readonly CellFormat owner;
			internal const int Prefix = 0;
			internal const int Suffix = -1;
			internal int Position;

			internal string Text;

			#region Java method ToString
		public override string ToString() 
		{return Text;
		}

		#endregion

		}
	}
}
