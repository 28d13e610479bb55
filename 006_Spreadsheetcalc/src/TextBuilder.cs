/*
 * Growable character buffer that appends characters and strings and returns the text written so
 * far. Appends grow the array through EnsureCapacity when needed, and Reset swaps in a fresh
 * 16-character array.
 */
using System;
using com.ms.vjsharp.util;
using com.ms.vjsharp;
using com.ms.vjsharp.lang;

namespace Spreadsheet.calc {
	internal sealed class TextBuilder {
		private char[] buffer;
		private int count;
		private bool shared;
		private const int DefaultCapacity = 16;
		public TextBuilder() : this(16)
		{
		}
		
		public TextBuilder(int capacity)
		{
			int size = capacity;
			if (capacity > - 1)
				buffer = new char[size];
			else
				throw new java.lang.NegativeArraySizeException();
			shared = false;
		}
		
		public TextBuilder Append(char c)
		{
			int newCount = count + 1;
			if (newCount > buffer.Length)
				EnsureCapacity(newCount);
			buffer[count++] = c;
			return this;
		}
		
		public TextBuilder Append(string text)
		{
			// A null string is first converted through StringImpl.valueOf, and that result is what
			// gets copied.
			if (text == null)
				text = StringImpl.valueOf((object) text);
			int textLength = text.Length;
			int newCount = count + textLength;
			if (newCount > buffer.Length)
				EnsureCapacity(newCount);
			text.CopyTo(0,buffer,count,textLength);
			count = newCount;
			return this;
		}
		
		public void Reset()
		{
			int size = 16;
			if (size > - 1)
				buffer = new char[size];
			else
				throw new java.lang.NegativeArraySizeException();
			count = 0;
			shared = false;
		}
		
		private void EnsureCapacity(int minimumCapacity)
		{
			// Grows to twice the old length plus two, or to the requested size if that is larger:
			// from 16, one more character gives 34, while needing 60 gives 60.
			int newCapacity = (buffer.Length + 1) << 1;
			if (minimumCapacity > newCapacity)
				newCapacity = minimumCapacity;
			if (newCapacity <= - 1)
				throw new java.lang.NegativeArraySizeException();
			char[] newBuffer = new char[newCapacity];
			java.lang.System.arraycopy(buffer,0,newBuffer,0,count);
			buffer = newBuffer;
			shared = false;
		}
		
		public int Length()
		{
			return count;
		}
		
		public sealed override string ToString()
		{
			// Only the first count characters are used; the rest of the buffer is spare capacity.
			string result = StringImpl.createString(buffer,0,count);
			return result;
		}
		
		public object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
	}
}
