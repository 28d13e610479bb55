namespace Spreadsheet.calc
{
	using System;
	public partial class Cell
	{
		/// <summary>
		/// A cell read from a workbook: the text is stored as a value of the given type. The
		/// loader's types are 1 text, 2 number, 4 boolean, 8 formula and 16 error; any other type
		/// (0 when the file gives none) stores the text as typed text.
		/// </summary>
		protected internal Cell(Worksheet owner, int rowIndex, int columnIndex, int type, string text) : this(owner, rowIndex, columnIndex)
		{
			switch (type)
			{
				case 1:
					value.SetText(text);
					break;
				
				case 2:
					value.SetNumber(java.lang.Double.parseDouble(text));
					break;
				
				case 4:
					value.SetBool(com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(text, "true"));
					break;
				
				case 8:
					formula = FormulaParser.Parse(text);
					break;
				
				case 16:
					value.SetError(FormulaError.FromText(text));
					break;
				
				default:
					SetValue(text);
					// A loaded cell is not a change, so it keeps no pending mark.
					pendingEvaluations = 0;
					break;
			}
		}
		
		/// <summary>
		/// Evaluates the cell's formula, if any, and returns the cell's value. The result is kept
		/// in the cell's value and marked with the workbook's revision, so the formula runs again
		/// only after a change to the workbook. While the formula runs the cell is on the
		/// workbook's registry (the cell being evaluated, for relative references); meeting it
		/// there again is a circular reference.
		/// </summary>
		public Reference evaluate(CalcValue target)
		{
			Workbook workbook = sheet.workbook;
			if (formula == null || pendingEvaluations == workbook.revision)
			{
				return value;
			}
			ElementStack registry = workbook.registry;
			for (int index = 0; index < registry.Size(); index++)
			{
				if ((object) registry.GetItem(index) == (object) this)
				{
					throw new CircularReferenceException("Circular reference: " + ToString());
				}
			}
			registry.Push(this);
			try
			{
				value.CopyFrom(formula.evalValue(target));
			}
			catch (FormulaError error)
			{
				value.SetError(error);
			}
			finally
			{
				registry.Pop();
			}
			pendingEvaluations = workbook.revision;
			return value;
		}
		
		/// <summary>
		/// Stores typed text: a number (also with grouping commas, as in 1,250.00), a boolean, a
		/// date or plain text. Empty text leaves the cell empty.
		/// </summary>
		protected internal void SetValue(string text)
		{
			pendingEvaluations = (short) (pendingEvaluations - 1);
			if (text == "")
			{
				ResetValue();
				return;
			}
			try
			{
				value.SetNumber(java.lang.Double.parseDouble(text));
				return;
			}
			catch (java.lang.NumberFormatException)
			{
			}
			double grouped;
			if (Double.TryParse(text, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out grouped))
			{
				value.SetNumber(grouped);
				return;
			}
			if (com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(text, "true") || com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(text, "false"))
			{
				value.SetBool(com.ms.vjsharp.lang.StringImpl.equalsIgnoreCase(text, "true"));
				return;
			}
			try
			{
				value.SetNumber(new EDate(text).getSerialNum());
				return;
			}
			catch (java.text.ParseException)
			{
			}
			value.SetText(text);
		}
	}
}
