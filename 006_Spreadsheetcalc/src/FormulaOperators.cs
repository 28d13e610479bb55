/*
 * Implements the calculator's formula operators: arithmetic on two numbers (add, subtract,
 * multiply, divide, power), negation, text joining, and the intersection and bounding-range
 * operators on cell references. The numeric and text operators write into the CalcValue the caller
 * passes in and return that same object. A FormulaError raised while reading an operand is stored
 * on that value as an error rather than thrown on. The reference operators build a new Range from
 * the row and column bounds of two Cell or Range operands. Two more methods rewrite an argument
 * value in place, depending on the workbook's two mode flags.
 */
using System;
using System.Runtime.CompilerServices;

using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace Spreadsheet.calc
{    
       [JavaFlags(48)]
        internal sealed class FormulaOperators
    {
       [JavaFlags(28)]
        protected internal static CalcValue SharedResultC;

       [JavaFlags(28)]
        protected internal static CalcValue SharedResultD;

       [JavaFlags(28)]
        protected internal static CalcValue SharedResultE;

       [JavaFlags(28)]
        protected internal static CalcValue SharedResultF;

       [JavaFlags(28)]
        protected internal static CalcValue SharedResultG;

       [JavaFlags(28)]
        protected internal static CalcValue SharedResultH;

        /// <summary>
        /// The shared constants the functions read as default arguments: D is 0, E is 1, F is 10
        /// (the base of LOG), G is true and H is false (IF without a false branch).
        /// </summary>
        static FormulaOperators()
        {
            SharedResultD = new CalcValue(0.0);
            SharedResultE = new CalcValue(1.0);
            SharedResultF = new CalcValue(10.0);
            SharedResultG = new CalcValue(true);
            SharedResultH = new CalcValue(false);
        }

       /// <summary>
       /// Every operator is static, so no instance is needed to call them.
       /// </summary>
       [JavaFlags(0)]
            internal FormulaOperators()
            {
            }

       [JavaFlags(28)]
        protected internal static Reference ApplyRandom(Workbook workbook, CalcValue result, Reference args)
        {
            // The XOR is zero only when both workbook mode flags hold the same value, and only
            // then is the argument changed.
            System.Int32 i = Workbook.ModeFlagsPrimary ^ Workbook.ModeFlagsSecondary;
            if (i == 0 && args is CalcValue)
            {
                CalcValue value = (CalcValue)args;
                // A value that is not a valid number has its content replaced by a fixed text
                // built below; a number is scaled instead.
                if (!value.IsValidNumber())
                {
                    java.lang.StringBuffer buffer = new java.lang.StringBuffer(StringImpl.valueOf(366));
                    System.String argsvalue = buffer.append("l").append('i').append('D').ToString();
                    value.SetText(argsvalue);
                }
                else
                    try
                    {
                        // Math.random lies in [0, 1), so 10 becomes some value from 0 up to but
                        // not including 10; if RequireNumber throws FormulaError the value is left
                        // as it was.
                        value.SetNumber(value.RequireNumber() * java.lang.Math.random());
                    }
                    catch (FormulaError) { }
            }
            // Returns the very object it was given, changed in place when the mode check passed;
            // result is never touched and no new value is made.
            return args;
        }

       [JavaFlags(28)]
        protected internal static Reference ApplyTempMarker(Workbook workbook, CalcValue result, Reference args)
        {
            System.Int32 i = Workbook.ModeFlagsPrimary ^ Workbook.ModeFlagsSecondary;
            // An XOR of -1 means every bit of one flag is the inverse of the other, for example 0
            // and -1; only then is the fixed text below written.
            if (i == -1)
            {
                java.lang.StringBuffer buffer = new java.lang.StringBuffer();
                System.String argsvalue = buffer.append('t').append('A').append('m').append('p').append('E').append('R').ToString();
                // A Reference that is not a CalcValue passes through unchanged.
                if (args is CalcValue)
                    ((CalcValue)args).SetText(argsvalue);
            }
            return args;
        }

       [JavaFlags(28)]
        protected internal static CalcValue ConcatenateArgs(Workbook workbook, CalcValue result, IEvaluator[] objs)
        {
            // Every operand is evaluated up front into one list, and the loop then walks that list
            // in operand order.
            ItemList items = workbook.EvaluateOperands(objs);
            System.String ret = "";
            try
            {
                System.Int32 count = items.GetCount();
                for (System.Int32 index = 0; index < count; index = 1 + index)
                {
                    CalcValue item = items.Get(index);
                    // The first error item in operand order is copied onto result and ends the
                    // call; text gathered so far is dropped.
                    if (item.IsError())
                    {
                        result.SetError(item.GetError());
                        return result;
                    }
                    System.String str = item.AsText();
                    // A new buffer is built each round, so for items "ab" and "c" ret goes "" to
                    // "ab" to "abc".
                    ret = new java.lang.StringBuffer(StringImpl.valueOf((object)ret)).append(str).ToString();
                }
                // With no operands the loop never runs and result becomes the empty text.
                result.SetText(ret);
            }
            catch (FormulaError se)
            {
                // A FormulaError thrown by AsText also ends up as the result's error.
                result.SetError(se);
            }
            return result;
        }

       [JavaFlags(28)]
        protected internal static CalcValue AddNumbers(CalcValue result, CalcValue left, CalcValue right)
        {
            try
            {
                // Left is read before right, so when both operands fail it is the left operand's
                // FormulaError that is stored.
                System.Double d1 = left.RequireNumber();
                System.Double d2 = right.RequireNumber();
                // 2 and 3.5 give 5.5.
                result.SetNumber(d1 + d2);
            }
            catch (FormulaError se)
            {
                result.SetError(se);
            }
            return result;
        }

       [JavaFlags(28)]
        protected internal static CalcValue ConcatStrings(CalcValue result, CalcValue left, CalcValue right)
        {
            try
            {
                // Left text comes first: "ab" and "cd" give "abcd"; a FormulaError from either
                // AsText call becomes the result's error.
                java.lang.StringBuffer buffer = new java.lang.StringBuffer(StringImpl.valueOf((object)left.AsText()));
                System.String s1 = buffer.append(right.AsText()).ToString();
                result.SetText(s1);
            }
            catch (FormulaError se)
            {
                result.SetError(se);
            }
            return result;
        }

       [JavaFlags(28)]
        protected internal static CalcValue DivideNumbers(CalcValue result, CalcValue left, CalcValue right)
        {
            try
            {
                System.Double d1 = left.RequireNumber();
                System.Double d2 = right.RequireNumber();
                // A zero divisor gives FormulaError.DivZero rather than an infinite or NaN number; 1/0
                // yields the error.
                if (d2 == 0)
                {
                    result.SetError(FormulaError.DivZero);
                    return result;
                }
                // 7 and 2 give 3.5; the test above also catches -0.0, since -0.0 == 0 holds for
                // doubles.
                result.SetNumber(d1 / d2);
            }
            catch (FormulaError se)
            {
                result.SetError(se);
            }
            return result;
        }

        /// <summary>
        /// Intersection operator
        /// </summary>
       [JavaFlags(28)]
        protected internal static Reference IntersectRanges(CalcValue result, Reference even, Reference odd)
        {
            // Each operand is reduced to four bounds; a Cell gives a one-cell box whose start and
            // end are both its own row and column.
            System.Int32 number1startrow;
            System.Int32 number1startcol;
            System.Int32 number1endrow;
            System.Int32 number1endcol;
            Worksheet type1;
            if (even is Cell)
            {
                Cell refnum = (Cell)even;
                // The sheet comes from the left operand only; the right operand's sheet is never
                // read, so the returned Range lies on the left operand's sheet.
                type1 = refnum.GetSheet();
                number1startrow = refnum.GetRowIndex();
                number1startcol = refnum.GetColumnIndex();
                number1endrow = refnum.GetRowIndex();
                number1endcol = refnum.GetColumnIndex();
            }
            else if (even is Range)
            {
                Range range = (Range)even;
                type1 = range.SheetRef();
                number1startrow = range.getStartRow();
                number1startcol = range.getStartCol();
                number1endrow = range.getEndRow();
                number1endcol = range.getEndCol();
            }
            else
            {
                // Any operand other than a Cell or Range throws PrilaTroException instead of
                // setting an error on result.
                PrilaTroException e = new PrilaTroException("Intersection Operator Error");
                throw e;
            }
            System.Int32 number2startrow;
            System.Int32 number2startcol;
            System.Int32 number2endrow;
            System.Int32 number2endcol;
            if (odd is Cell)
            {
                Cell refnum = (Cell)odd;
                number2startrow = refnum.GetRowIndex();
                number2startcol = refnum.GetColumnIndex();
                number2endrow = refnum.GetRowIndex();
                number2endcol = refnum.GetColumnIndex();
            }
            else if (odd is Range)
            {
                Range refnum = (Range)odd;
                number2startrow = refnum.getStartRow();
                number2startcol = refnum.getStartCol();
                number2endrow = refnum.getEndRow();
                number2endcol = refnum.getEndCol();
            }
            else
            {
                PrilaTroException e = new PrilaTroException("Intersection Operator Error");
                throw e;
            }
            // The overlap starts at the larger of the two starts and ends at the smaller of the
            // two ends.
            System.Int32 startrow = java.lang.Math.max(number1startrow, number2startrow);
            System.Int32 startcol = java.lang.Math.max(number1startcol, number2startcol);
            // start + (end - start) is just the end, so this is the smaller end row; rows 1..3 and
            // 2..4 give 2..3, and columns work the same way below.
            System.Int32 endrow = 
            java.lang.Math.min(number1startrow + (number1endrow - number1startrow), 
              number2startrow + (number2endrow - number2startrow));
            System.Int32 endcol = 
            java.lang.Math.min(number1startcol + (number1endcol - number1startcol), 
              number2startcol + (number2endcol - number2startcol));
            // For operands that do not overlap, the NullRef error is set on the result.
            if (startrow > endrow || startcol > endcol)
                result.SetError(FormulaError.NullRef);
            // The Range is built from these bounds even after NullRef was set, so callers check
            // result first; rows 1..2 and 5..6 give a Range from row 5 to row 2.
            Range thisref = new Range(type1, startrow, 
            startcol, endrow, endcol);
            return thisref;
        }

       [JavaFlags(28)]
        protected internal static CalcValue MultiplyNumbers(CalcValue result, CalcValue left, CalcValue right)
        {
            try
            {
                System.Double d1 = left.RequireNumber();
                System.Double d2 = right.RequireNumber();
                // 4 and 2.5 give 10.
                result.SetNumber(d1 * d2);
            }
            catch (FormulaError se)
            {
                result.SetError(se);
            }
            return result;
        }

       [JavaFlags(28)]
        protected internal static CalcValue NegateNumber(CalcValue result, CalcValue odd)
        {
            try
            {
                System.Double d1 = odd.RequireNumber();
                // 3 gives -3; a FormulaError from a non-number operand goes onto result instead.
                result.SetNumber(-d1);
            }
            catch (FormulaError se)
            {
                result.SetError(se);
            }
            return result;
        }

       [JavaFlags(28)]
        protected internal static CalcValue PowerNumbers(CalcValue result, CalcValue left, CalcValue right)
        {
            try
            {
                System.Double d1 = left.RequireNumber();
                System.Double d2 = right.RequireNumber();
                // pow(2, 3) is 8 and pow(9, 0.5) is 3; a negative base with a fractional exponent
                // gives NaN, which is stored as a number, not as an error.
                System.Double d3 = java.lang.Math.pow(d1, d2);
                result.SetNumber(d3);
            }
            catch (FormulaError se)
            {
                result.SetError(se);
            }
            return result;
        }

        /// <summary>
        /// Range operator
        /// </summary>
       [JavaFlags(28)]
        protected internal static Reference UnionRanges(CalcValue result, Reference even, Reference odd)
        {
            // Operands are reduced to bounds as in IntersectRanges, and again only the left
            // operand supplies the sheet.
            System.Int32 number1startrow;
            System.Int32 number1startcol;
            System.Int32 number1endrow;
            System.Int32 number1endcol;
            Worksheet type1;
            if (even is Cell)
            {
                Cell refnum = (Cell)even;
                type1 = refnum.GetSheet();
                number1startrow = refnum.GetRowIndex();
                number1startcol = refnum.GetColumnIndex();
                number1endrow = refnum.GetRowIndex();
                number1endcol = refnum.GetColumnIndex();
            }
            else if (even is Range)
            {
                Range range = (Range)even;
                type1 = range.SheetRef();
                number1startrow = range.getStartRow();
                number1startcol = range.getStartCol();
                number1endrow = range.getEndRow();
                number1endcol = range.getEndCol();
            }
            else
            {
                // Unsupported operand types throw PrilaTroException with this message.
                PrilaTroException e = new PrilaTroException("Range Operator Error");
                throw e;
            }
            System.Int32 number2startrow;
            System.Int32 number2startcol;
            System.Int32 number2endrow;
            System.Int32 number2endcol;
            if (odd is Cell)
            {
                Cell refnum = (Cell)odd;
                number2startrow = refnum.GetRowIndex();
                number2startcol = refnum.GetColumnIndex();
                number2endrow = refnum.GetRowIndex();
                number2endcol = refnum.GetColumnIndex();
            }
            else if (odd is Range)
            {
                Range refnum = (Range)odd;
                number2startrow = refnum.getStartRow();
                number2startcol = refnum.getStartCol();
                number2endrow = refnum.getEndRow();
                number2endcol = refnum.getEndCol();
            }
            else
            {
                PrilaTroException e = new PrilaTroException("Range Operator Error");
                throw e;
            }
            // The left bounds are widened in place to the box around both operands: a cell at row
            // 1, column 1 and rows 3..4, columns 2..5 give rows 1..4, columns 1..5, which also
            // takes in cells lying in neither operand.
            if (number1startrow > number2startrow)
                number1startrow = number2startrow;
            if (number1startcol > number2startcol)
                number1startcol = number2startcol;
            if (number1endrow < number2endrow)
                number1endrow = number2endrow;
            if (number1endcol < number2endcol)
                number1endcol = number2endcol;
            // result is never written here; unlike intersection, no case sets an error on it.
            Range thisref = new Range(type1, number1startrow, 
            number1startcol, number1endrow, number1endcol);
            return thisref;
        }

       [JavaFlags(28)]
        protected internal static CalcValue SubtractNumbers(CalcValue result, CalcValue left, CalcValue right)
        {
            try
            {
                // Left minus right, so 5 and 8 give -3; the left operand is read first, so its
                // error wins when both fail.
                System.Double d1 = left.RequireNumber();
                System.Double d2 = right.RequireNumber();
                result.SetNumber(d1 - d2);
            }
            catch (FormulaError se)
            {
                result.SetError(se);
            }
            return result;
        }
        [JavaFlags(32768)]
        public override System.String ToString()
        {
            return ObjectImpl.jloToString(this);
        }
        [JavaFlags(32772)]
        [JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
        public System.Object MemberwiseClone()
        {
            ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
    }

}
