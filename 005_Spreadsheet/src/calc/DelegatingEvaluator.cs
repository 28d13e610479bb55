using System;

namespace Spreadsheet.calc
{
    internal class DelegatingEvaluator : ICellContent
    {
        private bool evaluateThroughCell;
        private CellRef reference;

        /// <summary>
        /// Without the flag the reference is evaluated directly.
        /// </summary>
        protected internal DelegatingEvaluator(CellRef reference)
        {
            this.reference = reference;
        }

        protected internal DelegatingEvaluator(CellRef reference, bool evaluateThroughCell)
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

        /// <summary>
        /// Evaluates the reference, then turns the result into a value.
        /// </summary>
        public FormulaValue evalValue(FormulaValue value)
        {
            EvalResult result = evaluate(value);
            return result.evalValue(value);
        }

        public EvalResult evaluate(FormulaValue value)
        {
            // When set, the reference's result is treated as a cell and evaluated through that
            // cell instead of being returned as it is.
            if (evaluateThroughCell)
            {
                return ((Cell)(Object)reference.evaluate(value)).EvaluateInto(value);
            }
            return reference.evalValue(value);
        }
    }
}
