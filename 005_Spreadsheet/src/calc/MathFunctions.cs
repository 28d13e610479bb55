/*
 * Implements the spreadsheet's numeric worksheet functions. Most methods read their arguments
 * through FormulaValue.ToNumber, write either a number or an EvalException error into the
 * caller-supplied result, and return that same object, so callers can reuse one result holder.
 * Multi-argument functions such as Sum, Average and StDev hand their arguments to
 * AggregateFunctions.EvaluateArguments with a per-function integer code. The conditional functions
 * CountIf and SumIf walk a cell rectangle through the EvalContext's sheets and test each cell with
 * a RelationalComparer built from the criteria. PassThrough and PauseThenZero alter their operand
 * according to EvalContext.CheckValue XOR EvalContext.CheckMask.
 */
namespace Spreadsheet.calc
{
    #region Import Directives

    using com.ms.vjsharp.util;

    #endregion

    using java.lang;

    internal sealed class MathFunctions
    {
        /// <summary>
        /// Only when CheckValue XOR CheckMask is 0 does anything happen: the context is marked
        /// invalid and a FormulaValue operand is overwritten with the Value error. Any other XOR
        /// result leaves the operand unchanged. The operand, not result, is what gets returned.
        /// </summary>
        protected internal static EvalResult PassThrough(EvalContext context, FormulaValue result, EvalResult operand)
        {
            switch ((EvalContext.CheckValue ^ EvalContext.CheckMask))
            {
                case 0:
                    {
                        context.MarkInvalid();
                        if (operand is FormulaValue)
                        {
                            ((FormulaValue)operand).SetError(EvalException.Value);
                            break;
                        }
                        break;
                    }
            }
            return operand;
        }

        /// <summary>
        /// Only when CheckValue XOR CheckMask is -1 does this block the calling thread for 100 ms
        /// and then set a FormulaValue operand to 0. Otherwise the operand is returned as it came
        /// in.
        /// </summary>
        protected internal static EvalResult PauseThenZero(EvalContext context, FormulaValue result, EvalResult operand)
        {
            switch ((EvalContext.CheckValue ^ EvalContext.CheckMask))
            {
                case -1:
                    {
                        try
                        {
                            Thread.sleep(100L);
                        }
                        catch (InterruptedException)
                        {
                        }

                        // An interrupted sleep is swallowed, so the zeroing below runs whether or
                        // not the full pause elapsed.
                        if (operand is FormulaValue)
                        {
                            ((FormulaValue)operand).SetNumber((double)0);
                            break;
                        }
                        break;
                    }
            }
            return operand;
        }

        /// <summary>
        /// Writes 1 or 0 into result according to whether value satisfies criteria. CountIf uses
        /// this same rule when its range is a single cell, so one cell and a one-cell range count
        /// alike.
        /// </summary>
        protected internal static FormulaValue IsEqualTo(FormulaValue result, FormulaValue value, FormulaValue criteria)
        {
            RelationalComparer comparer = new RelationalComparer(criteria);
            try
            {
                int matched = !comparer.Compare(value) ? 0 : 1;
                result.SetNumber((double)matched);
            }
            catch (EvalException)
            {
                // If the comparer throws, a match is still possible, but only when both sides are
                // errors carrying equal error values. Any other throwing case counts as no match.
                int errorsMatch = criteria.IsError() && value.IsError() && criteria.GetError().Equals(value.GetError()) ? 1 : 0;
                result.SetNumber((double)errorsMatch);
            }

            return result;
        }

        protected internal static FormulaValue Abs(FormulaValue result, FormulaValue value)
        {
            try
            {
                // A non-numeric argument makes ToNumber throw EvalException, and the catch stores
                // that error in result. Most single-argument functions below follow this pattern.
                result.SetNumber(Math.abs(value.ToNumber()));
            }
            catch (EvalException error)
            {
                result.SetError(error);
            }

            return result;
        }

        protected internal static FormulaValue Acos(FormulaValue result, FormulaValue value)
        {
            try
            {
                // acos is only defined on [-1, 1]. For example, 1.5 gives the Num error instead of
                // NaN. ToNumber is called again for the actual computation.
                if (Math.abs(value.ToNumber()) > 1)
                {
                    result.SetError(EvalException.Num);
                    return result;
                }
                result.SetNumber(Math.acos(value.ToNumber()));
            }
            catch (EvalException error)
            {
                result.SetError(error);
            }

            return result;
        }

        protected internal static FormulaValue Acosh(FormulaValue result, FormulaValue value)
        {
            try
            {
                double number = value.ToNumber();
                // acosh needs an argument of at least 1. Anything smaller, such as 0.5, falls
                // through to the Num error.
                if (number >= 1)
                {
                    result.SetNumber(MoreMath.acosh(number));
                    return result;
                }
                result.SetError(EvalException.Num);
            }
            catch (EvalException error)
            {
                result.SetError(error);
            }

            return result;
        }

        protected internal static FormulaValue Asin(FormulaValue result, FormulaValue value)
        {
            try
            {
                // Same domain rule as Acos: |x| > 1 gives Num.
                if (Math.abs(value.ToNumber()) > 1)
                {
                    result.SetError(EvalException.Num);
                    return result;
                }
                result.SetNumber(Math.asin(value.ToNumber()));
            }
            catch (EvalException error)
            {
                result.SetError(error);
            }

            return result;
        }

        protected internal static FormulaValue Asinh(FormulaValue result, FormulaValue value)
        {
            try
            {
                result.SetNumber(MoreMath.asinh(value.ToNumber()));
            }
            catch (EvalException error)
            {
                result.SetError(error);
            }

            return result;
        }

        protected internal static FormulaValue Atan(FormulaValue result, FormulaValue value)
        {
            try
            {
                result.SetNumber(Math.atan(value.ToNumber()));
            }
            catch (EvalException error)
            {
                result.SetError(error);
            }

            return result;
        }

        protected internal static FormulaValue Atan2(FormulaValue result, FormulaValue x, FormulaValue y)
        {
            try
            {
                // Math.atan2 takes (y, x), so the second parameter is passed first. For example,
                // x=1 and y=1 gives PI/4, while x=0 and y=1 gives PI/2.
                double angle = Math.atan2(y.ToNumber(), x.ToNumber());
                result.SetNumber(angle);
            }
            catch (EvalException error)
            {
                result.SetError(error);
            }

            return result;
        }

        protected internal static FormulaValue Atanh(FormulaValue result, FormulaValue value)
        {
            try
            {
                double number = value.ToNumber();
                // The bound is inclusive because atanh(±1) is infinite. 0.5 passes, while 1 and -1
                // give Num.
                if (Math.abs(number) >= 1)
                {
                    result.SetError(EvalException.Num);
                    return result;
                }
                result.SetNumber(MoreMath.atanh(number));
            }
            catch (EvalException error)
            {
                result.SetError(error);
            }

            return result;
        }

        protected internal static FormulaValue Sum(EvalContext context, FormulaValue result, ICellContent[] args)
        {
            // Delegates to AggregateFunctions.EvaluateArguments with code 2. Average, Min, Max,
            // Product, Count, SumProduct, Variance and StDev below do the same with codes 3 to 10,
            // and all pass false as the last argument.
            return AggregateFunctions.EvaluateArguments(context, result, 2, args, false);
        }

        protected internal static FormulaValue Ceiling(FormulaValue result, FormulaValue value, FormulaValue significance)
        {
            try
            {
                double number = value.ToNumber();
                double step = significance.ToNumber();
                // A zero significance short-circuits to 0 before the sign check, unlike Floor,
                // which returns DivZero in that case.
                if (step == 0)
                {
                    result.SetNumber((double)0);
                    return result;
                }
                // Number and significance must share a sign (or the number be 0). For example,
                // Ceiling(5, -2) gives Num.
                if (number * step < 0)
                {
                    result.SetError(EvalException.Num);
                    return result;
                }
                // Rounds away from zero in units of step. Ceiling(7, 2) gives ceil(3.5)=4 times 2
                // = 8, and Ceiling(-7, -2) gives ceil(3.5)=4 times -2 = -8.
                result.SetNumber(Math.ceil(number / step) * step);
            }
            catch (EvalException error)
            {
                result.SetError(error);
            }

            return result;
        }

        protected internal static FormulaValue Combin(FormulaValue result, FormulaValue total, FormulaValue chosen)
        {
            try
            {
                int n = Utilities.doubleToInt(total.ToNumber());
                int k = Utilities.doubleToInt(chosen.ToNumber());
                // Both arguments are converted with Utilities.doubleToInt first. Any negative
                // value, or k greater than n, gives Num.
                if (n >= k && n >= 0 && k >= 0)
                {
                    double numerator = 1;
                    double denominator = 1;
                    // The larger of k and n-k is cancelled against the product, so the loop
                    // multiplies only min(k, n-k) factors. This keeps the numerator smaller for
                    // big n.
                    if (n - k > k)
                    {
                        denominator = MoreMath.fact(k);
                        int limit = n - k;
                        // Multiplies n, n-1, ..., n-k+1. For n=5 and k=2, that is 5*4 = 20, which
                        // is then divided by MoreMath.fact(2).
                        for (int factor = n; factor > limit; factor--)
                        {
                            numerator *= factor;
                        }
                    }
                    else
                    {
                        // Here n-k <= k, so the numerator runs from n down to k+1. When n equals k
                        // the loop does not run, and the result is 1 divided by fact(0).
                        denominator = MoreMath.fact(n - k);
                        int factor = n;
                        for (; factor > k; factor--)
                        {
                            numerator *= factor;
                        }
                    }
                    result.SetNumber(numerator / denominator);
                    return result;
                }
                result.SetError(EvalException.Num);
            }
            catch (EvalException error)
            {
                result.SetError(error);
            }

            return result;
        }

        protected internal static FormulaValue Cos(FormulaValue result, FormulaValue value)
        {
            try
            {
                result.SetNumber(Math.cos(value.ToNumber()));
            }
            catch (EvalException error)
            {
                result.SetError(error);
            }

            return result;
        }

        protected internal static FormulaValue Cosh(FormulaValue result, FormulaValue value)
        {
            try
            {
                result.SetNumber(MoreMath.cosh(value.ToNumber()));
            }
            catch (EvalException error)
            {
                result.SetError(error);
            }

            return result;
        }

        protected internal static FormulaValue Average(EvalContext context, FormulaValue result, ICellContent[] args)
        {
            return AggregateFunctions.EvaluateArguments(context, result, 3, args, false);
        }

        protected internal static FormulaValue Min(EvalContext context, FormulaValue result, ICellContent[] args)
        {
            return AggregateFunctions.EvaluateArguments(context, result, 4, args, false);
        }

        protected internal static FormulaValue Max(EvalContext context, FormulaValue result, ICellContent[] args)
        {
            return AggregateFunctions.EvaluateArguments(context, result, 5, args, false);
        }

        protected internal static FormulaValue CountIf(EvalContext context, FormulaValue result, EvalResult range, FormulaValue criteria)
        {
            Range cells;
            // A Range argument is scanned cell by cell. A single Cell is tested directly through
            // IsEqualTo, and any other argument gives the Ref error.
            if (range is Range)
            {
                cells = (Range)range;
            }
            else
            {
                if (range is Cell)
                {
                    Cell cell = (Cell)range;
                    return IsEqualTo(result, cell.GetCellValue(), criteria);
                }
                result.SetError(EvalException.Ref);
                return result;
            }
            double count = 0;
            Sheet sheet = context.GetSheet(cells.getSheetIndex());
            int firstColumn = cells.getStartCol();
            int lastColumn = cells.getEndCol();
            int firstRow = cells.getStartRow();
            int lastRow = cells.getEndRow();
            // One comparer is built before the loop and reused for every cell.
            RelationalComparer comparer = new RelationalComparer(criteria);
            // Row and column are offsets from the range's top-left corner. Both bounds are
            // inclusive, so a range from row 3 to row 5 visits three rows.
            for (int rowSpan = lastRow - firstRow, row = 0; row <= rowSpan; row++)
            {
                for (int columnSpan = lastColumn - firstColumn, column = 0; column <= columnSpan; column++)
                {
                    // Every position in the rectangle is read through Sheet.EnsureCell, including
                    // positions the sheet may not yet hold.
                    FormulaValue cellValue = sheet.EnsureCell(row + firstRow, column + firstColumn).GetCellValue();
                    try
                    {
                        if (!comparer.Compare(cellValue))
                        {
                            continue;
                        }
                        count += 1;
                    }
                    catch (EvalException)
                    {
                        // When comparison throws, the cell still counts if the criteria and the
                        // cell hold equal errors. This matches the rule in IsEqualTo.
                        if (!criteria.IsError())
                        {
                            continue;
                        }
                        if (!cellValue.IsError())
                        {
                            continue;
                        }
                        if (!criteria.GetError().Equals(cellValue.GetError()))
                        {
                            continue;
                        }
                        count += 1;
                    }
                }
            }
            result.SetNumber(count);
            return result;
        }

        protected internal static FormulaValue Degrees(FormulaValue result, FormulaValue value)
        {
            try
            {
                // Converts radians to degrees. For example, PI gives 180.
                result.SetNumber(value.ToNumber() * 180 / Math.PI);
            }
            catch (EvalException error)
            {
                result.SetError(error);
            }

            return result;
        }

        protected internal static FormulaValue Even(FormulaValue result, FormulaValue value)
        {
            try
            {
                // First rounds away from zero using RoundUp, with FormulaFunctions.ScratchValue2
                // as the digit count, and writes into result. The value is then pushed to the next
                // even integer.
                FormulaValue rounded = RoundUp(result, value, FormulaFunctions.ScratchValue2);
                double number = rounded.GetNumber();
                // Values that MoreMath.mod reports as divisible by 2 are returned as rounded.
                if (MoreMath.mod(number, 2d) == 0)
                {
                    return rounded;
                }
                // Odd values move one step further from zero. For example, a rounded 3 becomes 4
                // and -3 becomes -4.
                int sign = number > 0 ? 1 : -1;
                rounded.SetNumber(number + sign);
                return rounded;
            }
            catch (EvalException error)
            {
                // On failure this path returns a freshly built error value instead of writing into
                // result.
                FormulaValue errorValue = new FormulaValue(error);
                return errorValue;
            }
        }

        protected internal static FormulaValue Exp(FormulaValue result, FormulaValue value)
        {
            try
            {
                result.SetNumber(Math.exp(value.ToNumber()));
            }
            catch (EvalException error)
            {
                result.SetError(error);
            }

            return result;
        }

        protected internal static FormulaValue Factorial(FormulaValue result, FormulaValue value)
        {
            try
            {
                double number = value.ToNumber();
                // Negative inputs give Num. Zero and positive values go to MoreMath.fact, and the
                // result is cast to double.
                if (number >= 0)
                {
                    result.SetNumber((double)MoreMath.fact(number));
                    return result;
                }
                result.SetError(EvalException.Num);
            }
            catch (EvalException error)
            {
                result.SetError(error);
            }

            return result;
        }

        protected internal static FormulaValue Floor(FormulaValue result, FormulaValue value, FormulaValue significance)
        {
            try
            {
                double number = value.ToNumber();
                double step = significance.ToNumber();
                // Unlike Ceiling, a zero significance here gives DivZero.
                if (step == 0)
                {
                    result.SetError(EvalException.DivZero);
                    return result;
                }
                if (number * step < 0)
                {
                    result.SetError(EvalException.Num);
                    return result;
                }
                // Rounds toward negative infinity in units of step. Floor(7, 2) gives floor(3.5)=3
                // times 2 = 6, and Floor(-7, -2) gives floor(3.5)=3 times -2 = -6.
                result.SetNumber(Math.floor(number / step) * step);
            }
            catch (EvalException error)
            {
                result.SetError(error);
            }

            return result;
        }

        protected internal static FormulaValue IntegerPart(FormulaValue result, FormulaValue value)
        {
            try
            {
                // Math.floor rounds toward negative infinity, so -2.5 becomes -3. Truncate, by
                // contrast, works through Utilities.doubleToLong.
                result.SetNumber(Math.floor(value.ToNumber()));
            }
            catch (EvalException error)
            {
                result.SetError(error);
            }

            return result;
        }

        protected internal static FormulaValue Ln(FormulaValue result, FormulaValue value)
        {
            FormulaValue target = result;
            FormulaValue argument = value;
            // Builds a fresh base value of Math.E on each call and reuses Log's change-of-base
            // computation and its error checks.
            FormulaValue naturalBase = new FormulaValue(Math.E);
            return Log(target, argument, naturalBase);
        }

        protected internal static FormulaValue Log10(FormulaValue result, FormulaValue value)
        {
            // Passes FormulaFunctions.ScratchValue4 as the base to Log. Log10Value below does
            // exactly the same.
            return Log(result, value, FormulaFunctions.ScratchValue4);
        }

        protected internal static FormulaValue Log(FormulaValue result, FormulaValue value, FormulaValue logBase)
        {
            try
            {
                double number = value.ToNumber();
                double baseNumber = logBase.ToNumber();
                // Both the number and the base must be positive. A zero or negative value in
                // either gives Num.
                if (number <= 0 || baseNumber <= 0)
                {
                    result.SetError(EvalException.Num);
                    return result;
                }
                // A base of 1 would divide by log(1) = 0, so it is reported as DivZero before the
                // division is attempted.
                if (baseNumber == 1)
                {
                    result.SetError(EvalException.DivZero);
                    return result;
                }
                // Change of base: log(8)/log(2) = 3.
                result.SetNumber(Math.log(number) / Math.log(baseNumber));
            }
            catch (EvalException error)
            {
                result.SetError(error);
            }

            return result;
        }

        protected internal static FormulaValue Log10Value(FormulaValue result, FormulaValue value)
        {
            return Log(result, value, FormulaFunctions.ScratchValue4);
        }

        protected internal static FormulaValue Product(EvalContext context, FormulaValue result, ICellContent[] args)
        {
            return AggregateFunctions.EvaluateArguments(context, result, 6, args, false);
        }

        protected internal static FormulaValue Count(EvalContext context, FormulaValue result, ICellContent[] args)
        {
            return AggregateFunctions.EvaluateArguments(context, result, 7, args, false);
        }

        protected internal static FormulaValue Mod(FormulaValue result, FormulaValue value, FormulaValue divisor)
        {
            try
            {
                // A zero divisor gives DivZero. Otherwise the work goes to MoreMath.mod, with the
                // divisor converted a second time.
                if (divisor.ToNumber() == 0)
                {
                    result.SetError(EvalException.DivZero);
                    return result;
                }
                result.SetNumber(MoreMath.mod(value.ToNumber(), divisor.ToNumber()));
            }
            catch (EvalException error)
            {
                result.SetError(error);
            }

            return result;
        }

        protected internal static FormulaValue Remainder(FormulaValue result, FormulaValue value, FormulaValue multiple)
        {
            try
            {
                // Both arguments must have kind 2. Any other kind gives the Value error before
                // conversion is tried.
                if (value.GetKind() != 2 || multiple.GetKind() != 2)
                {
                    result.SetError(EvalException.Value);
                    return result;
                }
                double number = value.ToNumber();
                double step = multiple.ToNumber();
                int sign = 1;
                // Zero on either side yields 0 directly, which also keeps the division below from
                // using a zero step.
                if (step == 0 || number == 0)
                {
                    result.SetNumber((double)0);
                    return result;
                }
                // A number and a multiple with opposite signs give Num. For example, (5, -2)
                // fails.
                if (number > 0 && step < 0 || number < 0 && step > 0)
                {
                    result.SetError(EvalException.Num);
                    return result;
                }
                // When both are negative, the work is done on their absolute values and the sign
                // is restored at the end.
                if (number < 0)
                {
                    sign = -1;
                    number = -number;
                    step = -step;
                }
                // Rounds number to the nearest multiple of step. If doubleToLong gives 2 for 7/3,
                // then rest = 1 and rounded = 6, and since 1 < 1.5 the result stays 6. For 8 and
                // 3, rest = 2 >= 1.5, so the result becomes 9.
                long quotient = Utilities.doubleToLong(number / step);
                double rest = number - quotient * step;
                double rounded = number - rest;
                // The 1e-15 slack lets a remainder that falls just below half a step because of
                // floating-point error still round up. Exact halves also round up.
                double tolerance = 1e-15;
                if (rest + tolerance >= step / 2)
                {
                    rounded += step;
                }
                result.SetNumber(rounded * sign);
                return result;
            }
            catch (EvalException error)
            {
                result.SetError(error);
            }

            return result;
        }

        protected internal static FormulaValue Odd(FormulaValue result, FormulaValue value)
        {
            try
            {
                // result is replaced by RoundUp's return value, so on success the number written
                // below lands in that object.
                result = RoundUp(result, value, FormulaFunctions.ScratchValue2);
                // The rounded value is narrowed to int with Utilities.doubleToInt before the
                // parity test.
                int number = Utilities.doubleToInt(result.GetNumber());
                // Even values move one step away from zero. For example, 2 becomes 3 and -2
                // becomes -3. Zero takes sign 1, so 0 becomes 1 when mod reports 0 for it.
                if (MoreMath.mod(number, 2d) == 0)
                {
                    int sign = number < 0 ? -1 : 1;
                    result.SetNumber((double)(number + sign));
                }
            }
            catch (EvalException error)
            {
                result.SetError(error);
            }

            return result;
        }

        protected internal static FormulaValue Pi(FormulaValue result)
        {
            result.SetNumber(Math.PI);
            return result;
        }

        protected internal static FormulaValue Power(FormulaValue result, FormulaValue value, FormulaValue exponent)
        {
            // Delegates entirely to FormulaFunctions.Power.
            return FormulaFunctions.Power(result, value, exponent);
        }

        protected internal static FormulaValue SumProduct(EvalContext context, FormulaValue result, ICellContent[] args)
        {
            return AggregateFunctions.EvaluateArguments(context, result, 8, args, false);
        }

        protected internal static FormulaValue Quotient(FormulaValue result, FormulaValue numerator, FormulaValue denominator)
        {
            try
            {
                // The zero check comes first, so a zero denominator reports DivZero even when a
                // boolean argument would otherwise give Value.
                if (denominator.ToNumber() == 0)
                {
                    result.SetError(EvalException.DivZero);
                    return result;
                }
                // Boolean arguments are rejected with Value even though ToNumber accepted them
                // above.
                if (numerator.IsBoolean() || denominator.IsBoolean())
                {
                    result.SetError(EvalException.Value);
                    return result;
                }
                double quotient = numerator.ToNumber() / denominator.ToNumber();
                // Only the integer part of the quotient is kept, via Utilities.doubleToInt. For
                // example, 7/2 = 3.5 becomes 3.
                int integerPart = Utilities.doubleToInt(quotient);
                result.SetNumber((double)integerPart);
            }
            catch (EvalException error)
            {
                result.SetError(error);
            }

            return result;
        }

        protected internal static FormulaValue Radians(FormulaValue result, FormulaValue value)
        {
            try
            {
                double degrees = value.ToNumber();
                // Converts degrees to radians. For example, 180 gives PI.
                result.SetNumber(degrees * Math.PI / 180);
            }
            catch (EvalException error)
            {
                result.SetError(error);
            }

            return result;
        }

        protected internal static FormulaValue Rand(FormulaValue result)
        {
            // Math.random returns a value in [0, 1), so the result is never 1.
            result.SetNumber(Math.random());
            return result;
        }

        protected internal static FormulaValue RandBetween(FormulaValue result, FormulaValue bottom, FormulaValue top)
        {
            try
            {
                int low = Utilities.doubleToInt(bottom.ToNumber());
                int high = Utilities.doubleToInt(top.ToNumber());
                // Both bounds are narrowed to int first, and an inverted pair gives Num.
                if (low > high)
                {
                    result.SetError(EvalException.Num);
                    return result;
                }
                // The cast to double before +1 keeps high+1-low from overflowing int. With low=1
                // and high=6, floor(6*r) lies in 0..5, so the result lies in 1..6.
                double randomValue = low + Math.floor(((double)high + 1 - low) * Math.random());
                result.SetNumber(randomValue);
            }
            catch (EvalException error)
            {
                result.SetError(error);
            }

            return result;
        }

        protected internal static FormulaValue RoundTo(FormulaValue result, FormulaValue value, FormulaValue digits)
        {
            try
            {
                double number = value.ToNumber();
                double places = digits.ToNumber();
                // The digit count is narrowed to int before MoreMath.round is applied.
                number = MoreMath.round(number, Utilities.doubleToInt(places));
                result.SetNumber(number);
            }
            catch (EvalException error)
            {
                result.SetError(error);
            }

            return result;
        }

        protected internal static FormulaValue RoundDown(FormulaValue result, FormulaValue value, FormulaValue digits)
        {
            try
            {
                double number = value.ToNumber();
                double places = digits.ToNumber();
                // Scales by 10^places, rounds toward zero, then scales back. RoundDown(3.14159, 2)
                // goes 314.159, then 314, then 3.14. A negative places value such as -2 turns 1234
                // into 12.34, then 12, then 1200.
                number *= Math.pow(10d, places);
                number = number > 0 ? Math.floor(number) : Math.ceil(number);
                number /= Math.pow(10d, places);
                result.SetNumber(number);
            }
            catch (EvalException error)
            {
                result.SetError(error);
            }

            return result;
        }

        protected internal static FormulaValue RoundUp(FormulaValue result, FormulaValue value, FormulaValue digits)
        {
            try
            {
                double number = value.ToNumber();
                double places = digits.ToNumber();
                number *= Math.pow(10d, places);
                // Rounds away from zero instead: floor is used for negatives. RoundUp(3.141, 2)
                // goes 314.1, then 315, then 3.15, and RoundUp(1234, -2) gives 1300.
                number = number > 0 ? Math.ceil(number) : Math.floor(number);
                number /= Math.pow(10d, places);
                result.SetNumber(number);
            }
            catch (EvalException error)
            {
                result.SetError(error);
            }

            return result;
        }

        protected internal static FormulaValue Sign(FormulaValue result, FormulaValue value)
        {
            try
            {
                double number = value.ToNumber();
                double checkedNumber = number;
                // NaN fails both comparisons and so falls through to 0.
                if (checkedNumber > 0)
                {
                    result.SetNumber((double)1);
                    return result;
                }
                if (checkedNumber < 0)
                {
                    result.SetNumber(-1d);
                    return result;
                }
                result.SetNumber((double)0);
            }
            catch (EvalException error)
            {
                result.SetError(error);
            }

            return result;
        }

        protected internal static FormulaValue Sin(FormulaValue result, FormulaValue value)
        {
            try
            {
                result.SetNumber(Math.sin(value.ToNumber()));
            }
            catch (EvalException error)
            {
                result.SetError(error);
            }

            return result;
        }

        protected internal static FormulaValue Sinh(FormulaValue result, FormulaValue value)
        {
            try
            {
                result.SetNumber(MoreMath.sinh(value.ToNumber()));
            }
            catch (EvalException error)
            {
                result.SetError(error);
            }

            return result;
        }

        protected internal static FormulaValue Sqrt(FormulaValue result, FormulaValue value)
        {
            try
            {
                double number = value.ToNumber();
                if (number < 0)
                {
                    result.SetError(EvalException.Num);
                    return result;
                }
                result.SetNumber(Math.sqrt(number));
            }
            catch (EvalException error)
            {
                result.SetError(error);
            }

            return result;
        }

        protected internal static FormulaValue SqrtPi(FormulaValue result, FormulaValue value)
        {
            try
            {
                double number = value.ToNumber();
                if (number < 0)
                {
                    result.SetError(EvalException.Num);
                    return result;
                }
                // The check rejects negatives before the multiply. For example, 1 gives sqrt(PI).
                result.SetNumber(Math.sqrt(number * Math.PI));
            }
            catch (EvalException error)
            {
                result.SetError(error);
            }

            return result;
        }

        protected internal static FormulaValue Variance(EvalContext context, FormulaValue result, ICellContent[] args)
        {
            return AggregateFunctions.EvaluateArguments(context, result, 9, args, false);
        }

        protected internal static FormulaValue SumIf(EvalContext context, FormulaValue result, EvalResult range, EvalResult criteria)
        {
            // With no separate sum range, the criteria range is also the range that gets summed.
            return SumIfRange(context, result, range, criteria, range);
        }

        protected internal static FormulaValue SumIfRange(EvalContext context, FormulaValue result, EvalResult range, EvalResult criteria, EvalResult sumRange)
        {
            // A single Cell is widened into a one-cell Range so both arguments go through the same
            // rectangle walk.
            if (range is Cell)
            {
                Range singleRange = new Range((Cell)range, (Cell)range);
                range = singleRange;
            }
            if (sumRange is Cell)
            {
                Range singleSumRange = new Range((Cell)sumRange, (Cell)sumRange);
                sumRange = singleSumRange;
            }
            // Any other combination, including criteria that is not a FormulaValue, gives the Num
            // error.
            if (range is Range && criteria is FormulaValue && sumRange is Range)
            {
                return SumMatchingCells(context, result, (Range)range, (FormulaValue)criteria, (Range)sumRange);
            }
            result.SetError(EvalException.Num);
            return result;
        }

        protected internal static FormulaValue StDev(EvalContext context, FormulaValue result, ICellContent[] args)
        {
            return AggregateFunctions.EvaluateArguments(context, result, 10, args, false);
        }

        protected internal static FormulaValue Tan(FormulaValue result, FormulaValue value)
        {
            try
            {
                result.SetNumber(Math.tan(value.ToNumber()));
            }
            catch (EvalException error)
            {
                result.SetError(error);
            }

            return result;
        }

        protected internal static FormulaValue Tanh(FormulaValue result, FormulaValue value)
        {
            try
            {
                result.SetNumber(MoreMath.tanh(value.ToNumber()));
            }
            catch (EvalException error)
            {
                result.SetError(error);
            }

            return result;
        }

        protected internal static FormulaValue TruncateToInteger(FormulaValue result, FormulaValue value)
        {
            // Passes FormulaFunctions.ScratchValue2 as the digit count to Truncate.
            return Truncate(result, value, FormulaFunctions.ScratchValue2);
        }

        protected internal static FormulaValue Truncate(FormulaValue result, FormulaValue value, FormulaValue digits)
        {
            try
            {
                double number = value.ToNumber();
                double places = digits.ToNumber();
                // Scales by 10^places, drops the fraction through Utilities.doubleToLong, then
                // scales back.
                number *= Math.pow(10d, places);
                number = Utilities.doubleToLong(number);
                number /= Math.pow(10d, places);
                result.SetNumber(number);
            }
            catch (EvalException error)
            {
                result.SetError(error);
            }

            return result;
        }

        /// <summary>
        /// Sums the cells of sumRange that sit at the same offset as each cell of range matching
        /// criteria.
        /// </summary>
        protected internal static FormulaValue SumMatchingCells(EvalContext context, FormulaValue result, Range range, FormulaValue criteria, Range sumRange)
        {
            double total = 0;
            Sheet sheet = context.GetSheet(range.getSheetIndex());
            int firstColumn = range.getStartCol();
            int lastColumn = range.getEndCol();
            int firstRow = range.getStartRow();
            int lastRow = range.getEndRow();
            // Only the top-left corner of sumRange is used. Each cell's offset within range is
            // added to it, so sumRange's own size is never consulted.
            Sheet sumSheet = context.GetSheet(sumRange.getSheetIndex());
            int sumFirstColumn = sumRange.getStartCol();
            int sumFirstRow = sumRange.getStartRow();
            RelationalComparer comparer = new RelationalComparer(criteria);
            // Error criteria end the call at once with that error. The comparer built just above
            // is then never used.
            if (criteria.IsError())
            {
                result.SetError(criteria.GetError());
                return result;
            }
            for (int rowSpan = lastRow - firstRow, row = 0; row <= rowSpan; row++)
            {
                for (int columnSpan = lastColumn - firstColumn, column = 0; column <= columnSpan; column++)
                {
                    FormulaValue cellValue = sheet.EnsureCell(row + firstRow, column + firstColumn).GetCellValue();
                    try
                    {
                        if (!comparer.Compare(cellValue))
                        {
                            continue;
                        }
                        // The sum cell is read only after its partner in the criteria range
                        // matches.
                        FormulaValue sumValue = sumSheet.EnsureCell(row + sumFirstRow, column + sumFirstColumn).GetCellValue();
                        if (sumValue.IsError())
                        {
                            // An error in a matched sum cell ends the whole sum, and that cell's
                            // own value is returned in place of result.
                            return sumValue;
                        }
                        // Sum cells that match but do not have kind 2 are skipped instead of being
                        // converted.
                        if (sumValue.GetKind() != 2)
                        {
                            continue;
                        }
                        double number = sumValue.GetNumber();
                        total += number;
                    }
                    catch (EvalException)
                    {
                        // A comparison that throws simply leaves that cell out of the sum.
                        continue;
                    }
                }
            }
            result.SetNumber(total);
            return result;
        }
    }
}
