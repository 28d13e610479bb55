namespace Spreadsheet.calc
{
	internal partial class XmlWorkbookWriter
	{
		/// <summary>
		/// Loading a saved state: stores the text read for a cell as a value of the given type into
		/// the cell, and returns the type used.
		/// </summary>
		private int ReadCellValue(Cell cell, string value, int type)
		{
			throw new System.NotImplementedException();
		}
	}
}
