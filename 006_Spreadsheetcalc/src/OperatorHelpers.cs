/*
 * Static helpers for logical and comparison operators that write their result into a
 * caller-supplied CalcValue and return it. A formula error met in an operand or raised while
 * comparing is stored on the target instead of propagating. AND and OR evaluate all their operands
 * through the workbook first, and the conditional helpers pick a branch and evaluate it into a
 * slot of the workbook's formula stack.
 */
using System;
using com.ms.vjsharp;
using com.ms.vjsharp.lang;

namespace Spreadsheet.calc {
	internal sealed class OperatorHelpers {
		internal OperatorHelpers()
		{
		}
		
		/// <summary>
		/// Text that is not a number and invalid numbers are skipped; an error operand becomes the
		/// result. If nothing is left, including when there are no operands, the result is a value
		/// error. The loop stops at the first false, so [TRUE, "abc", 0] gives false and any error
		/// operand after the 0 is never examined.
		/// </summary>
		protected internal static CalcValue ApplyAnd(Workbook workbook, CalcValue target, IEvaluator[] args)
		{
			ItemList values = workbook.EvaluateOperands(args);
			bool result = true;
			try {
				int count = values.GetCount();
				bool skip = true;
				bool allSkipped = true;
				for (int i = 0; i < count; i++) {
					CalcValue value = values.Get(i);
					if (value.IsError())
						throw value.GetError();
					skip = value.HasText() && value.IsNotANumber();
					skip = skip || !value.IsValidNumber();
					allSkipped = allSkipped && skip;
					if (!skip) {
						result = result && value.AsBool();
						if (!result)
							break;
					}
				}
				if (allSkipped)
					throw FormulaError.ValueError;
				target.SetBool(result);
			} catch (FormulaError error) {
				target.SetError(error);
			}
			return target;
		}
		
		protected internal static CalcValue SetFalse(CalcValue target)
		{
			target.SetBool(false);
			return target;
		}
		
		/// <summary>
		/// Uses a shared evaluator from FormulaOperators as the branch taken when the condition is
		/// false.
		/// </summary>
		protected internal static Reference EvaluateConditional(Workbook workbook, CalcValue target, CalcValue condition, IEvaluator whenTrue)
		{
			return EvaluateConditionalWithDefault(workbook,target,condition,whenTrue,FormulaOperators.SharedResultH);
		}
		
		protected internal static Reference EvaluateConditionalWithDefault(Workbook workbook, CalcValue target, CalcValue condition, IEvaluator whenTrue, IEvaluator whenFalse)
		{
			try {
				// The true branch evaluates into the stack item two below the current position and
				// the false branch into the one just below it, so both slots must already be on
				// the stack.
				int baseIndex = workbook.formulaStack.Position() - 3;
				CalcValue slot;
				Reference result;
				if (condition.AsBool()) {
					slot = workbook.formulaStack.ItemAt(baseIndex + 1);
					result = whenTrue.evaluate(slot);
				}
				else {
					slot = workbook.formulaStack.ItemAt(baseIndex + 2);
					result = whenFalse.evaluate(slot);
				}
				// A plain value is copied into target; any other Reference is returned unchanged
				// for the caller to resolve.
				if (result is CalcValue) {
					target.CopyFrom((CalcValue) result);
					return target;
				}
				else
					return result;
			} catch (FormulaError error) {
				target.SetError(error);
				return target;
			}
		}
		
		/// <summary>
		/// Negates by XOR with true, so an operand of 0 gives true; text that is not a number gives
		/// a value error instead.
		/// </summary>
		protected internal static CalcValue ApplyNegatedValue(CalcValue target, CalcValue operand)
		{
			bool negate = true;
			try {
				int invalidFlag;
				if (! operand.HasText() || ! operand.IsNotANumber())
					invalidFlag = 0;
				else
					invalidFlag = 1;
				int invalid = invalidFlag;
				if (invalid != 0)
					throw FormulaError.ValueError;
				target.SetBool(operand.AsBool() ^ negate);
			} catch (FormulaError error) {
				target.SetError(error);
			}
			return target;
		}
		
		/// <summary>
		/// Unlike ApplyAnd, every operand is scanned, so an error after a true operand still makes
		/// the result an error.
		/// </summary>
		protected internal static CalcValue ApplyOr(Workbook workbook, CalcValue target, IEvaluator[] args)
		{
			ItemList values = workbook.EvaluateOperands(args);
			bool result = false;
			bool skip = true;
			bool allSkipped = true;
			try {
				for (int count = values.GetCount(), i = 0; i < count; i++) {
					CalcValue value = values.Get(i);
					if (value.IsError())
						throw value.GetError();
					skip = value.HasText() && value.IsNotANumber();
					skip = skip || !value.IsValidNumber();
					allSkipped = allSkipped && skip;
					if (!skip)
						result = result || value.AsBool();
				}
				if (allSkipped)
					throw FormulaError.ValueError;
				target.SetBool(result);
			} catch (FormulaError error) {
				target.SetError(error);
			}
			return target;
		}
		
		protected internal static CalcValue SetTrue(CalcValue target)
		{
			target.SetBool(true);
			return target;
		}
		
		/// <summary>
		/// IsEqualTo and CompareTo may throw FormulaError in these comparisons; it becomes the
		/// target's error rather than escaping.
		/// </summary>
		protected internal static CalcValue ApplyEquals(CalcValue target, CalcValue left, CalcValue right)
		{
			try {
				target.SetBool(left.IsEqualTo(right));
			} catch (FormulaError error) {
				target.SetError(error);
			}
			return target;
		}
		
		protected internal static CalcValue ApplyGreaterOrEqual(CalcValue target, CalcValue left, CalcValue right)
		{
			try {
				target.SetBool(left.CompareTo(right) >= 0);
			} catch (FormulaError error) {
				target.SetError(error);
			}
			return target;
		}
		
		protected internal static CalcValue ApplyGreaterThan(CalcValue target, CalcValue left, CalcValue right)
		{
			try {
				target.SetBool(left.CompareTo(right) > 0);
			} catch (FormulaError error) {
				target.SetError(error);
			}
			return target;
		}
		
		protected internal static CalcValue ApplyLessOrEqual(CalcValue target, CalcValue left, CalcValue right)
		{
			try {
				target.SetBool(left.CompareTo(right) <= 0);
			} catch (FormulaError error) {
				target.SetError(error);
			}
			return target;
		}
		
		protected internal static CalcValue ApplyLessThan(CalcValue target, CalcValue left, CalcValue right)
		{
			try {
				target.SetBool(left.CompareTo(right) < 0);
			} catch (FormulaError error) {
				target.SetError(error);
			}
			return target;
		}
		
		protected internal static CalcValue ApplyNotEquals(CalcValue target, CalcValue left, CalcValue right)
		{
			bool negate = true;
			try {
				target.SetBool(left.IsEqualTo(right) ^ negate);
			} catch (FormulaError error) {
				target.SetError(error);
			}
			return target;
		}
		
		public override string ToString()
		{
			return ObjectImpl.jloToString(this);
		}
		
		public object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
	}
}
