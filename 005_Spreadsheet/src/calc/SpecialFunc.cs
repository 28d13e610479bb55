/*
 * Wraps one cell and reports that cell's text as its result. The text is read again on each
 * getResult call, so later changes to the cell show up.
 */
namespace Spreadsheet.calc
{
	using System;
	
	public class SpecialFunc
	{
		[com.ms.vjsharp.cor.JavaFlags(0)]
		internal Cell source;
		
		public SpecialFunc(Cell cell)
		{
			this.source = cell;
		}
		
		public virtual System.String getResult()
		{
			return this.source.GetText();
		}

		public override System.String ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}

		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public virtual System.Object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
	}
}
