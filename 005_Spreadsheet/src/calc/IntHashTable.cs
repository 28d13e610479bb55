/*
 * Maps int keys to SharedFormula values with separate chaining: each table slot holds a linked
 * list of HashEntry2 nodes. Put either replaces the value of an existing key or pushes a new node
 * onto the front of its bucket. Once the entry count reaches the threshold, Put first grows the
 * table to 2n + 1 slots through Rehash. Get walks the same bucket and returns null when the key is
 * absent.
 */
using com.ms.vjsharp.util;
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;

namespace Spreadsheet.calc
{
    [JavaFlags(32)]
    internal class IntHashTable
    {
        private HashEntry2[] table;
        private int count;
        private int threshold;
        private float loadFactor;

        [JavaFlags(4)]
        protected internal IntHashTable() :
            this(101, 0.75F)
        {
        }

        [JavaFlags(4)]
        protected internal IntHashTable(int capacity) :
            this(capacity, 0.75F)
        {
        }

        /// <summary>
        /// Rejects a non-positive capacity or load factor. The threshold is capacity × loadFactor
        /// converted by Utilities.floatToInt; for the default constructor that product is 101 ×
        /// 0.75 = 75.75.
        /// </summary>
        [JavaFlags(4)]
        protected internal IntHashTable(int capacity, float loadFactor)
        {
            if (capacity <= 0 || loadFactor <= 0)
            {
                java.lang.IllegalArgumentException error = new java.lang.IllegalArgumentException();
                throw error;
            }
            else
            {
                this.loadFactor = loadFactor;
                this.table = new HashEntry2[capacity];
                this.threshold = Utilities.floatToInt(capacity * loadFactor);
            }
        }

        [JavaFlags(20)]
        protected internal SharedFormula Get(int key)
        {
            // Masking with int.MaxValue clears the sign bit, so negative keys still give a valid
            // index. For example, key -1 becomes 2147483647, which lands in slot 33 of a 101-slot
            // table.
            int index = (key & int.MaxValue) % this.table.Length;
            HashEntry2 entry = this.table[index];
            while (entry != null)
            {
                if (entry.Key == key)
                {
                    return entry.Value;
                }
                else
                {
                    entry = entry.Next;
                }
            }
            return null;
        }

        [JavaFlags(20)]
        protected internal SharedFormula Put(int key, SharedFormula value)
        {
            // Null values are refused, so a null from Get always means the key is missing.
            if (value == null)
            {
                java.lang.NullPointerException error = new java.lang.NullPointerException();
                throw error;
            }
            else
            {
                int index = (key & int.MaxValue) % this.table.Length;
                for (HashEntry2 entry = this.table[index]; entry != null; entry = entry.Next)
                {
                    if (entry.Key == key)
                    {
                        SharedFormula previous = entry.Value;
                        entry.Value = value;
                        return previous;
                    }
                }
                // The growth check comes after the duplicate scan, so replacing an existing key
                // never resizes. The recursive Put then recomputes the index for the larger table.
                if (this.count >= this.threshold)
                {
                    this.Rehash();
                    return this.Put(key, value);
                }
                HashEntry2 added = new HashEntry2();
                added.Key = key;
                added.Value = value;
                added.Next = this.table[index];
                this.table[index] = added;
                this.count++;
                return null;
            }
        }

        /// <summary>
        /// Grows the table to 2n + 1 slots, so 101 becomes 203. The existing nodes are relinked,
        /// each at the head of its new bucket, without allocating new ones.
        /// </summary>
        [JavaFlags(18)]
        void Rehash()
        {
            int oldCapacity = this.table.Length;
            HashEntry2[] oldTable = this.table;
            int newCapacity = oldCapacity * 2 + 1;
            HashEntry2[] newTable = new HashEntry2[newCapacity];
            this.threshold = Utilities.floatToInt(newCapacity * this.loadFactor);
            this.table = newTable;

            for (int bucket = oldCapacity; bucket-- > 0; )
            {
                for (HashEntry2 entry = oldTable[bucket]; entry != null; )
                {
                    HashEntry2 moved = entry;
                    entry = entry.Next;
                    int index = (moved.Key & int.MaxValue) % newCapacity;
                    moved.Next = newTable[index];
                    newTable[index] = moved;
                }
            }
        }
  }
}
