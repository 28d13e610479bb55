/*
 * Receives element callbacks from XmlParser and either applies incoming cell values to the engine
 * or writes the requested cells back out as XML. A request is read in one pass. Elements in the
 * input part feed values into cells through ReadCell. The outputSpec element starts the response
 * and switches later cell, range and name elements to writing, and Render closes any open sheet
 * and the workbook element at the end. The current sheet, the input/output mode and whether a
 * sheet element is open are kept in fields across callbacks, so elements must arrive in document
 * order.
 */
using com.ms.vjsharp.lang;
using java.lang;
using System;

namespace Spreadsheet.calc
{
    internal partial class WorkbookXmlWriter : IWorkbookReader
    {
        private CalcEngine engine;

        private Sheet sheet;

        /// <summary>
        /// Type code used when an element has no t attribute; it writes the cell's own full XML
        /// instead of a single typed value.
        /// </summary>
        private const int CellTypeFull = 666;

        public static readonly string AmpEntity;

        public static readonly string AposEntity;

        public static readonly string LtEntity;

        public static readonly string GtEntity;

        public static readonly string QuotEntity;

        /// <summary>
        /// Output built up by WriteCell and HandleElement; Render returns it.
        /// </summary>
        internal StringBuffer xml;

        /// <summary>
        /// True until an outputSpec element is seen. It decides whether cell and name elements read
        /// values in or write them out.
        /// </summary>
        private bool readingInput;

        private bool firstSheet;

        /// <summary>
        /// Whether a sheet element is open in the output and not yet closed, so that the next sheet
        /// element, a name element or Render can close it.
        /// </summary>
        private bool sheetOpen;

        internal WorkbookXmlWriter()
        {
            this.xml = new StringBuffer();
            this.readingInput = true;
            this.sheetOpen = false;
        }

        /// <summary>
        /// For a typed cell, writes one line of the form &lt;c r="..." c="..." t="..."
        /// v="..."/&gt;. The value is the number for type 1, escaped text for 2 and 4, the boolean
        /// for 3, and a date built from the numeric value for 5. It stays empty for any other code.
        /// </summary>
        private void WriteCell(Cell cell, int type)
        {
            if (type == CellTypeFull)
            {
                cell.GetCellValue();
                cell.WriteXml(this.xml, false);
            }
            else
            {
                this.xml.append("\t\t<c r=\"").append(cell.GetRow()).append("\" c=\"").append(cell.GetColumn());
                this.xml.append("\" t=\"").append(type).append("\" v=\"");
                switch (type)
                {
                    case 1:
                        {
                            this.xml.append(cell.AsNumber());
                            break;
                        }
                    case 2:
                        {
                            this.xml.append(WorkbookXmlWriter.EscapeXml(cell.GetText()));
                            break;
                        }
                    case 3:
                        {
                            this.xml.append(cell.AsBoolean());
                            break;
                        }
                    case 4:
                        {
                            this.xml.append(WorkbookXmlWriter.EscapeXml(cell.GetText()));
                            break;
                        }
                    case 5:
                        {
                            this.xml.append(new EDate(cell.AsNumber()).ToString());
                            break;
                        }
                }
                this.xml.append("\"/>\r\n");
            }
        }

        /// <summary>
        /// Parses the request only to apply its input; nothing written to xml during the parse is
        /// returned.
        /// </summary>
        public void Load(CalcEngine engine, string request)
        {
            this.engine = engine;
            XmlParser.ParseString(this, request);
        }

        public string Render(CalcEngine engine, string request)
        {
            this.engine = engine;
            XmlParser.ParseString(this, request);
            // An empty buffer means no outputSpec element was seen, and the empty string is
            // returned without any closing tags.
            if (this.xml.length() != 0)
            {
                if (this.sheetOpen)
                {
                    this.xml.append("\t</sheet>\r\n");
                }
                this.xml.append("</workbook>\r\n");
            }
            return this.xml.ToString();
        }

        protected internal static string EscapeXml(string text)
        {
            if (text == null)
            {
                return text;
            }
            // Each replacement builds a longer array, and the index jumps past the inserted entity
            // so its own '&' is not escaped again. For "a&b", i=1 makes the array "a&amp;b", i
            // moves to 5, and the loop next reads 'b' at 6. A null input returns null.
            char[] array = StringImpl.toCharArray(text);
            for (int i = 0; i < array.Length; i++)
            {
                int ch = array[i];
                if (ch == '&')
                {
                    array = WorkbookXmlWriter.ReplaceAt(array, i, WorkbookXmlWriter.AmpEntity);
                    i += StringImpl.length(WorkbookXmlWriter.AmpEntity) - 1;
                }
                else if (ch == '\'')
                {
                    array = WorkbookXmlWriter.ReplaceAt(array, i, WorkbookXmlWriter.AposEntity);
                    i += StringImpl.length(WorkbookXmlWriter.AposEntity) - 1;
                }
                else if (ch == '<')
                {
                    array = WorkbookXmlWriter.ReplaceAt(array, i, WorkbookXmlWriter.LtEntity);
                    i += StringImpl.length(WorkbookXmlWriter.LtEntity) - 1;
                }
                else if (ch == '>')
                {
                    array = WorkbookXmlWriter.ReplaceAt(array, i, WorkbookXmlWriter.GtEntity);
                    i += StringImpl.length(WorkbookXmlWriter.GtEntity) - 1;
                }
                else if (ch == '"')
                {
                    array = WorkbookXmlWriter.ReplaceAt(array, i, WorkbookXmlWriter.QuotEntity);
                    i += StringImpl.length(WorkbookXmlWriter.QuotEntity) - 1;
                }
            }
            string result = StringImpl.createString(array);
            return result;
        }

        protected internal static char[] ReplaceAt(char[] source, int index, string replacement)
        {
            int length = StringImpl.length(replacement);
            // The result is one element shorter than source plus replacement because the replaced
            // character is dropped. A 3-char source with "&amp;" at index 1 gives 7 chars: the
            // prefix before index, then the replacement at index, then the rest.
            int size = source.Length + length - 1;
            char[] array = new char[size];
            Array.Copy(source, 0, array, 0, index);
            Array.Copy(StringImpl.toCharArray(replacement), 0, array, index, length);
            Array.Copy(source, index + 1, array, index + length, source.Length - index - 1);
            return array;
        }

        public void HandleElement(string name, IRecordSource attributes)
        {
            if (StringImpl.equals("workbook", name))
            {
                // The root elements carry nothing that is read here.
            }
            else if (StringImpl.equals("processXML", name))
            {
            }
            else
            {
                // The n attribute selects the sheet by name. Otherwise p, then i, gives the sheet
                // index, and with neither the sheet at index 1 is used. The chosen sheet stays
                // current for the cell and range elements that follow.
                if (StringImpl.equals("sheet", name))
                {
                    string sheetName = attributes.GetString('n');
                    if (sheetName != null)
                    {
                        this.sheet = ((EvalContext)this.engine).GetSheetByName(sheetName);
                    }
                    else
                    {
                        int index = 1;
                        if (attributes.Get('p') != null)
                        {
                            index = attributes.GetInt('p');
                        }
                        else if (attributes.Get('i') != null)
                        {
                            index = attributes.GetInt('i');
                        }
                        this.sheet = ((EvalContext)this.engine).GetSheetByIndex(index);
                    }
                    // In output mode the previous sheet element is closed before a new one opens,
                    // so sheet elements never nest in the response.
                    if (!this.readingInput)
                    {
                        if (this.sheetOpen)
                        {
                            this.xml.append("\t</sheet>\r\n");
                        }
                        this.xml.append("\t<sheet n=\"").append(WorkbookXmlWriter.EscapeXml(this.sheet.GetName())).append("\" p=\"").append(this.sheet.GetIndex()).append("\">\r\n");
                        this.firstSheet = false;
                        this.sheetOpen = true;
                    }
                }
                else if (StringImpl.equals("input", name))
                {
                    // Runs when the input element opens, before any of its child cells are read.
                    this.readingInput = true;
                    this.engine.recalc();
                }
                else if (StringImpl.equals("outputSpec", name))
                {
                    this.readingInput = false;
                    this.firstSheet = true;
                    EvalContext context = (EvalContext)this.engine;
                    // Writes the workbook opening tag at outputSpec. Render writes the matching
                    // close tag only because this makes the buffer non-empty.
                    this.xml.append("<workbook n=\"").append(WorkbookXmlWriter.EscapeXml(context.getWorkbookName())).append("\" v=\"").append("5.1.2")
                        .append("\">\r\n");
                    // Calls GetText on every cell in the context's list, from last to first,
                    // before any output element is handled; the returned text is discarded.
                    for (int i = context.cells.size() - 1; i >= 0; i--)
                    {
                        Cell cell = (Cell)context.cells.elementAt(i);
                        cell.GetText();
                    }
                }
                else if (StringImpl.equals("c", name) || StringImpl.equals("cell", name))
                {
                    // Row and column come from the r and c attributes and address the sheet chosen
                    // by the latest sheet element, so this.sheet must already be set.
                    int row = attributes.GetInt('r');
                    int column = attributes.GetInt('c');
                    Cell cell = this.sheet.EnsureCell(row, column);
                    int type = CellTypeFull;
                    if (attributes.Get('t') != null)
                    {
                        type = attributes.GetInt('t');
                    }
                    string value = attributes.GetString('v');
                    if (this.readingInput)
                    {
                        this.ReadCell(cell, value, type);
                    }
                    else
                    {
                        this.WriteCell(cell, type);
                    }
                }
                else if (StringImpl.equals("range", name))
                {
                    // Range elements are accepted only in output mode; a range in the input
                    // throws.
                    if (this.readingInput)
                    {
                        throw new PrilaTroException("Error parsing input state for Range - contact Contoso Labs");
                    }
                    int startRow = attributes.GetInt('r');
                    int startColumn = attributes.GetInt('c');
                    int endRow = attributes.GetInt('s');
                    int endColumn = attributes.GetInt('d');
                    int type = CellTypeFull;
                    if (attributes.Get('t') != null)
                    {
                        type = attributes.GetInt('t');
                    }
                    // Bounds are inclusive and cells are written row by row: r=1 c=1 s=2 d=3
                    // writes six cells, row 1 columns 1 to 3 and then row 2.
                    for (int row = startRow; row <= endRow; row++)
                    {
                        for (int column = startColumn; column <= endColumn; column++)
                        {
                            Cell cell = this.sheet.EnsureCell(row, column);
                            this.WriteCell(cell, type);
                        }
                    }
                }
                else if (StringImpl.equals("name", name))
                {
                    // A name element is written at workbook level with its own inner sheet
                    // element, so any open sheet element is closed first.
                    if (this.sheetOpen)
                    {
                        this.xml.append("\t</sheet>\r\n");
                        this.sheetOpen = false;
                    }
                    string rangeName = attributes.GetString('n');
                    Range range = this.engine.getRangeFromName(rangeName);
                    // The range's own sheet is used for both reading and writing, not the current
                    // sheet.
                    Sheet rangeSheet = ((EvalContext)this.engine).GetSheetByIndex(range.getSheetIndex());
                    int type = CellTypeFull;
                    if (attributes.Get('t') != null)
                    {
                        type = attributes.GetInt('t');
                    }
                    string value = attributes.GetString('v');
                    if (this.readingInput)
                    {
                        int endRow = range.getEndRow();
                        for (int row = range.getStartRow(); row <= endRow; row++)
                        {
                            int endColumn = range.getEndCol();
                            for (int column = range.getStartCol(); column <= endColumn; column++)
                            {
                                Cell cell = rangeSheet.EnsureCell(row, column);
                                // Every cell of the named range gets the same value attribute, and
                                // the type returned by ReadCell replaces the one used for the next
                                // cell.
                                type = this.ReadCell(cell, value, type);
                            }
                        }
                    }
                    else
                    {
                        this.xml.append("\t<name n=\"").append(WorkbookXmlWriter.EscapeXml(rangeName)).append("\">\r\n");
                        this.xml.append("\t   <sheet n=\"").append(WorkbookXmlWriter.EscapeXml(rangeSheet.GetName())).append("\" p=\"").append(rangeSheet.GetIndex()).append("\">\r\n");
                        int endRow = range.getEndRow();
                        for (int row = range.getStartRow(); row <= endRow; row++)
                        {
                            int endColumn = range.getEndCol();
                            for (int column = range.getStartCol(); column <= endColumn; column++)
                            {
                                Cell cell = rangeSheet.EnsureCell(row, column);
                                this.WriteCell(cell, type);
                            }
                        }
                        this.xml.append("\t   </sheet>\r\n");
                        this.xml.append("\t</name>\r\n");
                    }
                }
                else
                {
                    // Any element name not handled above throws PrilaTroException, which ends the
                    // parse.
                    throw new PrilaTroException("Error with XML file, elem:" + name);
                }
            }
        }

        static WorkbookXmlWriter()
        {
            WorkbookXmlWriter.AmpEntity = "&amp;";
            WorkbookXmlWriter.AposEntity = "&apos;";
            WorkbookXmlWriter.LtEntity = "&lt;";
            WorkbookXmlWriter.GtEntity = "&gt;";
            WorkbookXmlWriter.QuotEntity = "&quot;";
        }
    }
}
