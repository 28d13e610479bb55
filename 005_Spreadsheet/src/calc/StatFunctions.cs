/*
 * Computes the statistical spreadsheet functions of the formula evaluator. Operands are expanded
 * through EvalContext.CollectOperands or by walking a Range cell by cell, and the answer is
 * written into the caller-supplied result object, which is returned. Most methods throw an
 * EvalException inside a try block and catch it at their own end, so a bad input reaches the
 * caller as result.SetError rather than as an exception. Order-based functions collect numbers
 * into an array sized to the range, sort only the filled prefix with QuickSort, and then index or
 * interpolate. Distribution functions share the numeric helpers IncompleteBeta, LogGamma,
 * NormalCdfOffset, InverseStandardNormal and NormalDensity.
 */
using System;
using System.Data;
namespace Spreadsheet.calc
{
	/// <summary>
	/// Every method is static and the constructor does nothing, so the only state shared between
	/// calls is the single static field below.
	/// </summary>
	sealed class StatFunctions
	{
		/// <summary>
		/// Scale factor that NormalDensity multiplies by. Through NormalDensity it also feeds the
		/// tail branch of NormalCdfOffset and the non-cumulative branch of NormalDistribution, and
		/// being static it is shared by every caller.
		/// </summary>
		static double normalDensityScale;
		internal StatFunctions()
		{
			
		}
		/// <summary>
		/// Regularized incomplete beta function of x with shapes a and b. It uses a continued
		/// fraction of up to 100 rounds, scaled by x^p(1−x)^q/(p·B(p,q)), where B is built from
		/// LogGamma.
		/// </summary>
		static double IncompleteBeta(double x, double a, double b)
		{
			// Serves three purposes: convergence tolerance, the threshold under which x counts as
			// zero, and the threshold under which q is treated as too small for LogGamma.
			double epsilon = 1E-08;
			// Closed forms skip the fraction: with b = 1 the result is x^a, and with a = 1 it is 1
			// − (1 − x)^b.
			if (b == 1)
			{
				return Math.Pow(x, a);
			}
			if (a == 1)
			{
				return 1 - Math.Pow(1 - x, b);
			}
			bool swapped;
			double p;
			double q;
			// The fraction is evaluated only below the threshold (a + 1)/(a + b + 1). Otherwise a
			// and b trade places, x is mirrored to 1 − x, and the final value is 1 minus the
			// computed one. Example: x = 0.9 with a = b = 2 gives threshold 0.6, so the swapped
			// path runs with x = 0.1.
			if (x < (a + 1) / (a + b + 1))
			{
				swapped = false;
				p = a;
				q = b;
			}
			else
			{
				swapped = true;
				p = b;
				q = a;
				x = 1 - x;
			}
			double result;
			// A (possibly mirrored) x below epsilon gives 0 before the swap is undone, so x = 1 on
			// the swapped path returns exactly 1.
			if (x < epsilon)
			{
				result = 0;
			}
			else
			{
				// The previous and current numerator/denominator pairs are the two latest
				// convergents. Each round, scale renormalises them by the current denominator so
				// their magnitudes stay within double range.
				double previousNumerator = 1;
				double previousDenominator = 1;
				double denominator = 1 - (p + q) * x / (p + 1);
				double numerator;
				double scale;
				// A zero first denominator would make scale infinite, so the first estimate is set
				// to 1 with scale 1 instead.
				if (denominator == 0)
				{
					numerator = denominator;
					scale = 1;
					result = 1;
				}
				else
				{
					numerator = 1;
					scale = 1 / denominator;
					result = numerator / scale;
				}
				double next = 1;
				// Each round folds in one even-indexed term and one odd-indexed term. If 100
				// rounds pass without convergence, the last estimate stands.
				for (int m = 1; m <= 100; m++)
				{
					double twoM = p + 2 * m;
					double evenTerm = m * (q - m) * x / ((twoM - 1) * twoM);
					double oddTerm = -(p + m) * (p + q + m) * x / (twoM * (twoM + 1));
					previousNumerator = (numerator + evenTerm * previousNumerator) * scale;
					previousDenominator = (denominator + evenTerm * previousDenominator) * scale;
					numerator = previousNumerator + oddTerm * numerator * scale;
					denominator = previousDenominator + oddTerm * denominator * scale;
					// A round whose denominator comes out zero keeps the previous estimate and
					// scale. Convergence means the relative change, measured against the old
					// result, is below epsilon.
					if (denominator != 0)
					{
						scale = 1 / denominator;
						next = numerator * scale;
						if (Math.Abs(result - next) / result < epsilon)
						{
							break;
						}
						result = next;
					}
				}
				double beta;
				// B(p, q) comes from exp(lnΓ(p) + lnΓ(q) − lnΓ(p + q)). A q below epsilon uses the
				// fixed large value instead of calling LogGamma near zero.
				if (q < epsilon)
				{
					beta = 1E+30;
				}
				else
				{
					beta = Math.Exp(LogGamma(p) + LogGamma(q) - LogGamma(p + q));
				}
				result *= Math.Pow(x, p) * Math.Pow(1 - x, q) / (p * beta);
			}
			// Undoes the swap chosen above, so both paths return the lower-tail value for the
			// original a, b and x.
			return swapped ? 1 - result : result;
		}
		/// <summary>
		/// Natural log of the gamma function, computed from a six-term series with a fixed
		/// coefficient table. Inputs below 1 go through a reflection step afterwards.
		/// </summary>
		static double LogGamma(double x)
		{
			double[] coefficients = new double[] { 76.18009173, -86.50532033, 24.01409822, -1.231739516, 0.00120858003, -5.36382E-06 };
			bool reflected;
			// For x ≥ 1 the series is evaluated at x − 1. For x < 1 it is evaluated at 1 − x, and
			// the result is reflected at the end.
			if (x >= 1)
			{
				reflected = false;
				x -= 1;
			}
			else
			{
				reflected = true;
				x = 1 - x;
			}
			double series = 1;
			double denominator = x;
			// The denominators run from x + 1 to x + 6, one per coefficient.
			for (int i = 0; i < 6; i++)
			{
				denominator += 1;
				series += coefficients[i] / denominator;
			}
			series *= 2.506628275;
			double result = (x + 0.5) * Math.Log(x + 5.5) + Math.Log(series) - (x + 5.5);
			// Reflection: x here already equals one minus the input z. Combining log(πx), the
			// series result and log(sin πx) yields lnΓ(z) through Γ(z)Γ(1−z) = π/sin(πz).
			if (reflected)
			{
				result = Math.Log(Math.PI * x) - result - Math.Log(Math.Sin(Math.PI * x));
			}
			return result;
		}
		/// <summary>
		/// Walks the range row by row, left to right, and copies each cell value of kind 2 into
		/// values in that order. Returns how many were copied, and throws the first error value it
		/// meets. values must hold one slot per cell of the range. Only the first count slots are
		/// meaningful afterwards, which is why callers pass count to Sort.
		/// </summary>
		static int CollectNumbers(EvalContext context, FormulaValue result, Range range, double[] values)
		{
			int startRow = range.getStartRow();
			int endRow = range.getEndRow();
			int startCol = range.getStartCol();
			int endCol = range.getEndCol();
			int count = 0;
			// Cells are read from the sheet the range itself names.
			Sheet sheet = context.GetSheet(range.getSheetIndex());
			for (int row = startRow; row <= endRow; row++)
			{
				for (int col = startCol; col <= endCol; col++)
				{
					FormulaValue value = sheet.EnsureCell(row, col).GetCellValue();
					if (value.IsError())
					{
						throw value.GetError();
					}
					if (value.GetKind() == 2)
					{
						values[count++] = value.GetNumber();
					}
				}
			}
			return count;
		}
		/// <summary>
		/// Same filtering over an already collected operand list, keeping the list order. Returns
		/// −1 without reading anything when values is shorter than the list. Median sizes its array
		/// to the list, so that case does not arise there.
		/// </summary>
		static int CollectNumbers(OperandList list, double[] values)
		{
			int size = list.Count();
			if (values.Length < size)
			{
				return -1;
			}
			int count = 0;
			for (int i = 0; i < size; i++)
			{
				FormulaValue value = list.GetValue(i);
				if (value.IsError())
				{
					throw value.GetError();
				}
				if (value.GetKind() == 2)
				{
					values[count++] = value.GetNumber();
				}
			}
			return count;
		}
		/// <summary>
		/// Returns every cell value of the range in row-major order, numeric or not. Because
		/// nothing is skipped, two ranges with the same cell count line up position by position for
		/// the paired t-test. The first error value met is thrown.
		/// </summary>
		static FormulaValue[] CollectValues(EvalContext context, FormulaValue result, Range range)
		{
			int startRow = range.getStartRow();
			int endRow = range.getEndRow();
			int startCol = range.getStartCol();
			int endCol = range.getEndCol();
			int size = (endRow - startRow + 1) * (endCol - startCol + 1);
			FormulaValue[] values = new FormulaValue[size];
			int count = 0;
			Sheet sheet = context.GetSheet(range.getSheetIndex());
			for (int row = startRow; row <= endRow; row++)
			{
				for (int col = startCol; col <= endCol; col++)
				{
					FormulaValue value = sheet.EnsureCell(row, col).GetCellValue();
					if (value.IsError())
					{
						throw value.GetError();
					}
					values[count++] = value;
				}
			}
			return values;
		}
		/// <summary>
		/// Returns a value that callers add 0.5 to for the cumulative normal probability of x. The
		/// approximation is picked by the magnitude of x, and negative inputs return the negated
		/// result for |x|.
		/// </summary>
		static double NormalCdfOffset(double x)
		{
			double[] smallCoefficients = new double[]
			{
				0.3989422804014327, -0.06649038006690546, 0.00997355701003582, -0.00118732821548045,
				0.00011543468761616, -9.4446562595E-06, 6.6596935163E-07, -4.122667415E-08,
				2.27352982E-09, 1.1301172E-10, 5.11243E-12, -2.1218E-13
			};
			double[] middleCoefficients = new double[]
			{
				0.4772498680518208, 0.05399096651318805, -0.05399096651318805, 0.02699548325659403,
				-0.00449924720943234, -0.00224962360471617, 0.0013497741628297, -0.0001178374269137,
				-0.00011515930357476, 3.704737285544E-05, 2.82690796889E-06, -3.54513195524E-06,
				3.7669563126E-07, 1.9202407921E-07, -5.22690859E-08, -4.91799345E-09,
				3.66377919E-09, -1.5981997E-10, -1.7381238E-10, 2.624031E-11,
				5.60919E-12, -1.72127E-12, -8.634E-14, 7.894E-14
			};
			double[] upperCoefficients = new double[]
			{
				0.4999683287581669, 0.00013383022576489, -0.00026766045152977, 0.00033457556441221,
				-0.00028996548915725, 0.00018178605666397, -8.252863922168E-05, 2.551802519049E-05,
				-3.91665839292E-06, -7.4018205222E-07, 6.4422023359E-07, -1.737015534E-07,
				9.09595465E-09, 9.44943118E-09, -3.29957075E-09, 2.9492075E-10,
				1.1874477E-10, -4.420396E-11, 3.61422E-12, 1.43638E-12, -4.5848E-13
			};
			double[] tailCoefficients = new double[] { -1, 1, -3, 15, -105 };
			double absolute = Math.Abs(x);
			// band is floor(|x|) and picks the formula: 0 means |x| < 1, 1–2 means 1 ≤ |x| < 3,
			// 3–4 means 3 ≤ |x| < 5, and larger values use the tail. Example: x = −2.3 gives band
			// 2, so the middle polynomial is evaluated at 0.3 and the sign is flipped at the end.
			int band = DoubleToInt(Math.Floor(absolute));
			double result = 0;
			if (band == 0)
			{
				// Degree 11 reads all 12 small coefficients as a polynomial in x², then multiplies
				// by |x|, so x = 0 returns exactly 0.
				result = EvaluatePolynomial(smallCoefficients, 11, absolute * absolute) * absolute;
			}
			else if (band >= 1 && band <= 2)
			{
				// Degree 23 reads all 24 middle coefficients, centred at |x| = 2.
				result = EvaluatePolynomial(middleCoefficients, 23, absolute - 2);
			}
			else if (band >= 3 && band <= 4)
			{
				// Degree 20 reads all 21 upper coefficients, centred at |x| = 4.
				result = EvaluatePolynomial(upperCoefficients, 20, absolute - 4);
			}
			else
			{
				// Tail: 0.5 plus NormalDensity(|x|)/|x| times a degree-4 polynomial in 1/x². This
				// is the only branch that depends on the static normalDensityScale.
				result = 0.5 + NormalDensity(absolute) * EvaluatePolynomial(tailCoefficients, 4, 1 / (absolute * absolute)) / absolute;
			}
			if (x < 0)
			{
				return -result;
			}
			return result;
		}
		/// <summary>
		/// Maps a probability to the standard normal quantile using piecewise rational
		/// approximations. Callers reject p ≤ 0 and p ≥ 1 first, which keeps the logarithm in the
		/// tail branch finite.
		/// </summary>
		static double InverseStandardNormal(double probability)
		{
			double offset = probability - 0.5;
			double r;
			double result;
			// Central region: probabilities within 0.425 of 0.5 use a ratio of two degree-7
			// polynomials in r, multiplied by offset, so p = 0.5 returns exactly 0.
			if (Math.Abs(offset) <= 0.425)
			{
				r = 0.180625 - offset * offset;
				result = offset * (((((((r * 2509.0809287301227 + 33430.57558358813) * r + 67265.7709270087) * r + 45921.95393154987) * r + 13731.69376550946) * r + 1971.5909503065513) * r + 133.14166789178438) * r + 3.3871328727963665) / (((((((r * 5226.495278852854 + 28729.085735721943) * r + 39307.89580009271) * r + 21213.794301586597) * r + 5394.196021424751) * r + 687.1870074920579) * r + 42.31333070160091) * r + 1);
			}
			else
			{
				// The tails work with the smaller of p and 1 − p, then set r = sqrt(−ln of that).
				// Example: p = 0.99 gives r = sqrt(−ln 0.01) ≈ 2.146, which takes the r ≤ 5
				// branch.
				if (offset > 0)
				{
					r = 1 - probability;
				}
				else
				{
					r = probability;
				}
				r = Math.Sqrt(-Math.Log(r));
				// r up to 5 uses one rational fit shifted by 1.6. Larger r, meaning probabilities
				// extremely close to 0 or 1, uses a second fit shifted by 5.
				if (r <= 5)
				{
					r += -1.6;
					result = (((((((r * 0.0007745450142783414 + 0.022723844989269184) * r + 0.2417807251774506) * r + 1.2704582524523684) * r + 3.6478483247632045) * r + 5.769497221460691) * r + 4.630337846156546) * r + 1.4234371107496835) / (((((((r * 1.0507500716444169E-09 + 0.0005475938084995345) * r + 0.015198666563616457) * r + 0.14810397642748008) * r + 0.6897673349851) * r + 1.6763848301838038) * r + 2.053191626637759) * r + 1);
				}
				else
				{
					r += -5;
					result = (((((((r * 2.0103343992922881E-07 + 2.7115555687434876E-05) * r + 0.0012426609473880784) * r + 0.026532189526576124) * r + 0.29656057182850487) * r + 1.7848265399172913) * r + 5.463784911164114) * r + 6.657904643501103) / (((((((r * 2.0442631033899397E-15 + 1.421511758316446E-07) * r + 1.8463183175100548E-05) * r + 0.0007868691311456133) * r + 0.014875361290850615) * r + 0.1369298809227358) * r + 0.599832206555888) * r + 1);
				}
				// Both tail fits yield a positive magnitude, and the sign follows the side of 0.5
				// that p lies on.
				if (offset < 0)
				{
					result = -result;
				}
			}
			return result;
		}
		/// <summary>
		/// Picks an order statistic from the numeric cells of range. With largest set it returns
		/// the k-th largest using ceil(k), otherwise the k-th smallest using floor(k). Example:
		/// numbers {4, 1, 9, 7} sort to {1, 4, 7, 9}. With k = 1.5, largest gives index 2, so
		/// values[4 − 2] = 7, while the other mode gives index 1, so values[0] = 1.
		/// </summary>
		static FormulaValue KthValue(EvalContext context, FormulaValue result, Range range, FormulaValue position, bool largest)
		{
			try
			{
				if (position.IsError())
				{
					throw position.GetError();
				}
				if (position.GetKind() == 4)
				{
					throw EvalException.Value;
				}
				// The capacity equals the range's cell count, which is enough for CollectNumbers
				// even when every cell is numeric.
				int size = (range.getEndRow() - range.getStartRow() + 1) * (range.getEndCol() - range.getStartCol() + 1);
				double[] values = new double[size];
				int count = CollectNumbers(context, result, range, values);
				double k = position.GetNumber();
				// k must lie in 1..count, and empty or boolean positions give Num even when their
				// number would pass. This test runs after collection, so an error cell inside the
				// range takes precedence over a bad k.
				if (position.IsEmpty() || position.IsBoolean() || k < 1 || k > count)
				{
					throw EvalException.Num;
				}
				int index = !largest ? DoubleToInt(Math.Floor(k)) : DoubleToInt(Math.Ceiling(k));
				Sort(values, count);
				// Only the first count slots were sorted, and both index forms stay inside them
				// because 1 ≤ index ≤ count.
				result.SetNumber(!largest ? values[index - 1] : values[count - index]);
			}
			catch (EvalException error)
			{
				result.SetError(error);
			}
			return result;
		}

		/// <summary>
		/// True when the value is not boolean, not empty, and its number is not NaN. The paired
		/// regression functions use it to skip any pair where either side fails.
		/// </summary>
		protected internal static bool IsNumeric(FormulaValue value)
		{
			if (!value.IsBoolean() && !value.IsEmpty() && !double.IsNaN(value.GetNumber()))
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Averages |number − centre| over operands that have kind 2 and are not empty. An error
		/// operand is rethrown and becomes the result.
		/// </summary>
		protected internal static FormulaValue AverageDeviation(EvalContext context, FormulaValue result, ICellContent[] arguments)
		{
			OperandList values = context.CollectOperands(arguments);
			int size = values.Count();
			double total = 0;
			int count = 0;
			double mean;
			// The centre value comes from MathFunctions.Sum over the same arguments. If that call
			// throws an EvalException, 0 is used and evaluation continues.
			try
			{
				mean = MathFunctions.Sum(context, result, arguments).GetNumber();
			}
			catch (EvalException)
			{
				mean = 0;
			}
			try
			{
				for (int i = 0; i < size; i++)
				{
					FormulaValue value = values.GetValue(i);
					if (value.IsError())
					{
						throw value.GetError();
					}
					if (value.GetKind() == 2 && !value.IsEmpty())
					{
						double number = value.GetNumber();
						total += Math.Abs(number - mean);
						count++;
					}
				}
				// No qualifying numbers, or a total that overflowed to infinity, gives Num.
				if (count == 0 || double.IsInfinity(total))
				{
					throw EvalException.Num;
				}
				result.SetNumber(total / count);
			}
			catch (EvalException error)
			{
				result.SetError(error);
			}
			return result;
		}
		/// <summary>
		/// Forwards to AggregateFunctions.EvaluateArguments with selector 2 and the flag true.
		/// ComputeVariance calls the same selector for its mean, with its own flag.
		/// </summary>
		protected internal static FormulaValue SecondMoment(EvalContext context, FormulaValue result, ICellContent[] arguments)
		{
			return AggregateFunctions.EvaluateArguments(context, result, 2, arguments, true);
		}
		/// <summary>
		/// Three-argument form: the lower and upper bounds come from FormulaFunctions.ScratchValue2
		/// and ScratchValue3.
		/// </summary>
		protected internal static FormulaValue BetaDistributionDefault(FormulaValue result, FormulaValue x, FormulaValue alpha, FormulaValue beta)
		{
			return BetaDistributionBounded(result, x, alpha, beta, FormulaFunctions.ScratchValue2, FormulaFunctions.ScratchValue3);
		}
		/// <summary>
		/// Four-argument form: the caller supplies the lower bound, and the upper bound comes from
		/// FormulaFunctions.ScratchValue3.
		/// </summary>
		protected internal static FormulaValue BetaDistribution(FormulaValue result, FormulaValue x, FormulaValue alpha, FormulaValue beta, FormulaValue lower)
		{
			return BetaDistributionBounded(result, x, alpha, beta, lower, FormulaFunctions.ScratchValue3);
		}
		/// <summary>
		/// Checks x, alpha, beta, lower and upper in that order: an error value is rethrown and
		/// kind 4 gives Value. It then requires a &gt; 0, b &gt; 0, lower ≤ x ≤ upper and distinct
		/// bounds, else Num. x is rescaled to [0, 1] before IncompleteBeta, so x = 3 with bounds 2
		/// and 6 becomes (3 − 2)/(6 − 2) = 0.25.
		/// </summary>
		protected internal static FormulaValue BetaDistributionBounded(FormulaValue result, FormulaValue x, FormulaValue alpha, FormulaValue beta, FormulaValue lower, FormulaValue upper)
		{
			try
			{
				if (x.IsError())
				{
					throw x.GetError();
				}
				if (x.GetKind() == 4)
				{
					throw EvalException.Value;
				}
				if (alpha.IsError())
				{
					throw alpha.GetError();
				}
				if (alpha.GetKind() == 4)
				{
					throw EvalException.Value;
				}
				if (beta.IsError())
				{
					throw beta.GetError();
				}
				if (beta.GetKind() == 4)
				{
					throw EvalException.Value;
				}
				if (lower.IsError())
				{
					throw lower.GetError();
				}
				if (lower.GetKind() == 4)
				{
					throw EvalException.Value;
				}
				if (upper.IsError())
				{
					throw upper.GetError();
				}
				if (upper.GetKind() == 4)
				{
					throw EvalException.Value;
				}
				double position = x.GetNumber();
				double low = lower.GetNumber();
				double high = upper.GetNumber();
				double a = alpha.GetNumber();
				double b = beta.GetNumber();
				if (a <= 0 || b <= 0 || position < low || position > high || low == high)
				{
					throw EvalException.Num;
				}
				position = (position - low) / (high - low);
				result.SetNumber(IncompleteBeta(position, a, b));
			}
			catch (EvalException error)
			{
				result.SetError(error);
			}
			return result;
		}
		/// <summary>
		/// Delegates to CorrelationCoefficient with the arguments unchanged, so both give the same
		/// value.
		/// </summary>
		public static FormulaValue Correlation(EvalContext context, FormulaValue result, EvalResult first, EvalResult second)
		{
			return CorrelationCoefficient(context, result, first, second);
		}
		/// <summary>
		/// Population covariance of the pairs where both sides pass IsNumeric, computed as (Σxy −
		/// Σx·Σy/n)/n. The two operand lists must have equal length, else NotAvailable, and they
		/// are paired by list position. Example: pairs (1,2), (2,4), (3,6) give (28 − 6·12/3)/3 ≈
		/// 1.333.
		/// </summary>
		public static FormulaValue Covariance(EvalContext context, FormulaValue result, EvalResult first, EvalResult second)
		{
			OperandList firstValues = context.CollectOperands(new EvalResult[] { first });
			OperandList secondValues = context.CollectOperands(new EvalResult[] { second });
			int firstCount = firstValues.Count();
			int secondCount = secondValues.Count();
			try
			{
				if (firstCount != secondCount)
				{
					throw EvalException.NotAvailable;
				}
				double sumX = 0;
				double sumY = 0;
				double sumXY = 0;
				double n = 0;
				for (int i = 0; i < firstCount; i++)
				{
					FormulaValue xValue = firstValues.GetValue(i);
					FormulaValue yValue = secondValues.GetValue(i);
					if (IsNumeric(xValue) && IsNumeric(yValue))
					{
						double x = xValue.GetNumber();
						double y = yValue.GetNumber();
						sumX += x;
						sumY += y;
						sumXY += x * y;
						n += 1;
					}
				}
				// With no usable pairs n stays 0 and the expression is 0/0, a NaN that is reported
				// as DivideByZero.
				double covariance = (sumXY - sumX * sumY / n) / n;
				if (double.IsNaN(covariance))
				{
					result.SetError(EvalException.DivideByZero);
				}
				else
				{
					result.SetNumber(covariance);
				}
			}
			catch (EvalException error)
			{
				result.SetError(error);
			}
			return result;
		}
		/// <summary>
		/// Fits a least-squares line to the numeric pairs and evaluates it at target. Example:
		/// pairs (1,2), (2,4), (3,6) give slope (3·28 − 6·12)/(3·14 − 36) = 2 and intercept 12/3 −
		/// 2·6/3 = 0, so target 5 yields 10.
		/// </summary>
		public static FormulaValue Forecast(EvalContext context, FormulaValue result, FormulaValue target, EvalResult knownY, EvalResult knownX)
		{
			OperandList xValues = context.CollectOperands(new EvalResult[] { knownX });
			OperandList yValues = context.CollectOperands(new EvalResult[] { knownY });
			int xCount = xValues.Count();
			int yCount = yValues.Count();
			try
			{
				// Converting target inside the try means an EvalException from that conversion
				// ends up in result like any other error.
				double targetX = target.ToNumber();
				if (xCount != yCount)
				{
					throw EvalException.NotAvailable;
				}
				double sumX = 0;
				double sumXX = 0;
				double sumY = 0;
				double sumXY = 0;
				double n = 0;
				for (int i = 0; i < xCount; i++)
				{
					FormulaValue xValue = xValues.GetValue(i);
					FormulaValue yValue = yValues.GetValue(i);
					if (IsNumeric(xValue) && IsNumeric(yValue))
					{
						double x = xValue.GetNumber();
						double y = yValue.GetNumber();
						sumX += x;
						sumXX += x * x;
						sumY += y;
						sumXY += x * y;
						n += 1;
					}
				}
				// A NaN slope, for example 0/0 when no pairs were usable, is reported as
				// DivideByZero.
				double slope = (n * sumXY - sumX * sumY) / (n * sumXX - sumX * sumX);
				if (double.IsNaN(slope))
				{
					result.SetError(EvalException.DivideByZero);
				}
				else
				{
					double intercept = sumY / n - slope * (sumX / n);
					result.SetNumber(intercept + slope * targetX);
				}
			}
			catch (EvalException error)
			{
				result.SetError(error);
			}
			return result;
		}
		/// <summary>
		/// Returns the count-th root of the product of all kind-2 operands, so 2 and 8 give
		/// 16^(1/2) = 4. Any number ≤ 0, or no numbers at all, gives Num. Operands of other kinds
		/// are skipped rather than rethrown.
		/// </summary>
		protected internal static FormulaValue GeometricMean(EvalContext context, FormulaValue result, ICellContent[] arguments)
		{
			OperandList values = context.CollectOperands(arguments);
			double product = 1;
			int count = 0;
			bool nonPositive = false;
			try
			{
				int size = values.Count();
				for (int i = 0; i < size; i++)
				{
					FormulaValue value = values.GetValue(i);
					double number = value.GetNumber();
					if (value.GetKind() == 2)
					{
						if (number <= 0)
						{
							nonPositive = true;
						}
						product *= number;
						count++;
					}
				}
				if (nonPositive || count == 0)
				{
					result.SetError(EvalException.Num);
				}
				else
				{
					result.SetNumber(Math.Pow(product, (double)1 / (double)count));
				}
			}
			catch (EvalException error)
			{
				result.SetError(error);
			}
			return result;
		}
		/// <summary>
		/// Uses the same sums and slope formula as Forecast but returns the line's value at x = 0;
		/// the Forecast example data gives 0.
		/// </summary>
		public static FormulaValue Intercept(EvalContext context, FormulaValue result, EvalResult knownY, EvalResult knownX)
		{
			OperandList xValues = context.CollectOperands(new EvalResult[] { knownX });
			OperandList yValues = context.CollectOperands(new EvalResult[] { knownY });
			int xCount = xValues.Count();
			int yCount = yValues.Count();
			try
			{
				if (xCount != yCount)
				{
					throw EvalException.NotAvailable;
				}
				double sumX = 0;
				double sumXX = 0;
				double sumY = 0;
				double sumXY = 0;
				double n = 0;
				for (int i = 0; i < xCount; i++)
				{
					FormulaValue xValue = xValues.GetValue(i);
					FormulaValue yValue = yValues.GetValue(i);
					if (IsNumeric(xValue) && IsNumeric(yValue))
					{
						double x = xValue.GetNumber();
						double y = yValue.GetNumber();
						sumX += x;
						sumXX += x * x;
						sumY += y;
						sumXY += x * y;
						n += 1;
					}
				}
				double slope = (n * sumXY - sumX * sumY) / (n * sumXX - sumX * sumX);
				if (double.IsNaN(slope))
				{
					result.SetError(EvalException.DivideByZero);
				}
				else
				{
					double intercept = sumY / n - slope * (sumX / n);
					result.SetNumber(intercept);
				}
			}
			catch (EvalException error)
			{
				result.SetError(error);
			}
			return result;
		}
		/// <summary>
		/// A single cell is wrapped as a one-cell range, and any other non-range operand gives
		/// Reference. KthValue is called with largest = true, so the result is the k-th largest
		/// number using ceil(k).
		/// </summary>
		protected internal static FormulaValue PercentileInclusive(EvalContext context, FormulaValue result, EvalResult operand, FormulaValue position)
		{
			Range range;
			if (operand is Cell)
			{
				range = new Range((Cell)operand, (Cell)operand);
			}
			else if (operand is Range)
			{
				range = (Range)operand;
			}
			else
			{
				result.SetError(EvalException.Reference);
				return result;
			}
			return KthValue(context, result, range, position, true);
		}
		/// <summary>
		/// Returns exp(mu + sigma·z), where z is the standard normal quantile of p. Requires p
		/// strictly between 0 and 1 and sigma &gt; 0, else Num. Example: p = 0.5 gives z = 0 and
		/// the result exp(mu).
		/// </summary>
		protected internal static FormulaValue LogNormalInverse(FormulaValue result, FormulaValue probability, FormulaValue mean, FormulaValue deviation)
		{
			try
			{
				double p = probability.ToNumber();
				double mu = mean.ToNumber();
				double sigma = deviation.ToNumber();
				if (sigma <= 0 || p <= 0 || p >= 1)
				{
					result.SetError(EvalException.Num);
				}
				else
				{
					double value = Math.Exp(mu + sigma * InverseStandardNormal(p));
					result.SetNumber(value);
				}
			}
			catch (EvalException error)
			{
				result.SetError(error);
			}
			return result;
		}
		/// <summary>
		/// Cumulative probability of ln x standardised by mu and sigma, computed as 0.5 +
		/// NormalCdfOffset. x must be positive because its log is taken, and sigma must be
		/// positive. Example: x = exp(mu) standardises to 0 and gives 0.5.
		/// </summary>
		protected internal static FormulaValue LogNormalDistribution(FormulaValue result, FormulaValue x, FormulaValue mean, FormulaValue deviation)
		{
			try
			{
				double value = x.ToNumber();
				double mu = mean.ToNumber();
				double sigma = deviation.ToNumber();
				if (sigma <= 0 || value <= 0)
				{
					result.SetError(EvalException.Num);
				}
				else
				{
					double probability = 0.5 + NormalCdfOffset((Math.Log(value) - mu) / sigma);
					result.SetNumber(probability);
				}
			}
			catch (EvalException error)
			{
				result.SetError(error);
			}
			return result;
		}
		/// <summary>
		/// Forwards to AggregateFunctions.EvaluateArguments with selector 6 and the flag true.
		/// </summary>
		protected internal static FormulaValue SixthMoment(EvalContext context, FormulaValue result, ICellContent[] arguments)
		{
			return AggregateFunctions.EvaluateArguments(context, result, 6, arguments, true);
		}
		/// <summary>
		/// Sorts the numeric operands and returns the middle one, or the mean of the two middle
		/// ones for an even count. Example: sorted {1, 3, 5, 8} has count 4, so indices (4 − 1)/2 =
		/// 1 and 4/2 = 2 give 0.5·3 + 0.5·5 = 4. An odd count of 5 uses index 2 alone. No numbers
		/// gives Num.
		/// </summary>
		protected internal static FormulaValue Median(EvalContext context, FormulaValue result, ICellContent[] arguments)
		{
			OperandList values = context.CollectOperands(arguments);
			int size = values.Count();
			double[] numbers = new double[size];
			try
			{
				int count = CollectNumbers(values, numbers);
				if (count == 0)
				{
					throw EvalException.Num;
				}
				Sort(numbers, count);
				result.SetNumber(count % 2 != 0 ? numbers[count / 2] : 0.5 * numbers[(count - 1) / 2] + 0.5 * numbers[count / 2]);
			}
			catch (EvalException error)
			{
				result.SetError(error);
			}
			return result;
		}
		/// <summary>
		/// Forwards to AggregateFunctions.EvaluateArguments with selector 7 and the flag true.
		/// </summary>
		protected internal static FormulaValue SeventhMoment(EvalContext context, FormulaValue result, ICellContent[] arguments)
		{
			return AggregateFunctions.EvaluateArguments(context, result, 7, arguments, true);
		}
		/// <summary>
		/// Counts each distinct number in two parallel arrays filled in first-appearance order,
		/// using a linear search per operand. Every operand must be an error (rethrown) or kind 2,
		/// else Value. The winner is the first distinct number to reach the highest frequency,
		/// because only a strictly greater count replaces it. Example: {2, 5, 5, 2, 7} gives 2 and
		/// 5 two each, and 2 wins. When no number repeats the result is NotAvailable.
		/// </summary>
		protected internal static FormulaValue Mode(EvalContext context, FormulaValue result, ICellContent[] arguments)
		{
			OperandList values = context.CollectOperands(arguments);
			int size = values.Count();
			double[] distinct = new double[size];
			int[] frequencies = new int[size];
			int distinctCount = 0;
			bool found = false;
			try
			{
				for (int i = 0; i < size; i++)
				{
					FormulaValue value = values.GetValue(i);
					if (value.IsError())
					{
						throw value.GetError();
					}
					if (value.GetKind() != 2)
					{
						throw EvalException.Value;
					}
					double number = value.GetNumber();
					found = false;
					for (int j = 0; j < distinctCount; j++)
					{
						if (distinct[j] == number)
						{
							frequencies[j]++;
							found = true;
							break;
						}
					}
					if (!found)
					{
						distinct[distinctCount] = number;
						frequencies[distinctCount] = 1;
						distinctCount++;
					}
				}
				double mode = 0;
				int best = 0;
				for (int j = 0; j < distinctCount; j++)
				{
					if (frequencies[j] > best)
					{
						best = frequencies[j];
						mode = distinct[j];
					}
				}
				if (best == 1)
				{
					result.SetError(EvalException.NotAvailable);
				}
				else
				{
					result.SetNumber(mode);
				}
			}
			catch (EvalException error)
			{
				result.SetError(error);
			}
			return result;
		}
		/// <summary>
		/// Standardises x by mu and sigma. A nonzero cumulative flag gives 0.5 + NormalCdfOffset,
		/// and zero gives NormalDensity divided by sigma. sigma ≤ 0 sets Num and returns before
		/// either branch runs.
		/// </summary>
		protected internal static FormulaValue NormalDistribution(FormulaValue result, FormulaValue x, FormulaValue mean, FormulaValue deviation, FormulaValue cumulative)
		{
			try
			{
				double value = x.ToNumber();
				double mu = mean.ToNumber();
				double sigma = deviation.ToNumber();
				double isCumulative = cumulative.ToNumber();
				if (sigma <= 0)
				{
					result.SetError(EvalException.Num);
					return result;
				}
				if (isCumulative != 0)
				{
					result.SetNumber(0.5 + NormalCdfOffset((value - mu) / sigma));
				}
				else
				{
					result.SetNumber(NormalDensity((value - mu) / sigma) / sigma);
				}
			}
			catch (EvalException error)
			{
				result.SetError(error);
			}
			return result;
		}
		/// <summary>
		/// Returns z·sigma + mu for the standard normal quantile z of p. Requires p strictly inside
		/// (0, 1) and sigma &gt; 0, else Num. Example: p = 0.5 returns mu.
		/// </summary>
		protected internal static FormulaValue NormalInverse(FormulaValue result, FormulaValue probability, FormulaValue mean, FormulaValue deviation)
		{
			try
			{
				double p = probability.ToNumber();
				double mu = mean.ToNumber();
				double sigma = deviation.ToNumber();
				if (sigma <= 0 || p <= 0 || p >= 1)
				{
					result.SetError(EvalException.Num);
				}
				else
				{
					double value = InverseStandardNormal(p) * sigma + mu;
					result.SetNumber(value);
				}
			}
			catch (EvalException error)
			{
				result.SetError(error);
			}
			return result;
		}
		/// <summary>
		/// Fills the mean, the deviation and the cumulative flag from
		/// FormulaFunctions.ScratchValue2, ScratchValue3 and ScratchValue5.
		/// </summary>
		protected internal static FormulaValue StandardNormalDistribution(FormulaValue result, FormulaValue z)
		{
			return NormalDistribution(result, z, FormulaFunctions.ScratchValue2, FormulaFunctions.ScratchValue3, FormulaFunctions.ScratchValue5);
		}
		/// <summary>
		/// Fills the mean and the deviation from FormulaFunctions.ScratchValue2 and ScratchValue3.
		/// </summary>
		protected internal static FormulaValue StandardNormalInverse(FormulaValue result, FormulaValue probability)
		{
			return NormalInverse(result, probability, FormulaFunctions.ScratchValue2, FormulaFunctions.ScratchValue3);
		}
		/// <summary>
		/// Pearson correlation of the numeric pairs, built from the sums of x, x², y, y² and xy.
		/// The formula is symmetric, so reading second as x and first as y does not change the
		/// value. Example: pairs (1,2), (2,4), (3,6) give 12/√(6·24) = 1.
		/// </summary>
		public static FormulaValue CorrelationCoefficient(EvalContext context, FormulaValue result, EvalResult first, EvalResult second)
		{
			OperandList xValues = context.CollectOperands(new EvalResult[] { second });
			OperandList yValues = context.CollectOperands(new EvalResult[] { first });
			int xCount = xValues.Count();
			int yCount = yValues.Count();
			try
			{
				if (xCount != yCount)
				{
					throw EvalException.NotAvailable;
				}
				double sumX = 0;
				double sumXX = 0;
				double sumY = 0;
				double sumXY = 0;
				double sumYY = 0;
				double n = 0;
				for (int i = 0; i < xCount; i++)
				{
					FormulaValue xValue = xValues.GetValue(i);
					FormulaValue yValue = yValues.GetValue(i);
					if (IsNumeric(xValue) && IsNumeric(yValue))
					{
						double x = xValue.GetNumber();
						double y = yValue.GetNumber();
						sumX += x;
						sumXX += x * x;
						sumY += y;
						sumYY += y * y;
						sumXY += x * y;
						n += 1;
					}
				}
				double correlation = (n * sumXY - sumX * sumY) / Math.Sqrt((n * sumXX - sumX * sumX) * (n * sumYY - sumY * sumY));
				// A NaN result, as from 0/0 with no usable pairs, is reported as DivideByZero.
				if (double.IsNaN(correlation))
				{
					result.SetError(EvalException.DivideByZero);
				}
				else
				{
					result.SetNumber(correlation);
				}
			}
			catch (EvalException error)
			{
				result.SetError(error);
			}
			return result;
		}
		/// <summary>
		/// A cell operand is replaced by its value. A range goes to PercentileOfRange, and anything
		/// else is cast to FormulaValue and handled by PercentileOfScalar.
		/// </summary>
		protected internal static FormulaValue PercentileDispatch(EvalContext context, FormulaValue result, EvalResult operand, FormulaValue fraction)
		{
			if (operand is Cell)
			{
				operand = ((Cell)operand).GetCellValue();
			}
			if (operand is Range)
			{
				return PercentileOfRange(context, result, (Range)operand, fraction);
			}
			return PercentileOfScalar(result, (FormulaValue)operand, fraction);
		}
		/// <summary>
		/// Supplies 3 as the significance (digit count) argument.
		/// </summary>
		protected internal static FormulaValue NormalDistributionDefault(EvalContext context, FormulaValue result, EvalResult operand, FormulaValue x)
		{
			FormulaValue digits = new FormulaValue(3d);
			return NormalDistributionChoice(context, result, operand, x, digits);
		}
		/// <summary>
		/// Uses the same cell/range/scalar dispatch as PercentileDispatch, routing to
		/// PercentRankOfRange or PercentRankOfScalar.
		/// </summary>
		protected internal static FormulaValue NormalDistributionChoice(EvalContext context, FormulaValue result, EvalResult operand, FormulaValue x, FormulaValue significance)
		{
			if (operand is Cell)
			{
				operand = ((Cell)operand).GetCellValue();
			}
			if (operand is Range)
			{
				return PercentRankOfRange(context, result, (Range)operand, x, significance);
			}
			return PercentRankOfScalar(result, (FormulaValue)operand, x, significance);
		}
		/// <summary>
		/// Computes n!/(n − k)!, with n and k truncated toward zero by DoubleToInt, and requires 0
		/// ≤ k ≤ n, else Num. Both factorials are accumulated as doubles, so n = 5, k = 2 gives
		/// 120/6 = 20. From n = 171 on, the numerator reaches infinity and the result is Num.
		/// </summary>
		protected internal static FormulaValue Permutations(FormulaValue result, FormulaValue number, FormulaValue chosen)
		{
			try
			{
				if (number.IsError())
				{
					throw number.GetError();
				}
				if (number.GetKind() == 4)
				{
					throw EvalException.Value;
				}
				if (chosen.IsError())
				{
					throw chosen.GetError();
				}
				if (chosen.GetKind() == 4)
				{
					throw EvalException.Value;
				}
				int n = DoubleToInt(number.GetNumber());
				int k = DoubleToInt(chosen.GetNumber());
				if (n < k || n < 0 || k < 0)
				{
					throw EvalException.Num;
				}
				int i = n;
				double numerator = 1;
				while (i > 0)
				{
					numerator *= i;
					i--;
				}
				int j = n - k;
				double denominator = 1;
				while (j > 0)
				{
					denominator *= j;
					j--;
				}
				if (double.IsInfinity(numerator))
				{
					throw EvalException.Num;
				}
				result.SetNumber(numerator / denominator);
			}
			catch (EvalException error)
			{
				result.SetError(error);
			}
			return result;
		}
		/// <summary>
		/// Uses the same cell/range/scalar dispatch as PercentileDispatch, routing to
		/// QuartileOfRange or QuartileOfScalar.
		/// </summary>
		protected internal static FormulaValue Quartile(EvalContext context, FormulaValue result, EvalResult operand, FormulaValue quart)
		{
			if (operand is Cell)
			{
				operand = ((Cell)operand).GetCellValue();
			}
			if (operand is Range)
			{
				return QuartileOfRange(context, result, (Range)operand, quart);
			}
			return QuartileOfScalar(result, (FormulaValue)operand, quart);
		}
		/// <summary>
		/// Takes the order argument from FormulaFunctions.ScratchValue2.
		/// </summary>
		protected internal static FormulaValue Rank(EvalContext context, FormulaValue result, FormulaValue value, EvalResult reference)
		{
			return RankWithOrder(context, result, value, reference, FormulaFunctions.ScratchValue2);
		}
		/// <summary>
		/// A cell reference is replaced by its value. A range goes to RankInRange, and anything
		/// else is cast to FormulaValue for RankOfScalar.
		/// </summary>
		protected internal static FormulaValue RankWithOrder(EvalContext context, FormulaValue result, FormulaValue value, EvalResult reference, FormulaValue order)
		{
			if (reference is Cell)
			{
				reference = ((Cell)reference).GetCellValue();
			}
			if (reference is Range)
			{
				return RankInRange(context, result, value, (Range)reference, order);
			}
			return RankOfScalar(result, value, (FormulaValue)reference, order);
		}
		/// <summary>
		/// Squares the same correlation that CorrelationCoefficient computes, and reports a NaN
		/// square as DivideByZero.
		/// </summary>
		public static FormulaValue RSquared(EvalContext context, FormulaValue result, EvalResult first, EvalResult second)
		{
			OperandList xValues = context.CollectOperands(new EvalResult[] { second });
			OperandList yValues = context.CollectOperands(new EvalResult[] { first });
			int xCount = xValues.Count();
			int yCount = yValues.Count();
			try
			{
				if (xCount != yCount)
				{
					throw EvalException.NotAvailable;
				}
				double sumX = 0;
				double sumXX = 0;
				double sumY = 0;
				double sumXY = 0;
				double sumYY = 0;
				double n = 0;
				for (int i = 0; i < xCount; i++)
				{
					FormulaValue xValue = xValues.GetValue(i);
					FormulaValue yValue = yValues.GetValue(i);
					if (IsNumeric(xValue) && IsNumeric(yValue))
					{
						double x = xValue.GetNumber();
						double y = yValue.GetNumber();
						sumX += x;
						sumXX += x * x;
						sumY += y;
						sumYY += y * y;
						sumXY += x * y;
						n += 1;
					}
				}
				double correlation = (n * sumXY - sumX * sumY) / Math.Sqrt((n * sumXX - sumX * sumX) * (n * sumYY - sumY * sumY));
				double squared = correlation * correlation;
				if (double.IsNaN(squared))
				{
					result.SetError(EvalException.DivideByZero);
				}
				else
				{
					result.SetNumber(squared);
				}
			}
			catch (EvalException error)
			{
				result.SetError(error);
			}
			return result;
		}
		/// <summary>
		/// Least-squares slope (nΣxy − ΣxΣy)/(nΣx² − (Σx)²) over the pairs where both values pass
		/// IsNumeric. The list lengths must match, else NotAvailable. The Forecast example data
		/// gives 2.
		/// </summary>
		public static FormulaValue Slope(EvalContext context, FormulaValue result, EvalResult knownY, EvalResult knownX)
		{
			OperandList xValues = context.CollectOperands(new EvalResult[] { knownX });
			OperandList yValues = context.CollectOperands(new EvalResult[] { knownY });
			int xCount = xValues.Count();
			int yCount = yValues.Count();
			try
			{
				if (xCount != yCount)
				{
					throw EvalException.NotAvailable;
				}
				double sumX = 0;
				double sumXX = 0;
				double sumY = 0;
				double sumXY = 0;
				double n = 0;
				for (int i = 0; i < xCount; i++)
				{
					FormulaValue xValue = xValues.GetValue(i);
					FormulaValue yValue = yValues.GetValue(i);
					if (IsNumeric(xValue) && IsNumeric(yValue))
					{
						double x = xValue.GetNumber();
						double y = yValue.GetNumber();
						sumX += x;
						sumXX += x * x;
						sumY += y;
						sumXY += x * y;
						n += 1;
					}
				}
				double slope = (n * sumXY - sumX * sumY) / (n * sumXX - sumX * sumX);
				if (double.IsNaN(slope))
				{
					result.SetError(EvalException.DivideByZero);
				}
				else
				{
					result.SetNumber(slope);
				}
			}
			catch (EvalException error)
			{
				result.SetError(error);
			}
			return result;
		}
		/// <summary>
		/// Mirror of PercentileInclusive with largest = false, so it returns the k-th smallest
		/// number using floor(k).
		/// </summary>
		protected internal static FormulaValue PercentileExclusive(EvalContext context, FormulaValue result, EvalResult operand, FormulaValue position)
		{
			Range range;
			if (operand is Cell)
			{
				range = new Range((Cell)operand, (Cell)operand);
			}
			else if (operand is Range)
			{
				range = (Range)operand;
			}
			else
			{
				result.SetError(EvalException.Reference);
				return result;
			}
			return KthValue(context, result, range, position, false);
		}
		/// <summary>
		/// Takes the square root of SampleVariance when that produced no error; an error result is
		/// returned unchanged. An EvalException from the square-root step is swallowed, leaving
		/// result as it stood.
		/// </summary>
		protected internal static FormulaValue SampleStandardDeviation(EvalContext context, FormulaValue result, ICellContent[] arguments)
		{
			result = SampleVariance(context, result, arguments);
			try
			{
				if (!result.IsError())
				{
					result.SetNumber(Math.Sqrt(result.GetNumber()));
				}
			}
			catch (EvalException)
			{
			}
			return result;
		}
		/// <summary>
		/// Square root of VarianceA, following the same pattern as SampleStandardDeviation.
		/// </summary>
		protected internal static FormulaValue StandardDeviationCase(EvalContext context, FormulaValue result, ICellContent[] arguments)
		{
			result = VarianceA(context, result, arguments);
			try
			{
				if (!result.IsError())
				{
					result.SetNumber(Math.Sqrt(result.GetNumber()));
				}
			}
			catch (EvalException)
			{
			}
			return result;
		}
		/// <summary>
		/// Square root of VarianceP, following the same pattern as SampleStandardDeviation.
		/// </summary>
		protected internal static FormulaValue PopulationStandardDeviation(EvalContext context, FormulaValue result, ICellContent[] arguments)
		{
			result = VarianceP(context, result, arguments);
			try
			{
				if (!result.IsError())
				{
					result.SetNumber(Math.Sqrt(result.GetNumber()));
				}
			}
			catch (EvalException)
			{
			}
			return result;
		}
		/// <summary>
		/// Returns the square root of the VariancePA result, following the same pattern as the
		/// other wrappers.
		/// </summary>
		protected internal static FormulaValue PopulationVariance(EvalContext context, FormulaValue result, ICellContent[] arguments)
		{
			result = VariancePA(context, result, arguments);
			try
			{
				if (!result.IsError())
				{
					result.SetNumber(Math.Sqrt(result.GetNumber()));
				}
			}
			catch (EvalException)
			{
			}
			return result;
		}
		/// <summary>
		/// Standard error built from the same pairwise sums as CorrelationCoefficient. The list
		/// lengths must match, else NotAvailable.
		/// </summary>
		public static FormulaValue StandardErrorEstimate(EvalContext context, FormulaValue result, EvalResult knownY, EvalResult knownX)
		{
			OperandList xValues = context.CollectOperands(new EvalResult[] { knownX });
			OperandList yValues = context.CollectOperands(new EvalResult[] { knownY });
			int xCount = xValues.Count();
			int yCount = yValues.Count();
			try
			{
				if (xCount != yCount)
				{
					throw EvalException.NotAvailable;
				}
				double sumX = 0;
				double sumXX = 0;
				double sumY = 0;
				double sumXY = 0;
				double sumYY = 0;
				double n = 0;
				for (int i = 0; i < xCount; i++)
				{
					FormulaValue xValue = xValues.GetValue(i);
					FormulaValue yValue = yValues.GetValue(i);
					if (IsNumeric(xValue) && IsNumeric(yValue))
					{
						double x = xValue.GetNumber();
						double y = yValue.GetNumber();
						sumX += x;
						sumXX += x * x;
						sumY += y;
						sumYY += y * y;
						sumXY += x * y;
						n += 1;
					}
				}
				// Computes sqrt((nΣy² − (Σy)² − (nΣxy − ΣxΣy)²/(nΣx² − (Σx)²)) / (n(n − 2))).
				// Example: the exact line (1,2), (2,4), (3,6) gives 24 − 144/6 = 0, so the result
				// is 0. With n ≤ 2 the leading factor is infinite or negative, and any NaN that
				// results becomes DivideByZero.
				double error = Math.Sqrt(1 / (n * (n - 2)) * (n * sumYY - sumY * sumY - (n * sumXY - sumX * sumY) * (n * sumXY - sumX * sumY) / (n * sumXX - sumX * sumX)));
				if (double.IsNaN(error))
				{
					result.SetError(EvalException.DivideByZero);
				}
				else
				{
					result.SetNumber(error);
				}
			}
			catch (EvalException error)
			{
				result.SetError(error);
			}
			return result;
		}
		/// <summary>
		/// Picks an aggregate by the truncated function number. 1–6 call MathFunctions Sum,
		/// Average, Min, Product, Count and SumProduct; 7 and 8 call the two deviation wrappers; 9
		/// calls MathFunctions.Variance; 10 calls SampleVariance; and 11 calls VarianceP. Any other
		/// number gives NotAvailable. Example: 2.9 truncates to 2 and calls Average.
		/// </summary>
		protected internal static FormulaValue ProbabilityOfSwitch(EvalContext context, FormulaValue result, FormulaValue function, ICellContent[] arguments)
		{
			try
			{
				double functionNumber = function.ToNumber();
				switch (DoubleToInt(functionNumber))
				{
				case 1:
					return MathFunctions.Sum(context, result, arguments);
				case 2:
					return MathFunctions.Average(context, result, arguments);
				case 3:
					return MathFunctions.Min(context, result, arguments);
				case 4:
					return MathFunctions.Product(context, result, arguments);
				case 5:
					return MathFunctions.Count(context, result, arguments);
				case 6:
					return MathFunctions.SumProduct(context, result, arguments);
				case 7:
					return SampleStandardDeviation(context, result, arguments);
				case 8:
					return PopulationStandardDeviation(context, result, arguments);
				case 9:
					return MathFunctions.Variance(context, result, arguments);
				case 10:
					return SampleVariance(context, result, arguments);
				case 11:
					return VarianceP(context, result, arguments);
				default:
					result.SetError(EvalException.NotAvailable);
					break;
				}
			}
			catch (EvalException error)
			{
				result.SetError(error);
			}
			return result;
		}
		/// <summary>
		/// Checks x, degrees and tails in that order, floors degrees and tails, and requires
		/// degrees ≥ 1 and tails of 1 or 2. One tail is 0.5·IncompleteBeta(d/(d + x²), d/2, 0.5),
		/// and two tails doubles it. Example: x = 0 makes the first argument 1, which
		/// IncompleteBeta maps to 1, so one tail gives 0.5 and two tails give 1.
		/// </summary>
		protected internal static FormulaValue ChiSquareDistribution(FormulaValue result, FormulaValue x, FormulaValue degreesOfFreedom, FormulaValue tails)
		{
			try
			{
				if (x.IsError())
				{
					throw x.GetError();
				}
				if (x.GetKind() == 4)
				{
					throw EvalException.Value;
				}
				if (degreesOfFreedom.IsError())
				{
					throw degreesOfFreedom.GetError();
				}
				if (degreesOfFreedom.GetKind() == 4)
				{
					throw EvalException.Value;
				}
				if (tails.IsError())
				{
					throw tails.GetError();
				}
				if (tails.GetKind() == 4)
				{
					throw EvalException.Value;
				}
				double value = x.GetNumber();
				int degrees = DoubleToInt(Math.Floor(degreesOfFreedom.GetNumber()));
				int tailCount = DoubleToInt(Math.Floor(tails.GetNumber()));
				if (degrees < 1 || tailCount != 1 && tailCount != 2)
				{
					throw EvalException.Num;
				}
				double oneTail = 0.5 * IncompleteBeta(degrees / (degrees + value * value), degrees / 2d, 0.5);
				result.SetNumber(tailCount != 1 ? 2d * oneTail : oneTail);
			}
			catch (EvalException error)
			{
				result.SetError(error);
			}
			return result;
		}
		/// <summary>
		/// Only two range operands are accepted; any other combination sets NotAvailable.
		/// </summary>
		protected internal static FormulaValue TTest(EvalContext context, FormulaValue result, EvalResult first, EvalResult second, FormulaValue tails, FormulaValue type)
		{
			if (first is Range && second is Range)
			{
				return TTestRanges(context, result, (Range)first, (Range)second, tails, type);
			}
			result.SetError(EvalException.NotAvailable);
			return result;
		}
		/// <summary>
		/// Sums the squared differences between each kind-2 operand and the number returned by
		/// MathFunctions.Sum over the same arguments, then divides by count − 1. An error operand
		/// is rethrown, an overflowed sum gives Num, and fewer than two numbers give DivideByZero.
		/// </summary>
		protected internal static FormulaValue SampleVariance(EvalContext context, FormulaValue result, ICellContent[] arguments)
		{
			OperandList values = context.CollectOperands(arguments);
			int size = values.Count();
			double sumSquares = 0;
			int count = 0;
			try
			{
				double mean = MathFunctions.Sum(context, result, arguments).GetNumber();
				for (int i = 0; i < size; i++)
				{
					FormulaValue value = values.GetValue(i);
					if (value.IsError())
					{
						throw value.GetError();
					}
					if (value.GetKind() == 2)
					{
						double deviation = value.GetNumber();
						deviation -= mean;
						sumSquares += deviation * deviation;
						count++;
					}
				}
				if (double.IsInfinity(sumSquares))
				{
					throw EvalException.Num;
				}
				if (count < 2)
				{
					result.SetError(EvalException.DivideByZero);
				}
				else
				{
					result.SetNumber(sumSquares / (count - 1));
				}
			}
			catch (EvalException error)
			{
				result.SetError(error);
			}
			return result;
		}
		/// <summary>
		/// Divides by count − 1 with countAll set, so operand selection follows
		/// AggregateFunctions.IsCountable with true.
		/// </summary>
		protected internal static FormulaValue VarianceA(EvalContext context, FormulaValue result, ICellContent[] arguments)
		{
			return ComputeVariance(context, result, arguments, false, true);
		}
		/// <summary>
		/// Divides by count, with countAll cleared.
		/// </summary>
		protected internal static FormulaValue VarianceP(EvalContext context, FormulaValue result, ICellContent[] arguments)
		{
			return ComputeVariance(context, result, arguments, true, false);
		}
		/// <summary>
		/// Divides by count, with countAll set.
		/// </summary>
		protected internal static FormulaValue VariancePA(EvalContext context, FormulaValue result, ICellContent[] arguments)
		{
			return ComputeVariance(context, result, arguments, true, true);
		}
		/// <summary>
		/// Single-value case. After checking fraction and value, it requires value to be a
		/// non-empty kind-2 number and fraction in [0, 1], then copies value into result unchanged.
		/// </summary>
		static FormulaValue PercentileOfScalar(FormulaValue result, FormulaValue value, FormulaValue fraction)
		{
			try
			{
				if (fraction.IsError())
				{
					throw fraction.GetError();
				}
				if (fraction.GetKind() == 4)
				{
					throw EvalException.Value;
				}
				if (value.IsError())
				{
					throw value.GetError();
				}
				if (value.IsEmpty() || value.GetKind() != 2)
				{
					throw EvalException.Num;
				}
				double k = fraction.GetNumber();
				if (k < 0 || k > 1)
				{
					throw EvalException.Num;
				}
				result.CopyFrom(value);
			}
			catch (EvalException error)
			{
				result.SetError(error);
			}
			return result;
		}
		/// <summary>
		/// Interpolates linearly between sorted neighbours at position (count − 1)·k. Example: five
		/// numbers with k = 0.3 give position 1.2, so 0.8·values[1] + 0.2·values[2]. k = 1 lands
		/// exactly on the last index with no remainder, so values[index + 1] is read only when it
		/// exists.
		/// </summary>
		static FormulaValue PercentileOfRange(EvalContext context, FormulaValue result, Range range, FormulaValue fraction)
		{
			int size = (range.getEndRow() - range.getStartRow() + 1) * (range.getEndCol() - range.getStartCol() + 1);
			double[] values = new double[size];
			try
			{
				if (fraction.IsError())
				{
					throw fraction.GetError();
				}
				if (fraction.GetKind() == 4)
				{
					throw EvalException.Value;
				}
				double k = fraction.GetNumber();
				// fraction is validated before collecting, so an out-of-range k gives Num even
				// when the range holds an error cell.
				if (k < 0 || k > 1)
				{
					throw EvalException.Num;
				}
				int count = CollectNumbers(context, result, range, values);
				if (count == 0)
				{
					throw EvalException.Num;
				}
				Sort(values, count);
				double position = (count - 1) * k;
				int index = DoubleToInt(position);
				double remainder = position - index;
				result.SetNumber(!(remainder > 0) ? values[index] : values[index] * (1 - remainder) + values[index + 1] * remainder);
			}
			catch (EvalException error)
			{
				result.SetError(error);
			}
			return result;
		}
		/// <summary>
		/// With one value, x must equal it, else NotAvailable, and the rank is then 1. An empty
		/// significance defaults to 3 digits, and floored digits ≤ 0 give Num. Error checks run x,
		/// significance, then the value.
		/// </summary>
		static FormulaValue PercentRankOfScalar(FormulaValue result, FormulaValue arrayValue, FormulaValue x, FormulaValue significance)
		{
			try
			{
				if (x.IsError())
				{
					throw x.GetError();
				}
				if (significance.IsError())
				{
					throw significance.GetError();
				}
				if (arrayValue.IsError())
				{
					throw arrayValue.GetError();
				}
				if (x.GetKind() == 4 || significance.GetKind() == 4)
				{
					throw EvalException.Value;
				}
				if (x.IsEmpty() || x.IsBoolean())
				{
					throw EvalException.NotAvailable;
				}
				int digits = DoubleToInt(Math.Floor(!significance.IsEmpty() ? significance.GetNumber() : 3d));
				if (digits <= 0)
				{
					throw EvalException.Num;
				}
				if (arrayValue.GetNumber() != x.GetNumber())
				{
					throw EvalException.NotAvailable;
				}
				result.SetNumber((double)1);
			}
			catch (EvalException error)
			{
				result.SetError(error);
			}
			return result;
		}
		/// <summary>
		/// Finds where x sits among the sorted numbers and returns i/(count − 1), interpolating
		/// between neighbours, then truncates to the requested number of decimal digits.
		/// </summary>
		static FormulaValue PercentRankOfRange(EvalContext context, FormulaValue result, Range range, FormulaValue x, FormulaValue significance)
		{
			try
			{
				if (x.IsError())
				{
					throw x.GetError();
				}
				if (significance.IsError())
				{
					throw significance.GetError();
				}
				if (x.GetKind() == 4 || significance.GetKind() == 4)
				{
					throw EvalException.Value;
				}
				int size = (range.getEndRow() - range.getStartRow() + 1) * (range.getEndCol() - range.getStartCol() + 1);
				double[] values = new double[size];
				int count = CollectNumbers(context, result, range, values);
				if (x.IsEmpty())
				{
					throw EvalException.NotAvailable;
				}
				Sort(values, count);
				double target = x.GetNumber();
				if (count == 0)
				{
					throw EvalException.Num;
				}
				// x outside [min, max] gives NotAvailable, so at i = 0 target is never below
				// values[0] and the interpolating branch always has a previous element.
				if (target < values[0] || target > values[count - 1])
				{
					throw EvalException.NotAvailable;
				}
				int digits = DoubleToInt(Math.Floor(significance.GetNumber()));
				if (digits <= 0)
				{
					throw EvalException.Num;
				}
				// Example: numbers {1, 2, 4} with x = 3. The loop stops at i = 2, giving (1 + (3 −
				// 2)/(4 − 2))/2 = 0.75, and three digits keep floor(750)/1000 = 0.75.
				double rank = 0;
				for (int i = 0; i < count; i++)
				{
					if (target == values[i])
					{
						rank = (double)i / (double)(count - 1);
						break;
					}
					if (target < values[i])
					{
						rank = (i - 1 + (target - values[i - 1]) / (values[i] - values[i - 1])) / (count - 1);
						break;
					}
				}
				// Truncation, not rounding: with 2 digits, 0.678 becomes floor(67.8)/100 = 0.67.
				double factor = Math.Pow(10, digits);
				result.SetNumber(Math.Floor(rank * factor) / factor);
			}
			catch (EvalException error)
			{
				result.SetError(error);
			}
			return result;
		}
		/// <summary>
		/// Returns exp(−x²/2) times the shared normalDensityScale.
		/// </summary>
		static double NormalDensity(double x)
		{
			return normalDensityScale * Math.Exp(-(x * x) / 2d);
		}
		/// <summary>
		/// Returns the single number for any quart that is neither an error nor kind 4; the number
		/// inside quart is not examined. An empty or non-kind-2 value gives Num.
		/// </summary>
		static FormulaValue QuartileOfScalar(FormulaValue result, FormulaValue value, FormulaValue quart)
		{
			try
			{
				if (quart.IsError())
				{
					throw quart.GetError();
				}
				if (quart.GetKind() == 4)
				{
					throw EvalException.Value;
				}
				if (value.IsError())
				{
					throw value.GetError();
				}
				if (value.IsEmpty())
				{
					throw EvalException.Num;
				}
				if (value.GetKind() != 2)
				{
					throw EvalException.Num;
				}
				result.SetNumber(value.GetNumber());
			}
			catch (EvalException error)
			{
				result.SetError(error);
			}
			return result;
		}
		/// <summary>
		/// Maps the floored quart 0–4 to fractions 0, 0.25, 0.5, 0.75 and 1, with an empty quart
		/// counting as 0 and anything else giving Num. It then interpolates like PercentileOfRange.
		/// Example: four numbers with quart 1 give position 0.75, so 0.25·values[0] +
		/// 0.75·values[1].
		/// </summary>
		static FormulaValue QuartileOfRange(EvalContext context, FormulaValue result, Range range, FormulaValue quart)
		{
			try
			{
				if (quart.IsError())
				{
					throw quart.GetError();
				}
				if (quart.GetKind() == 4)
				{
					throw EvalException.Value;
				}
				int quartile = DoubleToInt(Math.Floor(quart.GetNumber()));
				int size = (range.getEndRow() - range.getStartRow() + 1) * (range.getEndCol() - range.getStartCol() + 1);
				double[] values = new double[size];
				// Cells are collected before quart is range-checked, so an error cell takes
				// precedence over an invalid quart.
				int count = CollectNumbers(context, result, range, values);
				if (quart.IsEmpty())
				{
					quartile = 0;
				}
				double fraction;
				switch (quartile)
				{
				case 0:
					fraction = 0;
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
					fraction = 1;
					break;
				default:
					throw EvalException.Num;
				}
				if (count == 0)
				{
					throw EvalException.Num;
				}
				Sort(values, count);
				double position = (count - 1) * fraction;
				int index = DoubleToInt(position);
				double remainder = position - index;
				result.SetNumber(!(remainder > 0) ? values[index] : values[index] * (1 - remainder) + values[index + 1] * remainder);
			}
			catch (EvalException error)
			{
				result.SetError(error);
			}
			return result;
		}
		/// <summary>
		/// Sorts values[low..high] inclusive in place. It partitions around the middle element,
		/// swapping pairs that sit on the wrong side, then recurses on the two parts. The checks
		/// left &lt; high and right &gt; low keep the scans inside the span. A span with high ≤ low
		/// is left untouched.
		/// </summary>
		static void QuickSort(double[] values, int low, int high)
		{
			int left = low;
			int right = high;
			if (high > low)
			{
				double pivot = values[(low + high) / 2];
				while (left <= right)
				{
					while (left < high && values[left] < pivot)
					{
						left++;
					}
					while (right > low && values[right] > pivot)
					{
						right--;
					}
					if (left <= right)
					{
						Swap(values, left, right);
						left++;
						right--;
					}
				}
				if (low < right)
				{
					QuickSort(values, low, right);
				}
				if (left < high)
				{
					QuickSort(values, left, high);
				}
			}
		}
		/// <summary>
		/// One-value reference: the rank is 1 when value equals it numerically, else NotAvailable.
		/// </summary>
		static FormulaValue RankOfScalar(FormulaValue result, FormulaValue value, FormulaValue reference, FormulaValue order)
		{
			try
			{
				if (value.IsError())
				{
					throw value.GetError();
				}
				if (value.GetKind() == 4)
				{
					throw EvalException.Value;
				}
				if (order.IsError())
				{
					throw order.GetError();
				}
				if (order.GetKind() == 4)
				{
					throw EvalException.Value;
				}
				if (value.GetNumber() != reference.GetNumber())
				{
					throw EvalException.NotAvailable;
				}
				result.SetNumber((double)1);
			}
			catch (EvalException error)
			{
				result.SetError(error);
			}
			return result;
		}
		/// <summary>
		/// 1-based rank of value among the range's numbers. Counting starts from the largest when
		/// order is empty or 0, and from the smallest otherwise. Example: {7, 1, 5, 3} sorts to {1,
		/// 3, 5, 7}, and value 5 gets rank 2 descending and rank 3 ascending. A value not found
		/// gives NotAvailable.
		/// </summary>
		static FormulaValue RankInRange(EvalContext context, FormulaValue result, FormulaValue value, Range range, FormulaValue order)
		{
			int size = (range.getEndRow() - range.getStartRow() + 1) * (range.getEndCol() - range.getStartCol() + 1);
			double[] values = new double[size];
			try
			{
				if (value.IsError())
				{
					throw value.GetError();
				}
				if (value.GetKind() == 4)
				{
					throw EvalException.Value;
				}
				if (order.IsError())
				{
					throw order.GetError();
				}
				if (order.GetKind() == 4)
				{
					throw EvalException.Value;
				}
				bool ascending;
				if (order.IsEmpty())
				{
					ascending = false;
				}
				else if (order.GetNumber() == 0)
				{
					ascending = false;
				}
				else
				{
					ascending = true;
				}
				// Cells are collected before value is tested for emptiness, so a range error takes
				// precedence.
				int count = CollectNumbers(context, result, range, values);
				if (value.IsEmpty())
				{
					throw EvalException.NotAvailable;
				}
				Sort(values, count);
				double target = value.GetNumber();
				int rank = 1;
				if (!ascending)
				{
					while (rank <= count && values[count - rank] != target)
					{
						rank++;
					}
				}
				else
				{
					while (rank <= count && values[rank - 1] != target)
					{
						rank++;
					}
				}
				if (rank > count)
				{
					throw EvalException.NotAvailable;
				}
				result.SetNumber((double)rank);
			}
			catch (EvalException error)
			{
				result.SetError(error);
			}
			return result;
		}
		/// <summary>
		/// Sorts every slot of the array.
		/// </summary>
		static void Sort(double[] values)
		{
			Sort(values, values.Length);
		}
		/// <summary>
		/// Sorts only values[0..count − 1], which is why callers pass the filled count for
		/// range-sized arrays. A count of 0 becomes QuickSort(0, −1), which does nothing.
		/// </summary>
		static void Sort(double[] values, int count)
		{
			QuickSort(values, 0, count - 1);
		}
		static void Swap(double[] values, int first, int second)
		{
			double temp = values[first];
			values[first] = values[second];
			values[second] = temp;
		}
		/// <summary>
		/// Horner evaluation of the sum of coefficients[i]·x^i for i = 0..degree, so the array
		/// needs degree + 1 entries. Example: {1, 2, 3} with degree 2 and x = 2 runs 3 → 2 + 3·2 =
		/// 8 → 1 + 8·2 = 17.
		/// </summary>
		static double EvaluatePolynomial(double[] coefficients, int degree, double x)
		{
			double result = coefficients[degree];
			for (int i = degree - 1; i >= 0; i--)
			{
				result = coefficients[i] + result * x;
			}
			return result;
		}
		/// <summary>
		/// Floors tails, which must be 1 or 2, and type, which must be 1, 2 or 3. It computes a t
		/// statistic and degrees of freedom for the chosen type, then converts them with the same
		/// incomplete-beta expression as ChiSquareDistribution.
		/// </summary>
		static FormulaValue TTestRanges(EvalContext context, FormulaValue result, Range firstRange, Range secondRange, FormulaValue tails, FormulaValue type)
		{
			try
			{
				if (tails.IsError())
				{
					throw tails.GetError();
				}
				if (tails.GetKind() == 4)
				{
					throw EvalException.Value;
				}
				if (type.IsError())
				{
					throw type.GetError();
				}
				if (type.GetKind() == 4)
				{
					throw EvalException.Value;
				}
				int tailCount = DoubleToInt(Math.Floor(tails.GetNumber()));
				int testType = DoubleToInt(Math.Floor(type.GetNumber()));
				if (tailCount != 1 && tailCount != 2 || testType != 1 && testType != 2 && testType != 3)
				{
					throw EvalException.Num;
				}
				int firstSize = (firstRange.getEndRow() - firstRange.getStartRow() + 1) * (firstRange.getEndCol() - firstRange.getStartCol() + 1);
				int secondSize = (secondRange.getEndRow() - secondRange.getStartRow() + 1) * (secondRange.getEndCol() - secondRange.getStartCol() + 1);
				double t = 0;
				double degrees = 0;
				// Type 1 pairs the two ranges cell by cell and needs equal cell counts, else
				// NotAvailable. Only positions where both values have kind 2 are used. t comes
				// from the two sums and the sum of squared differences, with n − 1 degrees of
				// freedom.
				if (testType == 1)
				{
					if (firstSize != secondSize)
					{
						throw EvalException.NotAvailable;
					}
					FormulaValue[] firstValues = CollectValues(context, result, firstRange);
					FormulaValue[] secondValues = CollectValues(context, result, secondRange);
					double firstSum = 0;
					double secondSum = 0;
					double squaredDifferences = 0;
					double n = 0;
					for (int i = 0; i < firstSize; i++)
					{
						if (firstValues[i].GetKind() == 2 && secondValues[i].GetKind() == 2)
						{
							double x = firstValues[i].GetNumber();
							double y = secondValues[i].GetNumber();
							firstSum += x;
							secondSum += y;
							squaredDifferences += (x - y) * (x - y);
							n += 1;
						}
					}
					t = Math.Sqrt(n - 1) * Math.Abs(firstSum - secondSum) / Math.Sqrt(n * squaredDifferences - (firstSum - secondSum) * (firstSum - secondSum));
					degrees = n - 1;
				}
				else if (testType == 2 || testType == 3)
				{
					// Types 2 and 3 treat the ranges independently and use only each range's
					// numbers, so the sizes may differ.
					double[] firstNumbers = new double[firstSize];
					double[] secondNumbers = new double[secondSize];
					int firstCount = CollectNumbers(context, result, firstRange, firstNumbers);
					int secondCount = CollectNumbers(context, result, secondRange, secondNumbers);
					double firstSum = 0;
					double firstSquares = 0;
					double secondSum = 0;
					double secondSquares = 0;
					for (int i = 0; i < firstCount; i++)
					{
						firstSum += firstNumbers[i];
						firstSquares += firstNumbers[i] * firstNumbers[i];
					}
					for (int i = 0; i < secondCount; i++)
					{
						secondSum += secondNumbers[i];
						secondSquares += secondNumbers[i] * secondNumbers[i];
					}
					if (testType == 2)
					{
						// Type 2 pools the two sample variances and uses n1 + n2 − 2 degrees of
						// freedom.
						double firstVariance = (firstSquares - firstSum * firstSum / firstCount) / (firstCount - 1);
						double secondVariance = (secondSquares - secondSum * secondSum / secondCount) / (secondCount - 1);
						t = Math.Abs(firstSum / firstCount - secondSum / secondCount) / Math.Sqrt((firstCount - 1) * firstVariance + (secondCount - 1) * secondVariance) * Math.Sqrt((double)firstCount * secondCount * (firstCount + secondCount - 2) / (firstCount + secondCount));
						degrees = firstCount + secondCount - 2;
					}
					else
					{
						// Type 3 divides each sample variance by its count and derives the degrees
						// of freedom from their ratio. Example: equal terms give ratio 0.5, and
						// with n1 = n2 = 10 the degrees are 1/(0.25/9 + 0.25/9) = 18.
						double firstVariance = (firstSquares - firstSum * firstSum / firstCount) / (firstCount - 1) / firstCount;
						double secondVariance = (secondSquares - secondSum * secondSum / secondCount) / (secondCount - 1) / secondCount;
						t = Math.Abs(firstSum / firstCount - secondSum / secondCount) / Math.Sqrt(firstVariance + secondVariance);
						double ratio = firstVariance / (firstVariance + secondVariance);
						degrees = 1 / (ratio * ratio / (firstCount - 1) + (1 - ratio) * (1 - ratio) / (secondCount - 1));
					}
				}
				// Two tails use the full incomplete-beta value, and one tail uses half of it.
				result.SetNumber(tailCount != 1 ? IncompleteBeta(degrees / (degrees + t * t), degrees / 2d, 0.5) : 0.5 * IncompleteBeta(degrees / (degrees + t * t), degrees / 2d, 0.5));
			}
			catch (EvalException error)
			{
				result.SetError(error);
			}
			return result;
		}
		/// <summary>
		/// Shared body of VarianceA, VarianceP and VariancePA. The mean comes from
		/// AggregateFunctions.EvaluateArguments with selector 2 and countAll.
		/// AggregateFunctions.IsCountable with the same flag decides which operands enter the sum,
		/// so the mean and the deviations use one filter. An overflowed sum gives Num.
		/// </summary>
		static FormulaValue ComputeVariance(EvalContext context, FormulaValue result, ICellContent[] arguments, bool population, bool countAll)
		{
			OperandList values = context.CollectOperands(arguments);
			int size = values.Count();
			double sumSquares = 0;
			int count = 0;
			try
			{
				FormulaValue average = AggregateFunctions.EvaluateArguments(context, result, 2, arguments, countAll);
				double mean = average.GetNumber();
				for (int i = 0; i < size; i++)
				{
					FormulaValue value = values.GetValue(i);
					if (value.IsError())
					{
						throw value.GetError();
					}
					if (AggregateFunctions.IsCountable(value, countAll))
					{
						double deviation = value.GetNumber();
						deviation -= mean;
						sumSquares += deviation * deviation;
						count++;
					}
				}
				if (double.IsInfinity(sumSquares))
				{
					throw EvalException.Num;
				}
				// population divides by count. Otherwise the divisor is count − 1, and fewer than
				// two values give DivideByZero.
				if (population)
				{
					result.SetNumber(sumSquares / count);
				}
				else if (count < 2)
				{
					result.SetError(EvalException.DivideByZero);
				}
				else
				{
					result.SetNumber(sumSquares / (count - 1));
				}
			}
			catch (EvalException error)
			{
				result.SetError(error);
			}
			return result;
		}
		/// <summary>
		/// Truncates toward zero with saturation. NaN becomes 0, values at or beyond the int limits
		/// clamp to int.MaxValue or int.MinValue, and anything else is a plain cast. Example: −2.7
		/// → −2, and 3E+09 → 2147483647.
		/// </summary>
		static int DoubleToInt(double value)
		{
			if (double.IsNaN(value))
			{
				return 0;
			}
			if (value >= int.MaxValue)
			{
				return int.MaxValue;
			}
			if (value <= int.MinValue)
			{
				return int.MinValue;
			}
			return (int)value;
		}
	}
}
