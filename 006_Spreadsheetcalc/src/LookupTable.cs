/*
 * Chained hash table that maps string keys to non-null values, sized by a capacity and a load
 * factor. Every operation hashes the lower-cased key, so keys that differ only in case always
 * share a bucket. Get, Put, Remove and ContainsKey then compare keys exactly, while GetIgnoreCase
 * compares without case over that same bucket. Put grows the table through Rehash once the entry
 * count reaches the threshold, and Keys and Elements enumerate the current bucket array.
 */
using System;
using com.ms.vjsharp.util;
using com.ms.vjsharp;
using com.ms.vjsharp.lang;

namespace Spreadsheet.calc {
	public sealed class LookupTable: java.io.Serializable {
		/// <summary>
		/// The bucket array and the entry count are left out of serialization, unlike threshold and
		/// loadFactor.
		/// </summary>
		[NonSerialized()]
		private HashEntry2[] table;
		[NonSerialized()]
		private int count;
		private int threshold;
		private float loadFactor;
		/// <summary>
		/// Defaults to 101 buckets and a load factor of 0.75, so the threshold is 101 * 0.75 =
		/// 75.75 converted to an int.
		/// </summary>
		public LookupTable() : this(101,0.75f)
		{
		}
		
		public LookupTable(int initialCapacity) : this(initialCapacity,0.75f)
		{
		}
		
		public LookupTable(int initialCapacity, float loadFactor)
		{
			// A zero or negative capacity, or a non-positive load factor, is rejected before
			// anything is allocated.
			if (initialCapacity <= 0 || (double) loadFactor <= (double) 0) {
				java.lang.IllegalArgumentException error =
					new java.lang.IllegalArgumentException();
				throw error;
			}
			this.loadFactor = loadFactor;
			int size = initialCapacity;
			if (initialCapacity > - 1)
				table = new HashEntry2[size];
			else
				throw new java.lang.NegativeArraySizeException();
			threshold = Utilities.floatToInt((float) initialCapacity * loadFactor);
		}
		
		/// <summary>
		/// Empties every bucket but keeps the current capacity and threshold.
		/// </summary>
		public void Clear()
		{
			HashEntry2[] entries = table;
			int length = entries.Length;
			int i = length;
			while (-- i >= 0) {
				entries[i] = null;
			}
			count = 0;
		}
		
		public bool ContainsKey(string key)
		{
			int hash = StringImpl.hashCode(StringImpl.toLowerCase(key));
			// Masking with int.MaxValue clears the sign bit so the remainder is never negative; a
			// hash of -5 becomes 2147483643 before the modulo.
			int index = (hash & int.MaxValue) % table.Length;
			for (HashEntry2 entry = table[index]; entry != null; entry = entry.next) {
				if (entry.hash ==
				    hash
				    && StringImpl.equals(entry.key,key))
					return true;
			}
			return false;
		}
		
		public java.util.Enumeration Keys()
		{
			HashtableEnumerator enumerator = new HashtableEnumerator(table,false);
			return enumerator;
		}
		
		public object Get(string key)
		{
			int hash = StringImpl.hashCode(StringImpl.toLowerCase(key));
			int index = (hash & int.MaxValue) % table.Length;
			for (HashEntry2 entry = table[index]; entry != null; entry = entry.next) {
				if (entry.hash ==
				    hash
				    && StringImpl.equals(entry.key,key))
					return entry.value;
			}
			return null;
		}
		
		/// <summary>
		/// Because the bucket comes from the lower-cased hash, a key stored as "Total" is found
		/// when asked for "TOTAL", which Get would miss since it compares exactly.
		/// </summary>
		public object GetIgnoreCase(string key)
		{
			int hash = StringImpl.hashCode(StringImpl.toLowerCase(key));
			int index = (hash & int.MaxValue) % table.Length;
			for (HashEntry2 entry = table[index]; entry != null; entry = entry.next) {
				if (entry.hash ==
				    hash
				    && StringImpl.equalsIgnoreCase(entry.key,key))
					return entry.value;
			}
			return null;
		}
		
		public bool IsEmpty()
		{
			int empty;
			if (count == 0)
				empty = 1;
			else
				empty = 0;
			return (empty != 0);
		}
		
		public java.util.Enumeration Elements()
		{
			HashtableEnumerator enumerator = new HashtableEnumerator(table,true);
			return enumerator;
		}
		
		/// <summary>
		/// Null values are refused, so a null returned from Get or Remove can only mean the key was
		/// absent.
		/// </summary>
		public object Put(string key, object value)
		{
			if (value == null) {
				java.lang.NullPointerException error =
					new java.lang.NullPointerException();
				throw error;
			}
			int hash = StringImpl.hashCode(StringImpl.toLowerCase(key));
			int index = (hash & int.MaxValue) % table.Length;
			for (HashEntry2 entry = table[index]; entry != null; entry = entry.next) {
				if (entry.hash ==
				    hash
				    && StringImpl.equals(entry.key,key)) {
					object oldValue = entry.value;
					entry.value = value;
					return oldValue;
				}
			}
			// The threshold check runs only for keys not already present; after Rehash the call
			// repeats so the index is recomputed for the larger array.
			if (count >= threshold) {
				Rehash();
				return Put(key,value);
			}
			HashEntry2 newEntry;
			HashEntry2 created = new HashEntry2();
			newEntry = created;
			newEntry.hash = hash;
			newEntry.key = key;
			newEntry.value = value;
			// New entries go at the head of their bucket chain.
			newEntry.next = table[index];
			table[index] = newEntry;
			++ count;
			return null;
		}
		
		/// <summary>
		/// Grows to 2n + 1 buckets, for example 101 to 203 with a threshold of 203 * 0.75 = 152.25
		/// as an int, and relinks every entry by its stored hash, so the order within a chain may
		/// change.
		/// </summary>
		protected internal void Rehash()
		{
			int oldCapacity = table.Length;
			HashEntry2[] oldTable = table;
			int newCapacity = (oldCapacity << 1) + 1;
			int size = newCapacity;
			if (newCapacity <= - 1)
				throw new java.lang.NegativeArraySizeException();
			HashEntry2[] newTable = new HashEntry2[size];
			threshold = Utilities.floatToInt((float) newCapacity * loadFactor);
			table = newTable;
			int i = oldCapacity;
			while (-- i >= 0) {
				HashEntry2 entry = oldTable[i];
				while (entry != null) {
					HashEntry2 moved = entry;
					entry = entry.next;
					int index = (moved.hash & int.MaxValue) % newCapacity;
					moved.next = newTable[index];
					newTable[index] = moved;
				}
			}
		}
		
		public object Remove(string key)
		{
			int hash = StringImpl.hashCode(StringImpl.toLowerCase(key));
			int index = (hash & int.MaxValue) % table.Length;
			HashEntry2 entry = table[index];
			HashEntry2 previous = null;
			// previous trails entry so that a match in mid-chain can be unlinked; a match at the
			// head replaces the bucket slot instead.
			for (; entry != null; entry = entry.next) {
				if (entry.hash ==
				    hash
				    && StringImpl.equals(entry.key,key)) {
					if (previous != null)
						previous.next = entry.next;
					else
						table[index] = entry.next;
					--count;
					return entry.value;
				}
				previous = entry;
			}
			return null;
		}
		
		public int Size()
		{
			return count;
		}
		
		public override string ToString()
		{
			return ObjectImpl.jloToString(this);
		}
		
		public object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
	}
}
