namespace Spreadsheet.calc
{
	using System;
	public partial class Cell
	{
		/// <summary>
		/// Evaluates the cell's formula, if any, and returns the cell's value.
		/// </summary>
		public Reference evaluate(CalcValue target)
		{
			throw new NotImplementedException();
		}
	}
}
