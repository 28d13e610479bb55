/*
 * Walks a FormatOption array in order as a java.util.Enumeration, handing out each element once;
 * JimiWriter.getPropertyNames uses it to list a writer's options.
 */
using com.ms.vjsharp.cor;
using com.sun.jimi.core.options;
using java.util;

namespace com.sun.jimi.core
{
	[JavaInterfaces("1;java/util/Enumeration;")]
	[JavaFlags(0x12)]
	public sealed class FormatOptionEnumeration : Enumeration
	{
		[JavaFlags(0x12)]
		private FormatOption[] options;

		/// <summary>
		/// Position of the next element to hand out; starts at 0 and equals options.Length once
		/// every element has been returned.
		/// </summary>
		[JavaFlags(0)]
		public int index;

		[JavaFlags(0)]
		public FormatOptionEnumeration(FormatOption[] formatOptionArray)
		{
			options = formatOptionArray;
			index = 0;
		}

		public bool hasMoreElements()
		{
			return index < options.Length;
		}

		public object nextElement()
		{
			// Returns the current element, then advances: on a 3-element array, index 0 yields
			// options[0] and leaves index at 1.
			return options[index++];
		}

		[JavaFlags(32768)]
		public override string ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}

		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[JavaFlags(32772)]
		public object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
	}
}
