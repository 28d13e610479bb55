/*
 * Wraps a cell as formula content. With copyValue set, it copies the cell's resolved value into
 * the caller's target and turns blank text into 0; otherwise it returns the cell's own marked
 * value.
 */
using System;

namespace Spreadsheet.calc
{
	internal class CellEvaluator : ICellContent, java.io.Serializable
	{
		private bool copyValue;
		
		private Cell cell;
		
		protected internal CellEvaluator(Cell cell)
		{
			this.cell = cell;
		}
		
		protected internal CellEvaluator(Cell cell, bool copyValue)
		{
			this.cell = cell;
			this.copyValue = copyValue;
		}
		
		public virtual void dispose()
		{
			this.cell = null;
		}
		
		public FormulaValue evalValue(FormulaValue target)
		{
			EvalResult result = this.evaluate(target);
			return result.evalValue(target);
		}
		
		public EvalResult evaluate(FormulaValue target)
		{
			if (this.copyValue)
			{
				return this.cell.EvaluateInto(target);
			}
			return this.cell.GetCellValue();
		}
	}
}
