/*
 * Static one-argument formula helpers, each of which tests or converts a CalcValue, writes the
 * outcome into the caller-supplied result and returns it. Most write a boolean. The error tests
 * detect errors by reading the value as text and catching FormulaError. On success, IsEven and
 * IsOdd return one of two shared FormulaOperators results instead of result.
 */
using System;
using com.ms.vjsharp.cor;
namespace Spreadsheet.calc
{
	[JavaFlags(48)]
	sealed class Operators
	{
		[JavaFlags(0)]
		internal Operators()
		{
		}
		/// <summary>
		/// The result is true exactly when value.IsEmpty() reports true.
		/// </summary>
		public static CalcValue CoerceBoolean(CalcValue result, CalcValue value)
		{
			result.SetBool(value.IsEmpty());
			return result;
		}
		
		/// <summary>
		/// True when reading value as text raises any error except FormulaError.NotAvailable. NotError covers
		/// only that error, and both give false when no error is raised.
		/// </summary>
		public static CalcValue EvaluateIsError(CalcValue result, CalcValue value)
		{
			try
			{
				value.AsText();
				result.SetBool(false);
			}
			catch (FormulaError error)
			{
				result.SetBool(!error.Equals(FormulaError.NotAvailable));
			}
			return result;
		}
		
		public static CalcValue OrOp(CalcValue result, CalcValue value)
		{
			try
			{
				// EvaluateIsError is read before NotError overwrites the shared result. Together
				// the two cases give true whenever reading the value as text raises any
				// FormulaError.
				result.SetBool(EvaluateIsError(result, value).AsBool() || NotError(result, value).AsBool());
			}
			catch (FormulaError error)
			{
				result.SetError(error);
			}
			return result;
		}
		
		public static CalcValue IsEven(CalcValue result, CalcValue value)
		{
			try
			{
				// Any FormulaError raised while reading the number is replaced by ValueError.
				int number = com.ms.vjsharp.util.Utilities.doubleToInt(value.RequireNumber());
				// Integer division rounds toward zero, so the test also works for negatives:
				// -3/2*2 is -2, not -3, so -3 is odd, while 4/2*2 is 4, so 4 is even.
				if (number / 2 * 2 == number)
				{
					return FormulaOperators.SharedResultG;
				}
				
				return FormulaOperators.SharedResultH;
			}
			catch (FormulaError)
			{
				result.SetError(FormulaError.ValueError);
				return result;
			}
		}
		
		public static CalcValue Assign(CalcValue result, CalcValue value)
		{
			// The result is true only when value is a boolean.
			result.SetBool(value.IsBool());
			return result;
		}
		
		public static CalcValue NotError(CalcValue result, CalcValue value)
		{
			try
			{
				value.AsText();
				result.SetBool(false);
			}
			catch (FormulaError error)
			{
				result.SetBool(error.Equals(FormulaError.NotAvailable));
			}
			return result;
		}
		
		public static CalcValue NotOp(CalcValue result, CalcValue value)
		{
			try
			{
				// Negates AndNotOp, so the result is false for text that is not a valid number and
				// true otherwise.
				result.SetBool(!AndNotOp(result, value).AsBool());
			}
			catch (FormulaError error)
			{
				result.SetError(error);
			}
			return result;
		}
		
		public static CalcValue AndOp(CalcValue result, CalcValue value)
		{
			// True for a valid number that is not a boolean.
			result.SetBool(value.IsValidNumber() && !value.IsBool());
			return result;
		}
		
		public static CalcValue IsOdd(CalcValue result, CalcValue value)
		{
			try
			{
				int number = com.ms.vjsharp.util.Utilities.doubleToInt(value.RequireNumber());
				// Uses the same parity test as IsEven with the two shared results swapped.
				if (number / 2 * 2 == number)
				{
					return FormulaOperators.SharedResultH;
				}
				
				return FormulaOperators.SharedResultG;
			}
			catch (FormulaError)
			{
				result.SetError(FormulaError.ValueError);
				return result;
			}
		}
		
		public static CalcValue CopyValue(CalcValue result, CalcValue value)
		{
			// Reports whether value has already been evaluated.
			result.SetBool(value.HasBeenEvaluated());
			return result;
		}
		
		public static CalcValue AndNotOp(CalcValue result, CalcValue value)
		{
			result.SetBool(value.HasText() && !value.IsValidNumber());
			return result;
		}
		
		public static CalcValue ToNumber(CalcValue result, CalcValue value)
		{
			try
			{
				// Only types 2 and 8 are read as numbers, with NaN mapped to 0. An error value
				// passes its own error through, and any other type becomes 0.
				if (value.GetValueType() == 2 || value.GetValueType() == 8)
				{
					double number = value.RequireNumber();
					if (System.Double.IsNaN(number))
					{
						number = 0;
					}
					
					result.SetNumber(number);
				}
				else if (value.IsError())
				{
					result.SetError(value.GetError());
				}
				else
				{
					result.SetNumber((double) 0);
				}
			}
			catch (FormulaError error)
			{
				result.SetError(error);
			}
			return result;
		}
		
		public static CalcValue SetError(CalcValue result)
		{
			// Yields FormulaError.NotAvailable whatever the input.
			result.SetError(FormulaError.NotAvailable);
			return result;
		}
		
		public static CalcValue SizeOf(CalcValue result, CalcValue value)
		{
			// Types outside the switch keep the default size of 1; type 8 gives 4 and type 16
			// gives 16.
			int size = 1;
			int type = value.GetValueType();
			switch (type)
			{
				
				case 1: 
				case 2: 
					size = 1;
					break;
				
				case 4: 
					size = 2;
					break;
				
				case 8: 
					size = 4;
					break;
				
				case 16: 
					size = 16;
					break;
			}
			
			result.SetNumber((double) size);
			return result;
		}
	}
}
