/*
 * Static helpers for logical and comparison operators. Each one writes its answer into the
 * FormulaValue passed as result and returns that same object. An EvalException raised along the
 * way is stored as an error on result and is not propagated. EvaluateAll and EvaluateAny first
 * evaluate their argument list through the EvalContext. EvaluateIfElse reads its branch operands
 * from the top of context.Operands, so it depends on the caller's operand stack layout.
 */
namespace Spreadsheet.calc
{
    using System;

    internal sealed class Operators
    {
        internal Operators()
        {
        }

        /// <summary>
        /// Logical AND over all arguments. The first error argument met becomes the result. The
        /// loop stops at the first false value, so error arguments after that point are never
        /// examined.
        /// </summary>
        protected internal static FormulaValue EvaluateAll(EvalContext context, FormulaValue result, ICellContent[] arguments)
        {
            OperandList values = context.EvaluateArguments(arguments);
            bool all = true;
            try
            {
                int count = values.Count();
                bool skip = true;
                bool allSkipped = true;
                for (int i = 0; i < count; i++)
                {
                    FormulaValue value = values.Get(i);
                    if (value.IsError())
                    {
                        throw value.GetError();
                    }
                    // A value is left out when it is text that is NaN or is not a number at all;
                    // only values that are not left out take part in the AND.
                    skip = value.HasText() && value.IsNaN();
                    skip = skip || !value.IsNumber();
                    allSkipped = allSkipped && skip;
                    if (!skip)
                    {
                        all = all && value.AsBoolean();
                        if (!all)
                        {
                            break;
                        }
                    }
                }
                // Reached with an empty argument list or when every argument was left out, and
                // produces an InvalidValue error rather than true.
                if (allSkipped)
                {
                    throw EvalException.InvalidValue;
                }
                result.SetBoolean(all);
            }
            catch (EvalException ex)
            {
                result.SetError(ex);
            }
            return result;
        }

        protected internal static FormulaValue ReturnFalse(FormulaValue result)
        {
            result.SetBoolean(false);
            return result;
        }

        protected internal static EvalResult EvaluateIf(EvalContext context, FormulaValue result, FormulaValue condition, ICellContent whenTrue)
        {
            // Two-argument IF: delegates to the three-argument form with
            // FormulaFunctions.ScratchValue6 supplying the false branch.
            return EvaluateIfElse(context, result, condition, whenTrue, (ICellContent) FormulaFunctions.ScratchValue6);
        }

        protected internal static EvalResult EvaluateIfElse(EvalContext context, FormulaValue result, FormulaValue condition, ICellContent whenTrue, ICellContent whenFalse)
        {
            try
            {
                // Takes the top three stack slots as condition, true argument and false argument.
                // With size 5, offset is 2, so the true branch reads slot 3 and the false branch
                // reads slot 4.
                int offset = context.Operands.Size() - 3;
                FormulaValue argument;
                EvalResult evaluated;
                if (condition.AsBoolean())
                {
                    argument = context.Operands.Get(offset + 1);
                    // Only the chosen branch is evaluated.
                    evaluated = whenTrue.evaluate(argument);
                }
                else
                {
                    argument = context.Operands.Get(offset + 2);
                    evaluated = whenFalse.evaluate(argument);
                }
                // A FormulaValue outcome is copied into result; any other EvalResult is returned
                // unchanged.
                if (evaluated is FormulaValue)
                {
                    result.CopyFrom((FormulaValue) evaluated);
                    return result;
                }
                return evaluated;
            }
            catch (EvalException ex)
            {
                result.SetError(ex);
                return result;
            }
        }

        protected internal static FormulaValue LogicalNot(FormulaValue result, FormulaValue operand)
        {
            // Applying XOR with true negates the boolean.
            bool invert = true;
            try
            {
                // Text that is NaN cannot be negated and becomes InvalidValue; other operands go
                // through AsBoolean.
                bool invalid = operand.HasText() && operand.IsNaN();
                if (invalid)
                {
                    throw EvalException.InvalidValue;
                }
                result.SetBoolean(operand.AsBoolean() ^ invert);
            }
            catch (EvalException ex)
            {
                result.SetError(ex);
            }
            return result;
        }

        /// <summary>
        /// Logical OR. Unlike EvaluateAll it never breaks early, so an error in any argument makes
        /// the result an error. The skip and empty-list rules are the same as for AND.
        /// </summary>
        protected internal static FormulaValue EvaluateAny(EvalContext context, FormulaValue result, ICellContent[] arguments)
        {
            OperandList values = context.EvaluateArguments(arguments);
            bool any = false;
            bool skip = true;
            bool allSkipped = true;
            try
            {
                int count = values.Count();
                for (int i = 0; i < count; i++)
                {
                    FormulaValue value = values.Get(i);
                    if (value.IsError())
                    {
                        throw value.GetError();
                    }
                    skip = value.HasText() && value.IsNaN();
                    skip = skip || !value.IsNumber();
                    allSkipped = allSkipped && skip;
                    if (!skip)
                    {
                        any = any || value.AsBoolean();
                    }
                }
                if (allSkipped)
                {
                    throw EvalException.InvalidValue;
                }
                result.SetBoolean(any);
            }
            catch (EvalException ex)
            {
                result.SetError(ex);
            }
            return result;
        }

        protected internal static FormulaValue ReturnTrue(FormulaValue result)
        {
            result.SetBoolean(true);
            return result;
        }

        protected internal static FormulaValue Equal(FormulaValue result, FormulaValue left, FormulaValue right)
        {
            try
            {
                // Any EvalException from the comparison leaves an error in result instead of a
                // boolean; the ordering helpers below follow the same pattern.
                bool equal = left.IsEqualTo(right);
                result.SetBoolean(equal);
            }
            catch (EvalException ex)
            {
                result.SetError(ex);
            }
            return result;
        }

        protected internal static FormulaValue GreaterOrEqual(FormulaValue result, FormulaValue left, FormulaValue right)
        {
            try
            {
                // Only the sign of CompareTo matters.
                result.SetBoolean(left.CompareTo(right) >= 0);
            }
            catch (EvalException ex)
            {
                result.SetError(ex);
            }
            return result;
        }

        protected internal static FormulaValue GreaterThan(FormulaValue result, FormulaValue left, FormulaValue right)
        {
            try
            {
                result.SetBoolean(left.CompareTo(right) > 0);
            }
            catch (EvalException ex)
            {
                result.SetError(ex);
            }
            return result;
        }

        protected internal static FormulaValue LessOrEqual(FormulaValue result, FormulaValue left, FormulaValue right)
        {
            try
            {
                result.SetBoolean(left.CompareTo(right) <= 0);
            }
            catch (EvalException ex)
            {
                result.SetError(ex);
            }
            return result;
        }

        protected internal static FormulaValue LessThan(FormulaValue result, FormulaValue left, FormulaValue right)
        {
            try
            {
                result.SetBoolean(left.CompareTo(right) < 0);
            }
            catch (EvalException ex)
            {
                result.SetError(ex);
            }
            return result;
        }

        protected internal static FormulaValue NotEqual(FormulaValue result, FormulaValue left, FormulaValue right)
        {
            bool invert = true;
            try
            {
                // Inequality is the XOR negation of IsEqualTo.
                result.SetBoolean(left.IsEqualTo(right) ^ invert);
            }
            catch (EvalException ex)
            {
                result.SetError(ex);
            }
            return result;
        }
    }
}
