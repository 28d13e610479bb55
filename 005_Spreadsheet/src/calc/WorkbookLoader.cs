/*
 * Builds an EvalContext from workbook XML by passing itself to XmlParser.ParseString, which calls
 * ReadRecord once per element. Records depend on earlier ones. The workbook element must come
 * first, because every later branch uses book. Fonts must come before the styles that name them.
 * Each sheet element sets the current sheet for the c and r elements that follow, and s entries
 * must come before the cells that refer to their index. Shared values and formulas stay in Cells
 * only while parsing; ReadBook clears and nulls the table afterwards, so one loader serves one
 * ReadBook call.
 */
namespace Spreadsheet.calc
{
	internal class WorkbookLoader : IWorkbookReader
	{
		private EvalContext book;
		
		private Sheet sheet;
		
		/// <summary>
		/// Maps an s record's index to a SharedFormula or a FormulaValue, which c and r records
		/// then look up.
		/// </summary>
		protected internal IntHashtable Cells;
		
		internal WorkbookLoader()
		{
			this.Cells = new IntHashtable();
		}
		
		public EvalContext ReadBook(string content)
		{
			XmlParser.ParseString((IWorkbookReader) this, content);
			this.Cells.Clear();
			this.Cells = null;
			return this.book;
		}
		
		public void ReadRecord(string element, IRecordSource record)
		{
			if (com.ms.vjsharp.lang.StringImpl.equals("workbook", (object)element))
			{
				// Creates the context and registers it with FormulaParser before the version and
				// date text are applied.
				this.book = new EvalContext(record.a(110), record.a(108));
				FormulaParser.a(this.book);
				string versionText = record.a(118);
				string dateText = record.a(100);
				this.book.@new(versionText);
				this.book.@do(dateText);
			}
			else
			{
				int recordId;
				string name;
				FunctionHandle function;
				if (com.ms.vjsharp.lang.StringImpl.equals("udf", (object)element))
				{
					recordId = record.@if(105);
					name = record.a(108);
					int dotNet = 0;
					// The handle gets its last flag set only when the name attribute is exactly
					// "DotNet".
					if (com.ms.vjsharp.lang.StringImpl.equals("DotNet", (object)name))
					{
						dotNet = 1;
					}
					function = new FunctionHandle(record.a(97), record.a(99), record.a(102), recordId, record.@if(112), dotNet != 0);
					this.book.a(recordId, function);
				}
				else
				{
					int index;
					string text;
					KDFont font;
					java.awt.Color color;
					KDFont styleFont;
					Style style;
					if (com.ms.vjsharp.lang.StringImpl.equals("b", (object)element))
					{
						// The b record's id is read and nothing is kept.
						recordId = record.@if(105);
					}
					else if (com.ms.vjsharp.lang.StringImpl.equals("f", (object)element))
					{
						index = record.@if(105);
						text = record.a(121, "Arial");
						int size = record.a(115, 10);
						int styleFlags = record.a(103, 0);
						int options = record.a(111, 0);
						// The font is built here and registered with the book under its id.
						font = new KDFont(text, size, styleFlags, options);
						this.book.o.Put(index, (object)font);
					}
					else if (com.ms.vjsharp.lang.StringImpl.equals("y", (object)element))
					{
						index = record.@if(105);
						text = record.a(102);
						// Colour defaults to 16777215 when the attribute is missing, and a font id
						// of -1, also the default, leaves the style without a font.
						color = new java.awt.Color(record.a(98, 16777215));
						int fontId = record.a(112, -1);
						styleFont = null;
						if (fontId != -1)
						{
							styleFont = (KDFont) this.book.o.Get(fontId);
						}
						style = new Style(index, text, color, styleFont);
						this.book.a(index, style);
					}
					else if (com.ms.vjsharp.lang.StringImpl.equals("n", (object)element))
					{
						name = record.a(110);
						// When attribute 102 is present, the name is defined by text. Without it,
						// the name points at a cell on a sheet, or at a rectangle when either
						// attribute 115 or 100 is given.
						if (record.@do(102) == null)
						{
							int sheetIndex = record.@if(105);
							int firstRow = record.@if(114);
							int firstColumn = record.@if(99);
							if (record.@do(115) == null && record.@do(100) == null)
							{
								this.book.a(name, sheetIndex, firstRow, firstColumn);
							}
							else
							{
								int lastRow = record.@if(115);
								int lastColumn = record.@if(100);
								this.book.a(name, sheetIndex, firstRow, firstColumn, lastRow, lastColumn);
							}
						}
						else
						{
							text = record.a(102);
							this.book.a(name, text);
						}
					}
					else
					{
						PrilaTroException error;
						SharedFormula shared;
						FormulaValue value;
						if (com.ms.vjsharp.lang.StringImpl.equals("s", (object)element))
						{
							index = record.@if(105);
							int kind = 0;
							// The first attribute present in the order 102, 110, 116, 98, 101
							// fixes the kind, so a record carrying several uses only the earliest.
							if ((text = (string) record.@do(102)) != null)
							{
								kind = 8;
							}
							else if ((text = (string) record.@do(110)) != null)
							{
								kind = 2;
							}
							else if ((text = (string) record.@do(116)) != null)
							{
								kind = 1;
							}
							else if ((text = (string) record.@do(98)) != null)
							{
								kind = 4;
							}
							else if ((text = (string) record.@do(101)) != null)
							{
								kind = 16;
							}
							else
							{
								// With none of the five value attributes, the shared entry is
								// rejected as corrupt.
								error = new PrilaTroException("Corrupt .kdc file");
								throw error;
							}
							// Entries from attribute 102 become a SharedFormula kept by reference,
							// and the rest become FormulaValue constants of the chosen kind.
							if (kind == 8)
							{
								shared = new SharedFormula(text);
								SharedFormula formula = shared;
								this.Cells.Put(index, (object)formula);
							}
							else
							{
								value = new FormulaValue(kind, text);
								FormulaValue constant = value;
								this.Cells.Put(index, (object)constant);
							}
						}
						else if (com.ms.vjsharp.lang.StringImpl.equals("sheet", (object)element))
						{
							name = record.a(110);
							int sheetIndex = record.@if(105);
							// Options fall back to 3 when attribute 111 is absent.
							int options = 3;
							if (record.@do(111) != null)
							{
								options = record.@if(111);
							}
							this.sheet = this.book.a(sheetIndex, name, record.@if(114), record.@if(99), record.@if(115), record.@if(100), options);
							// The new sheet becomes the target of every c and r record until the
							// next sheet element.
							this.book.a(this.sheet);
						}
						else if (com.ms.vjsharp.lang.StringImpl.equals("c", (object)element))
						{
							index = record.@if(114);
							int column = record.@if(99);
							int kind = 0;
							string attribute;
							if ((attribute = (string) record.@do(102)) != null)
							{
								kind = 8;
							}
							else if ((attribute = (string) record.@do(110)) != null)
							{
								kind = 2;
							}
							else if ((attribute = (string) record.@do(116)) != null)
							{
								kind = 1;
							}
							else if ((attribute = (string) record.@do(98)) != null)
							{
								kind = 4;
							}
							else if ((attribute = (string) record.@do(101)) != null)
							{
								kind = 16;
							}
							Cell cell;
							// Without an inline value, the cell is filled from the shared table:
							// attribute 112 picks a constant and 113 a formula.
							if (attribute == null)
							{
								cell = this.sheet.GetOrCreateCell(index, column);
								if ((attribute = (string) record.@do(112)) != null)
								{
									int key = java.lang.Integer.parseInt(attribute);
									FormulaValue stored = (FormulaValue) this.Cells.Get(key);
									// The constant is copied into a fresh FormulaValue, so cells
									// naming the same index do not share one value object.
									// SetValueFrom also decrements Version, marking the cell as
									// changed.
									value = new FormulaValue();
									FormulaValue copy = value;
									copy.CopyFrom(stored);
									cell.SetValueFrom(copy);
								}
								else if ((attribute = (string) record.@do(113)) != null)
								{
									int key = java.lang.Integer.parseInt(attribute);
									SharedFormula formula = (SharedFormula) this.Cells.Get(key);
									// The formula is assigned by reference, so every cell naming
									// this index shares one SharedFormula.
									cell.Formula = formula;
								}
							}
							else
							{
								cell = this.sheet.GetOrCreateFormattedCell(index, column, kind, attribute);
							}
							// The style id is looked up in book.f, so styles must be loaded before
							// the cell.
							if (record.@do(121) != null)
							{
								int key = record.@if(121);
								cell.SetStyle((Style) this.book.f.Get(key));
							}
						}
						else if (com.ms.vjsharp.lang.StringImpl.equals("r", (object)element))
						{
							index = record.@if(114);
							int column = record.@if(99);
							// Missing end attributes make the range a single cell: a record at row
							// 4, column 2 with no 115 or 100 covers rows 4 to 4 and columns 2 to
							// 2.
							int lastRow = index;
							string attribute;
							if ((attribute = (string) record.@do(115)) != null)
							{
								lastRow = java.lang.Integer.parseInt(attribute);
							}
							int lastColumn = column;
							if ((attribute = (string) record.@do(100)) != null)
							{
								lastColumn = java.lang.Integer.parseInt(attribute);
							}
							Style rangeStyle = null;
							if (record.@do(121) != null)
							{
								int key = record.@if(121);
								rangeStyle = (Style) this.book.f.Get(key);
							}
							int kind = 0;
							string content;
							if ((content = (string) record.@do(102)) != null)
							{
								kind = 8;
							}
							else if ((content = (string) record.@do(110)) != null)
							{
								kind = 2;
							}
							else if ((content = (string) record.@do(116)) != null)
							{
								kind = 1;
							}
							else if ((content = (string) record.@do(98)) != null)
							{
								kind = 4;
							}
							else if ((content = (string) record.@do(101)) != null)
							{
								kind = 16;
							}
							if (content == null)
							{
								if ((content = (string) record.@do(112)) != null)
								{
									int key = java.lang.Integer.parseInt(content);
									FormulaValue stored = (FormulaValue) this.Cells.Get(key);
									// Unlike c records, r records pass the stored constant as is,
									// without a copy.
									this.sheet.SetRangeCell(index, column, lastRow, lastColumn, (ICellContent)stored, rangeStyle);
								}
								else if ((content = (string) record.@do(113)) != null)
								{
									int key = java.lang.Integer.parseInt(content);
									SharedFormula formula = (SharedFormula) this.Cells.Get(key);
									this.sheet.SetRangeCell(index, column, lastRow, lastColumn, (ICellContent)formula, rangeStyle);
								}
							}
							else
							{
								this.sheet.SetRangeStyledText(index, column, lastRow, lastColumn, kind, content, rangeStyle);
							}
						}
						else
						{
							// Any element name not handled above aborts loading.
							error = new PrilaTroException("Error loading file");
							throw error;
						}
					}
				}
			}
		}
	}
}
