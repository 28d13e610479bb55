/*
 * Statistical spreadsheet functions: mean absolute deviation, geometric mean, median, mode,
 * variance and standard deviation, percentiles, quartiles, ranks, k-th largest or smallest,
 * permutations, and the beta, normal and Student t distributions and t-tests. Most entry points
 * take the caller's CalcValue result, fill it with a number or a FormulaError, and return it;
 * failed checks are thrown as FormulaError inside a try and caught at the end of the same method.
 * Range inputs are read cell by cell into arrays sized to the range's cell count, where an error
 * cell raises its error and only values of type code 2 are kept. Those numbers are then sorted
 * ascending by QuickSort and indexed or interpolated, while list inputs come from
 * Workbook.EvaluateOperands. The distribution functions rest on IncompleteBeta, LogGamma,
 * NormalIntegral and Polynomial.
 */
#pragma warning disable 108, 162

#region Types
namespace Spreadsheet.calc {


    /// <summary>
    /// Holds only static members; every call allocates its own arrays, and the result object passed
    /// in is the one overwritten and returned.
    /// </summary>
    internal sealed class StatisticalFunctions {

        /// <summary>
        /// Computed once when the class is initialised and read by NormalDensity, which serves both
        /// the density branch of NormalDistribution and the tail branch of NormalIntegral.
        /// </summary>
        private static double NormalDensityFactor = 1.0 / java.lang.Math.sqrt(2.0 * java.lang.Math.PI);

        internal StatisticalFunctions() {
        }

        /// <summary>
        /// Regularised incomplete beta I_x(a, b), the cumulative value behind BetaCdf,
        /// TDistribution and TTestRange; x is expected in [0, 1] and a, b positive. Two closed
        /// forms cover b = 1 and a = 1; otherwise a continued fraction is evaluated, with a and b
        /// exchanged when needed so that the fraction is taken on the side where x is small.
        /// </summary>
        private static double IncompleteBeta(double x, double a, double b) {
            double epsilon = 1.0E-8;
            // With b = 1 the value is x^a, e.g. x = 0.5 and a = 2 give 0.25.
            if (b == 1.0) {
                return java.lang.Math.pow(x, a);
            }
            // With a = 1 the value is 1 - (1 - x)^b, e.g. x = 0.5 and b = 3 give 0.875.
            if (a == 1.0) {
                return 1.0 - java.lang.Math.pow(1.0 - x, b);
            }
            int swapped;
            double p;
            double q;
            // Uses the symmetry I_x(a, b) = 1 - I_(1-x)(b, a). For a = 2, b = 3 the split point is
            // 3 / 6 = 0.5, so x = 0.6 becomes p = 3, q = 2, x = 0.4, and the final result is
            // subtracted from 1.
            if (x < (a + 1.0) / (a + b + 1.0)) {
                swapped = 0;
                p = a;
                q = b;
            }
            else {
                swapped = 1;
                p = b;
                q = a;
                x = 1.0 - x;
            }
            double fraction;
            // Below 1e-8 the working x counts as zero, so the result is 0 directly, or 1 after the
            // swap.
            if (x < epsilon) {
                fraction = 0.0;
            }
            else {
                // numeratorPrev/denominatorPrev and numerator/denominator hold the two latest
                // convergents; scale is 1/denominator and both pairs are multiplied by it every
                // step to keep the terms in range.
                double numeratorPrev = 1.0;
                double denominatorPrev = 1.0;
                double denominator = 1.0 - (p + q) * x / (p + 1.0);
                double numerator;
                double scale;
                // A zero first denominator cannot be inverted, so scale stays 1 and the running
                // estimate starts at 1.
                if (denominator == 0.0) {
                    numerator = denominator;
                    scale = 1.0;
                    fraction = 1.0;
                }
                else {
                    numerator = 1.0;
                    scale = 1.0 / denominator;
                    fraction = numerator / scale;
                }
                double next = 1.0;
                // At most 100 steps of one even and one odd term are folded in; the loop stops
                // early once successive estimates differ by less than 1e-8 relative to the
                // previous one, otherwise the last estimate is used as it stands.
                for (int step = 1; step <= 100; ++step) {
                  // twoStep is p + 2m for step m; evenTerm and oddTerm are the two coefficients
                  // that step contributes.
                  double twoStep = p + 2.0 * step;
                  double evenTerm = step * (q - step) * x / ((twoStep - 1.0) * twoStep);
                  double oddTerm = -(p + step) * (p + q + step) * x / (twoStep * (twoStep + 1.0));
                  // numeratorPrev and denominatorPrev are overwritten first and then feed the odd
                  // update, so the order of these four assignments matters.
                  numeratorPrev = (numerator + evenTerm * numeratorPrev) * scale;
                  denominatorPrev = (denominator + evenTerm * denominatorPrev) * scale;
                  numerator = numeratorPrev + oddTerm * numerator * scale;
                  denominator = denominatorPrev + oddTerm * denominator * scale;
                  // A zero denominator skips the rescale and convergence test for this step,
                  // leaving fraction at its last value.
                  if (denominator != 0.0) {
                    scale = 1.0 / denominator;
                    next = numerator * scale;
                    if (java.lang.Math.abs(fraction - next) / fraction < epsilon) {
                      break;
                    }
                    fraction = next;
                  }
                }
                // denominatorPrev is reused to hold B(p, q) = exp(ln Γ(p) + ln Γ(q) - ln Γ(p +
                // q)); a q below 1e-8 substitutes 1e30 instead of calling LogGamma.
                if (q < epsilon) {
                  denominatorPrev = 1.0E+30;
                }
                else {
                  denominatorPrev = java.lang.Math.exp(LogGamma(p) + LogGamma(q) - LogGamma(p + q));
                }
                // Multiplies the fraction by x^p (1 - x)^q / (p B(p, q)) to give the regularised
                // value.
                fraction = fraction * (java.lang.Math.pow(x, p) * java.lang.Math.pow(1.0 - x, q) / (p * denominatorPrev));
            }
            // Undoes the swap: a mirrored evaluation yields the complement.
            return (swapped == 0) ? fraction : 1.0 - fraction;
        }

        /// <summary>
        /// Natural log of the gamma function from a fixed six-term series; its only caller here is
        /// IncompleteBeta, with positive shapes. For x &gt;= 1 the series is evaluated at x - 1;
        /// for x &lt; 1 it is evaluated at 1 - x and turned back into ln Γ(x) through the
        /// reflection identity Γ(z) Γ(1 - z) = π / sin(πz).
        /// </summary>
        private static double LogGamma(double x) {
            double[] coefficients = { 76.18009173, -86.50532033, 24.01409822, -1.231739516, 0.00120858003, -5.36382e-06 };
            int reflect;
            if (x >= 1.0) {
                reflect = 0;
                x -= 1.0;
            }
            else {
                reflect = 1;
                x = 1.0 - x;
            }
            double series = 1.0;
            double denominator = x;
            // Each pass raises the denominator by one, so coefficient k is divided by x + k + 1.
            for (int k = 0; k < 6; ++k) {
                ++denominator;
                series += coefficients[k] / denominator;
            }
            series *= 2.506628275;
            // Combines the series with the power and exponential terms; the result here is ln Γ(x
            // + 1) for the shifted x, e.g. about 0 for an original argument of 1 or 2.
            series = (x + 0.5) * java.lang.Math.log(x + 5.5) + java.lang.Math.log(series) - (x + 5.5);
            // Reflection branch: with x now 1 - z, Γ(2 - z) = (1 - z) Γ(1 - z), so ln(π x) minus
            // the series minus ln sin(π x) leaves ln Γ(z), since sin(π(1 - z)) = sin(π z).
            if (reflect != 0) {
                series = java.lang.Math.log(java.lang.Math.PI * x) - series - java.lang.Math.log(java.lang.Math.sin(java.lang.Math.PI * x));
            }
            return series;
        }

        /// <summary>
        /// Copies the cells of a rectangular range, row by row, into values and returns how many
        /// were copied. The caller must size values to at least the range's cell count; only type
        /// code 2 values are stored, so the count can be smaller and the tail of the array stays
        /// unused. The first error cell met throws its FormulaError and ends the scan.
        /// </summary>
        private static int CollectNumbers(Workbook workbook, CalcValue result, Range range, double[] values) {

            int startRow = range.getStartRow();
            int endRow = range.getEndRow();
            int startCol = range.getStartCol();
            int endCol = range.getEndCol();
            int count = 0;
            Worksheet sheet = workbook.GetSheetByIndex(range.getSheetIndex());
            for (int row = startRow; row <= endRow; ++row) {
                for (int col = startCol; col <= endCol; ++col) {
                    // Positions are read through GetOrCreateCell, so blank positions inside the
                    // range are still visited and examined.
                    CalcValue value = sheet.GetOrCreateCell(row, col).GetMarkedValue();
                    if (value.IsError()) {
                        throw value.GetError();
                    }
                    if (value.GetValueType() == 2) {
                        values[count++] = value.AsNumber();
                    }
                }
            }
            return count;
        }

        /// <summary>
        /// List form of CollectNumbers with the same filtering and error behaviour, but it returns
        /// -1 without reading anything when values is shorter than the list. Median allocates
        /// exactly the item count, so it never sees -1.
        /// </summary>
        private static int CollectNumbers(ItemList items, double[] values) {
            int itemCount = items.GetCount();
            if (values.Length < itemCount) {
                return -1;
            }
            int count = 0;
            for (int index = 0; index < itemCount; ++index) {
                CalcValue value = items.Get(index);
                if (value.IsError()) {
                    throw value.GetError();
                }
                if (value.GetValueType() == 2) {
                    values[count++] = value.AsNumber();
                }
            }
            return count;
        }

        /// <summary>
        /// Returns every cell value of the range in row-major order, numeric or not, so the same
        /// index in two equally shaped ranges refers to the same relative cell; TTestRange relies
        /// on this to pair values. An error cell throws its error before anything is returned.
        /// </summary>
        private static CalcValue[] CollectValues(Workbook workbook, CalcValue result, Range range) {
            int startRow = range.getStartRow();
            int endRow = range.getEndRow();
            int startCol = range.getStartCol();
            int endCol = range.getEndCol();
            int cellCount = (endRow - startRow + 1) * (endCol - startCol + 1);
            CalcValue[] values = new CalcValue[cellCount];
            int count = 0;
            Worksheet sheet = workbook.GetSheetByIndex(range.getSheetIndex());
            for (int row = startRow; row <= endRow; ++row) {
                for (int col = startCol; col <= endCol; ++col) {
                    CalcValue value = sheet.GetOrCreateCell(row, col).GetMarkedValue();
                    if (value.IsError()) {
                        throw value.GetError();
                    }
                    values[count++] = value;
                }
            }
            return values;
        }

        /// <summary>
        /// Returns the signed area under the standard normal density from 0 to x, so 0.5 plus it is
        /// the cumulative probability, as NormalDistribution uses it. The integer part of |x| picks
        /// one of four approximations, and the sign of x is applied at the end using the symmetry
        /// of the density.
        /// </summary>
        private static double NormalIntegral(double x) {
            double[] nearZero = { 0.3989422804014327, -0.06649038006690546, 0.00997355701003582, -0.00118732821548045, 0.00011543468761616, -9.4446562595e-06, 6.6596935163e-07, -4.122667415e-08, 2.27352982e-09, 1.1301172e-10, 5.11243e-12, -2.1218e-13 };
            double[] nearTwo = { 0.4772498680518208, 0.05399096651318805, -0.05399096651318805, 0.02699548325659403, -0.00449924720943234, -0.00224962360471617, 0.0013497741628297, -0.0001178374269137, -0.00011515930357476, 3.704737285544e-05, 2.82690796889e-06, -3.54513195524e-06, 3.7669563126e-07, 1.9202407921e-07, -5.22690859e-08, -4.91799345e-09, 3.66377919e-09, -1.5981997e-10, -1.7381238e-10, 2.624031e-11, 5.60919e-12, -1.72127e-12, -8.634e-14, 7.894e-14 };
            double[] nearFour = { 0.4999683287581669, 0.00013383022576489, -0.00026766045152977, 0.00033457556441221, -0.00028996548915725, 0.00018178605666397, -8.252863922168e-05, 2.551802519049e-05, -3.91665839292e-06, -7.4018205222e-07, 6.4422023359e-07, -1.737015534e-07, 9.09595465e-09, 9.44943118e-09, -3.29957075e-09, 2.9492075e-10, 1.1874477e-10, -4.420396e-11, 3.61422e-12, 1.43638e-12, -4.5848e-13 };
            double[] asymptotic = { -1.0, 1.0, -3.0, 15.0, -105.0 };
            double absolute = java.lang.Math.abs(x);
            // whole is the integer part of |x|; e.g. x = -2.7 gives 2 and uses the expansion
            // around 2.
            int whole = com.ms.vjsharp.util.Utilities.doubleToInt(java.lang.Math.floor(absolute));
            double integral = 0.0;
            if (whole == 0) {
                // For |x| < 1 an odd series: a polynomial in x² times x, so the integral is 0 at x
                // = 0.
                integral = Polynomial(nearZero, 11, absolute * absolute) * absolute;
            }
            else if (whole >= 1 && whole <= 2) {
                // For 1 <= |x| < 3 the coefficients are expanded around 2; the degree passed is
                // the last index of the array, 23 for 24 entries.
                integral = Polynomial(nearTwo, 23, absolute - 2.0);
            }
            else if (whole >= 3 && whole <= 4) {
                // For 3 <= |x| < 5 the expansion is around 4, degree 20 for 21 entries.
                integral = Polynomial(nearFour, 20, absolute - 4.0);
            }
            else {
                // From 5 upward an asymptotic series in 1/x², times the density over x, gives 0.5
                // minus a small tail.
                integral = 0.5 + NormalDensity(absolute) * Polynomial(asymptotic, 4, 1.0 / (absolute * absolute)) / absolute;
            }
            // Negative x mirrors the value, e.g. x = -0.5 returns the negative of the value for
            // 0.5.
            return (x >= 0.0) ? integral : -integral;
        }

        /// <summary>
        /// Shared body of LargeValue and SmallValue: returns the rank-th largest or smallest number
        /// in the range. The position is checked, the numbers collected and sorted ascending, then
        /// indexed from the front for smallest and from the back for largest.
        /// </summary>
        private static CalcValue NthValue(Workbook workbook, CalcValue result, Range range, CalcValue position, bool largest) {
            try {
                if (position.IsError()) {
                    throw position.GetError();
                }
                if (position.GetValueType() == 4) {
                    throw FormulaError.ValueError;
                }
                // values is sized to every cell; only the first count entries are filled and
                // sorted.
                int cellCount = (range.getEndRow() - range.getStartRow() + 1) * (range.getEndCol() - range.getStartCol() + 1);
                double[] values = new double[cellCount];
                int count = CollectNumbers(workbook, result, range, values);
                double rank = position.AsNumber();
                // rank must lie in 1..count, and an empty or boolean position is rejected too; a
                // range with no numbers fails as well, since any rank of at least 1 exceeds count
                // 0.
                if (position.IsEmpty() || position.IsBool() || (rank < 1.0) || (rank > count)) {
                    throw FormulaError.NumError;
                }
                // A fractional position is floored for smallest and ceiled for largest; both stay
                // in 1..count because count is whole. For sorted 1, 2, 3 and position 1.2,
                // smallest uses index 1 and returns 1, largest uses index 2 and returns values[3 -
                // 2] = 2.
                int index = !largest ? com.ms.vjsharp.util.Utilities.doubleToInt(java.lang.Math.floor(rank)) : com.ms.vjsharp.util.Utilities.doubleToInt(java.lang.Math.ceil(rank));
                Sort(values, count);
                result.SetNumber(!largest ? values[index - 1] : values[count - index]);
            }
            catch (FormulaError error) {
                result.SetError(error);
            }
            return result;
        }

        /// <summary>
        /// Mean absolute deviation of the numeric, non-empty items. The mean comes from
        /// MathFunctions.DispatchCode2 over the same arguments; if that raises a FormulaError the
        /// mean falls back to 0 and the items are still scanned, so an error item then surfaces
        /// from the loop. Example: items 1, 2, 6 with mean 3 give (2 + 1 + 3) / 3 = 2.
        /// </summary>
        protected internal static CalcValue AverageAbsoluteDeviation(Workbook workbook, CalcValue result, IEvaluator[] args) {
            ItemList items = workbook.EvaluateOperands(args);
            int itemCount = items.GetCount();
            double deviationSum = 0.0;
            int count = 0;
            double mean;
            try {
                mean = MathFunctions.DispatchCode2(workbook, result, args).AsNumber();
            }
            catch (FormulaError) {
                mean = 0.0;
            }
            try {
                for (int index = 0; index < itemCount; ++index) {
                    CalcValue value = items.Get(index);
                    if (value.IsError()) {
                        throw value.GetError();
                    }
                    // Empty items of type code 2 are skipped, so blanks do not add to the divisor.
                    if (value.GetValueType() == 2 && !value.IsEmpty()) {
                        double number = value.AsNumber();
                        deviationSum += java.lang.Math.abs(number - mean);
                        ++count;
                    }
                }
                // No numeric items or an overflowed sum gives the NumError error.
                if (count == 0 || java.lang.Double.isInfinite(deviationSum)) {
                    throw FormulaError.NumError;
                }
                result.SetNumber(deviationSum / count);
            }
            catch (FormulaError error) {
                result.SetError(error);
            }
            return result;
        }

        /// <summary>
        /// Variance calls ListProcessor.EvaluateArguments with the same code 2 to obtain its mean.
        /// </summary>
        protected internal static CalcValue Average(Workbook workbook, CalcValue result, IEvaluator[] args) {
            return ListProcessor.EvaluateArguments(workbook, result, 2, args, true);
        }

        /// <summary>
        /// BetaCdf with the lower and upper bounds taken from FormulaOperators.SharedResultD and
        /// SharedResultE.
        /// </summary>
        protected internal static CalcValue BetaCdfStandard(CalcValue result, CalcValue x, CalcValue alpha, CalcValue beta) {
            return BetaCdf(result, x, alpha, beta, FormulaOperators.SharedResultD, FormulaOperators.SharedResultE);
        }

        /// <summary>
        /// Takes a caller-supplied lower bound; the upper bound still comes from SharedResultE.
        /// </summary>
        protected internal static CalcValue BetaCdfWithBounds(CalcValue result, CalcValue x, CalcValue alpha, CalcValue beta, CalcValue lower) {
            return BetaCdf(result, x, alpha, beta, lower, FormulaOperators.SharedResultE);
        }

        /// <summary>
        /// Cumulative beta distribution on [lower, upper]: the arguments are checked in the order
        /// x, alpha, beta, lower, upper, the first error value found is rethrown, and type code 4
        /// gives ValueError; then x is rescaled to [0, 1] and passed to IncompleteBeta.
        /// </summary>
        protected internal static CalcValue BetaCdf(CalcValue result, CalcValue x, CalcValue alpha, CalcValue beta, CalcValue lower, CalcValue upper) {
            try {
                if (x.IsError()) {
                    throw x.GetError();
                }
                if (x.GetValueType() == 4) {
                    throw FormulaError.ValueError;
                }
                if (alpha.IsError()) {
                    throw alpha.GetError();
                }
                if (alpha.GetValueType() == 4) {
                    throw FormulaError.ValueError;
                }
                if (beta.IsError()) {
                    throw beta.GetError();
                }
                if (beta.GetValueType() == 4) {
                    throw FormulaError.ValueError;
                }
                if (lower.IsError()) {
                    throw lower.GetError();
                }
                if (lower.GetValueType() == 4) {
                    throw FormulaError.ValueError;
                }
                if (upper.IsError()) {
                    throw upper.GetError();
                }
                if (upper.GetValueType() == 4) {
                    throw FormulaError.ValueError;
                }
                double value = x.AsNumber();
                double lowerBound = lower.AsNumber();
                double upperBound = upper.AsNumber();
                double alphaValue = alpha.AsNumber();
                double betaValue = beta.AsNumber();
                // Shapes must be positive and x must lie within the bounds; equal bounds are
                // rejected because the rescaling below would divide by zero.
                if (alphaValue <= 0.0 || betaValue <= 0.0 || value < lowerBound || value > upperBound || lowerBound == upperBound) {
                    throw FormulaError.NumError;
                }
                // Linear rescale, e.g. x = 3 with bounds 2 and 6 becomes (3 - 2) / 4 = 0.25.
                value = (value - lowerBound) / (upperBound - lowerBound);
                result.SetNumber(IncompleteBeta(value, alphaValue, betaValue));
            }
            catch (FormulaError error) {
                result.SetError(error);
            }
            return result;
        }

        /// <summary>
        /// Geometric mean; any zero or negative number gives the NumError error, checked after the whole
        /// list is read.
        /// </summary>
        protected internal static CalcValue GeometricMean(Workbook workbook, CalcValue result, IEvaluator[] args) {
            // Each item is converted with AsNumber before its type is checked; only items of type
            // code 2 enter the product and the count.
            ItemList items = workbook.EvaluateOperands(args);
            double product = 1.0;
            int count = 0;
            int invalid = 0;
            try {
                for (int itemCount = items.GetCount(), index = 0; index < itemCount; ++index) {
                    CalcValue value = items.Get(index);
                    double number = value.AsNumber();
                    if (value.GetValueType() == 2) {
                        if (number <= 0.0) {
                            invalid = 1;
                        }
                        product *= number;
                        ++count;
                    }
                }
                // A count of 0 also gives NumError, so a list with no numbers never reaches the
                // root.
                if (invalid != 0 || count == 0) {
                    result.SetError(FormulaError.NumError);
                } else {
                    // Example: 2 and 8 give a product of 16 and a count of 2, so the result is
                    // 16^(1/2) = 4.
                    result.SetNumber(java.lang.Math.pow(product, 1.0 / count));
                }
            }
            catch (FormulaError error) {
                result.SetError(error);
            }
            return result;
        }

        /// <summary>
        /// A single cell is wrapped as a one-cell range so NthValue always receives a Range; any
        /// reference that is not a Range is cast to Cell here.
        /// </summary>
        protected internal static CalcValue LargeValue(Workbook workbook, CalcValue result, Reference reference, CalcValue position) {
            if (reference is Range) {
                return NthValue(workbook, result, (Range)reference, position, true);
            }
            Range range = new Range((Cell)reference, (Cell)reference);
            return NthValue(workbook, result, range, position, true);
        }

        protected internal static CalcValue HarmonicMean(Workbook workbook, CalcValue result, IEvaluator[] args) {
            return ListProcessor.EvaluateArguments(workbook, result, 6, args, true);
        }

        /// <summary>
        /// Median of the numeric items; the array is sized to the item count, and an error item
        /// propagates as that error.
        /// </summary>
        protected internal static CalcValue Median(Workbook workbook, CalcValue result, IEvaluator[] args) {
            ItemList items = workbook.EvaluateOperands(args);
            int itemCount = items.GetCount();
            double[] values = new double[itemCount];
            try {
                int count = CollectNumbers(items, values);
                if (count == 0) {
                    throw FormulaError.NumError;
                }
                Sort(values, count);
                // Odd count takes the middle entry; even count averages the two middle ones, e.g.
                // sorted 1, 2, 3, 4 uses indexes 1 and 2 and gives 0.5 × 2 + 0.5 × 3 = 2.5.
                result.SetNumber((count % 2) != 0 ? values[count / 2] : 0.5 * values[(count - 1) / 2] + 0.5 * values[count / 2]);
            }
            catch (FormulaError error) {
                result.SetError(error);
            }
            return result;
        }

        protected internal static CalcValue Kurtosis(Workbook workbook, CalcValue result, IEvaluator[] args) {
            return ListProcessor.EvaluateArguments(workbook, result, 7, args, true);
        }

        /// <summary>
        /// Most frequent value, by a linear tally: distinct holds each value seen in
        /// first-appearance order and counts its occurrences, both sized to the item count. Unlike
        /// Median and the variance functions, which skip them, any item not of type code 2 stops
        /// the scan with ValueError.
        /// </summary>
        protected internal static CalcValue Mode(Workbook workbook, CalcValue result, IEvaluator[] args) {
            ItemList items = workbook.EvaluateOperands(args);
            int itemCount = items.GetCount();
            double[] distinct = new double[itemCount];
            int[] counts = new int[itemCount];
            int distinctCount = 0;
            int found = 0;
            try {
                int index;
                for (index = 0; index < itemCount; ++index) {
                    CalcValue value = items.Get(index);
                    if (value.IsError()) {
                        throw value.GetError();
                    }
                    if (value.GetValueType() != 2) {
                        throw FormulaError.ValueError;
                    }
                    double number = value.AsNumber();
                    found = 0;
                    int known;
                    // Exact double equality decides whether a value is already known; each item is
                    // compared against all distinct values seen so far.
                    for (known = 0; known < distinctCount; ++known) {
                        if (distinct[known] == number) {
                            ++counts[known];
                            found = 1;
                            break;
                        }
                    }
                    if (found == 0) {
                        distinct[distinctCount] = number;
                        counts[distinctCount] = 1;
                        ++distinctCount;
                    }
                }
                double mode = 0.0;
                int highest = 0;
                // The strict > keeps the first value to reach the highest count, so ties go to the
                // earliest value: 1, 2, 2, 3, 3 returns 2.
                for (index = 0; index < distinctCount; ++index) {
                    if (counts[index] > highest) {
                        highest = counts[index];
                        mode = distinct[index];
                    }
                }
                // A highest count of 1 means no value repeats, which is reported as NotAvailable.
                if (highest == 1) {
                    result.SetError(FormulaError.NotAvailable);
                } else {
                    result.SetNumber(mode);
                }
            }
            catch (FormulaError error) {
                result.SetError(error);
            }
            return result;
        }

        /// <summary>
        /// Normal distribution with the given mean and standard deviation: a non-zero cumulative
        /// flag returns the cumulative probability, zero returns the density. RequireNumber on each
        /// argument throws its FormulaError into the catch below.
        /// </summary>
        protected internal static CalcValue NormalDistribution(CalcValue result, CalcValue x, CalcValue mean, CalcValue standardDeviation, CalcValue cumulative) {
            try {
                double value = x.RequireNumber();
                double meanValue = mean.RequireNumber();
                double deviation = standardDeviation.RequireNumber();
                double cumulativeFlag = cumulative.RequireNumber();
                if (cumulativeFlag != 0.0) {
                    // The integral runs from 0 to z, so 0.5 is added; x equal to the mean gives z
                    // = 0 and 0.5.
                    result.SetNumber(0.5 + NormalIntegral((value - meanValue) / deviation));
                } else {
                    // The standard density at z is divided by the deviation to give the density at
                    // that scale.
                    result.SetNumber(NormalDensity((value - meanValue) / deviation) / deviation);
                }
            }
            catch (FormulaError error) {
                result.SetError(error);
            }
            return result;
        }

        protected internal static CalcValue StandardNormalDistribution(CalcValue result, CalcValue x) {
            // Fills mean, deviation and cumulative flag from FormulaOperators.SharedResultD,
            // SharedResultE and SharedResultG.
            return NormalDistribution(result, x, FormulaOperators.SharedResultD, FormulaOperators.SharedResultE, FormulaOperators.SharedResultG);
        }

        /// <summary>
        /// A Cell reference is replaced by its marked value; if that is a Range the range path is
        /// used, otherwise it is cast to CalcValue and handled as a single value.
        /// </summary>
        protected internal static CalcValue PercentileReference(Workbook workbook, CalcValue result, Reference reference, CalcValue k) {
            if (reference is Cell) {
                reference = ((Cell)reference).GetMarkedValue();
            }
            if (reference is Range) {
                return PercentileRange(workbook, result, (Range)reference, k);
            }
            return PercentileSingle(result, (CalcValue)reference, k);
        }

        protected internal static CalcValue TDistributionTwoTail(Workbook workbook, CalcValue result, Reference reference, CalcValue value) {
            // A fresh CalcValue holding 3 is passed as the significance, so PercentRankReference
            // truncates to three decimal places.
            CalcValue significance = new CalcValue(3.0);
            return PercentRankReference(workbook, result, reference, value, significance);
        }

        /// <summary>
        /// Same resolution as PercentileReference: a cell becomes its marked value, then a Range
        /// goes to PercentRankRange and anything else to PercentRankSingle.
        /// </summary>
        protected internal static CalcValue PercentRankReference(Workbook workbook, CalcValue result, Reference reference, CalcValue value, CalcValue significance) {
            if (reference is Cell) {
                reference = ((Cell)reference).GetMarkedValue();
            }
            if (reference is Range) {
                return PercentRankRange(workbook, result, (Range)reference, value, significance);
            }
            return PercentRankSingle(result, (CalcValue)reference, value, significance);
        }

        /// <summary>
        /// Number of ordered selections n! / (n - k)!; k must lie between 0 and n.
        /// </summary>
        protected internal static CalcValue Permutations(CalcValue result, CalcValue total, CalcValue chosen) {
            try {
                if (total.IsError()) {
                    throw total.GetError();
                }
                if (total.GetValueType() == 4) {
                    throw FormulaError.ValueError;
                }
                if (chosen.IsError()) {
                    throw chosen.GetError();
                }
                if (chosen.GetValueType() == 4) {
                    throw FormulaError.ValueError;
                }
                // Both values are converted to int before the checks, so 5.9 and 2.1 act as 5 and
                // 2.
                int n = com.ms.vjsharp.util.Utilities.doubleToInt(total.AsNumber());
                int k = com.ms.vjsharp.util.Utilities.doubleToInt(chosen.AsNumber());
                if (n < k || n < 0 || k < 0) {
                    throw FormulaError.NumError;
                }
                int factor = n;
                double numerator = 1.0;
                // Builds n! in full; beyond about 170 the double overflows, which the infinity
                // check turns into the NumError error.
                for (; factor > 0; --factor) {
                    // Multiplies n down to 1; with n = 0 the loop does not run and the numerator
                    // stays 1.
                    numerator = numerator * factor;
                }
                int remaining = n - k;
                double denominator = 1.0;
                for (; remaining > 0; --remaining) {
                    denominator = denominator * remaining;
                }
                if (java.lang.Double.isInfinite(numerator)) {
                    throw FormulaError.NumError;
                }
                // Example: n = 5, k = 2 give 120 / 6 = 20; with k = n the denominator loop does
                // not run, so the result is n!.
                result.SetNumber(numerator / denominator);
            }
            catch (FormulaError error) {
                result.SetError(error);
            }
            return result;
        }

        /// <summary>
        /// Same cell-to-value resolution as PercentileReference, choosing QuartileRange for a Range
        /// and QuartileSingle otherwise.
        /// </summary>
        protected internal static CalcValue QuartileDispatch(Workbook workbook, CalcValue result, Reference reference, CalcValue quart) {
            if (reference is Cell) {
                reference = ((Cell)reference).GetMarkedValue();
            }
            if (reference is Range) {
                return QuartileRange(workbook, result, (Range)reference, quart);
            }
            return QuartileSingle(result, (CalcValue)reference, quart);
        }

        protected internal static CalcValue RankWithDefault(Workbook workbook, CalcValue result, CalcValue value, Reference reference) {
            // Uses FormulaOperators.SharedResultD as the order argument.
            return RankDispatch(workbook, result, value, reference, FormulaOperators.SharedResultD);
        }

        /// <summary>
        /// Cells resolve as in PercentileReference; RankRange handles ranges and RankSingle a lone
        /// value.
        /// </summary>
        protected internal static CalcValue RankDispatch(Workbook workbook, CalcValue result, CalcValue value, Reference reference, CalcValue order) {
            if (reference is Cell) {
                reference = ((Cell)reference).GetMarkedValue();
            }
            if (reference is Range) {
                return RankRange(workbook, result, value, (Range)reference, order);
            }
            return RankSingle(result, value, (CalcValue)reference, order);
        }

        /// <summary>
        /// Mirror of LargeValue, passing false so NthValue indexes from the front of the sorted
        /// numbers.
        /// </summary>
        protected internal static CalcValue SmallValue(Workbook workbook, CalcValue result, Reference reference, CalcValue position) {
            if (reference is Range) {
                return NthValue(workbook, result, (Range)reference, position, false);
            }
            Range range = new Range((Cell)reference, (Cell)reference);
            return NthValue(workbook, result, range, position, false);
        }

        /// <summary>
        /// Square root of SampleVariance. result is replaced by the object the variance returns; an
        /// error there is left in place, and a FormulaError raised while reading the number is
        /// swallowed, leaving the variance result unchanged.
        /// </summary>
        protected internal static CalcValue SampleStandardDeviation(Workbook workbook, CalcValue result, IEvaluator[] args) {
            result = SampleVariance(workbook, result, args);
            try {
                if (!result.IsError()) {
                    result.SetNumber(java.lang.Math.sqrt(result.AsNumber()));
                }
            }
            catch (FormulaError) {
            }
            return result;
        }

        /// <summary>
        /// Same pattern as SampleStandardDeviation, over SampleVarianceAll.
        /// </summary>
        protected internal static CalcValue StandardDeviationAll(Workbook workbook, CalcValue result, IEvaluator[] args) {
            result = SampleVarianceAll(workbook, result, args);
            try {
                if (!result.IsError()) {
                    result.SetNumber(java.lang.Math.sqrt(result.AsNumber()));
                }
            }
            catch (FormulaError) {
            }
            return result;
        }

        /// <summary>
        /// Same pattern as SampleStandardDeviation, over PopulationVariance.
        /// </summary>
        protected internal static CalcValue PopulationStandardDeviation(Workbook workbook, CalcValue result, IEvaluator[] args) {
            result = PopulationVariance(workbook, result, args);
            try {
                if (!result.IsError()) {
                    result.SetNumber(java.lang.Math.sqrt(result.AsNumber()));
                }
            }
            catch (FormulaError) {
            }
            return result;
        }

        /// <summary>
        /// Same pattern as SampleStandardDeviation, over PopulationVarianceAll.
        /// </summary>
        protected internal static CalcValue PopulationStandardDeviationAll(Workbook workbook, CalcValue result, IEvaluator[] args) {
            result = PopulationVarianceAll(workbook, result, args);
            try {
                if (!result.IsError()) {
                    result.SetNumber(java.lang.Math.sqrt(result.AsNumber()));
                }
            }
            catch (FormulaError) {
            }
            return result;
        }

        /// <summary>
        /// Maps a numeric code to one of eleven list functions and returns that function's result
        /// object; codes outside 1..11 give NotAvailable. Codes 7, 8, 10 and 11 go to the standard
        /// deviation and variance methods of this class, the rest to MathFunctions.
        /// </summary>
        protected internal static CalcValue DispatchByCode(Workbook workbook, CalcValue result, CalcValue code, IEvaluator[] args) {
            try {
                double codeNumber = code.RequireNumber();
                CalcValue value;
                // The code is converted to int before matching, so a fractional code selects the
                // case of its integer part.
                switch (com.ms.vjsharp.util.Utilities.doubleToInt(codeNumber)) {
                case 1:
                    value = MathFunctions.DispatchCode2(workbook, result, args);
                    break;
                case 2:
                    value = MathFunctions.DispatchCode3(workbook, result, args);
                    break;
                case 3:
                    value = MathFunctions.DispatchCode4(workbook, result, args);
                    break;
                case 4:
                    value = MathFunctions.DispatchCode6(workbook, result, args);
                    break;
                case 5:
                    value = MathFunctions.DispatchCode7(workbook, result, args);
                    break;
                case 6:
                    value = MathFunctions.DispatchCode8(workbook, result, args);
                    break;
                case 7:
                    value = SampleStandardDeviation(workbook, result, args);
                    break;
                case 8:
                    value = PopulationStandardDeviation(workbook, result, args);
                    break;
                case 9:
                    value = MathFunctions.DispatchCode9(workbook, result, args);
                    break;
                case 10:
                    value = SampleVariance(workbook, result, args);
                    break;
                case 11:
                    value = PopulationVariance(workbook, result, args);
                    break;
                default:
                    result.SetError(FormulaError.NotAvailable);
                    return result;
                }
                return value;
            }
            catch (FormulaError error) {
                result.SetError(error);
            }
            return result;
        }

        /// <summary>
        /// Student t tail probability for x: degrees and tails are floored, degrees must be at
        /// least 1 and tails 1 or 2. One tail is half the regularised incomplete beta at d / (d +
        /// x²) with shapes d / 2 and 1 / 2, and two tails double it; because x is squared, -x gives
        /// the same value as x.
        /// </summary>
        protected internal static CalcValue TDistribution(CalcValue result, CalcValue x, CalcValue degreesOfFreedom, CalcValue tails) {
            try {
                if (x.IsError()) {
                    throw x.GetError();
                }
                if (x.GetValueType() == 4) {
                    throw FormulaError.ValueError;
                }
                if (degreesOfFreedom.IsError()) {
                    throw degreesOfFreedom.GetError();
                }
                if (degreesOfFreedom.GetValueType() == 4) {
                    throw FormulaError.ValueError;
                }
                if (tails.IsError()) {
                    throw tails.GetError();
                }
                if (tails.GetValueType() == 4) {
                    throw FormulaError.ValueError;
                }
                double value = x.AsNumber();
                int degrees = com.ms.vjsharp.util.Utilities.doubleToInt(java.lang.Math.floor(degreesOfFreedom.AsNumber()));
                int tailCount = com.ms.vjsharp.util.Utilities.doubleToInt(java.lang.Math.floor(tails.AsNumber()));
                if (degrees < 1 || tailCount != 1 && tailCount != 2) {
                    throw FormulaError.NumError;
                }
                // Example: x = 0 and d = 2 give IncompleteBeta(1, 1, 0.5), which takes the a = 1
                // shortcut and returns 1, so one tail is 0.5 and two tails 1.
                double oneTail = 0.5 * IncompleteBeta(degrees / (degrees + value * value), degrees / 2.0, 0.5);
                result.SetNumber(tailCount != 1 ? 2.0 * oneTail : oneTail);
            }
            catch (FormulaError error) {
                result.SetError(error);
            }
            return result;
        }

        /// <summary>
        /// Only two ranges are accepted; any other pair of references gives NotAvailable.
        /// </summary>
        protected internal static CalcValue TTestReference(Workbook workbook, CalcValue result, Reference first, Reference second, CalcValue tails, CalcValue type) {
            if (first is Range && second is Range) {
                return TTestRange(workbook, result, (Range)first, (Range)second, tails, type);
            }
            result.SetError(FormulaError.NotAvailable);
            return result;
        }

        /// <summary>
        /// Sample variance of the numeric items: squared deviations from the mean divided by count
        /// - 1. The mean is read from MathFunctions.DispatchCode2 over the same arguments, and a
        /// FormulaError from it lands in the catch below, unlike AverageAbsoluteDeviation, which
        /// replaces it with 0.
        /// </summary>
        protected internal static CalcValue SampleVariance(Workbook workbook, CalcValue result, IEvaluator[] args) {
            ItemList items = workbook.EvaluateOperands(args);
            int itemCount = items.GetCount();
            double squareSum = 0.0;
            int count = 0;
            try {
                double mean = MathFunctions.DispatchCode2(workbook, result, args).AsNumber();
                for (int index = 0; index < itemCount; ++index) {
                    CalcValue value = items.Get(index);
                    if (value.IsError()) {
                        throw value.GetError();
                    }
                    if (value.GetValueType() == 2) {
                        double deviation = value.AsNumber();
                        deviation -= mean;
                        squareSum += deviation * deviation;
                        ++count;
                    }
                }
                // An overflowing sum is reported as NumError before the count is checked.
                if (java.lang.Double.isInfinite(squareSum)) {
                    throw FormulaError.NumError;
                }
                // Fewer than two numbers give DivZero. Example: 2, 4, 6 with mean 4 give (4 + 0 +
                // 4) / 2 = 4.
                if (count < 2) {
                    result.SetError(FormulaError.DivZero);
                } else {
                    result.SetNumber(squareSum / (count - 1));
                }
            }
            catch (FormulaError error) {
                result.SetError(error);
            }
            return result;
        }

        /// <summary>
        /// Sample form with includeAll set, so ListProcessor's wider acceptance of items applies to
        /// both the mean and the sum.
        /// </summary>
        protected internal static CalcValue SampleVarianceAll(Workbook workbook, CalcValue result, IEvaluator[] args) {
            return Variance(workbook, result, args, false, true);
        }

        /// <summary>
        /// Population form over the narrower item set, dividing by count.
        /// </summary>
        protected internal static CalcValue PopulationVariance(Workbook workbook, CalcValue result, IEvaluator[] args) {
            return Variance(workbook, result, args, true, false);
        }

        /// <summary>
        /// Population form with includeAll set.
        /// </summary>
        protected internal static CalcValue PopulationVarianceAll(Workbook workbook, CalcValue result, IEvaluator[] args) {
            return Variance(workbook, result, args, true, true);
        }

        /// <summary>
        /// Percentile of a lone value: once k is within [0, 1] the value itself is the answer and
        /// is copied into result; an empty value or one not of type code 2 gives NumError.
        /// </summary>
        private static CalcValue PercentileSingle(CalcValue result, CalcValue value, CalcValue k) {
            try {
                if (k.IsError()) {
                    throw k.GetError();
                }
                if (k.GetValueType() == 4) {
                    throw FormulaError.ValueError;
                }
                if (value.IsError()) {
                    throw value.GetError();
                }
                if (value.IsEmpty() || value.GetValueType() != 2) {
                    throw FormulaError.NumError;
                }
                double fraction = k.AsNumber();
                if (fraction < 0.0 || fraction > 1.0) {
                    throw FormulaError.NumError;
                }
                result.CopyFrom(value);
            }
            catch (FormulaError error) {
                result.SetError(error);
            }
            return result;
        }

        /// <summary>
        /// Percentile of a range by linear interpolation between the sorted numbers at position
        /// (count - 1) × k.
        /// </summary>
        private static CalcValue PercentileRange(Workbook workbook, CalcValue result, Range range, CalcValue k) {

            int cellCount = (range.getEndRow() - range.getStartRow() + 1) * (range.getEndCol() - range.getStartCol() + 1);
            double[] values = new double[cellCount];
            try {
                if (k.IsError()) {
                    throw k.GetError();
                }
                if (k.GetValueType() == 4) {
                    throw FormulaError.ValueError;
                }
                double fraction = k.AsNumber();
                if (fraction < 0.0 || fraction > 1.0) {
                    throw FormulaError.NumError;
                }
                // k is checked before the range is read, so an out-of-range k reports NumError
                // even when the range holds error cells.
                int count = CollectNumbers(workbook, result, range, values);
                if (count == 0) {
                    throw FormulaError.NumError;
                }
                Sort(values, count);
                // Example: sorted 10, 20, 30, 40 with k = 0.5 give position 1.5, index 1, weight
                // 0.5 and 20 × 0.5 + 30 × 0.5 = 25. At k = 1 the position is count - 1 with weight
                // 0, so index + 1 is never read past the filled entries.
                double position = (count - 1) * fraction;
                int index = com.ms.vjsharp.util.Utilities.doubleToInt(position);
                double weight = position - index;
                result.SetNumber(!(weight > 0.0) ? values[index] : values[index] * (1.0 - weight) + values[index + 1] * weight);
            }
            catch (FormulaError error) {
                result.SetError(error);
            }
            return result;
        }

        /// <summary>
        /// PercentRank of a lone value: 1 when x equals it, NotAvailable otherwise. Error arguments
        /// are rethrown in the order x, significance, value; an empty significance defaults to 3
        /// digits, and fewer than 1 digit after flooring gives NumError.
        /// </summary>
        private static CalcValue PercentRankSingle(CalcValue result, CalcValue value, CalcValue x, CalcValue significance) {
            try {
                if (x.IsError()) {
                    throw x.GetError();
                }
                if (significance.IsError()) {
                    throw significance.GetError();
                }
                if (value.IsError()) {
                    throw value.GetError();
                }
                if (x.GetValueType() == 4 || significance.GetValueType() == 4) {
                    throw FormulaError.ValueError;
                }
                if (x.IsEmpty() || x.IsBool()) {
                    throw FormulaError.NotAvailable;
                }
                int digits = com.ms.vjsharp.util.Utilities.doubleToInt(java.lang.Math.floor(!significance.IsEmpty() ? significance.AsNumber() : 3.0));
                if (digits <= 0) {
                    throw FormulaError.NumError;
                }
                if (value.AsNumber() == x.AsNumber()) {
                    result.SetNumber(1.0);
                }
                else {
                    throw FormulaError.NotAvailable;
                }
            }
            catch (FormulaError error) {
                result.SetError(error);
            }
            return result;
        }

        /// <summary>
        /// PercentRank over a range: the relative position of x among the sorted numbers,
        /// interpolated between neighbours and truncated, not rounded, to the requested number of
        /// decimal digits.
        /// </summary>
        private static CalcValue PercentRankRange(Workbook workbook, CalcValue result, Range range, CalcValue x, CalcValue significance) {
            int cellCount = (range.getEndRow() - range.getStartRow() + 1) * (range.getEndCol() - range.getStartCol() + 1);
            double[] values = new double[cellCount];
            try {
                if (x.IsError()) {
                    throw x.GetError();
                }
                if (significance.IsError()) {
                    throw significance.GetError();
                }
                if (x.GetValueType() == 4 || significance.GetValueType() == 4) {
                    throw FormulaError.ValueError;
                }
                int count = CollectNumbers(workbook, result, range, values);
                if (count == 0) {
                    throw FormulaError.NumError;
                }
                if (x.IsEmpty()) {
                    throw FormulaError.NotAvailable;
                }
                Sort(values, count);
                double target = x.AsNumber();
                // x outside the smallest and largest numbers gives NotAvailable, which also
                // ensures the loop below meets a match or a larger value before index runs out.
                if (target < values[0] || target > values[count - 1]) {
                    throw FormulaError.NotAvailable;
                }
                int digits = com.ms.vjsharp.util.Utilities.doubleToInt(java.lang.Math.floor(significance.AsNumber()));
                if (digits <= 0) {
                    throw FormulaError.NumError;
                }
                double rank = 0.0;
                int index;
                // Because x >= values[0], the first iteration either matches or moves on, so index
                // - 1 is always valid in the interpolation branch; with duplicates the first equal
                // entry wins.
                for (index = 0; index < count; ++index) {
                    if (target == values[index]) {
                        rank = (double)index / (count - 1);
                        break;
                    }
                    if (target < values[index]) {
                        // Example: 1, 2, 3, 4, 5 and x = 2.5 stop at index 2 and give (1 + 0.5 /
                        // 1) / 4 = 0.375.
                        rank = (index - 1 + (target - values[index - 1]) / (values[index] - values[index - 1])) / (count - 1);
                        break;
                    }
                }
                // floor(rank × 10^digits) / 10^digits truncates, e.g. 0.3759 with 3 digits becomes
                // 0.375.
                double factor = java.lang.Math.pow(10.0, digits);
                result.SetNumber(java.lang.Math.floor(rank * factor) / factor);
            }
            catch (FormulaError error) {
                result.SetError(error);
            }
            return result;
        }

        /// <summary>
        /// Standard normal density; NormalDensityFactor is the constant multiplier 1/sqrt(2 pi).
        /// </summary>
        private static double NormalDensity(double x) {
            // At x = 0 the exponential is 1, so the result is NormalDensityFactor itself; it falls
            // off equally for x and -x.
            return NormalDensityFactor * java.lang.Math.exp(-(x * x) / 2.0);
        }

        /// <summary>
        /// Quartile of a lone value: once quart is free of errors and not of type code 4, the value
        /// itself is returned; an empty value or one not of type code 2 gives NumError.
        /// </summary>
        private static CalcValue QuartileSingle(CalcValue result, CalcValue value, CalcValue quart) {
            try {
                if (quart.IsError()) {
                    throw quart.GetError();
                }
                if (quart.GetValueType() == 4) {
                    throw FormulaError.ValueError;
                }
                if (value.IsError()) {
                    throw value.GetError();
                }
                if (value.IsEmpty()) {
                    throw FormulaError.NumError;
                }
                if (value.GetValueType() != 2) {
                    throw FormulaError.NumError;
                }
                result.SetNumber(value.AsNumber());
            }
            catch (FormulaError error) {
                result.SetError(error);
            }
            return result;
        }

        /// <summary>
        /// Quartile of a range: quart 0 to 4 maps to the fractions 0, 0.25, 0.5, 0.75 and 1, then
        /// the same interpolation as PercentileRange applies; an empty quart means 0, the minimum,
        /// and any other number gives NumError.
        /// </summary>
        private static CalcValue QuartileRange(Workbook workbook, CalcValue result, Range range, CalcValue quart) {
            try {
                if (quart.IsError()) {
                    throw quart.GetError();
                }
                if (quart.GetValueType() == 4) {
                    throw FormulaError.ValueError;
                }
                int quartNumber = com.ms.vjsharp.util.Utilities.doubleToInt(java.lang.Math.floor(quart.AsNumber()));
                int cellCount = (range.getEndRow() - range.getStartRow() + 1) * (range.getEndCol() - range.getStartCol() + 1);
                double[] values = new double[cellCount];
                int count = CollectNumbers(workbook, result, range, values);
                if (count == 0) {
                    throw FormulaError.NumError;
                }
                // This override comes after the range is read, so a range with no numbers still
                // reports NumError first.
                if (quart.IsEmpty()) {
                    quartNumber = 0;
                }
                double fraction;
                switch (quartNumber) {
                case 0:
                    fraction = 0.0;
                    break;
                case 1:
                    fraction = 0.25;
                    break;
                case 2:
                    fraction = 0.5;
                    break;
                case 3:
                    fraction = 0.75;
                    break;
                case 4:
                    fraction = 1.0;
                    break;
                default:
                    throw FormulaError.NumError;
                }
                Sort(values, count);
                // Example: sorted 1, 2, 3, 4, 5 with quart 1 give position 4 × 0.25 = 1 and weight
                // 0, returning 2; quart 3 on 1, 2, 3, 4 gives position 2.25 and 3 × 0.75 + 4 ×
                // 0.25 = 3.25.
                double position = (count - 1) * fraction;
                int index = com.ms.vjsharp.util.Utilities.doubleToInt(position);
                double weight = position - index;
                result.SetNumber(!(weight > 0.0) ? values[index] : values[index] * (1.0 - weight) + values[index + 1] * weight);
            }
            catch (FormulaError error) {
                result.SetError(error);
            }
            return result;
        }

        /// <summary>
        /// In-place ascending quicksort of values[low..high] with the middle element as pivot. The
        /// inner scans stop at high and low so they stay inside the subarray; after partitioning,
        /// the left part ends at right and the right part starts at left, and each side is recursed
        /// into only if it holds more than one element.
        /// </summary>
        private static void QuickSort(double[] values, int low, int high) {
            int left = low;
            int right = high;
            if (high > low) {
                double pivot = values[(low + high) / 2];
                while (left <= right) {
                    while (left < high && values[left] < pivot) {
                        ++left;
                    }
                    while (right > low && values[right] > pivot) {
                        --right;
                    }
                    // Swapping and stepping past elements equal to the pivot keeps both scans
                    // moving when they stop on equal values.
                    if (left <= right) {
                        Swap(values, left, right);
                        ++left;
                        --right;
                    }
                }
                if (low < right) {
                    QuickSort(values, low, right);
                }
                if (left < high) {
                    QuickSort(values, left, high);
                }
            }
        }

        /// <summary>
        /// Rank of a value within a lone value: 1 when they are equal, otherwise NotAvailable;
        /// order is checked only for errors and type code 4.
        /// </summary>
        private static CalcValue RankSingle(CalcValue result, CalcValue value, CalcValue reference, CalcValue order) {
            try {
                if (value.IsError()) {
                    throw value.GetError();
                }
                if (value.GetValueType() == 4) {
                    throw FormulaError.ValueError;
                }
                if (order.IsError()) {
                    throw order.GetError();
                }
                if (order.GetValueType() == 4) {
                    throw FormulaError.ValueError;
                }
                if (value.AsNumber() == reference.AsNumber()) {
                    result.SetNumber(1.0);
                }
                else {
                    throw FormulaError.NotAvailable;
                }
            }
            catch (FormulaError error) {
                result.SetError(error);
            }
            return result;
        }

        /// <summary>
        /// Rank of value among the numbers of the range: rank 1 is the largest in the default
        /// order, or the smallest when order is non-zero.
        /// </summary>
        private static CalcValue RankRange(Workbook workbook, CalcValue result, CalcValue value, Range range, CalcValue order) {
            int cellCount = (range.getEndRow() - range.getStartRow() + 1) * (range.getEndCol() - range.getStartCol() + 1);
            double[] values = new double[cellCount];
            try {
                if (value.IsError()) {
                    throw value.GetError();
                }
                if (value.GetValueType() == 4) {
                    throw FormulaError.ValueError;
                }
                if (order.IsError()) {
                    throw order.GetError();
                }
                if (order.GetValueType() == 4) {
                    throw FormulaError.ValueError;
                }
                // A missing or zero order selects descending ranking.
                int ascending = (order.IsEmpty() || order.AsNumber() == 0.0) ? 0 : 1;
                int count = CollectNumbers(workbook, result, range, values);
                if (value.IsEmpty()) {
                    throw FormulaError.NotAvailable;
                }
                // After the ascending sort, descending rank r reads values[count - r]. Example:
                // 10, 30, 20 sort to 10, 20, 30 and value 20 is rank 2 either way; with duplicates
                // both scans stop at the first match, so equal values share the best rank.
                Sort(values, count);
                double target = value.AsNumber();
                int rank = 1;
                if (ascending != 0) {
                    while (rank <= count && values[rank - 1] != target) {
                        ++rank;
                    }
                }
                else {
                    while (rank <= count && values[count - rank] != target) {
                        ++rank;
                    }
                }
                // Running past count means the value is not among the numbers, which includes a
                // range with none.
                if (rank > count) {
                    throw FormulaError.NotAvailable;
                }
                result.SetNumber(rank);
            }
            catch (FormulaError error) {
                result.SetError(error);
            }
            return result;
        }

        private static void Sort(double[] values) {
            Sort(values, values.Length);
        }

        /// <summary>
        /// Sorts only the first count entries; a count of 0 or 1 gives high &lt;= low and does
        /// nothing.
        /// </summary>
        private static void Sort(double[] values, int count) {
            QuickSort(values, 0, count - 1);
        }

        private static void Swap(double[] values, int first, int second) {
            double temp = values[first];
            values[first] = values[second];
            values[second] = temp;
        }

        /// <summary>
        /// Evaluates coefficients[0] + coefficients[1] x + ... + coefficients[degree] x^degree by
        /// Horner's rule; degree is the last index used, so the array needs degree + 1 entries.
        /// Example: {1, 2, 3}, degree 2, x = 2: 3, then 2 + 6 = 8, then 1 + 16 = 17.
        /// </summary>
        private static double Polynomial(double[] coefficients, int degree, double x) {
            double sum = coefficients[degree];
            for (int index = degree - 1; index >= 0; --index) {
                sum = coefficients[index] + sum * x;
            }
            return sum;
        }

        /// <summary>
        /// Student t-test probability for two ranges. tails (1 or 2) and type (1 paired by
        /// position, 2 with a pooled variance, 3 with separate variances) are floored and checked
        /// first; each branch yields a t statistic and degrees of freedom, which the last step
        /// converts with IncompleteBeta as TDistribution does.
        /// </summary>
        private static CalcValue TTestRange(Workbook workbook, CalcValue result, Range first, Range second, CalcValue tails, CalcValue type) {
            try {
                if (tails.IsError()) {
                    throw tails.GetError();
                }
                if (tails.GetValueType() == 4) {
                    throw FormulaError.ValueError;
                }
                if (type.IsError()) {
                    throw type.GetError();
                }
                if (type.GetValueType() == 4) {
                    throw FormulaError.ValueError;
                }
                int tailCount = com.ms.vjsharp.util.Utilities.doubleToInt(java.lang.Math.floor(tails.AsNumber()));
                int testType = com.ms.vjsharp.util.Utilities.doubleToInt(java.lang.Math.floor(type.AsNumber()));
                if ((tailCount != 1 && tailCount != 2) || (testType != 1 && testType != 2 && testType != 3)) {
                    throw FormulaError.NumError;
                }
                // Sizes are cell counts of the rectangles, not counts of numbers; only the paired
                // branch compares them.
                int firstSize = (first.getEndRow() - first.getStartRow() + 1) * (first.getEndCol() - first.getStartCol() + 1);
                int secondSize = (second.getEndRow() - second.getStartRow() + 1) * (second.getEndCol() - second.getStartCol() + 1);
                double t = 0.0;
                double degrees = 0.0;
                if (testType == 1) {
                    // Paired samples need equally sized ranges; values are matched by row-major
                    // position, and a pair is used only when both cells are of type code 2.
                    if (firstSize != secondSize) {
                        throw FormulaError.NotAvailable;
                    }
                    CalcValue[] firstValues = CollectValues(workbook, result, first);
                    CalcValue[] secondValues = CollectValues(workbook, result, second);
                    double firstSum = 0.0;
                    double secondSum = 0.0;
                    double squaredDifferences = 0.0;
                    double pairs = 0.0;
                    for (int index = 0; index < firstSize; ++index) {
                        if (firstValues[index].GetValueType() == 2 && secondValues[index].GetValueType() == 2) {
                            double firstValue = firstValues[index].AsNumber();
                            double secondValue = secondValues[index].AsNumber();
                            firstSum += firstValue;
                            secondSum += secondValue;
                            squaredDifferences += (firstValue - secondValue) * (firstValue - secondValue);
                            ++pairs;
                        }
                    }
                    // t = sqrt(n - 1) |Σd| / sqrt(n Σd² - (Σd)²), where d is each pair's
                    // difference and Σd equals firstSum - secondSum; degrees of freedom are n - 1.
                    t = java.lang.Math.sqrt(pairs - 1.0) * java.lang.Math.abs(firstSum - secondSum) / java.lang.Math.sqrt(pairs * squaredDifferences - (firstSum - secondSum) * (firstSum - secondSum));
                    degrees = pairs - 1.0;
                }
                else {
                    if (testType == 2) {
                        double[] firstValues = new double[firstSize];
                        double[] secondValues = new double[secondSize];
                        int firstCount = CollectNumbers(workbook, result, first, firstValues);
                        int secondCount = CollectNumbers(workbook, result, second, secondValues);
                        double firstSum = 0.0;
                        double firstSquares = 0.0;
                        double secondSum = 0.0;
                        double secondSquares = 0.0;
                        for (int index = 0; index < firstCount; ++index) {
                            firstSum += firstValues[index];
                            firstSquares += firstValues[index] * firstValues[index];
                        }
                        for (int index = 0; index < secondCount; ++index) {
                            secondSum += secondValues[index];
                            secondSquares += secondValues[index] * secondValues[index];
                        }
                        // Each sample variance uses the shortcut (Σx² - (Σx)² / n) / (n - 1).
                        double firstVariance = (firstSquares - firstSum * firstSum / firstCount) / (firstCount - 1.0);
                        double secondVariance = (secondSquares - secondSum * secondSum / secondCount) / (secondCount - 1.0);
                        // Pooled form: |mean1 - mean2| over the square root of the summed squared
                        // deviations, times sqrt(n1 n2 (n1 + n2 - 2) / (n1 + n2)), with n1 + n2 -
                        // 2 degrees of freedom.
                        t = java.lang.Math.abs(firstSum / firstCount - secondSum / secondCount) / java.lang.Math.sqrt((firstCount - 1.0) * firstVariance + (secondCount - 1.0) * secondVariance) * java.lang.Math.sqrt((double)firstCount * secondCount * (firstCount + secondCount - 2.0) / (firstCount + secondCount));
                        degrees = firstCount + secondCount - 2.0;
                    }
                    else if (testType == 3) {
                        double[] firstValues = new double[firstSize];
                        double[] secondValues = new double[secondSize];
                        int firstCount = CollectNumbers(workbook, result, first, firstValues);
                        int secondCount = CollectNumbers(workbook, result, second, secondValues);
                        double firstSum = 0.0;
                        double firstSquares = 0.0;
                        double secondSum = 0.0;
                        double secondSquares = 0.0;
                        for (int index = 0; index < firstCount; ++index) {
                            firstSum += firstValues[index];
                            firstSquares += firstValues[index] * firstValues[index];
                        }
                        for (int index = 0; index < secondCount; ++index) {
                            secondSum += secondValues[index];
                            secondSquares += secondValues[index] * secondValues[index];
                        }
                        // Here each variance is further divided by its count, giving the squared
                        // standard error of that mean.
                        double firstVariance = (firstSquares - firstSum * firstSum / firstCount) / (firstCount - 1.0) / firstCount;
                        double secondVariance = (secondSquares - secondSum * secondSum / secondCount) / (secondCount - 1.0) / secondCount;
                        t = java.lang.Math.abs(firstSum / firstCount - secondSum / secondCount) / java.lang.Math.sqrt(firstVariance + secondVariance);
                        // Welch-Satterthwaite degrees of freedom: with share = s1 / (s1 + s2), df
                        // = 1 / (share² / (n1 - 1) + (1 - share)² / (n2 - 1)), which need not be a
                        // whole number.
                        double share = firstVariance / (firstVariance + secondVariance);
                        degrees = 1.0 / (share * share / (firstCount - 1.0) + (1.0 - share) * (1.0 - share) / (secondCount - 1.0));
                    }
                }
                // Two tails use the full incomplete beta value, one tail half of it.
                result.SetNumber((tailCount != 1) ? IncompleteBeta(degrees / (degrees + t * t), degrees / 2.0, 0.5) : (0.5 * IncompleteBeta(degrees / (degrees + t * t), degrees / 2.0, 0.5)));
            }
            catch (FormulaError error) {
                result.SetError(error);
            }
            return result;
        }

        /// <summary>
        /// Shared body of the variance variants: the mean comes from
        /// ListProcessor.EvaluateArguments with code 2 and the same includeAll flag, items are
        /// filtered by ListProcessor.AcceptsValue with that flag and converted with ToNumber, and
        /// the squared deviations are divided by count for a population or count - 1 for a sample.
        /// </summary>
        private static CalcValue Variance(Workbook workbook, CalcValue result, IEvaluator[] args, bool population, bool includeAll) {
            ItemList items = workbook.EvaluateOperands(args);
            int itemCount = items.GetCount();
            double squareSum = 0.0;
            int count = 0;
            try {
                CalcValue average = ListProcessor.EvaluateArguments(workbook, result, 2, args, includeAll);
                double mean = average.AsNumber();
                for (int index = 0; index < itemCount; ++index) {
                    CalcValue value = items.Get(index);
                    if (value.IsError()) {
                        throw value.GetError();
                    }
                    if (ListProcessor.AcceptsValue(value, includeAll)) {
                        double deviation = value.ToNumber();
                        deviation -= mean;
                        squareSum += deviation * deviation;
                        ++count;
                    }
                }
                if (java.lang.Double.isInfinite(squareSum)) {
                    throw FormulaError.NumError;
                }
                // The population form divides by count directly; only the sample form turns fewer
                // than two values into DivZero.
                if (population) {
                    result.SetNumber(squareSum / count);
                } else if (count < 2) {
                    result.SetError(FormulaError.DivZero);
                } else {
                    result.SetNumber(squareSum / (count - 1));
                }
            }
            catch (FormulaError error) {
                result.SetError(error);
            }
            return result;
        }
    }
}
#endregion
#pragma warning restore 108, 162
