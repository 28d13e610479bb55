/*
 * Maps string names to non-null objects in a chained hash table. Every lookup hashes the
 * lowercased name and picks a bucket as (hash & 0x7fffffff) % table.Length, then walks that
 * bucket's chain through next. An entry matches only when its stored hash equals the computed one
 * and its text matches. Get, ContainsKey, Put and Remove compare the text exactly, and
 * GetIgnoreCase compares it ignoring case. Put is the only method that grows the table: when count
 * has reached threshold it calls Rehash and retries, so count and threshold must stay in step with
 * the entries actually linked.
 */
namespace Spreadsheet.calc
{
    using System;

    public sealed class LookupTable : java.io.Serializable
    {
        [NonSerialized]
        private HashEntry[] table;
        [NonSerialized]
        private int count;
        /// <summary>
        /// Number of entries at which the next new key causes a Rehash, kept at (int)(table.Length
        /// * loadFactor).
        /// </summary>
        private int threshold;
        private float loadFactor;

        /// <summary>
        /// Default of 0x65 = 101 buckets gives threshold (int)(101 * 0.75) = 75.
        /// </summary>
        public LookupTable() : this(0x65, 0.75f)
        {
        }

        public LookupTable(int capacity) : this(capacity, 0.75f)
        {
        }

        public LookupTable(int capacity, float loadFactor)
        {
            // A zero capacity would make every bucket index a modulus by zero, so it is rejected
            // along with a non-positive load factor.
            if (capacity <= 0 || loadFactor <= 0f)
            {
                java.lang.IllegalArgumentException e = new java.lang.IllegalArgumentException();
                throw e;
            }
            this.loadFactor = loadFactor;
            table = new HashEntry[capacity];
            threshold = (int) (capacity * loadFactor);
        }

        public void Clear()
        {
            HashEntry[] entries = table;
            int length = entries.Length;
            // Walks from the last slot down to 0, nulling each one; the array length and threshold
            // stay as they were.
            for (int i = length; --i >= 0; entries[i] = null)
            {
            }
            count = 0;
        }

        public bool ContainsKey(string name)
        {
            // The hash comes from the lowercased name, so "A1" and "a1" land in the same bucket,
            // but the exact text test below keeps them as separate keys.
            int hash = name.ToLower().GetHashCode();
            // Masking clears the sign bit so a negative hash still gives a non-negative index,
            // e.g. -5 & 0x7fffffff = 2147483643, then % 101.
            int index = (hash & 0x7fffffff) % table.Length;
            for (HashEntry entry = table[index]; entry != null; entry = entry.next)
            {
                if ((entry.key == hash) && (entry.text == name))
                {
                    return true;
                }
            }
            return false;
        }

        public java.util.Enumeration Keys()
        {
            // Hands the live bucket array to the enumerator with the flag false, whereas Values
            // passes true.
            HashtableEnumerator enumerator = new HashtableEnumerator(table, false);
            return enumerator;
        }

        public object Get(string name)
        {
            int hash = name.ToLower().GetHashCode();
            int index = (hash & 0x7fffffff) % table.Length;
            for (HashEntry entry = table[index]; entry != null; entry = entry.next)
            {
                if ((entry.key == hash) && (entry.text == name))
                {
                    return entry.value;
                }
            }
            return null;
        }

        public object GetIgnoreCase(string name)
        {
            int hash = name.ToLower().GetHashCode();
            int index = (hash & 0x7fffffff) % table.Length;
            for (HashEntry entry = table[index]; entry != null; entry = entry.next)
            {
                // Only entries in the lowercased name's bucket with the same stored hash are
                // examined; the text test is an ordinal case-insensitive comparison.
                if ((entry.key == hash) && string.Equals(entry.text, name, StringComparison.OrdinalIgnoreCase))
                {
                    return entry.value;
                }
            }
            return null;
        }

        public bool IsEmpty()
        {
            if (count != 0)
            {
                return false;
            }
            return true;
        }

        public java.util.Enumeration Values()
        {
            HashtableEnumerator enumerator = new HashtableEnumerator(table, true);
            return enumerator;
        }

        public object Put(string name, object value)
        {
            // Null values are refused, so a null from Get or Remove can only mean the key is
            // absent.
            if (value == null)
            {
                java.lang.NullPointerException e = new java.lang.NullPointerException();
                throw e;
            }
            int hash = name.ToLower().GetHashCode();
            int index = (hash & 0x7fffffff) % table.Length;
            for (HashEntry entry = table[index]; entry != null; entry = entry.next)
            {
                // For an existing key, the value is replaced in place and the old value is
                // returned; count does not change.
                if ((entry.key == hash) && (entry.text == name))
                {
                    object previous = entry.value;
                    entry.value = value;
                    return previous;
                }
            }
            // Checked before linking a new key. With 101 buckets, the 76th new key finds count 75,
            // triggers a rehash to 203 buckets with threshold 152, and the recursive Put
            // recomputes the index for the new length.
            if (count >= threshold)
            {
                Rehash();
                return this.Put(name, value);
            }
            HashEntry added = new HashEntry();
            added.key = hash;
            added.text = name;
            added.value = value;
            // The new entry is pushed onto the head of its chain.
            added.next = table[index];
            table[index] = added;
            count++;
            return null;
        }

        protected internal void Rehash()
        {
            int oldLength = table.Length;
            HashEntry[] oldTable = table;
            // The length doubles plus one: 101 becomes 203, then 407.
            int newLength = (oldLength * 2) + 1;
            HashEntry[] newTable = new HashEntry[newLength];
            threshold = (int) (newLength * loadFactor);
            table = newTable;
            // Existing entry objects are relinked rather than copied. Each bucket is taken from
            // the stored hash without rehashing the text, and entries sharing a new bucket end up
            // in reverse order.
            int i = oldLength;
            while (--i >= 0)
            {
                HashEntry next;
                for (HashEntry entry = oldTable[i]; entry != null; entry = next)
                {
                    HashEntry moved = entry;
                    next = entry.next;
                    int index = (moved.key & 0x7fffffff) % newLength;
                    moved.next = newTable[index];
                    newTable[index] = moved;
                }
            }
        }

        public object Remove(string name)
        {
            int hash = name.ToLower().GetHashCode();
            int index = (hash & 0x7fffffff) % table.Length;
            HashEntry entry = table[index];
            HashEntry previous = null;
            while (entry != null)
            {
                // A match is unlinked either from its predecessor or from the bucket head. Count
                // drops by one and the removed value is returned; an absent key returns null with
                // nothing changed.
                if ((entry.key == hash) && (entry.text == name))
                {
                    if (previous != null)
                    {
                        previous.next = entry.next;
                    }
                    else
                    {
                        table[index] = entry.next;
                    }
                    count--;
                    return entry.value;
                }
                previous = entry;
                entry = entry.next;
            }
            return null;
        }

        public int Count()
        {
            return count;
        }
    }
}
