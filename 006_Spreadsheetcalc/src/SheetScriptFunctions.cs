/*
 * Static formula functions that write either a script call as text or a count as a number into the
 * result value the caller supplies, then return it. The three hide functions first turn the
 * reference into a Range, wrapping a single cell as a one-cell range, and throw PrilaTroException
 * for anything else. A FormulaError raised while reading argument values is stored on the result
 * rather than thrown. CountOccurrences can also be called on its own.
 */
using System;
using System.Text;

namespace Spreadsheet.calc
{

	internal class SheetScriptFunctions {

		private Worksheet sheet;

		public SheetScriptFunctions(Worksheet sheet)
		{
		
			this.sheet = sheet;
		}       
        public static CalcValue HideColumn(CalcValue result, Reference reference, CalcValue hidden)
        {
            Range range;
            if (reference is Range)
            {
                range = (Range)reference;
            }
            else
            {
                if (!(reference is Cell))
                {
                    throw new PrilaTroException("Error in Kd_hidecolumn");
                }
                range = new Range((Cell)reference, (Cell)reference);
            }
            try
            {
                // Only the start column of the range is used, so a range starting at column 3 with
                // a true flag yields KD_HideColumn('col3', true);.
                result.SetText("KD_HideColumn('col" + range.getStartCol() + "', " + (hidden.AsBool() ? "true" : "false") + ");");
            }
            catch (FormulaError error)
            {
                result.SetError(error);
            }
            return result;
        }

        public static CalcValue HideRow(CalcValue result, Reference reference, CalcValue hidden)
        {
            Range range;
            if (reference is Range)
            {
                range = (Range)reference;
            }
            else
            {
                if (!(reference is Cell))
                {
                    throw new PrilaTroException("Error in Kd_hiderow");
                }
                range = new Range((Cell)reference, (Cell)reference);
            }
            try
            {

                // Likewise only the start row is used, so a multi-row range still names a single
                // row.
                result.SetText("KD_HideRow('row" + range.getStartRow() + "', " + (hidden.AsBool() ? "true" : "false") + ");");
            }
            catch (FormulaError error)
            {
                result.SetError(error);
            }
            return result;
        }

        public static CalcValue HideSheet(CalcValue result, Reference reference, CalcValue hidden)
        {
            Range range;
            if (reference is Range)
            {
                range = (Range)reference;
            }
            else
            {
                if (!(reference is Cell))
                {
                    throw new PrilaTroException("Error in Kd_hidesheet");
                }
                range = new Range((Cell)reference, (Cell)reference);
            }
            try
            {
                StringBuilder stringbuffer = new StringBuilder("KD_HideSheet('");

                // The sheet name sits inside a single-quoted script string, so it is escaped
                // first; a name such as Q1's becomes Q1\'s.
                result.SetText(stringbuffer.Append(EscapeScriptString(range.SheetRef().Name())).Append("', " + (hidden.AsBool() ? "true" : "false") + ");").ToString());

            }
            catch (FormulaError error)
            {
                result.SetError(error);
            }
            return result;
        }

        public static CalcValue InsertHtml(CalcValue result, CalcValue html)
        {
            try
            {
                StringBuilder stringbuffer = new StringBuilder("insert html: ");
                // The argument's text is appended after the prefix without any escaping.
                result.SetText(stringbuffer.Append(html.AsText()).ToString());
            }
            catch (FormulaError error)
            {
                result.SetError(error);
            }
            return result;
        }

        public static CalcValue StoreCount(CalcValue result, CalcValue pattern, CalcValue text)
        {
            try
            {
                // Converting either argument to text may raise FormulaError, which the catch turns
                // into an error result.
                result.SetNumber((double)CountOccurrences(pattern.AsText(), text.AsText()));
            }
            catch (FormulaError error)
            {
                result.SetError(error);
            }
            return result;
        }

        /// <summary>
        /// Counts non-overlapping matches with ordinal comparison by resuming the search just past
        /// each match: pattern aa in aaaa matches at 0 and 2, giving 2.
        /// </summary>
        public static int CountOccurrences(string pattern, string text)
        {
            int position = 0;
            int start = 0;
            int count = 0;
            // An empty pattern would be found at start on every pass without start advancing, so
            // the loop would never end; empty input returns 0 instead.
            if ("".Equals(pattern) || "".Equals(text))
                return 0;
            do
            {
                position = text.IndexOf(pattern, start, StringComparison.Ordinal);
                if (position != -1)
                {
                    count++;
                    start = position + pattern.Length;
                }
            }
            while (position != -1);
            return count;
        }

        private static string EscapeScriptString(string s)
        {
            if (s == null)
            {
                return s;
            }
            // Backslashes are doubled before the other replacements so that the backslashes those
            // replacements add are not doubled again. Angle brackets become hex escapes, so no
            // literal < or > is left. A null input comes back as null.
            return s.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n").Replace("<", "\\x3c").Replace(">", "\\x3e");
        }
    }
} 
