/*
 * Implements spreadsheet formula functions as static methods that read CalcValue arguments,
 * compute with System.Math or MoreMath, and write the outcome into the result object they are
 * given, which they then return. Numbers are read through RequireNumber. A FormulaError thrown
 * while reading or computing is caught and stored as the result's error, and out-of-domain inputs
 * set NumError or DivZero instead of producing NaN. Several functions build on others: Ln, Log10
 * and Log10Alias use LogBase, Truncate uses TruncateDigits, RoundUpToEven and CeilingEven use
 * FloorDigits, CountIfRange uses MatchCriteria for a single cell, and ApplyOverRange goes through
 * ApplyOverRanges to SumIfRanges. The only shared state is one Random instance, used by Rand and
 * RandBetween.
 */
using System;

namespace Spreadsheet.calc
{
	/// <summary>
	/// Functions with one or two arguments which are not built-in.
	/// Some of these functions directly implement the functions
	/// having several parameters.
	/// Every function which works on Double sets the error
	/// NumError if the value is out of the definition range.
	/// </summary>
	internal sealed class MathFunctions
	{
		/// <summary>
		/// Value that GetValueType() reports for a value stored as a number; MultipleRound and
		/// SumIfRanges compare against it.
		/// </summary>
		private const int NumberType = 2;

		/// <summary>
		/// One generator serves Rand and RandBetween for the whole process, so successive calls
		/// draw from a single sequence instead of reseeding each time.
		/// </summary>
		private static readonly Random random = new Random();

		/// <summary>
		/// Converts a double to int without overflow. NaN becomes 0, values at or beyond the int
		/// limits (including infinities) clamp to them, and anything else truncates toward zero, so
		/// 3.9 gives 3 and -3.9 gives -3.
		/// </summary>
		private static int ToInt(double value)
		{
			if (double.IsNaN(value)) {
				return 0;
			}
			if (value >= int.MaxValue) {
				return int.MaxValue;
			}
			if (value <= int.MinValue) {
				return int.MinValue;
			}
			return (int)value;
		}

		/// <summary>
		/// Same conversion for long: 1e30 gives long.MaxValue, NaN gives 0, and -7.5 gives -7.
		/// </summary>
		private static long ToLong(double value)
		{
			if (double.IsNaN(value)) {
				return 0;
			}
			if (value >= long.MaxValue) {
				return long.MaxValue;
			}
			if (value <= long.MinValue) {
				return long.MinValue;
			}
			return (long)value;
		}

		/// <summary>
		/// Acts only when the two mode flags are equal, so that their XOR is zero. It then resets
		/// the workbook and marks the reference with ValueError if it is a CalcValue. The reference
		/// is returned in every case, possibly unchanged.
		/// </summary>
		internal static Reference Recalculate(Workbook workbook, CalcValue result, Reference reference)
		{
			int i = Workbook.ModeFlagsPrimary ^ Workbook.ModeFlagsSecondary;
			if (i == 0) {
				workbook.reset();
				if (reference is CalcValue) {
					((CalcValue)reference).SetError(FormulaError.ValueError);
				}
			}
			return reference;
		}

		/// <summary>
		/// Acts only when the XOR of the two mode flags is -1, meaning every bit differs. It then
		/// sleeps 100 ms, ignores a thread interrupt, and sets the reference to 0 if it is a
		/// CalcValue.
		/// </summary>
		internal static Reference Pause(Workbook workbook, CalcValue result, Reference reference)
		{
			int i = Workbook.ModeFlagsPrimary ^ Workbook.ModeFlagsSecondary;
			if (i == - 1) {
				try {
					System.Threading.Thread.Sleep(100);
				}
				catch (System.Threading.ThreadInterruptedException) {
				}
				if (reference is CalcValue) {
					((CalcValue)reference).SetNumber(0.0);
				}
			}
			return reference;
		}

		/// <summary>
		/// Stores 1 when a satisfies the criterion built from b, and 0 otherwise. If evaluation
		/// throws FormulaError, the pair still counts as a match when a and b hold equal errors, so
		/// an error criterion can match a cell holding that same error.
		/// </summary>
		internal static CalcValue MatchCriteria(CalcValue result, CalcValue a, CalcValue b)
		{
			Criterion old = new Criterion(b);
			try {
				if (old.Evaluate(a)) {
					result.SetNumber(1.0);
				}
				else {
					result.SetNumber(0.0);
				}
			}
			catch (FormulaError) {
				if (b.IsError() && a.IsError() && b.GetError().Equals(a.GetError())) {
					result.SetNumber(1.0);
				}
				else {
					result.SetNumber(0.0);
				}
			}
			return result;
		}

		internal static CalcValue Abs(CalcValue result, CalcValue a)
		{
			try {
				double a1 = a.RequireNumber();
				result.SetNumber(System.Math.Abs(a1));
			}
			catch (FormulaError e) {
				result.SetError(e);
			}
			return result;
		}

		internal static CalcValue Acos(CalcValue result, CalcValue a)
		{
			try {
				double a1 = a.RequireNumber();
				// The domain is [-1, 1]; an input of 1.5 gives NumError rather than a NaN result.
				if (System.Math.Abs(a1) > 1) {
					result.SetError(FormulaError.NumError);
				}
				else {
					result.SetNumber(System.Math.Acos(a1));
				}
			}
			catch (FormulaError e) {
				result.SetError(e);
			}
			return result;
		}

		internal static CalcValue Acosh(CalcValue result, CalcValue a)
		{
			try {
				double d = a.RequireNumber();
				// Inverse hyperbolic cosine is defined only from 1 upward; 0.5 gives NumError.
				if (d >= 1) {
					result.SetNumber(MoreMath.acosh(d));
				}
				else {
					result.SetError(FormulaError.NumError);
				}
			}
			catch (FormulaError e) {
				result.SetError(e);
			}
			return result;
		}

		internal static CalcValue Asin(CalcValue result, CalcValue a)
		{
			try {
				double a1 = a.RequireNumber();
				if (System.Math.Abs(a1) > 1) {
					result.SetError(FormulaError.NumError);
				}
				else {
					result.SetNumber(System.Math.Asin(a1));
				}
			}
			catch (FormulaError e) {
				result.SetError(e);
			}
			return result;
		}

		internal static CalcValue Asinh(CalcValue result, CalcValue a)
		{
			try {
				double d = a.RequireNumber();
				// Inverse hyperbolic sine accepts every real number, so no range check is made.
				result.SetNumber(MoreMath.asinh(d));
			}
			catch (FormulaError e) {
				result.SetError(e);
			}
			return result;
		}

		internal static CalcValue Atan(CalcValue result, CalcValue a)
		{
			try {
				double a1 = a.RequireNumber();
				result.SetNumber(System.Math.Atan(a1));
			}
			catch (FormulaError e) {
				result.SetError(e);
			}
			return result;
		}

		internal static CalcValue Atan2(CalcValue result, CalcValue x, CalcValue y)
		{
			try {
				// Math.Atan2 takes (y, x), so the arguments are swapped here. With x=1 and y=1 the
				// result is pi/4, and with x=0 and y=1 it is pi/2.
				result.SetNumber(System.Math.Atan2(y.RequireNumber(), x.RequireNumber()));
			}
			catch (FormulaError e) {
				result.SetError(e);
			}
			return result;
		}

		internal static CalcValue Atanh(CalcValue result, CalcValue a)
		{
			try {
				double d = a.RequireNumber();
				// Both ends are excluded: an input of 1 or -1 gives NumError, because the function
				// would be infinite there.
				if (System.Math.Abs(d) >= 1) {
					result.SetError(FormulaError.NumError);
				}
				else {
					result.SetNumber(MoreMath.atanh(d));
				}
			}
			catch (FormulaError e) {
				result.SetError(e);
			}
			return result;
		}

		internal static CalcValue DispatchCode2(Workbook workbook, CalcValue result, IEvaluator[] param)
		{
			// Hands the unevaluated argument evaluators to ListProcessor with code 2. The other
			// DispatchCode methods differ only in the code they pass.
			return ListProcessor.EvaluateArguments(workbook, result, 2, param, false);
		}

		internal static CalcValue CeilingMultiple(CalcValue result, CalcValue a, CalcValue significance)
		{
			// from Excel help
			try {
				double a1 = a.RequireNumber();
				double sign = significance.RequireNumber();
				// A zero significance yields 0 rather than an error, and opposite signs give
				// NumError. Otherwise the value rounds up to a multiple: 2.5 with 1 gives 3, and
				// -2.5 with -1 gives ceil(2.5)*-1 = -3.
				if (sign == 0) {
					result.SetNumber(0.0);
				}
				else if (a1 * sign < 0) {
					result.SetError(FormulaError.NumError);
				}
				else {
					result.SetNumber(System.Math.Ceiling(a1 / sign) * sign);
				}
			}
			catch (FormulaError e) {
				result.SetError(e);
			}
			return result;
		}

		internal static CalcValue Combinations(CalcValue result, CalcValue m, CalcValue l)
		{
			try {
				int m1 = ToInt(m.RequireNumber());
				int l1 = ToInt(l.RequireNumber());
				// Both counts are truncated to int first; a negative count or more picks than
				// items gives NumError.
				if (!(m1 < l1 || m1 < 0 || l1 < 0)) {
					// Excel help
					double result1 = 1;
					double result2 = 1;
					int i;
					// The larger factor range is multiplied out, and the other part is taken as a
					// factorial. For m=5, l=2: 3 > 2, so result2 = 2! = 2, the loop multiplies 5*4
					// = 20, and 20/2 = 10. For m=5, l=3, the else branch gives 2! = 2 and 5*4 =
					// 20, which is again 10.
					if (m1 - l1 > l1) {
						result2 = MoreMath.fact(l1);
						for (i = m1; i > m1 - l1; i--) {
							result1 *= i;
						}
					}
					else {
						result2 = MoreMath.fact(m1 - l1);
						for (i = m1; i > l1; i--) {
							result1 *= i;
						}
					}
					result.SetNumber(result1 / result2);
				}
				else {
					result.SetError(FormulaError.NumError);
				}
			}
			catch (FormulaError e) {
				result.SetError(e);
			}
			return result;
		}

		internal static CalcValue Cos(CalcValue result, CalcValue a)
		{
			try {
				double a1 = a.RequireNumber();
				result.SetNumber(System.Math.Cos(a1));
			}
			catch (FormulaError e) {
				result.SetError(e);
			}
			return result;
		}

		internal static CalcValue Cosh(CalcValue result, CalcValue a)
		{
			try {
				double a1 = a.RequireNumber();
				result.SetNumber(MoreMath.cosh(a1));
			}
			catch (FormulaError e) {
				result.SetError(e);
			}
			return result;
		}

		internal static CalcValue DispatchCode3(Workbook workbook, CalcValue result, IEvaluator[] param)
		{
			return ListProcessor.EvaluateArguments(workbook, result, 3, param, false);
		}

		internal static CalcValue DispatchCode4(Workbook workbook, CalcValue result, IEvaluator[] param)
		{
			return ListProcessor.EvaluateArguments(workbook, result, 4, param, false);
		}

		internal static CalcValue DispatchCode5(Workbook workbook, CalcValue result, IEvaluator[] param)
		{
			return ListProcessor.EvaluateArguments(workbook, result, 5, param, false);
		}

		/// <summary>
		/// Counts the cells whose marked value meets the criterion, with the same error-equals rule
		/// as MatchCriteria. A single Cell delegates to MatchCriteria and gives 1 or 0. A reference
		/// that is neither Range nor Cell gives ValueError.
		/// </summary>
		internal static CalcValue CountIfRange(Workbook workbook, CalcValue result, Reference range, CalcValue criterion)
		{
			Range r = null;
			double sum;
			Worksheet sheet;
			int startCol, endCol, startRow, endRow;
			int rows, row, cols, col;

			Cell cell;
			// Excel help
			if (range is Range) {
				r = (Range)range;
			}
			else if (range is Cell) {
				cell = (Cell)range;
				return MatchCriteria(result, cell.GetMarkedValue(), criterion);
			}
			else {
				result.SetError(FormulaError.ValueError);
				return result;
			}


			sum = 0;

			// Cells are addressed by offset from the range's top-left corner on its own sheet. For
			// B2:C3 the loops visit 2 by 2 = 4 cells, row by row. GetOrCreateCell means blank
			// positions are created and their values tested too.
			sheet = workbook.GetSheetByIndex(r.getSheetIndex());
			startCol = r.getStartCol();
			endCol = r.getEndCol();
			startRow = r.getStartRow();
			endRow = r.getEndRow();
			Criterion old = new Criterion(criterion);
			for (rows = endRow - startRow, row = 0; row <= rows; row++) {
				for (cols = endCol - startCol, col = 0; col <= cols; col++) {
					CalcValue op = sheet.GetOrCreateCell(row + startRow, col + startCol).GetMarkedValue();
					try {
						if (old.Evaluate(op)) {
							sum += 1;
						}
					}
					catch (FormulaError) {
						if (criterion.IsError() && op.IsError() && criterion.GetError().Equals(op.GetError())) {
							sum += 1;
						}
					}
				}
			}
			result.SetNumber(sum);
			return result;
		}

		internal static CalcValue Degrees(CalcValue result, CalcValue a)
		{
			try {
				double a1 = a.RequireNumber();
				// Converts radians to degrees; pi gives 180.
				result.SetNumber(a1 * 180.0 / System.Math.PI);
			}
			catch (FormulaError e) {
				result.SetError(e);
			}
			return result;
		}

		internal static CalcValue RoundUpToEven(CalcValue result, CalcValue param)
		{
			try {
				// FloorDigits receives this call's result object, so x5 is that same object. The
				// value is first moved away from zero at the precision given by SharedResultD. If
				// MoreMath.mod by 2 is then nonzero, it steps one more away from zero: 3 becomes 4
				// and -3 becomes -4.
				CalcValue x5 = FloorDigits(result, param, FormulaOperators.SharedResultD);
				double x = x5.AsNumber();
				if (MoreMath.mod(x, 2.0) != 0) {
					int sgn = x > 0 ? + 1 : - 1;

					x5.SetNumber(x + sgn);
				}
				return x5;
			}
			catch (FormulaError e) {
				// A FormulaError here comes back as a new CalcValue rather than being written into
				// result.
				return new CalcValue(e);
			}
		}

		internal static CalcValue Exp(CalcValue result, CalcValue a)
		{
			try {
				double x = a.RequireNumber();
				result.SetNumber(System.Math.Exp(x));
			}
			catch (FormulaError e) {
				result.SetError(e);
			}
			return result;
		}

		internal static CalcValue Factorial(CalcValue result, CalcValue a)
		{
			try {
				double a2 = a.RequireNumber();
				// Negative input gives NumError; a non-integer non-negative value is passed to
				// MoreMath.fact as it is.
				if (a2 >= 0) {
					result.SetNumber(MoreMath.fact(a2));
				}
				else {
					result.SetError(FormulaError.NumError);
				}
			}
			catch (FormulaError e) {
				result.SetError(e);
			}
			return result;
		}

		internal static CalcValue FloorMultiple(CalcValue result, CalcValue a, CalcValue significance)
		{
			// according to help in excel
			try {
				double a1 = a.RequireNumber();
				double sign = significance.RequireNumber();
				// Unlike CeilingMultiple, a zero significance gives DivZero. With equal signs it
				// rounds down in magnitude: 2.5 with 1 gives 2, and -2.5 with -1 gives
				// floor(2.5)*-1 = -2.
				if (sign == 0) {
					result.SetError(FormulaError.DivZero);
				}
				else if (a1 * sign < 0) {
					result.SetError(FormulaError.NumError);
				}
				else {
					result.SetNumber(System.Math.Floor(a1 / sign) * sign);
				}
			}
			catch (FormulaError e) {
				result.SetError(e);
			}
			return result;
		}

		internal static CalcValue Floor(CalcValue result, CalcValue x)
		{
			// Excel help
			try {
				double a1 = x.RequireNumber();
				// Math.Floor rounds toward negative infinity, so -2.5 gives -3, not -2.
				result.SetNumber(System.Math.Floor(a1));
			}
			catch (FormulaError e) {
				result.SetError(e);
			}
			return result;
		}

		internal static CalcValue Ln(CalcValue result, CalcValue param)
		{
			// Natural logarithm: the base e is wrapped in a fresh CalcValue and passed to LogBase.
			CalcValue ef = new CalcValue(System.Math.E);
			CalcValue tmp1 = param;
			CalcValue tmp2 = ef;
			return LogBase(result, tmp1, tmp2);
		}

		internal static CalcValue Log10(CalcValue result, CalcValue param)
		{
			// The base is the shared FormulaOperators.SharedResultF value; Log10Alias passes the
			// same one.
			return LogBase(result, param, FormulaOperators.SharedResultF);
		}

		internal static CalcValue LogBase(CalcValue result, CalcValue a, CalcValue b)
		{
			// Excel help
			try {
				double x = a.RequireNumber();
				double x2 = b.RequireNumber();
				// Both the number and the base must be positive. Base 1 has a logarithm of 0 and
				// would divide by zero, so it gets DivZero. LogBase(8, 2) gives ln 8 / ln 2 = 3.
				if (x <= 0 || x2 <= 0) {
					result.SetError(FormulaError.NumError);
				}
				else if (x2 == 1) {
					result.SetError(FormulaError.DivZero);
				}
				else {
					result.SetNumber(System.Math.Log(x) / System.Math.Log(x2));
				}
			}
			catch (FormulaError e) {
				result.SetError(e);
			}
			return result;
		}

		internal static CalcValue Log10Alias(CalcValue result, CalcValue param)
		{
			return LogBase(result, param, FormulaOperators.SharedResultF);
		}

		internal static CalcValue DispatchCode6(Workbook workbook, CalcValue result, IEvaluator[] param)
		{
			return ListProcessor.EvaluateArguments(workbook, result, 6, param, false);
		}

		internal static CalcValue DispatchCode7(Workbook workbook, CalcValue result, IEvaluator[] param)
		{
			return ListProcessor.EvaluateArguments(workbook, result, 7, param, false);
		}

		internal static CalcValue Mod(CalcValue result, CalcValue a, CalcValue b)
		{
			try {
				// A zero divisor is caught here, before MoreMath.mod, and the divisor is read
				// again for the division itself.
				if (b.RequireNumber() == 0) {
					result.SetError(FormulaError.DivZero);
				}
				else {
					result.SetNumber(MoreMath.mod(a.RequireNumber(), b.RequireNumber()));
				}
			}
			catch (FormulaError e) {
				result.SetError(e);
			}
			return result;
		}

		internal static CalcValue MultipleRound(CalcValue result, CalcValue a, CalcValue n)
		{
			// According to the help in Excel
			try {
				// Only values already of number type are accepted here, so text that RequireNumber
				// could convert is rejected with ValueError.
				if (a.GetValueType() != NumberType || n.GetValueType() != NumberType) {
					result.SetError(FormulaError.ValueError);
					return result;
				}
				double x = a.RequireNumber();
				double x2 = n.RequireNumber();
				int sjl = 1;
				// A zero value or a zero multiple yields 0 before the sign test, so MROUND-style
				// input of 0 with -3 gives 0, not NumError.
				if (x2 == 0 || x == 0) {
					result.SetNumber(0.0);
					return result;
				}
				if (x > 0 && x2 < 0 || x < 0 && x2 > 0) {
					result.SetError(FormulaError.NumError);
					return result;
				}
				// Negative pairs are mirrored to positive, and the sign is restored at the end
				// through sjl.
				if (x < 0) {
					sjl = - 1;
					x = - x;
					x2 = - x2;
				}
				// n1 is the truncated quotient, mod the remainder and aa the lower multiple. If
				// the remainder, plus a tiny tolerance, reaches half the multiple, aa steps up one
				// multiple. With 10 and 3: n1=3, mod=1 < 1.5, giving 9. With 11 and 3: mod=2 ≥
				// 1.5, giving 12. With -11 and -3 the result is -12.
				long n1 = ToLong(x / x2);
				double mod = x - n1 * x2;
				double aa = x - mod;
				double bb = 0.0000000000000010;
				if (mod + bb >= x2 / 2) {
					aa += x2;
				}
				result.SetNumber(aa * sjl);
			}
			catch (FormulaError e) {
				result.SetError(e);
			}
			return result;
		}

		internal static CalcValue CeilingEven(CalcValue result, CalcValue param)
		{
			try {
				// result is replaced by FloorDigits' return value, which moves the input away from
				// zero at the SharedResultD precision and is then truncated to int. An even
				// outcome is moved one further from zero: 4 becomes 5, -4 becomes -5, and 0
				// becomes 1.
				result = FloorDigits(result, param, FormulaOperators.SharedResultD);
				int x5 = ToInt(result.AsNumber());
				if (MoreMath.mod(x5, 2.0) == 0) {
					int sgn = x5 < 0 ? - 1 : + 1;
					result.SetNumber(x5 + sgn);
				}
			}
			catch (FormulaError e) {
				result.SetError(e);
			}
			return result;
		}

		internal static CalcValue Pi(CalcValue result)
		{
			result.SetNumber(System.Math.PI);
			return result;
		}

		internal static CalcValue IfFunction(CalcValue result, CalcValue m, CalcValue l)
		{
			// Passes both operands unchanged to FormulaOperators.PowerNumbers, which fills and
			// returns result.
			return FormulaOperators.PowerNumbers(result, m, l);
		}

		internal static CalcValue DispatchCode8(Workbook workbook, CalcValue result, IEvaluator[] param)
		{
			return ListProcessor.EvaluateArguments(workbook, result, 8, param, false);
		}

		internal static CalcValue Radians(CalcValue result, CalcValue param)
		{
			try {
				double rad = param.RequireNumber();
				// Converts degrees to radians; 180 gives pi.
				result.SetNumber(rad * System.Math.PI / 180);
			}
			catch (FormulaError e) {
				result.SetError(e);
			}
			return result;
		}

		internal static CalcValue Rand(CalcValue result)
		{
			// NextDouble yields a value in [0, 1), so 1 is never returned.
			result.SetNumber(random.NextDouble());
			return result;
		}

		internal static CalcValue RandBetween(CalcValue result, CalcValue a, CalcValue b)
		{
			// Excel help
			try {
				// Both bounds are truncated to int first, so 1.9 and 6.2 act as 1 and 6. A lower
				// bound above the upper gives NumError.
				int a1 = ToInt(a.RequireNumber());
				int b1 = ToInt(b.RequireNumber());
				if (a1 > b1) {
					result.SetError(FormulaError.NumError);
				}
				else {
					// There are b1-a1+1 possible integers. Scaling a [0, 1) draw by that count and
					// flooring picks one of them, so 1 to 6 yields each of 1..6, and equal bounds
					// always yield that bound.
					double val = a1 + System.Math.Floor((b1 + 1.0 - a1) * random.NextDouble());
					result.SetNumber(val);
				}
			}
			catch (FormulaError e) {
				result.SetError(e);
			}
			return result;
		}

		internal static CalcValue Round(CalcValue result, CalcValue param1, CalcValue param2)
		{
			try {
				double num = param1.RequireNumber();
				double digits = param2.RequireNumber();
				// The digit count is truncated to int before MoreMath.round, so 2.7 digits acts as
				// 2.
				result.SetNumber(MoreMath.round(num, ToInt(digits)));
			}
			catch (FormulaError e) {
				result.SetError(e);
			}
			return result;
		}

		internal static CalcValue CeilingDigits(CalcValue result, CalcValue param1, CalcValue param2)
		{
			// Excel help
			try {
				double x = param1.RequireNumber();
				double n = param2.RequireNumber();
				// Scales by 10^n, truncates toward zero and scales back. 3.14159 with n=2 gives
				// 314.159, then 314, then 3.14. -3.149 gives -3.14. A negative n works on the left
				// of the point: 1234 with n=-2 gives 1200.
				x *= System.Math.Pow(10, n);
				x = x > 0 ? System.Math.Floor(x) : System.Math.Ceiling(x);
				x /= System.Math.Pow(10, n);
				result.SetNumber(x);
			}
			catch (FormulaError e) {
				result.SetError(e);
			}
			return result;
		}

		internal static CalcValue FloorDigits(CalcValue result, CalcValue param1, CalcValue param2)
		{
			// Excel help
			try {
				double x = param1.RequireNumber();
				double n = param2.RequireNumber();
				// The mirror of CeilingDigits: it rounds away from zero. 3.141 with n=2 gives
				// 314.1, then 315, then 3.15, and -3.141 gives -3.15.
				x *= System.Math.Pow(10, n);
				x = x > 0 ? System.Math.Ceiling(x) : System.Math.Floor(x);
				x /= System.Math.Pow(10, n);
				result.SetNumber(x);
			}
			catch (FormulaError e) {
				result.SetError(e);
			}
			return result;
		}

		internal static CalcValue Sign(CalcValue result, CalcValue param)
		{
			try {
				double x = param.RequireNumber();
				double num = x;
				// NaN fails both comparisons and falls through to 0.
				if (num > 0) {
					result.SetNumber(1.0);
				}
				else if (num < 0) {
					result.SetNumber(- 1);
				}
				else {
					result.SetNumber(0.0);
				}
			}
			catch (FormulaError e) {
				result.SetError(e);
			}
			return result;
		}

		internal static CalcValue Sin(CalcValue result, CalcValue a)
		{
			try {
				double a1 = a.RequireNumber();
				result.SetNumber(System.Math.Sin(a1));
			}
			catch (FormulaError e) {
				result.SetError(e);
			}
			return result;
		}

		internal static CalcValue Sinh(CalcValue result, CalcValue a)
		{
			try {
				double x = a.RequireNumber();
				result.SetNumber(MoreMath.sinh(x));
			}
			catch (FormulaError e) {
				result.SetError(e);
			}
			return result;
		}

		internal static CalcValue Sqrt(CalcValue result, CalcValue a)
		{
			try {
				double x = a.RequireNumber();
				// Negative input gives NumError instead of the NaN that Math.Sqrt would return.
				if (x < 0) {
					result.SetError(FormulaError.NumError);
				}
				else {
					result.SetNumber(System.Math.Sqrt(x));
				}
			}
			catch (FormulaError e) {
				result.SetError(e);
			}
			return result;
		}

		internal static CalcValue DispatchCode9(Workbook workbook, CalcValue result, IEvaluator[] param)
		{
			return ListProcessor.EvaluateArguments(workbook, result, 9, param, false);
		}

		internal static CalcValue ApplyOverRange(Workbook workbook, CalcValue result, Reference range, Reference criterion)
		{
			// The tested range is also the summed range, so matching cells add their own values.
			return ApplyOverRanges(workbook, result, range, criterion, range);
		}

		internal static CalcValue ApplyOverRanges(Workbook workbook, CalcValue result, Reference range, Reference criterion, Reference sumRange)
		{
			// A single cell is widened to a one-cell Range so that SumIfRanges only ever sees
			// ranges; any other shape of arguments gives NumError.
			if (sumRange is Cell) {
				Range r = new Range((Cell)sumRange, (Cell)sumRange);
				sumRange = r;
			}
			if (range is Cell) {
				Range r = new Range((Cell)range, (Cell)range);
				range = r;
			}
			// The criterion must be a single CalcValue; a Range passed as the criterion falls
			// through to NumError.
			if (range is Range && criterion is CalcValue && sumRange is Range) {
				return SumIfRanges(workbook, result, (Range)range, (CalcValue)criterion, (Range)sumRange);
			}
			result.SetError(FormulaError.NumError);
			return result;
		}

		internal static CalcValue DispatchCode10(Workbook workbook, CalcValue result, IEvaluator[] param)
		{
			return ListProcessor.EvaluateArguments(workbook, result, 10, param, false);
		}

		internal static CalcValue Tan(CalcValue result, CalcValue a)
		{
			try {
				double a1 = a.RequireNumber();
				result.SetNumber(System.Math.Tan(a1));
			}
			catch (FormulaError e) {
				result.SetError(e);
			}
			return result;
		}

		internal static CalcValue Tanh(CalcValue result, CalcValue a)
		{
			try {
				double x = a.RequireNumber();
				result.SetNumber(MoreMath.tanh(x));
			}
			catch (FormulaError e) {
				result.SetError(e);
			}
			return result;
		}

		internal static CalcValue Truncate(CalcValue result, CalcValue param)
		{
			// Truncates to the precision set by the shared SharedResultD digit count.
			return TruncateDigits(result, param, FormulaOperators.SharedResultD);
		}

		internal static CalcValue TruncateDigits(CalcValue result, CalcValue param1, CalcValue param2)
		{
			try {
				double num = param1.RequireNumber();
				double digits = param2.RequireNumber();
				// Scales by 10^digits, cuts the fraction through ToLong (toward zero, clamped to
				// the long limits) and scales back. 3.789 with 1 digit gives 37.89, then 37, then
				// 3.7, and -3.789 gives -3.7.
				num *= System.Math.Pow(10, digits);
				num = ToLong(num);
				num /= System.Math.Pow(10, digits);
				result.SetNumber(num);
			}
			catch (FormulaError e) {
				result.SetError(e);
			}
			return result;
		}

		/// <summary>
		/// Sums the numbers of rangeB whose counterparts in rangeA match
		/// the criterion operandA. An error value met in rangeB is returned
		/// as it is; otherwise the sum is stored in the result.
		/// </summary>
		internal static CalcValue SumIfRanges(Workbook workbook, CalcValue result, Range rangeA, CalcValue operandA, Range rangeB)
		{
			double sum = 0;
			Worksheet sh = workbook.GetSheetByIndex(rangeA.getSheetIndex());
			int startColA = rangeA.getStartCol();
			int endColA = rangeA.getEndCol();
			int startRowA = rangeA.getStartRow();
			int endRowA = rangeA.getEndRow();
			// rangeB supplies only its sheet and top-left corner. Each rangeA cell at offset (r0,
			// c0) is paired with the cell at the same offset from rangeB's start, so rangeB's own
			// extent is not used.
			Worksheet sheetB = workbook.GetSheetByIndex(rangeB.getSheetIndex());
			int startColB = rangeB.getStartCol();
			int startRowB = rangeB.getStartRow();
			Criterion old = new Criterion(operandA);
			// An error criterion ends the call at once with that error, before any cell is read.
			if (operandA.IsError()) {
				result.SetError(operandA.GetError());
				return result;
			}
			for (int i = endRowA - startRowA, r0 = 0; r0 <= i; r0++) {
				for (int j = endColA - startColA, c0 = 0; c0 <= j; c0++) {
					CalcValue op = sh.GetOrCreateCell(r0 + startRowA, c0 + startColA).GetMarkedValue();
					// A FormulaError while matching or reading drops just this pair, with no
					// error-equals rule as in CountIfRange.
					try {
						if (old.Evaluate(op) == false) continue;

						CalcValue val = sheetB.GetOrCreateCell(r0 + startRowB, c0 + startColB).GetMarkedValue();
						// An error in a paired cell aborts the whole sum, and that cell's value
						// object is returned in place of result.
						if (val.IsError())
							return val;

						// Only values of number type are added; text and other types in matched
						// cells are skipped.
						if (val.GetValueType() == NumberType) {
							double x = val.AsNumber();
							sum += x;
						}
					} catch (FormulaError) {}
				}
			}
			result.SetNumber(sum);
			return result;
		}
	}

}
