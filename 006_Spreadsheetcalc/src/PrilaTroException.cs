/*
 * Unchecked exception carrying a message, which the applet throws for engine and viewer failures.
 */
namespace Spreadsheet.calc
{
	using System;
	
	public class PrilaTroException : java.lang.RuntimeException
	{
		public PrilaTroException(System.String message) : base(message)
		{
		}
	}
}
