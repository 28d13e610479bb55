/*
 * Enumerates a chained HashEntry table from the last bucket to the first, following each chain
 * through next, and yields each entry's text or its value depending on the flag given at
 * construction.
 */
using com.ms.vjsharp.cor;
namespace Spreadsheet.calc
{
	[JavaFlags(32)]
	internal class HashtableEnumerator : java.util.Enumeration
	{
		internal bool useStringKeys;
		internal int bucketIndex;
		internal HashEntry[] buckets;
		internal HashEntry currentEntry;
		
		internal HashtableEnumerator(HashEntry[] entries, bool stringKeys)
		{
			buckets = entries;
			useStringKeys = stringKeys;
			// Starting at Length lets the post-decrement in both methods visit index Length-1
			// first, down to 0.
			bucketIndex = entries.Length;
		}
		
		public virtual bool hasMoreElements()
		{
			if (currentEntry != null)
			{
				return (true);
			}
			while (bucketIndex-- > 0)
			{
				currentEntry = buckets[bucketIndex];
				if (currentEntry != null)
				{
					return (true);
				}
			}
			return (false);
		}
		
		public virtual object nextElement()
		{
			while (currentEntry == null && bucketIndex-- > 0)
			{
				currentEntry = buckets[bucketIndex];
			}
			if (currentEntry != null)
			{
				HashEntry entry = currentEntry;
				currentEntry = entry.next;
				return !useStringKeys ? entry.value : entry.text;
			}
			java.util.NoSuchElementException exception = new java.util.NoSuchElementException("HashtableEnumerator");
			throw exception;
		}
		
	}
}
