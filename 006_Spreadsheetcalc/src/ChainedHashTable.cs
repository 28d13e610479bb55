/*
 * Maps int keys to non-null objects by separate chaining, where each bucket holds a singly linked
 * list of HashEntry nodes. A key's bucket is the key with its sign bit cleared, modulo the bucket
 * count. Put, Get and Remove each walk only that one chain. Once count reaches the threshold,
 * which is capacity times load factor, Put rehashes into 2n+1 buckets and then retries. Keys and
 * Elements pass the current bucket array to BucketEnumerator2.
 */
using com.ms.vjsharp.util;

namespace Spreadsheet.calc
   {
	[com.ms.vjsharp.cor.JavaFlags(32)]
	public class ChainedHashTable
      {
		/// <summary>
		/// The default is 101 buckets with a load factor of 0.75.
		/// </summary>
		public ChainedHashTable():this(101,0.75f)
         {
         }

		public ChainedHashTable(int initialCapacity):this(initialCapacity,0.75f)
         {
         }

		public ChainedHashTable(int initialCapacity,float loadFactor)
         {
			// A zero capacity would make the modulo in every lookup divide by zero, so it is
			// rejected along with any non-positive load factor.
			if((initialCapacity<=0)||(((double) loadFactor)<=0))
          {
				throw new java.lang.IllegalArgumentException();
			}
			this.loadFactor=loadFactor;
			buckets=new HashEntry[initialCapacity];
			threshold=Utilities.floatToInt(initialCapacity*loadFactor);
		}

		[com.ms.vjsharp.cor.JavaFlags(17)]
		public void Clear()
         {
			HashEntry[] table=buckets;
			for(int index=table.Length-1;index>=0;index--)
          {
				table[index]=null;
			}
			count=0;
		}

		public virtual java.util.Enumeration Keys()
         {
			return new BucketEnumerator2(buckets,false);
		}

		[com.ms.vjsharp.cor.JavaFlags(17)]
		public object Get(int key)
         {
			HashEntry[] table=buckets;
			int hash=key;
			// Masking with int.MaxValue clears the sign bit so that negative keys still give a
			// non-negative index; for example, key 205 with 101 buckets lands in bucket 3.
			int index=(hash & int.MaxValue)%table.Length;
			for(HashEntry entry=table[index];entry!=null;entry=entry.next)
         {
				// Here the hash is the key itself, so a match needs both fields equal to the
				// requested key.
				if((entry.hash==hash)&&(entry.key==key))
            {
					return entry.value;
				}
			}
			return null;
		}

		public virtual bool IsEmpty()
         {
			return count==0;
		}

		public virtual java.util.Enumeration Elements()
         {
			return new BucketEnumerator2(buckets,true);
		}

		[com.ms.vjsharp.cor.JavaFlags(17)]
		public object Put(int key,object value)
         {
			// Because null values are refused, Get and Remove can use a null result to mean the
			// key is absent.
			if(value==null)
          {
				throw new java.lang.NullPointerException();
			}
			HashEntry[] table=buckets;
			int hash=key;
			int index=(hash & int.MaxValue)%table.Length;
			for(HashEntry entry=table[index];entry!=null;entry=entry.next)
         {
				if((entry.hash==hash)&&(entry.key==key))
            {
					object previous=entry.value;
					entry.value=value;
					return previous;
				}
			}
			// The threshold is checked only for a new key, so replacing an existing value never
			// rehashes. After Rehash, the recursive call computes the index again against the
			// larger array.
			if(count>=threshold)
         {
				Rehash();
				return Put(key,value);
			}
			HashEntry added=new HashEntry();
			added.hash=hash;
			added.key=key;
			added.value=value;
			// New entries are placed at the head of their chain.
			added.next=table[index];
			table[index]=added;
			count=count+1;
			return null;
		}

		[com.ms.vjsharp.cor.JavaFlags(20)]
		protected internal void Rehash()
         {
			int oldCapacity=buckets.Length;
			HashEntry[] oldBuckets=buckets;
			// Growing to 2n+1 keeps the bucket count odd, so 101 buckets become 203.
			int newCapacity=oldCapacity*2+1;
			HashEntry[] newBuckets=new HashEntry[newCapacity];
			threshold=Utilities.floatToInt(newCapacity*loadFactor);
			buckets=newBuckets;
			// Nodes are relinked into the new array rather than copied, and pushing each one onto
			// the head of its new chain can reverse the order within a bucket.
			for(int index=oldCapacity;index-->0;)
         {
				HashEntry entry=oldBuckets[index];
				while(entry!=null)
            {
					HashEntry current=entry;
					entry=entry.next;
					int slot=(current.hash & int.MaxValue)%newCapacity;
					current.next=newBuckets[slot];
					newBuckets[slot]=current;
				}
			}
		}

		[com.ms.vjsharp.cor.JavaFlags(17)]
		public object Remove(int key)
         {
			HashEntry[] table=buckets;
			int hash=key;
			int index=(hash & int.MaxValue)%table.Length;
			HashEntry previous=null;
			for(HashEntry entry=table[index];entry!=null;entry=entry.next)
         {
				if((entry.hash==hash)&&(entry.key==key))
            {
					// Removing the head of a chain means writing the bucket slot itself; otherwise
					// the predecessor is linked past the entry.
					if(previous!=null)
               {
						previous.next=entry.next;
					}
					else
               {
						table[index]=entry.next;
					}
					count=count-1;
					return entry.value;
				}
				previous=entry;
			}
			return null;
		}

		public virtual int Count()
         {
			return count;
		}

		private HashEntry[] buckets;

		private int count;

		private int threshold;

		private float loadFactor;
	}
}
