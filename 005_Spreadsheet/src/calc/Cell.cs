/*
 * A spreadsheet cell that keeps its position, owning sheet, an optional formula, a style and a
 * cached FormulaValue, and hands that value out as a number, boolean or text. Readers go through
 * Resolve. It re-evaluates a formula cell into a scratch value from the workbook pool when the
 * cell's Version differs from the workbook's M; otherwise it returns the cached value. Every
 * setter decrements Version, and WriteXml uses a non-zero Version to decide which cells to write
 * when only changes are requested. The typed getters turn evaluation errors into false, NaN or the
 * exception's text.
 */
using System;

namespace Spreadsheet.calc
{
	public partial class Cell : EvalResult
	{
		/// <summary>
		/// Kinds are single-bit flags 1, 2, 4, 8 and 16, and GetKindCode turns them into the codes
		/// 0 to 4 written to XML.
		/// </summary>
		protected internal const sbyte BooleanKind = 1;
		
		protected internal const sbyte ErrorKind = 2;
		
		protected internal const sbyte NumberKind = 4;
		
		protected internal const sbyte StringKind = 8;
		
		protected internal const sbyte FormulaKind = 16;
		
		private int row;
		
		/// <summary>
		/// Stored as short, so both constructors narrow the int column argument with a cast.
		/// </summary>
		private short column;
		
		protected internal FormulaValue Value;
		
		protected internal Sheet Sheet;
		
		protected internal ICellContent Formula;
		
		private Style style;
		
		/// <summary>
		/// Zero for a cell untouched since construction; each Set call decrements it, and
		/// ShouldWrite treats any non-zero value as changed.
		/// </summary>
		protected internal short Version;
		
		protected internal static double DefaultNumber;
		private static IStack stack;
		
		protected internal Cell(Sheet sheet, int row, int column)
		{
			this.Value = new FormulaValue();
			this.Version = 0;
			this.row = row;
			this.column = (short)column;
			this.Sheet = sheet;
		}
		
		protected internal Cell(Sheet sheet, int row, int column, int kind, string text)
		{
			this.Value = new FormulaValue();
			this.Version = 0;
			this.row = row;
			this.column = (short)column;
			this.Sheet = sheet;
			this.a(kind, text);
		}
		
		protected internal virtual void Invalidate()
		{
			this.Value.ResetToEmpty();
		}
		
		protected internal virtual void ClearFormula()
		{
			this.Formula = null;
		}
		
		/// <summary>
		/// Drops the value, sheet, formula and style, so later calls that reach Sheet or Value
		/// would hit null.
		/// </summary>
		public virtual void dispose()
		{
			if (this.Value != null)
			{
				this.Value.dispose();
			}
			this.Value = null;
			this.Sheet = null;
			this.Formula = null;
			this.style = null;
		}
		
		/// <summary>
		/// Identity is the sheet reference plus row and column, not content, so two cells at the
		/// same place are equal whatever values they hold.
		/// </summary>
		public override bool Equals(object other)
		{
			if (other is Cell)
			{
				Cell cell = (Cell) other;
				if (this.Sheet == cell.Sheet && this.row == cell.row && this.column == cell.column)
				{
					return true;
				}
			}
			return false;
		}
		
		public EvalResult Resolve()
		{
			// Only formula cells whose Version is not the workbook's M are recomputed; the scratch
			// value is taken from the workbook's m and handed back to it right after evaluate
			// returns.
			if (this.Formula != null && this.Version != this.Sheet.workbook.M)
			{
				FormulaValue scratch = this.Sheet.workbook.m.@if();
				EvalResult result = this.evaluate(scratch);
				this.Sheet.workbook.m.a(scratch);
				return result;
			}
			return this.Value;
		}
		
		/// <summary>
		/// Evaluates into the caller's target but returns and marks this cell's own Value, not
		/// target.
		/// </summary>
		public FormulaValue evalValue(FormulaValue target)
		{
			this.evaluate(target);
			this.Value.isMarked = true;
			return this.Value;
		}
		
		protected internal virtual bool AsBoolean()
		{
			this.Resolve();
			try
			{
				return this.Value.AsBoolean();
			}
			catch (EvalException)
			{
				return false;
			}
		}
		
		protected internal virtual int GetColumn()
		{
			return (int)this.column;
		}
		
		protected internal virtual string GetFormattedText()
		{
			try
			{
				this.Resolve();
				if (this.style == null)
				{
					return this.Value.GetText();
				}
				CellFormat format = this.style.getFormat();
				if (format == null)
				{
					return this.Value.GetText();
				}
				return format.ApplyAffix(this.Value);
			}
			catch (EvalException error)
			{
				return error.ToString();
			}
		}
		
		protected internal virtual double AsNumber()
		{
			this.Resolve();
			try
			{
				return this.Value.GetNumber();
			}
			catch (EvalException)
			{
				return double.NaN;
			}
		}
		
		protected internal virtual int GetRow()
		{
			return this.row;
		}
		
		protected internal virtual Sheet GetSheet()
		{
			return this.Sheet;
		}
		
		protected internal virtual int GetSheetId()
		{
			return this.Sheet.GetIndex();
		}
		
		protected internal void WriteXml(java.lang.StringBuffer buffer, bool onlyChanged)
		{
			// Emits one self-closing c element holding row, column, kind code and the value text
			// appended by AppendTo.
			Cell cell = this;
			if (cell.ShouldWrite(onlyChanged))
			{
				buffer.append("\t\t<c r=\"").append(this.row).append("\" c=\"").append((int)this.column);
				buffer.append("\" t=\"").append(Cell.GetKindCode(this.Value)).append("\" v=\"");
				this.Value.AppendTo(buffer);
				buffer.append("\"/>\r\n");
			}
		}
		
		protected internal virtual Style GetStyle()
		{
			return this.style;
		}
		
		protected internal virtual string GetText()
		{
			try
			{
				this.Resolve();
				return this.Value.GetText();
			}
			catch (EvalException error)
			{
				return error.ToString();
			}
		}
		
		/// <summary>
		/// Example: a string value of kind 8 is written as 3, and unknown kinds fall back to 2, the
		/// number code.
		/// </summary>
		private static int GetKindCode(FormulaValue value)
		{
			int kind = value.GetKind();
			switch (kind)
			{
				case 1:
					return 0;
				case 2:
					return 1;
				case 4:
					return 2;
				case 8:
					return 3;
				case 16:
					return 4;
				default:
					return 2;
			}
		}
		
		public FormulaValue GetCellValue()
		{
			this.Resolve();
			this.Value.isMarked = true;
			return this.Value;
		}
		
		protected internal virtual FormulaValue EvaluateInto(FormulaValue target)
		{
			this.Value = this.GetCellValue();
			FormulaValue result = target;
			result.CopyFrom(this.Value);
			try
			{
				// An empty non-number cell reads as 0 in the copy, so arithmetic on a blank
				// reference gets zero instead of empty text; the cell's own Value keeps its
				// contents.
				if (this.Value.GetKind() != 4 && !this.Value.IsNumber() && com.ms.vjsharp.lang.StringImpl.equals(this.Value.GetText(), (object)""))
				{
					result.SetNumber(0);
				}
			}
			catch (EvalException error)
			{
				// The error goes onto the cell's Value, while the copy already taken into target
				// keeps the earlier contents.
				this.Value.SetError(error);
			}
			return result;
		}
		
		protected internal virtual bool HasFormula()
		{
			int hasFormula;
			if (this.Formula == null)
			{
				hasFormula = 0;
			}
			else
			{
				hasFormula = 1;
			}
			return hasFormula != 0;
		}
		
		private bool ShouldWrite(bool onlyChanged)
		{
			if (!onlyChanged)
			{
				return true;
			}
			// Any setter run moves Version away from zero, so the cell counts as changed.
			if (this.Version != 0)
			{
				return true;
			}
			return false;
		}
		
		protected internal void SetBoolResult(bool value)
		{
			this.Version--;
			this.Value.SetBoolean(value);
		}
		
		protected internal void SetError(EvalException error)
		{
			this.Version--;
			this.Value.SetError(error);
		}
		
		protected internal void SetNumber(double value)
		{
			this.Version--;
			this.Value.SetNumber(value);
		}
		
		protected internal virtual void SetStyle(Style style)
		{
			this.style = style;
		}
		
		protected internal void SetText(string text)
		{
			this.Version--;
			this.Value.SetText(text);
		}
		
		protected internal void SetValueFrom(FormulaValue value)
		{
			this.Version--;
			this.Value.CopyFrom(value);
		}
		
		public override string ToString()
		{
			java.lang.StringBuffer buffer = new java.lang.StringBuffer(com.ms.vjsharp.lang.StringImpl.valueOf((object)this.Sheet.GetName()));
			// Text is the sheet name, an exclamation mark, the column formatted by EvalContext.a,
			// then the row number.
			return buffer.append("!").append(EvalContext.a((int)this.column)).append(this.row).ToString();
		}
	}
}
