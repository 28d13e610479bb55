namespace Spreadsheet.calc
{
	using System;
	public sealed partial class CalcValue
	{
		/// <summary>
		/// Reads the value as a number: empty is 0, a boolean is 1 or 0, text that reads as a
		/// number is that number and any other text is NaN; an error value throws its error.
		/// Strict and lenient reads convert alike; RequireNumber (strict) then turns NaN into
		/// ValueError, where AsNumber hands NaN back.
		/// </summary>
		private double ToDouble(bool strict)
		{
			switch (this.valueType)
			{
				case 1:
					return 0;
				case 2:
					return number;
				case 8:
					return boolValue ? 1 : 0;
				case 16:
					throw FormulaError.FromCode(this.errorCode);
				default:
					double result;
					if (text != null && double.TryParse(text.Trim(), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out result))
					{
						return result;
					}
					return System.Double.NaN;
			}
		}
	}
}
