/*
 * Implements the workbook side of a formula calculation engine. Loaders call the Add and Set
 * overrides to register sheets, cells, names, shared row formulas, styles and formats, and
 * evaluation code later resolves references against them. Sheets are kept twice: by index in a
 * name array and by name in a lookup table, and GetSheetByIndex goes from the array to the name
 * and then to the table. Many accessors read activeSheet, so a sheet must be made active before
 * they are called. dispose nulls the collections, so the instance cannot be used afterwards.
 */
namespace Spreadsheet.calc {
using System;
using System.Collections;
public partial class Workbook : CalcEngine {
   private static string messagePrefix;
   private static string applicationLabel;
   protected internal static string ProductName;
   protected internal static string ProductEdition;
   private const char FirstLetter = 'A';
   private const int LastLetterIndex = 25;
   private const int FirstIndex = 1;
   private const int InitialPoolSize = 100;
   private const int Limit200 = 200;
   private const int Limit300 = 300;
   private const int Limit400 = 400;
   private const int Limit500 = 500;
   private const int Limit550 = 550;
   private const int Limit600 = 600;
   private const int Limit700 = 700;
   private const int Limit800 = 800;
   protected internal const int ModeVersion = 2;
   protected internal const int ModeValidate = 1;
   protected internal const int ModeNone = 0;
   protected internal const int NoIndex = -1;
   /// <summary>
   /// ValidateMode XORs this with ModeFlagsSecondary and compares the result to the Mode constants.
   /// </summary>
   protected internal static int ModeFlagsPrimary;
   protected internal static int ModeFlagsSecondary;
   private const bool DefaultEnabled = true;
   private bool validated = false;
   private Object syncRoot = new Object();
   private String workbookName;
   private String fileVersion;
   private String fileDate;
   protected internal Worksheet activeSheet;
   protected internal ElementStack registry = new ElementStack();
   /// <summary>
   /// Holds pending evaluation slots; EvaluateOperands reads them counting back from the current
   /// position.
   /// </summary>
   protected internal CellPool formulaStack = new CellPool(InitialPoolSize);
   private LookupTable sheetsByName = new LookupTable();
   protected internal ArrayList cellList = new ArrayList();
   /// <summary>
   /// Maps a sheet index to its sheet name. The array has a fixed size of 256, so an index outside
   /// 0..255 throws IndexOutOfRangeException in AddSheet and GetSheetByIndex.
   /// </summary>
   private String[] sheetNames = new String[256];
   protected internal LookupTable names = new LookupTable();
   /// <summary>
   /// Filled on the first getName call and reused on later calls.
   /// </summary>
   private String[] nameCache = null;
   protected internal CustomHashtable rowTable = new CustomHashtable();
   protected internal ChainedHashTable styleList = new ChainedHashTable();
   protected internal ChainedHashTable formatList = new ChainedHashTable();
   /// <summary>
   /// Starts at short.MaxValue, so the first increment in reset or IncrementRevision wraps it to
   /// -32768 in the default unchecked context.
   /// </summary>
   protected internal short revision = ((short)32767);
   private String source;
   /// <summary>
   /// When true, GetOrCreateNameEntry and GetSheetByIndex create a missing entry instead of
   /// throwing PrilaTroException.
   /// </summary>
   protected internal bool autoCreate = true;
   protected internal bool autoPersist = true;
   protected internal bool allowFormulaOverwrite = false;
   private ArrayList specialFuncs = new ArrayList();
   protected internal Workbook(String name, String sourceText) {
      workbookName = name;
      this.source = sourceText;
   }
   
   /// <summary>
   /// GetCellInSheet can create the sheet (when autoCreate is set) and the cell, so binding a name
   /// never needs the cell to exist first.
   /// </summary>
   protected internal override void AddCellEntry(String name, int sheet, int row, int column) {
      Cell cell = this.GetCellInSheet(sheet, row, column);
      names.Put(name, cell);
   }
   
   /// <summary>
   /// An existing entry is updated in place, so holders of that NamedFormula object see the new
   /// formula. The cast expects any entry stored under this name to be a NamedFormula; a name bound
   /// to a cell or range by AddCellEntry or AddRangeName would throw InvalidCastException here.
   /// </summary>
   protected internal override void AddNameValue(String name, String formula) {
      NamedFormula entry = (NamedFormula)names.Get(name);
      if (entry == null) {
         entry = new NamedFormula(name, formula);
         names.Put(name, entry);
      }
      else {
         entry.SetFormula(formula);
      }
   }
   
   /// <summary>
   /// The range keeps the Worksheet object resolved at this moment, not the index.
   /// </summary>
   protected internal override void AddRangeName(String name, int sheet, int startRow, int startCol, int endRow, int endCol) {
      Range range = new Range(this.GetSheetByIndex(sheet), startRow, startCol, endRow, endCol);
      names.Put(name, range);
   }
   
   protected internal override void AddCell(Cell cell) {
      this.cellList.Add(cell);
   }
   
   /// <summary>
   /// Stored under its index in rowTable and read back by GetRowDefinition.
   /// </summary>
   protected internal override void AddRowDefinition(int index, String text) {
      SharedFormula entry = new SharedFormula(index, text);
      rowTable.Put(index, entry);
   }
   
   /// <summary>
   /// If the index is already in use, the existing sheet is renamed: it is removed under its old
   /// name, given new dimensions and re-added under the new name, so the Worksheet object and its
   /// cells are kept. Otherwise a new sheet is stored under the name it reports. In both cases
   /// sheetNames[index] is written last, and GetSheetByIndex reads it.
   /// </summary>
   protected internal override Worksheet AddSheet(int index, String name, int minRow, int minCol, int maxRow, int maxCol) {
      String oldName = sheetNames[index];
      Worksheet sheet;
      if (oldName != null) {
         sheet = (Worksheet)sheetsByName.Remove(oldName);
         sheet.SetDimensions(index, name, minRow, minCol, maxRow, maxCol);
         sheetsByName.Put(name, sheet);
      }
      else {
         Worksheet created = new Worksheet(this, index, name, minRow, minCol, maxRow, maxCol);
         sheet = created;
         sheetsByName.Put((sheet.Name()), sheet);
      }
      sheetNames[index] = name;
      return sheet;
   }
   
   protected internal override void SetStyle(int index, Style style) {
      styleList.Put(index, style);
   }
   
   protected internal override void SetFormat(int index, Descriptor format) {
      formatList.Put(index, format);
   }
   
   /// <summary>
   /// Flattens the operands into one list of values and stops at the first null slot. Ranges are
   /// expanded through their sheet, single cells add their marked value, plain values are added as
   /// they are, and any other reference type adds nothing.
   /// </summary>
   sealed protected internal override ItemList EvaluateOperands(IEvaluator[] operands) {
      ItemList items = new ItemList();
      int count = ((int)operands.Length);
      int top = formulaStack.Position();
      for (int index = 0; index < count; ++ index) {
         if (operands[index] == null) {
            break;
         }
         Reference reference;
         if (operands[index] is Reference) {
            reference = (Reference)operands[index];
         }
         else {
            // Operand i is evaluated with the slot at top - i - 1. For example, with position 5
            // and three operands, the slots are 4, 3 and 2.
            reference = operands[index].evaluate(formulaStack.ItemAt(top - index - 1));
         }
         if (reference is Range) {
            Range range = (Range)reference;
            Worksheet sheet = this.GetSheetByIndex(range.getSheetIndex());
            int endCol = range.getEndCol();
            // Columns form the outer loop, so for A1:B2 the cells of column A are added before
            // those of column B.
            for (int column = range.getStartCol(); column <= endCol; ++ column) {
               sheet.ApplyToCells(items, column, range.getStartRow(), range.getEndRow());
            }
         }
         else if (reference is Cell) {
            Cell cell = (Cell)reference;
            CalcValue value = cell.GetMarkedValue();
            // The value is flagged as evaluated before it joins the list.
            value.SetEvaluated(true);
            items.Add(value);
         }
         else if (reference is CalcValue) {
            CalcValue value = (CalcValue)reference;
            items.Add(value);
         }
      }
      return items;
   }
   
   /// <summary>
   /// Worked example: primary 3 and secondary 1 give 2 (ModeVersion), which prints the banner. A
   /// result of 1 calls ReadValidation. Any other result, including 0 when both flags are equal,
   /// throws.
   /// </summary>
   protected internal virtual void ValidateMode() {
      int mode = (ModeFlagsPrimary ^ ModeFlagsSecondary);
      if (mode == ModeVersion) {
         Console.Out.WriteLine(@"Demo" + " " + @"Version");
      }
      else if (mode == ModeValidate) {
         this.ReadValidation();
      }
      else {
         PrilaTroException error = new PrilaTroException(Encoder.DecodeOptional("", true));
         throw error;
      }
   }
   
   private void ReadValidation() {
      _ = this.validated;
   }
   
   /// <summary>
   /// Runs the base cleanup first. It then walks the sheet table and calls ReleaseCells on each
   /// entry before dropping references. The loop needs sheetsByName to be set, so a second call to
   /// dispose throws NullReferenceException there.
   /// </summary>
   public override void dispose() {
      base.subdispose();
      java.util.Enumeration sheets = sheetsByName.Keys();
      while (sheets.hasMoreElements()) {
         Worksheet sheet = (Worksheet)sheets.nextElement();
         sheet.ReleaseCells();
      }
      activeSheet = null;
      registry = null;
      formulaStack = null;
      if (sheetsByName != null) {
         sheetsByName.Clear();
      }
      sheetsByName = null;
      if (cellList != null) {
         cellList.Clear();
      }
      cellList = null;
      sheetNames = null;
      if (names != null) {
         names.Clear();
      }
      names = null;
      nameCache = null;
      rowTable = null;
      if (styleList != null) {
         styleList.Clear();
      }
      styleList = null;
      if (formatList != null) {
         formatList.Clear();
      }
      formatList = null;
   }
   
   /// <summary>
   /// Uses the active sheet and throws NullReferenceException if none has been set. The cell is
   /// created if it is missing.
   /// </summary>
   protected internal override Cell GetCell(int row, int column) {
      return activeSheet.GetOrCreateCell(row, column);
   }
   
   protected internal override Cell GetCellInSheet(int sheet, int row, int column) {
      return this.GetSheetByIndex(sheet).GetOrCreateCell(row, column);
   }
   
   /// <summary>
   /// Converts a 1-based column number to letters. Columns 1 to 26 give one letter (1 → A, 26 → Z).
   /// Larger numbers take the zero-based quotient and remainder by 26. For example, 28 becomes 27,
   /// quotient 1 gives A and remainder 1 gives B, so the label is AB. Two letters reach column 702
   /// (ZZ).
   /// </summary>
   protected internal static String ColumnLabel(int column) {
      column = column - 1;
      String label;
      if (column <= 25) {
         label = ((char)(column + 65)).ToString();
      }
      else {
         int first = (column / 26);
         int second = (column % 26);
         label = ((char)(first + 65 - 1)).ToString();
         System.Text.StringBuilder builder = new System.Text.StringBuilder((label));
         label = (builder.Append((char)(second + 65))).ToString();
      }
      return label;
   }
   
   /// <summary>
   /// The four dynamic bounds come from the cells actually used on the active sheet.
   /// </summary>
   public override int getDynamicMaxCol() {
      return activeSheet.LastUsedColumn();
   }
   
   public override int getDynamicMaxRow() {
      return activeSheet.LastUsedRow();
   }
   
   public override int getDynamicMinCol() {
      return activeSheet.FirstUsedColumn();
   }
   
   public override int getDynamicMinRow() {
      return activeSheet.FirstUsedRow();
   }
   
   /// <summary>
   /// Turns an error code into a FormulaError and wraps it as a value that formulas can return.
   /// </summary>
   sealed public override CalcValue CreateValue(sbyte code) {
      FormulaError error = FormulaError.FromCode(code);
      CalcValue value = new CalcValue(error);
      return value;
   }
   
   public override String getFileDate() {
      return fileDate;
   }
   
   public override String getFileVersion() {
      return fileVersion;
   }
   
   /// <summary>
   /// On the first call, builds nameCache from names.Elements() in enumeration order, then indexes
   /// it. position must be less than the name count at the time the cache was built.
   /// </summary>
   public override String getName(int position) {
      if (nameCache == null) {
         int count = names.Size();
         nameCache = new String[count];
         int index = 0;
         java.util.Enumeration entries = names.Elements();
         while (entries.hasMoreElements()) {
            nameCache[index] = (String)entries.nextElement();
            index = index + 1;
         }
      }
      return nameCache[position];
   }
   
   public override int getNameCount() {
      return names.Size();
   }
   
   /// <summary>
   /// With autoCreate set, a missing name gets a NamedFormula made without a formula, stored for
   /// later lookups. Otherwise the call throws an error that includes the name.
   /// </summary>
   protected internal virtual NamedFormula GetOrCreateNameEntry(String name) {
      NamedFormula entry = (NamedFormula)names.Get(name);
      if (entry == null) {
         if (autoCreate) {
            entry = new NamedFormula(name);
            names.Put(name, entry);
         }
         else {
            System.Text.StringBuilder message = new System.Text.StringBuilder(@"name does not exist: ");
            PrilaTroException error = new PrilaTroException(((message.Append(name)).ToString()));
            throw error;
         }
      }
      return entry;
   }
   
   /// <summary>
   /// The range binds to whichever sheet is active at the time of the call.
   /// </summary>
   sealed public override Range CreateRange(int startRow, int startCol, int endRow, int endCol) {
      Range range = new Range(activeSheet, startRow, startCol, endRow, endCol);
      return range;
   }
   
   sealed public override Range CreateRangeOnSheet(int sheet, int startRow, int startCol, int endRow, int endCol) {
      Range range = new Range(this.GetSheetByIndex(sheet), startRow, startCol, endRow, endCol);
      return range;
   }
   
   /// <summary>
   /// The flags are narrowed to sbyte, which keeps only the low 8 bits, so 200 becomes -56.
   /// </summary>
   protected internal override RelativeCellReference CreateArrayCell(int sheet, int row, int column, int flags) {
      return new RelativeCellReference(this.GetSheetByIndex(sheet), row, column, (sbyte)flags);
   }
   
   sealed public override RelativeReference CreateFormulaCell(int sheet, int startRow, int startCol, int endRow, int endCol, int flags) {
      return new RelativeReference(this.GetSheetByIndex(sheet), startRow, startCol, endRow, endCol, (sbyte)flags);
   }
   
   protected internal virtual SharedFormula GetRowDefinition(int index) {
      SharedFormula entry = rowTable.Get(index);
      return entry;
   }
   
   public override int getSheet() {
      return getActiveSheetIndex();
   }
   
   /// <summary>
   /// This counts the entries in the name table, not the highest sheet index.
   /// </summary>
   public override int getSheetCount() {
      return sheetsByName.Size();
   }
   
   public override int getSheetNumber(String name) {
      return getSheetIndex(name);
   }
   
   public override SpecialFunc getSpecialFunc(int index) {
      return (SpecialFunc)specialFuncs[index];
   }
   
   public override int getSpecialFuncCount() {
      return specialFuncs.Count;
   }
   
   /// <summary>
   /// Returns the list object itself, so adding to it changes getSpecialFuncCount and
   /// getSpecialFunc.
   /// </summary>
   protected internal override System.Collections.ArrayList GetSpecialFuncs() {
      return specialFuncs;
   }
   
   /// <summary>
   /// WriteLine appends Environment.NewLine, so the text always ends with a line break.
   /// </summary>
   protected internal static String FormatException(Exception exception) {
      System.IO.StringWriter writer = new System.IO.StringWriter();
      writer.WriteLine(exception.ToString());
      return writer.ToString();
   }
   
   public override int getStaticMaxCol() {
      return activeSheet.GetColumnOffset();
   }
   
   public override int getStaticMaxRow() {
      return activeSheet.GetRowOffset();
   }
   
   public override int getStaticMinCol() {
      return activeSheet.GetColumnCount();
   }
   
   public override int getStaticMinRow() {
      return activeSheet.GetRowCount();
   }
   
   /// <summary>
   /// Sizes the char buffer from the file length in bytes and fills it with a single Read call.
   /// </summary>
   protected internal static String ReadFile(System.IO.FileInfo file) {
      int length = (int)file.Length;
      char[] buffer = new char[length];
      System.IO.StreamReader reader = new System.IO.StreamReader(file.FullName);
      reader.Read(buffer, 0, length);
      reader.Close();
      String text = new String(buffer);
      return text;
   }
   
   /// <summary>
   /// Lines are joined with no separator, so "a\nb" becomes "ab". The reader and the stream passed
   /// in are both closed.
   /// </summary>
   private String ReadStream(System.IO.Stream stream) {
      System.IO.StreamReader reader;
      String line, text;
      reader = new System.IO.StreamReader(stream);
      line = reader.ReadLine();
      text = "";
      while (line != null) {
         System.Text.StringBuilder builder = new System.Text.StringBuilder((text));
         text = (builder.Append(line)).ToString();
         line = reader.ReadLine();
      }
      reader.Close();
      stream.Close();
      return text;
   }
   
   public override String getWorkbookName() {
      return workbookName;
   }
   
   /// <summary>
   /// For an unused index with autoCreate set, a placeholder 1×1 sheet named "xSheet" plus the
   /// index is added (index 3 gives "xSheet3"). The result is then always resolved through the name
   /// table.
   /// </summary>
   protected internal override Worksheet GetSheetByIndex(int index) {
      if (sheetNames[index] == null) {
         System.Text.StringBuilder message;
         if (!autoCreate) {
            message = new System.Text.StringBuilder(@"sheet does not exist: ");
            PrilaTroException error = new PrilaTroException(((message.Append(index)).ToString()));
            throw error;
         }
         message = new System.Text.StringBuilder(@"xSheet");
         this.AddSheet(index, ((message.Append(index)).ToString()), 1, 1, 1, 1);
      }
      return GetSheetByName(sheetNames[index]);
   }
   
   /// <summary>
   /// The lookup ignores case, so "Sheet1" and "SHEET1" find the same sheet. A missing name throws.
   /// </summary>
   protected internal virtual Worksheet GetSheetByName(String name) {
      Worksheet sheet = (Worksheet)sheetsByName.GetIgnoreCase(name);
      if (sheet == null) {
         System.Text.StringBuilder message = new System.Text.StringBuilder(@"sheet does not exist: ");
         PrilaTroException error = new PrilaTroException(((message.Append(name)).ToString()));
         throw error;
      }
      return sheet;
   }
   
   protected internal override void OnFileOpened(String path) {
   }
   
   public override bool isAllowCellFormulaOverwrite() {
      return allowFormulaOverwrite;
   }
   
   public override bool isAutoPersist() {
      return autoPersist;
   }
   
   protected internal static bool IsLicenseValid() {
      return true;
   }
   
   private String BuildWelcomeText() {
      System.Text.StringBuilder text = new System.Text.StringBuilder(@"Welcome to Sample Works Product installation
" + "<SECRET_PART_1>");
      return (text.Append(0).Append("<SECRET_PART_2>").Append("&H")).ToString();
   }
   
   /// <summary>
   /// Calls RestoreCells on each entry of the sheet table, increments revision and then makes sheet
   /// 1 active through setSheet.
   /// </summary>
   public override void reset() {
      java.util.Enumeration sheets = sheetsByName.Keys();
      while (sheets.hasMoreElements()) {
         Worksheet sheet = (Worksheet)sheets.nextElement();
         sheet.RestoreCells();
      }
      ++revision;
      setSheet(1);
   }
   
   public override void SetActiveSheet(Worksheet sheet) {
      activeSheet = sheet;
   }
   
   public override void setAllowCellFormulaOverwrite(bool allow) {
      allowFormulaOverwrite = allow;
   }
   
   public override void setAutoPersist(bool persist) {
      autoPersist = persist;
   }
   
   public override void SetFileDate(String date) {
      fileDate = date;
   }
   
   public virtual void SetFileVersion(String version) {
      fileVersion = version;
   }
   
   /// <summary>
   /// Uses the same wrapping increment as reset.
   /// </summary>
   protected internal void IncrementRevision() {
      ++revision;
   }
   
   public override void setSheet(int sheet) {
      setActiveSheet(sheet);
   }
   
   /// <summary>
   /// Called on the FormulaError type rather than through this workbook, so the message is not tied
   /// to this instance.
   /// </summary>
   public override void setSubstituteError(String message) {
      FormulaError.SetCustomMessage(message);
   }
}}
