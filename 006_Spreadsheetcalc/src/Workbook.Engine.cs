namespace Spreadsheet.calc {
using System;
/// <summary>
/// The CalcEngine members that Workbook does not implement yet: reading and writing cells,
/// the active sheet, names, recalculation and state save/load.
/// </summary>
public partial class Workbook {
   /// <summary>
   /// True when the engine runs under a server licence; getVersion then reports " Server".
   /// </summary>
   protected internal static bool IsServerRuntime() {
      throw new NotImplementedException();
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
      Cell cell = sheet.GetOrCreateCell(row, col);
      if (!sheet.originalCells.containsKey(cell)) {
         sheet.originalCells.put(cell, cell.GetMarkedValue().MemberwiseClone());
      }
      cell.ClearFormula();
      cell.ResetValue();
      this.IncrementRevision();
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

   public override string getCellName(int sheet, int row, int col) {
      throw new NotImplementedException();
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
      throw new NotImplementedException();
   }

   public override EDate getDate(int sheet, int row, int col) {
      throw new NotImplementedException();
   }

   public override EDate getDate(string sheetName, int row, int col) {
      throw new NotImplementedException();
   }

   public override string getFormattedText(int row, int col) {
      throw new NotImplementedException();
   }

   public override string getFormattedText(int sheet, int row, int col) {
      throw new NotImplementedException();
   }

   public override string getFormattedText(string sheetName, int row, int col) {
      throw new NotImplementedException();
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

   public override string getState() {
      throw new NotImplementedException();
   }

   public override Style getStyle(int row, int col) {
      throw new NotImplementedException();
   }

   public override Style getStyle(int sheet, int row, int col) {
      throw new NotImplementedException();
   }

   public override Style getStyle(string sheetName, int row, int col) {
      throw new NotImplementedException();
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

   public override void loadEncodedState(string state) {
      throw new NotImplementedException();
   }

   public override void loadState(java.io.File file) {
      throw new NotImplementedException();
   }

   public override void loadState(java.io.InputStream input) {
      throw new NotImplementedException();
   }

   public override void loadState(string state) {
      throw new NotImplementedException();
   }

   public override string processXMLState(java.io.File file) {
      throw new NotImplementedException();
   }

   public override string processXMLState(java.io.InputStream input) {
      throw new NotImplementedException();
   }

   public override string processXMLState(string state) {
      throw new NotImplementedException();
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

   public override string saveEncodedState() {
      throw new NotImplementedException();
   }

   public override string saveState() {
      throw new NotImplementedException();
   }

   public override void saveState(java.io.File file) {
      throw new NotImplementedException();
   }

   public override void saveState(java.io.OutputStream output) {
      throw new NotImplementedException();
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

   public override void setDate(int sheet, int row, int col, string value) {
      throw new NotImplementedException();
   }

   public override void setDate(int sheet, int row, int col, EDate value) {
      throw new NotImplementedException();
   }

   public override void setDate(int row, int col, string value) {
      throw new NotImplementedException();
   }

   public override void setDate(int row, int col, EDate value) {
      throw new NotImplementedException();
   }

   public override void setDate(string sheetName, int row, int col, string value) {
      throw new NotImplementedException();
   }

   public override void setDate(string sheetName, int row, int col, EDate value) {
      throw new NotImplementedException();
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
