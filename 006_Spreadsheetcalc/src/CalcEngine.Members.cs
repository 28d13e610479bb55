/*
 * Declares the abstract engine members that a concrete workbook fills in, plus three concrete
 * services built on them. getCalcEngine opens a URL's stream and passes it to LoadFrom while
 * holding the class-wide lock, so loads do not overlap. The two 2D readers resolve a name with
 * getRangeFromName and share ReadRange, which walks the rectangle and calls a per-cell getter for
 * each position.
 */
namespace Spreadsheet.calc {
    /// <summary>
    /// The members through which the loader (WorkbookRecordLoader), the formula parser and the
    /// evaluators build and reach a workbook; Workbook implements each of them.
    /// </summary>
    public abstract partial class CalcEngine {
        protected internal abstract void AddCellEntry(string name, int sheet, int row, int column);

        protected internal abstract void AddNameValue(string name, string formula);

        protected internal abstract void AddRangeName(string name, int sheet, int startRow, int startCol, int endRow, int endCol);

        protected internal abstract void AddCell(Cell cell);

        protected internal abstract void AddRowDefinition(int index, string text);

        protected internal abstract Worksheet AddSheet(int index, string name, int minRow, int minCol, int maxRow, int maxCol);

        protected internal abstract void SetStyle(int index, Style style);

        protected internal abstract void SetFormat(int index, Descriptor format);

        protected internal abstract ItemList EvaluateOperands(IEvaluator[] operands);

        protected internal abstract Cell GetCell(int row, int column);

        protected internal abstract Cell GetCellInSheet(int sheet, int row, int column);

        public abstract CalcValue CreateValue(sbyte code);

        public abstract Range CreateRange(int startRow, int startCol, int endRow, int endCol);

        public abstract Range CreateRangeOnSheet(int sheet, int startRow, int startCol, int endRow, int endCol);

        protected internal abstract RelativeCellReference CreateArrayCell(int sheet, int row, int column, int flags);

        public abstract RelativeReference CreateFormulaCell(int sheet, int startRow, int startCol, int endRow, int endCol, int flags);

        protected internal abstract System.Collections.ArrayList GetSpecialFuncs();

        protected internal abstract Worksheet GetSheetByIndex(int index);

        protected internal abstract void OnFileOpened(string path);

        public abstract void SetActiveSheet(Worksheet sheet);

        public abstract void SetFileDate(string date);

        /// <summary>
        /// Loads an engine from the workbook a URL points at, under the same class-wide lock as
        /// the other loaders; the URL's text becomes the file name.
        /// </summary>
        public static CalcEngine getCalcEngine(java.net.URL url) {
            // Held in a local so the finally block releases exactly the object that was entered,
            // even if classLock were reassigned in the meantime.
            object lockObject = classLock;
            __n3dd5e814ad6b667eca28007b.Enter(lockObject);
            try {
                java.io.BufferedInputStream buffered = new java.io.BufferedInputStream(url.openStream());
                CalcEngine engine = LoadFrom(buffered, url.toExternalForm());
                return engine;
            }
            finally {
                // The finally block runs on every exit, so an exception from openStream or
                // LoadFrom still releases the lock.
                System.Threading.Monitor.Exit(lockObject);
            }
        }

        /// <summary>
        /// The values of a named range row by row: element [r][c] is the cell at the range's
        /// start row + r and start column + c.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual double[][] getNumberArrayFrom2DRange(string name) {
            // Synchronized locks this instance for the call, so the read does not interleave with
            // other synchronized calls on the same engine. The (sheet, row, col) overload of
            // getNumber is the one that matches the Func.
            return this.ReadRange<double>(name, this.getNumber);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public virtual string[][] getTextArrayFrom2DRange(string name) {
            return this.ReadRange<string>(name, this.getText);
        }

        /// <summary>
        /// Bounds are inclusive. For a range with start row 2, end row 4, start column 2 and end
        /// column 3, rowCount is 3 and colCount is 2, and values[1][0] reads row 3, column 2. A
        /// name bound to a single cell comes back as a 1x1 array. An unknown name throws from
        /// getRangeFromName before any array is made.
        /// </summary>
        private T[][] ReadRange<T>(string name, System.Func<int, int, int, T> read) {
            Range range = this.getRangeFromName(name);
            int sheet = range.getSheetIndex();
            int startRow = range.getStartRow();
            int startCol = range.getStartCol();
            int rowCount = range.getEndRow() - startRow + 1;
            int colCount = range.getEndCol() - startCol + 1;
            T[][] values = new T[rowCount][];
            for(int row = 0; row < rowCount; ++row) {
                // Each row gets its own array, so the result is jagged, with every row the same
                // length.
                values[row] = new T[colCount];
                for(int col = 0; col < colCount; ++col) {
                    values[row][col] = read(sheet, startRow + row, startCol + col);
                }
            }

            return values;
        }
    }
}
