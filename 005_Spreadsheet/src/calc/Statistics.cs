/*
 * Holds running figures for a set of numbers: sum, sum of squares, maximum, minimum, whether any
 * value was seen, and a weight that starts at 1.
 */
namespace Spreadsheet.calc
{
    internal class Statistics
    {
        internal double Sum;
        internal double SumOfSquares;
        internal double Maximum;
        internal double Minimum;
        internal bool HasValue;
        internal double Weight;

        internal Statistics()
        {
            this.Maximum = double.NegativeInfinity;
            this.Minimum = double.PositiveInfinity;
            this.HasValue = false;
            this.Weight = 1.0;
        }
    }
}
