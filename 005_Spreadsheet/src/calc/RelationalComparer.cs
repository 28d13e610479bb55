/*
 * Tests a value against a stored right operand using an operator code in Comparison. The codes are
 * 0 equal, -1 not equal, 1 less, 2 less-or-equal, 3 greater and 4 greater-or-equal. Compare maps
 * the sign of CompareWithFlag onto the operators that accept that sign. It has a separate strict
 * branch for when either side has kind 1.
 */
namespace Spreadsheet.calc
{
    using System;

    internal sealed class RelationalComparer
    {
        private const long SerialVersion = 4560821184361902888L;
        private const int EqualTo = 0;
        private const int NotEqualTo = -1;
        private const int Less = 1;
        private const int LessOrEqual = 2;
        private const int Greater = 3;
        private const int GreaterOrEqual = 4;
        protected internal int Comparison;
        protected internal FormulaValue RightOperand;

        public bool Compare(FormulaValue value)
        {
            return this.Compare(value, false);
        }

        public bool Compare(FormulaValue value, bool strict)
        {
            // An order of int.MinValue means the values cannot be compared, and the answer is
            // false for every operator.
            int order = value.CompareWithFlag(RightOperand, strict);
            if (order == -2147483648)
            {
                return false;
            }
            // In strict mode with kind 1 on either side, any nonzero order satisfies only
            // not-equal, and a zero order satisfies only =, <= and >=.
            if (strict && ((value.GetKind() == 1) || (RightOperand.GetKind() == 1)))
            {
                if (value.IsError())
                {
                    // An error value matches when its error code equals the right operand's,
                    // whatever the operator.
                    return (value.GetError().GetCode() == RightOperand.GetError().GetCode());
                }
                if ((order < 0) || (order > 0))
                {
                    return (Comparison == -1);
                }
                if (order == 0)
                {
                    if ((Comparison != 0) && ((Comparison != 2) && (Comparison != 4)))
                    {
                        return false;
                    }
                    return true;
                }
                return false;
            }
            if (value.IsError())
            {
                return value.GetError().GetCode() == RightOperand.GetError().GetCode();
            }
            // For example, order -1 with Comparison 2 (<=) gives true, while with Comparison 3 (>)
            // it gives false.
            if (order < 0)
            {
                if ((Comparison != 1) && ((Comparison != 2) && (Comparison != -1)))
                {
                    return false;
                }
                return true;
            }
            if (order == 0)
            {
                if ((Comparison != 0) && ((Comparison != 2) && (Comparison != 4)))
                {
                    return false;
                }
                return true;
            }
            if (order > 0)
            {
                if ((Comparison != 3) && ((Comparison != 4) && (Comparison != -1)))
                {
                    return false;
                }
                return true;
            }
            return false;
        }
    }
}
