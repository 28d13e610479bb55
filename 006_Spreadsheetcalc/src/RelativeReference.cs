/*
 * Holds a reference whose ends can be absolute or offsets from the cell being calculated, and
 * turns it on demand into a range on its target sheet. evaluate reads the cell on top of the
 * workbook registry and adds that cell's indices to each stored value whose flag bit is set. It
 * wraps results that fall out of range and asks the worksheet for the range. evalValue then
 * evaluates that range.
 */
using System;
using com.ms.vjsharp.lang;
namespace Spreadsheet.calc
{
    public class RelativeReference : IEvaluator
    {
        internal int ColStart;

        internal int RowStart;

        internal int ColEnd;

        internal int RowEnd;

        internal Worksheet Target;

        internal sbyte Flags;

        /// <summary>
        /// These flag bits are tested in evaluate as the literals 1, 2, 4 and 8; a clear bit leaves
        /// the stored value absolute.
        /// </summary>
        private const sbyte RelativeColStart = 1;

        private const sbyte RelativeRowStart = 2;

        private const sbyte RelativeColEnd = 4;

        private const sbyte RelativeRowEnd = 8;

        protected internal RelativeReference(Worksheet target, int num, int num2, int num3, int num4, sbyte flags)
        {
            Target = target;
            ColStart = num;
            RowStart = num2;
            ColEnd = num3;
            RowEnd = num4;
            Flags = flags;
        }

        public virtual void dispose()
        {
            Target = null;
        }

        public CalcValue evalValue(CalcValue context)
        {
            Reference reference = evaluate(context);
            return reference.evalValue(context);
        }

        public Reference evaluate(CalcValue context)
        {
            Cell cell = Target.workbook.registry.Peek();
            int num = cell.GetRowIndex();
            int num2 = cell.GetColumnIndex();
            int num3 = ColStart;
            int num4;
            int num5 = RowStart;
            num4 = ColEnd;
            int num6 = RowEnd;
            // num is the current cell's row index and num2 its column index; bits 1 and 4 add num
            // to ColStart and ColEnd, and bits 2 and 8 add num2 to RowStart and RowEnd.
            if ((Flags & 1) == 1)
            {
                num3 = num + ColStart;
            }
            if ((Flags & 2) == 2)
            {
                num5 = num2 + RowStart;
            }
            if ((Flags & 4) == 4)
            {
                num4 = num + ColEnd;
            }
            if ((Flags & 8) == 8)
            {
                num6 = num2 + RowEnd;
            }
            // Values at or below zero wrap around from the limit. For example, -2 becomes 65534
            // and 0 becomes 65536.
            if (num3 <= 0)
            {
                num3 = 65536 + num3;
            }
            // The second and fourth values wrap into 1..256 in both directions, so -1 becomes 255
            // and 258 becomes 2; the first and third values get no upper wrap.
            if (num5 <= 0)
            {
                num5 = 256 + num5;
            }
            else
            {
                if (num5 > 256)
                {
                    num5 -= 256;
                }
            }
            if (num4 <= 0)
            {
                num4 = 65536 + num4;
            }
            if (num6 <= 0)
            {
                num6 = 256 + num6;
            }
            else
            {
                if (num6 > 256)
                {
                    num6 -= 256;
                }
            }
            // The resolved values are passed in field order: ColStart, RowStart, ColEnd, RowEnd.
            Reference result = Target.CreateRange(num3, num5, num4, num6);
            return result;
        }

        public override string ToString()
        {
            return ObjectImpl.jloToString(this);
        }

        public virtual object MemberwiseClone()
        {
            ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
    }
}
