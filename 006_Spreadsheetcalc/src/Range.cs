/*
 * Describes a rectangular block of cells on one sheet by its start and end rows and columns, and
 * acts as a formula Reference. getType classifies the block by shape: column 0 at both ends gives
 * the SINGLE_ROW or MULT_ROW codes, and row 0 at both ends gives SINGLE_COL or MULT_COL. evalValue
 * uses that type to pick one cell, taking the missing coordinate from the cell on top of the
 * workbook registry for one-dimensional shapes. Equality and ToString use the sheet index, not the
 * sheet object.
 */
using System;
using com.ms.vjsharp.cor;
namespace Spreadsheet.calc
{
	public class Range : Reference, java.io.Serializable
	{
		private const long serialVersionUID = - 9147672143444048240L;
		/// <summary>
		/// These shape codes are returned by getType and switched on by evalValue as plain numbers.
		/// </summary>
		public const int CELL = 0;
		public const int HORIZONTAL = 1;
		public const int VERTICAL = 2;
		public const int AREA = 3;
		public const int SINGLE_ROW = 4;
		public const int SINGLE_COL = 5;
		public const int MULT_ROW = 6;
		public const int MULT_COL = 7;
		/// <summary>
		/// Only the Cell and Worksheet constructors set this field; the index-only constructor
		/// leaves it null and dispose clears it, while sheetIndex is kept.
		/// </summary>
		private Worksheet sheet;
		private int sheetIndex;
		/// <summary>
		/// Columns are stored as short, so the constructors narrow their int column arguments.
		/// </summary>
		private short startCol;
		private int startRow;
		private short endCol;
		private int endRow;
		public Range(int sheetIndex, int startRow, int startCol, int endRow, int endCol)
		{
			this.sheetIndex = sheetIndex;
			this.startCol = (short) startCol;
			this.startRow = startRow;
			this.endCol = (short) endCol;
			this.endRow = endRow;
		}
		
		[JavaFlags(4)]
		protected internal Range(Cell start, Cell end)
		{
			sheet = start.GetSheet();
			sheetIndex = start.GetSheet().Index();
			startCol = (short) start.GetColumnIndex();
			startRow = start.GetRowIndex();
			endCol = (short) end.GetColumnIndex();
			endRow = end.GetRowIndex();
		}
		
		[JavaFlags(4)]
		protected internal Range(Worksheet sheet, int startRow, int startCol, int endRow, int endCol)
		{
			this.sheet = sheet;
			sheetIndex = sheet.Index();
			this.startCol = (short) startCol;
			this.startRow = startRow;
			this.endCol = (short) endCol;
			this.endRow = endRow;
		}
		
		public virtual void dispose()
		{
			sheet = null;
		}
		
		[JavaFlags(17)]
		public override sealed System.Boolean Equals(System.Object other)
		{
			int equal = 0;
			if (other is Range)
			{
				Range range = (Range) other;
				// Two ranges are equal when all four bounds and the sheet index match, even if
				// their sheet objects differ.
				if (startCol == range.startCol && endCol == range.endCol && startRow == range.startRow && endRow == range.endRow && sheetIndex == range.sheetIndex)
				{
					equal = 1;
				}
				
			}
			
			return equal != 0;
		}
		
		[JavaFlags(17)]
		public CalcValue evalValue(CalcValue value)
		{
			int type = getType();
			int row;
			int col;
			CalcValue error;
			switch (type)
			{
				
				case 0: 
					// A single cell resolves directly to that cell.
					return sheet.GetCell(startRow, (int) startCol);
				
				case 2: 
					// For a one-column block, the row comes from the cell on top of the workbook
					// registry. A row inside the block picks that cell, and any other row gives
					// ValueError; with rows 5 to 9, a current row of 7 returns the cell at row 7.
					row = sheet.workbook.registry.Peek().GetRowIndex();
					if (row >= getStartRow() && row <= getEndRow())
					{
						return sheet.GetCell(row, getStartCol());
					}
					
					error = new CalcValue(FormulaError.ValueError);
					return error;
				
				case 1: 
					// The one-row case works the same way, using the current column and the column
					// bounds.
					col = sheet.workbook.registry.Peek().GetColumnIndex();
					if (col >= getStartCol() && col <= getEndCol())
					{
						return sheet.GetCell(getStartRow(), col);
					}
					
					error = new CalcValue(FormulaError.ValueError);
					return error;
				
				case 5: 
					// Shapes 5 and 4 take the current row or column without any bounds check.
					row = sheet.workbook.registry.Peek().GetRowIndex();
					return sheet.GetCell(row, getStartCol());
				
				case 4: 
					col = sheet.workbook.registry.Peek().GetColumnIndex();
					return sheet.GetCell(getStartRow(), col);
				
				// Areas and the multi-row or multi-column shapes yield ValueError.
				default: 
					error = new CalcValue(FormulaError.ValueError);
					return error;
				
			}
		}
		
		[JavaFlags(17)]
		public Reference evaluate(CalcValue value)
		{
			return this;
		}
		
		[JavaFlags(17)]
		public int getColCount()
		{
			// Bounds are inclusive, so columns 2 to 4 give a count of 3.
			return endCol - startCol + 1;
		}
		
		[JavaFlags(17)]
		public int getEndCol()
		{
			return endCol;
		}
		
		[JavaFlags(17)]
		public int getEndRow()
		{
			return endRow;
		}
		
		[JavaFlags(17)]
		public int getRowCount()
		{
			return endRow - startRow + 1;
		}
		
		[JavaFlags(17)]
		public int getSheet()
		{
			return sheetIndex;
		}
		
		[JavaFlags(17)]
		public int getSheetIndex()
		{
			return sheetIndex;
		}
		
		[JavaFlags(17)]
		public int getStartCol()
		{
			return startCol;
		}
		
		[JavaFlags(17)]
		public int getStartRow()
		{
			return startRow;
		}
		
		[JavaFlags(17)]
		public int getType()
		{
			// Order matters: a one-row block with column 0 at both ends is classed 4 before the
			// single-cell test runs, so it never counts as shape 0. Likewise, a one-column block
			// with row 0 at both ends gives 5.
			if (startCol == 0 && endCol == 0 && startRow == endRow)
			{
				return 4;
			}
			
			if (startRow == 0 && endRow == 0 && startCol == endCol)
			{
				return 5;
			}
			
			if (startCol == 0 && endCol == 0)
			{
				return 6;
			}
			
			if (startRow == 0 && endRow == 0)
			{
				return 7;
			}
			
			if (startCol == endCol && startRow == endRow)
			{
				return 0;
			}
			
			if (startCol == endCol)
			{
				return 2;
			}
			
			if (startRow == endRow)
			{
				return 1;
			}
			
			return 3;
		}
		
		[JavaFlags(4)]
		protected internal virtual Worksheet SheetRef()
		{
			return sheet;
		}
		
		[JavaFlags(17)]
		public void setSheet(int index)
		{
			sheetIndex = index;
		}
		
		[JavaFlags(17)]
		public void setSheetIndex(int index)
		{
			sheetIndex = index;
		}
		
		[JavaFlags(17)]
		public override sealed System.String ToString()
		{
			System.Text.StringBuilder text = new System.Text.StringBuilder(System.Convert.ToString(sheetIndex));
			// Writes sheetIndex followed by start column, start row, end column and end row; sheet
			// 0 with columns 2 to 3 and rows 5 to 9 gives "0(2, 5, 3, 9)".
			return text.Append("(").Append((int) startCol).Append(", ").Append(startRow).Append(", ").Append((int) endCol).Append(", ").Append(endRow).Append(")").ToString();
		}
	}
}
