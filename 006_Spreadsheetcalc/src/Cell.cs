/*
 * Ties a CalcValue to a row and column of a worksheet, with an optional formula evaluator and
 * style. Readers go through GetEvaluatedValue. While a formula is set and pendingEvaluations
 * differs from the workbook's revision, it runs evaluate on a scratch value taken from the
 * workbook's formulaStack and then returned to it. The Set…Result methods store a result in the
 * value and count pendingEvaluations down, and AppendXml writes the cell as an XML element,
 * optionally only while pendingEvaluations is nonzero.
 */
namespace Spreadsheet.calc
{
	using System;
	public partial class Cell : Reference
	{
		
		protected internal const sbyte KindValue = 1;
		
		protected internal const sbyte KindFormula = 2;
		
		protected internal const sbyte KindLink = 4;
		
		protected internal const sbyte KindError = 8;
		
		protected internal const sbyte KindBlank = 16;
		
		private int row;
		
		private short column;
		
		protected internal CalcValue value;
		
		protected internal Worksheet sheet;
		
		protected internal IEvaluator formula;
		
		private Style style;
		
		protected internal short pendingEvaluations;
		
		/// <summary>
		/// Starts with an empty value and zero pendingEvaluations; the column index is narrowed to
		/// short.
		/// </summary>
		protected internal Cell(Worksheet owner, int rowIndex, int columnIndex)
		{
			Cell self = this;
			CalcValue initial = new CalcValue();
			self.value = initial;
			pendingEvaluations = 0;
			this.row = rowIndex;
			column = (short) columnIndex;
			sheet = owner;
		}
		
		protected internal virtual void  ResetValue()
		{
			value.ClearToEmpty();
		}
		
		protected internal virtual void  ClearFormula()
		{
			formula = null;
		}
		
		/// <summary>
		/// Lets go of the value's text first, then of every reference the cell holds.
		/// </summary>
		public virtual void  dispose()
		{
			if (value != null)
			{
				value.dispose();
			}
			value = null;
			sheet = null;
			formula = null;
			style = null;
		}
		
		/// <summary>
		/// Cells are equal when they sit on the same sheet object at the same row and column;
		/// value, formula and style are not compared.
		/// </summary>
		public override bool Equals(Object other)
		{
			if ((other is Cell)?true:false)
			{
				Cell cell = (Cell) other;
				if ((object) sheet == (object) cell.sheet && this.row == cell.row && column == cell.column)
				{
					return true;
				}
			}
			return false;
		}
		
		public Reference GetEvaluatedValue()
		{
			if (formula != null && pendingEvaluations != sheet.workbook.revision)
			{
				CalcValue scratch = sheet.workbook.formulaStack.Acquire();
				// evaluate's own result is returned, not the cell's value field.
				Reference result = evaluate(scratch);
				sheet.workbook.formulaStack.Release(scratch);
				return result;
			}
			return value;
		}
		
		/// <summary>
		/// Evaluates into target, marks the cell's own value as evaluated and returns that value,
		/// not target.
		/// </summary>
		public CalcValue evalValue(CalcValue target)
		{
			evaluate(target);
			value.isEvaluated = true;
			return value;
		}
		
		/// <summary>
		/// Any FormulaError, including text that is not TRUE, FALSE or empty, reads as false.
		/// </summary>
		protected internal virtual bool IsTrue()
		{
			this.GetEvaluatedValue();
			int result;
			try
			{
				result = value.AsBool()?1:0;
			}
			catch (FormulaError)
			{
				result = 0;
			}
			return result != 0;
		}
		
		protected internal virtual int GetColumnIndex()
		{
			return column;
		}
		
		/// <summary>
		/// Without a style or a format the plain AsText form is used; errors come back as their
		/// string form instead of being thrown.
		/// </summary>
		protected internal virtual string GetFormattedText()
		{
			CellFormat format;
			string result;
			try
			{
				this.GetEvaluatedValue();
				if (style == null)
				{
					return value.AsText();
				}
				format = style.getFormat();
				if (format == null)
				{
					return value.AsText();
				}
				result = format.Decorate(value);
			}
			catch (FormulaError error)
			{
				result = error.ToString();
			}
			return result;
		}
		
		/// <summary>
		/// Errors read as NaN instead of being thrown.
		/// </summary>
		protected internal virtual double GetNumber()
		{
			this.GetEvaluatedValue();
			double result;
			try
			{
				result = value.AsNumber();
			}
			catch (FormulaError)
			{
				result = System.Double.NaN;
			}
			return result;
		}
		
		protected internal virtual int GetRowIndex()
		{
			return this.row;
		}
		
		protected internal virtual Worksheet GetSheet()
		{
			return sheet;
		}
		
		protected internal virtual int GetSheetIndex()
		{
			return sheet.Index();
		}
		
		protected internal void AppendXml(java.lang.StringBuffer buffer, bool pendingOnly)
		{
			Cell self = this;
			if (self.ShouldWrite(pendingOnly))
			{
				// A cell at row 3, column 2 holding the number 4.5 writes <c r="3" c="2" t="1"
				// v="4.5"/>, indented by two tabs and ended with CRLF.
				buffer.append("\t\t<c r=\"").append(this.row).append("\" c=\"").append((int) column);
				buffer.append("\" t=\"").append(XmlTypeCode(value)).append("\" v=\"");
				value.AppendTo(buffer);
				buffer.append("\"/>\r\n");
			}
		}
		
		protected internal virtual Style GetStyle()
		{
			return style;
		}
		
		protected internal virtual string GetText()
		{
			string result;
			try
			{
				this.GetEvaluatedValue();
				result = value.AsText();
			}
			catch (FormulaError error)
			{
				result = error.ToString();
			}
			return result;
		}
		
		/// <summary>
		/// Maps tags 1, 2, 4, 8 and 16 to codes 0 to 4; any other tag is written as 2, the text
		/// code.
		/// </summary>
		private static int XmlTypeCode(CalcValue source)
		{
			int type = source.GetValueType();
			switch (type)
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
		
		public CalcValue GetMarkedValue()
		{
			this.GetEvaluatedValue();
			value.isEvaluated = true;
			return value;
		}
		
		/// <summary>
		/// Copies the evaluated value into target. Text and valid numbers pass unchanged, and an
		/// empty value, whose AsText is "", turns target into the number 0. If AsText throws, the
		/// error is stored in the cell's own value while target keeps the copied content.
		/// </summary>
		protected internal virtual CalcValue CopyValueTo(CalcValue target)
		{
			value = this.GetMarkedValue();
			CalcValue result = target;
			result.CopyFrom(value);
			try
			{
				if (value.GetValueType() == 4)
				{
					return result;
				}
				if (value.IsValidNumber())
				{
					return result;
				}
				if (!System.String.Equals(value.AsText(), ""))
				{
					return result;
				}
				result.SetNumber((double) 0);
			}
			catch (FormulaError error)
			{
				value.SetError(error);
			}
			return result;
		}
		
		protected internal virtual bool HasFormula()
		{
			int result;
			if (formula == null)
			{
				result = 0;
			}
			else
			{
				result = 1;
			}
			return result != 0;
		}
		
		/// <summary>
		/// With pendingOnly false every cell is written.
		/// </summary>
		private bool ShouldWrite(bool pendingOnly)
		{
			if (!pendingOnly)
			{
				return true;
			}
			if (pendingEvaluations != 0)
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Each result setter counts pendingEvaluations down by one before storing the result.
		/// </summary>
		protected internal void SetBoolResult(bool result)
		{
			pendingEvaluations = (short) (pendingEvaluations - 1);
			value.SetBool(result);
		}
		
		/// <summary>
		/// Shares the source's value and formula objects rather than copying them, so later changes
		/// to either show in both cells.
		/// </summary>
		protected internal void CopyFrom(Cell source)
		{
			value = source.value;
			formula = source.formula;
			style = source.GetStyle();
		}
		
		protected internal void SetErrorResult(FormulaError error)
		{
			pendingEvaluations = (short) (pendingEvaluations - 1);
			value.SetError(error);
		}
		
		protected internal void SetNumberResult(double result)
		{
			pendingEvaluations = (short) (pendingEvaluations - 1);
			value.SetNumber(result);
		}
		
		protected internal virtual void  SetStyle(Style newStyle)
		{
			style = newStyle;
		}
		
		protected internal void SetTextResult(string result)
		{
			pendingEvaluations = (short) (pendingEvaluations - 1);
			value.SetText(result);
		}
		
		protected internal void SetValueResult(CalcValue result)
		{
			pendingEvaluations = (short) (pendingEvaluations - 1);
			value.CopyFrom(result);
		}
		
		/// <summary>
		/// Sheet name, '!', Workbook.ColumnLabel for the column, then the row index as stored.
		/// </summary>
		public override string ToString()
		{
			java.lang.StringBuffer buffer = new java.lang.StringBuffer();
			return buffer.append((Object) sheet.Name()).append("!").append(Workbook.ColumnLabel((int) column)).append(this.row).ToString();
		}
		
		/// <summary>
		/// Shallow copy: the clone shares this cell's value, sheet, formula and style.
		/// </summary>
		public virtual Object MemberwiseClone()
		{
			return base.MemberwiseClone();
		}
	}
}
