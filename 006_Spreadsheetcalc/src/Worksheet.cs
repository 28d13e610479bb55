/*
 * Stores one sheet's cells sparsely: each column slot holds a hash table of that column's cells
 * keyed by row, and tables and cells are created on demand, even by reads. The value setters save
 * a copy of a cell's value into originalCells the first time it changes, and RestoreCells later
 * writes those copies back; each completed set raises the workbook revision. When the workbook
 * disallows formula overwrite, setting a formula cell still replaces the formula, then throws
 * OverwriteCellFormulaException without raising the revision. After ReleaseCells drops the shared
 * tables, cell access fails.
 */
using System;
using System.Collections;
namespace Spreadsheet.calc
{
	public class Worksheet
	{
protected internal const short MaxColumnCount = 256;

protected internal const int MaxRowCount = 65536;

/// <summary>
/// Indexed directly by column number; a null slot means no table exists for that column yet. The
/// constructor allocates 257 slots, so indices 0 through 256 are usable.
/// </summary>
protected internal KdHashtable[] columns;

private int sheetIndex;

private System.String name;

private int rowCount;

private int columnCount;

private int rowOffset;

private int columnOffset;

protected internal Workbook workbook;

/// <summary>
/// Maps a Cell to a copy of its value from before its first change through a setter; later changes
/// leave the saved copy alone.
/// </summary>
protected internal java.util.Hashtable originalCells;

public Worksheet(Workbook owner, int index, System.String sheetName, int rows, int cols, int rowOff, int colOff)
{
columns = new KdHashtable[257];
originalCells = new java.util.Hashtable();
workbook = owner;
sheetIndex = index;
name = sheetName;
rowCount = rows;
columnCount = cols;
rowOffset = rowOff;
columnOffset = colOff;
}

/// <summary>
/// Keeps one Cell object per position: if the row is already filled, the new content is copied into
/// the existing object and that object is returned; otherwise the new cell is stored and returned.
/// </summary>
protected internal Cell AddCell(int row, int column, int type, System.String text)
{
				Cell newCell;
				KdHashtable columnCells;
			{
				Cell created = new Cell(this, row, column, type, text);
				newCell = created;
			}
				columnCells = columns[column];
				if (columnCells == null)
				{
					KdHashtable table = new KdHashtable();
					columnCells = table;
						columns[column] = columnCells;
					}
				{
						Cell existing = columnCells.Get(row);
					if (existing != null)
					{
								existing.CopyFrom(newCell);
								return existing;
						}
				}
				columnCells.Put(row, newCell);
				return newCell;
		}

/// <summary>
/// Bounds are inclusive, so rows 2..4 by columns 1..2 fill 6 cells. When type has bit 8 set, the
/// text is parsed once and the same evaluator is given to every cell. Existing cells are updated
/// through CopyFrom, as in AddCell.
/// </summary>
protected internal void FillCells(int firstRow, int firstColumn, int lastRow, int lastColumn, int type, System.String text, Style style)
{
				IEvaluator formula = null;
				if ((type & 8) == 8)
				{
						formula = FormulaParser.Parse(text);
				}
				for (int row = firstRow; row <= lastRow; ++row)
				{
						for (int column = firstColumn; column <= lastColumn; ++column)
						{
								Cell cell;
								if (formula != null)
								{
										cell = new Cell(this, row, column);
										cell.formula = formula;
								}
								else
								{
										cell = new Cell(this, row, column, type, text);
								}
								if (style != null)
								{
				cell.SetStyle(style);
								}
								KdHashtable columnCells = columns[column];
								if (columnCells == null)
								{
KdHashtable table = new KdHashtable();
columnCells = table;
columns[column] = columnCells;
								}
								Cell existing = columnCells.Get(row);
								if (existing != null)
								{
				existing.CopyFrom(cell);
			}
								else
								{
				columnCells.Put(row, cell);
				}
						}
				}
		}

/// <summary>
/// Adds one value per row from firstRow to lastRow inclusive, in row order, and creates empty cells
/// where none exist; if lastRow is below firstRow, nothing is added, but the column table is still
/// created.
/// </summary>
protected internal void ApplyToCells(ItemList list, int column, int firstRow, int lastRow)
{
				KdHashtable columnCells = columns[column];
				if (columnCells == null)
				{
						columnCells = new KdHashtable();
						columns[column] = columnCells;
				}
				for (int row = firstRow; row <= lastRow; ++row)
				{
						Cell cell = columnCells.Get(row);
						if (cell == null)
						{
								cell = new Cell(this, row, column);
								columnCells.Put(row, cell);
						}
						CalcValue value = cell.GetMarkedValue();
						list.Add(value);
				}
		}

/// <summary>
/// Afterwards columns, workbook and originalCells are null, so methods that read them fail.
/// </summary>
protected internal virtual void ReleaseCells()
{
				int count = columns.Length;
				for (int column = 0; column < count; ++column)
				{
						KdHashtable columnCells = columns[column];
						if (columnCells != null)
						{
								java.util.Enumeration cells = columnCells.GetKeys();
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
				if (originalCells != null)
				{
						originalCells.clear();
				}
				originalCells = null;
		}

protected internal bool IsCellTrue(int row, int column)
{
				Cell cell = this.GetOrCreateCell(row, column);
				return cell.IsTrue();
		}

/// <summary>
/// Because this creates the cell and its column table, reads through GetText, GetNumber,
/// IsCellTrue, GetFormula and GetCell make a position count as used for the first/last-used
/// queries.
/// </summary>
protected internal Cell GetOrCreateCell(int row, int column)
{
				KdHashtable columnCells;
				Cell cell = null;
			columnCells = columns[column];
			if (columnCells != null)
			{
				cell = columnCells.Get(row);
			}
			else
			{
				columnCells = new KdHashtable();
				columns[column] = columnCells;
			}
				if (cell == null)
				{
						cell = new Cell(this, row, column);
						columnCells.Put(row, cell);
				}
				return cell;
		}

/// <summary>
/// Never creates a cell. No cell gives 0, a formula gives -1, value types 2, 4, 8 and 16 give 1 to
/// 4, and any other type gives 0.
/// </summary>
protected internal virtual int GetCellType(int row, int column)
{
				Cell cell = null;
				KdHashtable columnCells = columns[column];
				if (columnCells != null)
				{
						cell = columnCells.Get(row);
				}
				if (cell == null)
				{
						return 0;
				}
				if (cell.HasFormula())
				{
						return -1;
				}
				int valueType = cell.value.GetValueType();
				switch (valueType)
				{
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

/// <summary>
/// Highest column index whose slot holds a table, even an empty one; with no tables the result is
/// 1, and with only slot 0 filled it is 0.
/// </summary>
public virtual int LastUsedColumn()
{
				int last = 1;
				for (int count = columns.Length, column = 0; column < count; ++column)
				{
						if (columns[column] != null)
						{
								last = column;
						}
				}
				return last;
		}

/// <summary>
/// Largest row number found in any column, never less than 1, so an empty sheet reports 1.
/// </summary>
public virtual int LastUsedRow()
{
				int last = 1;
				for (int count = columns.Length, column = 0; column < count; ++column)
				{
						KdHashtable columnCells = columns[column];
						if (columnCells != null)
						{
								java.util.Enumeration rows = columnCells.GetElements();
								while (rows.hasMoreElements())
								{
										int row = ((java.lang.Integer) rows.nextElement()).intValue();
										if (row > last)
										{
												last = row;
										}
								}
						}
				}
				return last;
		}

/// <summary>
/// Lowest column index that holds a table, or 1 when there is none.
/// </summary>
public virtual int FirstUsedColumn()
{
				for (int count = columns.Length, column = 0; column < count; ++column)
				{
						if (columns[column] != null)
						{
								return column;
						}
				}
				return 1;
		}

/// <summary>
/// Smallest row number across all columns; meeting row 1 ends the search at once, and with no rows
/// the result is 1.
/// </summary>
public virtual int FirstUsedRow()
{
				int first = System.Int32.MaxValue;
				for (int count = columns.Length, column = 0; column < count; ++column)
				{
						KdHashtable columnCells = columns[column];
						if (columnCells != null)
						{
								java.util.Enumeration rows = columnCells.GetElements();
								while (rows.hasMoreElements())
								{
										int row = ((java.lang.Integer) rows.nextElement()).intValue();
										if (row == 1)
										{
												return row;
										}
										else if (row < first)
										{
												first = row;
										}
								}
						}
				}
				if (first == System.Int32.MaxValue)
				{
						return 1;
				}
				return first;
		}

protected internal System.String GetText(int row, int column)
{
				System.String text = "";
				Cell cell = this.GetOrCreateCell(row, column);
				text = cell.GetFormattedText();
				return text;
		}

public System.String Name()
{
				return name;
		}

protected internal double GetNumber(int row, int column)
{
				Cell cell = this.GetOrCreateCell(row, column);
				return cell.GetNumber();
		}

public Range CreateRange(int firstRow, int firstColumn, int lastRow, int lastColumn)
{
			Range range;
			{
				Range created = new Range(this, firstRow, firstColumn, lastRow, lastColumn);
				range = created;
			}
				return range;
		}

protected internal Range CreateRange(Cell first, Cell last)
{
				Range range = new Range(first, last);
				return range;
		}

protected internal Worksheet GetSheet(int index)
{
				return workbook.GetSheetByIndex(index);
		}

protected internal Worksheet GetSheet(System.String sheetName)
{
				return workbook.GetSheetByName(sheetName);
		}

public int Index()
{
				return sheetIndex;
		}

protected internal void AppendXml(java.lang.StringBuffer buffer)
{
				buffer.append("\t");
				// Only cells without a formula are written. The sheet name is XML-escaped.
				buffer.append("<sheet n=\"").append(XmlWorkbookWriter.EscapeXml(name)).append("\" p=\"").append(sheetIndex).append("\">\r\n");
				// Columns are written in ascending order, and each column's cells in the order its
				// table enumerates them.
				for (int count = columns.Length, column = 0; column < count; ++column)
				{
						KdHashtable columnCells = columns[column];
						if (columnCells != null)
						{
								java.util.Enumeration cells = columnCells.GetKeys();
								while (cells.hasMoreElements())
								{
										Cell cell = (Cell) cells.nextElement();
										if (!cell.HasFormula())
										{
												cell.AppendXml(buffer, true);
										}
								}
						}
				}
				buffer.append("\t");
				buffer.append("</sheet>\r\n");
		}

public virtual int GetColumnOffset()
{
				return columnOffset;
		}

public virtual int GetRowOffset()
{
				return rowOffset;
		}

public virtual int GetColumnCount()
{
				return columnCount;
		}

public virtual int GetRowCount()
{
				return rowCount;
		}

protected internal System.String GetFormula(int row, int column)
{
				System.String text = "";
				Cell cell = this.GetOrCreateCell(row, column);
				text = cell.GetText();
				return text;
		}

/// <summary>
/// Flags the cell's marked value as evaluated before returning it; an empty position gets a new
/// cell first.
/// </summary>
public CalcValue GetCell(int row, int column)
{
				CalcValue value = this.GetOrCreateCell(row, column).GetMarkedValue();
				value.SetEvaluated(true);
				return value;
		}

public CalcValue GetCellOfSheet(int sheet, int row, int column)
{
				CalcValue value = this.GetSheet(sheet).GetOrCreateCell(row, column).GetMarkedValue();
				value.SetEvaluated(true);
				return value;
		}

/// <summary>
/// Each saved value goes to whatever cell now holds the saved cell's row and column. The map is not
/// emptied, and the revision is not raised.
/// </summary>
protected internal void RestoreCells()
{
				java.util.Enumeration keys = originalCells.keys();
				while (keys.hasMoreElements())
				{
						Cell original = (Cell) keys.nextElement();
						Cell cell = this.GetOrCreateCell(original.GetRowIndex(), original.GetColumnIndex());
						CalcValue value = (CalcValue) originalCells.get(original);
						cell.SetValueResult(value);
				}
		}

protected internal void SetBoolean(int row, int column, bool value)
{
				Cell cell = this.GetOrCreateCell(row, column);
				// The pre-change value is saved only on the first change to this cell.
				if (!originalCells.containsKey(cell))
				{
						originalCells.put(cell, cell.GetMarkedValue().MemberwiseClone());
				}
			// With overwrite disallowed, the formula is still cleared and the value stored before
			// the throw, so the cell changes but the revision does not. The message ends with
			// name(row, column) value.
			if (!workbook.allowFormulaOverwrite && cell.HasFormula())
			{
				cell.ClearFormula();
				cell.SetBoolResult(value);
				java.lang.StringBuffer message = new java.lang.StringBuffer("Warning: overwrote a formula cell with a boolean value: ");
					OverwriteCellFormulaException error = new OverwriteCellFormulaException(message.append(name).append("(").append(row).append(", ").append(column).append(") ").append(value).ToString());
				throw error;
			}
				cell.ClearFormula();
				cell.SetBoolResult(value);
				workbook.IncrementRevision();
		}

protected internal void SetNumber(int row, int column, double value)
{
				// Same steps as SetBoolean, storing a number.
				Cell cell = this.GetOrCreateCell(row, column);
				if (!originalCells.containsKey(cell))
				{
						originalCells.put(cell, cell.GetMarkedValue().MemberwiseClone());
				}
			if (!workbook.allowFormulaOverwrite && cell.HasFormula())
			{
				cell.ClearFormula();
				cell.SetNumberResult(value);
				java.lang.StringBuffer message = new java.lang.StringBuffer("Warning: overwrote a formula cell with a number: ");
					OverwriteCellFormulaException error = new OverwriteCellFormulaException(message.append(name).append("(").append(row).append(", ").append(column).append(") ").append(value).ToString());
				throw error;
			}
				cell.ClearFormula();
				cell.SetNumberResult(value);
				workbook.IncrementRevision();
		}

/// <summary>
/// Changes only the stored index, name, sizes and offsets; the cell tables are left as they are.
/// </summary>
protected internal virtual void SetDimensions(int index, System.String sheetName, int rows, int cols, int rowOff, int colOff)
{
				sheetIndex = index;
				name = sheetName;
				rowCount = rows;
				columnCount = cols;
				rowOffset = rowOff;
				columnOffset = colOff;
		}

protected internal void SetText(int row, int column, System.String text)
{
				// Same steps as SetBoolean, storing text as a text result.
				Cell cell = this.GetOrCreateCell(row, column);
				if (!originalCells.containsKey(cell))
				{
						originalCells.put(cell, cell.GetMarkedValue().MemberwiseClone());
				}
			if (!workbook.allowFormulaOverwrite && cell.HasFormula())
			{
				cell.ClearFormula();
				cell.SetTextResult(text);
				java.lang.StringBuffer message = new java.lang.StringBuffer("Warning: overwrote a formula cell with text: ");
					OverwriteCellFormulaException error = new OverwriteCellFormulaException(message.append(name).append("(").append(row).append(", ").append(column).append(") ").append(text).ToString());
				throw error;
			}
				cell.ClearFormula();
				cell.SetTextResult(text);
				workbook.IncrementRevision();
		}

protected internal void SetValue(int row, int column, System.String text)
{
				// Same steps as SetBoolean, except the text goes through Cell.SetValue instead of
				// a typed result setter.
				Cell cell = this.GetOrCreateCell(row, column);
				if (!originalCells.containsKey(cell))
				{
						originalCells.put(cell, cell.GetMarkedValue().MemberwiseClone());
				}
			if (!workbook.allowFormulaOverwrite && cell.HasFormula())
			{
				cell.ClearFormula();
				cell.SetValue(text);
				java.lang.StringBuffer message = new java.lang.StringBuffer("Warning: overwrote a formula cell with a value: ");
					OverwriteCellFormulaException error = new OverwriteCellFormulaException(message.append(name).append("(").append(row).append(", ").append(column).append(") ").append(text).ToString());
				throw error;
			}
				cell.ClearFormula();
				cell.SetValue(text);
				workbook.IncrementRevision();
		}

protected internal void SetCell(int row, int column, CalcValue value)
{
				// Unlike the other setters, this neither checks nor clears a formula and never
				// throws for overwrite; it saves the original value and stores the given one.
				Cell cell = this.GetOrCreateCell(row, column);
				if (!originalCells.containsKey(cell))
				{
						originalCells.put(cell, cell.GetMarkedValue().MemberwiseClone());
				}
				cell.SetValueResult(value);
				workbook.IncrementRevision();
		}
}
}
