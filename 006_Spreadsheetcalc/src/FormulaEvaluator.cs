/*
 * Evaluates a formula by reading a single Cell. evaluate returns either the cell's value copied
 * into the caller's CalcValue or the cell's marked value, chosen by the copyValue flag set at
 * construction. evalValue then turns that Reference into a CalcValue.
 */
using System;

namespace Spreadsheet.calc
   {
	[com.ms.vjsharp.cor.JavaFlags(32)]
	internal class FormulaEvaluator : IEvaluator,java.io.Serializable
      {
		[com.ms.vjsharp.cor.JavaFlags(4)]
		protected internal FormulaEvaluator(Cell cell)
         {
			this.cell=cell;
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		protected internal FormulaEvaluator(Cell cell,bool copyValue):this(cell)
         {
			this.copyValue=copyValue;
		}

		public virtual void dispose()
         {
			cell=null;
		}

		[com.ms.vjsharp.cor.JavaFlags(17)]
		public CalcValue evalValue(CalcValue value)
         {
			Reference reference=evaluate(value);
			return reference.evalValue(value);
		}

		[com.ms.vjsharp.cor.JavaFlags(17)]
		public Reference evaluate(CalcValue value)
         {
			if(copyValue)
         {
				return cell.CopyValueTo(value);
			}
			return cell.GetMarkedValue();
		}

		private bool copyValue;

		private Cell cell;
	}
}
