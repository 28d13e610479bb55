/*
 * Builds a Workbook from a source string by acting as the listener that XmlParser calls for each
 * element. GetWorkbook runs the parse and returns whatever the workbook field holds afterwards.
 * OnChanged branches on the tag name: it creates the workbook on the workbook tag, then adds
 * names, named cells and ranges, formats, styles, sheets, row definitions and cells to it. The
 * workbook tag has to come before the others, and a sheet tag before c and r tags, because those
 * handlers use the fields set earlier. Any unrecognised tag raises PrilaTroException.
 */
using com.ms.vjsharp.lang;

namespace Spreadsheet.calc
   {
	[com.ms.vjsharp.cor.JavaFlags(32)]
	internal class WorkbookRecordLoader : ICellListener
      {
		[com.ms.vjsharp.cor.JavaFlags(0)]
		internal WorkbookRecordLoader()
         {
		}

		[com.ms.vjsharp.cor.JavaFlags(17)]
		public Workbook GetWorkbook(string source)
         {
			XmlParser.Parse(this,source);
			return workbook;
		}

		[com.ms.vjsharp.cor.JavaFlags(17)]
		public void OnChanged(string tag,IRecordSource attributes)
         {
			if(StringImpl.equals("workbook",tag))
         {
				workbook=new Workbook(attributes.GetString(110),attributes.GetString(108));
				// FormulaParser is given this workbook as its context before any later tag is
				// handled.
				FormulaParser.SetContext(workbook);
				string versionText=attributes.GetString(118);
				string dateText=attributes.GetString(100);
				workbook.SetFileVersion(versionText);
				workbook.SetFileDate(dateText);
			}
			else if(StringImpl.equals("n",tag)||StringImpl.equals("name",tag))
         {
				string name=attributes.GetString(110);
				string value=attributes.GetString(118);
				// These two names are also printed to standard output as name: value, then stored
				// like any other name.
				if(StringImpl.equals(name,"zKDDispTemplate")||StringImpl.equals(name,"zPrilaTroOutputDir"))
            {
					java.io.PrintStream output=java.lang.System.@out;
					java.lang.StringBuffer line=new java.lang.StringBuffer(StringImpl.valueOf(name));
					output.println(line.append(": ").append(value).ToString());
				}
				workbook.AddNameValue(name,value);
			}
			else if(StringImpl.equals("nc",tag)||StringImpl.equals("namedCell",tag))
         {
				string name=attributes.GetString(110);
				int sheetIndex=attributes.GetInt(112,1);
				int row=attributes.GetInt(114);
				int column=attributes.GetInt(99);
				workbook.AddCellEntry(name,sheetIndex,row,column);
			}
			else if(StringImpl.equals("nr",tag)||StringImpl.equals("namedRange",tag))
         {
				string name=attributes.GetString(110);
				int sheetIndex=attributes.GetInt(112,1);
				int row=attributes.GetInt(114);
				int column=attributes.GetInt(99);
				int endRow=attributes.GetInt(115);
				int endColumn=attributes.GetInt(100);
				workbook.AddRangeName(name,sheetIndex,row,column,endRow,endColumn);
			}
			else if(StringImpl.equals("udf",tag))
         {
				int id=attributes.GetInt(105);
				string language=attributes.GetString(108);
				bool isDotNet=false;
				// Only the exact language string DotNet sets the flag; any other value leaves it
				// false.
				if(StringImpl.equals("DotNet",language))
            {
					isDotNet=true;
				}
				Descriptor descriptor=new Descriptor(attributes.GetString(97),attributes.GetString(99),attributes.GetString(102),id,attributes.GetInt(112),isDotNet);
				workbook.SetFormat(id,descriptor);
			}
			else if(StringImpl.equals("style",tag))
         {
				int id=attributes.GetInt(105);
				KDFont font=new KDFont(attributes.GetString(110),attributes.GetInt(115,10),attributes.GetInt(103,0),attributes.GetInt(111,0));
				Style style=new Style(id,attributes.GetString(102),new java.awt.Color(attributes.GetInt(99,16777215)),font);
				workbook.SetStyle(id,style);
			}
			else if(StringImpl.equals("sheet",tag))
         {
				string name=attributes.GetString(110);
				int position=attributes.GetInt(112);
				// The new sheet becomes both the loader's current sheet, which later c and r tags
				// fill, and the workbook's active sheet.
				sheet=workbook.AddSheet(position,name,attributes.GetInt(114),attributes.GetInt(99),attributes.GetInt(115),attributes.GetInt(100));
				workbook.SetActiveSheet(sheet);
			}
			else if(StringImpl.equals("sf",tag))
         {
				int id=attributes.GetInt(105);
				string value=attributes.GetString(118);
				workbook.AddRowDefinition(id,value);
			}
			else if(StringImpl.equals("c",tag))
         {
				int row=attributes.GetInt(114);
				int column=attributes.GetInt(99);
				// The type stays 0 unless the attribute is present, which Get checks before GetInt
				// reads it.
				int type=0;
				if(attributes.Get(116)!=null)
            {
					type=attributes.GetInt(116);
				}
				string value=attributes.GetString(118);
				Cell cell=sheet.AddCell(row,column,type,value);
				// The style attribute is an id that is looked up in the workbook's style list, so
				// it refers to a style tag loaded earlier.
				if(attributes.Get(115)!=null)
            {
					cell.SetStyle((Style)workbook.styleList.Get(attributes.GetInt(115)));
				}
			}
			else if(StringImpl.equals("r",tag)||StringImpl.equals("range",tag))
         {
				int row=attributes.GetInt(114);
				int column=attributes.GetInt(99);
				string bound;
				// The end row and column default to the start, so a range with no end attributes
				// covers one cell. Ends that are present go through parseInt, which throws on
				// non-numeric text.
				int endRow=row;
				if((bound=(string)attributes.Get(115))!=null)
            {
					endRow=java.lang.Integer.parseInt(bound);
				}
				int endColumn=column;
				if((bound=(string)attributes.Get(100))!=null)
            {
					endColumn=java.lang.Integer.parseInt(bound);
				}
				int kind;
				string content;
				// The first content attribute found, in this order, decides both kind and content,
				// and any later ones are ignored. If none is present, the file is treated as
				// corrupt.
				if((content=(string)attributes.Get(111))!=null)
            {
					kind=8;
				}
				else if((content=(string)attributes.Get(110))!=null)
            {
					kind=2;
				}
				else if((content=(string)attributes.Get(103))!=null)
            {
					kind=1;
				}
				else if((content=(string)attributes.Get(98))!=null)
            {
					kind=4;
				}
				else if((content=(string)attributes.Get(101))!=null)
            {
					kind=16;
				}
				else
            {
					throw new PrilaTroException("corrupt .kdc file");
				}
				Style style=null;
				if(attributes.Get(102)!=null)
            {
					style=(Style)workbook.styleList.Get(attributes.GetInt(102));
				}
				sheet.FillCells(row,column,endRow,endColumn,kind,content,style);
			}
			else
         {
				// Any tag not matched above stops the load with an exception instead of being
				// skipped.
				throw new PrilaTroException("Error loading file");
			}
		}

		private Workbook workbook;

		private Worksheet sheet;
	}
}
