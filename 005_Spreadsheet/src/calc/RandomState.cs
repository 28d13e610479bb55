/*
 * Holds a mutable record with an active flag and a long Minimum and Maximum; since no defaults are
 * set, a new instance starts inactive with both bounds at 0.
 */
using System;
namespace Spreadsheet.calc
{
	[com.ms.vjsharp.cor.JavaFlags(32)]
	internal class RandomState
	{
		[com.ms.vjsharp.cor.JavaFlags(0)]
		internal bool IsActive;

		[com.ms.vjsharp.cor.JavaFlags(0)]
		internal long Minimum;

		[com.ms.vjsharp.cor.JavaFlags(0)]
		internal long Maximum;

		[com.ms.vjsharp.cor.JavaFlags(0)]
		internal RandomState()
		{
		}

		/// <summary>
		/// Returns a string representation of the Object. </summary>
		[com.ms.vjsharp.cor.JavaFlags(32768)]
		public override string ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}

		/// <summary>
		/// Returns the field-by-field shallow copy made by base.MemberwiseClone.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(32772), com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
	}
}
