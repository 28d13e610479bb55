/*
 * Resolves a reference stored in a formula to an actual cell. The stored row and column are either
 * absolute or, as the flag bits say, offsets from the cell on top of the workbook's cell stack.
 * Results that fall off the edge of the grid wrap around.
 */
namespace Spreadsheet.calc
{
    public class CellRef : ICellContent
    {
        internal int rowRef;

        internal short colRef;

        internal Sheet sheet;

        /// <summary>
        /// Flag bits that can be combined: 1 makes the row relative, 2 makes the column relative,
        /// and 16 takes the sheet of the cell being evaluated instead of the stored sheet. For
        /// example, 3 makes both row and column relative.
        /// </summary>
        internal sbyte flags;

        private const sbyte RelativeRow = 1;

        private const sbyte RelativeColumn = 2;

        private const sbyte CurrentSheet = 16;

        protected internal CellRef(Sheet sheet, int row, int column, sbyte flags)
        {
            this.sheet = sheet;
            this.rowRef = row;
            this.colRef = (short)column;
            this.flags = flags;
        }

        public virtual void dispose()
        {
            this.sheet = null;
        }

        public FormulaValue evalValue(FormulaValue value)
        {
            EvalResult result = evaluate(value);
            return result.evalValue(value);
        }

        public EvalResult evaluate(FormulaValue value)
        {
            // The cell being evaluated must already be on the workbook's cell stack, and sheet
            // must not have been cleared by dispose.
            Cell current = this.sheet.workbook.cellStack.Peek();
            int currentRow = current.GetRow();
            int currentColumn = current.GetColumn();
            int row = this.rowRef;
            int column = this.colRef;
            if ((this.flags & RelativeRow) == RelativeRow)
            {
                row = currentRow + this.rowRef;
            }
            if ((this.flags & RelativeColumn) == RelativeColumn)
            {
                column = currentColumn + this.colRef;
            }
            // Wraps offsets that pass an edge: row -1 becomes 65535, column 0 becomes 256 and
            // column 257 becomes 1. Rows above 65536 are not wrapped.
            if (row <= 0)
            {
                row = 65536 + row;
            }
            if (column <= 0)
            {
                column = 256 + column;
            }
            else if (column > 256)
            {
                column -= 256;
            }
            Cell result;
            if ((this.flags & CurrentSheet) == CurrentSheet)
            {
                // Looks the cell up by the sheet id of the cell being evaluated, rather than
                // calling EnsureCell on the stored sheet.
                result = this.sheet.workbook.GetCell(current.GetSheetId(), row, column);
            }
            else
            {
                result = this.sheet.EnsureCell(row, column);
            }
            return result;
        }
    }
}
