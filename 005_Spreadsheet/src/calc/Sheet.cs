/*
 * Holds one worksheet's cells in a per-column array of IntTable objects keyed by row, creating
 * column tables and cells lazily, so most reads through FindCell or EnsureCell can add empty
 * entries. Range fills, single-cell setters and value reads all pass through those two lookups.
 * The single-cell setters keep a shallow clone of a cell's value in cellBackups the first time the
 * cell is written, which RestoreBackups and RestoreBackup copy back later. Setters that replace a
 * formula throw OverwriteCellFormulaException after applying the change unless the workbook's
 * IgnoreFormulaOverwrite is set, and otherwise notify the workbook through CellChanged.
 */
using System;
using com.ms.vjsharp.cor;
namespace Spreadsheet.calc
{
	
	[JavaFlags(32)]
	public class Sheet
	{
		private const long serialVersionUID = 8179815307362540121L;
		
		[JavaFlags(28)]
		protected internal const short MaxColumns = 256;
		
		[JavaFlags(28)]
		protected internal const int MaxRows = 65536;
		private const char FirstColumnLetter = 'A';
		
		[JavaFlags(4)]
		protected internal IntTable[] columns;
		private int index;
		private string name;
		private int minRow;
		private int minColumn;
		private int maxRow;
		private int maxColumn;
		
		[JavaFlags(4)]
		protected internal EvalContext workbook;
		
		[JavaFlags(4)]
		protected internal java.util.Hashtable cellBackups;
		private const int ModeNone = 0;
		private const int ModeManual = 1;
		private const int ModeAuto = 2;
		
		[JavaFlags(28)]
		protected internal const int ModeManualAuto = 3;
		private bool autoCalc;
		private bool manualCalc;
		
		public Sheet(EvalContext context, int sheetIndex, string sheetName, int firstRow, int firstColumn, int lastRow, int lastColumn, int mode)
		{
			// 257 slots let column indexes 0 through MaxColumns (256) index the array directly; a
			// larger index throws IndexOutOfRangeException.
			columns = new IntTable[257];
			cellBackups = new java.util.Hashtable();
			// These defaults remain in effect when SetMode receives a mode other than 0 to 3.
			autoCalc = (true);
			manualCalc = (false);
			workbook = context;
			index = sheetIndex;
			name = sheetName;
			minRow = firstRow;
			minColumn = firstColumn;
			maxRow = lastRow;
			maxColumn = lastColumn;
			SetMode(mode);
		}
		
		[JavaFlags(20)]
		protected internal Cell GetOrCreateCell(int row, int column)
		{
			// FindCell has already created columns[column] if it was missing, so the PutCell call
			// below never meets a null table.
			Cell cell = FindCell(row, column);
			if (cell == null)
			{
				cell = new Cell(this, row, column);
				columns[column].PutCell(row, cell);
			}
			return cell;
		}
		
		[JavaFlags(20)]
		protected internal Cell GetOrCreateFormattedCell(int row, int column, int kind, string text)
		{
			Cell cell = FindCell(row, column);
			if (cell == null)
			{
				cell = new Cell(this, row, column);
				columns[column].PutCell(row, cell);
			}
			// Content is set on found and newly created cells alike.
			cell.SetContent(kind, text);
			return cell;
		}
		
		[JavaFlags(20)]
		protected internal void SetRangeStyledText(int startRow, int startColumn, int endRow, int endColumn, int flags, string text, Style style)
		{
			// Bit 8 of flags selects a shared formula built from text; without it, the text and
			// flags go to FillRangeText.
			if ((flags & 8) == 8)
			{
				SharedFormula formula = new SharedFormula(text);
				FillRangeContent(startRow, startColumn, endRow, endColumn, (ICellContent) formula, style);
			}
			else
				FillRangeText(startRow, startColumn, endRow, endColumn, flags, text, style);
		}
		
		[JavaFlags(20)]
		protected internal void SetRangeCell(int startRow, int startColumn, int endRow, int endColumn, ICellContent content, Style style)
		{
			FillRangeContent(startRow, startColumn, endRow, endColumn, content, style);
		}
		
		[JavaFlags(20)]
		protected internal void ForEachRowCell(OperandList values, int column, int startRow, int endRow)
		{
			IntTable table = columns[column];
			if (table == null)
			{
				table = new IntTable();
				columns[column] = table;
			}
			for (int row = startRow; row <= endRow; row++)
			{
				Cell cell = table.GetCell(row);
				if (cell == null)
				{
					cell = new Cell(this, row, column);
					table.PutCell(row, cell);
				}
				values.Add(cell.GetCellValue());
			}
		}
		
		private void FillRangeText(int startRow, int startColumn, int endRow, int endColumn, int flags, string text, Style style)
		{
			for (int row = startRow; row <= endRow; row++)
			{
				for (int column = startColumn; column <= endColumn; column++)
				{
					Cell cell = FindCell(row, column);
					if (cell == null)
					{
						// New cells take flags and text through the constructor, existing ones
						// through SetContent; a null style leaves the cell's current style
						// untouched.
						cell = new Cell(this, row, column, flags, text);
						columns[column].PutCell(row, cell);
					}
					else
						cell.SetContent(flags, text);
					if (style != null)
						cell.SetStyle(style);
				}
			}
		}
		
		private void FillRangeContent(int startRow, int startColumn, int endRow, int endColumn, ICellContent content, Style style)
		{
			for (int row = startRow; row <= endRow; row++)
			{
				for (int column = startColumn; column <= endColumn; column++)
				{
					Cell cell = FindCell(row, column);
					if (cell == null)
					{
						cell = new Cell(this, row, column);
						columns[column].PutCell(row, cell);
					}
					// A FormulaValue is copied into a fresh instance for each cell so the cells do
					// not share one value object; any other content is assigned to every cell as
					// the same instance.
					if (content is FormulaValue)
					{
						FormulaValue value = new FormulaValue();
						value.CopyFrom((FormulaValue) content);
						cell.Value = value;
					}
					else
						cell.Formula = content;
					if (style != null)
						cell.SetStyle(style);
				}
			}
		}
		
		[JavaFlags(4)]
		protected internal virtual void ReleaseCells()
		{
			for (int count = columns.Length, i = 0; i < count; i++)
			{
				IntTable table = columns[i];
				if (table != null)
				{
					java.util.Enumeration cells = table.GetEntries();
					while (cells.hasMoreElements())
					{
						Cell cell = (Cell) cells.nextElement();
						cell.dispose();
					}
				}
			}
			columns = null;
			name = null;
			workbook = null;
			if (cellBackups != null)
				cellBackups.clear();
			cellBackups = null;
		}
		
		[JavaFlags(20)]
		protected internal bool IsCellFlagged(int row, int column)
		{
			// EnsureCell creates a missing cell, so querying an empty position adds it.
			Cell cell = EnsureCell(row, column);
			return cell.AsBoolean();
		}
		
		[JavaFlags(20)]
		protected internal Cell EnsureCell(int row, int column)
		{
			IntTable table;
			Cell cell = null;
			table = columns[column];
			if (table != null)
			{
				cell = table.GetCell(row);
			}
			else
			{
				table = new IntTable();
				columns[column] = table;
			}
			if (cell == null)
			{
				cell = new Cell(this, row, column);
				table.PutCell(row, cell);
			}
			return cell;
		}
		
		private Cell FindCell(int row, int column)
		{
			// The column table is created even when the cell is absent, so a lookup alone makes
			// that column count for GetMaxColumnIndex and GetFirstColumnIndex.
			IntTable table = columns[column];
			if (table == null)
			{
				table = new IntTable();
				columns[column] = table;
			}
			return table.GetCell(row);
		}
		
		[JavaFlags(4)]
		protected internal virtual int GetCellKind(int row, int column)
		{
			// Nothing is created here: a missing column or cell gives 0, a formula gives -1, and
			// otherwise the value's kind maps by position, e.g. 8 gives 3 and 16 gives 4, with
			// unlisted kinds also giving 0.
			Cell cell = null;
			IntTable table = columns[column];
			if (table != null)
			{
				cell = table.GetCell(row);
			}
			if (cell == null)
				return 0;
			if (cell.HasFormula())
				return - 1;
			int kind = cell.Value.GetKind();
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
					return 0;
				
			}
		}
		
		public virtual int GetMaxColumnIndex()
		{
			// Returns the highest index holding a column table, or 1 when none exists; tables
			// created by lookups count too.
			int result = 1;
			for (int count = columns.Length, i = 0; i < count; i++)
			{
				if (columns[i] != null)
					result = i;
			}
			return result;
		}
		
		public virtual int GetMaxRowIndex()
		{
			// Scans every row key of every column; 1 is the floor and also the result for an empty
			// sheet.
			int result = 1;
			for (int count = columns.Length, i = 0; i < count; i++)
			{
				IntTable table = columns[i];
				if (table != null)
				{
					java.util.Enumeration keys = table.GetKeys();
					while (keys.hasMoreElements())
					{
						int row = ((java.lang.Integer) keys.nextElement()).intValue();
						if (row > result)
						{
							result = row;
						}
					}
				}
			}
			return result;
		}
		
		public virtual int GetFirstColumnIndex()
		{
			// Returns the first index holding a column table, or 1 if there is none.
			for (int count = columns.Length, i = 0; i < count; i++)
			{
				if (columns[i] != null)
					return i;
			}
			return 1;
		}
		
		public virtual int GetMinRowIndex()
		{
			int result = System.Int32.MaxValue;
			for (int count = columns.Length, i = 0; i < count; i++)
			{
				IntTable table = columns[i];
				if (table != null)
				{
					java.util.Enumeration keys = table.GetKeys();
					while (keys.hasMoreElements())
					{
						int row = ((java.lang.Integer) keys.nextElement()).intValue();
						// Row 1 ends the scan early; with no keys at all, result stays at
						// Int32.MaxValue and 1 is returned.
						if (row == 1)
							return row;
						else if (row < result)
							result = row;
					}
				}
			}
			if (result == System.Int32.MaxValue)
				return 1;
			return result;
		}
		
		[JavaFlags(20)]
		protected internal string GetCellFormattedText(int row, int column)
		{
			string text = "";
			// EnsureCell adds a missing cell, so the text then comes from a new empty cell.
			Cell cell = EnsureCell(row, column);
			text = cell.GetFormattedText();
			return text;
		}
		
		[JavaFlags(17)]
		public string GetName()
		{
			return name;
		}
		
		[JavaFlags(20)]
		protected internal double GetCellNumber(int row, int column)
		{
			Cell cell = EnsureCell(row, column);
			return cell.AsNumber();
		}
		
		[JavaFlags(17)]
		public Range GetRange(int startRow, int startColumn, int endRow, int endColumn)
		{
			Range range = new Range(this, startRow, startColumn, endRow, endColumn);
			return range;
		}
		
		[JavaFlags(20)]
		protected internal Range CreateRange(Cell first, Cell last)
		{
			Range range = new Range(first, last);
			return range;
		}
		
		[JavaFlags(17)]
		public string GetDisplayName()
		{
			return TextSanitizer.StripFormulaChars(name);
		}
		
		[JavaFlags(20)]
		protected internal Sheet GetSheetByIndex(int sheetIndex)
		{
			// Lookups across sheets are delegated to the owning workbook.
			return workbook.GetSheetByIndex(sheetIndex);
		}
		
		[JavaFlags(20)]
		protected internal Sheet GetSheetByName(string sheetName)
		{
			return workbook.GetSheetByName(sheetName);
		}
		
		[JavaFlags(17)]
		public int GetIndex()
		{
			return index;
		}
		
		[JavaFlags(20)]
		protected internal void WriteXml(java.lang.StringBuffer xml)
		{
			string escapedName = WorkbookXmlWriter.EscapeXml(name);
			// Writes the sheet element with the escaped name in n and the index in p, then each
			// stored cell column by column, skipping cells that have a formula.
			xml.append("\t<sheet n=\"" + escapedName + "\" p=\"" + index + "\">\r\n");
			for (int count = columns.Length, i = 0; i < count; i++)
			{
				IntTable table = columns[i];
				if (table != null)
				{
					java.util.Enumeration cells = table.GetEntries();
					while (cells.hasMoreElements())
					{
						Cell cell = (Cell) cells.nextElement();
						if (!cell.HasFormula())
							cell.WriteXml(xml, true);
					}
				}
			}
			xml.append("\t</sheet>\r\n");
		}
		
		public virtual int GetMaxColumn()
		{
			return maxColumn;
		}
		
		public virtual int GetMaxRow()
		{
			return maxRow;
		}
		
		public virtual int GetMinColumn()
		{
			return minColumn;
		}
		
		public virtual int GetMinRow()
		{
			return minRow;
		}
		
		[JavaFlags(20)]
		protected internal string GetCellText(int row, int column)
		{
			string text = "";
			Cell cell = EnsureCell(row, column);
			text = cell.GetText();
			return text;
		}
		
		[JavaFlags(17)]
		public FormulaValue CreateFormula(int row, int column)
		{
			// Ensures the cell exists, then sets the flag on the value GetCellValue returns before
			// handing it back.
			FormulaValue value = EnsureCell(row, column).GetCellValue();
			value.SetFlag(true);
			return value;
		}
		
		[JavaFlags(17)]
		public FormulaValue CreateFormulaInSheet(int sheetIndex, int row, int column)
		{
			// Like CreateFormula, but the cell is ensured on the sheet the workbook finds by
			// index.
			FormulaValue value = GetSheetByIndex(sheetIndex).EnsureCell(row, column).GetCellValue();
			value.SetFlag(true);
			return value;
		}
		
		[JavaFlags(4)]
		protected internal virtual bool IsManualCalc()
		{
			return manualCalc;
		}
		
		[JavaFlags(4)]
		protected internal virtual bool IsAutoCalc()
		{
			return autoCalc;
		}
		
		[JavaFlags(20)]
		protected internal void RestoreBackups()
		{
			// Keys are the Cell objects that were written; each is fetched again by row and column
			// through EnsureCell, so the value lands in whatever cell now holds that position.
			// Backups are not removed, so a second restore reapplies the same values.
			java.util.Enumeration keys = cellBackups.keys();
			while (keys.hasMoreElements())
			{
				Cell backedUp = (Cell) keys.nextElement();
				Cell cell = EnsureCell(backedUp.GetRow(), backedUp.GetColumn());
				FormulaValue backup = (FormulaValue) cellBackups.get(backedUp);
				cell.SetValueFrom(backup);
			}
		}
		
		[JavaFlags(20)]
		protected internal void RestoreBackup(int row, int column)
		{
			java.util.Enumeration keys = cellBackups.keys();
			while (keys.hasMoreElements())
			{
				Cell backedUp = (Cell) keys.nextElement();
				// Linear scan over all backups; only the first match is restored.
				if (backedUp.GetRow() == row && backedUp.GetColumn() == column)
				{
					Cell cell = EnsureCell(backedUp.GetRow(), backedUp.GetColumn());
					FormulaValue backup = (FormulaValue) cellBackups.get(backedUp);
					cell.SetValueFrom(backup);
					break;
				}
			}
		}
		
		[JavaFlags(20)]
		protected internal void SetBooleanValue(int row, int column, bool value)
		{
			Cell cell = EnsureCell(row, column);
			// Only the first write to a cell is backed up, so the backup keeps the value from
			// before that first change across later writes; MemberwiseClone makes a shallow copy.
			if (!cellBackups.containsKey(cell))
			{
				cellBackups.put(cell, cell.GetCellValue().MemberwiseClone());
			}
			// When overwrites are not ignored, the formula is still cleared and the new value
			// stored before throwing, and CellChanged is skipped; writing true at (3, 2) on a
			// sheet named S yields a message ending in "S(3, 2) true".
			if (!workbook.IgnoreFormulaOverwrite && cell.HasFormula())
			{
				cell.ClearFormula();
				cell.SetBoolResult(value);
				java.lang.StringBuffer message = new java.lang.StringBuffer("Warning: overwrote a formula cell with a boolean value: ");
				OverwriteCellFormulaException exception = new OverwriteCellFormulaException(message.append(name).append("(" + row + ", " + column + ") ").append(value).ToString());
				throw exception;
			}
			cell.ClearFormula();
			cell.SetBoolResult(value);
			workbook.CellChanged();
		}
		
		private void SetMode(int mode)
		{
			// Mode 0 turns both flags off, 1 sets manual only, 2 auto only and 3 both
			// (ModeManualAuto); any other value leaves the current flags unchanged.
			switch (mode)
			{
				
				case 0: 
					manualCalc = (false);
					autoCalc = (false);
					break;
				
				case 1: 
					manualCalc = (true);
					autoCalc = (false);
					break;
				
				case 2: 
					manualCalc = (false);
					autoCalc = (true);
					break;
				
				case 3: 
					manualCalc = (true);
					autoCalc = (true);
					break;
				}
		}
		
		[JavaFlags(20)]
		protected internal void SetNumber(int row, int column, double value)
		{
			Cell cell = EnsureCell(row, column);
			// Same first-write backup and formula-overwrite handling as SetBooleanValue, storing a
			// number.
			if (!cellBackups.containsKey(cell))
			{
				cellBackups.put(cell, cell.GetCellValue().MemberwiseClone());
			}
			if (!workbook.IgnoreFormulaOverwrite && cell.HasFormula())
			{
				cell.ClearFormula();
				cell.SetNumber(value);
				java.lang.StringBuffer message = new java.lang.StringBuffer("Warning: overwrote a formula cell with a number: ");
				OverwriteCellFormulaException exception = new OverwriteCellFormulaException(message.append(name).append("(" + row + ", " + column + ") ").append(value).ToString());
				throw exception;
			}
			cell.ClearFormula();
			cell.SetNumber(value);
			workbook.CellChanged();
		}
		
		[JavaFlags(4)]
		protected internal virtual void Reinitialize(int sheetIndex, string sheetName, int firstRow, int firstColumn, int lastRow, int lastColumn, int mode)
		{
			// Resets index, name, bounds and mode but keeps the existing cells and backups.
			index = sheetIndex;
			name = sheetName;
			minRow = firstRow;
			minColumn = firstColumn;
			maxRow = lastRow;
			maxColumn = lastColumn;
			SetMode(mode);
		}
		
		[JavaFlags(20)]
		protected internal void SetText(int row, int column, string text)
		{
			Cell cell = EnsureCell(row, column);
			// Same first-write backup and formula-overwrite handling as SetBooleanValue, storing
			// text through SetText.
			if (!cellBackups.containsKey(cell))
			{
				cellBackups.put(cell, cell.GetCellValue().MemberwiseClone());
			}
			if (!workbook.IgnoreFormulaOverwrite && cell.HasFormula())
			{
				cell.ClearFormula();
				cell.SetText(text);
				java.lang.StringBuffer message = new java.lang.StringBuffer("Warning: overwrote a formula cell with text: ");
				OverwriteCellFormulaException exception = new OverwriteCellFormulaException(message.append(name).append("(" + row + ", " + column + ") ").append(text).ToString());
				throw exception;
			}
			cell.ClearFormula();
			cell.SetText(text);
			workbook.CellChanged();
		}
		
		[JavaFlags(20)]
		protected internal void SetValue(int row, int column, string text)
		{
			Cell cell = EnsureCell(row, column);
			// Same first-write backup and formula-overwrite handling as SetBooleanValue, storing
			// text through SetValue.
			if (!cellBackups.containsKey(cell))
			{
				cellBackups.put(cell, cell.GetCellValue().MemberwiseClone());
			}
			if (!workbook.IgnoreFormulaOverwrite && cell.HasFormula())
			{
				cell.ClearFormula();
				cell.SetValue(text);
				java.lang.StringBuffer message = new java.lang.StringBuffer("Warning: overwrote a formula cell with a value: ");
				OverwriteCellFormulaException exception = new OverwriteCellFormulaException(message.append(name).append("(" + row + ", " + column + ") ").append(text).ToString());
				throw exception;
			}
			cell.ClearFormula();
			cell.SetValue(text);
			workbook.CellChanged();
		}
		
		[JavaFlags(20)]
		protected internal void SetFormula(int row, int column, FormulaValue value)
		{
			// Backs up like the other setters but has no formula-overwrite check; the cell is then
			// set from the given FormulaValue.
			Cell cell = EnsureCell(row, column);
			if (!cellBackups.containsKey(cell))
			{
				cellBackups.put(cell, cell.GetCellValue().MemberwiseClone());
			}
			cell.SetValueFrom(value);
			workbook.CellChanged();
		}
		
		[JavaFlags(4)]
		protected internal virtual void SetAutoCalc(bool enabled)
		{
			autoCalc = enabled;
		}
		
	}
}
