/*
 * Evaluates one function call of a formula: evaluate reserves a slot of the workbook's
 * formulaStack for each argument, then Dispatch selects the function by the number in Arity and
 * fetches arguments only when that function needs them, through ValueAt, ReferenceAt, IntAt,
 * DateAt or ArgumentsFrom. Fixed-arity functions get their arguments evaluated into the reserved
 * slots; functions that take a list get the argument parts themselves with the workbook. A
 * FormulaError or NumberFormatException thrown below becomes an error value on context, and the
 * pool position is put back on every exit, so calls nested in arguments reserve and release their
 * slots in stack order.
 */
using System;

namespace Spreadsheet.calc
{
    internal partial class UserFunctionCall
    {
        /// <summary>
        /// The function dispatcher: runs the function numbered Arity (FunctionNumbers) over the
        /// arguments. Each argument has its own slot of the workbook's formulaStack, from the
        /// position at the call upward; the slots are given back when the call returns. A number
        /// that names no function gives the #NAME? error; a text that a base conversion can't parse
        /// gives #NUM!.
        /// </summary>
        public Reference evaluate(CalcValue context)
        {
            // The pool belongs to the workbook and is shared with every call evaluated in it,
            // including calls nested in this one's arguments; this call only borrows a stretch of
            // it.
            CellPool pool = Workbook.formulaStack;
            // top is this call's first slot: argument i lives at top + i, which ValueAt and
            // ReferenceAt read through ItemAt, and the finally block below returns the pool to
            // this position.
            int top = pool.Position();
            // IF reads its branches from the three topmost slots (OperatorHelpers), so it always
            // takes three.
            int slots = Arity == FunctionNumbers.If ? 3 : argumentCount;
            // Every slot is reserved before any argument is evaluated, so an argument that is
            // itself a call, evaluated into slot top + i, starts its own slots after these.
            // Example: a call with three arguments at position 10 owns slots 10, 11 and 12, and a
            // call nested in its second argument starts at 13.
            for (int index = 0; index < slots; index++)
            {
                pool.Acquire();
            }
            try
            {
                // Dispatch fetches arguments lazily inside this try, so errors from evaluating an
                // argument and errors from the function itself reach the same handlers.
                return Dispatch(context, pool, top);
            }
            catch (FormulaError error)
            {
                // A FormulaError, such as #VALUE! for a missing argument, is not rethrown: it
                // becomes the value of the call, written into context, which is then returned like
                // any other result.
                context.SetError(error);
                return context;
            }
            catch (java.lang.NumberFormatException)
            {
                // Only these two exception types are turned into values; any other exception
                // leaves evaluate, after the finally block has reset the pool.
                context.SetError(FormulaError.NumError);
                return context;
            }
            finally
            {
                // Resetting to top on every exit, normal or thrown, releases exactly the slots
                // this call reserved, and nested calls have already reset to their own tops above
                // it. Without this the pool position would stay advanced after each call.
                pool.SetPosition(top);
            }
        }

        /// <summary>
        /// The argument at index as a value, evaluated into its own slot.
        /// </summary>
        private CalcValue ValueAt(CellPool pool, int top, int index)
        {
            // A stored formula with too few arguments for its function gives #VALUE!.
            if (index >= argumentCount)
            {
                throw FormulaError.ValueError;
            }
            // The argument is evaluated here, when the function asks for it, into its own slot top
            // + index, so a value already fetched is not overwritten while later arguments are
            // evaluated into the neighbouring slots. Example: ROUND(x, 2) evaluates x into slot
            // top and 2 into slot top + 1, and Round reads both.
            return Arguments[index].evalValue(pool.ItemAt(top + index));
        }

        /// <summary>
        /// The argument at index as a reference: cells, ranges and values stored in the formula
        /// are passed as they are, other parts are evaluated into the argument's slot.
        /// </summary>
        private Reference ReferenceAt(CellPool pool, int top, int index)
        {
            // The same arity guard as ValueAt: an index at or past argumentCount throws #VALUE!,
            // which evaluate turns into the call's value.
            if (index >= argumentCount)
            {
                throw FormulaError.ValueError;
            }
            // An argument that already is a Reference, a CalcValue, Cell or Range stored in the
            // formula, is returned without evaluation and uses no slot, so a range argument
            // reaches the function as the range itself rather than collapsed to a single value.
            if (Arguments[index] is Reference)
            {
                return (Reference)Arguments[index];
            }
            // Other parts, such as a nested call, are evaluated with the argument's slot as their
            // context; the Reference they return, not necessarily the slot, is what the function
            // receives.
            return Arguments[index].evaluate(pool.ItemAt(top + index));
        }

        /// <summary>
        /// The arguments from index on, as the list functions take them.
        /// </summary>
        private IEvaluator[] ArgumentsFrom(int index)
        {
            // Math.Max keeps the length at zero when index is at or past the argument count.
            // Example: SUBTOTAL with a single argument gets an empty array from ArgumentsFrom(1);
            // with four arguments it gets the last three.
            IEvaluator[] rest = new IEvaluator[Math.Max(argumentCount - index, 0)];
            // Only the parts are copied, not evaluated; what is done with them is left to the
            // function that receives the array.
            Array.Copy(Arguments, index, rest, 0, rest.Length);
            return rest;
        }

        private Reference Dispatch(CalcValue context, CellPool pool, int top)
        {
            // count is the number of arguments written in the formula; many cases below compare it
            // to choose between overloads of the same helper.
            int count = argumentCount;
            Workbook workbook = Workbook;
            // User function numbers are tested before the switch, so the switch only ever sees
            // numbers below UserFunctionBase.
            if (Arity >= FunctionNumbers.UserFunctionBase)
            {
                // Only whether formatList holds an entry for the number decides between #NAME? and
                // the call below.
                Descriptor descriptor = (Descriptor)workbook.formatList.Get(Arity);
                if (descriptor == null)
                {
                    // A number with no udf entry gives #NAME?, the same error as a built-in number
                    // without a case.
                    context.SetError(FormulaError.NameError);
                    return context;
                }
                // EvaluateDotNetFunction receives the pool and this call's top, the slots reserved
                // in evaluate.
                return EvaluateDotNetFunction(context, Arity, pool, top);
            }
            switch (Arity)
            {
                case FunctionNumbers.Add:
                    // Both operands are fetched with ValueAt, left before right since C# evaluates
                    // call arguments in order; a missing right operand throws #VALUE! only after
                    // the left one has been evaluated.
                    return FormulaOperators.AddNumbers(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1));
                case FunctionNumbers.Subtract:
                    return FormulaOperators.SubtractNumbers(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1));
                case FunctionNumbers.Multiply:
                    return FormulaOperators.MultiplyNumbers(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1));
                case FunctionNumbers.Divide:
                    return FormulaOperators.DivideNumbers(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1));
                case FunctionNumbers.Power:
                    return FormulaOperators.PowerNumbers(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1));
                case FunctionNumbers.Concat:
                    return FormulaOperators.ConcatStrings(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1));
                case FunctionNumbers.Negate:
                    return FormulaOperators.NegateNumber(context, ValueAt(pool, top, 0));
                case FunctionNumbers.Equal:
                    return OperatorHelpers.ApplyEquals(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1));
                case FunctionNumbers.NotEqual:
                    return OperatorHelpers.ApplyNotEquals(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1));
                case FunctionNumbers.Less:
                    return OperatorHelpers.ApplyLessThan(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1));
                case FunctionNumbers.LessOrEqual:
                    return OperatorHelpers.ApplyLessOrEqual(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1));
                case FunctionNumbers.Greater:
                    return OperatorHelpers.ApplyGreaterThan(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1));
                case FunctionNumbers.GreaterOrEqual:
                    return OperatorHelpers.ApplyGreaterOrEqual(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1));
                case FunctionNumbers.RangeOp:
                    // ReferenceAt keeps a Cell or Range operand as itself instead of reducing it
                    // to a value.
                    return FormulaOperators.UnionRanges(context, ReferenceAt(pool, top, 0), ReferenceAt(pool, top, 1));
                case FunctionNumbers.Intersect:
                    return FormulaOperators.IntersectRanges(context, ReferenceAt(pool, top, 0), ReferenceAt(pool, top, 1));

                case FunctionNumbers.If:
                    // IF needs a condition and a then-part, so fewer than two arguments gives
                    // #VALUE! before anything is evaluated.
                    if (count < 2)
                    {
                        throw FormulaError.ValueError;
                    }
                    if (count == 2)
                    {
                        // Only the condition is evaluated here; the branch is passed as an
                        // unevaluated part with the workbook, leaving OperatorHelpers to decide
                        // whether to evaluate it.
                        return OperatorHelpers.EvaluateConditional(workbook, context, ValueAt(pool, top, 0), Arguments[1]);
                    }
                    // Three or more arguments use the form with an else-part; a fourth argument or
                    // later is never passed on.
                    return OperatorHelpers.EvaluateConditionalWithDefault(workbook, context, ValueAt(pool, top, 0), Arguments[1], Arguments[2]);
                case FunctionNumbers.And:
                    // And and Or get the full argument list unevaluated, so Dispatch fills none of
                    // the slots reserved in evaluate for them.
                    return OperatorHelpers.ApplyAnd(workbook, context, Arguments);
                case FunctionNumbers.Or:
                    return OperatorHelpers.ApplyOr(workbook, context, Arguments);
                case FunctionNumbers.Not:
                    // Not, unlike And and Or, evaluates exactly one argument into slot top.
                    return OperatorHelpers.ApplyNegatedValue(context, ValueAt(pool, top, 0));
                case FunctionNumbers.True:
                    return OperatorHelpers.SetTrue(context);
                case FunctionNumbers.False:
                    return OperatorHelpers.SetFalse(context);

                // Each information function reads only its first argument through ValueAt; later
                // arguments are never evaluated, and none at all gives #VALUE!.
                case FunctionNumbers.IsBlank:
                    return Operators.CoerceBoolean(context, ValueAt(pool, top, 0));
                case FunctionNumbers.IsErr:
                    return Operators.EvaluateIsError(context, ValueAt(pool, top, 0));
                case FunctionNumbers.IsError:
                    return Operators.OrOp(context, ValueAt(pool, top, 0));
                case FunctionNumbers.IsEven:
                    return Operators.IsEven(context, ValueAt(pool, top, 0));
                case FunctionNumbers.IsLogical:
                    return Operators.Assign(context, ValueAt(pool, top, 0));
                case FunctionNumbers.IsNA:
                    return Operators.NotError(context, ValueAt(pool, top, 0));
                case FunctionNumbers.IsNonText:
                    return Operators.NotOp(context, ValueAt(pool, top, 0));
                case FunctionNumbers.IsNumber:
                    return Operators.AndOp(context, ValueAt(pool, top, 0));
                case FunctionNumbers.IsOdd:
                    return Operators.IsOdd(context, ValueAt(pool, top, 0));
                case FunctionNumbers.IsRef:
                    return Operators.CopyValue(context, ValueAt(pool, top, 0));
                case FunctionNumbers.IsText:
                    return Operators.AndNotOp(context, ValueAt(pool, top, 0));
                case FunctionNumbers.N:
                    return Operators.ToNumber(context, ValueAt(pool, top, 0));
                case FunctionNumbers.NA:
                    // NA passes only context to its helper and reads no argument.
                    return Operators.SetError(context);
                case FunctionNumbers.Type:
                    return Operators.SizeOf(context, ValueAt(pool, top, 0));

                case FunctionNumbers.Concatenate:
                    // Concatenate, like And and Or, takes any number of arguments as the raw list
                    // with the workbook.
                    return FormulaOperators.ConcatenateArgs(workbook, context, Arguments);

                case FunctionNumbers.Abs:
                    return MathFunctions.Abs(context, ValueAt(pool, top, 0));
                case FunctionNumbers.Acos:
                    return MathFunctions.Acos(context, ValueAt(pool, top, 0));
                case FunctionNumbers.Acosh:
                    return MathFunctions.Acosh(context, ValueAt(pool, top, 0));
                case FunctionNumbers.Asin:
                    return MathFunctions.Asin(context, ValueAt(pool, top, 0));
                case FunctionNumbers.Asinh:
                    return MathFunctions.Asinh(context, ValueAt(pool, top, 0));
                case FunctionNumbers.Atan:
                    return MathFunctions.Atan(context, ValueAt(pool, top, 0));
                case FunctionNumbers.Atan2:
                    return MathFunctions.Atan2(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1));
                case FunctionNumbers.Atanh:
                    return MathFunctions.Atanh(context, ValueAt(pool, top, 0));
                case FunctionNumbers.Ceiling:
                    // Ceiling, and Floor below, always read two values; with one argument the
                    // second ValueAt throws #VALUE!.
                    return MathFunctions.CeilingMultiple(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1));
                case FunctionNumbers.Combin:
                    return MathFunctions.Combinations(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1));
                case FunctionNumbers.Cos:
                    return MathFunctions.Cos(context, ValueAt(pool, top, 0));
                case FunctionNumbers.Cosh:
                    return MathFunctions.Cosh(context, ValueAt(pool, top, 0));
                case FunctionNumbers.CountIf:
                    // CountIf reads its first argument through ReferenceAt, so a range stays a
                    // range, and its second as a value.
                    return MathFunctions.CountIfRange(workbook, context, ReferenceAt(pool, top, 0), ValueAt(pool, top, 1));
                case FunctionNumbers.Degrees:
                    return MathFunctions.Degrees(context, ValueAt(pool, top, 0));
                case FunctionNumbers.Even:
                    return MathFunctions.RoundUpToEven(context, ValueAt(pool, top, 0));
                case FunctionNumbers.Exp:
                    return MathFunctions.Exp(context, ValueAt(pool, top, 0));
                case FunctionNumbers.Fact:
                    return MathFunctions.Factorial(context, ValueAt(pool, top, 0));
                case FunctionNumbers.Floor:
                    return MathFunctions.FloorMultiple(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1));
                case FunctionNumbers.Int:
                    return MathFunctions.Floor(context, ValueAt(pool, top, 0));
                case FunctionNumbers.Ln:
                    return MathFunctions.Ln(context, ValueAt(pool, top, 0));
                case FunctionNumbers.Log10:
                    return MathFunctions.Log10(context, ValueAt(pool, top, 0));
                case FunctionNumbers.Log:
                    // One argument selects Log10Alias; any other count goes to LogBase with the
                    // first two values, so extra arguments are ignored and no argument at all
                    // fails with #VALUE! at index 0.
                    if (count == 1)
                    {
                        return MathFunctions.Log10Alias(context, ValueAt(pool, top, 0));
                    }
                    return MathFunctions.LogBase(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1));
                case FunctionNumbers.Mod:
                    return MathFunctions.Mod(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1));
                case FunctionNumbers.MRound:
                    return MathFunctions.MultipleRound(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1));
                case FunctionNumbers.Odd:
                    return MathFunctions.CeilingEven(context, ValueAt(pool, top, 0));
                case FunctionNumbers.Pi:
                    // Pi and Rand read no argument; any written ones are never evaluated.
                    return MathFunctions.Pi(context);
                case FunctionNumbers.PowerFunction:
                    return MathFunctions.IfFunction(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1));
                case FunctionNumbers.Radians:
                    return MathFunctions.Radians(context, ValueAt(pool, top, 0));
                case FunctionNumbers.Rand:
                    return MathFunctions.Rand(context);
                case FunctionNumbers.RandBetween:
                    return MathFunctions.RandBetween(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1));
                case FunctionNumbers.Round:
                    return MathFunctions.Round(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1));
                case FunctionNumbers.RoundUp:
                    return MathFunctions.FloorDigits(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1));
                case FunctionNumbers.RoundDown:
                    return MathFunctions.CeilingDigits(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1));
                case FunctionNumbers.Sign:
                    return MathFunctions.Sign(context, ValueAt(pool, top, 0));
                case FunctionNumbers.Sin:
                    return MathFunctions.Sin(context, ValueAt(pool, top, 0));
                case FunctionNumbers.Sinh:
                    return MathFunctions.Sinh(context, ValueAt(pool, top, 0));
                case FunctionNumbers.Sqrt:
                    return MathFunctions.Sqrt(context, ValueAt(pool, top, 0));
                case FunctionNumbers.SumIf:
                    // Two arguments give the two-reference form; any other count takes the
                    // three-reference form, so SUMIF with one argument fails with #VALUE! on the
                    // missing second reference.
                    if (count == 2)
                    {
                        return MathFunctions.ApplyOverRange(workbook, context, ReferenceAt(pool, top, 0), ReferenceAt(pool, top, 1));
                    }
                    return MathFunctions.ApplyOverRanges(workbook, context, ReferenceAt(pool, top, 0), ReferenceAt(pool, top, 1), ReferenceAt(pool, top, 2));
                case FunctionNumbers.Tan:
                    return MathFunctions.Tan(context, ValueAt(pool, top, 0));
                case FunctionNumbers.Tanh:
                    return MathFunctions.Tanh(context, ValueAt(pool, top, 0));
                case FunctionNumbers.Trunc:
                    // Trunc follows the same pattern as Log: one argument alone, otherwise the
                    // first two.
                    if (count == 1)
                    {
                        return MathFunctions.Truncate(context, ValueAt(pool, top, 0));
                    }
                    return MathFunctions.TruncateDigits(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1));

                case FunctionNumbers.Average:
                    // The list functions get the unevaluated argument list and the workbook;
                    // Dispatch checks no argument count for them.
                    return MathFunctions.DispatchCode2(workbook, context, Arguments);
                case FunctionNumbers.Count:
                    return MathFunctions.DispatchCode3(workbook, context, Arguments);
                case FunctionNumbers.CountA:
                    return MathFunctions.DispatchCode4(workbook, context, Arguments);
                case FunctionNumbers.CountBlank:
                    return MathFunctions.DispatchCode5(workbook, context, Arguments);
                case FunctionNumbers.Max:
                    return MathFunctions.DispatchCode6(workbook, context, Arguments);
                case FunctionNumbers.Min:
                    return MathFunctions.DispatchCode7(workbook, context, Arguments);
                case FunctionNumbers.Product:
                    return MathFunctions.DispatchCode8(workbook, context, Arguments);
                case FunctionNumbers.Sum:
                    return MathFunctions.DispatchCode9(workbook, context, Arguments);
                case FunctionNumbers.SumSq:
                    return MathFunctions.DispatchCode10(workbook, context, Arguments);

                case FunctionNumbers.ApplyRandom:
                    // These four fetch their first argument through ReferenceAt, like any function
                    // reading a reference.
                    return FormulaOperators.ApplyRandom(workbook, context, ReferenceAt(pool, top, 0));
                case FunctionNumbers.ApplyTempMarker:
                    return FormulaOperators.ApplyTempMarker(workbook, context, ReferenceAt(pool, top, 0));
                case FunctionNumbers.Recalculate:
                    return MathFunctions.Recalculate(workbook, context, ReferenceAt(pool, top, 0));
                case FunctionNumbers.Pause:
                    return MathFunctions.Pause(workbook, context, ReferenceAt(pool, top, 0));

                case FunctionNumbers.AveDev:
                    return StatisticalFunctions.AverageAbsoluteDeviation(workbook, context, Arguments);
                case FunctionNumbers.AverageA:
                    return StatisticalFunctions.Average(workbook, context, Arguments);
                case FunctionNumbers.BetaDist:
                    // Counts 3 and 4 have their own forms and any other count takes the
                    // five-argument form, where fewer than five throws #VALUE! at the first
                    // missing index. Example: BETADIST with two arguments goes to the
                    // five-argument form, evaluates slots top and top + 1, then fails at index 2.
                    if (count == 3)
                    {
                        return StatisticalFunctions.BetaCdfStandard(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1), ValueAt(pool, top, 2));
                    }
                    if (count == 4)
                    {
                        return StatisticalFunctions.BetaCdfWithBounds(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1), ValueAt(pool, top, 2), ValueAt(pool, top, 3));
                    }
                    return StatisticalFunctions.BetaCdf(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1), ValueAt(pool, top, 2), ValueAt(pool, top, 3), ValueAt(pool, top, 4));
                case FunctionNumbers.GeoMean:
                    return StatisticalFunctions.GeometricMean(workbook, context, Arguments);
                case FunctionNumbers.Large:
                    // Large, like Small below, takes a reference first and a value second.
                    return StatisticalFunctions.LargeValue(workbook, context, ReferenceAt(pool, top, 0), ValueAt(pool, top, 1));
                case FunctionNumbers.MaxA:
                    return StatisticalFunctions.HarmonicMean(workbook, context, Arguments);
                case FunctionNumbers.Median:
                    return StatisticalFunctions.Median(workbook, context, Arguments);
                case FunctionNumbers.MinA:
                    return StatisticalFunctions.Kurtosis(workbook, context, Arguments);
                case FunctionNumbers.Mode:
                    return StatisticalFunctions.Mode(workbook, context, Arguments);
                case FunctionNumbers.NormDist:
                    // NormDist always reads four values, in order, into slots top to top + 3.
                    return StatisticalFunctions.NormalDistribution(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1), ValueAt(pool, top, 2), ValueAt(pool, top, 3));
                case FunctionNumbers.NormSDist:
                    return StatisticalFunctions.StandardNormalDistribution(context, ValueAt(pool, top, 0));
                case FunctionNumbers.Percentile:
                    return StatisticalFunctions.PercentileReference(workbook, context, ReferenceAt(pool, top, 0), ValueAt(pool, top, 1));
                case FunctionNumbers.PercentRank:
                    if (count == 2)
                    {
                        // Two arguments choose the two-argument helper; any other count reads a
                        // third value, so one argument alone throws #VALUE! at index 1.
                        return StatisticalFunctions.TDistributionTwoTail(workbook, context, ReferenceAt(pool, top, 0), ValueAt(pool, top, 1));
                    }
                    return StatisticalFunctions.PercentRankReference(workbook, context, ReferenceAt(pool, top, 0), ValueAt(pool, top, 1), ValueAt(pool, top, 2));
                case FunctionNumbers.Permut:
                    return StatisticalFunctions.Permutations(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1));
                case FunctionNumbers.Quartile:
                    return StatisticalFunctions.QuartileDispatch(workbook, context, ReferenceAt(pool, top, 0), ValueAt(pool, top, 1));
                case FunctionNumbers.Rank:
                    // Rank reads a value first and a reference second; a third argument, when
                    // present, is read as a value by the other form.
                    if (count == 2)
                    {
                        return StatisticalFunctions.RankWithDefault(workbook, context, ValueAt(pool, top, 0), ReferenceAt(pool, top, 1));
                    }
                    return StatisticalFunctions.RankDispatch(workbook, context, ValueAt(pool, top, 0), ReferenceAt(pool, top, 1), ValueAt(pool, top, 2));
                case FunctionNumbers.Small:
                    return StatisticalFunctions.SmallValue(workbook, context, ReferenceAt(pool, top, 0), ValueAt(pool, top, 1));
                case FunctionNumbers.StDev:
                    // The deviation and variance functions, like AveDev above, take the
                    // unevaluated list with the workbook.
                    return StatisticalFunctions.SampleStandardDeviation(workbook, context, Arguments);
                case FunctionNumbers.StDevA:
                    return StatisticalFunctions.StandardDeviationAll(workbook, context, Arguments);
                case FunctionNumbers.StDevP:
                    return StatisticalFunctions.PopulationStandardDeviation(workbook, context, Arguments);
                case FunctionNumbers.StDevPA:
                    return StatisticalFunctions.PopulationStandardDeviationAll(workbook, context, Arguments);
                case FunctionNumbers.Subtotal:
                    // The first argument is evaluated into slot top and the rest go on
                    // unevaluated. Example: a SUBTOTAL with a code and one range passes a
                    // one-element list holding the range part.
                    return StatisticalFunctions.DispatchByCode(workbook, context, ValueAt(pool, top, 0), ArgumentsFrom(1));
                case FunctionNumbers.TDist:
                    return StatisticalFunctions.TDistribution(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1), ValueAt(pool, top, 2));
                case FunctionNumbers.TTest:
                    // TTest reads two references and then two values; stored references use no
                    // slot, while the values use slots top + 2 and top + 3.
                    return StatisticalFunctions.TTestReference(workbook, context, ReferenceAt(pool, top, 0), ReferenceAt(pool, top, 1), ValueAt(pool, top, 2), ValueAt(pool, top, 3));
                case FunctionNumbers.Var:
                    return StatisticalFunctions.SampleVariance(workbook, context, Arguments);
                case FunctionNumbers.VarA:
                    return StatisticalFunctions.SampleVarianceAll(workbook, context, Arguments);
                case FunctionNumbers.VarP:
                    return StatisticalFunctions.PopulationVariance(workbook, context, Arguments);
                case FunctionNumbers.VarPA:
                    return StatisticalFunctions.PopulationVarianceAll(workbook, context, Arguments);

                case FunctionNumbers.DB:
                    // Financial functions with optional trailing arguments choose the overload by
                    // count: each shorter form is matched exactly, and every other count falls to
                    // the longest form, where a missing argument throws #VALUE! and extra
                    // arguments are never evaluated. Example: DB with three arguments takes the
                    // five-argument form and fails at index 3.
                    if (count == 4)
                    {
                        return FinancialCalculator.FixedDecliningDepreciation(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1), ValueAt(pool, top, 2), ValueAt(pool, top, 3));
                    }
                    return FinancialCalculator.FixedDecliningDepreciation(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1), ValueAt(pool, top, 2), ValueAt(pool, top, 3), ValueAt(pool, top, 4));
                case FunctionNumbers.DDB:
                    if (count == 4)
                    {
                        return FinancialCalculator.DoubleDecliningDepreciation(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1), ValueAt(pool, top, 2), ValueAt(pool, top, 3));
                    }
                    return FinancialCalculator.DoubleDecliningDepreciation(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1), ValueAt(pool, top, 2), ValueAt(pool, top, 3), ValueAt(pool, top, 4));
                case FunctionNumbers.FV:
                    if (count == 3)
                    {
                        // Example: FV with three arguments uses the three-argument form; with six
                        // it uses the five-argument form and the sixth is never evaluated.
                        return FinancialCalculator.FutureValue(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1), ValueAt(pool, top, 2));
                    }
                    if (count == 4)
                    {
                        return FinancialCalculator.FutureValue(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1), ValueAt(pool, top, 2), ValueAt(pool, top, 3));
                    }
                    return FinancialCalculator.FutureValue(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1), ValueAt(pool, top, 2), ValueAt(pool, top, 3), ValueAt(pool, top, 4));
                case FunctionNumbers.IPmt:
                    if (count == 4)
                    {
                        return FinancialCalculator.InterestPortion(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1), ValueAt(pool, top, 2), ValueAt(pool, top, 3));
                    }
                    if (count == 5)
                    {
                        return FinancialCalculator.InterestPortion(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1), ValueAt(pool, top, 2), ValueAt(pool, top, 3), ValueAt(pool, top, 4));
                    }
                    return FinancialCalculator.InterestPortion(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1), ValueAt(pool, top, 2), ValueAt(pool, top, 3), ValueAt(pool, top, 4), ValueAt(pool, top, 5));
                case FunctionNumbers.Irr:
                    if (count == 1)
                    {
                        // The first argument is read through ReferenceAt so a range of cells
                        // reaches the function whole; the optional second is a value.
                        return FinancialCalculator.InternalRateOfReturn(workbook, context, ReferenceAt(pool, top, 0));
                    }
                    return FinancialCalculator.InternalRateOfReturn(workbook, context, ReferenceAt(pool, top, 0), ValueAt(pool, top, 1));
                case FunctionNumbers.IsPmt:
                    // IsPmt has a single four-value form, with no optional arguments.
                    return FinancialCalculator.RemainingValue(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1), ValueAt(pool, top, 2), ValueAt(pool, top, 3));
                case FunctionNumbers.Mirr:
                    return FinancialCalculator.ModifiedInternalRateOfReturn(workbook, context, ReferenceAt(pool, top, 0), ValueAt(pool, top, 1), ValueAt(pool, top, 2));
                case FunctionNumbers.NPer:
                    if (count == 3)
                    {
                        return FinancialCalculator.NumberOfPeriods(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1), ValueAt(pool, top, 2));
                    }
                    if (count == 4)
                    {
                        return FinancialCalculator.NumberOfPeriods(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1), ValueAt(pool, top, 2), ValueAt(pool, top, 3));
                    }
                    return FinancialCalculator.NumberOfPeriods(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1), ValueAt(pool, top, 2), ValueAt(pool, top, 3), ValueAt(pool, top, 4));
                case FunctionNumbers.Npv:
                    // Npv evaluates its first argument into slot top and passes the remaining ones
                    // unevaluated as a list.
                    return FinancialCalculator.NetPresentValue(workbook, context, ValueAt(pool, top, 0), ArgumentsFrom(1));
                case FunctionNumbers.Pmt:
                    if (count == 3)
                    {
                        return FinancialCalculator.Payment(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1), ValueAt(pool, top, 2));
                    }
                    if (count == 4)
                    {
                        return FinancialCalculator.Payment(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1), ValueAt(pool, top, 2), ValueAt(pool, top, 3));
                    }
                    return FinancialCalculator.Payment(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1), ValueAt(pool, top, 2), ValueAt(pool, top, 3), ValueAt(pool, top, 4));
                case FunctionNumbers.PPmt:
                    if (count == 4)
                    {
                        return FinancialCalculator.PrincipalPortion(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1), ValueAt(pool, top, 2), ValueAt(pool, top, 3));
                    }
                    if (count == 5)
                    {
                        return FinancialCalculator.PrincipalPortion(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1), ValueAt(pool, top, 2), ValueAt(pool, top, 3), ValueAt(pool, top, 4));
                    }
                    return FinancialCalculator.PrincipalPortion(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1), ValueAt(pool, top, 2), ValueAt(pool, top, 3), ValueAt(pool, top, 4), ValueAt(pool, top, 5));
                case FunctionNumbers.PV:
                    if (count == 3)
                    {
                        return FinancialCalculator.PresentValue(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1), ValueAt(pool, top, 2));
                    }
                    if (count == 4)
                    {
                        return FinancialCalculator.PresentValue(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1), ValueAt(pool, top, 2), ValueAt(pool, top, 3));
                    }
                    return FinancialCalculator.PresentValue(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1), ValueAt(pool, top, 2), ValueAt(pool, top, 3), ValueAt(pool, top, 4));
                case FunctionNumbers.Rate:
                    if (count == 3)
                    {
                        return FinancialCalculator.InterestRate(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1), ValueAt(pool, top, 2));
                    }
                    if (count == 4)
                    {
                        return FinancialCalculator.InterestRate(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1), ValueAt(pool, top, 2), ValueAt(pool, top, 3));
                    }
                    if (count == 5)
                    {
                        return FinancialCalculator.InterestRate(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1), ValueAt(pool, top, 2), ValueAt(pool, top, 3), ValueAt(pool, top, 4));
                    }
                    return FinancialCalculator.InterestRate(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1), ValueAt(pool, top, 2), ValueAt(pool, top, 3), ValueAt(pool, top, 4), ValueAt(pool, top, 5));
                case FunctionNumbers.Sln:
                    // Sln and Syd have one fixed form each, of three and four values.
                    return FinancialCalculator.StraightLineDepreciation(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1), ValueAt(pool, top, 2));
                case FunctionNumbers.Syd:
                    return FinancialCalculator.SumOfYearsDigitsDepreciation(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1), ValueAt(pool, top, 2), ValueAt(pool, top, 3));
                case FunctionNumbers.Vdb:
                    // Counts 5 and 6 have their own forms and any other count uses the
                    // seven-argument one, so four arguments fail with #VALUE! at index 4, after
                    // the first four have been evaluated.
                    if (count == 5)
                    {
                        return FinancialCalculator.CumulativeDepreciation(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1), ValueAt(pool, top, 2), ValueAt(pool, top, 3), ValueAt(pool, top, 4));
                    }
                    if (count == 6)
                    {
                        return FinancialCalculator.CumulativeDepreciation(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1), ValueAt(pool, top, 2), ValueAt(pool, top, 3), ValueAt(pool, top, 4), ValueAt(pool, top, 5));
                    }
                    return FinancialCalculator.CumulativeDepreciation(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1), ValueAt(pool, top, 2), ValueAt(pool, top, 3), ValueAt(pool, top, 4), ValueAt(pool, top, 5), ValueAt(pool, top, 6));

                case FunctionNumbers.DAverage:
                    // Each database function reads a reference, a value and a reference, in that
                    // order; the middle value is evaluated into slot top + 1.
                    return DatabaseFunctions.Average(workbook, context, ReferenceAt(pool, top, 0), ValueAt(pool, top, 1), ReferenceAt(pool, top, 2));
                case FunctionNumbers.DCount:
                    return DatabaseFunctions.Count(workbook, context, ReferenceAt(pool, top, 0), ValueAt(pool, top, 1), ReferenceAt(pool, top, 2));
                case FunctionNumbers.DCountA:
                    return DatabaseFunctions.CountA(workbook, context, ReferenceAt(pool, top, 0), ValueAt(pool, top, 1), ReferenceAt(pool, top, 2));
                case FunctionNumbers.DGet:
                    return DatabaseFunctions.Get(workbook, context, ReferenceAt(pool, top, 0), ValueAt(pool, top, 1), ReferenceAt(pool, top, 2));
                case FunctionNumbers.DMax:
                    return DatabaseFunctions.Max(workbook, context, ReferenceAt(pool, top, 0), ValueAt(pool, top, 1), ReferenceAt(pool, top, 2));
                case FunctionNumbers.DMin:
                    return DatabaseFunctions.Min(workbook, context, ReferenceAt(pool, top, 0), ValueAt(pool, top, 1), ReferenceAt(pool, top, 2));
                case FunctionNumbers.DProduct:
                    return DatabaseFunctions.Product(workbook, context, ReferenceAt(pool, top, 0), ValueAt(pool, top, 1), ReferenceAt(pool, top, 2));
                case FunctionNumbers.DStDev:
                    return DatabaseFunctions.StdDev(workbook, context, ReferenceAt(pool, top, 0), ValueAt(pool, top, 1), ReferenceAt(pool, top, 2));
                case FunctionNumbers.DStDevP:
                    return DatabaseFunctions.StdDevP(workbook, context, ReferenceAt(pool, top, 0), ValueAt(pool, top, 1), ReferenceAt(pool, top, 2));
                case FunctionNumbers.DSum:
                    return DatabaseFunctions.Sum(workbook, context, ReferenceAt(pool, top, 0), ValueAt(pool, top, 1), ReferenceAt(pool, top, 2));
                case FunctionNumbers.DVar:
                    return DatabaseFunctions.Var(workbook, context, ReferenceAt(pool, top, 0), ValueAt(pool, top, 1), ReferenceAt(pool, top, 2));
                case FunctionNumbers.DVarP:
                    return DatabaseFunctions.VarP(workbook, context, ReferenceAt(pool, top, 0), ValueAt(pool, top, 1), ReferenceAt(pool, top, 2));

                case FunctionNumbers.Bin2Dec:
                    // The conversions read their input as a value; where a second argument is
                    // allowed, the form with it is chosen only when more than one argument is
                    // written.
                    return BaseConversions.BinToDec(context, ValueAt(pool, top, 0));
                case FunctionNumbers.Bin2Oct:
                    if (count == 1)
                    {
                        return BaseConversions.BinToOct(context, ValueAt(pool, top, 0));
                    }
                    return BaseConversions.BinToOctPlaces(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1));
                case FunctionNumbers.Dec2Bin:
                    if (count == 1)
                    {
                        return BaseConversions.DecToBin(context, ValueAt(pool, top, 0));
                    }
                    return BaseConversions.DecToBinPlaces(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1));
                case FunctionNumbers.Dec2Hex:
                    if (count == 1)
                    {
                        return BaseConversions.DecToHex(context, ValueAt(pool, top, 0));
                    }
                    return BaseConversions.DecToHexPlaces(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1));
                case FunctionNumbers.Dec2Oct:
                    if (count == 1)
                    {
                        return BaseConversions.DecToOct(context, ValueAt(pool, top, 0));
                    }
                    return BaseConversions.DecToOctPlaces(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1));
                case FunctionNumbers.Hex2Bin:
                    if (count == 1)
                    {
                        return BaseConversions.HexToBin(context, ValueAt(pool, top, 0));
                    }
                    return BaseConversions.HexToBinPlaces(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1));
                case FunctionNumbers.Hex2Dec:
                    // Hex2Dec and Oct2Dec, like Bin2Dec, have a single one-argument form; a second
                    // argument is never evaluated.
                    return BaseConversions.HexToDec(context, ValueAt(pool, top, 0));
                case FunctionNumbers.Hex2Oct:
                    if (count == 1)
                    {
                        return BaseConversions.HexToOct(context, ValueAt(pool, top, 0));
                    }
                    return BaseConversions.HexToOctPlaces(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1));
                case FunctionNumbers.Oct2Bin:
                    if (count == 1)
                    {
                        return BaseConversions.OctToBin(context, ValueAt(pool, top, 0));
                    }
                    return BaseConversions.OctToBinPlaces(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1));
                case FunctionNumbers.Oct2Dec:
                    return BaseConversions.OctToDec(context, ValueAt(pool, top, 0));
                case FunctionNumbers.Oct2Hex:
                    if (count == 1)
                    {
                        return BaseConversions.OctToHex(context, ValueAt(pool, top, 0));
                    }
                    return BaseConversions.OctToHexPlaces(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1));

                case FunctionNumbers.Date:
                    // Each of the three arguments goes through IntAt, so only whole numbers reach
                    // the EDate constructor; the call's value is that EDate's serial number.
                    context.SetNumber(new EDate(IntAt(pool, top, 0), IntAt(pool, top, 1), IntAt(pool, top, 2)).getSerialNum());
                    return context;
                case FunctionNumbers.Year:
                    // Year to Second each build an EDate from their one argument with DateAt,
                    // keeping its fraction, and return one field of it as a number.
                    context.SetNumber(DateAt(pool, top, 0).getYear());
                    return context;
                case FunctionNumbers.Month:
                    context.SetNumber(DateAt(pool, top, 0).getMonth());
                    return context;
                case FunctionNumbers.Day:
                    context.SetNumber(DateAt(pool, top, 0).getDay());
                    return context;
                case FunctionNumbers.Weekday:
                    // Weekday returns getDOW and reads no second argument.
                    context.SetNumber(DateAt(pool, top, 0).getDOW());
                    return context;
                case FunctionNumbers.Hour:
                    context.SetNumber(DateAt(pool, top, 0).getHour());
                    return context;
                case FunctionNumbers.Minute:
                    context.SetNumber(DateAt(pool, top, 0).getMinute());
                    return context;
                case FunctionNumbers.Second:
                    context.SetNumber(DateAt(pool, top, 0).getSecond());
                    return context;
                case FunctionNumbers.Now:
                    // Now keeps the full serial number of an EDate built with no arguments,
                    // fraction included.
                    context.SetNumber(new EDate().getSerialNum());
                    return context;
                case FunctionNumbers.Today:
                    // Math.Floor drops the fraction: a serial number of 100.75 gives 100, so
                    // Today's result is a whole number.
                    context.SetNumber(Math.Floor(new EDate().getSerialNum()));
                    return context;

                case FunctionNumbers.VLookup:
                    if (count == 3)
                    {
                        // Three arguments leave exact or approximate search to the default in
                        // LookupFunctions, an ascending search; a fourth argument is evaluated as
                        // that flag.
                        return LookupFunctions.VerticalLookup(workbook, context, ValueAt(pool, top, 0), ReferenceAt(pool, top, 1), ValueAt(pool, top, 2));
                    }
                    return LookupFunctions.VerticalLookup(workbook, context, ValueAt(pool, top, 0), ReferenceAt(pool, top, 1), ValueAt(pool, top, 2), ValueAt(pool, top, 3));
                case FunctionNumbers.HLookup:
                    if (count == 3)
                    {
                        return LookupFunctions.HorizontalLookup(workbook, context, ValueAt(pool, top, 0), ReferenceAt(pool, top, 1), ValueAt(pool, top, 2));
                    }
                    return LookupFunctions.HorizontalLookup(workbook, context, ValueAt(pool, top, 0), ReferenceAt(pool, top, 1), ValueAt(pool, top, 2), ValueAt(pool, top, 3));
                case FunctionNumbers.Match:
                    if (count == 2)
                    {
                        // Two arguments leave the match type to the default in LookupFunctions; a
                        // third is evaluated and used as the type.
                        return LookupFunctions.Match(workbook, context, ValueAt(pool, top, 0), ReferenceAt(pool, top, 1));
                    }
                    return LookupFunctions.Match(workbook, context, ValueAt(pool, top, 0), ReferenceAt(pool, top, 1), ValueAt(pool, top, 2));

                case FunctionNumbers.HideColumn:
                    // The three hide functions take a reference and a value; InsertHtml reads one
                    // value and StoreCount two.
                    return SheetScriptFunctions.HideColumn(context, ReferenceAt(pool, top, 0), ValueAt(pool, top, 1));
                case FunctionNumbers.HideRow:
                    return SheetScriptFunctions.HideRow(context, ReferenceAt(pool, top, 0), ValueAt(pool, top, 1));
                case FunctionNumbers.HideSheet:
                    return SheetScriptFunctions.HideSheet(context, ReferenceAt(pool, top, 0), ValueAt(pool, top, 1));
                case FunctionNumbers.InsertHtml:
                    return SheetScriptFunctions.InsertHtml(context, ValueAt(pool, top, 0));
                case FunctionNumbers.StoreCount:
                    return SheetScriptFunctions.StoreCount(context, ValueAt(pool, top, 0), ValueAt(pool, top, 1));
            }
            // Reached only by a number below UserFunctionBase with no case above, such as 20 or
            // 999; the call's value becomes #NAME? rather than an exception.
            context.SetError(FormulaError.NameError);
            return context;
        }

        /// <summary>
        /// The argument at index as a whole number, for the date parts.
        /// </summary>
        private int IntAt(CellPool pool, int top, int index)
        {
            // IntAt goes through ValueAt, so a missing argument still throws #VALUE!, and whatever
            // RequireNumber throws for a value that is not a number passes up to the handlers in
            // evaluate.
            return com.ms.vjsharp.util.Utilities.doubleToInt(ValueAt(pool, top, index).RequireNumber());
        }

        /// <summary>
        /// The argument at index read as a date serial number.
        /// </summary>
        private EDate DateAt(CellPool pool, int top, int index)
        {
            // Unlike IntAt, DateAt passes the number with its fraction, so Hour, Minute and Second
            // see the fractional part of the serial number.
            return new EDate(ValueAt(pool, top, index).RequireNumber());
        }
    }
}
