namespace Spreadsheet.calc {
using System;
/// <summary>
/// The CalcEngine members that Workbook does not implement yet: reading and writing cells,
/// the active sheet, names, recalculation and state save/load.
/// </summary>
public partial class Workbook {
   /// <summary>
   /// SplashDialog.detected, which stays false: the server detection that would set it is not
   /// rebuilt (see DetectionThread), so getVersion never reports " Server".
   /// </summary>
   protected internal static bool IsServerRuntime() {
      return SplashDialog.detected;
   }

   /// <summary>
   /// Writes workbook XML (WorkbookRecordLoader's elements) as the bytes of a .kdc file and closes
   /// the stream: the XML is zipped as the first entry, then XOR-encoded with the file key, the
   /// inverse of CalcEngine.ReadEngine.
   /// </summary>
   public static void SaveKdc(string workbookXml, java.io.OutputStream output) {
      sbyte[] data = Encoder.ZipToBytes(workbookXml);
      output.write(Encoder.XorWithKey(data, FileKey));
      output.close();
   }

   /// <summary>
   /// Reads a stream to its end as text and closes it.
   /// </summary>
   private static string ReadText(java.io.InputStream input) {
      java.io.ByteArrayOutputStream buffer = new java.io.ByteArrayOutputStream();
      sbyte[] chunk = new sbyte[4096];
      int count;
      while ((count = input.read(chunk, 0, chunk.Length)) != -1) {
         buffer.write(chunk, 0, count);
      }
      input.close();
      return com.ms.vjsharp.lang.StringImpl.createString(buffer.toByteArray());
   }

   /// <summary>
   /// Run on every freshly loaded workbook, before UnlockNonProtectedSheets. The 006 engine
   /// keeps no sheet or cell protection, so there is no lock to set.
   /// </summary>
   protected internal void LockAllSheets() {
   }

   /// <summary>
   /// Run on every freshly loaded workbook, after LockAllSheets. With no protection kept,
   /// every sheet is unprotected and there is no lock to lift.
   /// </summary>
   protected internal void UnlockNonProtectedSheets() {
   }

   /// <summary>
   /// Drops the cell's formula and empties its value; the value from before the first change is
   /// kept for reset, as the setters keep it.
   /// </summary>
   private void ClearCellOf(Worksheet sheet, int row, int col) {
      // Set as a result, so that the emptied cell counts as changed and saveState keeps it.
      sheet.SetCell(row, col, new CalcValue());
      sheet.GetOrCreateCell(row, col).ClearFormula();
   }

   public override void clearCell(int row, int col) {
      ClearCellOf(activeSheet, row, col);
   }

   public override void clearCell(int sheet, int row, int col) {
      ClearCellOf(this.GetSheetByIndex(sheet), row, col);
   }

   public override void clearCell(string sheetName, int row, int col) {
      ClearCellOf(this.GetSheetByName(sheetName), row, col);
   }

   public override void clearRange(Range range) {
      Worksheet sheet = this.GetSheetByIndex(range.getSheetIndex());
      for (int row = range.getStartRow(); row <= range.getEndRow(); ++row) {
         for (int col = range.getStartCol(); col <= range.getEndCol(); ++col) {
            ClearCellOf(sheet, row, col);
         }
      }
   }

   public override int getActiveSheetIndex() {
      return activeSheet.Index();
   }

   public override string getActiveSheetName() {
      return activeSheet.Name();
   }

   public override bool getBoolean(int row, int col) {
      return activeSheet.GetOrCreateCell(row, col).IsTrue();
   }

   public override bool getBoolean(int sheet, int row, int col) {
      return this.GetSheetByIndex(sheet).GetOrCreateCell(row, col).IsTrue();
   }

   public override bool getBoolean(string sheetName, int row, int col) {
      return this.GetSheetByName(sheetName).GetOrCreateCell(row, col).IsTrue();
   }

   /// <summary>
   /// The name that points at the cell, or its address (such as Sheet1!B3) when none does.
   /// </summary>
   public override string getCellName(int sheet, int row, int col) {
      Cell cell = this.GetSheetByIndex(sheet).GetOrCreateCell(row, col);
      java.util.Enumeration entries = names.Elements();
      while (entries.hasMoreElements()) {
         String name = (String)entries.nextElement();
         if (cell.Equals(names.Get(name))) {
            return name;
         }
      }
      return cell.ToString();
   }

   public override int getCellType(int row, int col) {
      return activeSheet.GetCellType(row, col);
   }

   public override int getCellType(int sheet, int row, int col) {
      return this.GetSheetByIndex(sheet).GetCellType(row, col);
   }

   public override int getCellType(string sheetName, int row, int col) {
      return this.GetSheetByName(sheetName).GetCellType(row, col);
   }

   public override EDate getDate(int row, int col) {
      return new EDate(activeSheet.GetNumber(row, col));
   }

   public override EDate getDate(int sheet, int row, int col) {
      return new EDate(this.GetSheetByIndex(sheet).GetNumber(row, col));
   }

   public override EDate getDate(string sheetName, int row, int col) {
      return new EDate(this.GetSheetByName(sheetName).GetNumber(row, col));
   }

   public override string getFormattedText(int row, int col) {
      return activeSheet.GetText(row, col);
   }

   public override string getFormattedText(int sheet, int row, int col) {
      return this.GetSheetByIndex(sheet).GetText(row, col);
   }

   public override string getFormattedText(string sheetName, int row, int col) {
      return this.GetSheetByName(sheetName).GetText(row, col);
   }

   public override bool getLogicalValue(int row, int col) {
      return getBoolean(row, col);
   }

   public override double getNumber(int row, int col) {
      return activeSheet.GetNumber(row, col);
   }

   public override double getNumber(int sheet, int row, int col) {
      return this.GetSheetByIndex(sheet).GetNumber(row, col);
   }

   public override double getNumber(string sheetName, int row, int col) {
      return this.GetSheetByName(sheetName).GetNumber(row, col);
   }

   public override Range getRangeFromName(string name) {
      Object entry = names.Get(name);
      if (entry is Range) {
         return (Range)entry;
      }
      if (entry is Cell) {
         return new Range((Cell)entry, (Cell)entry);
      }
      System.Text.StringBuilder message = new System.Text.StringBuilder(@"not a named cell or range: ");
      throw new PrilaTroException(message.Append(name).ToString());
   }

   public override int getSheetIndex(string sheetName) {
      return this.GetSheetByName(sheetName).Index();
   }

   public override string getSheetName(int sheet) {
      return this.GetSheetByIndex(sheet).Name();
   }

   /// <summary>
   /// The cells changed since loading, sheet by sheet, as XmlWorkbookWriter reads them back; cells
   /// with a formula are left out.
   /// </summary>
   public override string getState() {
      java.lang.StringBuffer buffer = new java.lang.StringBuffer();
      buffer.append("<workbook n=\"").append(XmlWorkbookWriter.EscapeXml(workbookName)).append("\" v=\"").append(VERSION).append("\">\r\n");
      for (int index = 0; index < sheetNames.Length; ++index) {
         if (sheetNames[index] != null) {
            this.GetSheetByName(sheetNames[index]).AppendXml(buffer);
         }
      }
      buffer.append("</workbook>\r\n");
      return buffer.toString();
   }

   public override Style getStyle(int row, int col) {
      return activeSheet.GetOrCreateCell(row, col).GetStyle();
   }

   public override Style getStyle(int sheet, int row, int col) {
      return this.GetSheetByIndex(sheet).GetOrCreateCell(row, col).GetStyle();
   }

   public override Style getStyle(string sheetName, int row, int col) {
      return this.GetSheetByName(sheetName).GetOrCreateCell(row, col).GetStyle();
   }

   public override string getText(int row, int col) {
      return activeSheet.GetOrCreateCell(row, col).GetText();
   }

   public override string getText(int sheet, int row, int col) {
      return this.GetSheetByIndex(sheet).GetOrCreateCell(row, col).GetText();
   }

   public override string getText(string sheetName, int row, int col) {
      return this.GetSheetByName(sheetName).GetOrCreateCell(row, col).GetText();
   }

   /// <summary>
   /// Reads a state written by saveEncodedState: Base64 text of the zipped state XML.
   /// </summary>
   public override void loadEncodedState(string state) {
      loadState(Encoder.UnzipToString(Base64.Decode(state)));
   }

   public override void loadState(java.io.File file) {
      loadState(new java.io.FileInputStream(file));
   }

   /// <summary>
   /// Reads the state to the end of the stream and closes it.
   /// </summary>
   public override void loadState(java.io.InputStream input) {
      loadState(ReadText(input));
   }

   public override void loadState(string state) {
      XmlWorkbookWriter reader = new XmlWorkbookWriter();
      reader.Load(this, state);
   }

   public override string processXMLState(java.io.File file) {
      return processXMLState(new java.io.FileInputStream(file));
   }

   public override string processXMLState(java.io.InputStream input) {
      return processXMLState(ReadText(input));
   }

   /// <summary>
   /// Stores the cells of the request's input element, then returns the cells, ranges and names
   /// that its outputSpec element asks for.
   /// </summary>
   public override string processXMLState(string state) {
      XmlWorkbookWriter writer = new XmlWorkbookWriter();
      return writer.ToXml(this, state);
   }

   /// <summary>
   /// Starts a new revision, so every formula is computed again, and computes each formula cell
   /// of every sheet at once.
   /// </summary>
   public override void recalc() {
      this.IncrementRevision();
      // Keys() yields the sheets themselves (LookupTable's naming is reversed).
      java.util.Enumeration sheets = sheetsByName.Keys();
      while (sheets.hasMoreElements()) {
         Worksheet sheet = (Worksheet)sheets.nextElement();
         for (int column = 0; column < sheet.columns.Length; ++column) {
            KdHashtable columnCells = sheet.columns[column];
            if (columnCells == null) {
               continue;
            }
            java.util.Enumeration cells = columnCells.GetKeys();
            while (cells.hasMoreElements()) {
               Cell cell = (Cell)cells.nextElement();
               if (cell.HasFormula()) {
                  cell.GetEvaluatedValue();
               }
            }
         }
      }
   }

   /// <summary>
   /// The state XML zipped and written as Base64 text, for keeping in a page or a cookie.
   /// </summary>
   public override string saveEncodedState() {
      return Base64.Encode(Encoder.ZipToBytes(getState()));
   }

   public override string saveState() {
      return getState();
   }

   public override void saveState(java.io.File file) {
      saveState(new java.io.FileOutputStream(file));
   }

   /// <summary>
   /// Writes the state XML to the stream and closes it.
   /// </summary>
   public override void saveState(java.io.OutputStream output) {
      output.write(com.ms.vjsharp.lang.StringImpl.getBytes(getState()));
      output.close();
   }

   public override void setActiveSheet(int sheet) {
      SetActiveSheet(this.GetSheetByIndex(sheet));
   }

   public override void setActiveSheet(string sheetName) {
      SetActiveSheet(this.GetSheetByName(sheetName));
   }

   public override void setBoolean(int sheet, int row, int col, bool value) {
      this.GetSheetByIndex(sheet).SetBoolean(row, col, value);
   }

   public override void setBoolean(int row, int col, bool value) {
      activeSheet.SetBoolean(row, col, value);
   }

   public override void setBoolean(string sheetName, int row, int col, bool value) {
      this.GetSheetByName(sheetName).SetBoolean(row, col, value);
   }

   /// <summary>
   /// Stores typed date text, such as "1/15/2004" or "1/15/2004 10:30", as its date serial number;
   /// text that is no date throws java.text.ParseException.
   /// </summary>
   public override void setDate(int sheet, int row, int col, string value) {
      this.GetSheetByIndex(sheet).SetNumber(row, col, new EDate(value).getSerialNum());
   }

   public override void setDate(int sheet, int row, int col, EDate value) {
      this.GetSheetByIndex(sheet).SetNumber(row, col, value.getSerialNum());
   }

   public override void setDate(int row, int col, string value) {
      activeSheet.SetNumber(row, col, new EDate(value).getSerialNum());
   }

   public override void setDate(int row, int col, EDate value) {
      activeSheet.SetNumber(row, col, value.getSerialNum());
   }

   public override void setDate(string sheetName, int row, int col, string value) {
      this.GetSheetByName(sheetName).SetNumber(row, col, new EDate(value).getSerialNum());
   }

   public override void setDate(string sheetName, int row, int col, EDate value) {
      this.GetSheetByName(sheetName).SetNumber(row, col, value.getSerialNum());
   }

   public override void setLogicalValue(int row, int col, bool value) {
      setBoolean(row, col, value);
   }

   public override void setNumber(int row, int col, double value) {
      activeSheet.SetNumber(row, col, value);
   }

   public override void setNumber(int sheet, int row, int col, double value) {
      this.GetSheetByIndex(sheet).SetNumber(row, col, value);
   }

   public override void setNumber(string sheetName, int row, int col, double value) {
      this.GetSheetByName(sheetName).SetNumber(row, col, value);
   }

   public override void setText(int sheet, int row, int col, string value) {
      this.GetSheetByIndex(sheet).SetText(row, col, value);
   }

   public override void setText(int row, int col, string value) {
      activeSheet.SetText(row, col, value);
   }

   public override void setText(string sheetName, int row, int col, string value) {
      this.GetSheetByName(sheetName).SetText(row, col, value);
   }

   public override void setValue(int sheet, int row, int col, string value) {
      this.GetSheetByIndex(sheet).SetValue(row, col, value);
   }

   public override void setValue(int row, int col, string value) {
      activeSheet.SetValue(row, col, value);
   }

   public override void setValue(string sheetName, int row, int col, string value) {
      this.GetSheetByName(sheetName).SetValue(row, col, value);
   }
}}
