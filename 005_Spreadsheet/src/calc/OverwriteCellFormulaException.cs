/*
 * An exception type that only passes its message on to PrilaTroException.
 */
namespace Spreadsheet.calc
{
	using System;
	
	public class OverwriteCellFormulaException : PrilaTroException
	{
		public OverwriteCellFormulaException(System.String message):base(message)
		{
		}
	}
}
