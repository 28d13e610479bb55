/*
 * Evaluates database-style aggregates over a sheet range whose first row holds column headings,
 * and selects its rows with a criteria range laid out the same way. Each entry point passes a
 * fixed function code to Evaluate. Evaluate resolves the field column, reads the criteria rows
 * through ReadCriteria and asks Matches whether each data row qualifies. It then folds qualifying
 * values into an accumulator seeded by InitialValue and hands the totals to ComputeResult. The
 * caller's result object doubles as scratch space while scanning, and it is returned holding
 * either the answer or an error.
 */
namespace Spreadsheet.calc
{
    using System;

    internal sealed class DatabaseFunctions
    {
        /// <summary>
        /// The switches below use these codes as literal numbers, so renumbering a code means
        /// changing every switch that tests it.
        /// </summary>
        public const int Total = 1;
        public const int Count = 2;
        public const int StdDev = 3;
        public const int StdDevP = 4;
        public const int Variance = 5;
        public const int VarianceP = 6;
        public const int Sum = 7;
        public const int Get = 8;
        public const int Product = 9;
        public const int Max = 10;
        public const int Min = 11;
        public const int Average = 12;
        /// <summary>
        /// Placeholder value stored in the per-evaluation IntHashtable, which refuses null. The
        /// presence of a row key marks that row as already aggregated.
        /// </summary>
        private static object marker = new object();

        internal DatabaseFunctions()
        {
        }

        /// <summary>
        /// Turns the accumulated figures into the final value and writes it into result. For codes
        /// 3 to 6, value is the number of qualifying rows n. For code 12, value is the running sum
        /// and count is the number of rows.
        /// </summary>
        private static FormulaValue ComputeResult(int function, FormulaValue result, double value, double sum, double sumOfSquares, double count, bool nothingFound)
        {
            switch (function)
            {
                // Codes 1, 7 and 8 return the accumulator as it stands, so no qualifying row gives
                // 0.
                case 1:
                case 7:
                case 8:
                    result.SetNumber(value);
                    return result;

                // Code 2 accumulates a product that starts at 1, so with no qualifying row that 1
                // is replaced by 0.
                case 2:
                    if (nothingFound)
                    {
                        value = 0.0;
                    }
                    result.SetNumber(value);
                    return result;

                // Sample standard deviation from n, the sum and the sum of squares. Values 2 and 4
                // give n = 2, sum = 6 and squares = 20, so (2*20 - 36) / (2*1) = 2 and the result
                // is sqrt(2), about 1.414. Fewer than two rows would divide by zero, so error k is
                // set instead.
                case 3:
                {
                    EvalException error;
                    if ((value != 0.0) && (value != 1.0))
                    {
                        result.SetNumber(java.lang.Math.sqrt(((value * sumOfSquares) - (sum * sum)) / (value * (value - 1.0))));
                        return result;
                    }
                    error = EvalException.k;
                    result.SetError(error);
                    return result;
                }
                // The population form divides by n squared: the same 2 and 4 give 4 / 4 = 1, so
                // the result is 1. Only n = 0 is an error.
                case 4:
                {
                    EvalException error;
                    if (value != 0.0)
                    {
                        result.SetNumber(java.lang.Math.sqrt(((value * sumOfSquares) - (sum * sum)) / (value * value)));
                        return result;
                    }
                    error = EvalException.k;
                    result.SetError(error);
                    return result;
                }
                // Same sample formula without the square root; values 2 and 4 give 2.
                case 5:
                {
                    EvalException error;
                    if ((value != 0.0) && (value != 1.0))
                    {
                        result.SetNumber(((value * sumOfSquares) - (sum * sum)) / (value * (value - 1.0)));
                        return result;
                    }
                    error = EvalException.k;
                    result.SetError(error);
                    return result;
                }
                // Population variance; values 2 and 4 give 1.
                case 6:
                {
                    EvalException error;
                    if (value != 0.0)
                    {
                        result.SetNumber(((value * sumOfSquares) - (sum * sum)) / (value * value));
                        return result;
                    }
                    error = EvalException.k;
                    result.SetError(error);
                    return result;
                }
                // Code 9 counted the qualifying rows, and Evaluate answers a count of exactly one
                // with that row's cell before reaching here. So more than one sets error g and
                // none sets error case.
                case 9:
                {
                    EvalException error;
                    if (value > 1.0)
                    {
                        error = EvalException.g;
                        result.SetError(error);
                        return result;
                    }
                    if (value == 0.0)
                    {
                        error = EvalException.@case;
                        result.SetError(error);
                    }
                    return result;
                }
                // Negative infinity is the seed from InitialValue, so it means no numeric row
                // qualified, and that case is reported as 0.
                case 10:
                    if (value == double.NegativeInfinity)
                    {
                        value = 0.0;
                    }
                    result.SetNumber(value);
                    return result;

                // Likewise, positive infinity means no row qualified for the minimum.
                case 11:
                    if (value == double.PositiveInfinity)
                    {
                        value = 0.0;
                    }
                    result.SetNumber(value);
                    return result;

                // The average is the sum over the count; for example, 3 and 5 give 8 / 2 = 4. A
                // zero count sets error k.
                case 12:
                {
                    EvalException error;
                    if (count != 0.0)
                    {
                        value /= count;
                        result.SetNumber(value);
                        return result;
                    }
                    error = EvalException.k;
                    result.SetError(error);
                    return result;
                }
            }
            // Reached only for a code outside 1 to 12.
            PrilaTroException exception = new PrilaTroException("Error executing Database function 3");
            throw exception;
        }

        /// <summary>
        /// Decides whether a data row qualifies under one criterion. value is the row's field cell,
        /// current is the accumulator so far, and comparer is the condition from the criteria
        /// range, compared against criterion, which is the row's cell in the condition's column.
        /// Codes 1, 8 and 9 never throw; the others rethrow an error found in the field cell, and
        /// Evaluate turns it into the result.
        /// </summary>
        private static bool Matches(int function, double current, FormulaValue value, RelationalComparer comparer, FormulaValue criterion)
        {
            switch (function)
            {
                // Code 1 accepts only numeric field cells.
                case 1:
                    if (!value.IsNumber() || !comparer.Compare(criterion, true))
                    {
                        return false;
                    }
                    return true;

                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 12:
                    if (value.IsNumber())
                    {
                        return comparer.Compare(criterion, true);
                    }
                    if (value.IsError())
                    {
                        throw value.GetError();
                    }
                    break;

                // Code 8 accepts any non-empty field cell, whatever its type.
                case 8:
                    if (!value.IsEmpty() && comparer.Compare(criterion, true))
                    {
                        return true;
                    }
                    return false;

                // Code 9 ignores the field cell and tests only the condition.
                case 9:
                    if (!comparer.Compare(criterion, true))
                    {
                        return false;
                    }
                    return true;

                // A candidate must beat the running maximum. With current at 5, a value of 5 or 3
                // fails, while 8 goes on to the condition test.
                case 10:
                    if (value.IsNumber() && (value.GetNumber() > current))
                    {
                        return comparer.Compare(criterion, true);
                    }
                    if (value.IsError())
                    {
                        throw value.GetError();
                    }
                    break;

                // Mirror of code 10 for the minimum: a value must fall below the running minimum.
                case 11:
                    if (value.IsNumber() && (value.Resolve().GetNumber() < current))
                    {
                        return comparer.Compare(criterion, true);
                    }
                    if (value.IsError())
                    {
                        throw value.GetError();
                    }
                    break;

                default:
                {
                    PrilaTroException exception = new PrilaTroException("Error executing Database function 1");
                    throw exception;
                }
            }
            return false;
        }

        /// <summary>
        /// Same selection as the overload above, but for a criteria row with no conditions. Only
        /// the field cell's type and content, plus the running maximum or minimum, decide.
        /// </summary>
        private static bool Matches(int function, double current, FormulaValue value, FormulaValue criterion)
        {
            switch (function)
            {
                case 1:
                    if (!value.IsNumber())
                    {
                        return false;
                    }
                    return true;

                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 12:
                    if (value.IsNumber())
                    {
                        return true;
                    }
                    if (value.IsError())
                    {
                        throw value.GetError();
                    }
                    break;

                case 8:
                    if (!value.IsEmpty())
                    {
                        return true;
                    }
                    return false;

                case 9:
                    return true;

                case 10:
                    if (value.IsNumber() && (value.GetNumber() > current))
                    {
                        return true;
                    }
                    if (value.IsError())
                    {
                        throw value.GetError();
                    }
                    break;

                case 11:
                    if (value.IsNumber() && (value.Resolve().GetNumber() < current))
                    {
                        return true;
                    }
                    if (value.IsError())
                    {
                        throw value.GetError();
                    }
                    break;

                default:
                {
                    PrilaTroException exception = new PrilaTroException("Error executing Database function 1");
                    throw exception;
                }
            }
            return false;
        }

        /// <summary>
        /// Runs one aggregate. database and criteria must both be ranges and field must not be an
        /// error, otherwise error case is returned. Both ranges need a heading row plus at least
        /// one data row. Criteria rows are alternatives, any one of which can select a data row,
        /// while all conditions inside one criteria row must hold. A row selected by several
        /// criteria rows is still aggregated only once.
        /// </summary>
        private static FormulaValue Evaluate(EvalContext context, FormulaValue result, EvalResult database, FormulaValue field, EvalResult criteria, int function)
        {
            Range range;
            Range range2;
            if (((database is Range) && (criteria is Range)) && !field.IsError())
            {
                range = (Range) database;
                range2 = (Range) criteria;
            }
            else
            {
                result.SetError(EvalException.@case);
                return result;
            }
            // The database and criteria ranges may lie on different sheets, each looked up by its
            // own sheet index.
            Sheet sheet = context.@if(range.getSheetIndex());
            int startCol = range.getStartCol();
            int endCol = range.getEndCol();
            int startRow = range.getStartRow();
            int endRow = range.getEndRow();
            Sheet criteriaSheet = context.@if(range2.getSheetIndex());
            // Last row taken by code 9, read back when exactly one row qualified.
            int foundRow = -1;
            bool matched = false;
            bool nothingFound = true;
            bool counted = false;
            bool fieldMissing = true;
            // Seeded per code: 1 for the product of code 2, infinities for the maximum and
            // minimum, and 0 otherwise.
            double accumulator = InitialValue(function);
            double sumOfSquares = 0.0;
            double sum = 0.0;
            // Row count for code 12 only; codes 3 to 6 count their rows in the accumulator
            // instead.
            double averageCount = 0.0;
            int fieldCol = 0;
            try
            {
                // A numeric field is a 1-based column offset into the range, for example 2 on a
                // range starting at column C selects column D; one outside the range is missing.
                if (field.GetKind() == 2)
                {
                    fieldCol = (startCol + com.ms.vjsharp.util.Utilities.doubleToInt(field.GetNumber())) - 1;
                    fieldMissing = fieldCol < startCol || fieldCol > endCol;
                }
                else
                {
                    // A non-numeric field is matched against the heading cells, with result
                    // borrowed as a scratch copy of each heading. When several headings equal the
                    // field, the rightmost wins because the loop keeps going.
                    for (int col = startCol; col <= endCol; col++)
                    {
                        result.CopyFrom(sheet.CreateFormula(startRow, col));
                        if (field.IsEqualTo(result))
                        {
                            fieldCol = col;
                            fieldMissing = false;
                        }
                    }
                }
                // A range of a single row holds only headings, leaving nothing to aggregate or no
                // criterion to apply.
                if (fieldMissing || ((range2.getRowCount() <= 1) || (range.getRowCount() <= 1)))
                {
                    result.SetError(EvalException.@case);
                    return result;
                }
                java.util.Vector criteriaRows = ReadCriteria(criteriaSheet, range2);
                // Rows already aggregated, keyed by row number, so a row matched again by a later
                // criteria row is skipped.
                IntHashtable countedRows = new IntHashtable();
                java.util.Enumeration enumeration = criteriaRows.elements();
                while (enumeration.hasMoreElements())
                {
                    java.util.Vector conditions = (java.util.Vector) enumeration.nextElement();
                    // Data rows start just below the heading row.
                    for (int row = startRow + 1; row <= endRow; row++)
                    {
                        if (countedRows.Get(row) == null)
                        {
                            counted = false;
                            // A criteria row with no filled conditions lets every data row
                            // through, subject only to the field-cell checks of the four-argument
                            // Matches.
                            if (conditions.size() == 0)
                            {
                                result.CopyFrom(sheet.CreateFormula(row, fieldCol));
                                FormulaValue cell = sheet.CreateFormula(row, fieldCol);
                                matched = Matches(function, accumulator, cell, result);
                            }
                            else
                            {
                                // Once one condition fails, allMatch stops the column scan for
                                // every later condition and leaves matched false. A condition
                                // whose title matches no heading is skipped. So a row passes only
                                // if at least one condition found its column and none failed.
                                bool allMatch = true;
                                java.util.Enumeration enumeration2 = conditions.elements();
                                while (enumeration2.hasMoreElements())
                                {
                                    NamedEntry condition = (NamedEntry) enumeration2.nextElement();
                                    for (int col = startCol; (col <= endCol) && allMatch; col++)
                                    {
                                        // Headings are compared as exact text, so a condition
                                        // title must equal the database heading's cell text
                                        // character for character.
                                        if (condition.Title.Equals(sheet.GetCellText(startRow, col)))
                                        {
                                            result.CopyFrom(sheet.CreateFormula(row, col));
                                            FormulaValue cell = sheet.CreateFormula(row, fieldCol);
                                            if (Matches(function, accumulator, cell, condition.Details, result))
                                            {
                                                matched = true;
                                            }
                                            else
                                            {
                                                allMatch = false;
                                                matched = false;
                                            }
                                        }
                                    }
                                }
                            }
                            // Folds the row's field value into the running figures for this code.
                            if (matched && !counted)
                            {
                                countedRows.Put(row, marker);
                                nothingFound = false;
                                switch (function)
                                {
                                    // Codes 1 and 8 just count the row; Matches already checked
                                    // the cell's type.
                                    case 1:
                                    case 8:
                                        accumulator += 1.0;
                                        break;

                                    // Code 2 multiplies, so values 2, 3 and 4 give 24.
                                    case 2:
                                        accumulator *= sheet.GetCellNumber(row, fieldCol);
                                        break;

                                    // Codes 3 to 6 keep n, the sum and the sum of squares that
                                    // ComputeResult's formulas need.
                                    case 3:
                                    case 4:
                                    case 5:
                                    case 6:
                                        accumulator += 1.0;
                                        sumOfSquares += sheet.GetCellNumber(row, fieldCol) * sheet.GetCellNumber(row, fieldCol);
                                        sum += sheet.GetCellNumber(row, fieldCol);
                                        break;

                                    case 7:
                                        accumulator += sheet.GetCellNumber(row, fieldCol);
                                        break;

                                    // Code 9 counts and remembers the row, because its cell
                                    // becomes the answer when it is the only one.
                                    case 9:
                                        accumulator += 1.0;
                                        foundRow = row;
                                        break;

                                    // Matches only lets a value through if it beat the current
                                    // maximum or minimum, so assigning it keeps the extreme;
                                    // values 5, 3 and 8 leave 8 for code 10.
                                    case 10:
                                    case 11:
                                        accumulator = sheet.GetCellNumber(row, fieldCol);
                                        break;

                                    case 12:
                                        averageCount += 1.0;
                                        accumulator += sheet.GetCellNumber(row, fieldCol);
                                        break;

                                    default:
                                    {
                                        PrilaTroException exception = new PrilaTroException("Error executing Database function 2");
                                        throw exception;
                                    }
                                }
                                counted = true;
                                // Reset so the next row starts unmatched.
                                matched = false;
                            }
                        }
                    }
                }
                // Under code 9, exactly one qualifying row returns a copy of that row's field
                // cell, whatever its type.
                if ((function == 9) && (accumulator == 1.0))
                {
                    result.CopyFrom(sheet.CreateFormula(foundRow, fieldCol));
                    return result;
                }
                return ComputeResult(function, result, accumulator, sum, sumOfSquares, averageCount, nothingFound);
            }
            catch (EvalException error)
            {
                result.SetError(error);
            }
            return result;
        }

        /// <summary>
        /// Returns the starting point for each code's fold. It returns 1 so the first multiply
        /// keeps the value, negative infinity so any number beats it as a maximum, positive
        /// infinity likewise for the minimum, and 0 for counts and sums. An unknown code throws.
        /// </summary>
        private static double InitialValue(int function)
        {
            switch (function)
            {
                case 1:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                case 12:
                    return 0.0;

                case 2:
                    return 1.0;

                case 10:
                    return double.NegativeInfinity;

                case 11:
                    return double.PositiveInfinity;
            }
            PrilaTroException exception = new PrilaTroException("Error executing Database function");
            throw exception;
        }

        /// <summary>
        /// Code 12: the mean of the numeric field values in qualifying rows.
        /// </summary>
        protected internal static FormulaValue EvaluateAverage(EvalContext context, FormulaValue result, EvalResult database, FormulaValue field, EvalResult criteria)
        {
            return Evaluate(context, result, database, field, criteria, 12);
        }

        /// <summary>
        /// Code 1: the number of qualifying rows whose field cell is numeric.
        /// </summary>
        protected internal static FormulaValue EvaluateTotal(EvalContext context, FormulaValue result, EvalResult database, FormulaValue field, EvalResult criteria)
        {
            return Evaluate(context, result, database, field, criteria, 1);
        }

        /// <summary>
        /// Code 8: the number of qualifying rows whose field cell is not empty.
        /// </summary>
        protected internal static FormulaValue EvaluateGet(EvalContext context, FormulaValue result, EvalResult database, FormulaValue field, EvalResult criteria)
        {
            return Evaluate(context, result, database, field, criteria, 8);
        }

        /// <summary>
        /// Code 9: the field cell of the single qualifying row, or an error when none or several
        /// qualify.
        /// </summary>
        protected internal static FormulaValue EvaluateProduct(EvalContext context, FormulaValue result, EvalResult database, FormulaValue field, EvalResult criteria)
        {
            return Evaluate(context, result, database, field, criteria, 9);
        }

        /// <summary>
        /// Code 10: the largest numeric field value, or 0 when none qualifies.
        /// </summary>
        protected internal static FormulaValue EvaluateMax(EvalContext context, FormulaValue result, EvalResult database, FormulaValue field, EvalResult criteria)
        {
            return Evaluate(context, result, database, field, criteria, 10);
        }

        /// <summary>
        /// Code 11: the smallest numeric field value, or 0 when none qualifies.
        /// </summary>
        protected internal static FormulaValue EvaluateMin(EvalContext context, FormulaValue result, EvalResult database, FormulaValue field, EvalResult criteria)
        {
            return Evaluate(context, result, database, field, criteria, 11);
        }

        /// <summary>
        /// Code 2: the product of the numeric field values, or 0 when none qualifies.
        /// </summary>
        protected internal static FormulaValue EvaluateCount(EvalContext context, FormulaValue result, EvalResult database, FormulaValue field, EvalResult criteria)
        {
            return Evaluate(context, result, database, field, criteria, 2);
        }

        /// <summary>
        /// Code 3: sample standard deviation of the numeric field values.
        /// </summary>
        protected internal static FormulaValue EvaluateStdDev(EvalContext context, FormulaValue result, EvalResult database, FormulaValue field, EvalResult criteria)
        {
            return Evaluate(context, result, database, field, criteria, 3);
        }

        /// <summary>
        /// Code 4: population standard deviation.
        /// </summary>
        protected internal static FormulaValue EvaluateStdDevP(EvalContext context, FormulaValue result, EvalResult database, FormulaValue field, EvalResult criteria)
        {
            return Evaluate(context, result, database, field, criteria, 4);
        }

        /// <summary>
        /// Code 7: sum of the numeric field values.
        /// </summary>
        protected internal static FormulaValue EvaluateSum(EvalContext context, FormulaValue result, EvalResult database, FormulaValue field, EvalResult criteria)
        {
            return Evaluate(context, result, database, field, criteria, 7);
        }

        /// <summary>
        /// Code 5: sample variance.
        /// </summary>
        protected internal static FormulaValue EvaluateVariance(EvalContext context, FormulaValue result, EvalResult database, FormulaValue field, EvalResult criteria)
        {
            return Evaluate(context, result, database, field, criteria, 5);
        }

        /// <summary>
        /// Code 6: population variance.
        /// </summary>
        protected internal static FormulaValue EvaluateVarianceP(EvalContext context, FormulaValue result, EvalResult database, FormulaValue field, EvalResult criteria)
        {
            return Evaluate(context, result, database, field, criteria, 6);
        }

        /// <summary>
        /// Reads each criteria row below the heading row into its own list of conditions. Each
        /// condition pairs a heading's text with the row's cell under it. Every criteria row yields
        /// one list, even an empty one. For example, headings Age and City over a row holding only
        /// 30 give the single condition (Age, 30).
        /// </summary>
        private static java.util.Vector ReadCriteria(Sheet sheet, Range range)
        {
            java.util.Vector rows = new java.util.Vector();
            int startCol = range.getStartCol();
            int endCol = range.getEndCol();
            int startRow = range.getStartRow();
            int endRow = range.getEndRow();
            for (int row = startRow + 1; row <= endRow; row++)
            {
                java.util.Vector conditions = new java.util.Vector();
                rows.addElement(conditions);
                for (int col = startCol; col <= endCol; col++)
                {
                    string heading = sheet.GetCellText(startRow, col);
                    FormulaValue cell = sheet.CreateFormula(row, col);
                    // Cells under a blank heading, and blank cells, add no condition.
                    if (!heading.Equals(""))
                    {
                        if (cell.IsEmpty())
                        {
                            continue;
                        }
                        NamedEntry condition = new NamedEntry(heading, cell);
                        conditions.addElement(condition);
                    }
                }
            }
            return rows;
        }
    }
}
