/*
 * Defines the abstract public face of the calculation engine: a large set of abstract cell, sheet,
 * state and naming operations, plus concrete helpers built on them. The named-cell helpers resolve
 * a name with getRangeFromName and then call the sheet-index overload of the matching abstract
 * getter or setter on the range's start cell. The static getCalcEngine factories hand a stream or
 * file to slurpCalc. slurpCalc parses a two-field size header, reads and transforms the payload,
 * inflates it and builds an EvalContext through WorkbookLoader. The factories then pass the result
 * to FormulaFunctions.ValidateLicense before returning it. The file name and timestamp fields are
 * filled in during loading and cleared by subdispose.
 */
using System;
using System.Runtime.CompilerServices;
using java.lang;
using java.awt;
using java.io;
using java.net;
using java.util;
using java.util.zip;

namespace Spreadsheet.calc
{
	/// <summary>
	/// CalcEngine is the API interface to the calculation engine.  It is abstract so
	/// that clients are not exposed to the actual implementation classes that
	/// implement the API.  Use the method <Code>getCalcEngine</Code> to retrieve
	/// an instance of the engine.
	/// <p>
	/// The methods that read or write cells through a named range are synchronized
	/// on the engine instance, and the <Code>getCalcEngine</Code> factory methods
	/// are synchronized on the class.
	/// </summary>
	public abstract partial class CalcEngine
	{
		/// <summary>
		/// Reported by getVersion, which appends " Server" when EvalContext.isServerRuntime() is
		/// true, giving "5.1.2 Server".
		/// </summary>
		protected internal static readonly String VERSION = "5.1.2";
		
		/// <summary>
		/// Integer codes for kinds of cell content; each of the seven values is distinct, and
		/// FORMULA is the only negative one.
		/// </summary>
		public const int FORMULA = - 1;
		public const int EMPTY = 0;
		public const int NUM = 1;
		public const int TXT = 2;
		public const int BOOL = 3;
		public const int ERR = 4;
		public const int DATE = 5;
	
		/// <summary>
		/// Extension that getCalcEngine(String) requires, compared ordinally and so
		/// case-sensitively; any other ending is rejected with an IOException.
		/// </summary>
		private static readonly String KDC = ".kdc";
		private static readonly String NULL = "";
		private static readonly String QUOTE = "\"";
		
		private const bool debug = false;
		
		/// <summary>
		/// Path or URL text passed to getCalcEngine(String), or the empty string when the engine
		/// was loaded from a stream; set by slurpCalc and cleared by subdispose.
		/// </summary>
		private String fileName;
	
	
	/// <summary>
	/// This is an "internal" timestamp that gives the last time the workbook
	/// was loaded or <Code>resetTimestamp</Code> was called.
	/// </summary>
		private Date timestamp;
	
		
		/// <summary>
		/// Resolves the name to a range and reads only its start cell; any further cells in the
		/// range are ignored. Synchronizing on the instance keeps the name lookup and the read
		/// together with respect to the other synchronized methods of this engine.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual bool getBooleanFromNamedCell(String cellRef)  //throws PrilaTroException
		{
			Range range = getRangeFromName(cellRef);
			return getBoolean(range.getSheetIndex(), range.getStartRow(), range.getStartCol());
		}
		public abstract void  clearCell(int sheetIndex, int row, int col);
		public abstract void  clearCell(int row, int col);
		public abstract void  clearCell(String sheetName, int row, int col);
		public abstract void  clearCell(String cellAddr);
		public abstract void  clearRange(Range range);
		
		public abstract int getActiveSheetIndex();
		public abstract String getActiveSheetName();
		
		public abstract bool getBoolean(int row, int col);
		public abstract bool getBoolean(int sheetIndex, int row, int col);
		public abstract bool getBoolean(String cellAddr);
		public abstract bool getBoolean(String sheetName, int row, int col);
		
		public abstract String getCellName(int sheetIndex, int row, int col);
		
		public abstract int getCellType(int row, int col);
		public abstract int getCellType(int sheetIndex, int row, int col);
		public abstract int getCellType(String cellAddr);
		public abstract int getCellType(String sheetName, int row, int col);
		
		public abstract EDate getDate(int row, int col);
		public abstract EDate getDate(int sheetIndex, int row, int col);
		public abstract EDate getDate(String cellAddr);
		public abstract EDate getDate(String sheetName, int row, int col);
		
		public abstract int getDynamicMaxCol();
		public abstract int getDynamicMaxRow();
		public abstract int getDynamicMinCol();
		public abstract int getDynamicMinRow();
		
		public abstract String getFileDate();
		public abstract String getFileVersion();
		public abstract String getFirstVisibleSheetName();
		
		public abstract String getFormattedText(int row, int col);
		public abstract String getFormattedText(int sheetIndex, int row, int col);
		public abstract String getFormattedText(String cellAddr);
		public abstract String getFormattedText(String sheetName, int row, int col);
		
		public abstract String getName(int index);
		public abstract int getNameCount();
		
		public abstract double getNumber(int row, int col);
		public abstract double getNumber(int sheetIndex, int row, int col);
		public abstract double getNumber(String cellAddr);
		public abstract double getNumber(String sheetName, int row, int col);
		
		public abstract Range getRangeFromName(String name);  //throws PrilaTroException
		
		public abstract int getSheetCount();
		public abstract int getSheetIndex(String sheetName);
		public abstract String getSheetName(int sheetIndex);
		
		public abstract SpecialFunc getSpecialFunc(int index);
		public abstract int getSpecialFuncCount();
		
		public abstract String getState();
		
		public abstract int getStaticMaxCol();
		public abstract int getStaticMaxRow();
		public abstract int getStaticMinCol();
		public abstract int getStaticMinRow();
		
		public abstract Style getStyle(int row, int col);
		public abstract Style getStyle(int sheetIndex, int row, int col);
		public abstract Style getStyle(String cellAddr);
		public abstract Style getStyle(String sheetName, int row, int col);
		
		public abstract String getText(int row, int col);
		public abstract String getText(int sheetIndex, int row, int col);
		public abstract String getText(String cellAddr);
		public abstract String getText(String sheetName, int row, int col);
		
		public abstract String getWebSafeSheetName(int sheetIndex);
		public abstract String getWebSafeSheetName(String sheetName);
		public abstract String getWorkbookName();
		
		public abstract bool isAllowCellFormulaOverwrite();
		public abstract bool isAutoPersist();
		public abstract bool isSheetIncluded(int sheetIndex);
		public abstract bool isSheetIncluded(String sheetName);
		public abstract bool isSheetVisible(int sheetIndex);
		public abstract bool isSheetVisible(String sheetName);
		
		public abstract void  loadEncodedState(String encodedState);  //throws IOException
		public abstract void  loadState(File file);  //throws FileNotFoundException, IOException
		public abstract void  loadState(InputStream input);  //throws IOException
		public abstract void  loadState(String state);
		
		public abstract String processXMLState(File file);  //throws FileNotFoundException, IOException
		public abstract String processXMLState(InputStream input);  //throws IOException
		public abstract String processXMLState(String xmlState);
		
		public abstract void  recalc();
		
		public abstract String saveEncodedState();  //throws IOException
		public abstract String saveState();
		public abstract void  saveState(File file);  //throws IOException
		public abstract void  saveState(OutputStream output);  //throws IOException
		
		public abstract void  setActiveSheet(int sheetIndex);
		public abstract void  setActiveSheet(String sheetName);
		public abstract void  setAllowCellFormulaOverwrite(bool allow);
		public abstract void  setAutoPersist(bool autoPersist);
		
		public abstract void  setBoolean(int sheetIndex, int row, int col, bool value);
		public abstract void  setBoolean(int row, int col, bool value);
		public abstract void  setBoolean(String sheetName, int row, int col, bool value);
		public abstract void  setBoolean(String cellAddr, bool value);
		
		public abstract void  setDate(int sheetIndex, int row, int col, String value);  //throws ParseException
		public abstract void  setDate(int sheetIndex, int row, int col, EDate value);
		public abstract void  setDate(int row, int col, String value);  //throws ParseException
		public abstract void  setDate(int row, int col, EDate value);
		public abstract void  setDate(String sheetName, int row, int col, String value);  //throws ParseException
		public abstract void  setDate(String sheetName, int row, int col, EDate value);
		public abstract void  setDate(String cellAddr, String value);  //throws ParseException
		public abstract void  setDate(String cellAddr, EDate value);
		
		public abstract void  setDotNetUDFManager(IDotNetUserDefinedFunctionLib manager);
		
		public abstract void  setNumber(int row, int col, double value);
		public abstract void  setNumber(int sheetIndex, int row, int col, double value);
		public abstract void  setNumber(String cellAddr, double value);
		public abstract void  setNumber(String sheetName, int row, int col, double value);
		
		public abstract void  setStackLimitPercent(double percent);
		public abstract void  setSubstituteError(String substitute);
		
		public abstract void  setText(int sheetIndex, int row, int col, String value);
		public abstract void  setText(int row, int col, String value);
		public abstract void  setText(String sheetName, int row, int col, String value);
		public abstract void  setText(String cellAddr, String value);
		
		public abstract void  setValue(int sheetIndex, int row, int col, String value);
		public abstract void  setValue(int row, int col, String value);
		public abstract void  setValue(String sheetName, int row, int col, String value);
		public abstract void  setValue(String cellAddr, String value);
		
		/// <summary>
		/// Same lookup-then-start-cell pattern as getBooleanFromNamedCell, returning the code from
		/// the sheet-index overload of getCellType.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual int getCellTypeFromNamedCell(String cellRef)  //throws PrilaTroException
		{
			Range range = getRangeFromName(cellRef);
			return getCellType(range.getSheetIndex(), range.getStartRow(), range.getStartCol());
		}
		
		public static String getColumnHeaderTextFromNumber(int columnNumber)
		{
			return EvalContext.getColumnHeaderTextFromNumber(columnNumber);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual EDate getDateFromNamedCell(String cellRef)  //throws PrilaTroException
		{
			Range range = getRangeFromName(cellRef);
			EDate cell = getDate(range.getSheetIndex(), range.getStartRow(), range.getStartCol());
			return cell;
		}
		
		public virtual String getFileName()
		{
			return fileName;
		}
	
	/// <summary>
	/// This simply returns the value of the cell (formatted like the excel cell
	/// would).
	/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual String getFormattedTextFromNamedCell(String cellRef)  //throws PrilaTroException
		{
			Range range = getRangeFromName(cellRef);
			String cell = getFormattedText(range.getSheetIndex(), range.getStartRow(), range.getStartCol());
			return cell;
		}
		
		/// <summary>
		/// This is a convenience method that will automatically traverse the
		/// "range" objects and return a single-dimensional array of the numbers.
		/// </summary>
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual double[] getNumberArrayFrom1DRange(String cellRef)  //throws PrilaTroException
		{
			Range range = getRangeFromName(cellRef);
			int sheetIndex = range.getSheetIndex();
			int startRow = range.getStartRow();
			int startCol = range.getStartCol();
			// Counts are inclusive of both ends: a range from row 2 to row 4 gives rows = 4 - 2 +
			// 1 = 3.
			int rows = (range.getEndRow() - startRow) + 1;
			int cols = (range.getEndCol() - startCol) + 1;
			// The type code picks the walk direction. Type 2 reads down the rows of the start
			// column, type 1 reads across the columns of the start row, and type 0 reads the
			// single start cell; any other type throws. For a type-2 range from row 2 to row 4 the
			// result holds getNumber at rows 2, 3 and 4 of startCol, so a wider range would
			// contribute only its first column.
			switch (range.getType())
			{
				
				case 2: 
					double[] numArray = new double[rows];
					for (int rowCount = 0; rowCount < rows; rowCount++)
					{
						numArray[rowCount] = getNumber(sheetIndex, startRow + rowCount, startCol);
					}
					return numArray;
				
				
				case 1: 
					numArray = new double[cols];
					for (int colCount = 0; colCount < cols; colCount++)
					{
						numArray[colCount] = getNumber(sheetIndex, startRow, startCol + colCount);
					}
					return numArray;
				
				
				case 0: 
					numArray = new double[1];
					numArray[0] = getNumber(sheetIndex, startRow, startCol);
					return numArray;
				
				
				default: 
					throw new PrilaTroException("CalcEngine.getNumberArrayFrom1DRange does not support named ranges of type Range.AREA");
				
			}
		}
		
		/// <summary>
		/// This converts a column name to the column number that it represents.
		/// It makes index calculations a lot easier if column names are represented 
		/// as ints.
		/// WARNING:  It will only handle column names up to 2 characters (i.e., 
		/// it will handle up to column ZZ).
		/// Column count excluding column header starts at 1
		/// </summary>
		public static int getNumberFromColumnHeader(String columnHeaderText)
		{
			// Letters are mapped by their offset from 'A' with A as 1, so the result is 1-based:
			// 'C' gives 3 and 'AB' gives 1 * 26 + 2 = 28. The arithmetic expects upper-case
			// letters; an empty string or one longer than two characters reaches the exception.
			int charCount = columnHeaderText.Length;
			char[] chars = new char[charCount];
			columnHeaderText.CopyTo(0, chars, 0, charCount);
			if (charCount == 1)
			{
				return (int) (chars[0] - 'A') + 1;
			}
			else
			{
				if (charCount == 2)
				{
					// The first letter counts whole blocks of 26, so 'ZZ' gives 26 * 26 + 26 =
					// 702, the largest value for upper-case input.
					int firstChar = (int) (chars[0] - 'A') + 1;
					return (firstChar * 26) + ((int) (chars[1] - 'A') + 1);
				}
				else
				{
					throw new PrilaTroException("Invalid column header:" + columnHeaderText);
				}
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual double getNumberFromNamedCell(String cellRef)  //throws PrilaTroException
		{
			Range range = getRangeFromName(cellRef);
			double cell = getNumber(range.getSheetIndex(), range.getStartRow(), range.getStartCol());
			return cell;
		}
		/// <summary>
		/// Serializes a matrix with '|' between columns and '~' between rows, using Java's
		/// Double.toString, so {{1, 2}, {3, 4}} becomes "1.0|2.0~3.0|4.0". The column count is
		/// taken from the first row and every row is read to that width, so each row needs at least
		/// that many entries; an empty outer array throws when row zero is read.
		/// </summary>
		public static String getStringFrom2DArray(double[][] doubleMatrix)
		{
			String result = "";
			int numRows = doubleMatrix.Length;
			int numCols = doubleMatrix[0].Length;
			for (int i = 0; i < numRows; i++)
			{
				result = result + java.lang.Double.toString(doubleMatrix[i][0]);
				for (int j = 1; j < numCols; j++)
				{
					result = result + '|' + java.lang.Double.toString(doubleMatrix[i][j]);
				}
				// The separator is skipped after the last row so the string never ends with '~'.
				if (i != numRows - 1)
				{
					result = result + '~';
				}
			}
			return result;
		}
		/// <summary>
		/// Same layout as the double overload, with each string inserted as it is; a null element
		/// after the first concatenates as an empty string under C# rules.
		/// </summary>
		public static String getStringFrom2DArray(String[][] stringMatrix)
		{
			
			String result = "";
			int numRows = stringMatrix.Length;
			int numCols = stringMatrix[0].Length;
			for (int i = 0; i < numRows; i++)
			{
				result = result + stringMatrix[i][0];
				for (int j = 1; j < numCols; j++)
				{
					result = result + '|' + stringMatrix[i][j];
				}
				if (i != numRows - 1)
				{
					result = result + '~';
				}
			}
			return result;
		}
		/// <summary>
		/// Joins the values with '|', so {1.5, 2} gives "1.5|2.0". At least one element is required
		/// because element zero is read unconditionally.
		/// </summary>
		public static String getStringFromArray(double[] doubleArray)
		{
			
			String result = java.lang.Double.toString(doubleArray[0]);
			for (int i = 1; i < doubleArray.Length; i++)
			{
				result = result + '|' + java.lang.Double.toString(doubleArray[i]);
			}
			return result;
		}
		public static String getStringFromArray(String[] stringArray)
		{
			
			// Only the first element is turned into the text "null" when missing; later null
			// elements concatenate as empty strings. An empty array throws at element zero.
			String result = stringArray[0] ?? "null";
			for (int i = 1; i < stringArray.Length; i++)
			{
				result = result + '|' + stringArray[i];
			}
			return result;
		}
		
		/// <summary>
		/// Mirrors getNumberArrayFrom1DRange with getText in place of getNumber, using the same
		/// type codes, inclusive counts and start-row or start-column walks.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual String[] getTextArrayFrom1DRange(String cellRef)  //throws PrilaTroException
		{
			Range range = getRangeFromName(cellRef);
			int sheetIndex = range.getSheetIndex();
			int startRow = range.getStartRow();
			int startCol = range.getStartCol();
			int rows = (range.getEndRow() - startRow) + 1;
			int cols = (range.getEndCol() - startCol) + 1;
			switch (range.getType())
			{
				
				case 2: 
					String[] textArray = new String[rows];
					for (int rowCount = 0; rowCount < rows; rowCount++)
					{
						textArray[rowCount] = getText(sheetIndex, startRow + rowCount, startCol);
					}
					return textArray;
				
				
				case 1: 
					textArray = new String[cols];
					for (int colCount = 0; colCount < cols; colCount++)
					{
						textArray[colCount] = getText(sheetIndex, startRow, startCol + colCount);
					}
					return textArray;
				
				
				case 0: 
					textArray = new String[1];
					textArray[0] = getText(sheetIndex, startRow, startCol);
					return textArray;
				
				
				default: 
					throw new PrilaTroException("CalcEngine.getNumberArrayFrom1DRange does not support named ranges of type Range.AREA");
				
			}
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual String getTextFromNamedCell(String cellRef)  //throws PrilaTroException
		{
			Range range = getRangeFromName(cellRef);
			String cell = getText(range.getSheetIndex(), range.getStartRow(), range.getStartCol());
			return cell;
		}
		
		/// <summary>
		/// Null after subdispose; otherwise the value last set by slurpCalc at load or by
		/// resetTimestamp.
		/// </summary>
		public virtual Date getTimestamp()
		{
			return timestamp;
		}
		
		/// <summary>
		/// Gets the version number for the library.
		/// </summary>
  		public static String getVersion()
		{
			return new java.lang.StringBuffer(VERSION).append(EvalContext.isServerRuntime()?" Server":"").ToString();
		}
		
		/// <summary>
		/// Resolves the name and exports the whole range, not just its start cell, wrapped in data
		/// and dataset elements.
		/// </summary>
		public virtual String getXMLDataFromNamedRange(String cellRef) //throws PrilaTroException
		{
			Range range = getRangeFromName(cellRef);
			return getXMLDataFromRange(range);
		}
		
		/// <summary>
		/// Builds a Range from the coordinates and returns only the dataset element, without the
		/// outer data element that the Range overload adds.
		/// </summary>
		public virtual String getXMLDataFromRange(int sheetIndex, int startRow, int startCol, int endRow, int endCol)
		{
			Range range = new Range(sheetIndex, startRow, startCol, endRow, endCol);
			return getXMLDataFromRangeHelper(range);
		}
		
		public virtual String getXMLDataFromRange(Range range)
		{
			return "<data>" + getXMLDataFromRangeHelper(range) + "</data>";
		}
		
		private String getXMLDataFromRangeHelper(Range range)
		{
			// Rows form the outer loop and columns the inner one, so cells appear in row-major
			// order, each as a datum element carrying its absolute row and column. For a range
			// starting at row 3, column 2 the first element is <datum row="3" col="2">…</datum>,
			// its content being the getText result passed through WorkbookXmlWriter.EscapeXml.
			int sheetIndex = range.getSheetIndex();
			int startRow = range.getStartRow();
			int startCol = range.getStartCol();
			String staticData = "<dataset>";
			// Both loops run from offset 0 up to and including end minus start, so a single-cell
			// range yields exactly one datum.
			for (int y = 0; y <= range.getEndRow() - startRow; y++)
			{
				for (int x = 0; x <= range.getEndCol() - startCol; x++)
				{
					String cell = getText(sheetIndex, startRow + y, startCol + x);
					staticData = staticData + "<datum row=\"" + (startRow + y) + "\"" + " col=" + "\"" + (startCol + x) + "\"" + ">" + "" + WorkbookXmlWriter.EscapeXml(cell) + "" + "</datum>";
				}
			}
			staticData = staticData + "</dataset>";
			return staticData;
		}
		
		
		/// <summary>
		/// Replaces the timestamp with the current time, as slurpCalc does when a workbook is
		/// loaded.
		/// </summary>
		public virtual void  resetTimestamp()
		{
			timestamp = new Date();
		}
		
		public abstract void  reset();
		public abstract void  reset(int sheetIndex);
		public abstract void  reset(int sheetIndex, int row, int col);
		public abstract void  reset(int row, int col);
		public abstract void  reset(String sheetName, int row, int col);
		public abstract void  reset(String cellAddr);
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void  setBooleanInNamedCell(String cellRef, bool value)  //throws PrilaTroException
		{
			Range range = getRangeFromName(cellRef);
			setBoolean(range.getSheetIndex(), range.getStartRow(), range.getStartCol(), value);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void  setDateInNamedCell(String cellRef, String value)  //throws PrilaTroException, ParseException
		{
			Range range = getRangeFromName(cellRef);
			setDate(range.getSheetIndex(), range.getStartRow(), range.getStartCol(), value);
		}
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void  setDateInNamedCell(String cellRef, EDate value)  //throws PrilaTroException
		{
			Range range = getRangeFromName(cellRef);
			setDate(range.getSheetIndex(), range.getStartRow(), range.getStartCol(), value);
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void  setNumberInNamedCell(String cellRef, double value)  //throws PrilaTroException
		{
			Range range = getRangeFromName(cellRef);
			setNumber(range.getSheetIndex(), range.getStartRow(), range.getStartCol(), value);
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void  setTextInNamedCell(String cellRef, String value)  //throws PrilaTroException
		{
			Range range = getRangeFromName(cellRef);
			setText(range.getSheetIndex(), range.getStartRow(), range.getStartCol(), value);
		}
		
		[MethodImpl(MethodImplOptions.Synchronized)]
		public virtual void  setValueInNamedCell(String cellRef, String value)  //throws PrilaTroException
		{
			Range range = getRangeFromName(cellRef);
			setValue(range.getSheetIndex(), range.getStartRow(), range.getStartCol(), value);
		}
		
		public abstract void  dispose();
		/// <summary>
		/// Releases the two fields held at this level, so getFileName and getTimestamp return null
		/// afterwards.
		/// </summary>
		protected internal virtual void  subdispose()
		{
			fileName = null;
			timestamp = null;
		}
		
		
		/// <summary>
		/// This is the method you call to get an instance of the Calc Engine.
		/// It returns an instance of the Calc Engine, and also takes as input an 
		/// input stream which is the spreadsheet file to act on.
		/// </summary>
		public static CalcEngine getCalcEngine(InputStream kdStream)  //throws IOException, PrilaTroException
		{
			// Locks on the type object, the same monitor the string overload uses, so loads
			// through these two methods run one at a time.
			lock (typeof(CalcEngine))
			{
				CalcEngine calcEngine = null;
				// The caller's stream is not closed here, so the caller keeps ownership of it; the
				// recorded file name is empty.
				DataInputStream in_Renamed = new DataInputStream(kdStream);
				calcEngine = slurpCalc(in_Renamed, "");
				
				// The loaded engine is the EvalContext built by slurpCalc and goes through
				// FormulaFunctions.ValidateLicense with two fresh FormulaValue objects before it
				// is returned.
				EvalContext context = (EvalContext) calcEngine;
				FormulaValue result = new FormulaValue();
				FormulaFunctions.ValidateLicense(context, result, new FormulaValue());
				return calcEngine;
			}
		}
		
		/// <summary>
		/// This is the method you call to get an instance of the Calc Engine.
		/// It returns an instance of the Calc Engine, and also takes as input a 
		/// file name or url of the spreadsheet file to act on.
		/// </summary>
		public static CalcEngine getCalcEngine(String fileOrURLName)  //throws IOException, PrilaTroException, SecurityException
		{
			lock (typeof(CalcEngine))
			{
				// Only names ending in the extension constant are accepted. Those starting with
				// file, http or ftp are parsed as a URL and handed to the URL overload; all others
				// are opened as a local file.
				if (fileOrURLName.EndsWith(KDC, StringComparison.Ordinal))
				{
					if ((fileOrURLName.StartsWith("file", StringComparison.Ordinal) || fileOrURLName.StartsWith("http", StringComparison.Ordinal)) || fileOrURLName.StartsWith("ftp", StringComparison.Ordinal))
					{
						try
						{
							URL fileUrl = new URL(fileOrURLName);
							// Monitor locks are reentrant, so the nested call does not block even
							// if it takes the same type lock.
							return getCalcEngine(fileUrl);
						}
						catch (MalformedURLException e)
						{
							// A malformed URL is reported as an IOException carrying the same
							// message.
							throw new IOException(e.getMessage());
						}
					}
					else
					{
						File xlsFile = new File(fileOrURLName);
						FileInputStream fis = new FileInputStream(xlsFile);
						DataInputStream in_Renamed = new DataInputStream(fis);
						CalcEngine calcEngine;
						try
						{
							calcEngine = slurpCalc(in_Renamed, fileOrURLName);
						}
						finally
						{
							// The file stream is closed whether or not loading succeeds, and
							// before validation runs.
							fis.close();
						}
						EvalContext context = (EvalContext) calcEngine;
						FormulaValue result = new FormulaValue();
						FormulaFunctions.ValidateLicense(context, result, new FormulaValue());
						return calcEngine;
					}
				}
				else
				{
					throw new IOException("File type not supported.");
				}
			}
		}
		
		
		/// <summary>
		/// Reads a header of two 9-byte fields, each parsed as decimal text: the expected inflated
		/// size and the payload size. The payload is then read, transformed by
		/// PayloadCodec.XorWithKey, inflated up to the declared size, decoded to a string and
		/// parsed by WorkbookLoader into an EvalContext, which is configured and stamped before it
		/// is returned.
		/// </summary>
		private static CalcEngine slurpCalc(DataInputStream in_Renamed, String fileName)  //throws IOException
		{
			sbyte[] buf = new sbyte[9];
			//read the uncompressed size (always 9 bytes)
			in_Renamed.read(buf, 0, 9);
			
			String val_Renamed = com.ms.vjsharp.lang.StringImpl.createString(buf);
			// Integer.parseInt throws NumberFormatException for text that is not a decimal
			// integer, so a malformed header fails here before any payload is read.
			int inflatedSize = Integer.parseInt(val_Renamed);
			
			//read the compressed XML size 
			in_Renamed.read(buf, 0, 9);
			val_Renamed = com.ms.vjsharp.lang.StringImpl.createString(buf);
			int xmlSize = Integer.parseInt(val_Renamed);
			
			// Negative sizes are rejected. This throw sits outside the try below, so its message
			// is not extended with the error-code text.
			if (inflatedSize < 0 || xmlSize < 0)
			{
				throw new PrilaTroException("Error reading KDC file: invalid size in header");
			}
			
			//read the compressed data in chunks so that memory follows the actual data
			sbyte[] chunk = new sbyte[8192];
			ByteArrayOutputStream compressed = new ByteArrayOutputStream();
			int remaining = xmlSize;
			// read returns -1 at end of stream, so a payload shorter than xmlSize raises
			// EOFException instead of looping; each pass asks for at most the bytes still owed.
			while (remaining > 0)
			{
				int count = in_Renamed.read(chunk, 0, System.Math.Min(chunk.Length, remaining));
				if (count < 0)
				{
					throw new EOFException();
				}
				compressed.write(chunk, 0, count);
				remaining -= count;
			}
			sbyte[] inBuff = compressed.toByteArray();
			//now unencrypt by the trivial algorythm
			
			inBuff = PayloadCodec.XorWithKey(inBuff, "PAYLOAD_KEY_PLACEHOLDER");
			
			try
			{
				Inflater inflater = new Inflater();
				// The whole payload is supplied at once; the read loop collected exactly xmlSize
				// bytes.
				inflater.setInput(inBuff, 0, xmlSize);
				
				ByteArrayOutputStream inflated = new ByteArrayOutputStream();
				int total = 0;
				// Output is capped at inflatedSize, so with inflatedSize 20000 the requests are
				// 8192, 8192 and 3616 bytes, and anything beyond is not produced. The loop also
				// ends when the inflater finishes, or when it yields nothing while needing more
				// input or a dictionary, which keeps truncated data from spinning; the buffer is
				// then just shorter than declared.
				while (total < inflatedSize && !inflater.finished())
				{
					int count = inflater.inflate(chunk, 0, System.Math.Min(chunk.Length, inflatedSize - total));
					if (count == 0 && (inflater.needsInput() || inflater.needsDictionary()))
					{
						break;
					}
					inflated.write(chunk, 0, count);
					total += count;
				}
				// end releases the inflater's resources once all output has been collected.
				inflater.end();
				sbyte[] decompressBuff = inflated.toByteArray();
				
				val_Renamed = com.ms.vjsharp.lang.StringImpl.createString(decompressBuff);
				
				
				WorkbookLoader xmlReader = new WorkbookLoader();
				EvalContext calcEngineAux5 = xmlReader.ReadBook(val_Renamed);
				
				// All sheets are locked first and the non-protected ones unlocked afterwards;
				// swapping the two calls would change which sheets end up locked. Sheet 1 is then
				// made active through the CalcEngine interface.
				calcEngineAux5.lockAllSheets();
				calcEngineAux5.unlockNonProtectedSheets();
				((CalcEngine)calcEngineAux5).setActiveSheet(1);
				// The fields are set directly on the new instance; the name is empty for stream
				// loads.
				calcEngineAux5.fileName = fileName;
				
				calcEngineAux5.timestamp = new Date();
				return calcEngineAux5;
			}
			catch (DataFormatException dfe1)
			{
				// Corrupt compressed data is reported as a PrilaTroException carrying the
				// inflater's message.
				throw new PrilaTroException("Error reading KDC file:" + dfe1.getMessage());
			}
			catch (PrilaTroException kce)
			{
				// Errors raised while parsing the workbook are rethrown with the text of the
				// /ErrorCodes.properties resource, read through ByteStringConverter.getStream,
				// appended after a period and a space.
				String xmlMessage = kce.getMessage();
				throw new PrilaTroException(xmlMessage + ". " + com.ms.vjsharp.lang.StringImpl.createString(ByteStringConverter.getStream("/ErrorCodes.properties")));
			}
		}
	}
}
