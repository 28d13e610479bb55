/*
 * Static formula functions that turn their arguments into text or a number written into a result
 * value. The hide functions take either a range or a single cell, which is wrapped as a one-cell
 * range. They produce a script call string naming the start column, the start row or the escaped
 * sheet name, followed by a true/false flag. Hiding a sheet also turns its automatic recalculation
 * off. Evaluation errors raised while reading arguments are stored in the result instead of being
 * thrown on.
 */
using com.ms.vjsharp.lang;

namespace Spreadsheet.calc
{
    internal class SheetScripts
    {
        private Sheet sheet;

        public SheetScripts(Sheet sheet)
        {
            this.sheet = sheet;
        }

        /// <summary>
        /// Counts matches that do not overlap by resuming the search just past each match: "aa" in
        /// "aaaa" is found at 0 and 2, giving 2. An empty pattern or empty text returns 0, which
        /// also stops the loop from matching the empty string at the same index forever.
        /// </summary>
        public static int CountOccurrences(string pattern, string text)
        {
            int index = 0;
            int start = 0;
            int count = 0;
            if (StringImpl.length(pattern) == 0 || StringImpl.length(text) == 0)
            {
                return 0;
            }
            do
            {
                index = StringImpl.indexOf(text, pattern, start);
                if (index != -1)
                {
                    count++;
                    start = index + StringImpl.length(pattern);
                }
            }
            while (index != -1);
            return count;
        }

        public static FormulaValue WriteCount(FormulaValue result, FormulaValue pattern, FormulaValue text)
        {
            try
            {
                result.SetNumber((double)SheetScripts.CountOccurrences(pattern.GetText(), text.GetText()));
            }
            catch (EvalException ex)
            {
                result.SetError(ex);
            }
            return result;
        }

        /// <summary>
        /// An argument that is neither a Range nor a Cell throws PrilaTroException before the try
        /// block, so it is not turned into an error value. For a range starting at column 3 with
        /// hidden true, the text is KD_HideColumn('col3', true);.
        /// </summary>
        public static FormulaValue HideColumn(FormulaValue result, EvalResult target, FormulaValue hidden)
        {
            Range range;
            if (target is Range)
            {
                range = (Range)target;
            }
            else if (target is Cell)
            {
                range = new Range((Cell)target, (Cell)target);
            }
            else
            {
                PrilaTroException ex = new PrilaTroException("Error in Kd_hidecolumn");
                throw ex;
            }
            try
            {
                result.SetText("KD_HideColumn('col" + range.getStartCol() + "', " + (hidden.AsBoolean() ? "true" : "false") + ");");
            }
            catch (EvalException ex)
            {
                result.SetError(ex);
            }
            return result;
        }

        public static FormulaValue HideRow(FormulaValue result, EvalResult target, FormulaValue hidden)
        {
            Range range;
            if (target is Range)
            {
                range = (Range)target;
            }
            else if (target is Cell)
            {
                range = new Range((Cell)target, (Cell)target);
            }
            else
            {
                PrilaTroException ex = new PrilaTroException("Error in Kd_hiderow");
                throw ex;
            }
            try
            {
                result.SetText("KD_HideRow('row" + range.getStartRow() + "', " + (hidden.AsBoolean() ? "true" : "false") + ");");
            }
            catch (EvalException ex)
            {
                result.SetError(ex);
            }
            return result;
        }

        /// <summary>
        /// Only the sheet of the range is used. A false flag turns automatic calculation back on
        /// for that sheet.
        /// </summary>
        public static FormulaValue HideSheet(FormulaValue result, EvalResult target, FormulaValue hidden)
        {
            Range range;
            if (target is Range)
            {
                range = (Range)target;
            }
            else if (target is Cell)
            {
                range = new Range((Cell)target, (Cell)target);
            }
            else
            {
                PrilaTroException ex = new PrilaTroException("Error in Kd_hidesheet");
                throw ex;
            }
            try
            {
                string sheetName = SheetScripts.EscapeScriptString(range.GetSheetObject().GetDisplayName());
                result.SetText("KD_HideSheet('" + sheetName + "', " + (hidden.AsBoolean() ? "true" : "false") + ");");
                range.GetSheetObject().SetAutoCalc(!hidden.AsBoolean());
            }
            catch (EvalException ex)
            {
                result.SetError(ex);
            }
            return result;
        }

        /// <summary>
        /// Ignores all four arguments and returns result unchanged.
        /// </summary>
        public static FormulaValue Noop(FormulaValue result, EvalResult first, EvalResult second, EvalResult third, EvalResult fourth)
        {
            return result;
        }

        public static FormulaValue InsertHtml(FormulaValue result, FormulaValue html)
        {
            try
            {
                result.SetText("insert html: " + html.GetText());
            }
            catch (EvalException ex)
            {
                result.SetError(ex);
            }
            return result;
        }

        private static string EscapeScriptString(string s)
        {
            if (s == null)
            {
                return s;
            }
            // Backslashes are doubled first so that the backslashes added by the later
            // replacements are not doubled again. Angle brackets become \x3c and \x3e escapes. A
            // null input is returned as null.
            return s.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n").Replace("<", "\\x3c").Replace(">", "\\x3e");
        }
    }
}
