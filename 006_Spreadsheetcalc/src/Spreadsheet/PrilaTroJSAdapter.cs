using System;

using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace Spreadsheet{
namespace calc {
  public class PrilaTroJSAdapter 
  {
      /// <summary>
      /// Public int codes from -1 to 4 for callers to compare against; no method here reads them,
      /// and getCellType hands back the engine's int unchanged.
      /// </summary>
      public const int FORMULA = -1;
      public const int EMPTY = 0;
      public const int NUM = 1;
      public const int TXT = 2;
      public const int BOOL = 3;
      public const int ERR = 4;
      /// <summary>
      /// Set once by the constructor and never replaced; every method dereferences it, so an
      /// adapter built with null fails on its first call.
      /// </summary>
      [JavaFlags(4)]
      protected internal CalcEngine engine;

      public PrilaTroJSAdapter(CalcEngine calcEngine) {
          this.engine = calcEngine;
      }
      virtual public void clearCell(System.Int32 row, System.Int32 col) {
          engine.clearCell(row, col);
      }
      /// <summary>
      /// The leading int goes unchanged to the engine's three-argument clearCell.
      /// </summary>
      virtual public void clearCellI(System.Int32 index, System.Int32 row, System.Int32 col) {
          engine.clearCell(index, row, col);
      }
      virtual public void clearCellS(System.String st, System.Int32 row, System.Int32 col) {
          engine.clearCell(st, row, col);
      }

      /// <summary>
      /// Makes two engine calls: the name is resolved to a range first, then that range is cleared.
      /// </summary>
      virtual public void clearNamedRange(System.String str) {
          engine.clearRange(engine.getRangeFromName(str));
      }
      virtual public System.Int32 getActiveSheetIndex() {
          return engine.getActiveSheetIndex();
      }
      virtual public System.String getActiveSheetName() {
          return engine.getActiveSheetName();
      }
      virtual public System.Boolean getBoolean(System.Int32 row, System.Int32 col) {
          return engine.getBoolean(row, col);
      }
      /// <summary>
      /// JavaThrownExceptions only records a checked exception for Java-style callers; C# does not
      /// enforce it, and the engine's exception passes through as is.
      /// </summary>
      [JavaThrownExceptions("1;belnotix/calc/PrilaTroException;")]
      virtual public System.Boolean getBooleanFromNamedCell(System.String namedRange) {
          return engine.getBooleanFromNamedCell(namedRange);
      }
      virtual public System.Boolean getBooleanI(System.Int32 index, System.Int32 row, System.Int32 col) {
          return engine.getBoolean(index, row, col);
      }
      virtual public System.Boolean getBooleanS(System.String st, System.Int32 row, System.Int32 col) {
          return engine.getBoolean(st, row, col);
      }
      virtual public System.Int32 getCellType(System.Int32 row, System.Int32 col) {
          return engine.getCellType(row, col);
      }
      virtual public System.Int32 getCellTypeI(System.Int32 index, System.Int32 row, System.Int32 col) {
          return engine.getCellType(index, row, col);
      }
      virtual public System.Int32 getCellTypeS(System.String st, System.Int32 row, System.Int32 col) {
          return engine.getCellType(st, row, col);
      }
      /// <summary>
      /// The engine's date result is turned into text with ToString, so callers get a string rather
      /// than a date object.
      /// </summary>
      virtual public System.String getDate(System.Int32 row, System.Int32 col) {
          return engine.getDate(row, col).ToString();
      }
      virtual public System.String getDateI(System.Int32 index, System.Int32 row, System.Int32 col) {
          return engine.getDate(index, row, col).ToString();
      }
      virtual public System.String getDateS(System.String st, System.Int32 row, System.Int32 col) {
          return engine.getDate(st, row, col).ToString();
      }
      /// <summary>
      /// The dynamic and static min and max getters are plain forwards; the adapter adds no bounds
      /// of its own.
      /// </summary>
      virtual public System.Int32 getDynamicMaxCol() {
          return engine.getDynamicMaxCol();
      }
      virtual public System.Int32 getDynamicMaxRow() {
          return engine.getDynamicMaxRow();
      }
      virtual public System.Int32 getDynamicMinCol() {
          return engine.getDynamicMinCol();
      }
      virtual public System.Int32 getDynamicMinRow() {
          return engine.getDynamicMinRow();
      }
      virtual public System.String getFormattedText(System.Int32 row, System.Int32 col) {
          return engine.getFormattedText(row, col);
      }
      [JavaThrownExceptions("1;belnotix/calc/PrilaTroException;")]
      virtual public System.String getFormattedTextFromNamedCell(System.String namedRange) {
          return engine.getFormattedTextFromNamedCell(namedRange);
      }
      virtual public System.String getFormattedTextI(System.Int32 index, System.Int32 row, System.Int32 col) {
          return engine.getFormattedText(index, row, col);
      }
      virtual public System.String getFormattedTextS(System.String st, System.Int32 row, System.Int32 col) {
          return engine.getFormattedText(st, row, col);
      }
      /// <summary>
      /// nameIndex is passed on unchecked; any range check is the engine's.
      /// </summary>
      virtual public System.String getName(System.Int32 nameIndex) {
          return engine.getName(nameIndex);
      }
      virtual public System.Int32 getNameCount() {
          return engine.getNameCount();
      }
      virtual public System.Double getNumber(System.Int32 row, System.Int32 col) {
          return engine.getNumber(row, col);
      }
      virtual public System.Double getNumberFromNamedCell(System.String namedRange) {
          return engine.getNumberFromNamedCell(namedRange);
      }
      virtual public System.Double getNumberI(System.Int32 index, System.Int32 row, System.Int32 col) {
          return engine.getNumber(index, row, col);
      }
      virtual public System.Double getNumberS(System.String st, System.Int32 row, System.Int32 col) {
          return engine.getNumber(st, row, col);
      }
      /// <summary>
      /// The engine returns an array for the range text, and the static helper
      /// CalcEngine.getStringFromArray joins it into one string.
      /// </summary>
      [JavaThrownExceptions("1;belnotix/calc/PrilaTroException;")]
      virtual public System.String getNumberStringFrom1DRange(System.String range) {
          return CalcEngine.getStringFromArray(engine.getNumberArrayFrom1DRange(range));
      }
      [JavaThrownExceptions("1;belnotix/calc/PrilaTroException;")]
      virtual public System.String getNumberStringFrom2DRange(System.String range) {
          return CalcEngine.getStringFrom2DArray(engine.getNumberArrayFrom2DRange(range));
      }
      virtual public System.Int32 getSheetCount() {
          return engine.getSheetCount();
      }
      virtual public System.Int32 getSheetIndex(System.String sheet) {
          return engine.getSheetIndex(sheet);
      }
      virtual public System.String getSheetName(System.Int32 index) {
          return engine.getSheetName(index);
      }
      /// <summary>
      /// Returns the engine's SpecialFunc object itself; the adapter makes no copy.
      /// </summary>
      virtual public SpecialFunc getSpecialFunc(System.Int32 index) {
          return engine.getSpecialFunc(index);
      }
      virtual public System.Int32 getSpecialFuncCount() {
          return engine.getSpecialFuncCount();
      }
      virtual public System.String getState() {
          return engine.getState();
      }
      virtual public System.Int32 getStaticMaxCol() {
          return engine.getStaticMaxCol();
      }
      virtual public System.Int32 getStaticMaxRow() {
          return engine.getStaticMaxRow();
      }
      virtual public System.Int32 getStaticMinCol() {
          return engine.getStaticMinCol();
      }
      virtual public System.Int32 getStaticMinRow() {
          return engine.getStaticMinRow();
      }
      virtual public System.String getText(System.Int32 row, System.Int32 col) {
          return engine.getText(row, col);
      }
      [JavaThrownExceptions("1;belnotix/calc/PrilaTroException;")]
      virtual public System.String getTextFromNamedCell(System.String namedRange) {
          return engine.getTextFromNamedCell(namedRange);
      }
      virtual public System.String getTextI(System.Int32 index, System.Int32 row, System.Int32 col) {
          return engine.getText(index, row, col);
      }
      virtual public System.String getTextS(System.String st, System.Int32 row, System.Int32 col) {
          return engine.getText(st, row, col);
      }
      [JavaThrownExceptions("1;belnotix/calc/PrilaTroException;")]
      virtual public System.String getTextStringFrom1DRange(System.String range) {
          return CalcEngine.getStringFromArray(engine.getTextArrayFrom1DRange(range));
      }
      [JavaThrownExceptions("1;belnotix/calc/PrilaTroException;")]
      virtual public System.String getTextStringFrom2DRange(System.String range) {
          return CalcEngine.getStringFrom2DArray(engine.getTextArrayFrom2DRange(range));
      }
      virtual public System.String getWorkbookName() {
          return engine.getWorkbookName();
      }
      virtual public System.Boolean isAllowCellFormulaOverwrite() {
          return engine.isAllowCellFormulaOverwrite();
      }
      virtual public System.Boolean isAutoPersist() {
          return engine.isAutoPersist();
      }
      /// <summary>
      /// The state text goes to the engine unchanged; getState above returns the engine's state
      /// text the same way.
      /// </summary>
      virtual public void loadState(System.String args) {
          engine.loadState(args);
      }
      /// <summary>
      /// The XML text goes to the engine and its string answer comes back unchanged.
      /// </summary>
      virtual public System.String processXMLState(System.String xml) {
          return engine.processXMLState(xml);
      }
      /// <summary>
      /// The adapter caches nothing, so getters called after this read whatever values the engine
      /// now holds.
      /// </summary>
      virtual public void recalc() {
          engine.recalc();
      }
      virtual public void reset() {
          engine.reset();
      }
      /// <summary>
      /// setActiveSheetI and setActiveSheetS map onto the two engine setActiveSheet overloads, one
      /// taking an int and one a string.
      /// </summary>
      virtual public void setActiveSheetI(System.Int32 index) {
          engine.setActiveSheet(index);
      }
      virtual public void setActiveSheetS(System.String sheet) {
          engine.setActiveSheet(sheet);
      }
      virtual public void setAllowCellFormulaOverwrite(System.Boolean param) {
          engine.setAllowCellFormulaOverwrite(param);
      }
      virtual public void setAutoPersist(System.Boolean param) {
          engine.setAutoPersist(param);
      }
      virtual public void setBoolean(System.Int32 row, System.Int32 col, System.Boolean param) {
          engine.setBoolean(row, col, param);
      }
      virtual public void setBooleanI(System.Int32 index, System.Int32 row, System.Int32 col, System.Boolean param) {
          engine.setBoolean(index, row, col, param);
      }
      virtual public void setBooleanInNamedCell(System.String namedRange, System.Boolean param) {
          engine.setBooleanInNamedCell(namedRange, param);
      }
      virtual public void setBooleanS(System.String st, System.Int32 row, System.Int32 col, System.Boolean param) {
          engine.setBoolean(st, row, col, param);
      }
      /// <summary>
      /// The date arrives as text and parsing is left to the engine, whose ParseException passes
      /// through.
      /// </summary>
      [JavaThrownExceptions("1;java/text/ParseException;")]
      virtual public void setDate(System.Int32 row, System.Int32 col, System.String param) {
          engine.setDate(row, col, param);
      }
      [JavaThrownExceptions("1;java/text/ParseException;")]
      virtual public void setDateI(System.Int32 index, System.Int32 row, System.Int32 col, System.String param) {
          engine.setDate(index, row, col, param);
      }
      [JavaThrownExceptions("1;java/text/ParseException;")]
      virtual public void setDateS(System.String st, System.Int32 row, System.Int32 col, System.String param) {
          engine.setDate(st, row, col, param);
      }
      /// <summary>
      /// The D forms pass the double on as is.
      /// </summary>
      virtual public void setNumberD(System.Int32 row, System.Int32 col, System.Double param) {
          engine.setNumber(row, col, param);
      }
      virtual public void setNumberID(System.Int32 index, System.Int32 row, System.Int32 col, System.Double param) {
          engine.setNumber(index, row, col, param);
      }
      /// <summary>
      /// java.lang.Double.valueOf parses first: "3.5" gives 3.5 and "1e3" gives 1000.0; text that
      /// is not a number throws NumberFormatException before the engine is called, so nothing is
      /// set.
      /// </summary>
      virtual public void setNumberIS(System.Int32 index, System.Int32 row, System.Int32 col, System.String param) {
          System.Double param_0;
          param_0 = java.lang.Double.valueOf(param).doubleValue();
          engine.setNumber(index, row, col, param_0);
      }
      virtual public void setNumberInNamedCellD(System.String namedRange, System.Double param) {
          engine.setNumberInNamedCell(namedRange, param);
      }
      /// <summary>
      /// Parses the same way as setNumberIS, then calls the named-cell setter.
      /// </summary>
      virtual public void setNumberInNamedCellS(System.String namedRange, System.String param) {
          System.Double param_0;
          param_0 = java.lang.Double.valueOf(param).doubleValue();
          engine.setNumberInNamedCell(namedRange, param_0);
      }
      virtual public void setNumberS(System.Int32 row, System.Int32 col, System.String param) {
          System.Double param_0;
          param_0 = java.lang.Double.valueOf(param).doubleValue();
          engine.setNumber(row, col, param_0);
      }
      virtual public void setNumberSD(System.String st, System.Int32 row, System.Int32 col, System.Double param) {
          engine.setNumber(st, row, col, param);
      }
      /// <summary>
      /// Parses the same way, then calls the overload that takes a leading string.
      /// </summary>
      virtual public void setNumberSS(System.String st, System.Int32 row, System.Int32 col, System.String param) {
          System.Double param_0;
          param_0 = java.lang.Double.valueOf(param).doubleValue();
          engine.setNumber(st, row, col, param_0);
      }
      virtual public void setText(System.Int32 row, System.Int32 col, System.String param) {
          engine.setText(row, col, param);
      }
      virtual public void setTextI(System.Int32 index, System.Int32 row, System.Int32 col, System.String param) {
          engine.setText(index, row, col, param);
      }
      virtual public void setTextInNamedCell(System.String namedRange, System.String param) {
          engine.setTextInNamedCell(namedRange, param);
      }
      virtual public void setTextS(System.String st, System.Int32 row, System.Int32 col, System.String param) {
          engine.setText(st, row, col, param);
      }
      /// <summary>
      /// Passes the raw text on; unlike setNumberS, nothing is parsed here, so the engine decides
      /// what kind of value the text becomes.
      /// </summary>
      virtual public void setValue(System.Int32 row, System.Int32 col, System.String param) {
          engine.setValue(row, col, param);
      }
      virtual public void setValueI(System.Int32 index, System.Int32 row, System.Int32 col, System.String param) {
          engine.setValue(index, row, col, param);
      }
      virtual public void setValueInNamedCell(System.String namedRange, System.String param) {
          engine.setValueInNamedCell(namedRange, param);
      }
      virtual public void setValueS(System.String st, System.Int32 row, System.Int32 col, System.String param) {
          engine.setValue(st, row, col, param);
      }
      [JavaFlags(32768)]
      public override System.String ToString()
      {
          return ObjectImpl.jloToString(this);
      }
      /// <summary>
      /// base.MemberwiseClone makes a shallow copy, so the copy shares the same CalcEngine as this
      /// adapter.
      /// </summary>
      [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
      [JavaFlags(32772)]
      public virtual System.Object MemberwiseClone()
      {
          ObjectImpl.clone(this);
          return base.MemberwiseClone();
      }
  }
}
}
