/*
 * Enumerates the entries of a chained bucket array, walking the buckets from the highest index
 * down and each chain from its head, and yields either keys or values. hasMoreElements may advance
 * the scan and park the next entry in currentEntry, which nextElement then consumes.
 */
using System;
using com.ms.vjsharp.cor;
namespace Spreadsheet.calc
{
	[JavaFlags(32)]
	[JavaInterfaces("1;java/util/Enumeration;")]
	class HashtableEnumerator : java.util.Enumeration
	{
		[JavaFlags(0)]
		internal bool returnKeys;
		[JavaFlags(0)]
		internal int index;
		[JavaFlags(0)]
		internal HashEntry2[] buckets;
		[JavaFlags(0)]
		internal HashEntry2 currentEntry;
		[JavaFlags(0)]
		internal HashtableEnumerator(HashEntry2[] buckets, bool returnKeys)
		{
			this.buckets = buckets;
			this.returnKeys = returnKeys;
			// The index starts past the end because the scan decrements it before each bucket
			// read.
			this.index = buckets.Length;
		}
		
		public virtual bool hasMoreElements()
		{
			if (currentEntry != null)
			{
				return true;
			}
			
			while (index-- > 0)
			{
				currentEntry = buckets[index];
				if (currentEntry != null)
				{
					return true;
				}
			}
			
			return false;
		}
		
		public virtual System.Object nextElement()
		{
			while (currentEntry == null && index-- > 0)
			{
				currentEntry = buckets[index];
			}
			
			if (currentEntry != null)
			{
				HashEntry2 entry = currentEntry;
				currentEntry = entry.next;
				// Returns the key when returnKeys is true and the value otherwise; the next chain
				// entry is cached for the following call.
				return !returnKeys ? entry.value : entry.key;
			}
			
			java.util.NoSuchElementException error = new java.util.NoSuchElementException("KDHashtableEnumerator");
			throw error;
		}
	}
}
