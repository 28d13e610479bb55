/*
 * Computes spreadsheet aggregate functions (average, counts, max, min, product, sum, sum of
 * squares) over a formula's arguments. EvaluateArguments walks each argument and resolves
 * literals, single cell references and rectangular ranges into individual FormulaValue items. It
 * feeds each item to Accumulate, which updates one Statistics object for the call according to the
 * function code. After the last argument, StoreResult turns those statistics into the number
 * written to result. IsCountable decides which values take part in Average, Max and Min, and an
 * EvalException raised anywhere in the walk becomes the error stored in result.
 */
using System;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace Spreadsheet.calc
{
    [JavaFlags(32)]
    internal class AggregateFunctions
    {
        /// <summary>
        /// These are the function codes passed to EvaluateArguments. Accumulate and StoreResult
        /// handle only Average through SumSquares (2 to 10); any other code falls to their default
        /// branch, which throws PrilaTroException.
        /// </summary>
        [JavaFlags(28)]
        protected internal const int Aggregate1 = 1;
        [JavaFlags(28)]
        protected internal const int Average = 2;
        [JavaFlags(28)]
        protected internal const int Count = 3;
        [JavaFlags(28)]
        protected internal const int CountA = 4;
        [JavaFlags(28)]
        protected internal const int CountBlank = 5;
        [JavaFlags(28)]
        protected internal const int Max = 6;
        [JavaFlags(28)]
        protected internal const int Min = 7;
        [JavaFlags(28)]
        protected internal const int Product = 8;
        [JavaFlags(28)]
        protected internal const int Sum = 9;
        [JavaFlags(28)]
        protected internal const int SumSquares = 10;
        [JavaFlags(28)]
        protected internal const int StdDev = 11;
        [JavaFlags(28)]
        protected internal const int StdDevP = 12;
        [JavaFlags(28)]
        protected internal const int Variance = 13;
        [JavaFlags(28)]
        protected internal const int VarianceP = 14;
        [JavaFlags(28)]
        protected internal const int Aggregate15 = 15;
        [JavaFlags(28)]
        protected internal const int Mode = 16;
        [JavaFlags(28)]
        protected internal const int Aggregate17 = 17;
        [JavaFlags(28)]
        protected internal const int Aggregate18 = 18;
        [JavaFlags(28)]
        protected internal const int Exp = 19;
        [JavaFlags(28)]
        protected internal const int Log = 20;

        [JavaFlags(0)]
        internal AggregateFunctions()
        {
        }

        /// <summary>
        /// Decides whether a value takes part in Average, Max and Min. A value that is not marked,
        /// or whose kind is 2, always counts. A marked value of another kind counts only when
        /// includeText is set and it is kind 8 or a non-empty kind 4, so without includeText every
        /// marked non-kind-2 value is skipped.
        /// </summary>
        [JavaThrownExceptions("1;Spreadsheet/calc/EvalException;")]
        [JavaFlags(28)]
        protected internal static bool IsCountable(FormulaValue value, bool includeText)
        {
            int kind = value.GetKind();
            if (!value.isMarked || kind == 2)
            {
                return true;
            }
            else if (includeText)
            {
                if (kind == 8)
                {
                    return true;
                }
                else if (value.IsEmpty())
                {
                    return false;
                }
                else if (kind == 4)
                {
                    // The kind-4 value is read through GetNumber and then re-tagged as kind 2, so
                    // the GetNumber call that Accumulate makes next sees a kind-2 value.
                    value.GetNumber();
                    value.SetKind(2);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Evaluates all arguments of one aggregate call, writes the outcome into result and
        /// returns that same object. Arguments that are not already EvalResult instances are
        /// evaluated against value-stack slots, so the stack must already hold a slot for each of
        /// them.
        /// </summary>
        [JavaFlags(28)]
        protected internal static FormulaValue EvaluateArguments(EvalContext context, FormulaValue result, int function, ICellContent[] arguments, bool includeText)
        {
            // A fresh accumulator is used per call, so sums and counts never carry over between
            // evaluations.
            Statistics stats = new Statistics();
            int argumentCount = arguments.Length;
            int stackSize = context.ValueStack.Size();

            try
            {

                for (int i = 0; i < argumentCount; i++)
                {

                    object operand = null;

                    // A null entry ends the argument list: later entries are ignored, and the
                    // statistics gathered so far go to StoreResult.
                    if (arguments[i] == null)
                    {
                        break;
                    }
                    else
                    {

                        if (arguments[i] is EvalResult)
                        {
                            operand = (EvalResult)arguments[i];
                        }
                        else
                        {
                            // Argument i reads the slot at index stackSize - i - 1. With 5 slots
                            // and three arguments, argument 0 uses slot 4, argument 1 uses slot 3
                            // and argument 2 uses slot 2.
                            FormulaValue slot = context.ValueStack.Get(stackSize - i - 1);
                            operand = arguments[i].evaluate(slot);
                        }

                        if (operand is Range)
                        {
                            Range range = (Range)operand;
                            Sheet sheet = context.GetSheet(range.getSheetIndex());
                            int startColumn = range.getStartCol();
                            int endColumn = range.getEndCol();
                            int startRow = range.getStartRow();
                            int endRow = range.getEndRow();
                            // Ranges are visited column by column, each column from startRow to
                            // endRow. A two-by-two range therefore yields (col0,row0),
                            // (col0,row1), (col1,row0), (col1,row1), and the first error met in
                            // this order is the one reported.
                            for (int column = startColumn; column <= endColumn; column++)
                            {

                                IntTable cells = sheet.columns[column];
                                // Reading a range creates any missing column tables and cells, so
                                // an aggregate over unused cells leaves new Cell objects stored in
                                // the sheet.
                                if (cells == null)
                                {
                                    IntTable newCells = new IntTable();
                                    cells = newCells;
                                    sheet.columns[column] = cells;
                                }
                                for (int row = startRow; row <= endRow; row++)
                                {
                                    Cell cell = null;
                                    cell = cells.GetCell(row);
                                    if (cell == null)
                                    {
                                        Cell newCell = new Cell(sheet, row, column);
                                        cell = newCell;
                                        cells.PutCell(row, cell);
                                    }
                                    FormulaValue cellValue = cell.GetCellValue();
                                    AggregateFunctions.Accumulate(result, function, stats, cellValue, includeText);
                                }

                            }

                        }
                        else if (operand is Cell)
                        {
                            Cell referenced = (Cell)operand;
                            FormulaValue referencedValue = referenced.GetCellValue();
                            // A direct cell reference is marked before accumulation, so it falls
                            // under the marked rules of IsCountable and of Sum's isMarked test.
                            // Literal FormulaValue operands keep whatever mark they already carry.
                            referencedValue.isMarked = true;
                            AggregateFunctions.Accumulate(result, function, stats, referencedValue, includeText);
                        }
                        else if (operand is FormulaValue)
                        {
                            FormulaValue plainValue = (FormulaValue)operand;
                            AggregateFunctions.Accumulate(result, function, stats, plainValue, includeText);
                        }
                    }
                }
                // This runs only when every argument accumulated without an EvalException. With no
                // arguments it still runs, giving counts of 0, Average's division error, and 0 for
                // Max, Min and Product.
                AggregateFunctions.StoreResult(result, function, stats);

            }
            catch (EvalException error)
            {
                // Errors from NaN results or error-valued arguments end the walk here and are
                // stored in result instead of propagating.
                result.SetError(error);
            }


            return result;
        }

        /// <summary>
        /// Converts the finished statistics into result for the given function code. Count, CountA
        /// and CountBlank all report the count itself. Sum and SumSquares both report stats.Sum,
        /// which Accumulate fills with plain terms or with squares.
        /// </summary>
        [JavaFlags(26)]
        private static void StoreResult(FormulaValue result, int function, Statistics stats)
        {
            switch (function)
            {
                case 2:
                    // When no countable value was seen, Average reports division by zero rather
                    // than computing 0/0. Otherwise, values 2, 4 and 9 give 15 / 3 = 5.
                    if (stats.Count == 0)
                    {
                        result.SetError(EvalException.DivisionByZero);
                    }
                    else
                    {
                        result.SetNumber(stats.Sum / stats.Count);
                    }
                    break;
                case 3:
                case 4:
                case 5:
                    result.SetNumber(stats.Count);
                    break;
                case 6:
                    // HasValue stays false when no countable value arrived, and the result is then
                    // forced to 0 instead of whatever the accumulator held.
                    if (stats.HasValue == false)
                    {
                        stats.Maximum = 0;
                    }
                    result.SetNumber(stats.Maximum);
                    break;
                case 7:
                    if (stats.HasValue == false)
                    {
                        stats.Minimum = 0;
                    }
                    result.SetNumber(stats.Minimum);
                    break;
                case 8:
                    // Product likewise reports 0 when no factor was multiplied in.
                    if (stats.HasValue == false)
                    {
                        stats.Weight = 0;
                    }
                    result.SetNumber(stats.Weight);
                    break;
                case 9:
                case 10:
                    result.SetNumber(stats.Sum);
                    break;
                default:
                    PrilaTroException error = new PrilaTroException("ListProcessor Error");
                    throw error;
            }
        }

        /// <summary>
        /// Folds one value into stats according to the function code and returns result unchanged.
        /// A value that doesn't qualify is skipped unless it holds an error; in that case the error
        /// is thrown so that EvaluateArguments stores it.
        /// </summary>
        [JavaThrownExceptions("1;Spreadsheet/calc/EvalException;")]
        [JavaFlags(26)]
        private static FormulaValue Accumulate(FormulaValue result, int function, Statistics stats, FormulaValue value, bool includeText)
        {
            switch (function)
            {
                case 2:
                    if (AggregateFunctions.IsCountable(value, includeText))
                    {
                        stats.Sum = stats.Sum + value.GetNumber();
                        // The check is on the running sum, so it also fails when the total itself
                        // becomes NaN, and no further terms are added.
                        if (java.lang.Double.isNaN(stats.Sum))
                        {
                            throw EvalException.NumberError;
                        }
                        else
                        {
                            stats.Count = stats.Count + 1;
                        }
                    }
                    else if (value.IsError())
                    {
                        throw value.GetError();
                    }
                    break;
                case 3:
                    // Count accepts a flagged value only when its kind is 2, and an unflagged
                    // value whenever IsNumber holds. Because && binds tighter than ||, the two
                    // halves are separate alternatives.
                    if (value.IsFlagged() && value.GetKind() == 2 || !value.IsFlagged() && value.IsNumber())
                    {
                        stats.Count = stats.Count + 1;
                    }
                    break;
                case 4:
                    // CountA counts any value that is not empty, with no kind or error test.
                    if (!value.IsEmpty())
                    {
                        stats.Count = stats.Count + 1;
                    }
                    break;
                case 5:
                    // CountBlank counts empty values and also kind-4 values whose text is the
                    // empty string.
                    if (value.IsEmpty() || (value.GetKind() == 4 && StringImpl.equals(value.GetText(), "")))
                    {
                        stats.Count = stats.Count + 1;
                    }
                    break;
                case 6:
                    if (AggregateFunctions.IsCountable(value, includeText))
                    {
                        double maxCandidate = value.GetNumber();
                        if (java.lang.Double.isNaN(maxCandidate))
                        {
                            throw EvalException.NumberError;
                        }
                        else
                        {
                            // HasValue records that at least one number arrived, which StoreResult
                            // needs in order to tell an empty Max or Min from a real result.
                            stats.HasValue = true;
                            if (maxCandidate > stats.Maximum)
                            {
                                stats.Maximum = maxCandidate;
                            }
                        }
                    }
                    else if (value.IsError())
                    {
                        throw value.GetError();
                    }
                    break;
                case 7:
                    if (AggregateFunctions.IsCountable(value, includeText))
                    {
                        double minCandidate = value.GetNumber();
                        if (java.lang.Double.isNaN(minCandidate))
                        {
                            throw EvalException.NumberError;
                        }
                        else
                        {
                            stats.HasValue = true;
                            if (minCandidate < stats.Minimum)
                            {
                                stats.Minimum = minCandidate;
                            }
                        }
                    }
                    else if (value.IsError())
                    {
                        throw value.GetError();
                    }
                    break;
                case 8:
                    // Product and SumSquares test IsFlagged instead of calling IsCountable, so
                    // includeText has no effect on them: any unflagged value or kind-2 value
                    // qualifies.
                    if (!value.IsFlagged() || value.GetKind() == 2)
                    {
                        double factor = value.GetNumber();
                        if (java.lang.Double.isNaN(factor))
                        {
                            throw EvalException.NumberError;
                        }
                        else
                        {
                            stats.HasValue = true;
                            stats.Weight *= factor;
                        }
                    }
                    else if (value.IsError())
                    {
                        throw value.GetError();
                    }
                    break;
                case 9:
                    // Sum tests the isMarked field directly; any unmarked value or kind-2 value is
                    // added.
                    if (!value.isMarked || value.GetKind() == 2)
                    {
                        double term = value.GetNumber();
                        if (java.lang.Double.isNaN(term))
                        {
                            throw EvalException.NumberError;
                        }
                        else
                        {
                            stats.Sum += term;
                        }
                    }
                    else if (value.IsError())
                    {
                        throw value.GetError();
                    }
                    break;
                case 10:
                    if (!value.IsFlagged() || value.GetKind() == 2)
                    {
                        double squareBase = value.GetNumber();
                        if (java.lang.Double.isNaN(squareBase))
                        {
                            throw EvalException.NumberError;
                        }
                        else
                        {
                            // Each term is squared before it is added, so inputs 3 and 4 give 9 +
                            // 16 = 25.
                            stats.Sum += java.lang.Math.pow(squareBase, 2);
                        }
                    }
                    else if (value.IsError())
                    {
                        throw value.GetError();
                    }
                    break;
                default:
                    PrilaTroException error = new PrilaTroException("ListProcessor Error");
                    throw error;
            }
            // This is the same result object that was passed in, and EvaluateArguments does not
            // use the return value.
            return result;
        }
  }
}
