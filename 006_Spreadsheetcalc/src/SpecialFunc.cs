/*
 * Wraps a Cell and reports that cell's text as its result; getName returns the name field as it
 * stands.
 */
using System;
using com.ms.vjsharp.cor;
namespace Spreadsheet.calc
{
	public class SpecialFunc
	{
		private System.String name;
		[JavaFlags(0)]
		internal Cell owner;
		public SpecialFunc(Cell owner)
		{
			this.owner = owner;
		}
		
		public virtual System.String getName()
		{
			return name;
		}
		
		public virtual System.String getResult()
		{
			return this.owner.GetText();
		}
	}
}
