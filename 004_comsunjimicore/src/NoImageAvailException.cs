/*
 * A JimiException subtype with an optional message, adding no fields or behavior of its own.
 */
using com.ms.vjsharp.cor;

namespace com.sun.jimi.core
{
	public class NoImageAvailException : JimiException
	{
		public NoImageAvailException()
		{}

		public NoImageAvailException(string message) : base(message)
		{}
	}
}
