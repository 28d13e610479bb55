/*
 * A JimiException subtype thrown by option lookup and value validation in the options package.
 */
using com.ms.vjsharp.cor;

namespace com.sun.jimi.core.options
{
	public class OptionException : JimiException
	{
		public OptionException()
		{}

		/// <summary>
		/// Adds no fields; only the message distinguishes one instance from another.
		/// </summary>
		public OptionException(string message) : base(message)
		{}
	}
}
