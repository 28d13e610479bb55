/*
 * Turns a formula string into a tree of IEvaluator objects by recursive descent over one shared
 * static TokenReader. Parse loads the text into the tokenizer and calls ParseExpression.
 * ParseExpression reads a leading operand through ParseOperand and attaches any following
 * parenthesised or comma-separated expressions to it as arguments of a UserFunctionCall.
 * ParseOperand turns a numeric token into a function call by index. It turns a letter code with
 * numeric arguments into cells, ranges, names or constants built through the Workbook in context,
 * and it turns "a" into an ArgumentList of literals. The tokenizer and context are static, so
 * SetContext has to be called before Parse, and every parse shares both.
 */
using System;
using com.ms.vjsharp.lang;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.util;
namespace Spreadsheet.calc
{
	internal class FormulaParser
	{
		/// <summary>
		/// Shared by every parse; SetSourceText replaces its text at the start of each Parse call.
		/// </summary>
		protected internal static TokenReader tokenizer = new TokenReader();
		/// <summary>
		/// Stays null until SetContext is called. It is dereferenced for each letter code except
		/// "v" with zero or one argument, and it is handed to every UserFunctionCall.
		/// </summary>
		static Workbook context = null;
		static bool parseOption = false;
		internal FormulaParser() { }

		/// <summary>
		/// Returns null, with the ')' pushed back, when an operand position holds a closing
		/// parenthesis. ParseExpression treats that null as the end of an argument list.
		/// </summary>
		static IEvaluator ParseOperand(TokenReader input)
		{
			try
			{
				int token = input.NextToken();
				if (token == -3)
				{
					if ("v".Equals(input.StringValue) || "x".Equals(input.StringValue) || "n".Equals(input.StringValue) || "r".Equals(input.StringValue) || "c".Equals(input.StringValue) || "e".Equals(input.StringValue))
					{
						// The first number is held in number. When a second number arrives, the
						// first is moved into indices[0], so a lone number keeps its double value
						// for "v" and "e". For example, c(3,4) gives indices[0]=3, indices[1]=4
						// and count=2. A text argument raises count but fills no slot, and the six
						// slots match the largest case, "r" with six arguments.
						int count = 0;
						int[] indices = new int[6];
						String kind = input.StringValue;
						String text = null;
						double number = 0.0;
						// The token after the letter is discarded without being checked.
						input.NextToken();
						int next;
						while ((next = input.NextToken()) != 41)
						{
							if (next == -2)
							{
								if (count == 0)
								{
									number = input.NumberValue;
								}
								else if (count == 1)
								{
									indices[0] = Utilities.doubleToInt(number);
									indices[count] = Utilities.doubleToInt(input.NumberValue);
								}
								else
								{
									indices[count] = Utilities.doubleToInt(input.NumberValue);
								}
								count++;
							}
							else if (next == -3 || next == 34)
							{
								text = input.StringValue;
								count++;
							}
							else if (next == -1)
							{
								// Token -1 also ends the loop, so the argument list is accepted
								// even when no closing token appears.
								break;
							}
						}
						// The last token read goes back into the stream for the caller to read
						// next.
						input.PushBack();
						// The kind letter and argument count together pick the target. "c" returns
						// the context's own object, "v" and "x" wrap it in an evaluator, and
						// four-argument "v" or "x" use DelegatingEvaluator instead of
						// FormulaEvaluator. Any combination not listed falls through to the
						// exception.
						if ("c".Equals(kind) && count == 2)
						{
							return context.GetCell(indices[0], indices[1]);
						}
						if ("c".Equals(kind) && count == 3)
						{
							return context.GetCellInSheet(indices[0], indices[1], indices[2]);
						}
						if ("c".Equals(kind) && count == 4)
						{
							return context.CreateArrayCell(indices[0], indices[1], indices[2], indices[3]);
						}
						if ("v".Equals(kind) && count == 0)
						{
							return new CalcValue();
						}
						if ("v".Equals(kind) && count == 1)
						{
							if (text != null)
							{
								// With one argument, "true" or "false" in any letter case becomes
								// a boolean and any other text becomes a string. A lone number
								// becomes a numeric value.
								if (string.Equals(text, "true", StringComparison.OrdinalIgnoreCase))
								{
									return new CalcValue(true);
								}
								if (string.Equals(text, "false", StringComparison.OrdinalIgnoreCase))
								{
									return new CalcValue(false);
								}
								return new CalcValue(text);
							}
							return new CalcValue(number);
						}
						if ("v".Equals(kind) && count == 2)
						{
							return new FormulaEvaluator(context.GetCell(indices[0], indices[1]));
						}
						if ("v".Equals(kind) && count == 3)
						{
							return new FormulaEvaluator(context.GetCellInSheet(indices[0], indices[1], indices[2]));
						}
						if ("v".Equals(kind) && count == 4)
						{
							return new DelegatingEvaluator(context.CreateArrayCell(indices[0], indices[1], indices[2], indices[3]));
						}
						if ("x".Equals(kind) && count == 2)
						{
							return new FormulaEvaluator(context.GetCell(indices[0], indices[1]), true);
						}
						if ("x".Equals(kind) && count == 3)
						{
							return new FormulaEvaluator(context.GetCellInSheet(indices[0], indices[1], indices[2]), true);
						}
						if ("x".Equals(kind) && count == 4)
						{
							return new DelegatingEvaluator(context.CreateArrayCell(indices[0], indices[1], indices[2], indices[3]), true);
						}
						if ("r".Equals(kind) && count == 4)
						{
							return context.CreateRange(indices[0], indices[1], indices[2], indices[3]);
						}
						if ("r".Equals(kind) && count == 5)
						{
							return context.CreateRangeOnSheet(indices[0], indices[1], indices[2], indices[3], indices[4]);
						}
						if ("r".Equals(kind) && count == 6)
						{
							return context.CreateFormulaCell(indices[0], indices[1], indices[2], indices[3], indices[4], indices[5]);
						}
						if ("e".Equals(kind) && count == 1)
						{
							// The number is truncated to an int by doubleToInt and then cast to
							// sbyte.
							return context.CreateValue((sbyte)Utilities.doubleToInt(number));
						}
						// "n" accepts any argument count and uses the last text argument, which
						// stays null if none was given.
						if ("n".Equals(kind))
						{
							return context.GetOrCreateNameEntry(text);
						}
						throw new PrilaTroException("Error parsing formula");
					}
					else if ("a".Equals(input.StringValue))
					{
						return ParseArray(input);
					}
					else
					{
						// Any other word token becomes a string literal.
						return new CalcValue(input.StringValue);
					}
				}
				if (token == -2)
				{
					// The number gives the function's index. Its arguments are attached afterwards
					// by ParseExpression.
					return new UserFunctionCall(Utilities.doubleToInt(input.NumberValue), context);
				}
				if (token == 40)
				{
					IEvaluator inner = ParseExpression(input);
					input.NextToken();
					// TokenType holds the type of the token just read, and it must be the ')'
					// that closes the group.
					if (input.TokenType != 41)
					{
						input.PushBack();
						throw new PrilaTroException("Mismatched parenthesis.");
					}
					return inner;
				}
				if (token == 41)
				{
					input.PushBack();
					return null;
				}
				input.PushBack();
				throw new PrilaTroException(new java.lang.StringBuffer().append("Unexpected symbol on input: ").append(input.StringValue).ToString());
			}
			catch (java.io.IOException)
			{
				throw new PrilaTroException("Caught an I/O exception.");
			}
		}
		/// <summary>
		/// After the first operand, 40 starts a nested expression that becomes an argument, and an
		/// empty result ends the loop. A comma reads the next argument, and 41 returns at once. Any
		/// other token ends the loop after it has been consumed, without being pushed back. The
		/// cast in case 40 throws if the operand is not a UserFunctionCall.
		/// </summary>
		static IEvaluator ParseExpression(TokenReader input)
		{
			bool done = false;
			IEvaluator result = ParseOperand(input);
			while (!done)
			{
				IEvaluator argument;
				try
				{
					switch (input.NextToken())
					{
						case 40:
							argument = ParseExpression(input);
							if (argument != null)
							{
								((UserFunctionCall)result).AddArgument(argument);
							}
							else
							{
								done = true;
							}
							break;
						case 44:
							// FormulaEvaluator derives from UserFunctionCall but takes no arguments, so a
							// comma after a cell value is pushed back and handed to the enclosing
							// call.
							if (result is UserFunctionCall && !(result is FormulaEvaluator))
							{
								argument = ParseExpression(input);
								if (argument != null)
								{
									((UserFunctionCall)result).AddArgument(argument);
								}
							}
							else
							{
								input.PushBack();
								return result;
							}
							break;
						case 41:
							return result;
						default:
							done = true;
							break;
					}
				}
				catch (java.io.IOException)
				{
					throw new PrilaTroException("Got an I/O Exception.");
				}
			}
			return result;
		}
		protected internal static IEvaluator Parse(String formula)
		{
			// Resets the flag so that a value set by an earlier Parse(formula, option) call does
			// not carry over.
			parseOption = false;
			tokenizer.SetSourceText(formula);
			IEvaluator result = ParseExpression(tokenizer);
			return result;
		}
		protected internal static IEvaluator Parse(String formula, bool option)
		{
			parseOption = option;
			tokenizer.SetSourceText(formula);
			return ParseExpression(tokenizer);
		}
		/// <summary>
		/// Numbers and string tokens become CalcValue items, and any other token adds a null entry.
		/// The closing 41 is consumed here, not pushed back.
		/// </summary>
		static IEvaluator ParseArray(TokenReader input)
		{
			ArgumentList list = new ArgumentList();
			input.NextToken();
			int token;
			while ((token = input.NextToken()) != 41)
			{
				CalcValue item = null;
				if (token == -2)
				{
					item = new CalcValue(input.NumberValue);
				}
				else if (token == -3 || token == 34)
				{
					item = new CalcValue(input.StringValue);
				}
				list.Add(item);
			}
			return list;
		}
		/// <summary>
		/// Must be called before any Parse of a formula that uses cell, range or name codes or a
		/// function number.
		/// </summary>
		protected internal static void SetContext(Workbook evalContext)
		{
			context = evalContext;
		}
	}
}
