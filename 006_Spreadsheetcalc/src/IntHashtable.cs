/*
 * Fixed-size hash table from int keys to objects, using open addressing with linear probing one
 * slot at a time. A key of 0 marks an empty slot. The table never grows, and the getters read
 * stored values as strings.
 */
namespace Spreadsheet.calc {
					
	using System;

	[Serializable]
	class IntHashtable {
		[NonSerialized]
		private int[] keys;
		[NonSerialized]
		private Object[] values;
		[NonSerialized]
		private int count;
		private static int[] capacities;
		private static int probeStep = 1;
		
		/// <summary>
		/// Allocates 2 * capacity + 1 slots; for capacity 5 that is 11, and key 25 then starts at
		/// slot 25 % 11 = 3, moving to 4 if slot 3 holds another key.
		/// </summary>
		public IntHashtable(int capacity) {
			if (capacity <= 0) {
				System.Text.StringBuilder message = new System.Text.StringBuilder("Illegal Initial Capacity: ");
				System.ArgumentException error = new System.ArgumentException(message.Append(capacity).ToString());
				throw error;
			}
			capacity = 2 * capacity + 1;
			this.keys = new int[capacity];
			this.values = new Object[capacity];
		}
		
		/// <summary>
		/// Only keys are zeroed; old values stay referenced until overwritten.
		/// </summary>
		public void Clear() {
			for (int index = keys.Length - 1; index >= 0; index--) {
				keys[index] = 0;
			}
			count = 0;
		}
		
		public Object Lookup(int key) {
			// Masking with int.MaxValue clears the sign bit, so negative keys still give a slot in
			// range. The probe stops at the first empty slot.
			int slot = (key & int.MaxValue) % keys.Length;
			int slotKey = keys[slot];
			while (slotKey != 0) {
				if (key == slotKey) {
					return values[slot];
				}
				slot = (slot + probeStep) % keys.Length;
				slotKey = keys[slot];
			}
			return null;
		}
		
		/// <summary>
		/// Int32.Parse throws when the key is absent (null text) or the stored text is not an
		/// integer.
		/// </summary>
		public int GetInt(int key) {
			String text = (String) Lookup(key);
			return System.Int32.Parse(text);
		}

		public int GetInt(int key, int defaultValue) {
			String text = (String) Lookup(key);
			if (text == null) {
				return defaultValue;
			}
			return System.Int32.Parse(text);
		}
		
		public String GetString(int key) {
			return (String) Lookup(key);
		}
		
		public void Put(int key, Object value) {
			int slot = (key & int.MaxValue) % keys.Length;
			while (keys[slot] != 0) {
				if (keys[slot] == key) {
					values[slot] = value;
					return;
				}
				slot = (slot + probeStep) % keys.Length;
			}
			keys[slot] = key;
			values[slot] = value;
		}
	}
}
