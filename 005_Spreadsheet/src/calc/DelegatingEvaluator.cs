/*
 * Forwards evaluation to the RelativeCellReference it holds, either directly or, when
 * evaluateThroughCell is set, through the Cell that reference evaluates to, which copies its value
 * into the given CalcValue. evalValue calls evaluate and then asks the Reference it returns for
 * the value.
 */
using System;

namespace Spreadsheet.calc
{
    internal class DelegatingEvaluator : IEvaluator
    {
        /// <summary>
        /// Stays false with the one-argument constructor, so that form always calls
        /// reference.evalValue directly.
        /// </summary>
        private bool evaluateThroughCell;
        private RelativeCellReference reference;

        protected internal DelegatingEvaluator(RelativeCellReference reference)
        {
            this.reference = reference;
        }

        protected internal DelegatingEvaluator(RelativeCellReference reference, bool evaluateThroughCell)
        {
            this.reference = reference;
            this.evaluateThroughCell = evaluateThroughCell;
        }

        public virtual void dispose()
        {
            if (reference != null)
            {
                reference.dispose();
            }
            reference = null;
        }

        public CalcValue evalValue(CalcValue value)
        {
            Reference result = evaluate(value);
            return result.evalValue(value);
        }

        public Reference evaluate(CalcValue value)
        {
            if (evaluateThroughCell)
            {
                return ((Cell)(Object)reference.evaluate(value)).CopyValueTo(value);
            }
            return reference.evalValue(value);
        }
    }
}
