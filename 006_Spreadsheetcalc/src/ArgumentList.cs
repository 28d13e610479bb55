namespace Spreadsheet.calc
{
	using System;
	
	/// <summary>
	/// An array constant of a formula, the values that FormulaParser reads between the
	/// parentheses of an "a(...)" term, in order. A null entry stands for a token that was
	/// neither a number nor a text.
	/// </summary>
	internal class ArgumentList : IEvaluator
	{
		private System.Collections.ArrayList items = new System.Collections.ArrayList();
		
		protected internal void Add(CalcValue item)
		{
			items.Add(item);
		}
		
		public virtual void dispose()
		{
			items = null;
		}
		
		public CalcValue evalValue(CalcValue value)
		{
			Reference reference = evaluate(value);
			return reference.evalValue(value);
		}
		
		/// <summary>
		/// Where one value is wanted the array stands for its first element; an empty array or a
		/// null first entry reads as an empty value.
		/// </summary>
		public Reference evaluate(CalcValue value)
		{
			CalcValue first = items.Count > 0 ? (CalcValue) items[0] : null;
			if (first == null)
			{
				value.ClearToEmpty();
				return value;
			}
			return first;
		}
	}
}
