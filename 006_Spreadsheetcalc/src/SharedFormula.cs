/*
 * Parses a formula text once at construction and evaluates it on demand, first to a Reference and
 * then, for evalValue, to that reference's value. A parse failure is rethrown as
 * PrilaTroException, with a message that carries the id, the text and the original message.
 * dispose releases the parsed formula.
 */
using System;
using com.ms.vjsharp.cor;
namespace Spreadsheet.calc
{
	[JavaFlags(32)]
	public class SharedFormula : IEvaluator
	{
		private int id;
		private IEvaluator formula;
		[JavaFlags(4)]
		protected internal SharedFormula(int id, System.String text)
		{
			this.id = id;
			try
			{
				formula = FormulaParser.Parse(text, true);
			}
			catch (PrilaTroException error)
			{
				java.lang.StringBuffer message = new java.lang.StringBuffer("Exception parsing shared formula: ");
				PrilaTroException wrapped = new PrilaTroException(message.append(this.id).append(", formula: ").append(text).append(", ").append(error.getMessage()).ToString());
				throw wrapped;
			}
		}
		
		public virtual void dispose()
		{
			if (formula != null)
			{
				formula.dispose();
			}
			
			formula = null;
		}
		
		[JavaFlags(17)]
		public CalcValue evalValue(CalcValue value)
		{
			Reference result = evaluate(value);
			return result.evalValue(value);
		}
		
		[JavaFlags(17)]
		public Reference evaluate(CalcValue value)
		{
			return formula.evaluate(value);
		}
	}
}
