/*
 * Declares an evaluator contract that maps a CalcValue to a CalcValue or a Reference.
 */
using com.ms.vjsharp.cor;

namespace Spreadsheet.calc
{
    [JavaFlags(1536)]
    [JavaInterface]
    public interface IEvaluator
    {
        void dispose();

        CalcValue evalValue(CalcValue value);

        Reference evaluate(CalcValue value);
    }
}
