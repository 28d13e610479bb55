/*
 * Maps int keys to Cell objects by separate chaining, each bucket holding a linked list of
 * ChainNode entries. PutCell replaces the cell of an existing key in place; otherwise it inserts
 * at the head of the chain, first growing the table through Rehash once count reaches threshold.
 * GetEntries and GetKeys hand the live bucket array to BucketEnumerator.
 */
using System;
using com.ms.vjsharp.cor;
namespace Spreadsheet.calc
{
	
	[JavaFlags(32)]
	public class IntTable
	{
		private ChainNode[] buckets;
		private int count;
		private int threshold;
		private float loadFactor;
		
		[JavaFlags(4)]
		protected internal IntTable(): this(101, 0.75f)
		{
		}
		
		[JavaFlags(4)]
		protected internal IntTable(int initialCapacity): this(initialCapacity, 0.75f)
		{
		}
		
		[JavaFlags(4)]
		protected internal IntTable(int initialCapacity, float factor)
		{
			if (initialCapacity <= 0 || factor <= 0)
			{
				java.lang.IllegalArgumentException exception = new java.lang.IllegalArgumentException();
				throw exception;
			}
			loadFactor = factor;
			buckets = new ChainNode[initialCapacity];
			// With the defaults, 101 buckets times 0.75 truncates to a threshold of 75.
			threshold = (int) (initialCapacity * factor);
		}
		
		[JavaFlags(20)]
		protected internal void Clear()
		{
			// Only buckets and count are reset; capacity and threshold keep their grown size.
			int i = buckets.Length;
			while (--i >= 0)
			{
				buckets[i] = null;
			}
			count = 0;
		}
		
		[JavaFlags(4)]
		protected internal virtual java.util.Enumeration GetEntries()
		{
			BucketEnumerator enumerator = new BucketEnumerator(buckets, false);
			return enumerator;
		}
		
		[JavaFlags(20)]
		protected internal Cell GetCell(int key)
		{
			// Masking with Int32.MaxValue clears the sign bit so the modulo is never negative: key
			// -1 becomes 2147483647, and 2147483647 % 101 = 33.
			int slot = (key & System.Int32.MaxValue) % buckets.Length;
			for (ChainNode node = buckets[slot]; node != null; node = node.Next)
			{
				if (node.Index == key)
					return node.Cell;
			}
			return null;
		}
		
		[JavaFlags(4)]
		protected internal virtual bool IsEmpty()
		{
			return count == 0 ? true : false;
		}
		
		[JavaFlags(4)]
		protected internal virtual java.util.Enumeration GetKeys()
		{
			BucketEnumerator enumerator = new BucketEnumerator(buckets, true);
			return enumerator;
		}
		
		[JavaFlags(20)]
		protected internal Cell PutCell(int key, Cell cell)
		{
			int slot;
			ChainNode node, added;
			Cell previous;
			java.lang.NullPointerException exception;
			// Refusing null means a null result from GetCell or RemoveCell signals an absent key.
			if (cell == null)
			{
				exception = new java.lang.NullPointerException();
				throw exception;
			}
			slot = (key & System.Int32.MaxValue) % buckets.Length;
			for (node = buckets[slot]; node != null; node = node.Next)
			{
				if (node.Index == key)
				{
					previous = node.Cell;
					node.Cell = cell;
					return previous;
				}
			}
			// Growth is checked only for a new key; the recursive call repeats Rehash until
			// threshold exceeds count, then inserts.
			if (count >= threshold)
			{
				Rehash();
				return PutCell(key, cell);
			}
			added = new ChainNode();
			added.Index = key;
			added.Cell = cell;
			added.Next = buckets[slot];
			buckets[slot] = added;
			count++;
			return null;
		}
		
		[JavaFlags(20)]
		protected internal void Rehash()
		{
			int oldCapacity = buckets.Length;
			ChainNode[] oldBuckets = buckets;
			// Doubling plus one: 101 buckets become 203, with threshold (int)(203 × 0.75) = 152.
			int newCapacity = oldCapacity * 2 + 1;
			ChainNode[] newBuckets = new ChainNode[newCapacity];
			threshold = (int)(newCapacity * loadFactor);
			buckets = newBuckets;
			int i = oldCapacity;
			while (i-- > 0)
			{
				ChainNode node = oldBuckets[i];
				while (node != null)
				{
					ChainNode moved = node;
					node = node.Next;
					// Each node is relinked at the head of its new slot, so chain order is not
					// preserved.
					int slot = (moved.Index & System.Int32.MaxValue) % newCapacity;
					moved.Next = newBuckets[slot];
					newBuckets[slot] = moved;
				}
			}
		}
		
		[JavaFlags(20)]
		protected internal Cell RemoveCell(int key)
		{
			ChainNode[] table = buckets;
			int slot = (key & System.Int32.MaxValue) % table.Length;
			{
				ChainNode node = table[slot];
				// previous tracks the node before the match so it can be unlinked; a match at the
				// head replaces the bucket entry instead.
				ChainNode previous = null;
				while (node != null)
				{
					if (node.Index == key)
					{
						if (previous != null)
						{
							previous.Next = node.Next;
						}
						else
						{
							table[slot] = node.Next;
						}
						count--;
						return node.Cell;
					}
					previous = node;
					node = node.Next;
				}
			}
			return null;
		}
		
		[JavaFlags(4)]
		protected internal virtual int Count()
		{
			return count;
		}
	}
}
