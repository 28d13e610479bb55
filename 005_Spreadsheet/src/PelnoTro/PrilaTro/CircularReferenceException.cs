using System;

namespace PelnoTro.PrilaTro
{
	/// <summary>
	/// Signifies a CircularReferenceException
	/// </summary>
	[Serializable()]
	public class CircularReferenceException : PrilaTroException
	{
		/// <summary>
		/// Because it derives from PrilaTroException, catch blocks for that type also catch
		/// circular references.
		/// </summary>
		public CircularReferenceException(string message) : base(message)

		{
		}
	}
}
