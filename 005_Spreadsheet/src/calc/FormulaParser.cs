using System;
using com.ms.vjsharp.lang;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.util;
namespace Spreadsheet.calc
{
	/// <summary>
	/// Builds expression trees from formula text. The tokenizer, evaluation context and option flag
	/// are static and shared, so parsing is not reentrant and SetContext must run before any Parse
	/// call.
	/// </summary>
	internal class FormulaParser
	{
		protected internal static Tokenizer tokenizer = new Tokenizer();
		static EvalContext context = null;
		static bool parseOption = false;
		internal FormulaParser() { }

		static ICellContent ParseOperand(Tokenizer input)
		{
			try
			{
				// Token codes used throughout: -3 is a word, -2 a number, -1 end of input, and 34,
				// 40, 41, 44 are the characters '"', '(', ')' and ','.
				int token = input.a();
				if (token == -3)
				{
					if ("v".Equals(input.fw) || "x".Equals(input.fw) || "n".Equals(input.fw) || "r".Equals(input.fw) || "c".Equals(input.fw) || "e".Equals(input.fw))
					{
						int count = 0;
						int[] indices = new int[6];
						String kind = input.fw;
						String text = null;
						double number = 0.0;
						// Consumes the token after the kind letter, which the loop below treats as
						// the opening parenthesis.
						input.a();
						int next;
						// Collects arguments up to the closing parenthesis. A word or quoted
						// string only sets text and counts toward count, so indices holds numeric
						// arguments only.
						while ((next = input.a()) != 41)
						{
							if (next == -2)
							{
								// The first number is held as a double because a single-argument
								// "v" or "e" uses it directly; once a second number arrives, it is
								// moved into indices[0].
								if (count == 0)
								{
									number = input.@byte;
								}
								else if (count == 1)
								{
									indices[0] = Utilities.doubleToInt(number);
									indices[count] = Utilities.doubleToInt(input.@byte);
								}
								else
								{
									// indices has six slots, so more than six arguments throws
									// IndexOutOfRangeException rather than the parse error below.
									indices[count] = Utilities.doubleToInt(input.@byte);
								}
								count++;
							}
							else if (next == -3 || next == 34)
							{
								text = input.fw;
								count++;
							}
							else if (next == -1)
							{
								break;
							}
						}
						// Pushes back the token that ended the loop, either the closing
						// parenthesis or end of input, so the caller sees it too.
						input.@do();
						// The kind letter and argument count together pick the target. "c" returns
						// the context's own object, "v" and "x" wrap it in an evaluator, and
						// four-argument "v" or "x" use DelegatingEvaluator instead of
						// CellEvaluator. Any combination not listed falls through to the
						// exception.
						if ("c".Equals(kind) && count == 2)
						{
							return context.a(indices[0], indices[1]);
						}
						if ("c".Equals(kind) && count == 3)
						{
							return context.a(indices[0], indices[1], indices[2]);
						}
						if ("c".Equals(kind) && count == 4)
						{
							return context.a(indices[0], indices[1], indices[2], indices[3]);
						}
						if ("v".Equals(kind) && count == 0)
						{
							return new FormulaValue();
						}
						if ("v".Equals(kind) && count == 1)
						{
							if (text != null)
							{
								// A single text argument equal to "true" or "false", ignoring
								// case, becomes a boolean; any other text stays a string.
								if (string.Equals(text, "true", StringComparison.OrdinalIgnoreCase))
								{
									return new FormulaValue(true);
								}
								if (string.Equals(text, "false", StringComparison.OrdinalIgnoreCase))
								{
									return new FormulaValue(false);
								}
								return new FormulaValue(text);
							}
							return new FormulaValue(number);
						}
						if ("v".Equals(kind) && count == 2)
						{
							return new CellEvaluator(context.a(indices[0], indices[1]));
						}
						if ("v".Equals(kind) && count == 3)
						{
							return new CellEvaluator(context.a(indices[0], indices[1], indices[2]));
						}
						if ("v".Equals(kind) && count == 4)
						{
							return new DelegatingEvaluator(context.a(indices[0], indices[1], indices[2], indices[3]));
						}
						if ("x".Equals(kind) && count == 2)
						{
							return new CellEvaluator(context.a(indices[0], indices[1]), true);
						}
						if ("x".Equals(kind) && count == 3)
						{
							return new CellEvaluator(context.a(indices[0], indices[1], indices[2]), true);
						}
						if ("x".Equals(kind) && count == 4)
						{
							return new DelegatingEvaluator(context.a(indices[0], indices[1], indices[2], indices[3]), true);
						}
						if ("r".Equals(kind) && count == 4)
						{
							return context.@if(indices[0], indices[1], indices[2], indices[3]);
						}
						if ("r".Equals(kind) && count == 5)
						{
							return context.a(indices[0], indices[1], indices[2], indices[3], indices[4]);
						}
						if ("r".Equals(kind) && count == 6)
						{
							return context.a(indices[0], indices[1], indices[2], indices[3], indices[4], indices[5]);
						}
						if ("e".Equals(kind) && count == 1)
						{
							return context.a((sbyte)Utilities.doubleToInt(number));
						}
						// For "n" the name is passed whatever the count, and text is null if no
						// word or string was given.
						if ("n".Equals(kind))
						{
							return context.@int(text);
						}
						throw new PrilaTroException("Error parsing formula");
					}
					else if ("a".Equals(input.fw))
					{
						return ParseArray(input);
					}
					else
					{
						// A word that is not a known kind letter becomes a literal string value.
						return new FormulaValue(input.fw);
					}
				}
				if (token == -2)
				{
					// A bare number starts a function call whose identifier is that number; its
					// arguments are attached later by ParseExpression.
					return new UdfFormula(Utilities.doubleToInt(input.@byte), context);
				}
				if (token == 40)
				{
					ICellContent inner = ParseExpression(input);
					input.a();
					// @void appears to hold the type of the token just read, and it must be the
					// ')' that closes the group.
					if (input.@void != 41)
					{
						input.@do();
						throw new PrilaTroException("Mismatched parenthesis.");
					}
					return inner;
				}
				if (token == 41)
				{
					input.@do();
					// An empty group or a trailing ')' yields null; ParseExpression then stops
					// adding arguments.
					return null;
				}
				input.@do();
				throw new PrilaTroException(new java.lang.StringBuffer().append("Unexpected symbol on input: ").append(input.fw).ToString());
			}
			catch (java.io.IOException)
			{
				throw new PrilaTroException("Caught an I/O exception.");
			}
		}
		/// <summary>
		/// Reads one operand, then while the result is a function call it keeps attaching each
		/// following parenthesised or comma-separated expression as an argument. A ')' ends this
		/// level, and any other token ends the loop without being pushed back.
		/// </summary>
		static ICellContent ParseExpression(Tokenizer input)
		{
			bool done = false;
			ICellContent result = ParseOperand(input);
			while (!done)
			{
				ICellContent argument;
				try
				{
					switch (input.a())
					{
						case 40:
							argument = ParseExpression(input);
							if (argument != null)
							{
								((UdfFormula)result).AddArgument(argument);
							}
							else
							{
								done = true;
							}
							break;
						case 44:
							// CellEvaluator derives from UdfFormula but takes no arguments, so a
							// comma after a cell value is pushed back and handed to the enclosing
							// call.
							if (result is UdfFormula && !(result is CellEvaluator))
							{
								argument = ParseExpression(input);
								if (argument != null)
								{
									((UdfFormula)result).AddArgument(argument);
								}
							}
							else
							{
								input.@do();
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
		protected internal static ICellContent Parse(String formula)
		{
			// Resets the flag so an earlier Parse(formula, option) call does not carry over.
			parseOption = false;
			tokenizer.a(formula);
			ICellContent result = ParseExpression(tokenizer);
			return result;
		}
		protected internal static ICellContent Parse(String formula, bool option)
		{
			parseOption = option;
			tokenizer.a(formula);
			return ParseExpression(tokenizer);
		}
		/// <summary>
		/// Reads a flat list of literals up to ')'. Any other token adds a null entry, and end of
		/// input is never checked, so the input must contain the closing ')'.
		/// </summary>
		static ICellContent ParseArray(Tokenizer input)
		{
			ArgumentList list = new ArgumentList();
			input.a();
			int token;
			while ((token = input.a()) != 41)
			{
				FormulaValue item = null;
				if (token == -2)
				{
					item = new FormulaValue(input.@byte);
				}
				else if (token == -3 || token == 34)
				{
					item = new FormulaValue(input.fw);
				}
				list.a(item);
			}
			return list;
		}
		protected internal static void SetContext(EvalContext evalContext)
		{
			context = evalContext;
		}
	}
}
