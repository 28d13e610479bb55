/*
 * Maps int keys to Cell values with separate chaining. Each key is its own hash, its bucket is the
 * key with the sign bit cleared modulo the table length, and new entries go to the head of their
 * chain. Put grows the table through Rehash once count reaches threshold and then retries, and
 * Put, Remove and Clear keep count equal to the number of linked entries.
 */
using System;
using com.ms.vjsharp.cor;
namespace Spreadsheet.calc
{
	[JavaFlags(32)]
	public class KdHashtable
	{
		private BucketEntry[] table;
		private int count;
		/// <summary>
		/// This is the entry count at which inserting a new key triggers Rehash: capacity times
		/// loadFactor, truncated.
		/// </summary>
		private int threshold;
		private float loadFactor;
		/// <summary>
		/// The defaults are 101 buckets and a load factor of 0.75, which gives a threshold of 75.
		/// </summary>
		[JavaFlags(4)]
		protected internal KdHashtable():this(101, 0.75f)
		{
		}
		
		[JavaFlags(4)]
		protected internal KdHashtable(int initialCapacity):this(initialCapacity, 0.75f)
		{
		}
		
		[JavaFlags(4)]
		protected internal KdHashtable(int initialCapacity, float loadFactor)
		{
			// A zero or negative capacity or load factor is rejected.
			if (initialCapacity <= 0 || loadFactor <= (double) 0)
			{
				java.lang.IllegalArgumentException error = new java.lang.IllegalArgumentException();
				throw error;
			}
			
			this.loadFactor = loadFactor;
			table = new BucketEntry[initialCapacity];
			threshold = (int) (initialCapacity * loadFactor);
		}
		
		[JavaFlags(20)]
		protected internal void Clear()
		{
			// Empties every bucket but keeps the current capacity and threshold.
			for (int i = table.Length - 1; i >= 0; i--)
			{
				table[i] = null;
			}
			
			count = 0;
		}
		
		[JavaFlags(4)]
		protected internal virtual java.util.Enumeration GetKeys()
		{
			BucketEnumerator enumerator = new BucketEnumerator(table, false);
			return enumerator;
		}
		
		[JavaFlags(20)]
		protected internal Cell Get(int key)
		{
			// Masking with Int32.MaxValue clears the sign bit, so the index is never negative.
			// With 101 buckets, key 205 lands in bucket 3 and key -1 in bucket 33.
			int index = (key & System.Int32.MaxValue) % table.Length;
			for (BucketEntry entry = table[index]; entry != null; entry = entry.next)
			{
				if (entry.hash == key)
				{
					return entry.value;
				}
				
			}
			
			return null;
		}
		
		[JavaFlags(4)]
		protected internal virtual bool IsEmpty()
		{
			return count == 0;
		}
		
		[JavaFlags(4)]
		protected internal virtual java.util.Enumeration GetElements()
		{
			BucketEnumerator enumerator = new BucketEnumerator(table, true);
			return enumerator;
		}
		
		[JavaFlags(20)]
		protected internal Cell Put(int key, Cell value)
		{
			int index;
			BucketEntry entry;
			Cell previous;
			// Null values are refused, so a null return from Get or Remove means the key is
			// absent.
			if (value == null)
			{
				java.lang.NullPointerException error = new java.lang.NullPointerException();
				throw error;
			}
			
			index = (key & System.Int32.MaxValue) % table.Length;
			// An existing key keeps its entry and takes the new value; the old value is returned
			// and count stays the same.
			for (entry = table[index]; entry != null; entry = entry.next)
			{
				if (entry.hash == key)
				{
					previous = entry.value;
					entry.value = value;
					return previous;
				}
				
			}
			
			// Growth is checked only for new keys. After Rehash, the recursive Put recomputes the
			// bucket index for the larger table.
			if (count >= threshold)
			{
				Rehash();
				return this.Put(key, value);
			}
			
			entry = new BucketEntry();
			entry.hash = key;
			entry.value = value;
			entry.next = table[index];
			table[index] = entry;
			count++;
			return null;
		}
		
		[JavaFlags(20)]
		protected internal void Rehash()
		{
			int oldCapacity = table.Length;
			BucketEntry[] oldTable = table;
			// Capacity grows to twice plus one, so 101 becomes 203, with a threshold of 152 at
			// load factor 0.75.
			int newCapacity = oldCapacity * 2 + 1;
			BucketEntry[] newTable = new BucketEntry[newCapacity];
			threshold = (int) (newCapacity * loadFactor);
			table = newTable;
			for (int i = oldCapacity; i-- > 0; )
			{
				BucketEntry old = oldTable[i];
				while (old != null)
				{
					BucketEntry entry = old;
					old = old.next;
					int index = (entry.hash & System.Int32.MaxValue) % newCapacity;
					// Entries are pushed onto the head of their new chain, so entries that stay
					// together in a chain end up in reverse order.
					entry.next = newTable[index];
					newTable[index] = entry;
				}
			}
		}
		
		[JavaFlags(20)]
		protected internal Cell Remove(int key)
		{
			BucketEntry[] buckets = table;
			int index = (key & System.Int32.MaxValue) % buckets.Length;
			BucketEntry entry = buckets[index];
			BucketEntry previous = null;
			// previous tracks the node before entry so that a match can be unlinked; a match at
			// the head replaces the bucket slot instead.
			for (; entry != null; entry = entry.next)
			{
				if (entry.hash == key)
				{
					if (previous != null)
					{
						previous.next = entry.next;
					}
					else
					{
						buckets[index] = entry.next;
					}
					
					count--;
					return entry.value;
				}
				
				previous = entry;
			}
			
			return null;
		}
		
		[JavaFlags(4)]
		protected internal virtual int Size()
		{
			return count;
		}
	}
}
