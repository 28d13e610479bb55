/*
 * Resolves a stored row and column to a cell on its worksheet each time it is evaluated. Bits in
 * flags make either coordinate an offset from the cell on top of the workbook registry rather than
 * a fixed index.
 */
namespace Spreadsheet.calc
{
	public class RelativeCellReference : IEvaluator
	{
		internal int rowOffset;

		internal short colOffset;

		internal Worksheet sheet;

		internal sbyte flags;

		private const sbyte RowRelative = 1;

		private const sbyte ColumnRelative = 2;

		protected internal RelativeCellReference(Worksheet sheet, int row, int col, sbyte flags)
		{
			this.sheet = sheet;
			rowOffset = row;
			colOffset = (short)col;
			this.flags = flags;
		}

		public virtual void dispose()
		{
			sheet = null;
		}

		public CalcValue evalValue(CalcValue value)
		{
			Reference reference = evaluate(value);
			return reference.evalValue(value);
		}

		public Reference evaluate(CalcValue value)
		{
			// The cell on top of the registry is the base for the relative offsets.
			Cell current = sheet.workbook.registry.Peek();
			int currentRow = current.GetRowIndex();
			int currentCol = current.GetColumnIndex();
			int row = rowOffset;
			int col = colOffset;


			if ((flags & RowRelative) == RowRelative)
			{
				row = currentRow + rowOffset;
			}
			if ((flags & ColumnRelative) == ColumnRelative)
			{
				col = currentCol + colOffset;
			}

			// Results at or below zero wrap around: a row offset of -1 from row 1 gives 0, which
			// becomes 65536, and column 257 becomes 1.
			if (row <= 0)
			{
				row = 65536 + row;
			}

			if (col <= 0)
			{
				col = 256 + col;
			}
			else if (col > 256)
			{
				col -= 256;
			}
			return (sheet.GetOrCreateCell(row, col));
		}
	}
}
