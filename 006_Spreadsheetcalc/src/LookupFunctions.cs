namespace Spreadsheet.calc
{
	/// <summary>
	/// VLOOKUP, HLOOKUP and MATCH over a range of cells, comparing with CalcValue's strict
	/// lookup order (CompareTo with the approximate flag). An exact search takes the first equal
	/// item; an ascending search (the default) takes the last item not above the key in a sorted
	/// line, a descending one (MATCH type -1) the last item not below it. Items that cannot be
	/// ordered against the key, such as empty cells, are passed over; no match gives #N/A.
	/// </summary>
	internal sealed class LookupFunctions
	{
		private LookupFunctions()
		{
		}

		/// <summary>
		/// A single cell is taken as a one-cell range; a value is no table.
		/// </summary>
		private static Range AsRange(Reference reference)
		{
			if (reference is Range)
			{
				return (Range) reference;
			}
			if (reference is Cell)
			{
				return new Range((Cell) reference, (Cell) reference);
			}
			throw FormulaError.ValueError;
		}

		/// <summary>
		/// Searches positions first to last of one line: a column (down) at index line, or a row.
		/// matchType 0 is exact, above 0 ascending, below 0 descending. Returns the position, or
		/// -1.
		/// </summary>
		private static int Find(Worksheet sheet, CalcValue key, int first, int last, int line, bool down, int matchType)
		{
			int found = -1;
			for (int position = first; position <= last; position++)
			{
				Cell cell = down ? sheet.GetOrCreateCell(position, line) : sheet.GetOrCreateCell(line, position);
				CalcValue item = cell.GetMarkedValue();
				if (item.IsError())
				{
					continue;
				}
				int order = key.CompareTo(item, matchType != 0);
				if (order == System.Int32.MinValue)
				{
					continue;
				}
				if (matchType == 0)
				{
					if (order == 0)
					{
						return position;
					}
				}
				else if (matchType > 0 ? order < 0 : order > 0)
				{
					break;
				}
				else
				{
					found = position;
				}
			}
			return found;
		}

		private static CalcValue Lookup(Workbook workbook, CalcValue result, CalcValue key, Reference table, CalcValue index, CalcValue approximate, bool down)
		{
			try
			{
				Range range = AsRange(table);
				int offset = com.ms.vjsharp.util.Utilities.doubleToInt(index.RequireNumber());
				int width = down ? range.getColCount() : range.getRowCount();
				if (offset < 1)
				{
					throw FormulaError.ValueError;
				}
				if (offset > width)
				{
					throw FormulaError.RefError;
				}
				Worksheet sheet = workbook.GetSheetByIndex(range.getSheetIndex());
				int matchType = approximate.AsBool() ? 1 : 0;
				int position;
				Cell cell;
				if (down)
				{
					position = Find(sheet, key, range.getStartRow(), range.getEndRow(), range.getStartCol(), true, matchType);
				}
				else
				{
					position = Find(sheet, key, range.getStartCol(), range.getEndCol(), range.getStartRow(), false, matchType);
				}
				if (position < 0)
				{
					throw FormulaError.NotAvailable;
				}
				if (down)
				{
					cell = sheet.GetOrCreateCell(position, range.getStartCol() + offset - 1);
				}
				else
				{
					cell = sheet.GetOrCreateCell(range.getStartRow() + offset - 1, position);
				}
				result.CopyFrom(cell.GetMarkedValue());
			}
			catch (FormulaError error)
			{
				result.SetError(error);
			}
			return result;
		}

		protected internal static CalcValue VerticalLookup(Workbook workbook, CalcValue result, CalcValue key, Reference table, CalcValue column)
		{
			return Lookup(workbook, result, key, table, column, FormulaOperators.SharedResultG, true);
		}

		protected internal static CalcValue VerticalLookup(Workbook workbook, CalcValue result, CalcValue key, Reference table, CalcValue column, CalcValue approximate)
		{
			return Lookup(workbook, result, key, table, column, approximate, true);
		}

		protected internal static CalcValue HorizontalLookup(Workbook workbook, CalcValue result, CalcValue key, Reference table, CalcValue row)
		{
			return Lookup(workbook, result, key, table, row, FormulaOperators.SharedResultG, false);
		}

		protected internal static CalcValue HorizontalLookup(Workbook workbook, CalcValue result, CalcValue key, Reference table, CalcValue row, CalcValue approximate)
		{
			return Lookup(workbook, result, key, table, row, approximate, false);
		}

		protected internal static CalcValue Match(Workbook workbook, CalcValue result, CalcValue key, Reference line)
		{
			return Match(workbook, result, key, line, FormulaOperators.SharedResultE);
		}

		/// <summary>
		/// The 1-based position of the key in a one-column range, or else along the range's first
		/// row.
		/// </summary>
		protected internal static CalcValue Match(Workbook workbook, CalcValue result, CalcValue key, Reference line, CalcValue type)
		{
			try
			{
				Range range = AsRange(line);
				int matchType = com.ms.vjsharp.util.Utilities.doubleToInt(type.RequireNumber());
				Worksheet sheet = workbook.GetSheetByIndex(range.getSheetIndex());
				bool down = range.getColCount() == 1;
				int first = down ? range.getStartRow() : range.getStartCol();
				int last = down ? range.getEndRow() : range.getEndCol();
				int position = Find(sheet, key, first, last, down ? range.getStartCol() : range.getStartRow(), down, matchType);
				if (position < 0)
				{
					throw FormulaError.NotAvailable;
				}
				result.SetNumber(position - first + 1);
			}
			catch (FormulaError error)
			{
				result.SetError(error);
			}
			return result;
		}
	}
}
