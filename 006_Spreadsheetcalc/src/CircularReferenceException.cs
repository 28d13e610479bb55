/*
 * Exception type carrying only a message, passed straight to PrilaTroException.
 */
namespace Spreadsheet.calc
{
	public class CircularReferenceException : PrilaTroException
	{
		public CircularReferenceException(string message) : base(message)
		{
		}
	}
}
