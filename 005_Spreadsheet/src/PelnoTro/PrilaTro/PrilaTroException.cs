using System;
using System.Runtime.Serialization;

namespace PelnoTro.PrilaTro
{
	/// <summary>
	///	Base exception class for all exceptions thrown by PrilaTro.
	/// </summary>
	/// <remarks>
	/// This class is used as the base class of all exceptions that
	/// are specific to PrilaTro library classes. This class provides
	/// all of the functionality of the <see cref="System.ApplicationException">ApplicationException</see>
	/// class, but can be used to easily identify errors that
	/// arise from library classes.
	/// </remarks>
	[Serializable]
	public class PrilaTroException : ApplicationException
	{
		public PrilaTroException() { }
		public PrilaTroException(string message) : base(message) {	}
		/// <summary>
		/// The cause is kept as InnerException, so wrapping preserves the original error.
		/// </summary>
		public PrilaTroException(string message, Exception inner) : base (message, inner) { }
		/// <summary>
		/// Deserialization constructor required by [Serializable]; without it, serialized instances
		/// cannot be rebuilt, and derived exceptions chain to it.
		/// </summary>
		protected PrilaTroException(SerializationInfo info, StreamingContext context) : base (info, context) {	}
	}
}
