using com.ms.vjsharp.cor;

namespace com.sun.jimi.core
{
	/// <summary>
	/// Raised by the writer's property accessors for an unknown property or a value it refuses.
	/// </summary>
	public class InvalidOptionException : JimiException
	{
		public InvalidOptionException(string message) : base(message)
		{}
	}
}
