/*
 * Enumerates every entry of a chained int-keyed table. It walks the bucket array from the last
 * slot down to slot 0, follows each chain through next, and yields either the key boxed as an
 * Integer or the stored value. hasMoreElements stops on the next non-empty bucket, so the
 * following nextElement starts from that bucket.
 */
namespace Spreadsheet.calc
{
	using System;
	
	internal class BucketEnumerator2 : java.util.Enumeration
	{
		internal bool returnKeys;
		internal int index;
		internal HashEntry[] buckets;
		internal HashEntry currentEntry;
		internal BucketEnumerator2(HashEntry[] buckets, bool returnKeys)
		{
			this.buckets = buckets;
			this.returnKeys = returnKeys;
			// Starting one past the end lets the pre-decrement in both methods visit the last
			// bucket first.
			this.index = buckets.Length;
		}
		
		public bool hasMoreElements()
		{
			if (this.currentEntry != null)
			{
				return true;
			}
			while (this.index-- > 0)
			{
				this.currentEntry = this.buckets[this.index];
				if (this.currentEntry != null)
				{
					return true;
				}
			}

			return false;
		}
		
		public System.Object nextElement()
		{
			if (this.currentEntry == null)
			{
				do
				{
					if (this.index-- <= 0)
					{
						break;
					}
					this.currentEntry = this.buckets[this.index];
				}
				while (this.currentEntry == null);
			}
			if (this.currentEntry != null)
			{
				HashEntry e = this.currentEntry;
				this.currentEntry = e.next;
				return this.returnKeys ? ((System.Object) new java.lang.Integer(e.key)) : e.value;
			}
			throw new java.util.NoSuchElementException("IntHashtableEnumerator");
		}
	}
}
