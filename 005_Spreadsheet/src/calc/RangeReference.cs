/*
 * Stores a cell range as corner coordinates plus a flag byte and resolves it to a Range at
 * evaluation time. Bits 1, 2, 4 and 8 make the start row, start column, end row and end column
 * offsets from the current cell. Bit 16 sends the lookup through the workbook with the current
 * cell's sheet id instead of this reference's sheet.
 */
using System;
using java.lang;

namespace Spreadsheet.calc
{
	public class RangeReference : ICellContent
	{
		protected internal RangeReference(Sheet sheet, int startRow, int startCol, int endRow, int endCol, sbyte flags)
		{
			Sheet = sheet;
			StartRow = startRow;
			StartCol = startCol;
			EndRow = endRow;
			EndCol = endCol;
			Flags = flags;
		}
		public virtual void dispose()
		{
			Sheet = null;
		}
		public FormulaValue evalValue(FormulaValue result)
		{
			EvalResult resolved = this.evaluate(result);
			return resolved.evalValue(result);
		}
		public EvalResult evaluate(FormulaValue result)
		{
			// The cell obtained here supplies the row and column that relative offsets are added
			// to.
			Cell current = this.Sheet.workbook.s.@do();
			int currentRow = current.GetRow();
			int currentColumn = current.GetColumn();
			int startRow = this.StartRow;
			int endRow;
			int startCol = this.StartCol;
			endRow = this.EndRow;
			int endCol = this.EndCol;
			if ((this.Flags & 1) == 1)
			{
				startRow += currentRow;
			}
			if ((this.Flags & 2) == 2)
			{
				startCol += currentColumn;
			}
			if ((this.Flags & 4) == 4)
			{
				endRow += currentRow;
			}
			if ((this.Flags & 8) == 8)
			{
				endCol += currentColumn;
			}
			// Coordinates at or below zero wrap: rows add 65536 and columns add 256, and columns
			// above 256 subtract 256; rows get no upper wrap. For example, a relative start column
			// of -3 from column 2 gives -1, then 255.
			if (startRow <= 0)
			{
				startRow = 65536 + startRow;
			}
			if (startCol <= 0)
			{
				startCol = 256 + startCol;
			}
			else
			{
				if (startCol > 256)
				{
					startCol -= 256;
				}
			}
			if (endRow <= 0)
			{
				endRow = 65536 + endRow;
			}
			if (endCol <= 0)
			{
				endCol = 256 + endCol;
			}
			else
			{
				if (endCol > 256)
				{
					endCol -= 256;
				}
			}
			Range range;
			if ((this.Flags & 16) == 16)
			{
				range = this.Sheet.workbook.a(current.GetSheetId(), startRow, startCol, endRow, endCol);
			}
			else
			{
				range = this.Sheet.GetRange(startRow, startCol, endRow, endCol);
			}
			return range;
		}
		public override string ToString()
		{
			return GetType().FullName + "@" + GetHashCode().ToString("x");
		}
		public new virtual object MemberwiseClone()
		{
			return base.MemberwiseClone();
		}
		internal int StartRow;
		internal int StartCol;
		internal int EndRow;
		internal int EndCol;
		internal Sheet Sheet;
		internal sbyte Flags;
		private const sbyte RelativeStartRow = 1;
		private const sbyte RelativeStartCol = 2;
		private const sbyte RelativeEndRow = 4;
		private const sbyte RelativeEndCol = 8;
		private const sbyte OtherSheet = 16;
	}
}
