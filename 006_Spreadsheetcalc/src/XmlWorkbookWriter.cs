/*
 * An ICellListener that XmlParser drives with the elements of a request document, using a
 * CalcEngine that is also treated as a Workbook. Input mode is the initial mode and is entered
 * again by an input element, which also calls engine.recalc. In this mode, c and name elements
 * store values in cells through ReadCellValue. An outputSpec element switches to output mode and
 * opens a workbook element in output; after that, sheet, c, range and name elements append the XML
 * for the listed cells. A sheet element must come before any c or range element, because it
 * selects currentSheet. ToXml then closes the open elements and returns the text.
 */
using System;
using System.Globalization;
using System.Text;

namespace Spreadsheet.calc
{


	internal partial class XmlWorkbookWriter : ICellListener
	{
		private CalcEngine engine;

		private Worksheet currentSheet;

		private const int StoredCellType = 666;

		public static string EscapeAmp;

		public static string EscapeApos;

		public static string EscapeLt;

		public static string EscapeGt;

		public static string EscapeQuot;

		internal StringBuilder output;

		private bool inputMode;

		private bool firstSheet;

		static XmlWorkbookWriter()
		{
			EscapeAmp = "&amp;";
			EscapeApos = "&apos;";
			EscapeLt = "&lt;";
			EscapeGt = "&gt;";
			EscapeQuot = "&quot;";
		}

        internal XmlWorkbookWriter()
        {
            output = new StringBuilder();
			inputMode = true;
        }

		/// <summary>
		/// Type 666, used when the element has no t attribute, lets the cell write its own XML. Any
		/// other type writes a c element with the value formatted by type; for example, row 2,
		/// column 3, type 1 and value 0.5 give &lt;c r="2" c="3" t="1" v="0.5"/&gt;.
		/// </summary>
		private void WriteCell(Cell cell, int type)
		{
			if (type == StoredCellType)
			{
				cell.GetMarkedValue();
				java.lang.StringBuffer buffer = new java.lang.StringBuffer();
				cell.AppendXml(buffer, false);
				output.Append(buffer.toString());
			}
			else
			{
				output.Append("\t\t<c r=\"").Append(cell.GetRowIndex()).Append("\" c=\"").Append(cell.GetColumnIndex());
				output.Append("\" t=\"").Append(type).Append("\" v=\"");
				switch (type)
				{
					case 1:
						// The R format with the invariant culture keeps a decimal point and enough
						// digits to read the same double back.
						output.Append(cell.GetNumber().ToString("R", CultureInfo.InvariantCulture));
						break;
					case 2:
                        output.Append(EscapeXml(cell.GetText()));
						break;
					case 3:
						output.Append(cell.IsTrue() ? "true" : "false");
						break;
					case 4:
                        output.Append(EscapeXml(cell.GetText()));
						break;
					case 5:
						StringBuilder stringbuffer = output;
						// Type 5 builds an EDate from the stored number and writes its string
						// form.
						EDate date = new EDate(cell.GetNumber());
						stringbuffer.Append(date.ToString());
						break;
				}
				output.Append("\"/>\r\n");
			}
		}

		public void Load(CalcEngine calcengine, string s)
		{
			engine = calcengine;

			XmlParser.Parse(this, s);
		}

		public string ToXml(CalcEngine calcengine, string s)
		{
			engine = calcengine;
			XmlParser.Parse(this, s);
			// Output is non-empty only once an outputSpec element has opened the workbook element,
			// so a request that only sets input returns an empty string.
			if (output.Length != 0)
			{
				if (currentSheet != null)
				{
					output.Append("\t</sheet>\r\n");
				}
				output.Append("</workbook>\r\n");
			}
            return output.ToString();
		}

		protected internal static string EscapeXml(string text)
		{
			if (text == null)
			{
				return text;
			}
			char[] charArray = text.ToCharArray();
			// After an entity is inserted, the index skips past it so its own & is not escaped
			// again: in a&b the & at index 1 becomes &amp;, and scanning resumes at index 6 with
			// b.
			for (int i = 0; i < charArray.Length; i++)
			{
				int ch = charArray[i];
				if (ch == '&')
				{
					charArray = ReplaceAt(charArray, i, "&amp;");
					i += "&amp;".Length - 1;
				}
				else if (ch == '\'')
				{
					charArray = ReplaceAt(charArray, i, "&apos;");
					i += "&apos;".Length - 1;
				}
				else if (ch == '<')
				{
					charArray = ReplaceAt(charArray, i, "&lt;");
					i += "&lt;".Length - 1;
				}
				else if (ch == '>')
				{
					charArray = ReplaceAt(charArray, i, "&gt;");
					i += "&gt;".Length - 1;
				}
				else if (ch == '"')
				{
					charArray = ReplaceAt(charArray, i, "&quot;");
					i += "&quot;".Length - 1;
				}
			}

			return new string(charArray);
		}

		/// <summary>
		/// Returns a new array that is the replacement's length minus one longer, with the
		/// replacement in place of index i; a&amp;b with &amp;amp; at index 1 gives the seven
		/// characters a&amp;amp;b.
		/// </summary>
		protected internal static char[] ReplaceAt(char[] charArray, int i, string replacement)
		{
			int replacementLength = replacement.Length;
			char[] chars = new char[charArray.Length + (replacementLength - 1)];
			Array.Copy(charArray, 0, chars, 0, i);
			Array.Copy(replacement.ToCharArray(), 0, chars, i, replacementLength);
			Array.Copy(charArray, i + 1, chars, (i + replacementLength), charArray.Length - i - 1);

			return chars;
		}

		public void OnChanged(string element, IRecordSource attributes)
		{
			if ("workbook".Equals(element))
			{
				// nothing to do for this element
			}
			else if ("processXML".Equals(element))
			{
				// nothing to do for this element
			}
			else if ("sheet".Equals(element))
			{
				// The p attribute is the sheet index. The previous sheet element is closed first
				// unless this is the first sheet since outputSpec.
				int index = attributes.GetInt('p');
				currentSheet = ((Workbook)engine).GetSheetByIndex(index);
				if (!inputMode)
				{
					if (!firstSheet)
					{
						output.Append("\t</sheet>\r\n");
					}
					output.Append("\t<sheet n=\"").Append(EscapeXml(currentSheet.Name())).Append("\" p=\"").Append(currentSheet.Index()).Append("\">\r\n");
					firstSheet = false;
				}
			}
			else if ("input".Equals(element))
			{
				inputMode = true;
				engine.recalc();
			}
			else if ("outputSpec".Equals(element))
			{
				inputMode = false;
				firstSheet = true;
				Workbook workbook = (Workbook)engine;
                output.Append("<workbook n=\"").Append(EscapeXml(workbook.getWorkbookName())).Append("\" v=\"").Append("4.2.1")
						.Append("\">\r\n");
			}
			else if ("c".Equals(element))
			{
				int row = attributes.GetInt('r');
				int col = attributes.GetInt('c');
				Cell cell = currentSheet.GetOrCreateCell(row, col);
				// Without a t attribute, the cell is written in its own stored form.
				int type = StoredCellType;
				if (attributes.Get('t') != null)
				{
					type = attributes.GetInt('t');
				}
				string value = attributes.GetString('v');
				if (inputMode)
				{
					type = ReadCellValue(cell, value, type);
				}
				else
				{
					WriteCell(cell, type);
				}
			}
			else if ("range".Equals(element))
			{
				if (inputMode)
				{
					// Range elements are accepted only in output mode.
					PrilaTroException rangeError = new PrilaTroException("Error parsing input state for Range - contact PelnoTro");
					throw rangeError;
				}
				int startRow = attributes.GetInt('r');
				int startCol = attributes.GetInt('c');
				int endRow = attributes.GetInt('s');
				int endCol = attributes.GetInt('d');
				int type = StoredCellType;
				if (attributes.Get('t') != null)
				{
					type = attributes.GetInt('t');
				}
				// Both bounds are inclusive, so r=1 c=1 s=2 d=2 writes four cells, row by row.
				for (int row = startRow; row <= endRow; row++)
				{
					for (int col = startCol; col <= endCol; col++)
					{
						Cell cell = currentSheet.GetOrCreateCell(row, col);
						WriteCell(cell, type);
					}
				}
			}
			else if ("name".Equals(element))
			{
				string name = attributes.GetString('n');
				Range range = engine.getRangeFromName(name);
				Worksheet sheet = ((Workbook)engine).GetSheetByIndex(range.getSheetIndex());
				int type = StoredCellType;
				if (attributes.Get('t') != null)
				{
					type = attributes.GetInt('t');
				}
				string value = attributes.GetString('v');
				if (inputMode)
				{
					int endRow = range.getEndRow();
					int row = range.getStartRow();
					while (row <= endRow)
					{
						int endCol = range.getEndCol();
						int col = range.getStartCol();
						while (col <= endCol)
						{
							Cell cell = sheet.GetOrCreateCell(row, col);
							// In input mode every cell of the named range gets the same value, and
							// the type returned by ReadCellValue is passed on to the next cell.
							type = ReadCellValue(cell, value, type);
							col++;
						}
						row++;
					}
				}
				else
				{
					output.Append("\t<name n=\"").Append(EscapeXml(name)).Append("\">\r\n");
					output.Append("\t   <sheet n=\"").Append(EscapeXml(sheet.Name())).Append("\" p=\"").Append(sheet.Index()).Append("\">\r\n");
					int endRow = range.getEndRow();
					int row = range.getStartRow();
					while (row <= endRow)
					{
						int endCol = range.getEndCol();
						int col = range.getStartCol();
						while (col <= endCol)
						{
							Cell cell = sheet.GetOrCreateCell(row, col);
							WriteCell(cell, type);
							col++;
						}
						row++;
					}
					output.Append("\t   </sheet>\r\n");
					output.Append("\t</name>\r\n");
				}
			}
			else
			{
				// Any other element name stops processing with an exception that names the
				// element.
				StringBuilder stringbuffer = new StringBuilder("Error with XML file, elem:");
				PrilaTroException elementError = new PrilaTroException(stringbuffer.Append(element).ToString());
				throw elementError;
			}
		}
	}
}
