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

   public override void clearCell(int row, int col) {
      throw new NotImplementedException();
   }

   public override void clearCell(int sheet, int row, int col) {
      throw new NotImplementedException();
   }

   public override void clearCell(string sheetName, int row, int col) {
      throw new NotImplementedException();
   }

   public override void clearRange(Range range) {
      throw new NotImplementedException();
   }

   public override int getActiveSheetIndex() {
      throw new NotImplementedException();
   }

   public override string getActiveSheetName() {
      throw new NotImplementedException();
   }

   public override bool getBoolean(int row, int col) {
      throw new NotImplementedException();
   }

   public override bool getBoolean(int sheet, int row, int col) {
      throw new NotImplementedException();
   }

   public override bool getBoolean(string sheetName, int row, int col) {
      throw new NotImplementedException();
   }

   public override string getCellName(int sheet, int row, int col) {
      throw new NotImplementedException();
   }

   public override int getCellType(int row, int col) {
      throw new NotImplementedException();
   }

   public override int getCellType(int sheet, int row, int col) {
      throw new NotImplementedException();
   }

   public override int getCellType(string sheetName, int row, int col) {
      throw new NotImplementedException();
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
      throw new NotImplementedException();
   }

   public override double getNumber(int row, int col) {
      throw new NotImplementedException();
   }

   public override double getNumber(int sheet, int row, int col) {
      throw new NotImplementedException();
   }

   public override double getNumber(string sheetName, int row, int col) {
      throw new NotImplementedException();
   }

   public override Range getRangeFromName(string name) {
      throw new NotImplementedException();
   }

   public override int getSheetIndex(string sheetName) {
      throw new NotImplementedException();
   }

   public override string getSheetName(int sheet) {
      throw new NotImplementedException();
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
      throw new NotImplementedException();
   }

   public override string getText(int sheet, int row, int col) {
      throw new NotImplementedException();
   }

   public override string getText(string sheetName, int row, int col) {
      throw new NotImplementedException();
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

   public override void recalc() {
      throw new NotImplementedException();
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
      throw new NotImplementedException();
   }

   public override void setActiveSheet(string sheetName) {
      throw new NotImplementedException();
   }

   public override void setBoolean(int sheet, int row, int col, bool value) {
      throw new NotImplementedException();
   }

   public override void setBoolean(int row, int col, bool value) {
      throw new NotImplementedException();
   }

   public override void setBoolean(string sheetName, int row, int col, bool value) {
      throw new NotImplementedException();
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
      throw new NotImplementedException();
   }

   public override void setNumber(int row, int col, double value) {
      throw new NotImplementedException();
   }

   public override void setNumber(int sheet, int row, int col, double value) {
      throw new NotImplementedException();
   }

   public override void setNumber(string sheetName, int row, int col, double value) {
      throw new NotImplementedException();
   }

   public override void setText(int sheet, int row, int col, string value) {
      throw new NotImplementedException();
   }

   public override void setText(int row, int col, string value) {
      throw new NotImplementedException();
   }

   public override void setText(string sheetName, int row, int col, string value) {
      throw new NotImplementedException();
   }

   public override void setValue(int sheet, int row, int col, string value) {
      throw new NotImplementedException();
   }

   public override void setValue(int row, int col, string value) {
      throw new NotImplementedException();
   }

   public override void setValue(string sheetName, int row, int col, string value) {
      throw new NotImplementedException();
   }
}}
