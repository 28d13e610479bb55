/*
 * Reads cells from a CalcEngine and turns them into strings for web pages: pipe-separated chart
 * series, a "CHECKED" marker for check boxes and option buttons, and the option tags of a
 * drop-down list. Cell text goes through GetWebSafeText, which escapes quote and angle-bracket
 * characters before it is placed in markup. The engine comes from the constructor or SetCalcEngine
 * and must be set before any method that reads cells.
 */
using Spreadsheet.calc;
using System;

namespace Spreadsheet.calc
{
  public class WebAppHelper
  {
    private CalcEngine engine;
    
    public WebAppHelper()
    {
    }
    
    public WebAppHelper(CalcEngine calcEngine)
    {
      this.engine = calcEngine;
    }
    
    /// <summary>
    /// A range must lie in one row or one column; a single cell takes the row branch, and a range
    /// whose end comes before its start returns an empty string.
    /// </summary>
    public virtual string GetChartValues(int sheet, int startRow, int startCol, int endRow, int endCol, string seriesType)
    {
      string result = "";
      string item = "";
      if (startRow == endRow)
      {
        int index = startCol;
        double previousNumber = 0.0;
        while (index <= endCol)
        {
          // Labels use the cell's escaped text; other series use the number, where a blank (NaN)
          // becomes 0 for y and y2, is filled in for x, and stays NaN for any other type. A row 1,
          // blank, 3 as "y" gives "1.0|0.0|3.0".
          if (seriesType != "labels")
          {
            double number = this.engine.getNumber(sheet, startRow, index);
            if (java.lang.Double.isNaN(number))
            {
              if (seriesType == "y2" || seriesType == "y")
              {
                number = 0.0;
              }
              else
              {
                if (seriesType == "x")
                {
                  // For an x series, a blank first cell becomes 0 and a later blank becomes the
                  // previous cell's series value plus one, so two blanks in a row after 4 give 5
                  // and then 6.
                  if (index == startCol)
                  {
                    number = 0.0;
                  }
                  else
                  {
                    double previous = previousNumber;
                    number = previous + 1.0;
                  }
                }
              }
            }
            item = java.lang.Double.toString(number);
            // Kept after every numeric cell, so a blank in an x series continues from the value
            // just written, whether filled in or read.
            previousNumber = number;
          }
          else
            item = this.GetWebSafeText(sheet, startRow, index);
          java.lang.StringBuffer itemBuffer = new java.lang.StringBuffer(com.ms.vjsharp.lang.StringImpl.valueOf(result));
          result = itemBuffer.append(item).ToString();
          // The separator goes only between items, never after the last.
          if (index != endCol)
          {
            java.lang.StringBuffer separatorBuffer = new java.lang.StringBuffer(com.ms.vjsharp.lang.StringImpl.valueOf(result));
            result = separatorBuffer.append("|").ToString();
          }
          ++index;
        }
        return result;
      }
      else
      {
        if (startCol == endCol)
        {
          int index = startRow;
          double previousNumber = 0.0;
          while (index <= endRow)
          {
            if (seriesType != "labels")
            {
              double number = this.engine.getNumber(sheet, index, startCol);
              if (java.lang.Double.isNaN(number))
              {
                if (seriesType == "y2" || seriesType == "y")
                {
                  number = 0.0;
                }
                else
                {
                  if (seriesType == "x")
                  {
                    if (index == startRow)
                    {
                      number = 0.0;
                    }
                    else
                    {
                      double previous = previousNumber;
                      number = previous + 1.0;
                    }
                  }
                }
              }
              item = java.lang.Double.toString(number);
              previousNumber = number;
            }
            else
              item = this.GetWebSafeText(sheet, index, startCol);
            java.lang.StringBuffer itemBuffer = new java.lang.StringBuffer(com.ms.vjsharp.lang.StringImpl.valueOf(result));
            result = itemBuffer.append(item).ToString();
            if (index != endRow)
            {
              java.lang.StringBuffer separatorBuffer = new java.lang.StringBuffer(com.ms.vjsharp.lang.StringImpl.valueOf(result));
              result = separatorBuffer.append("|").ToString();
            }
            ++index;
          }
          return result;
        }
        else
        {
          PrilaTroException prilaTroException = new PrilaTroException("Invalid Value Range (either StartRow must equal EndRow or StartCol must equal EndCol)");
          throw prilaTroException;
        }
      }
    }
    
    public virtual string GetChecked(int sheet, int row, int col)
    {
      return this.engine.getBoolean(sheet, row, col) ? "CHECKED" : "";
    }
    
    public virtual string GetOptionChecked(int sheet, int row, int col, double value)
    {
      // Exact double equality, so the option is checked only when the cell holds that very value.
      return this.engine.getNumber(sheet, row, col) == value ? "CHECKED" : "";
    }
    
    public virtual string GetOptions(string controlName, int sheet, int startRow, int startCol, int endRow, int endCol, bool useIndexValues)
    {
      string name = controlName;
      string selectedValue = "";
      string html = "";
      // Names starting with "ddl" encode the cell holding the current choice at fixed positions:
      // characters 4-5 sheet, 7-11 row and 13-15 column, e.g. "ddl_01_00005_003" gives sheet 1,
      // row 5, column 3; a shorter name or a non-digit there throws.
      if (com.ms.vjsharp.lang.StringImpl.startsWith(name, "ddl"))
      {
        int selectedSheet = java.lang.Integer.parseInt(com.ms.vjsharp.lang.StringImpl.substring(name, 4, 6));
        int selectedRow = java.lang.Integer.parseInt(com.ms.vjsharp.lang.StringImpl.substring(name, 7, 12));
        int selectedCol = java.lang.Integer.parseInt(com.ms.vjsharp.lang.StringImpl.substring(name, 13, 16));
        string webSafeText = this.GetWebSafeText(selectedSheet, selectedRow, selectedCol);
        selectedValue = webSafeText;
        // An empty current choice adds a selected blank option ahead of the list.
        if (com.ms.vjsharp.lang.StringImpl.equals("", selectedValue))
        {
          java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer(com.ms.vjsharp.lang.StringImpl.valueOf(html));
          html = stringBuffer.append("<option SELECTED value=\'\'></option>\r\n").ToString();
        }
      }
      int optionIndex = 0;
      for (int row = startRow; row <= endRow; ++row)
      {
        for (int col = startCol; col <= endCol; ++col)
        {
          string webSafeText = this.GetWebSafeText(sheet, row, col);
          // Options run row by row across the range; the value is the cell text or, with
          // useIndexValues, the 1-based position, compared as a string with the current choice.
          // Without a "ddl" name the choice stays empty, so any option with an empty value is
          // marked SELECTED.
          string optionValue = !useIndexValues ? webSafeText : com.ms.vjsharp.lang.StringImpl.valueOf(optionIndex + 1);
          if (com.ms.vjsharp.lang.StringImpl.equals(optionValue, selectedValue))
          {
            java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer(com.ms.vjsharp.lang.StringImpl.valueOf(html));
            html = stringBuffer.append("<option SELECTED value=\'").append(optionValue).append("\'>").append(webSafeText).append("</option>").append("\r\n").ToString();
          }
          else
          {
            java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer(com.ms.vjsharp.lang.StringImpl.valueOf(html));
            html = stringBuffer.append("<option value=\'").append(optionValue).append("\'>").append(webSafeText).append("</option>").append("\r\n").ToString();
          }
          ++optionIndex;
        }
      }
      return html;
    }
    
    public virtual string GetWebSafeText(int sheet, int row, int col)
    {
      // The engine's formatted text has each single quote replaced by &#39;, < by &lt; and > by
      // &gt;.
      string text = this.engine.getFormattedText(sheet, row, col);
      text = TextSanitizer.ReplaceAllMatches(text, "\'", "&#39;");
      text = TextSanitizer.ReplaceAllMatches(text, "<", "&lt;");
      text = TextSanitizer.ReplaceAllMatches(text, ">", "&gt;");
      return text;
    }
    
    public virtual void SetCalcEngine(CalcEngine calcEngine)
    {
      this.engine = calcEngine;
    }
    
    public override string ToString()
    {
      return com.ms.vjsharp.lang.ObjectImpl.jloToString((object) this);
    }
    
    public virtual object MemberwiseClone()
    {
      com.ms.vjsharp.lang.ObjectImpl.clone((object) this);
      return base.MemberwiseClone();
    }
  }
}
