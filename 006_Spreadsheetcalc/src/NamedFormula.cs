/*
 * Pairs a name with a parsed formula and evaluates by delegating to that formula. The text is
 * parsed either in the constructor or later through SetFormula, and a parse failure is rethrown
 * with the name and formula text added to its message. dispose clears both fields, after which
 * evaluation fails.
 */
using System;
using com.ms.vjsharp;
using com.ms.vjsharp.lang;

namespace Spreadsheet.calc {
	public class NamedFormula: IEvaluator {
		private string name;
		private IEvaluator formula;
		/// <summary>
		/// Leaves the formula unset, so SetFormula must run before any evaluation.
		/// </summary>
		protected internal NamedFormula(string name)
		{
			this.name = name;
		}
		
		protected internal NamedFormula(string name, string formulaText)
		{
			this.name = name;
			try {
				this.formula = FormulaParser.Parse(formulaText,true);
			} catch (PrilaTroException ex) {
				java.lang.StringBuffer message = new java.lang.StringBuffer(
					"Exception parsing named formula: ");
				PrilaTroException wrapped = new PrilaTroException(message.append(
					this.name).append(
					", formula: ").append(
					formulaText).append(", ").append(
					ex.getMessage()).ToString());
				throw wrapped;
			}
		}
		
		public virtual void dispose()
		{
			this.name = null;
			formula = null;
		}
		
		/// <summary>
		/// Evaluates to a Reference first, then asks that Reference to resolve itself to a value
		/// for the same argument.
		/// </summary>
		public CalcValue evalValue(CalcValue value)
		{
			Reference result = evaluate(value);
			return result.evalValue(value);
		}
		
		public Reference evaluate(CalcValue value)
		{
			return formula.evaluate(value);
		}
		
		protected internal string GetName()
		{
			return name;
		}
		
		/// <summary>
		/// Parses with the one-argument Parse, unlike the two-argument constructor, which passes
		/// true.
		/// </summary>
		protected internal virtual void SetFormula(string formulaText)
		{
			try {
				formula = FormulaParser.Parse(formulaText);
			} catch (PrilaTroException ex) {
				java.lang.StringBuffer message = new java.lang.StringBuffer(
					"Exception parsing named formula: ");
				PrilaTroException wrapped = new PrilaTroException(message.append(
					this.name).append(
					", formula: ").append(
					formulaText).append(", ").append(
					ex.getMessage()).ToString());
				throw wrapped;
			}
		}
		
		public override string ToString()
		{
			return ObjectImpl.jloToString(this);
		}
		
		public virtual object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
	}
}
