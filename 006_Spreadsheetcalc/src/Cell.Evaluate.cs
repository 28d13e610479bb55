namespace Spreadsheet.calc
{
	using System;
	public partial class Cell
	{
		/// <summary>
		/// A cell read from a workbook: the text is stored as a value of the given type.
		/// </summary>
		protected internal Cell(Worksheet owner, int rowIndex, int columnIndex, int type, string text) : this(owner, rowIndex, columnIndex)
		{
			throw new NotImplementedException();
		}
		
		/// <summary>
		/// Evaluates the cell's formula, if any, and returns the cell's value.
		/// </summary>
		public Reference evaluate(CalcValue target)
		{
			throw new NotImplementedException();
		}
		
		/// <summary>
		/// Stores typed text: a number, a boolean, a date or plain text.
		/// </summary>
		protected internal void SetValue(string text)
		{
			throw new NotImplementedException();
		}
	}
}
