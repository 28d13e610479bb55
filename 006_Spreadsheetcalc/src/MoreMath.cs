/*
 * Static numeric helpers for formula evaluation: a truncating remainder, half-away-from-zero
 * rounding, a base-10 logarithm, factorial, hyperbolic functions and their inverses written out
 * from exponentials and logarithms, and a digits-only text test.
 */
using System;

namespace Spreadsheet.calc
{
	public sealed class MoreMath
	{

		public static double mod(double x, double y)
		{
			// The cast truncates the quotient toward zero, so the result keeps the sign of x:
			// mod(-7, 3) gives z = -2 and -7 + 6 = -1.
			long z = (long)(x / y);
			double result = x - z * y;
			return result;
		}

		public static double round(double input, int places)
		{
			// Rounding the absolute value and then restoring the sign makes halves round away from
			// zero: round(-1.25, 1) scales 1.25 to 12.5, floors 13.0 to 13, and returns -1.3.
			int negint = 0;
			if (input < 0)
			{
				negint = 1;
				input = Math.Abs(input);
			}
			double pl = Math.Pow(10.0, (double)places);
			input *= pl;
			input = Math.Floor(input + 0.5);
			input /= pl;
			if (negint != 0)
			{
				input = -input;
			}
			return input;
		}

		public static double log10(double val)
		{
			return Math.Log(val) / Math.Log(10.0);

		}

		public static double fact(double x)
		{
			// The argument is truncated first, and anything at or below zero yields 1, so
			// fact(3.7) is 3*2*1 = 6.
			long xl = (long)x;
			if (xl <= 0L)
			{
				return 1L;
			}
			else
			{
				return (xl * fact(xl - 1L));
			}
		}

		public static double sinh(double x)
		{
			double val1 = (Math.Pow(Math.E, x) - Math.Pow(Math.E, -x)) / 2.0;
			return val1;

		}

		public static double cosh(double x)
		{
			double val1 = (Math.Pow(Math.E, x) + Math.Pow(Math.E, -x)) / 2.0;
			return val1;

		}

		public static double tanh(double x)
		{
			double val1 = (Math.Pow(Math.E, x) - Math.Pow(Math.E, -x)) / (Math.Pow(Math.E, x) + Math.Pow(Math.E, -x));
			return val1;

		}

		public static double asinh(double x)
		{
			double val1 = Math.Log(x + Math.Sqrt(1.0 + x * x));
			return val1;
		}

		public static double acosh(double x)
		{
			double val1 = Math.Log(Math.Sqrt(x * x - 1.0) + x);
			return val1;

		}

		public static double atanh(double x)
		{
			double val1 = (Math.Log(1.0 + x) - Math.Log(1.0 - x)) / 2.0;
			return val1;
		}

		/// <summary>
		/// True when the text is one or more decimal digits and nothing else.
		/// </summary>
		public static bool isNumber(string text)
		{
			if (text == null || text.Length == 0)
			{
				return false;
			}
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] < '0' || text[i] > '9')
				{
					return false;
				}
			}
			return true;
		}

	}

}
