/*
 * Implements spreadsheet financial functions: loan and annuity values, interest rates, rates of
 * return and depreciation. Each entry point reads its arguments with RequireNumber, computes,
 * writes a number or a FormulaError into the caller's result object and returns that same object.
 * A FormulaError thrown while reading an argument is caught and stored in result rather than
 * propagated. Shorter overloads only fill in default arguments and delegate to the longest one.
 * The private helpers for growth, annuity, payment and per-period interest are shared by the
 * payment, value and portion functions. Cumulative depreciation and the modified rate of return
 * call other entry points, reusing result as scratch space.
 */
using System;
using System.Collections.Generic;

namespace Spreadsheet.calc
{
	internal sealed class FinancialCalculator
	{
		/// <summary>
		/// Compared with GetValueType when scanning evaluated ranges, so that only items of this
		/// type are taken as cash flows.
		/// </summary>
		private const sbyte NumberType = 2;

		/// <summary>
		/// Clamps to the int range and maps NaN to 0; otherwise the cast truncates toward zero, so
		/// 2.9 gives 2, -2.9 gives -2 and 1e12 gives int.MaxValue.
		/// </summary>
		private static int ToInt(double value)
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
		/// <summary>
		/// Divides by rate, so callers handle a zero rate before reaching here. For rate 0.1 and 2
		/// periods this is (1.21 - 1) / 0.1 = 2.1.
		/// </summary>
		private static double AnnuityFactor(double rate, double periods)
		{
			return (Math.Pow(1 + rate, periods) - 1) / rate;
		}
		/// <summary>
		/// Level payment that balances the present and future values; type 1 scales the divisor by
		/// (1 + rate) for payments at period start. For rate 0.1, 2 periods, present value 100 and
		/// future value 0: growth 1.21, annuity 2.1, payment -121 / 2.1 ≈ -57.62. At a zero rate,
		/// present value 100 over 4 periods gives -25.
		/// </summary>
		private static double ComputePayment(double rate, double periods, double presentValue, double futureValue, int type)
		{
			if (rate == 0)
			{
				return -(presentValue + futureValue) / periods;
			}
			double growth = GrowthFactor(rate, periods);
			double annuity = AnnuityFactor(rate, periods);
			return (-presentValue * growth - futureValue) / ((1 + rate * type) * annuity);
		}
		/// <summary>
		/// Balance after compounding the present value and adding end-of-period payments, with no
		/// sign flip. Divides by rate, so it is only reached after PeriodInterest rules out a zero
		/// rate.
		/// </summary>
		private static double FutureValue(double presentValue, double payment, double rate, double periods)
		{
			return presentValue * Math.Pow(1 + rate, periods) + payment * ((Math.Pow(1 + rate, periods) - 1) / rate);
		}
		private static double GrowthFactor(double rate, double periods)
		{
			return Math.Pow(1 + rate, periods);
		}
		/// <summary>
		/// Interest part of one payment, none at a zero rate. With payments at the start of each
		/// period, the first period carries none and later ones are discounted back by one period.
		/// </summary>
		private static double PeriodInterest(double rate, double period, double presentValue, double payment, int type)
		{
			if (rate == 0)
			{
				return 0;
			}
			if (type == 1)
			{
				// Scaling the payment by (1 + rate) turns start-of-period payments into
				// end-of-period ones before the balance is rolled forward.
				return period == 1 ? 0 : -FutureValue(presentValue, payment * (1 + rate), rate, period - 1) * rate / (1 + rate);
			}
			// Interest is the rate times the balance left after period - 1 payments, negated. For
			// period 1 the roll-forward covers zero periods and returns the present value, so 100
			// at 0.1 gives -10.
			return -FutureValue(presentValue, payment, rate, period - 1) * rate;
		}
		protected internal static CalcValue FixedDecliningDepreciation(CalcValue result, CalcValue cost, CalcValue salvage, CalcValue life, CalcValue period)
		{
			// A month count of 12 makes the first year a full year.
			return FixedDecliningDepreciation(result, cost, salvage, life, period, new CalcValue(12d));
		}
		protected internal static CalcValue FixedDecliningDepreciation(CalcValue result, CalcValue cost, CalcValue salvage, CalcValue life, CalcValue period, CalcValue month)
		{
			try
			{
				double costValue = cost.RequireNumber();
				double salvageValue = salvage.RequireNumber();
				double lifeValue = life.RequireNumber();
				int periodValue = ToInt(period.RequireNumber());
				double monthValue = month.RequireNumber();
				// Rejects a zero cost, a non-positive life, and a salvage whose sign differs from
				// the cost's, since the fractional power below needs a non-negative ratio.
				if (costValue == 0 || lifeValue <= 0 || salvageValue / costValue < 0)
				{
					result.SetError(FormulaError.NumError);
					return result;
				}
				// Rate is rounded to three decimals before use. For cost 1000, salvage 100 and
				// life 5: 0.1^0.2 ≈ 0.630957, so the rate is 0.369043, which rounds to 0.369.
				double rate = 1 - Math.Pow(salvageValue / costValue, 1 / lifeValue);
				rate *= 1000d;
				rate = Math.Floor(rate + 0.5) / 1000d;
				// Holds the running total of depreciation so far, starting with the first year
				// prorated by month / 12; with month 12 and the example above it is 369.
				double total = costValue * rate * monthValue / 12d;
				if (periodValue == 1)
				{
					result.SetNumber(total);
					return result;
				}
				// Each step adds the depreciation of year i + 1 to total. When i reaches period -
				// 1, total covers every earlier year, so period 2 returns (1000 - 369) * 0.369 =
				// 232.839.
				for (int i = 1; i < lifeValue; i++)
				{
					if (i == periodValue - 1)
					{
						result.SetNumber((costValue - total) * rate);
						return result;
					}
					total += (costValue - total) * rate;
				}
				// Reached when no loop step matched, such as period life + 1 or a period of 0 or
				// less. For period 6 with life 5, total covers years 1 to 5 and this returns the
				// last partial year; with month 12 it is 0.
				result.SetNumber((costValue - total) * rate * (12d - monthValue) / 12d);
			}
			catch (FormulaError error)
			{
				result.SetError(error);
			}
			return result;
		}
		protected internal static CalcValue DoubleDecliningDepreciation(CalcValue result, CalcValue cost, CalcValue salvage, CalcValue life, CalcValue period)
		{
			// A factor of 2 gives the double rate.
			return DoubleDecliningDepreciation(result, cost, salvage, life, period, new CalcValue(2d));
		}
		protected internal static CalcValue DoubleDecliningDepreciation(CalcValue result, CalcValue cost, CalcValue salvage, CalcValue life, CalcValue period, CalcValue factor)
		{
			try
			{
				double costValue = cost.RequireNumber();
				double salvageValue = salvage.RequireNumber();
				double lifeValue = life.RequireNumber();
				double periodValue = period.RequireNumber();
				double factorValue = factor.RequireNumber();
				if (lifeValue <= 0 || periodValue <= 0)
				{
					result.SetError(FormulaError.NumError);
					return result;
				}
				// Period must lie in (0, life], so the power exponents below stay between 0 and
				// life - 1.
				if (periodValue > lifeValue)
				{
					result.SetError(FormulaError.NumError);
					return result;
				}
				// Reduces to factor / life for a non-zero cost; factor 2 and life 5 give 0.4.
				double rate = factorValue * (costValue / lifeValue) / costValue;
				// Book value at the start and end of the period. For cost 1000 and period 2 these
				// are 600 and 360, so depreciation is 240.
				double startValue = costValue * Math.Pow(1 - rate, periodValue - 1);
				double endValue = costValue * Math.Pow(1 - rate, periodValue);
				double depreciation = startValue - endValue;
				// Stops the book value from falling below salvage. With salvage 400 in the
				// example, depreciation becomes 600 - 400 = 200.
				if (salvageValue > endValue)
				{
					depreciation = startValue - salvageValue;
				}
				// Once the start value is already under salvage, the difference above turns
				// negative and is clamped to nothing.
				if (depreciation < 0)
				{
					depreciation = 0;
				}
				result.SetNumber(depreciation);
			}
			catch (FormulaError error)
			{
				result.SetError(error);
			}
			return result;
		}
		protected internal static CalcValue FutureValue(CalcValue result, CalcValue rate, CalcValue periods, CalcValue payment)
		{
			return FutureValue(result, rate, periods, payment, new CalcValue((double)0));
		}
		protected internal static CalcValue FutureValue(CalcValue result, CalcValue rate, CalcValue periods, CalcValue payment, CalcValue presentValue)
		{
			return FutureValue(result, rate, periods, payment, presentValue, new CalcValue((double)0));
		}
		protected internal static CalcValue FutureValue(CalcValue result, CalcValue rate, CalcValue periods, CalcValue payment, CalcValue presentValue, CalcValue type)
		{
			try
			{
				double rateValue = rate.RequireNumber();
				double periodCount = periods.RequireNumber();
				double paymentValue = payment.RequireNumber();
				double presentAmount = presentValue.RequireNumber();
				int typeValue = ToInt(type.RequireNumber());
				// Truncation happens first, so a type of 0.5 becomes 0 (end of period); any other
				// non-zero value means start of period.
				if (typeValue != 0)
				{
					typeValue = 1;
				}
				// Without compounding the result is the present value plus every payment, negated.
				if (rateValue == 0)
				{
					result.SetNumber(-(presentAmount + paymentValue * periodCount));
					return result;
				}
				double growth = GrowthFactor(rateValue, periodCount);
				double annuity = AnnuityFactor(rateValue, periodCount);
				// For rate 0.1, 2 periods, payment -100 and no present value: -(-100 * 2.1) = 210
				// with type 0, or 231 with type 1.
				result.SetNumber(-(presentAmount * growth + paymentValue * (1 + rateValue * typeValue) * annuity));
			}
			catch (FormulaError error)
			{
				result.SetError(error);
			}
			return result;
		}
		protected internal static CalcValue InterestPortion(CalcValue result, CalcValue rate, CalcValue period, CalcValue periods, CalcValue presentValue)
		{
			return InterestPortion(result, rate, period, periods, presentValue, new CalcValue((double)0));
		}
		protected internal static CalcValue InterestPortion(CalcValue result, CalcValue rate, CalcValue period, CalcValue periods, CalcValue presentValue, CalcValue futureValue)
		{
			return InterestPortion(result, rate, period, periods, presentValue, futureValue, new CalcValue((double)0));
		}
		protected internal static CalcValue InterestPortion(CalcValue result, CalcValue rate, CalcValue period, CalcValue periods, CalcValue presentValue, CalcValue futureValue, CalcValue type)
		{
			try
			{
				double rateValue = rate.RequireNumber();
				double periodValue = period.RequireNumber();
				double periodCount = periods.RequireNumber();
				double presentAmount = presentValue.RequireNumber();
				double futureAmount = futureValue.RequireNumber();
				int typeValue = ToInt(type.RequireNumber());
				// The level payment is derived from all arguments first, and the interest for the
				// requested period is then taken from the balance it produces.
				double paymentValue = ComputePayment(rateValue, periodCount, presentAmount, futureAmount, typeValue);
				result.SetNumber(PeriodInterest(rateValue, periodValue, presentAmount, paymentValue, typeValue));
			}
			catch (FormulaError error)
			{
				result.SetError(error);
			}
			return result;
		}
		protected internal static CalcValue InternalRateOfReturn(Workbook workbook, CalcValue result, Reference values)
		{
			// Newton iteration starts from 0.1 by default.
			return InternalRateOfReturn(workbook, result, values, new CalcValue(0.1));
		}
		protected internal static CalcValue InternalRateOfReturn(Workbook workbook, CalcValue result, Reference values, CalcValue guess)
		{
			// Items from the reference in order; cash flows are indexed by their position among
			// the numeric items only.
			ItemList items = workbook.EvaluateOperands(new IEvaluator[] { values });
			int count = items.GetCount();
			// Numeric items are packed at the front; unused slots stay zero and add nothing to the
			// sums in the loop below.
			double[] cashFlows = new double[count];
			try
			{
				double guessValue = guess.RequireNumber();
				bool hasPositive = false;
				bool hasNegative = false;
				int flowCount = 0;
				for (int i = 0; i < count; i++)
				{
					CalcValue item = items.Get(i);
					// An error anywhere in the range becomes the function's result.
					if (item.IsError())
					{
						throw item.GetError();
					}
					if (item.GetValueType() == NumberType)
					{
						cashFlows[flowCount] = item.AsNumber();
						hasPositive = hasPositive || cashFlows[flowCount] > 0;
						hasNegative = hasNegative || cashFlows[flowCount] < 0;
						flowCount++;
					}
				}
				// A rate can only zero the sum if the flows change sign, so a one-signed series
				// fails at once.
				if (!hasNegative || !hasPositive)
				{
					throw FormulaError.NumError;
				}
				double delta = 1;
				int iteration = 0;
				// A guess of -1 would make 1 + rate zero in every division, so 0.1 is used
				// instead.
				double rate = guessValue == -1d ? 0.1 : guessValue;
				// Newton's method, at most 20 steps, stopping once a step moves the rate less than
				// 1e-07.
				while (delta > 1e-07 && iteration < 20)
				{
					double presentValue = 0;
					double derivative = 0;
					for (int i = 0; i < cashFlows.Length; i++)
					{
						double flow = cashFlows[i];
						// The first flow is at time 0 and is not discounted. For flows -100 and
						// 110 at rate 0.1 the sum is -100 + 100 = 0, so the first step does not
						// move and the loop stops at 0.1.
						presentValue += flow / Math.Pow(1 + rate, (double)i);
						// Derivative of the sum with respect to rate, used as the Newton divisor.
						derivative += -i * flow / Math.Pow(1 + rate, (double)i + 1);
					}
					double nextRate = rate - presentValue / derivative;
					iteration++;
					delta = Math.Abs(nextRate - rate);
					rate = nextRate;
				}
				// With a zero guess, a result within 1e-07 of zero is snapped to exactly 0.
				if (guessValue == 0 && Math.Abs(rate) < 1e-07)
				{
					rate = 0;
				}
				// Only a converged rate is returned; running out of steps gives NumError.
				if (delta < 1e-07)
				{
					result.SetNumber(rate);
					return result;
				}
				throw FormulaError.NumError;
			}
			catch (FormulaError error)
			{
				result.SetError(error);
			}
			return result;
		}
		protected internal static CalcValue RemainingValue(CalcValue result, CalcValue rate, CalcValue period, CalcValue periods, CalcValue presentValue)
		{
			try
			{
				double rateValue = rate.RequireNumber();
				int periodValue = ToInt(period.RequireNumber());
				int periodCount = ToInt(periods.RequireNumber());
				double presentAmount = presentValue.RequireNumber();
				// Period is truncated and must lie in 1..periods; a period count below 1 rejects
				// every period.
				if (periodValue < 1 || periodValue > periodCount)
				{
					result.SetError(FormulaError.NumError);
					return result;
				}
				// One period's interest on the whole amount, reduced in equal steps as the period
				// grows. For 1000 at 0.1 over 4 periods, period 1 gives -100 + 25 = -75.
				double interest = -presentAmount * rateValue;
				result.SetNumber(interest - interest / periodCount * periodValue);
			}
			catch (FormulaError error)
			{
				result.SetError(error);
			}
			return result;
		}
		protected internal static CalcValue ModifiedInternalRateOfReturn(Workbook workbook, CalcValue result, Reference values, CalcValue financeRate, CalcValue reinvestRate)
		{
			ItemList items = workbook.EvaluateOperands(new IEvaluator[] { values });
			int count = items.GetCount();
			try
			{
				// The two lists stay the same length as the count of numeric flows, each flow
				// sitting in one list with a zero at the same index in the other.
				List<CalcValue> positives = new List<CalcValue>();
				List<CalcValue> negatives = new List<CalcValue>();
				int positiveCount = 0;
				int negativeCount = 0;
				for (int i = 0; i < count; i++)
				{
					CalcValue item = items.Get(i);
					if (item.IsError())
					{
						throw item.GetError();
					}
					if (item.GetValueType() == NumberType)
					{
						// Zero flows go with the positives. The other list gets a zero in the same
						// place, so every flow keeps its own period when discounted.
						if (item.RequireNumber() >= 0)
						{
							positives.Add(item);
							negatives.Add(new CalcValue(0d));
							positiveCount++;
						}
						else
						{
							negatives.Add(item);
							positives.Add(new CalcValue(0d));
							negativeCount++;
						}
					}
				}
				// Both signs must be present, otherwise one of the present values would be zero
				// and the formula would divide by it.
				if (positiveCount < 1 || negativeCount < 1)
				{
					throw FormulaError.DivZero;
				}
				CalcValue[] positiveValues = positives.ToArray();
				CalcValue[] negativeValues = negatives.ToArray();
				double financeRateValue = financeRate.RequireNumber();
				double reinvestRateValue = reinvestRate.RequireNumber();
				// Flows -100 and 121 at both rates 0.1: positives [0, 121] discount to 100,
				// negatives [-100, 0] to about -90.909, and the rate is (1.21 * -100) / (1.1 *
				// -90.909) - 1 = 0.21.
				float total = positiveValues.Length;
				// The reinvest rate compounds the positive flows' discounted value forward across
				// the total count, and the finance rate discounts the negative flows one extra period.
				// The root is taken over one less than the total count of numeric flows.
				double rate = Math.Pow(Math.Pow(1 + reinvestRateValue, (double)total) * -NetPresentValue(workbook, result, reinvestRate, positiveValues).AsNumber() / ((1 + financeRateValue) * NetPresentValue(workbook, result, financeRate, negativeValues).AsNumber()), (double)(1 / (total - 1))) - 1;
				// Both NetPresentValue calls wrote into result; each AsNumber is read before the
				// next call overwrites it, and this line replaces it with the final rate.
				result.SetNumber(rate);
			}
			catch (FormulaError error)
			{
				result.SetError(error);
			}
			return result;
		}
		protected internal static CalcValue NumberOfPeriods(CalcValue result, CalcValue rate, CalcValue payment, CalcValue presentValue)
		{
			return NumberOfPeriods(result, rate, payment, presentValue, new CalcValue((double)0));
		}
		protected internal static CalcValue NumberOfPeriods(CalcValue result, CalcValue rate, CalcValue payment, CalcValue presentValue, CalcValue futureValue)
		{
			return NumberOfPeriods(result, rate, payment, presentValue, futureValue, new CalcValue((double)0));
		}
		protected internal static CalcValue NumberOfPeriods(CalcValue result, CalcValue rate, CalcValue payment, CalcValue presentValue, CalcValue futureValue, CalcValue type)
		{
			try
			{
				double rateValue = rate.RequireNumber();
				double paymentValue = payment.RequireNumber();
				double presentAmount = presentValue.RequireNumber();
				double futureAmount = futureValue.RequireNumber();
				int typeValue = ToInt(type.RequireNumber());
				// A non-positive rate is rejected before either logarithm is taken.
				if (rateValue <= 0)
				{
					result.SetError(FormulaError.DivZero);
					return result;
				}
				// Solves the balance equation for (1 + rate) to the power of the period count. For
				// rate 0.1, payment -100, no present value and future value 210: ratio = -121 /
				// -100 = 1.21, giving 2 periods.
				double ratio = (paymentValue * (1 + rateValue * typeValue) - futureAmount * rateValue) / (presentAmount * rateValue + paymentValue * (1 + rateValue * typeValue));
				// Logarithm needs a positive argument; a zero or negative ratio means no period
				// count balances.
				if (ratio <= 0)
				{
					result.SetError(FormulaError.NumError);
					return result;
				}
				result.SetNumber(Math.Log(ratio) / Math.Log(1 + rateValue));
			}
			catch (FormulaError error)
			{
				result.SetError(error);
			}
			return result;
		}
		protected internal static CalcValue NetPresentValue(Workbook workbook, CalcValue result, CalcValue rate, IEvaluator[] values)
		{
			// Each evaluator may yield several items; all are flattened into one list.
			ItemList items = workbook.EvaluateOperands(values);
			try
			{
				double rateValue = rate.RequireNumber();
				double sum = 0;
				int count = items.GetCount();
				int position = 0;
				for (int i = 0; i < count; i++)
				{
					CalcValue item = items.Get(i);
					if (item.IsError())
					{
						throw item.GetError();
					}
					// Items of the number type count, and so do items not yet evaluated that are
					// not flagged as not-a-number.
					if (item.GetValueType() == NumberType || !item.HasBeenEvaluated() && !item.IsNotANumber())
					{
						// The first counted value is discounted one full period. Position advances
						// only for counted items, so skipped text does not shift later values. At
						// 0.1, values 110 and 121 give 100 + 100 = 200.
						sum += item.AsNumber() / Math.Pow(1 + rateValue, (double)(position + 1));
						position++;
					}
				}
				result.SetNumber(sum);
			}
			catch (FormulaError error)
			{
				result.SetError(error);
			}
			return result;
		}
		protected internal static CalcValue Payment(CalcValue result, CalcValue rate, CalcValue periods, CalcValue presentValue)
		{
			return Payment(result, rate, periods, presentValue, new CalcValue((double)0));
		}
		protected internal static CalcValue Payment(CalcValue result, CalcValue rate, CalcValue periods, CalcValue presentValue, CalcValue futureValue)
		{
			return Payment(result, rate, periods, presentValue, futureValue, new CalcValue((double)0));
		}
		protected internal static CalcValue Payment(CalcValue result, CalcValue rate, CalcValue periods, CalcValue presentValue, CalcValue futureValue, CalcValue type)
		{
			try
			{
				double rateValue = rate.RequireNumber();
				double periodCount = periods.RequireNumber();
				double presentAmount = presentValue.RequireNumber();
				double futureAmount = futureValue.RequireNumber();
				int typeValue = ToInt(type.RequireNumber());
				// Type is truncated but not forced to 0 or 1, so a value of 2 enters the payment
				// formula as is.
				result.SetNumber(ComputePayment(rateValue, periodCount, presentAmount, futureAmount, typeValue));
			}
			catch (FormulaError error)
			{
				result.SetError(error);
			}
			return result;
		}
		protected internal static CalcValue PrincipalPortion(CalcValue result, CalcValue rate, CalcValue period, CalcValue periods, CalcValue presentValue)
		{
			return PrincipalPortion(result, rate, period, periods, presentValue, new CalcValue((double)0));
		}
		protected internal static CalcValue PrincipalPortion(CalcValue result, CalcValue rate, CalcValue period, CalcValue periods, CalcValue presentValue, CalcValue futureValue)
		{
			return PrincipalPortion(result, rate, period, periods, presentValue, futureValue, new CalcValue((double)0));
		}
		protected internal static CalcValue PrincipalPortion(CalcValue result, CalcValue rate, CalcValue period, CalcValue periods, CalcValue presentValue, CalcValue futureValue, CalcValue type)
		{
			try
			{
				double rateValue = rate.RequireNumber();
				double periodValue = period.RequireNumber();
				double periodCount = periods.RequireNumber();
				double presentAmount = presentValue.RequireNumber();
				double futureAmount = futureValue.RequireNumber();
				int typeValue = ToInt(type.RequireNumber());
				double paymentValue = ComputePayment(rateValue, periodCount, presentAmount, futureAmount, typeValue);
				double interest = PeriodInterest(rateValue, periodValue, presentAmount, paymentValue, typeValue);
				// Principal is what remains of the payment after interest. For rate 0.1, period 1,
				// 2 periods and 100: -57.62 - (-10) = -47.62.
				result.SetNumber(paymentValue - interest);
			}
			catch (FormulaError error)
			{
				result.SetError(error);
			}
			return result;
		}
		protected internal static CalcValue PresentValue(CalcValue result, CalcValue rate, CalcValue periods, CalcValue payment)
		{
			return PresentValue(result, rate, periods, payment, new CalcValue((double)0));
		}
		protected internal static CalcValue PresentValue(CalcValue result, CalcValue rate, CalcValue periods, CalcValue payment, CalcValue futureValue)
		{
			return PresentValue(result, rate, periods, payment, futureValue, new CalcValue((double)0));
		}
		protected internal static CalcValue PresentValue(CalcValue result, CalcValue rate, CalcValue periods, CalcValue payment, CalcValue futureValue, CalcValue type)
		{
			try
			{
				double rateValue = rate.RequireNumber();
				double periodCount = periods.RequireNumber();
				double paymentValue = payment.RequireNumber();
				double futureAmount = futureValue.RequireNumber();
				int typeValue = ToInt(type.RequireNumber());
				// At a zero rate there is no compounding, so the result is the future value plus
				// the periods times the payment, negated.
				if (rateValue == 0)
				{
					result.SetNumber(-(futureAmount + periodCount * paymentValue));
					return result;
				}
				double growth = GrowthFactor(rateValue, periodCount);
				double annuity = AnnuityFactor(rateValue, periodCount);
				// Growth is zero when the rate is -1, which would divide by zero below.
				if (growth == 0)
				{
					result.SetError(FormulaError.DivZero);
					return result;
				}
				// For rate 0.1, 2 periods, payment -100 and no future value: 100 * 2.1 / 1.21 ≈
				// 173.55.
				result.SetNumber((-futureAmount - paymentValue * (1 + rateValue * typeValue) * annuity) / growth);
			}
			catch (FormulaError error)
			{
				result.SetError(error);
			}
			return result;
		}
		protected internal static CalcValue InterestRate(CalcValue result, CalcValue periods, CalcValue payment, CalcValue presentValue)
		{
			// Defaults are a zero future value, end-of-period payments and a starting guess of
			// 0.1.
			return InterestRate(result, periods, payment, presentValue, new CalcValue((double)0), new CalcValue((double)0), new CalcValue(0.1));
		}
		protected internal static CalcValue InterestRate(CalcValue result, CalcValue periods, CalcValue payment, CalcValue presentValue, CalcValue futureValue)
		{
			return InterestRate(result, periods, payment, presentValue, futureValue, new CalcValue((double)0), new CalcValue(0.1));
		}
		protected internal static CalcValue InterestRate(CalcValue result, CalcValue periods, CalcValue payment, CalcValue presentValue, CalcValue futureValue, CalcValue type)
		{
			return InterestRate(result, periods, payment, presentValue, futureValue, type, new CalcValue(0.1));
		}
		protected internal static CalcValue InterestRate(CalcValue result, CalcValue periods, CalcValue payment, CalcValue presentValue, CalcValue futureValue, CalcValue type, CalcValue guess)
		{
			bool retryAllowed = false;
			int maxIterations = 60;
			double tolerance = 1e-07;
			try
			{
				double periodCount = periods.RequireNumber();
				double paymentValue = payment.RequireNumber();
				double presentAmount = presentValue.RequireNumber();
				double futureAmount = futureValue.RequireNumber();
				double typeValue = type.RequireNumber() != 0 ? 1d : 0d;
				double rate = guess.RequireNumber();
				// A second attempt from a guess of 1 is allowed only when the first guess exceeds
				// 1; that attempt starts at 1, so it cannot retry again.
				retryAllowed = rate > 1;
				int iteration = 0;
				// If the derivative is zero, the step keeps the previous nextRate, which is
				// MaxValue before any update.
				double nextRate = double.MaxValue;
				double delta = 1;
				while (iteration < maxIterations && delta >= tolerance)
				{
					if (rate != 0)
					{
						// Residual of the balance equation: future value plus compounded present
						// value plus the annuity of payments.
						double value = futureAmount + presentAmount * GrowthFactor(rate, periodCount) + paymentValue * (1 + rate * typeValue) * AnnuityFactor(rate, periodCount);
						// Derivative of that residual with respect to rate, the Newton divisor.
						double derivative = periodCount * GrowthFactor(rate, periodCount - 1) * (presentAmount + paymentValue * (typeValue + 1 / rate)) - paymentValue * AnnuityFactor(rate, periodCount) / rate;
						if (derivative != 0)
						{
							nextRate = rate - value / derivative;
						}
					}
					else
					{
						// At rate 0 the annuity factor divides by zero, so the residual and
						// derivative are taken in their limit forms: n*payment + present + future,
						// over present*n + payment*(n(n-1)/2 + type*n).
						nextRate = rate - (presentAmount + paymentValue * periodCount + futureAmount) / (presentAmount * periodCount + paymentValue * (periodCount * (periodCount - 1) + 2d * typeValue * periodCount) / 2d);
					}
					iteration++;
					delta = Math.Abs(nextRate - rate);
					rate = nextRate;
				}
				// A rate is returned only when the last step was within tolerance.
				if (delta <= tolerance)
				{
					result.SetNumber(rate);
					return result;
				}
				if (retryAllowed)
				{
					result.CopyFrom(InterestRate(result, periods, payment, presentValue, futureValue, type, new CalcValue((double)1)));
					return result;
				}
				result.SetError(FormulaError.NumError);
			}
			catch (FormulaError error)
			{
				result.SetError(error);
			}
			return result;
		}
		protected internal static CalcValue StraightLineDepreciation(CalcValue result, CalcValue cost, CalcValue salvage, CalcValue life)
		{
			try
			{
				double costValue = cost.RequireNumber();
				double salvageValue = salvage.RequireNumber();
				double lifeValue = life.RequireNumber();
				if (lifeValue <= 0)
				{
					result.SetError(FormulaError.NumError);
					return result;
				}
				// Cost 1000, salvage 100 and life 5 give 180 per period.
				result.SetNumber((costValue - salvageValue) / lifeValue);
			}
			catch (FormulaError error)
			{
				result.SetError(error);
			}
			return result;
		}
		protected internal static CalcValue SumOfYearsDigitsDepreciation(CalcValue result, CalcValue cost, CalcValue salvage, CalcValue life, CalcValue period)
		{
			try
			{
				double costValue = cost.RequireNumber();
				double salvageValue = salvage.RequireNumber();
				double lifeValue = life.RequireNumber();
				double periodValue = period.RequireNumber();
				if (lifeValue <= 0)
				{
					result.SetError(FormulaError.DivZero);
					return result;
				}
				// Remaining years weighted by the sum of year digits; period 1 of the same example
				// gives 900 * 5 * 2 / 30 = 300. Period is not range-checked.
				result.SetNumber((costValue - salvageValue) * (lifeValue - periodValue + 1) * 2d / (lifeValue * (lifeValue + 1)));
			}
			catch (FormulaError error)
			{
				result.SetError(error);
			}
			return result;
		}
		protected internal static CalcValue CumulativeDepreciation(CalcValue result, CalcValue cost, CalcValue salvage, CalcValue life, CalcValue startPeriod, CalcValue endPeriod)
		{
			return CumulativeDepreciation(result, cost, salvage, life, startPeriod, endPeriod, new CalcValue(2d));
		}
		protected internal static CalcValue CumulativeDepreciation(CalcValue result, CalcValue cost, CalcValue salvage, CalcValue life, CalcValue startPeriod, CalcValue endPeriod, CalcValue factor)
		{
			// Switching to straight line is allowed unless noSwitch is true.
			return CumulativeDepreciation(result, cost, salvage, life, startPeriod, endPeriod, factor, new CalcValue(false));
		}
		protected internal static CalcValue CumulativeDepreciation(CalcValue result, CalcValue cost, CalcValue salvage, CalcValue life, CalcValue startPeriod, CalcValue endPeriod, CalcValue factor, CalcValue noSwitch)
		{
			try
			{
				double costValue = cost.RequireNumber();
				double salvageValue = salvage.RequireNumber();
				double lifeValue = life.RequireNumber();
				double startValue = startPeriod.RequireNumber();
				double endValue = endPeriod.RequireNumber();
				double factorValue = factor.RequireNumber();
				bool switchToStraightLine = !noSwitch.AsBool();
				double total = 0;
				double straightLine = 0;
				// Same per-period rate as DoubleDecliningDepreciation, used here only to find the
				// book value for the straight-line amount.
				double rate = factorValue * (costValue / lifeValue) / costValue;
				if (costValue < 0 || salvageValue < 0 || lifeValue <= 0 || startValue < 0 || endValue < 0 || endValue < startValue || startValue >= lifeValue)
				{
					result.SetError(FormulaError.NumError);
					return result;
				}
				// Both bounds are truncated; start 0 and end 2 sum periods 1 and 2.
				for (int period = ToInt(startValue) + 1; period <= ToInt(endValue); period++)
				{
					// Reuses result as scratch for each period's declining-balance amount.
					double depreciation = DoubleDecliningDepreciation(result, cost, salvage, life, new CalcValue((double)period), factor).RequireNumber();
					// Once the straight-line amount exceeds the declining one, it replaces it; the
					// else branch is then skipped, so that amount stays fixed for the remaining
					// periods.
					if (switchToStraightLine && straightLine > depreciation)
					{
						depreciation = straightLine;
					}
					else
					{
						double remaining = costValue * Math.Pow(1 - rate, (double)period);
						// Spreads what is left above salvage over the remaining life, for
						// comparison in the next period.
						straightLine = (remaining - salvageValue) / (lifeValue - period);
					}
					total += depreciation;
				}
				result.SetNumber(total);
			}
			catch (FormulaError error)
			{
				result.SetError(error);
			}
			return result;
		}
	}
}
