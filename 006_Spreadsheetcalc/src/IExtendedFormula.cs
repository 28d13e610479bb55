namespace Spreadsheet.calc
{
	/// <summary>
	/// <p>This interface allows user supplied code to supply dynamic results
	/// for special functions in a formula.</p>
	/// </summary>
	[com.ms.vjsharp.cor.JavaInterface]
	public interface IExtendedFormula
	{
		/// <summary>
		/// This evaluates the user supplied function and returns a value as the result.
		/// 
		/// @param row  the row number of the cell being evaluated
		/// 
		/// @param col  the col number of the cell being evaluated
		/// 
		/// @param sheetId  the sheet the expression is being evaluated on</summary>
		Reference evaluate (int row, int col, IEvaluator[] ranges, CellPool pool, int sheetId, CalcValue value);
	}
}
