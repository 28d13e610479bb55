/*
 * Defines the abstract spreadsheet engine API and the static loader that turns a .kdc byte stream
 * into a live engine. Loading reads the whole stream, XOR-decodes it with FileKey, unzips the
 * first archive entry and hands the resulting text to WorkbookRecordLoader. The Workbook it builds
 * becomes the returned engine, with its name and load time recorded. Both getCalcEngine entry
 * points hold the shared classLock for the whole load. The other concrete members are convenience
 * wrappers: the named-cell and named-range accessors resolve a name with getRangeFromName and
 * forward to the abstract per-cell methods, and the static helpers convert column headers and join
 * arrays into delimited strings or XML.
 */
using com.ms.vjsharp.lang;

namespace Spreadsheet.calc {
    public abstract partial class CalcEngine {
        /// <summary>
        /// Shared lock object for the static getCalcEngine loaders, set once in the static
        /// constructor.
        /// </summary>
        private static java.lang.Class classLock;
        /// <summary>
        /// Version text reported by getVersion, which may add a server suffix.
        /// </summary>
        protected internal static string VERSION;
        /// <summary>
        /// Integer codes for the kind of content a cell holds; FORMULA is the only negative code
        /// and EMPTY is zero.
        /// </summary>
        public const int FORMULA = -1;
        public const int EMPTY = 0;
        public const int NUM = 1;
        public const int TXT = 2;
        public const int BOOL = 3;
        public const int ERR = 4;
        public const int DATE = 5;
        private static string fileExtension;
        private static string emptyText;
        private static string quoteText;
        /// <summary>
        /// The key a .kdc file's bytes are XOR-encoded with (ReadEngine, Workbook.SaveKdc).
        /// </summary>
        protected internal const string FileKey = @"Encoder.WriteCode FileSystemObject err ";
        private const bool defaultFlag = false;
        /// <summary>
        /// Set by ReadEngine to the name passed to the loader, which is empty when the engine is
        /// loaded from a bare stream; cleared by subdispose.
        /// </summary>
        private string fileName;
        /// <summary>
        /// Set to the load time by ReadEngine, refreshed by resetTimestamp and cleared by
        /// subdispose.
        /// </summary>
        private java.util.Date timestamp;

        /// <summary>
        /// Fills the static text fields and fetches the class lock before any loader can run.
        /// </summary>
        static CalcEngine() {
            VERSION = "4.2.1";
            fileExtension = ".kdc";
            emptyText = "";
            quoteText = "\"";
            classLock = __n3dd5e814ad6b667eca28007b.getClass(System.Type.GetType("Spreadsheet.calc.CalcEngine"));
        }

        public CalcEngine() {
        }

        /// <summary>
        /// Cell operations come in up to three overloads: (row, col), (sheet index, row, col) and
        /// (sheet name, row, col). The helpers below that call setSheet first then use the (row,
        /// col) form, so that form works on the sheet chosen by setSheet.
        /// </summary>
        public abstract void clearCell(int row, int col);

        public abstract void clearCell(int sheet, int row, int col);

        public abstract void clearCell(string sheetName, int row, int col);

        public abstract void clearRange(Range range);

        public abstract void dispose();

        public abstract int getActiveSheetIndex();

        public abstract string getActiveSheetName();

        public abstract bool getBoolean(int row, int col);

        public abstract bool getBoolean(int sheet, int row, int col);

        public abstract bool getBoolean(string sheetName, int row, int col);

        public abstract string getCellName(int sheet, int row, int col);

        public abstract int getCellType(int row, int col);

        public abstract int getCellType(int sheet, int row, int col);

        public abstract int getCellType(string sheetName, int row, int col);

        public abstract EDate getDate(int row, int col);

        public abstract EDate getDate(int sheet, int row, int col);

        public abstract EDate getDate(string sheetName, int row, int col);

        public abstract int getDynamicMaxCol();

        public abstract int getDynamicMaxRow();

        public abstract int getDynamicMinCol();

        public abstract int getDynamicMinRow();

        public abstract string getFileDate();

        public abstract string getFileVersion();

        public abstract string getFormattedText(int row, int col);

        public abstract string getFormattedText(int sheet, int row, int col);

        public abstract string getFormattedText(string sheetName, int row, int col);

        public abstract bool getLogicalValue(int row, int col);

        public abstract string getName(int index);

        public abstract int getNameCount();

        public abstract double getNumber(int row, int col);

        public abstract double getNumber(int sheet, int row, int col);

        public abstract double getNumber(string sheetName, int row, int col);

        public abstract Range getRangeFromName(string name);

        public abstract int getSheet();

        public abstract int getSheetCount();

        public abstract int getSheetIndex(string sheetName);

        public abstract string getSheetName(int sheet);

        public abstract int getSheetNumber(string sheetName);

        public abstract SpecialFunc getSpecialFunc(int index);

        public abstract int getSpecialFuncCount();

        public abstract string getState();

        public abstract int getStaticMaxCol();

        public abstract int getStaticMaxRow();

        public abstract int getStaticMinCol();

        public abstract int getStaticMinRow();

        public abstract Style getStyle(int row, int col);

        public abstract Style getStyle(int sheet, int row, int col);

        public abstract Style getStyle(string sheetName, int row, int col);

        public abstract string getText(int row, int col);

        public abstract string getText(int sheet, int row, int col);

        public abstract string getText(string sheetName, int row, int col);

        public abstract string getWorkbookName();

        public abstract bool isAllowCellFormulaOverwrite();

        public abstract bool isAutoPersist();

        public abstract void loadEncodedState(string state);

        public abstract void loadState(java.io.File file);

        public abstract void loadState(java.io.InputStream input);

        public abstract void loadState(string state);

        public abstract string processXMLState(java.io.File file);

        public abstract string processXMLState(java.io.InputStream input);

        public abstract string processXMLState(string state);

        public abstract void recalc();

        public abstract void reset();

        public abstract string saveEncodedState();

        public abstract string saveState();

        public abstract void saveState(java.io.File file);

        public abstract void saveState(java.io.OutputStream output);

        public abstract void setActiveSheet(int sheet);

        public abstract void setActiveSheet(string sheetName);

        public abstract void setAllowCellFormulaOverwrite(bool allow);

        public abstract void setAutoPersist(bool autoPersist);

        public abstract void setBoolean(int sheet, int row, int col, bool value);

        public abstract void setBoolean(int row, int col, bool value);

        public abstract void setBoolean(string sheetName, int row, int col, bool value);

        public abstract void setDate(int sheet, int row, int col, string value);

        public abstract void setDate(int sheet, int row, int col, EDate value);

        public abstract void setDate(int row, int col, string value);

        public abstract void setDate(int row, int col, EDate value);

        public abstract void setDate(string sheetName, int row, int col, string value);

        public abstract void setDate(string sheetName, int row, int col, EDate value);

        public abstract void setLogicalValue(int row, int col, bool value);

        public abstract void setNumber(int row, int col, double value);

        public abstract void setNumber(int sheet, int row, int col, double value);

        public abstract void setNumber(string sheetName, int row, int col, double value);

        public abstract void setSheet(int sheet);

        public abstract void setSubstituteError(string text);

        public abstract void setText(int sheet, int row, int col, string value);

        public abstract void setText(int row, int col, string value);

        public abstract void setText(string sheetName, int row, int col, string value);

        public abstract void setValue(int sheet, int row, int col, string value);

        public abstract void setValue(int row, int col, string value);

        public abstract void setValue(string sheetName, int row, int col, string value);

        /// <summary>
        /// Synchronized on the instance. Resolves the name and switches the current sheet with
        /// setSheet, which stays changed afterwards. It then reads only the range's top-left cell.
        /// The bool-to-int round trip returns the same value getBoolean gave.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual bool getBooleanFromNamedCell(string name) {
            Range range = this.getRangeFromName(name);
            this.setSheet(range.getSheetIndex());
            int result = this.getBoolean(range.getStartRow(), range.getStartCol()) ? 1 : 0;
            return result != 0;
        }

        /// <summary>
        /// Turns a raw .kdc stream into a Workbook engine. All bytes are buffered and the stream is
        /// closed before any decoding starts. The key is removed next, then the zip wrapper is
        /// opened, and only then is the text parsed. An IOException from unzipping or parsing is
        /// replaced by one whose message names the source.
        /// </summary>
        private static CalcEngine ReadEngine(java.io.BufferedInputStream input, string name) {
            java.io.ByteArrayOutputStream buffer = new java.io.ByteArrayOutputStream();
            int value;
            // read returns -1 only at end of stream; every other value is a single byte.
            while((value = input.read()) != -1) {
                buffer.write(value);
            }
            input.close();
            input = null;
            sbyte[] data = buffer.toByteArray();
            buffer.close();
            // XorWithKey runs over the whole buffer before Unzip, because Unzip expects the
            // decoded bytes.
            data = Encoder.XorWithKey(data, FileKey);
            Workbook workbook;
            try {
                data = Unzip(data);
                string text = StringImpl.createString(data);
                WorkbookRecordLoader loader = new WorkbookRecordLoader();
                workbook = loader.GetWorkbook(text);
                // All sheets are locked first and the unprotected ones are unlocked afterwards, so
                // the engine starts with only protected sheets locked. The unlock must come
                // second, because a later LockAllSheets would lock those sheets again.
                workbook.LockAllSheets();
                workbook.UnlockNonProtectedSheets();
                // Missing sheets and names are made only while the loader builds the workbook; the
                // loaded engine refuses them.
                workbook.autoCreate = false;
            }
            catch(java.io.IOException) {
                // The original message is dropped. The new one is "Difficulty opening: " followed
                // by the name, which is empty for stream loads.
                java.lang.StringBuffer message = new java.lang.StringBuffer(@"Difficulty opening: ");
                java.io.IOException error = new java.io.IOException(message.append(name).toString());
                throw error;
            }
            // The Workbook is returned as the engine, with sheet 1 made active and the name and
            // current time recorded.
            CalcEngine engine = workbook;
            engine.setActiveSheet(1);
            engine.fileName = name;
            engine.timestamp = new java.util.Date();
            return engine;
        }

        /// <summary>
        /// Loads an engine from any stream. The stream is buffered and passed on with an empty
        /// name, so getFileName on the result returns an empty string. classLock is held across the
        /// load and released in finally even when loading throws, so loads through these entry
        /// points run one at a time.
        /// </summary>
        public static CalcEngine getCalcEngine(java.io.InputStream input) {
            object lockObject = classLock;
            __n3dd5e814ad6b667eca28007b.Enter(lockObject);
            try {
                java.io.BufferedInputStream buffered = new java.io.BufferedInputStream(input);
                CalcEngine engine = LoadFrom(buffered, @"");
                return engine;
            }
            finally {
                System.Threading.Monitor.Exit(lockObject);
            }
        }

        /// <summary>
        /// Accepts only names ending in .kdc; anything else throws IOException("File type not
        /// supported."). A name starting with file, http or ftp is parsed as a URL and loaded
        /// through the URL overload, and any other .kdc name is opened as a local file. The checks
        /// are plain case-sensitive prefix and suffix tests, so "ftpdata.kdc" takes the URL route
        /// and "BOOK.KDC" is rejected.
        /// </summary>
        public static CalcEngine getCalcEngine(string name) {
            object lockObject = classLock;
            __n3dd5e814ad6b667eca28007b.Enter(lockObject);
            try {
                if(StringImpl.endsWith(name, @".kdc")) {
                    if(StringImpl.startsWith(name, @"file") || StringImpl.startsWith(name, @"http") || StringImpl.startsWith(name, @"ftp")) {
                        CalcEngine urlEngine;
                        try {
                            java.net.URL url = new java.net.URL(name);
                            urlEngine = getCalcEngine(url);
                        }
                        catch(java.net.MalformedURLException e) {
                            // A malformed URL surfaces as an IOException carrying the same
                            // message, so every failure raised in this overload is an IOException.
                            java.io.IOException error = new java.io.IOException(((java.lang.Throwable)e).getMessage());
                            throw error;
                        }
                        return urlEngine;
                    }

                    // A missing file throws from the FileInputStream constructor before ReadEngine
                    // runs. Otherwise ReadEngine closes the stream after reading it.
                    java.io.File file = new java.io.File(name);
                    java.io.FileInputStream fileInput = new java.io.FileInputStream(file);
                    java.io.BufferedInputStream buffered = new java.io.BufferedInputStream((java.io.InputStream)fileInput);
                    CalcEngine engine = LoadFrom(buffered, name);
                    return engine;
                }

                java.io.IOException unsupported = new java.io.IOException(@"File type not supported.");
                throw unsupported;
            }
            finally {
                System.Threading.Monitor.Exit(lockObject);
            }
        }

        /// <summary>
        /// The single path from both public loaders to ReadEngine.
        /// </summary>
        private static CalcEngine LoadFrom(java.io.BufferedInputStream input, string name) {
            return ReadEngine(input, name);
        }

        /// <summary>
        /// Uses the sheet-index overload instead of calling setSheet; only the start cell of the
        /// named range is examined.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual int getCellTypeFromNamedCell(string name) {
            Range range = this.getRangeFromName(name);
            return this.getCellType(range.getSheetIndex(), range.getStartRow(), range.getStartCol());
        }

        /// <summary>
        /// Maps a column number to its header text through Workbook.ColumnLabel.
        /// </summary>
        public static string getColumnHeaderTextFromNumber(int column) {
            return Workbook.ColumnLabel(column);
        }

        /// <summary>
        /// Reads the named range's top-left cell through the sheet-index getDate overload; any
        /// other cells in the range are ignored.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual EDate getDateFromNamedCell(string name) {
            Range range = this.getRangeFromName(name);
            EDate result = this.getDate(range.getSheetIndex(), range.getStartRow(), range.getStartCol());
            return result;
        }

        /// <summary>
        /// Returns null after subdispose.
        /// </summary>
        public virtual string getFileName() {
            return this.fileName;
        }

        /// <summary>
        /// Formatted text of the named range's start cell, read without changing the current sheet
        /// through setSheet.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual string getFormattedTextFromNamedCell(string name) {
            Range range = this.getRangeFromName(name);
            string result = this.getFormattedText(range.getSheetIndex(), range.getStartRow(), range.getStartCol());
            return result;
        }

        /// <summary>
        /// Alias of getBooleanFromNamedCell, including its setSheet side effect.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual bool getLogicalValueFromNamedCell(string name) {
            return this.getBooleanFromNamedCell(name);
        }

        /// <summary>
        /// Reads a one-dimensional named range into an array in sheet order. Type 2 walks down
        /// rowCount rows at the start column, and type 1 walks across colCount columns at the start
        /// row. Type 0 reads only the start cell, and any other type throws PrilaTroException. For
        /// a type 2 range over rows 3 to 7 in column 2, rowCount is 7 - 3 + 1 = 5 and the result
        /// holds rows 3, 4, 5, 6 and 7.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual double[] getNumberArrayFrom1DRange(string name) {
            Range range = this.getRangeFromName(name);
            int sheet = range.getSheetIndex();
            int startRow = range.getStartRow();
            int startCol = range.getStartCol();
            // Range bounds are inclusive, hence the +1; only the count that matches the range type
            // is used.
            int rowCount = range.getEndRow() - startRow + 1;
            int colCount = range.getEndCol() - startCol + 1;
            switch(range.getType()) {
                case 2:
                    double[] columnValues = new double[rowCount];
                    int rowIndex = 0;
                    while(rowIndex < rowCount) {
                        columnValues[rowIndex] = this.getNumber(sheet, startRow + rowIndex, startCol);
                        ++rowIndex;
                    }

                    return columnValues;
                case 1:
                    double[] rowValues = new double[colCount];
                    int colIndex = 0;
                    while(colIndex < colCount) {
                        rowValues[colIndex] = this.getNumber(sheet, startRow, startCol + colIndex);
                        ++colIndex;
                    }

                    return rowValues;
                case 0:
                    double[] cellValue = new double[1];
                    cellValue[0] = this.getNumber(sheet, startRow, startCol);
                    return cellValue;
                default:
                    PrilaTroException error = new PrilaTroException("CalcEngine.getNumberArrayFrom1DRange does not support named ranges of type Range.AREA");
                    throw error;
            }
        }

        /// <summary>
        /// Converts a one- or two-letter header to a 1-based column number, treating each letter as
        /// a digit with A = 1. "C" gives 67 - 65 + 1 = 3, and "AB" gives 1 * 26 + (66 - 65 + 1) =
        /// 28. Headers of any other length, including the empty string, throw PrilaTroException.
        /// </summary>
        public static int getNumberFromColumnHeader(string header) {
            int length = StringImpl.length(header);
            char[] chars = new char[length];
            StringImpl.getChars(header, 0, length, chars, 0);
            if(length == 1) {
                return chars[0] - 65 + 1;
            }

            if(length == 2) {
                int first = chars[0] - 65 + 1;
                return first * 26 + chars[1] - 65 + 1;
            }

            java.lang.StringBuffer message = new java.lang.StringBuffer(@"Invalid column header:");
            PrilaTroException error = new PrilaTroException(message.append(header).toString());
            throw error;
        }

        /// <summary>
        /// Number in the named range's start cell, read through the sheet-index overload.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual double getNumberFromNamedCell(string name) {
            Range range = this.getRangeFromName(name);
            double result = this.getNumber(range.getSheetIndex(), range.getStartRow(), range.getStartCol());
            return result;
        }

        /// <summary>
        /// Joins a grid into one string, with cells in a row separated by "|" and rows by "~" and
        /// no "~" after the last row. The column count comes from row 0, so every row needs at
        /// least that many entries, and an empty outer array throws on values[0].
        /// </summary>
        public static string getStringFrom2DArray(double[][] values) {
            string result = emptyText;
            int rows = values.Length;
            int cols = values[0].Length;
            for(int row = 0; row < rows; ++row) {
                java.lang.StringBuffer buffer = new java.lang.StringBuffer(StringImpl.valueOf((object)result));
                result = buffer.append(values[row][0]).toString();
                int col;
                for(col = 1; col < cols; ++col) {
                    buffer = new java.lang.StringBuffer(StringImpl.valueOf((object)result));
                    result = buffer.append(@"|").append(values[row][col]).toString();
                }

                if(row != rows - 1) {
                    buffer = new java.lang.StringBuffer(StringImpl.valueOf((object)result));
                    result = buffer.append(@"~").toString();
                }
            }

            return result;
        }

        /// <summary>
        /// Same layout as the double overload: {{a, b}, {c, d}} becomes a|b~c|d.
        /// </summary>
        public static string getStringFrom2DArray(string[][] values) {
            string result = emptyText;
            int rows = values.Length;
            int cols = values[0].Length;
            for(int row = 0; row < rows; ++row) {
                java.lang.StringBuffer buffer = new java.lang.StringBuffer(StringImpl.valueOf((object)result));
                result = buffer.append(values[row][0]).toString();
                int col;
                for(col = 1; col < cols; ++col) {
                    buffer = new java.lang.StringBuffer(StringImpl.valueOf((object)result));
                    result = buffer.append(@"|").append(values[row][col]).toString();
                }

                if(row != rows - 1) {
                    buffer = new java.lang.StringBuffer(StringImpl.valueOf((object)result));
                    result = buffer.append(@"~").toString();
                }
            }

            return result;
        }

        /// <summary>
        /// Joins the values with "|". A one-element array returns just that value, and an empty
        /// array throws on values[0].
        /// </summary>
        public static string getStringFromArray(double[] values) {
            string result = StringImpl.valueOf(values[0]);
            for(int index = 1; index < values.Length; ++index) {
                java.lang.StringBuffer buffer = new java.lang.StringBuffer(StringImpl.valueOf((object)result));
                result = buffer.append(@"|").append(values[index]).toString();
            }

            return result;
        }

        /// <summary>
        /// String counterpart of the double overload: [x, y, z] becomes x|y|z.
        /// </summary>
        public static string getStringFromArray(string[] values) {
            string result = StringImpl.valueOf((object)values[0]);
            for(int index = 1; index < values.Length; ++index) {
                java.lang.StringBuffer buffer = new java.lang.StringBuffer(StringImpl.valueOf((object)result));
                result = buffer.append(@"|").append(values[index]).toString();
            }

            return result;
        }

        /// <summary>
        /// Text counterpart of getNumberArrayFrom1DRange with the same type handling, reading each
        /// cell through getText(sheet, row, col). Any range type other than 0, 1 or 2 throws
        /// PrilaTroException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual string[] getTextArrayFrom1DRange(string name) {
            Range range = this.getRangeFromName(name);
            int sheet = range.getSheetIndex();
            int startRow = range.getStartRow();
            int startCol = range.getStartCol();
            int rowCount = range.getEndRow() - startRow + 1;
            int colCount = range.getEndCol() - startCol + 1;
            switch(range.getType()) {
                case 2:
                    string[] columnValues = new string[rowCount];
                    int rowIndex = 0;
                    while(rowIndex < rowCount) {
                        columnValues[rowIndex] = this.getText(sheet, startRow + rowIndex, startCol);
                        ++rowIndex;
                    }

                    return columnValues;
                case 1:
                    string[] rowValues = new string[colCount];
                    int colIndex = 0;
                    while(colIndex < colCount) {
                        rowValues[colIndex] = this.getText(sheet, startRow, startCol + colIndex);
                        ++colIndex;
                    }

                    return rowValues;
                case 0:
                    string[] cellValue = new string[1];
                    cellValue[0] = this.getText(sheet, startRow, startCol);
                    return cellValue;
                default:
                    PrilaTroException error = new PrilaTroException("CalcEngine.getNumberArrayFrom1DRange does not support named ranges of type Range.AREA");
                    throw error;
            }
        }

        /// <summary>
        /// Text of the named range's top-left cell only, read through the sheet-index overload.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual string getTextFromNamedCell(string name) {
            Range range = this.getRangeFromName(name);
            string result = this.getText(range.getSheetIndex(), range.getStartRow(), range.getStartCol());
            return result;
        }

        /// <summary>
        /// Returns the load time until resetTimestamp replaces it, and null after subdispose.
        /// </summary>
        public virtual java.util.Date getTimestamp() {
            return this.timestamp;
        }

        /// <summary>
        /// Gives "4.2.1" normally and "4.2.1 Server" when Workbook.IsServerRuntime returns true.
        /// </summary>
        public static string getVersion() {
            return VERSION + (!Workbook.IsServerRuntime() ? emptyText : @" Server");
        }

        /// <summary>
        /// The result is wrapped in &lt;data&gt; and &lt;/data&gt; because the call goes through
        /// the Range overload.
        /// </summary>
        public virtual string getXMLDataFromNamedRange(string name) {
            Range range = this.getRangeFromName(name);
            return this.getXMLDataFromRange(range);
        }

        /// <summary>
        /// Builds a Range from the bounds and returns the bare &lt;dataset&gt; element, without the
        /// &lt;data&gt; wrapper that the Range overload adds.
        /// </summary>
        public virtual string getXMLDataFromRange(int sheet, int startRow, int startCol, int endRow, int endCol) {
            Range range = new Range(sheet, startRow, startCol, endRow, endCol);
            return this.BuildDataset(range);
        }

        /// <summary>
        /// Wraps the output of BuildDataset to give
        /// &lt;data&gt;&lt;dataset&gt;...&lt;/dataset&gt;&lt;/data&gt;.
        /// </summary>
        public virtual string getXMLDataFromRange(Range range) {
            string result = @"<data>";
            java.lang.StringBuffer buffer = new java.lang.StringBuffer(StringImpl.valueOf((object)result));
            result = buffer.append(this.BuildDataset(range)).toString();
            buffer = new java.lang.StringBuffer(StringImpl.valueOf((object)result));
            result = buffer.append(@"</data>").toString();
            return result;
        }

        /// <summary>
        /// Writes one datum per cell, row by row and left to right within each row, using absolute
        /// row and column numbers. It calls setSheet, so the current sheet stays changed
        /// afterwards, and it reads through the (row, col) getText overload. Both bounds are
        /// inclusive: a range from (2,1) to (3,2) gives the order (2,1), (2,2), (3,1), (3,2).
        /// </summary>
        private string BuildDataset(Range range) {
            this.setSheet(range.getSheetIndex());
            int startRow = range.getStartRow();
            int startCol = range.getStartCol();
            string result = @"<dataset>";
            for(int rowOffset = 0; rowOffset <= range.getEndRow() - startRow; ++rowOffset) {
                for(int colOffset = 0; colOffset <= range.getEndCol() - startCol; ++colOffset) {
                    string text = this.getText(startRow + rowOffset, startCol + colOffset);
                    java.lang.StringBuffer buffer = new java.lang.StringBuffer(StringImpl.valueOf((object)result));
                    // Each cell becomes <datum row="r" col="c"> holding the cell's text alone, escaped
                    // for XML.
                    result = buffer.append(@"<datum row=""").append(startRow + rowOffset).append("\"").append(@" col=").append("\"").append(startCol + colOffset).append("\"").append(">").append("").toString();
                    buffer = new java.lang.StringBuffer(StringImpl.valueOf((object)result));
                    result = buffer.append(XmlWorkbookWriter.EscapeXml(text)).append("").toString();
                    buffer = new java.lang.StringBuffer(StringImpl.valueOf((object)result));
                    result = buffer.append(@"</datum>").toString();
                }
            }

            java.lang.StringBuffer closing = new java.lang.StringBuffer(StringImpl.valueOf((object)result));
            result = closing.append(@"</dataset>").toString();
            return result;
        }

        /// <summary>
        /// Sets the timestamp to now, so getTimestamp no longer returns the load time.
        /// </summary>
        public virtual void resetTimestamp() {
            this.timestamp = new java.util.Date();
        }

        /// <summary>
        /// Writes only the start cell of the named range; any other cells it covers are left
        /// untouched.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual void setBooleanInNamedCell(string name, bool value) {
            Range range = this.getRangeFromName(name);
            this.setBoolean(range.getSheetIndex(), range.getStartRow(), range.getStartCol(), value);
        }

        /// <summary>
        /// The date string is passed to setDate unparsed, so how it is read depends on the
        /// subclass.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual void setDateInNamedCell(string name, string value) {
            Range range = this.getRangeFromName(name);
            this.setDate(range.getSheetIndex(), range.getStartRow(), range.getStartCol(), value);
        }

        /// <summary>
        /// Writes the EDate into the start cell of the named range through the sheet-index
        /// overload.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual void setDateInNamedCell(string name, EDate value) {
            Range range = this.getRangeFromName(name);
            this.setDate(range.getSheetIndex(), range.getStartRow(), range.getStartCol(), value);
        }

        /// <summary>
        /// Stores the library in a static member of UserFunctionCall, so it is shared by every
        /// engine instance and the last call wins.
        /// </summary>
        public virtual void setDotNetUDFManager(IDotNetUserDefinedFunctionLib library) {
            UserFunctionCall.UserFunctionLib = library;
        }

        /// <summary>
        /// Alias of setBooleanInNamedCell.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual void setLogicalValueInNamedCell(string name, bool value) {
            this.setBooleanInNamedCell(name, value);
        }

        /// <summary>
        /// Unlike setValueInNamedCell, this goes through setSheet and the (row, col) overload, so
        /// the current sheet is left on the name's sheet.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual void setNumberInNamedCell(string name, double value) {
            Range range = this.getRangeFromName(name);
            this.setSheet(range.getSheetIndex());
            this.setNumber(range.getStartRow(), range.getStartCol(), value);
        }

        /// <summary>
        /// Same setSheet-then-(row, col) path as setNumberInNamedCell, with the same lasting change
        /// to the current sheet.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual void setTextInNamedCell(string name, string value) {
            Range range = this.getRangeFromName(name);
            this.setSheet(range.getSheetIndex());
            this.setText(range.getStartRow(), range.getStartCol(), value);
        }

        /// <summary>
        /// Uses the sheet-index setValue, so this method makes no setSheet call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual void setValueInNamedCell(string name, string value) {
            Range range = this.getRangeFromName(name);
            this.setValue(range.getSheetIndex(), range.getStartRow(), range.getStartCol(), value);
        }

        /// <summary>
        /// Clears the two fields this base class owns, after which getFileName and getTimestamp
        /// return null.
        /// </summary>
        protected internal virtual void subdispose() {
            this.fileName = null;
            this.timestamp = null;
        }

        /// <summary>
        /// Returns the bytes of the first entry in a zip archive held in memory. getNextEntry must
        /// run before any read, because it positions the stream at that entry's data. Reading then
        /// stops at the end of that entry, so any later entries are ignored.
        /// </summary>
        private static sbyte[] Unzip(sbyte[] data) {
            java.io.ByteArrayInputStream byteInput = new java.io.ByteArrayInputStream(data);
            java.util.zip.ZipInputStream zipInput = new java.util.zip.ZipInputStream((java.io.InputStream)byteInput);
            java.io.BufferedInputStream buffered = new java.io.BufferedInputStream((java.io.InputStream)zipInput);
            java.util.zip.ZipEntry entry = zipInput.getNextEntry();
            java.io.ByteArrayOutputStream output = new java.io.ByteArrayOutputStream();
            int value;
            while((value = buffered.read()) != -1) {
                output.write(value);
            }

            zipInput.close();
            ((java.io.InputStream)byteInput).close();
            return output.toByteArray();
        }
    }
}
