/*
 * Holds one node of ChainedHashTable's bucket chains: the key, its hash, the stored value and the
 * link to the next node.
 */
namespace Spreadsheet.calc
   {
	[com.ms.vjsharp.cor.JavaFlags(32)]
	internal class HashEntry
      {
		[com.ms.vjsharp.cor.JavaFlags(0)]
		internal int hash;

		[com.ms.vjsharp.cor.JavaFlags(0)]
		internal int key;

		[com.ms.vjsharp.cor.JavaFlags(0)]
		internal object value;

		[com.ms.vjsharp.cor.JavaFlags(0)]
		internal HashEntry next;

		[com.ms.vjsharp.cor.JavaFlags(0)]
		internal HashEntry()
         {
		}

		[com.ms.vjsharp.cor.JavaFlags(4)]
		protected internal virtual object MemberwiseClone()
         {
			HashEntry copy=new HashEntry();
			copy.hash=hash;
			copy.key=key;
			copy.value=value;
			// Cloning recurses along next, so the copy gets its own nodes for the rest of the
			// chain while sharing the value objects.
			copy.next=next==null?null:(HashEntry) next.MemberwiseClone();
			return copy;
		}
	}
}
