/*
 * Maps int keys to non-null objects with chained buckets, using the key itself as its hash. Put
 * adds new entries at the head of a bucket's chain. Once the entry count reaches the threshold,
 * Put calls Rehash to grow the bucket array before inserting. Get and Remove walk the same chain
 * that Put chose, and Keys and Elements hand the current bucket array to HashtableEnumerator2.
 */
namespace Spreadsheet.calc
{
    public class IntHashtable
    {
        private HashEntry3[] buckets;
        private int count;
        private int threshold;
        private float loadFactor;

        /// <summary>
        /// Starts with 101 buckets and a load factor of 0.75, so about 75 entries fit before the
        /// first rehash.
        /// </summary>
        public IntHashtable() : this(0x65, 0.75f)
        {
        }

        public IntHashtable(int initialCapacity) : this(initialCapacity, 0.75f)
        {
        }

        public IntHashtable(int initialCapacity, float loadFactor)
        {
            // A zero capacity would make the modulo in Get and Put divide by zero.
            if ((initialCapacity <= 0) || (loadFactor <= 0.0))
            {
                java.lang.IllegalArgumentException throwable = new java.lang.IllegalArgumentException();
                throw throwable;
            }
            this.loadFactor = loadFactor;
            this.buckets = new HashEntry3[initialCapacity];
            this.threshold = com.ms.vjsharp.util.Utilities.floatToInt(initialCapacity * loadFactor);
        }

        public void Clear()
        {
            // Empties every bucket but keeps the array size and threshold, so a cleared table does
            // not shrink.
            HashEntry3[] hashtableBuckets = this.buckets;
            int num = hashtableBuckets.Length;
            while (true)
            {
                if (--num < 0)
                {
                    this.count = 0;
                    return;
                }
                hashtableBuckets[num] = null;
            }
        }

        public virtual java.util.Enumeration Keys()
        {
            return new HashtableEnumerator2(this.buckets, false);
        }

        public object Get(int key)
        {
            HashEntry3[] hashtableBuckets = this.buckets;
            int hash = key;
            // Masking the sign bit keeps the index non-negative for negative keys. With 101
            // buckets, key 205 lands in bucket 3.
            int index = (hash & 0x7fffffff) % hashtableBuckets.Length;
            for (HashEntry3 hashtableEntry = hashtableBuckets[index]; hashtableEntry != null; hashtableEntry = hashtableEntry.next)
            {
                if ((hashtableEntry.hash == hash) && (hashtableEntry.key == key))
                {
                    return hashtableEntry.value;
                }
            }
            return null;
        }

        public virtual bool IsEmpty()
        {
            return (this.count == 0);
        }

        public virtual java.util.Enumeration Elements()
        {
            return new HashtableEnumerator2(this.buckets, true);
        }

        public object Put(int key, object value)
        {
            // Null is refused because Get and Remove return null to mean the key is absent.
            if (value == null)
            {
                java.lang.NullPointerException throwable = new java.lang.NullPointerException();
                throw throwable;
            }
            HashEntry3[] hashtableBuckets = this.buckets;
            int hash = key;
            int index = (hash & 0x7fffffff) % hashtableBuckets.Length;
            for (HashEntry3 hashtableEntry = hashtableBuckets[index]; hashtableEntry != null; hashtableEntry = hashtableEntry.next)
            {
                // An existing key keeps its entry and the count; the old value is returned.
                if ((hashtableEntry.hash == hash) && (hashtableEntry.key == key))
                {
                    object previous = hashtableEntry.value;
                    hashtableEntry.value = value;
                    return previous;
                }
            }
            // The check runs only for a new key, so replacing a value never triggers a rehash.
            if (this.count >= this.threshold)
            {
                this.Rehash();
                // Retries against the new array, since index and the local bucket reference belong
                // to the old one.
                return this.Put(key, value);
            }
            HashEntry3 entry = new HashEntry3();
            entry.hash = hash;
            entry.key = key;
            entry.value = value;
            // New entries go at the front of the chain.
            entry.next = hashtableBuckets[index];
            hashtableBuckets[index] = entry;
            this.count++;
            return null;
        }

        protected internal void Rehash()
        {
            int length = this.buckets.Length;
            HashEntry3[] oldBuckets = this.buckets;
            // Grows to 2n+1: 101 becomes 203, and the threshold becomes about 152.
            int newLength = ((length * 2) + 1);
            HashEntry3[] newBuckets = new HashEntry3[newLength];
            this.threshold = com.ms.vjsharp.util.Utilities.floatToInt(newLength * this.loadFactor);
            this.buckets = newBuckets;
            // Moves the existing entry objects rather than copying them, recomputing each index
            // for the new length.
            for (int i = length; i-- > 0; )
            {
                HashEntry3 hashtableEntry = oldBuckets[i];
                while (hashtableEntry != null)
                {
                    HashEntry3 current = hashtableEntry;
                    hashtableEntry = hashtableEntry.next;
                    int index = (current.hash & 0x7fffffff) % newLength;
                    current.next = newBuckets[index];
                    newBuckets[index] = current;
                }
            }
        }

        public object Remove(int key)
        {
            HashEntry3[] hashtableBuckets = this.buckets;
            int hash = key;
            int index = (hash & 0x7fffffff) % hashtableBuckets.Length;
            HashEntry3 hashtableEntry = hashtableBuckets[index];
            HashEntry3 previousEntry = null;
            while (hashtableEntry != null)
            {
                if ((hashtableEntry.hash == hash) && (hashtableEntry.key == key))
                {
                    // Removing the head of a chain updates the bucket slot itself; a later entry
                    // is bypassed through its predecessor.
                    if (previousEntry != null)
                    {
                        previousEntry.next = hashtableEntry.next;
                    }
                    else
                    {
                        hashtableBuckets[index] = hashtableEntry.next;
                    }
                    this.count--;
                    return hashtableEntry.value;
                }
                previousEntry = hashtableEntry;
                hashtableEntry = hashtableEntry.next;
            }
            return null;
        }

        public virtual int Count()
        {
            return this.count;
        }
    }
}
