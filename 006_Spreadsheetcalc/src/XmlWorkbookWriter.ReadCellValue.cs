namespace Spreadsheet.calc
{
	internal partial class XmlWorkbookWriter
	{
		/// <summary>
		/// Loading a saved state: stores the text read for a cell as a value of the given type into
		/// the cell, and returns the type used. The types are those the state is written with: 0
		/// empty, 1 number, 2 text, 3 boolean, 4 error, 5 date text; with no type given the text is
		/// read as setValue reads it. The cell is set through its sheet, so it counts as changed.
		/// </summary>
		private int ReadCellValue(Cell cell, string value, int type)
		{
			Worksheet sheet = cell.GetSheet();
			int row = cell.GetRowIndex();
			int col = cell.GetColumnIndex();
			switch (type)
			{
				case 0:
					sheet.SetCell(row, col, new CalcValue());
					break;
				case 1:
					sheet.SetNumber(row, col, java.lang.Double.parseDouble(value));
					break;
				case 2:
					sheet.SetText(row, col, value);
					break;
				case 3:
					sheet.SetBoolean(row, col, com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(value, "true"));
					break;
				case 4:
					sheet.SetCell(row, col, new CalcValue(FormulaError.FromText(value)));
					break;
				case 5:
					sheet.SetNumber(row, col, new EDate(value).getSerialNum());
					break;
				default:
					sheet.SetValue(row, col, value);
					break;
			}
			return type;
		}
	}
}
