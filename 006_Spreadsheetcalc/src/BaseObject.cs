/*
 * Shared base type whose ToString and MemberwiseClone go through the runtime's object helpers
 * before the standard .NET behavior.
 */
using com.ms.vjsharp;
using com.ms.vjsharp.lang;

namespace Spreadsheet.calc {
	internal class BaseObject {
		internal BaseObject()
		{
		}
		
		public override string ToString()
		{
			return ObjectImpl.jloToString(this);
		}
		
		public virtual object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
	}
}
