/*
 * Maps int keys to object values in a fixed-size open-addressing table, using parallel keys and
 * values arrays and linear probing from key modulo table length. A stored key of 0 marks an empty
 * slot, so Get(0) always returns null. The table never grows. The string and int getters read
 * through Get and cast the value to string. The table fields are NonSerialized, so entries are not
 * serialized.
 */
using System;

namespace Spreadsheet.calc
{
	[com.ms.vjsharp.cor.JavaInterfaces("1;java/io/Serializable;"), com.ms.vjsharp.cor.JavaFlags(32)]
	internal class IRecordSource : java.io.Serializable
	{
		[System.NonSerialized]
		private int[] keys;

		[System.NonSerialized]
		private object[] values;

		[System.NonSerialized]
		private int count;

		[com.ms.vjsharp.cor.JavaFlags(26)]
		private static int[] sizes;

		[com.ms.vjsharp.cor.JavaFlags(26)]
		private static int probeStep = 1;

		public IRecordSource(int capacity)
		{
			if (capacity <= 0)
			{
				java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer();
				java.lang.IllegalArgumentException iae = new java.lang.IllegalArgumentException(stringBuffer.append("Illegal Initial Capacity: ").append(capacity).ToString());
				throw iae;
			}
			// Sizes the table to 2 * capacity + 1 slots, so 5 gives 11. A capacity large enough to
			// overflow int wraps to a negative number and throws here.
			capacity = 2 * capacity + 1;
			if (capacity <= -1)
			{
				throw new java.lang.NegativeArraySizeException();
			}
			this.keys = new int[capacity];
			this.values = new object[capacity];
		}

		[com.ms.vjsharp.cor.JavaFlags(17)]
		public void Clear()
		{
			// Zeroing the keys marks every slot empty; the old values stay referenced until they
			// are overwritten.
			for (int index = this.keys.Length - 1; index >= 0; index--)
			{
				this.keys[index] = 0;
			}
			this.count = 0;
		}

		[com.ms.vjsharp.cor.JavaFlags(17)]
		public object Get(int key)
		{
			// Masking off the sign bit keeps the index non-negative: key -5 becomes 2147483643,
			// which lands in slot 8 of 11.
			int index = (key & 2147483647) % this.keys.Length;
			int storedKey = this.keys[index];
			// Put probes with the same step, so a search for an absent key ends at the first empty
			// slot on its path.
			while (storedKey != 0)
			{
				if (key == storedKey)
				{
					return this.values[index];
				}
				index = (index + IRecordSource.probeStep) % this.keys.Length;
				storedKey = this.keys[index];
			}
			return null;
		}

		[com.ms.vjsharp.cor.JavaFlags(17)]
		public int GetInt(int key)
		{
			// The cast throws if the value is not a string, and parseInt throws
			// NumberFormatException on null or non-numeric text.
			string text = (string)this.Get(key);
			return java.lang.Integer.parseInt(text);
		}

		[com.ms.vjsharp.cor.JavaFlags(17)]
		public int GetInt(int key, int defaultValue)
		{
			string text = (string)this.Get(key);
			if (text == null)
			{
				return defaultValue;
			}
			return java.lang.Integer.parseInt(text);
		}

		[com.ms.vjsharp.cor.JavaFlags(17)]
		public string GetString(int key)
		{
			return (string)this.Get(key);
		}

		[com.ms.vjsharp.cor.JavaFlags(17)]
		public string GetString(int key, string defaultValue)
		{
			string text = (string)this.Get(key);
			if (text == null)
			{
				return defaultValue;
			}
			return text;
		}

		[com.ms.vjsharp.cor.JavaFlags(17)]
		public void Put(int key, object value)
		{
			int index = (key & 2147483647) % this.keys.Length;
			while (this.keys[index] != 0)
			{
				if (this.keys[index] == key)
				{
					this.values[index] = value;
					return;
				}
				index = (index + IRecordSource.probeStep) % this.keys.Length;
			}
			// Claims the first empty slot on the probe path; a key already present was updated
			// above rather than duplicated.
			this.keys[index] = key;
			this.values[index] = value;
		}

		/// <summary>
		/// Returns a string representation of the Object. </summary>
		[com.ms.vjsharp.cor.JavaFlags(32768)]
		public override string ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}

		[com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;"), com.ms.vjsharp.cor.JavaFlags(32772)]
		public virtual object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
	}
}
