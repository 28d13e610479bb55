using System;
namespace Spreadsheet.calc
{
	/// <summary>
	/// Matches a value against an operator and an operand. Operator uses the constants below;
	/// NotEqual is -1, so zero means Equal.
	/// </summary>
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

public bool Evaluate(CalcValue value)
{
return this.Evaluate(value, false);
}

public bool Evaluate(CalcValue value, bool strict)
{
				int comparison = value.CompareTo(Operand, strict);
				// Int32.MinValue from CompareTo means the values cannot be compared, and the test
				// fails for every operator.
				if (comparison == System.Int32.MinValue)
				{
						return false;
				}
				else
				{
						if (strict)
						{
								// In strict mode, when either side has value type 1, only equality
								// is decided: unequal values pass only NotEqual, and ordering
								// operators never pass.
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
						// An error value passes only when its error code equals the operand's
						// code, whatever the operator.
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
