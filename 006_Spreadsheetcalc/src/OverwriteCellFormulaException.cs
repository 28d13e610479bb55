/*
 * A PrilaTroException subtype that only forwards its message to the base.
 */
namespace Spreadsheet.calc
{
	public class OverwriteCellFormulaException : PrilaTroException
	{
		public OverwriteCellFormulaException(string message)
			: base(message)
		{
		}
	}
}
