/*
 * Parses a match criterion into an operator and an operand, then tests values against it. The
 * constructor looks for an operator prefix only when the criterion's value type is 4. Evaluate
 * turns the sign of CalcValue.CompareTo into a yes or no for that operator. An error value matches
 * only by error code, and a pair that CompareTo reports as Int32.MinValue never matches.
 */
using System;
namespace Spreadsheet.calc
{
	sealed internal class Criterion
	{
private const int Equal = 0;

private const int NotEqual = -1;

private const int LessThan = 1;

private const int LessOrEqual = 2;

private const int GreaterThan = 3;

private const int GreaterOrEqual = 4;

protected internal int Operator;

protected internal CalcValue Operand;

/// <summary>
/// A text criterion may start with =, <>, <, <=, > or >=; the rest is the operand, compared as a
/// number when it reads as one. Any other criterion (a number, a boolean, text without an
/// operator) is matched for equality.
/// </summary>
protected internal Criterion(CalcValue criteria)
{
				Operator = Equal;
				Operand = criteria;
				if (criteria.GetValueType() == 4)
				{
						string text = criteria.AsText();
						// Two-character operators are tried before the one-character ones they start with.
						string[] prefixes = { "<>", "<=", ">=", "<", ">", "=" };
						int[] operators = { NotEqual, LessOrEqual, GreaterOrEqual, LessThan, GreaterThan, Equal };
						for (int index = 0; index < prefixes.Length; index++)
						{
								if (text.StartsWith(prefixes[index], StringComparison.Ordinal))
								{
										Operator = operators[index];
										// Example: "<=5" fails "<>" and matches "<=", leaving "5",
										// which parses to the number 5.0; "<>abc" keeps the text
										// operand "abc".
										string rest = text.Substring(prefixes[index].Length);
										double number;
										Operand = double.TryParse(rest, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out number) ? new CalcValue(number) : new CalcValue(rest);
										break;
								}
						}
				}
}

public bool Evaluate(CalcValue value)
{
return this.Evaluate(value, false);
}

/// <summary>
/// strict is also passed to CompareTo; a negative comparison satisfies &lt;, &lt;= and &lt;&gt;,
/// zero satisfies =, &lt;= and &gt;=, and a positive one satisfies &gt;, &gt;= and &lt;&gt;.
/// </summary>
public bool Evaluate(CalcValue value, bool strict)
{
				int comparison = value.CompareTo(Operand, strict);
				if (comparison == System.Int32.MinValue)
				{
						return false;
				}
				else
				{
						if (strict)
						{
								// In strict mode, when either side has value type 1, a nonzero
								// comparison satisfies only <>, so the ordering operators fail.
								if (value.GetValueType() == 1 || Operand.GetValueType() == 1)
								{
										if (value.IsError())
										{
												return (value.GetError().GetCode() == Operand.GetError().GetCode());
										}
										else if (comparison < 0 || comparison > 0)
										{
												return (Operator == NotEqual);
										}
										else if (comparison == 0)
										{
												return (Operator == Equal || Operator == LessOrEqual || Operator == GreaterOrEqual);
										}
										else
										{
												return false;
										}
								}
						}
						if (value.IsError())
						{
								return (value.GetError().GetCode() == Operand.GetError().GetCode());
						}
						else if (comparison < 0)
						{
								return (Operator == LessThan || Operator == LessOrEqual || Operator == NotEqual);
						}
						else if (comparison == 0)
						{
								return (Operator == Equal || Operator == LessOrEqual || Operator == GreaterOrEqual);
						}
						else if (comparison > 0)
						{
								return (Operator == GreaterThan || Operator == GreaterOrEqual || Operator == NotEqual);
						}
						else
						{
								return false;
						}
				}
		}
}
}
