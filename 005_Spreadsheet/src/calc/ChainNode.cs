/*
 * A singly linked node that holds an index, a cell and a link to the next node. Only the empty
 * constructor exists, so callers set all three fields directly.
 */
namespace Spreadsheet.calc
{
	using System;
	
	[com.ms.vjsharp.cor.JavaFlags(32)]
	internal class ChainNode
	{
		[com.ms.vjsharp.cor.JavaFlags(0)]
		internal int Index;
		[com.ms.vjsharp.cor.JavaFlags(0)]
		internal Cell Cell;
		[com.ms.vjsharp.cor.JavaFlags(0)]
		internal ChainNode Next;
		
		[com.ms.vjsharp.cor.JavaFlags(0)]
		internal ChainNode()
		{
		}

		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}

		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			// base.MemberwiseClone makes a shallow copy, so the clone shares the same Cell and
			// Next objects as the original.
			return base.MemberwiseClone();
		}
	}
}
