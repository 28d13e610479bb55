namespace Spreadsheet.calc
{
	using System;
	
	public class Range : EvalResult, java.io.Serializable
	{
		/// <summary>
		/// Represents range indication a single cell
		/// </summary>
		public const int CELL = 0;
		
		/// <summary>
		/// Represents range indication a horizontal Range
		/// </summary>
		public const int HORIZONTAL = 1;
		
		/// <summary>
		/// Represents range indication a vertical Range
		/// </summary>
		public const int VERTICAL = 2;
		
		/// <summary>
		/// Represents range indication a Range of cells
		/// </summary>
		public const int AREA = 3;
		
		/// <summary>
		/// Represents range indication a single row
		/// </summary>
		public const int SINGLE_ROW = 4;
		
		/// <summary>
		/// Represents range indication a single column
		/// </summary>
		public const int SINGLE_COL = 5;
		
		/// <summary>
		/// Represents range indication a multiple row
		/// </summary>
		public const int MULT_ROW = 6;
		
		/// <summary>
		/// Represents range indication a multiple column
		/// </summary>
		public const int MULT_COL = 7;
		
		/// <summary>
		/// Contains the sheet for the Range Object
		/// </summary>
		private Sheet sheet;
		
		/// <summary>
		/// Contains the sheet index for the Range Object
		/// </summary>
		private int sheetIndex;
		
		/// <summary>
		/// Contains column number for the start of the Range.
		/// </summary>
		private short startCol;
		
		/// <summary>
		/// Contains row number for the start of the Range.
		/// </summary>
		private int startRow;
		
		/// <summary>
		/// Contains column number for the end of the range.
		/// </summary>
		private short endCol;
		
		/// <summary>
		/// Contains the row number for the end of the range.
		/// </summary>
		private int endRow;
		
		/// <summary>
		/// This constructor leaves the sheet object null, so evalValue cannot be used on ranges
		/// built this way.
		/// </summary>
		public Range(int sheetIndex, int startRow, int startCol, int endRow, int endCol)
		{
			this.sheetIndex = sheetIndex;
			// Columns are narrowed to short, so column numbers above 32767 wrap around.
			this.startCol = (short) startCol;
			this.startRow = startRow;
			this.endCol = (short) endCol;
			this.endRow = endRow;
		}
		
		[com.ms.vjsharp.cor.JavaFlags(4)]
		protected internal Range(Cell first, Cell last)
		{
			this.sheet = first.GetSheet();
			this.sheetIndex = first.GetSheet().GetIndex();
			this.startCol = (short) first.GetColumn();
			this.startRow = first.GetRow();
			this.endCol = (short) last.GetColumn();
			this.endRow = last.GetRow();
		}
		
		[com.ms.vjsharp.cor.JavaFlags(4)]
		protected internal Range(Sheet sheet, int startRow, int startCol, int endRow, int endCol)
		{
			this.sheet = sheet;
			this.sheetIndex = sheet.GetIndex();
			this.startCol = (short) startCol;
			this.startRow = startRow;
			this.endCol = (short) endCol;
			this.endRow = endRow;
		}
		
		/// <summary>
		/// Sets sheet to be null so that the garbage collector can free the
		/// jvm memory
		/// </summary>
		public virtual void dispose()
		{
			// After this, evalValue and intersection or union results built from this range have
			// no sheet object.
			this.sheet = null;
		}
		
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public sealed override bool Equals(System.Object other)
		{
			int equal = 0;
			if (other is Range)
			{
				Range range = (Range) other;
				// Equality ignores the sheet object and compares only coordinates and sheet index;
				// GetHashCode is not overridden to match.
				if (this.startCol == range.startCol && this.endCol == range.endCol && this.startRow == range.startRow && this.endRow == range.endRow && this.sheetIndex == range.sheetIndex)
				{
					equal = 1;
				}
			}
			
			return equal != 0;
		}
		
		/// <summary>
		/// Implicit intersection: a single cell evaluates directly, and a single row or column
		/// picks the cell in line with the cell being evaluated.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public FormulaValue evalValue(FormulaValue value)
		{
			int type = this.getType();
			int current;
			FormulaValue error;
			switch (type)
			{
				
				// Type 0 is a single cell.
				case 0: 
					return this.sheet.CreateFormula(this.startRow, this.startCol);

				// Type 2 is a vertical range; it gives a value only when the current row lies
				// inside it, otherwise an error value.
				case 2: 
					current = this.sheet.workbook.s.@do().GetRow();
					if (current >= this.getStartRow() && current <= this.getEndRow())
					{
						return this.sheet.CreateFormula(current, this.getStartCol());
					}
					
					error = new FormulaValue(EvalException.@case);
					return error;

				// Type 1 is a horizontal range; it uses the current column in the same way.
				case 1: 
					current = this.sheet.workbook.s.@do().GetColumn();
					if (current >= this.getStartCol() && current <= this.getEndCol())
					{
						return this.sheet.CreateFormula(this.getStartRow(), current);
					}
					
					error = new FormulaValue(EvalException.@case);
					return error;

				// Whole-column types take the current row with no bounds check.
				case 5: 
					current = this.sheet.workbook.s.@do().GetRow();
					return this.sheet.CreateFormula(current, this.getStartCol());

				case 4: 
					current = this.sheet.workbook.s.@do().GetColumn();
					return this.sheet.CreateFormula(this.getStartRow(), current);

				// Areas and multi-row or multi-column ranges have no single value here.
				default: 
					error = new FormulaValue(EvalException.@case);
					return error;

			}
		}
		
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public EvalResult evaluate(FormulaValue value)
		{
			return this;
		}
		
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public int getColCount()
		{
			// Counts are inclusive: columns 2 to 4 give 3.
			return this.endCol - this.startCol + 1;
		}
		
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public int getEndCol()
		{
			return this.endCol;
		}
		
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public int getEndRow()
		{
			return this.endRow;
		}
		
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public int getRowCount()
		{
			return this.endRow - this.startRow + 1;
		}
		
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public int getSheet()
		{
			return this.sheetIndex;
		}
		
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public int getSheetIndex()
		{
			return this.sheetIndex;
		}
		
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public int getStartCol()
		{
			return this.startCol;
		}
		
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public int getStartRow()
		{
			return this.startRow;
		}
		
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public int getType()
		{
			// Zero in both column fields means whole rows, and zero in both row fields means whole
			// columns; these are tested before the cell and line checks, so their order matters.
			if (this.startCol == 0 && this.endCol == 0 && this.startRow == this.endRow)
			{
				return 4;
			}
			
			if (this.startRow == 0 && this.endRow == 0 && this.startCol == this.endCol)
			{
				return 5;
			}
			
			if (this.startCol == 0 && this.endCol == 0)
			{
				return 6;
			}
			
			if (this.startRow == 0 && this.endRow == 0)
			{
				return 7;
			}
			
			// A one-cell range with nonzero coordinates only reaches here after the whole-row and
			// whole-column tests.
			if (this.startCol == this.endCol && this.startRow == this.endRow)
			{
				return 0;
			}
			
			if (this.startCol == this.endCol)
			{
				return 2;
			}
			
			if (this.startRow == this.endRow)
			{
				return 1;
			}
			
			return 3;
		}
		
		[com.ms.vjsharp.cor.JavaFlags(4)]
		protected internal virtual Sheet GetSheetObject()
		{
			return this.sheet;
		}
		
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public void setSheet(int index)
		{
			this.sheetIndex = index;
		}
		
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public void setSheetIndex(int index)
		{
			this.sheetIndex = index;
		}
		
		[com.ms.vjsharp.cor.JavaFlags(17)]
		public sealed override System.String ToString()
		{
			java.lang.StringBuffer text = new java.lang.StringBuffer(com.ms.vjsharp.lang.StringImpl.valueOf(this.sheetIndex));
			int firstCol = this.startCol;
			int firstRow = this.startRow;
			int lastCol = this.endCol;
			int lastRow = this.endRow;
			
			// Writes column before row, as sheet(startCol, startRow, endCol, endRow): sheet 1 from
			// B3 style coordinates 2,3 to 4,5 gives "1(2, 3, 4, 5)".
			return text.append("(").append(firstCol).append(", ").append(firstRow).append(", ").append(lastCol).append(", ").append(lastRow).append(")").ToString();
		}

		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
	}
}
