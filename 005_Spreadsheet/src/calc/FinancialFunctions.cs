/*
 * Implements spreadsheet financial functions over FormulaValue arguments. Each entry point
 * converts its arguments with ToNumber, in some cases checks their ranges, writes a number or an
 * error into the result object it was given, and returns that same object. Shorter overloads fill
 * in missing arguments with constants and delegate to the longest one. The annuity functions share
 * the private helpers GrowthFactor, AnnuityFactor, PaymentAmount and FutureBalance, whose results
 * carry the opposite sign to the present value, so a positive loan gives negative payments. The
 * cash-flow functions read their operands through the EvalContext, and dated series are solved by
 * XirrBySecant with XirrByBisection as the fallback.
 */
using System;
using com.ms.vjsharp;
namespace Spreadsheet.calc
{

/// <summary>
/// Holds no fields, and every member except the constructor is static, so calls share no state and
/// may run in any order.
/// </summary>
sealed class FinancialFunctions: System.Object
{
    internal FinancialFunctions()
    {
    }
    
    /// <summary>
    /// Finds the rate at which DatedPresentValue is zero by halving the bracket [-0.99, 100]. Both
    /// ends are evaluated first. An exact zero at either end is returned at once, and ends of the
    /// same sign leave no bracket, so EvalException.g is set. Each pass keeps the half whose ends
    /// still differ in sign and stops once the midpoint's value is within 0.00001 of zero. After
    /// 100 passes without that, EvalException.g is set. Example: flows -1000 and 1100 a year apart
    /// give 109000 at -0.99 and about -989 at 100, so the search proceeds.
    /// </summary>
    private static void XirrByBisection(FormulaValue result, double[] values, int[] dates, double guess)
    {
        int maxIterations = 100;
        double tolerance = 0.00001;
        // -0.99 keeps 1 + rate above zero, so Pow with fractional year exponents stays defined at
        // the low end.
        double low = -0.99;
        double high = 100.0;
        double lowValue = DatedPresentValue(values, dates, low);
        if (lowValue == 0)
        {
            result.SetNumber(low);
            return;
        }
        double highValue = DatedPresentValue(values, dates, high);
        if (highValue == 0)
        {
            result.SetNumber(high);
            return;
        }
        if (lowValue * highValue > 0)
        {
            result.SetError(EvalException.g);
            return;
        }
        for (int iteration = 0; iteration < maxIterations; iteration = iteration + 1)
        {
			double middle = 0.5 * (low + high);
            double middleValue = DatedPresentValue(values, dates, middle);
            // A midpoint with the same sign as the low end means the root lies above it, so the
            // low end moves up; otherwise the root is in the lower half and the high end moves
            // down.
            if (middleValue * lowValue > 0)
            {
            	low = middle;
                lowValue = middleValue;
            }
            else
            {
            	high = middle;
                highValue = middleValue;
            }
            // Convergence is judged on the size of the function value, not on the width of the
            // bracket.
            if (System.Math.Abs(middleValue) < tolerance)
            {
                result.SetNumber(middle);
                return;
            }
        }
        result.SetError(EvalException.g);
    }
    
	/// <summary>
	/// Returns ((1 + rate)^periods - 1) / rate, the amount that one unit paid each period grows to.
	/// At rate 0 that expression is 0/0, and its limit, periods, is returned instead. Example: rate
	/// 0.1 and periods 2 give 0.21 / 0.1 = 2.1.
	/// </summary>
	private static double AnnuityFactor(double rate, double periods)
    {
        if (rate == 0)
        {
            return periods;
        }
        double growth = System.Math.Pow(1 + rate, periods) - 1;
		double factor = growth / rate;
        return factor;
    }
    
    /// <summary>
    /// Returns the negated balance after periods, starting from present and adding payment each
    /// period; a type above zero gives each payment one extra period of growth. Callers multiply
    /// the result by rate to get that period's interest with the payment's sign. Example: rate 0.1,
    /// periods 1, payment -576.19, present 1000, type 0 gives -(1100 - 576.19) = -523.81.
    /// </summary>
    private static double FutureBalance(double rate, double periods, double payment, double present
		, int type)
    {
        double balance;
        if (rate == 0)
        {
            // With no growth the balance is a plain sum, which also avoids dividing by rate below.
            balance = present + payment * periods;
        }
        else
        {
            double growth = System.Math.Pow(1 + rate, periods);
            if (type > 0)
            {
                balance = present * growth + payment * (1 + rate) * (growth - 1) / rate;
            }
            else
            {
                balance = present * growth + payment * (growth - 1) / rate;
            }
        }
        return -balance;
    }
    
    /// <summary>
    /// Discounts each value by (1 + rate) raised to the years elapsed since dates[0], counting 365
    /// days to a year, and sums the results. dates must be at least as long as values, and an empty
    /// values array sums to 0. Example: values -1000 and 1100 with dates 0 and 365 at rate 0.1 give
    /// -1000 + 1100 / 1.1 = 0.
    /// </summary>
    private static double DatedPresentValue(double[] values, int[] dates, double rate)
    {
        int count = values.Length;
        double sum = 0;
        for (int index = 0; index < count; index = index + 1)
        {
            double years = (dates[index] - dates[0]) / 365.0;
            sum += values[index] / System.Math.Pow(1 + rate, years);
        }
        return sum;
    }
    
    /// <summary>
    /// Solves present * growth + payment * (1 + rate * type) * annuity + future = 0 for the
    /// payment. Because AnnuityFactor handles rate 0, a zero rate gives (-present - future) /
    /// periods. Example: rate 0.1, periods 2, present 1000, future 0, type 0 gives -1210 / 2.1 =
    /// -576.19; type 1 divides by 1.1 * 2.1 instead and gives -523.81.
    /// </summary>
    private static double PaymentAmount(double rate, double periods, double present
		, double future, int type)
    {
        double growth = GrowthFactor(rate, periods);
        double annuity = AnnuityFactor(rate, periods);
        double payment = (-present * growth - future) / ((1 + rate * type) * annuity);
        return payment;
    }
    
    /// <summary>
    /// Adds present grown over periods to payment times ((1 + rate)^periods - 1) / rate, written
    /// out inline. The result keeps the inputs' sign rather than being negated as FutureBalance
    /// does.
    /// </summary>
    private static double FutureValueOf(double present, double payment, double rate, double periods)
    {
        double future = present * System.Math.Pow(1 + rate, periods) + payment * ((System.Math.Pow(1 + rate, periods) - 1) / rate);
        return future;
    }
    
    /// <summary>
    /// Returns (1 + rate)^periods; rate 0.1 over 2 periods gives 1.21.
    /// </summary>
    private static double GrowthFactor(double rate, double periods)
    {
        return System.Math.Pow(1 + rate, periods);
    }
    
    /// <summary>
    /// Sums the interest parts of the payments from period start through end on a loan of present
    /// repaid over periods, using the level payment from PaymentAmount with a future value of 0.
    /// Each period's interest is rate times the negated balance left before that period, so the
    /// total carries the payment's sign. Example: rate 0.1, periods 2, present 1000, start 1, end
    /// 2, type 0 sums (-1000 - 523.81) * 0.1 = -152.38, which is 100 for period 1 plus 52.38 for
    /// period 2.
    /// </summary>
    protected internal static FormulaValue CumulativeInterest(FormulaValue result, FormulaValue rateValue, FormulaValue periodsValue, FormulaValue presentValue, 
		FormulaValue startValue, FormulaValue endValue, FormulaValue typeValue)
    {
        
        try
        {
            double rate = rateValue.ToNumber();
            int periods = com.ms.vjsharp.util.Utilities.doubleToInt(periodsValue.ToNumber());
            double present = presentValue.ToNumber();
            int start = com.ms.vjsharp.util.Utilities.doubleToInt(startValue.ToNumber());
            int end = com.ms.vjsharp.util.Utilities.doubleToInt(endValue.ToNumber());
            int type = com.ms.vjsharp.util.Utilities.doubleToInt(typeValue.ToNumber());
            // All five inputs must be positive, end may not pass periods, start may not pass end,
            // and type must be exactly 0 or 1, because the loop below only tells those two apart.
            if (rate <= 0 || periods <= 0 || present <= 0 || start <= 0 || end <= 0)
            {
                result.SetError(EvalException.g);
                return result;
            }
            if (periods < end)
            {
                result.SetError(EvalException.g);
                return result;
            }
            if (start > end)
            {
                result.SetError(EvalException.g);
                return result;
            }
            if (type != 0 && type != 1)
            {
                result.SetError(EvalException.g);
                return result;
            }
            double payment = PaymentAmount(rate, System.Convert.ToDouble(periods), present, 0, type);
            double interest = 0;
            // Period 1 has no earlier balance for FutureBalance to give. At type 0 the whole
            // present accrues interest, so the sum is seeded with -present, and the final multiply
            // turns that into -present * rate. At type 1 the first payment comes before any
            // interest, so nothing is added. start then moves past period 1 so the loop skips it.
            if (start == 1)
            {
                if (type == 0)
                {
                    interest = -present;
                }
                start++;
            }
            for (int period = start; period <= end; period = period + 1)
            {
                // With payments at the start of a period, the balance one period further back
                // (period - 2), less this period's payment, is what accrues interest now. Example:
                // period 2 of the loan above at type 1 gives -1000 + 523.81 = -476.19, which
                // becomes -47.62 after the multiply.
                if (type == 1)
                {
                    interest += FutureBalance(rate, System.Convert.ToDouble((period - 2)), payment, present, 1) - payment;
                }
                else
                {
                    interest += FutureBalance(rate, System.Convert.ToDouble((period - 1)), payment, present, 0);
                }
            }
            // A single multiply by rate after the loop applies to every summed balance, the
            // -present seed included.
            interest *= rate;
            result.SetNumber(interest);
        }
        catch (EvalException error)
        {
            result.SetError(error);
        }
        return result;
    }
    
    /// <summary>
    /// Sums the principal parts of the payments from period start through end, each being the level
    /// payment less that period's interest, computed as in CumulativeInterest. The validation
    /// matches CumulativeInterest. Example: rate 0.1, periods 2, present 1000, type 0, start 1, end
    /// 2 gives -476.19 + -523.81 = -1000, which is the whole loan.
    /// </summary>
    protected internal static FormulaValue CumulativePrincipal(FormulaValue result, FormulaValue rateValue, FormulaValue periodsValue, FormulaValue presentValue, FormulaValue startValue
		, FormulaValue endValue, FormulaValue typeValue)
    {
        
        try
        {
            double rate = rateValue.ToNumber();
            int periods = com.ms.vjsharp.util.Utilities.doubleToInt(periodsValue.ToNumber());
            double present = presentValue.ToNumber();
            int start = com.ms.vjsharp.util.Utilities.doubleToInt(startValue.ToNumber());
            int end = com.ms.vjsharp.util.Utilities.doubleToInt(endValue.ToNumber());
            int type = com.ms.vjsharp.util.Utilities.doubleToInt(typeValue.ToNumber());
            if (rate <= 0 || periods <= 0 || present <= 0 || start <= 0 || end <= 0)
            {
                result.SetError(EvalException.g);
                return result;
            }
            if (periods < end)
            {
                result.SetError(EvalException.g);
                return result;
            }
            if (start > end)
            {
                result.SetError(EvalException.g);
                return result;
            }
            if (type != 0 && type != 1)
            {
                result.SetError(EvalException.g);
                return result;
            }
            double payment = PaymentAmount(rate, System.Convert.ToDouble(periods), present, 0, type);
            double principal = 0;
            // Period 1 is handled separately because FutureBalance has no earlier period to give.
            // At type 0 the interest is present * rate; at type 1 there is none, so the whole
            // payment is principal.
            if (start == 1)
            {
                if (type == 0)
                {
                    principal = payment + present * rate;
                }
                else
                {
                    principal = payment;
                }
                start++;
            }
            for (int period = start; period <= end; period = period + 1)
            {
				double interest = 0;
                if (type == 1)
                {
                    interest = (FutureBalance(rate, System.Convert.ToDouble((period - 2)), payment, present, type) - payment) * rate;
                }
                else
                {
                    interest = FutureBalance(rate, System.Convert.ToDouble((period - 1)), payment, present, type) * rate;
                }
                // interest carries the payment's sign, so subtracting it leaves the principal
                // part: period 2 above gives -576.19 + 52.38 = -523.81.
                principal += payment - interest;
            }
            result.SetNumber(principal);
        }
        catch (EvalException error)
        {
            result.SetError(error);
        }
        return result;
    }
    
    /// <summary>
    /// Passes 12 months, which makes the first year a full year and the trailing partial-year share
    /// (12 - months) / 12 zero.
    /// </summary>
    protected internal static FormulaValue DecliningDepreciation(FormulaValue result, FormulaValue costValue, FormulaValue salvageValue, FormulaValue lifeValue
		, FormulaValue periodValue)
    {
        return DecliningDepreciation(result, costValue, salvageValue, lifeValue, periodValue, new FormulaValue(12.0));
    }
    
    /// <summary>
    /// Computes fixed-rate declining-balance depreciation for one period. The rate is 1 - (salvage
    /// / cost)^(1 / life), rounded to three decimals. The first period is prorated by months / 12,
    /// each later year takes rate times the book value that remains, and a period the loop never
    /// reaches gets the leftover (12 - months) / 12 share of a year. Example: cost 1000, salvage
    /// 100, life 2, months 12 gives a rate of 0.684, so period 1 gives 684 and period 2 gives 316 *
    /// 0.684 = 216.144.
    /// </summary>
    protected internal static FormulaValue DecliningDepreciation(FormulaValue result, FormulaValue costValue, FormulaValue salvageValue, FormulaValue lifeValue
		, FormulaValue periodValue, FormulaValue monthsValue)
    {
        double cost;
        double salvage;
        double life;
        double period;
        double months;
        double rate;
        double depreciation;
        int year;
        try
        {
            cost = costValue.ToNumber();
            salvage = salvageValue.ToNumber();
            life = lifeValue.ToNumber();
            period = com.ms.vjsharp.util.Utilities.doubleToInt(periodValue.ToNumber());
            months = monthsValue.ToNumber();
            // A cost of 0 would divide by zero in salvage / cost, life must be positive for 1 /
            // life, and a negative ratio has no real fractional root.
            if (cost == 0 || life <= 0 || salvage / cost < 0)
            {
                result.SetError(EvalException.g);
                return result;
            }
            rate = 1 - System.Math.Pow(salvage / cost, 1 / life);
            // Multiplying by 1000, adding 0.5 and flooring rounds half up to three decimals:
            // 0.6838 becomes 683.8, then 684, then 0.684.
            rate *= 1000.0;
            rate = System.Math.Floor(rate + 0.5) / 1000.0;
            depreciation = cost * rate * months / 12.0;
            if (period == 1)
            {
                result.SetNumber(depreciation);
                return result;
            }
            // depreciation accumulates the total taken so far, so cost - depreciation is the book
            // value at the start of each year, and the loop returns as soon as year reaches period
            // - 1.
            for (year = 1; year < life; year = year + 1)
            {
                if (year == period - 1)
                {
                    result.SetNumber((cost - depreciation) * rate);
                    return result;
                }
                depreciation += (cost - depreciation) * rate;
            }
            // Reached only when no year in the loop matched period; the part of a year not covered
            // by the prorated first period is charged here.
            result.SetNumber((cost - depreciation) * rate * (12.0 - months) / 12.0);
        }
        catch (EvalException error)
        {
            result.SetError(error);
        }
        return result;
    }
    
    /// <summary>
    /// Passes a factor of 2, so the rate per period is 2 / life.
    /// </summary>
    protected internal static FormulaValue DoubleDecliningDepreciation(FormulaValue result, FormulaValue costValue, FormulaValue salvageValue, FormulaValue lifeValue
		, FormulaValue periodValue)
    {
        return DoubleDecliningDepreciation(result, costValue, salvageValue, lifeValue, periodValue, new FormulaValue(2.0));
    }
    
    /// <summary>
    /// Computes depreciation for one period at the rate factor / life, applied to the declining
    /// book value. It is worked out in closed form as the book value before the period minus the
    /// book value after it. When salvage exceeds the value after the period, only the amount down
    /// to salvage is taken, and a negative amount becomes 0. Example: cost 1000, salvage 100, life
    /// 5, factor 2 gives a rate of 0.4. Period 1 then gives 400, period 4 gives 216 - 129.6 = 86.4,
    /// and period 5 stops at 129.6 - 100 = 29.6.
    /// </summary>
    protected internal static FormulaValue DoubleDecliningDepreciation(FormulaValue result, FormulaValue costValue, FormulaValue salvageValue, FormulaValue lifeValue
		, FormulaValue periodValue, FormulaValue factorValue)
    {
        double cost;
        double salvage;
        double life;
        double period;
        double factor;
        double rate;
        double valueBefore;
        try
        {
            cost = costValue.ToNumber();
            salvage = salvageValue.ToNumber();
            life = lifeValue.ToNumber();
            period = periodValue.ToNumber();
            factor = factorValue.ToNumber();
            if (life <= 0 || period <= 0)
            {
                result.SetError(EvalException.g);
                return result;
            }
            if (period > life)
            {
                result.SetError(EvalException.g);
                return result;
            }
            // For a nonzero cost, factor * (cost / life) / cost reduces to factor / life.
            rate = factor * (cost / life) / cost;
            valueBefore = cost * System.Math.Pow(1 - rate, period - 1);
            double valueAfter = cost * System.Math.Pow(1 - rate, period);
            double depreciation = valueBefore - valueAfter;
            if (salvage > valueAfter)
            {
                depreciation = valueBefore - salvage;
            }
            // Once the book value is already below salvage, valueBefore - salvage is negative, and
            // this clamp reports 0 instead.
            if (depreciation < 0)
            {
                depreciation = 0;
            }
            result.SetNumber(depreciation);
        }
        catch (EvalException error)
        {
            result.SetError(error);
        }
        return result;
    }
    
    /// <summary>
    /// Passes a present value of 0.
    /// </summary>
    protected internal static FormulaValue AnnuityPresentValue(FormulaValue result, FormulaValue rateValue, FormulaValue periodsValue, FormulaValue paymentValue)
    {
        return AnnuityPresentValue(result, rateValue, periodsValue, paymentValue, new FormulaValue(0.0));
    }
    
    /// <summary>
    /// Passes a type of 0, meaning payments at the end of each period.
    /// </summary>
    protected internal static FormulaValue AnnuityPresentValue(FormulaValue result, FormulaValue rateValue, FormulaValue periodsValue, FormulaValue paymentValue, FormulaValue presentValue)
    {
        return AnnuityPresentValue(result, rateValue, periodsValue, paymentValue, presentValue, new FormulaValue(0.0));
    }
    
    /// <summary>
    /// Returns -(present * growth + payment * (1 + rate * type) * annuity), the negated balance
    /// after periods that present and the level payments grow to. Any nonzero type is treated as 1.
    /// Because AnnuityFactor covers rate 0, a zero rate gives -(present + payment * periods).
    /// Example: rate 0.1, periods 2, payment -100, present 0, type 0 gives 210.
    /// </summary>
    protected internal static FormulaValue AnnuityPresentValue(FormulaValue result, FormulaValue rateValue, FormulaValue periodsValue, FormulaValue paymentValue
		, FormulaValue presentValue, FormulaValue typeValue)
    {
        double annuity = 0;
        
        try
        {
            double rate = rateValue.ToNumber();
            double periods = periodsValue.ToNumber();
            double payment = paymentValue.ToNumber();
            double present = presentValue.ToNumber();
            int type = com.ms.vjsharp.util.Utilities.doubleToInt(typeValue.ToNumber());
            if (type != 0)
            {
                type = 1;
            }
            double growth = GrowthFactor(rate, periods);
			annuity = AnnuityFactor(rate, periods);
            double value = -(present * growth + payment * (1 + rate * type) * annuity);
            result.SetNumber(value);
        }
        catch (EvalException error)
        {
            result.SetError(error);
        }
        return result;
    }
    
    /// <summary>
    /// Passes a future value of 0.
    /// </summary>
    protected internal static FormulaValue AnnuityPayment(FormulaValue result, FormulaValue rateValue, FormulaValue periodValue, FormulaValue periodsValue
		, FormulaValue presentValue)
    {
        return AnnuityPayment(result, rateValue, periodValue, periodsValue, presentValue, new FormulaValue(0.0));
    }
    
    /// <summary>
    /// Passes a type of 0.
    /// </summary>
    protected internal static FormulaValue AnnuityPayment(FormulaValue result, FormulaValue rateValue, FormulaValue periodValue, FormulaValue periodsValue
		, FormulaValue presentValue, FormulaValue futureValue)
    {
        return AnnuityPayment(result, rateValue, periodValue, periodsValue, presentValue, futureValue, new FormulaValue(0.0));
    }
    
    /// <summary>
    /// Returns the interest part of the payment in period period, not the payment itself. The level
    /// payment comes from PaymentAmount, and the interest is rate times the balance that
    /// FutureBalance gives before that period; at type 1 that balance is taken one period further
    /// back, less the payment made at the start of this period. Example: rate 0.1, period 2,
    /// periods 2, present 1000, type 0 gives -523.81 * 0.1 = -52.38.
    /// </summary>
    protected internal static FormulaValue AnnuityPayment(FormulaValue result, FormulaValue rateValue, FormulaValue periodValue, FormulaValue periodsValue
		, FormulaValue presentValue, FormulaValue futureValue, FormulaValue typeValue)
    {
    
        try
        {
            double rate = rateValue.ToNumber();
            double period = periodValue.ToNumber();
            double periods = periodsValue.ToNumber();
            double present = presentValue.ToNumber();
            double future = futureValue.ToNumber();
            int type = com.ms.vjsharp.util.Utilities.doubleToInt(typeValue.ToNumber());
            // period may be fractional here; it must be above 0 and no greater than periods.
            if (period <= 0 || period > periods)
            {
                result.SetError(EvalException.g);
                return result;
            }
            double payment = PaymentAmount(rate, periods, present, future, type);
            double interest = 0;
            // At type 1 the first payment falls before any interest accrues, so period 1 carries
            // no interest.
            if (period == 1 && type == 1)
            {
                interest = 0;
            }
            else if (type == 1)
            {
                interest = (FutureBalance(rate, period - 2.0, payment, present, type) - payment) * rate;
            }
            else
            {
                interest = FutureBalance(rate, period - 1, payment, present, type) * rate;
            }
            result.SetNumber(interest);
        }
        catch (EvalException error)
        {
            result.SetError(error);
        }
        return result;
    }
    
    /// <summary>
    /// Passes a starting guess of 0.1.
    /// </summary>
    protected internal static FormulaValue InternalRateOfReturn(EvalContext context, FormulaValue result, EvalResult cashFlows)
    {
        return InternalRateOfReturn(context, result, cashFlows, new FormulaValue(0.1));
    }
    
    /// <summary>
    /// Finds the rate at which the numeric operands sum to zero when discounted one period apart,
    /// with the first left undiscounted. It uses Newton's method from the guess for at most 20
    /// steps. Operands whose kind is not 2 are skipped, an error operand ends the call with that
    /// error, and at least one positive and one negative number are required. Example: flows -1000
    /// and 1100 from a guess of 0.1 give a value of 0 at once, so the step is 0 and 0.1 is
    /// returned.
    /// </summary>
    protected internal static FormulaValue InternalRateOfReturn(EvalContext context, FormulaValue result, EvalResult cashFlows, FormulaValue guessValue)
    {
        EvalResult[] ranges = new EvalResult[1];
        ranges[0] = cashFlows;
        OperandList list = context.a(ranges);
        int count = list.a();
        // The array is sized for every operand, and numbers are packed at its front. Unused slots
        // at the end stay 0 and add nothing to the sums below, even though the Newton loop runs
        // over the whole array.
        double[] flows = new double[count];
        
        
		try
        {
            double guess = guessValue.ToNumber();
            int hasPositive = 0;
            int hasNegative = 0;
            int numberCount = 0;
            for (int index = 0; index < count; index = index + 1)
            {
                FormulaValue value = list.@if(index);
                if (value.IsError())
                {
                    throw value.GetError();
                }
                if (value.GetKind() == 2)
                {
                    flows[numberCount] = value.GetNumber();
                    // Each flag becomes 1 at the first value of its sign and then stays 1.
                    if (hasPositive == 0 && !(flows[numberCount] > 0))
                    {
                        hasPositive = 0;
                    }
                    else
                    {
                        hasPositive = 1;
                    }
                    if (hasNegative == 0 && !(flows[numberCount] < 0))
                    {
                        hasNegative = 0;
                    }
                    else
                    {
                        hasNegative = 1;
                    }
                    numberCount++;
                }
            }
            if (hasNegative == 0 || hasPositive == 0)
            {
                throw EvalException.g;
            }
            double change = 1;
            int iteration = 0;
            double rate;
            // A guess of -1 would make 1 + rate zero in the discounting, so that guess is replaced
            // by 0.1.
            if (guess == -1.0)
            {
                rate = 0.1;
            }
            else
            {
                rate = guess;
            }
            while(((change > 0.0000001) && (iteration < 20)))
            {
                double presentValue = 0;
                double derivative = 0;
                int length = flows.Length;
                for (int period = 0; period < length; period = period + 1)
                {
                    double flow = flows[period];
                    presentValue += flow / System.Math.Pow(1 + rate, period);
                    // This is the derivative of flow / (1 + rate)^period with respect to rate,
                    // which gives the slope for the Newton step.
                    derivative += -(period) * flow / System.Math.Pow(1 + rate, period + 1.0);
                }
                
				double next = rate - presentValue / derivative;
                iteration++;
                change = System.Math.Abs(next - rate);
                rate = next;
            }
			// When the search started from 0, a result within 0.0000001 of zero is reported as
			// exactly 0.
			if (guess == 0.0 && System.Math.Abs(rate) < 0.0000001)
			{
			    rate = 0;
			}
            // The rate is kept only if the last step changed it by less than 0.0000001; otherwise
            // EvalException.g is thrown and then stored by the catch below.
            if (change < 0.0000001)
            {
                result.SetNumber(rate);
                return result;
            }
            throw EvalException.g;
        }
        catch (EvalException error)
        {
			result.SetError(error);
		}
        return result;
    }
    
    /// <summary>
    /// Returns the interest for period period on a loan of present repaid in periods equal
    /// principal parts. The value is -present * rate less a share of it that grows linearly with
    /// period. Example: rate 0.1, present 1000, periods 4 gives -100 + 25 = -75 for period 1 and 0
    /// for period 4.
    /// </summary>
    protected internal static FormulaValue LinearDepreciation(FormulaValue result, FormulaValue rateValue, FormulaValue periodValue, FormulaValue periodsValue
		, FormulaValue presentValue)
    {
    
        try
        {
            double rate = rateValue.ToNumber();
            int period = com.ms.vjsharp.util.Utilities.doubleToInt(periodValue.ToNumber());
            int periods = com.ms.vjsharp.util.Utilities.doubleToInt(periodsValue.ToNumber());
            double present = presentValue.ToNumber();
            // period and periods are converted with doubleToInt, and period must lie from 1
            // through periods. That also rejects periods below 1, so the division by periods below
            // never sees 0.
            if (period < 1 || period > periods)
            {
                result.SetError(EvalException.g);
                return result;
            }
            double interest = -present * rate;
            result.SetNumber(interest - interest / periods * period);
        }
        catch (EvalException error)
        {
            result.SetError(error);
        }
        return result;
    }
    
    /// <summary>
    /// Splits the numeric operands into a positive group, where zero counts as positive, and a
    /// negative group, each holding 0.0 in the other group's places. It then combines the
    /// DiscountedSum of each as ((1 + reinvest)^n * -sumPositive / ((1 + finance) *
    /// sumNegative))^(1 / (n - 1)) - 1, where n counts all numeric operands. Example: flows -1000
    /// and 1210 at both rates 0.1 give 1.21 * -1000 / (1.1 * -909.09) = 1.21, so the result is
    /// 0.21.
    /// </summary>
    protected internal static FormulaValue ModifiedRateOfReturn(EvalContext context, FormulaValue result, EvalResult cashFlows, FormulaValue financeRateValue, FormulaValue reinvestRateValue)
    {
        EvalResult[] ranges = new EvalResult[1];
        ranges[0] = cashFlows;
        OperandList list = context.a(ranges);
        int count = list.a();
        try
        {
            java.util.Vector positives = new java.util.Vector();
            java.util.Vector negatives = new java.util.Vector();
            int positiveCount = 0;
            int negativeCount = 0;
            for (int index = 0; index < count; index++)
            {
                FormulaValue value = list.@if(index);
                if (value.IsError())
                {
                    throw value.GetError();
                }
                if (value.GetKind() == 2)
                {
                    if (value.ToNumber() >= 0)
                    {
                        positives.addElement(value);
                        negatives.addElement(new FormulaValue(0.0));
                        positiveCount++;
                    }
                    else
                    {
                        negatives.addElement(value);
                        positives.addElement(new FormulaValue(0.0));
                        negativeCount++;
                    }
                }
            }
            // Each group needs at least one member; with no negative value the denominator sum
            // would be 0. If either group is empty, EvalException.k is thrown.
            if (positiveCount < 1 || negativeCount < 1)
            {
                throw EvalException.k;
            }
            FormulaValue[] positiveValues = new FormulaValue[positives.size()];
            for (int index = 0; index < positives.size(); index = index + 1)
            {
                positiveValues[index] = (FormulaValue)(positives.elementAt(index));
            }
            FormulaValue[] negativeValues = new FormulaValue[negatives.size()];
            for (int index = 0; index < negatives.size(); index = index + 1)
            {
                negativeValues[index] = (FormulaValue)(negatives.elementAt(index));
            }
            double financeRate = financeRateValue.ToNumber();
            double reinvestRate = reinvestRateValue.ToNumber();
            // total is at least 2 here, so 1 / (total - 1) never divides by zero. The two
            // DiscountedSum calls below write into result in turn. Each GetNumber reads its value
            // before the next call overwrites it, and result.SetNumber then replaces both.
            float total = positiveCount + negativeCount;
            // Each group holds zeros in the other group's places, so DiscountedSum counts positions
            // within the original sequence.
            double rate = System.Math.Pow(System.Math.Pow(1 + reinvestRate, total)
				 * -DiscountedSum(context, result, reinvestRateValue, positiveValues).GetNumber() / ((1 + financeRate) * DiscountedSum(context, 
				result, financeRateValue, negativeValues).GetNumber()), (double)(1 / (total - 1))) - 1;
            result.SetNumber(rate);
        }
        catch (EvalException error)
        {
            result.SetError(error);
        }
        return result;
    }
    
    /// <summary>
    /// Passes a future value of 0.
    /// </summary>
    protected internal static FormulaValue NumberOfPeriods(FormulaValue result, FormulaValue rateValue, FormulaValue paymentValue, FormulaValue presentValue)
    {
        return NumberOfPeriods(result, rateValue, paymentValue, presentValue, new FormulaValue(0.0));
    }
    
    /// <summary>
    /// Passes a type of 0.
    /// </summary>
    protected internal static FormulaValue NumberOfPeriods(FormulaValue result, FormulaValue rateValue, FormulaValue paymentValue, FormulaValue presentValue
		, FormulaValue futureValue)
    {
        return NumberOfPeriods(result, rateValue, paymentValue, presentValue, futureValue, new FormulaValue(0.0));
    }
    
    /// <summary>
    /// Solves present * (1 + rate)^n + payment * (1 + rate * type) * annuity + future = 0 for n in
    /// closed form, as n = log(ratio) / log(1 + rate). Example: rate 0.1, payment -576.19, present
    /// 1000, future 0, type 0 gives a ratio of -576.19 / (100 - 576.19) = 1.21, and log 1.21 / log
    /// 1.1 = 2.
    /// </summary>
    protected internal static FormulaValue NumberOfPeriods(FormulaValue result, FormulaValue rateValue, FormulaValue paymentValue, FormulaValue presentValue
		, FormulaValue futureValue, FormulaValue typeValue)
    {
    
        try
        {
            double rate = rateValue.ToNumber();
            double payment = paymentValue.ToNumber();
            double present = presentValue.ToNumber();
            double future = futureValue.ToNumber();
            int type = com.ms.vjsharp.util.Utilities.doubleToInt(typeValue.ToNumber());
            // Only positive rates are accepted. At rate 0, log(1 + rate) would be 0 and the closed
            // form would divide by it, so EvalException.k is set.
            if (rate <= 0)
            {
                result.SetError(EvalException.k);
                return result;
            }
            double ratio = (payment * (1 + rate * type) - future * rate) / (present * rate + payment * (1 + rate * type));
            // A ratio at or below zero has no real logarithm, so no number of periods satisfies
            // the inputs.
            if (ratio <= 0)
            {
                result.SetError(EvalException.g);
                return result;
            }
            result.SetNumber(System.Math.Log(ratio) / System.Math.Log(1 + rate));
        }
        catch (EvalException error)
        {
            result.SetError(error);
        }
        return result;
    }
    
    /// <summary>
    /// Discounts each qualifying operand by (1 + rate)^position, with the first at position 1, so
    /// every value is treated as falling at the end of its period. Operands of kind 2, and operands
    /// that are neither flagged nor NaN, take the next position; others are skipped and do not
    /// advance it. Example: 110 and 121 at rate 0.1 give 100 + 100 = 200.
    /// </summary>
    protected internal static FormulaValue DiscountedSum(EvalContext context, FormulaValue result, FormulaValue rateValue, ICellContent[] values)
    {
        OperandList list = context.a(values);
        
        try
        {
            double rate = rateValue.ToNumber();
            double sum = 0;
            int count = list.a();
            int index = 0;
            int position = 0;
            for (; index < count; index = index + 1)
            {
                FormulaValue value = list.@if(index);
                if (value.IsError())
                {
                    throw value.GetError();
                }
                if (value.GetKind() == 2 || !value.IsFlagged() && !value.IsNaN())
                {
                    sum += value.GetNumber() / System.Math.Pow(1 + rate, position + 1);
                    position++;
                }
            }
            result.SetNumber(sum);
        }
        catch (EvalException error)
        {
            result.SetError(error);
        }
        return result;
    }
    
    /// <summary>
    /// Passes a future value of 0.
    /// </summary>
    protected internal static FormulaValue DiscountedSum(FormulaValue result, FormulaValue rateValue, FormulaValue periodsValue, FormulaValue presentValue)
    {
        return DiscountedSum(result, rateValue, periodsValue, presentValue, new FormulaValue(0.0));
    }
    
    /// <summary>
    /// Passes a type of 0.
    /// </summary>
    protected internal static FormulaValue DiscountedSum(FormulaValue result, FormulaValue rateValue, FormulaValue periodsValue, FormulaValue presentValue
		, FormulaValue futureValue)
    {
        return DiscountedSum(result, rateValue, periodsValue, presentValue, futureValue, new FormulaValue(0.0));
    }
    
    /// <summary>
    /// Returns the level payment from PaymentAmount; a present of 1000 over 2 periods at 0.1 gives
    /// -576.19.
    /// </summary>
    protected internal static FormulaValue DiscountedSum(FormulaValue result, FormulaValue rateValue, FormulaValue periodsValue, FormulaValue presentValue
		, FormulaValue futureValue, FormulaValue typeValue)
    {
    
        try
        {
            double rate = rateValue.ToNumber();
            double periods = periodsValue.ToNumber();
            double present = presentValue.ToNumber();
            double future = futureValue.ToNumber();
            int type = com.ms.vjsharp.util.Utilities.doubleToInt(typeValue.ToNumber());
            result.SetNumber(PaymentAmount(rate, periods, present, future, type));
        }
        catch (EvalException error)
        {
            result.SetError(error);
        }
        return result;
    }
    
    /// <summary>
    /// Passes a future value of 0.
    /// </summary>
    protected internal static FormulaValue InterestPortion(FormulaValue result, FormulaValue rateValue, FormulaValue periodValue, FormulaValue periodsValue
		, FormulaValue presentValue)
    {
        return InterestPortion(result, rateValue, periodValue, periodsValue, presentValue, new FormulaValue(0.0));
    }
    
    /// <summary>
    /// Passes a type of 0.
    /// </summary>
    protected internal static FormulaValue InterestPortion(FormulaValue result, FormulaValue rateValue, FormulaValue periodValue, FormulaValue periodsValue
		, FormulaValue presentValue, FormulaValue futureValue)
    {
        return InterestPortion(result, rateValue, periodValue, periodsValue, presentValue, futureValue, new FormulaValue(0.0));
    }
    
    /// <summary>
    /// Returns the principal part of the level payment in period period: the payment less the
    /// interest that CumulativePrincipal would count for that one period. Example: rate 0.1,
    /// periods 2, present 1000, type 0 gives -576.19 + 100 = -476.19 for period 1 and -523.81 for
    /// period 2.
    /// </summary>
    protected internal static FormulaValue InterestPortion(FormulaValue result, FormulaValue rateValue, FormulaValue periodValue, FormulaValue periodsValue
		, FormulaValue presentValue, FormulaValue futureValue, FormulaValue typeValue)
    {
    
        try
        {
            double rate = rateValue.ToNumber();
            double period = periodValue.ToNumber();
            double periods = periodsValue.ToNumber();
            double present = presentValue.ToNumber();
            double future = futureValue.ToNumber();
            int type = com.ms.vjsharp.util.Utilities.doubleToInt(typeValue.ToNumber());
            if (period <= 0 || period > periods)
            {
                result.SetError(EvalException.g);
                return result;
            }
            double payment = PaymentAmount(rate, periods, present, future, type);
            double principal;
            // Period 1 has no earlier balance for FutureBalance to give, so its interest is
            // present * rate at type 0 and nothing at type 1.
            if (period == 1)
            {
                if (type == 0)
                {
                    principal = payment + present * rate;
                }
                else
                {
                    principal = payment;
                }
            }
            else
            {
                double interest;
                if (type == 1)
                {
                    interest = (FutureBalance(rate, period - 2.0, payment, present, type) - payment) * rate;
                }
                else
                {
                    interest = FutureBalance(rate, period - 1, payment, present, type) * rate;
                }
                principal = payment - interest;
            }
            result.SetNumber(principal);
        }
        catch (EvalException error)
        {
            result.SetError(error);
        }
        return result;
    }
    
    /// <summary>
    /// Passes a future value of 0.
    /// </summary>
    protected internal static FormulaValue PrincipalPortion(FormulaValue result, FormulaValue rateValue, FormulaValue periodsValue, FormulaValue paymentValue)
    {
        return PrincipalPortion(result, rateValue, periodsValue, paymentValue, new FormulaValue(0.0));
    }
    
    /// <summary>
    /// Passes a type of 0.
    /// </summary>
    protected internal static FormulaValue PrincipalPortion(FormulaValue result, FormulaValue rateValue, FormulaValue periodsValue, FormulaValue paymentValue
		, FormulaValue futureValue)
    {
        return PrincipalPortion(result, rateValue, periodsValue, paymentValue, futureValue, new FormulaValue(0.0));
    }
    
    /// <summary>
    /// Returns the present value that the given payments and future value pay off, as (-future -
    /// payment * (1 + rate * type) * annuity) / growth. When rate is 0 it returns -future - periods
    /// * payment instead. Example: rate 0.1, periods 2, payment -576.19 gives 576.19 * 2.1 / 1.21 =
    /// 1000.
    /// </summary>
    protected internal static FormulaValue PrincipalPortion(FormulaValue result, FormulaValue rateValue, FormulaValue periodsValue, FormulaValue paymentValue
		, FormulaValue futureValue, FormulaValue typeValue)
    {
    
        try
        {
            double rate = rateValue.ToNumber();
            double periods = periodsValue.ToNumber();
            double payment = paymentValue.ToNumber();
            double future = futureValue.ToNumber();
            int type = com.ms.vjsharp.util.Utilities.doubleToInt(typeValue.ToNumber());
            if (rate == 0)
            {
                result.SetNumber(-future - periods * payment);
                return result;
            }
            double growth = GrowthFactor(rate, periods);
            double annuity = AnnuityFactor(rate, periods);
            // growth reaches 0 when rate is -1 with positive periods, and the division below would
            // then fail, so EvalException.k is set.
            if (growth == 0)
            {
                result.SetError(EvalException.k);
                return result;
            }
            result.SetNumber((-future - payment * (1 + rate * type) * annuity) / growth);
        }
        catch (EvalException error)
        {
            result.SetError(error);
        }
        return result;
    }
    
    /// <summary>
    /// Passes a future value of 0, a type of 0 and a guess of 0.1.
    /// </summary>
    protected internal static FormulaValue InterestRate(FormulaValue result, FormulaValue periodsValue, FormulaValue paymentValue, FormulaValue presentValue)
    {
        FormulaValue futureValue = new FormulaValue(0.0);
        FormulaValue typeValue = new FormulaValue(0.0);
        FormulaValue guessValue = new FormulaValue(0.1);
        return InterestRate(result, periodsValue, paymentValue, presentValue, futureValue, typeValue, guessValue);
    }
    
    /// <summary>
    /// Passes a type of 0 and a guess of 0.1.
    /// </summary>
    protected internal static FormulaValue InterestRate(FormulaValue result, FormulaValue periodsValue, FormulaValue paymentValue, FormulaValue presentValue
		, FormulaValue futureValue)
    {
        FormulaValue typeValue = new FormulaValue(0.0);
        FormulaValue guessValue = new FormulaValue(0.1);
        return InterestRate(result, periodsValue, paymentValue, presentValue, futureValue, typeValue, guessValue);
    }
    
    /// <summary>
    /// Passes a guess of 0.1.
    /// </summary>
    protected internal static FormulaValue InterestRate(FormulaValue result, FormulaValue periodsValue, FormulaValue paymentValue, FormulaValue presentValue, FormulaValue futureValue
		, FormulaValue typeValue)
    {
        return InterestRate(result, periodsValue, paymentValue, presentValue, futureValue, typeValue, new FormulaValue(0.1));
    }
    
    /// <summary>
    /// Finds the rate solving future + present * (1 + rate)^periods + payment * (1 + rate * type) *
    /// annuity = 0 by Newton's method. It takes at most 60 steps and stops once a step changes the
    /// rate by less than 0.0000001. If that fails and the guess was above 1, the whole search runs
    /// once more from 1.0; that guess is not above 1, so the retry cannot repeat. Example: periods
    /// 2, payment -576.19, present 1000 from a guess of 0.1 gives a value of 0, a zero step, and
    /// the result 0.1.
    /// </summary>
    protected internal static FormulaValue InterestRate(FormulaValue result, FormulaValue periodsValue, FormulaValue paymentValue, FormulaValue presentValue
		, FormulaValue futureValue, FormulaValue typeValue, FormulaValue guessValue)
    {
        int retry = 0;
        int maxIterations = 60;
        double tolerance = 0.0000001;
    
        try
        {
            double periods = periodsValue.ToNumber();
            double payment = paymentValue.ToNumber();
            double present = presentValue.ToNumber();
            double future = futureValue.ToNumber();
            double type;
            if (typeValue.ToNumber() != 0)
            {
                type = 1;
            }
            else
            {
                type = 0;
            }
            double rate = guessValue.ToNumber();
            // The retry flag is settled from the original guess before the loop changes rate.
            if (rate > 1)
            {
                retry = 1;
            }
            else
            {
                retry = 0;
            }
            int iteration = 0;
            double next = double.MaxValue;
            double change = 1;
            while (iteration < maxIterations && change >= tolerance)
            {
                if (rate != 0)
                {
                    double value = future + present * GrowthFactor(rate, periods) + payment * (1 + rate * type) * 
						AnnuityFactor(rate, periods);
                    // This is the analytic derivative of the value above with respect to rate.
                    // When it is 0 no step is computed, and next keeps its previous value.
                    double slope = periods * GrowthFactor(rate, periods - 1) * (present + payment * (type + 1 /
						 rate)) - payment * AnnuityFactor(rate, periods) / rate;
                    if (slope != 0)
                    {
                        next = rate - value / slope;
                    }
                }
                else
                {
                    // The general slope divides by rate, so at rate 0 this uses the value present
                    // + payment * periods + future and its limiting slope present * periods +
                    // payment * (periods * (periods - 1) + 2 * type * periods) / 2.
                    next = rate - (present + payment * periods + future) / (present * periods + payment * (periods
						 * (periods - 1) + 2.0 * type * periods) / 2.0);
                }
                iteration++;
                change = System.Math.Abs(next - rate);
                rate = next;
            }
            if (change <= tolerance)
            {
                result.SetNumber(rate);
                return result;
            }
            if (retry != 0)
            {
                // The recursive call writes into the same result and returns it, so CopyFrom
                // receives that same object.
                result.CopyFrom(InterestRate(result, periodsValue, paymentValue, presentValue, futureValue, typeValue
					, new FormulaValue(1.0)));
                return result;
            }
            result.SetError(EvalException.g);
        }
        catch (EvalException error)
        {
            result.SetError(error);
        }
        return result;
    }
    
    /// <summary>
    /// Returns (cost - salvage) / life for every period; cost 1000, salvage 100, life 5 gives 180.
    /// life must be positive.
    /// </summary>
    protected internal static FormulaValue StraightLineDepreciation(FormulaValue result, FormulaValue costValue, FormulaValue salvageValue, FormulaValue lifeValue)
    {
        double cost;
        double salvage;
        double life;
        
        try
        {
            cost = costValue.ToNumber();
            salvage = salvageValue.ToNumber();
            life = lifeValue.ToNumber();
            if (life <= 0)
            {
                result.SetError(EvalException.g);
                return result;
            }
            result.SetNumber((cost - salvage) / life);
        }
        catch (EvalException error)
        {
            result.SetError(error);
        }
        return result;
    }
    
    /// <summary>
    /// Charges (cost - salvage) times (life - period + 1) over the sum 1 + 2 + ... + life, which is
    /// written as life * (life + 1) / 2. Example: cost 1000, salvage 100, life 5 gives 900 * 5 * 2
    /// / 30 = 300 for period 1 and 60 for period 5.
    /// </summary>
    protected internal static FormulaValue SumOfYearsDepreciation(FormulaValue result, FormulaValue costValue, FormulaValue salvageValue, FormulaValue lifeValue
		, FormulaValue periodValue)
    {
        double cost;
        double salvage;
        double life;
        double period;
        
        
        try
        {
            cost = costValue.ToNumber();
            salvage = salvageValue.ToNumber();
            life = lifeValue.ToNumber();
            period = periodValue.ToNumber();
            if (life <= 0)
            {
                result.SetError(EvalException.k);
                return result;
            }
            result.SetNumber((cost - salvage) * (life - period + 1) * 2.0 / (life * (life + 1)));
        }
        catch (EvalException error)
        {
            result.SetError(error);
        }
        return result;
    }
    
    /// <summary>
    /// Passes a factor of 2.
    /// </summary>
    protected internal static FormulaValue RateSolver(FormulaValue result, FormulaValue costValue, FormulaValue salvageValue, FormulaValue lifeValue
		, FormulaValue startValue, FormulaValue endValue)
    {
        return RateSolver(result, costValue, salvageValue, lifeValue, startValue, endValue, new FormulaValue(2.0));
    }
    
    /// <summary>
    /// Forwards to CashFlowSum with noSwitch false, which allows the switch to straight-line.
    /// </summary>
    protected internal static FormulaValue RateSolver(FormulaValue result, FormulaValue costValue, FormulaValue salvageValue, FormulaValue lifeValue
		, FormulaValue startValue, FormulaValue endValue, FormulaValue factorValue)
    {
        return CashFlowSum(result, costValue, salvageValue, lifeValue, startValue, endValue, factorValue, new FormulaValue(false));
    }
    
    /// <summary>
    /// Sums the per-period amounts from DoubleDecliningDepreciation for periods doubleToInt(start)
    /// + 1 through doubleToInt(end), switching to straight-line once that gives more. linear holds
    /// the book value left after the current period, minus salvage, spread over the periods still
    /// remaining, and it is compared with the next period's declining amount. Example: cost 1000,
    /// salvage 100, life 5, factor 2, start 0, end 2 gives 400 (linear becomes 500 / 4 = 125) plus
    /// 240, for a total of 640.
    /// </summary>
    protected internal static FormulaValue CashFlowSum(FormulaValue result, FormulaValue costValue, FormulaValue salvageValue, FormulaValue lifeValue, FormulaValue startValue
		, FormulaValue endValue, FormulaValue factorValue, FormulaValue noSwitchValue)
    {
        bool invert = true;
        
        int switchToLinear = 1;
        
        try
        {
            double cost = costValue.ToNumber();
            double salvage = salvageValue.ToNumber();
            double life = lifeValue.ToNumber();
            double start = startValue.ToNumber();
            double end = endValue.ToNumber();
            double factor = factorValue.ToNumber();
            // XOR with true inverts the flag: noSwitch false gives 1, which allows the switch, and
            // noSwitch true gives 0.
            switchToLinear = noSwitchValue.AsBoolean() ^ invert ? 1 : 0;
            double total = 0;
            double linear = 0;
            double declining = 0;
            // This is the same rate that DoubleDecliningDepreciation uses, factor / life, and is
            // needed here for the book value.
            double rate = factor * ((cost - 0) / life) / cost;
            // All inputs must be non-negative, life must be positive, end must be at least start,
            // and start must be below life.
            if (cost < 0 || salvage < 0 || life <= 0 || start < 0 || end < 0 || end < start
				 || start >= life)
            {
                result.SetError(EvalException.g);
                return result;
            }
            for (int period = com.ms.vjsharp.util.Utilities.doubleToInt(start) + 1; period <= com.ms.vjsharp.util.Utilities.doubleToInt(end); period = period + 1)
            {
                // result is used as scratch space for this call; its number is read at once and
                // later replaced by the total.
                declining = DoubleDecliningDepreciation(result, costValue, salvageValue, lifeValue, new FormulaValue((double)period), factorValue).ToNumber();
                // Once linear exceeds the declining amount it is used for this period, and it is
                // not recomputed while that stays true.
                if (switchToLinear != 0 && linear > declining)
                {
                    declining = linear;
                }
                else
                {
                    double bookValue = cost * System.Math.Pow(1 - rate, period);
                    linear = (bookValue - salvage) / (life - period);
                }
                total += declining;
            }
            result.SetNumber(total);
        }
        catch (EvalException error)
        {
            result.SetError(error);
        }
        return result;
    }
    
    /// <summary>
    /// Passes a starting guess of 0.1.
    /// </summary>
    protected internal static FormulaValue XirrForSeries(EvalContext context, FormulaValue result, EvalResult valueRange, EvalResult dateRange)
    {
        return XirrForSeries(context, result, valueRange, dateRange, new FormulaValue(0.1));
    }
    
    /// <summary>
    /// Pairs each value with a date by index, checks that dates do not decrease and that there is
    /// at least one positive and one negative number, and then solves for the rate at which
    /// DatedPresentValue is zero. XirrBySecant runs first, and XirrByBisection runs over the same
    /// arrays only if XirrBySecant leaves an error in result.
    /// </summary>
    protected internal static FormulaValue XirrForSeries(EvalContext context, FormulaValue result, EvalResult valueRange, EvalResult dateRange, FormulaValue guessValue)
    {
        EvalResult[] valueRanges = new EvalResult[1];
        valueRanges[0] = valueRange;
        OperandList valueList = context.a(valueRanges);
        EvalResult[] dateRanges = new EvalResult[1];
        dateRanges[0] = dateRange;
        OperandList dateList = context.a(dateRanges);
        int valueCount = valueList.a();
        int dateCount = dateList.a();
        
        try
        {
            // The two ranges must yield the same number of operands, because values and dates are
            // matched by index.
            if (valueCount != dateCount)
            {
                throw EvalException.g;
            }
            double guess = guessValue.ToNumber();
            int hasPositive = 0;
            int hasNegative = 0;
            for (int index = 0; index < valueCount; index = index + 1)
            {
                FormulaValue value = valueList.@if(index);
                FormulaValue date = dateList.@if(index);
                // For a pair with an empty side, the one-argument a is called on both lists at
                // that index, index steps back so the same position is read again, and the count
                // is re-read from valueList.
                if (date.IsEmpty() || value.IsEmpty())
                {
                    valueList.a(index);
                    dateList.a(index);
                    index--;
                    valueCount = valueList.a();
                }
            }
            // Both counts are re-read after that loop and then size the arrays.
            valueCount = valueList.a();
            dateCount = dateList.a();
            double[] flows = new double[valueCount];
            int[] days = new int[dateCount];
            for (int index = 0; index < valueCount; index = index + 1)
            {
                FormulaValue value = valueList.@if(index);
                FormulaValue date = dateList.@if(index);
                if (value.IsError() || date.IsError())
                {
                    throw value.GetError();
                }
                int day = com.ms.vjsharp.util.Utilities.doubleToInt(date.GetNumber());
                days[index] = day;
                // Each date must be no earlier than the one before it; the first date is the base
                // from which DatedPresentValue measures years.
                if (index > 0 && days[index] < days[index - 1])
                {
                    throw EvalException.g;
                }
                // A value whose kind is not 2 leaves its slot at 0 but keeps its date.
                if (value.GetKind() == 2)
                {
                    flows[index] = value.GetNumber();
                    if (hasPositive == 0 && !(flows[index] > 0))
                    {
                        hasPositive = 0;
                    }
                    else
                    {
                        hasPositive = 1;
                    }
                    if (hasNegative == 0 && !(flows[index] < 0))
                    {
                        hasNegative = 0;
                    }
                    else
                    {
                        hasNegative = 1;
                    }
                }
            }
            if (hasNegative == 0 || hasPositive == 0)
            {
                throw EvalException.g;
            }
			// XirrBySecant sets either a number or EvalException.g, so IsError tells whether the
			// fallback is needed.
			XirrBySecant(result, flows, days, guess);
			if (result.IsError())
			{
			    XirrByBisection(result, flows, days, guess);
			}
        }
        catch (EvalException error)
        {
            result.SetError(error);
        }
        return result;
    }
    
	/// <summary>
	/// Each pass estimates the slope of DatedPresentValue from two points a millionth of guess to
	/// either side, follows that line to its zero, and accepts the point if its value is within
	/// 0.00001 of zero; otherwise that point becomes the next guess. After 100 passes
	/// EvalException.g is set. Example: values -1000 and 1100 a year apart from a guess of 0.1 land
	/// at about 0.1, where the value is 0.
	/// </summary>
	private static void XirrBySecant(FormulaValue result, double[] values, int[] dates, double guess)
	{
		int maxIterations = 100;
		double tolerance = 0.000010;
	
		for (int iteration = 0; iteration < maxIterations; iteration = iteration + 1)
		{
		    // The step scales with guess, so the two points stay close relative to the rate being
		    // tried.
		    double step = guess / 1000000;
		    double low = guess - step;
		    double high = guess + step;
		    double lowValue = DatedPresentValue(values, dates, low);
		    double highValue = DatedPresentValue(values, dates, high);
		    double slope = (lowValue - highValue) / (low - high);
			// The line through both points meets zero at -intercept / slope, which is the next
			// estimate.
			double intercept = lowValue - slope * low;
			double estimate = -intercept / slope;
			double estimateValue = DatedPresentValue(values, dates, estimate);
			if (System.Math.Abs(estimateValue) < tolerance)
			{
			    result.SetNumber(estimate);
			    return;
			}
			guess = estimate;
		}
		result.SetError(EvalException.g);
	}
}
}
