/*
 * Represents a user-defined function call with a function index, a binding and up to 30 argument
 * expressions added in order through AddArgument. EvaluateDotNet evaluates each added argument
 * into a pooled value and converts it to a plain object. It then passes the object array to the
 * binding and maps the returned object back onto the result as a number, text or error.
 */
using System;
using java.lang;

namespace Spreadsheet.calc
{
	internal partial class UdfFormula : ICellContent
	{
		public UdfFormula(int functionIndex, EvalContext binding)
		{
			// The capacity is fixed and AddArgument does no bounds check, so a 31st argument
			// throws IndexOutOfRangeException.
			int capacity = 30;
			this.Arguments = new ICellContent[capacity];
			argumentCount = 0;
			this.FunctionIndex = functionIndex;
			this.Binding = binding;
		}
		protected internal void AddArgument(ICellContent argument)
		{
			Arguments[argumentCount] = argument;
			argumentCount++;
		}
		public virtual void dispose()
		{
			Arguments = null;
			Binding = null;
		}
		public FormulaValue evalValue(FormulaValue result)
		{
			EvalResult resolved = this.evaluate(result);
			return resolved.evalValue(result);
		}
		private FormulaValue EvaluateDotNet(FormulaValue result, int functionKey, CellPool pool, int poolOffset)
		{
			// values has one slot per added argument; the loop walks the whole Arguments array,
			// but only indexes below argumentCount are evaluated.
			int count = argumentCount;
			object[] values = new object[count];
			// Without Binding.y, a message is printed and the result becomes the
			// EvalException.@void error before any argument is evaluated.
			if (Binding.y == null)
			{
				java.lang.System.@out.println("DotNet User Defined Formulas are not available in Java");
				result.SetError(EvalException.@void);
				return result;
			}
			try
			{
				int length, index;
				FunctionHandle handle;
				object returned;
				double numberResult;
				string textResult;
				for (length = Arguments.Length, index = 0; index < length; index++)
				{
					if (index < argumentCount)
					{
						// Each argument evaluates into its own pooled FormulaValue at poolOffset +
						// index, so the pool must hold argumentCount items from that offset.
						EvalResult evaluated = Arguments[index].evaluate(pool.ItemAt(poolOffset + index));
						if (evaluated is Range)
						{
							values[index] = (Range)evaluated;
						}
						else
						{
							if (evaluated is FormulaValue)
							{
								FormulaValue value = (FormulaValue)evaluated;
								int valueKind = value.GetKind();
								// Empty becomes null, a number becomes java.lang.Double, text
								// becomes string and a boolean becomes java.lang.Boolean; ranges
								// are passed as Range objects.
								switch (valueKind)
								{
									case 1:
									{
										values[index] = null;
										break;
									}
									
									case 2:
									{
										java.lang.Double boxedNumber = new java.lang.Double(value.GetNumber());
										values[index] = boxedNumber;
										break;
									}
									
									case 4:
									{
										string text = value.GetText();
										values[index] = text;
										break;
									}
									
									case 8:
									{
										java.lang.Boolean boxedBool = new java.lang.Boolean(value.AsBoolean());
										values[index] = boxedBool;
										break;
									}
									
									case 16:
									{
										// An error argument becomes the result and the
										// function is not called.
										result.SetError(value.GetError());
										return result;
									}
									
								}
							}
							else
							{
								// A Cell argument is rejected with a PrilaTroException that names
								// it.
								if (evaluated is Cell)
								{
									java.lang.StringBuffer message = new java.lang.StringBuffer("Unsupported UDF parm type Cell:");
									PrilaTroException failure = new PrilaTroException(message.append((object)evaluated).ToString());
									throw failure;
								}
							}
						}
					}
				}
				// The handle is looked up by functionKey, not FunctionIndex, and its three fields
				// are passed along with the argument array.
				handle = (FunctionHandle)Binding.x.@if(functionKey);
				returned = Binding.y.evaluate(handle.a, handle.@do, handle.@new, values);
				// Only Double or string returns are accepted; a NaN double or any other returned
				// type becomes EvalException.@case.
				if (returned is java.lang.Double)
				{
					numberResult = ((java.lang.Double)returned).doubleValue();
					if (double.IsNaN(numberResult))
					{
						result.SetError(EvalException.@case);
					}
					else
					{
						result.SetNumber(numberResult);
					}
				}
				else
				{
					if (returned is string)
					{
						textResult = (string)returned;
						result.SetText(textResult);
					}
					else
					{
						result.SetError(EvalException.@case);
					}
				}
			}
			catch (EvalException error)
			{
				// An EvalException raised while evaluating arguments or calling the function
				// becomes the result's error instead of propagating.
				result.SetError(error);
			}
			return result;
		}
		private FormulaValue EvaluateJava(FormulaValue result, int functionKey, CellPool pool, int poolOffset)
		{
			return null;
		}
		public override string ToString()
		{
			return GetType().FullName + "@" + GetHashCode().ToString("x");
		}
		public new virtual object MemberwiseClone()
		{
			return base.MemberwiseClone();
		}
		protected internal int FunctionIndex;
		protected internal ICellContent[] Arguments;
		private int argumentCount;
		protected internal EvalContext Binding;
		private static IExtendedFormula extendedFormula;
	}
}
