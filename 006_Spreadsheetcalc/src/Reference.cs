using com.ms.vjsharp.cor;

namespace Spreadsheet.calc
{
    /// <summary>
    /// What evaluating a formula part resolves to: a value (CalcValue), a single cell (Cell) or a
    /// rectangle of cells (Range). Callers tell the three apart by their type.
    /// </summary>
    [JavaFlags(1536)]
    [JavaInterface]
    public interface Reference : IEvaluator
    {
    }
}
