using com.ms.vjsharp.cor;

namespace com.sun.jimi.core
{
	/// <summary>
	/// Raised when an image cannot be read, built or written.
	/// </summary>
	public class JimiException : java.lang.Exception
	{
		public JimiException()
		{}

		public JimiException(string message) : base(message)
		{}
	}
}
