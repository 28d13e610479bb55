/*
 * Growable character buffer. Append writes characters at position count and returns the buffer
 * itself so calls can be chained. EnsureCapacity replaces the array with a larger copy when
 * needed. Reset starts over with a fresh array, and ToString copies out the first count
 * characters.
 */
namespace Spreadsheet.calc
{
    using System;

    internal sealed class TextBuffer
    {
        private char[] chars;
        private int count;
        private bool shared;
        private const int DefaultCapacity = 0x10;

        public TextBuffer() : this(0x10)
        {
        }

        public TextBuffer(int capacity)
        {
            chars = new char[capacity];
            shared = false;
        }

        public TextBuffer Append(char value)
        {
            int required = count + 1;
            if (required > chars.Length)
            {
                EnsureCapacity(required);
            }
            chars[count++] = value;
            return this;
        }

        public TextBuffer Append(string value)
        {
            if (value == null)
            {
                // A null string is appended as the four characters "null".
                value = "null";
            }
            int length = value.Length;
            int required = count + length;
            if (required > chars.Length)
            {
                EnsureCapacity(required);
            }
            // Copies the characters into the array starting at the current end of the text.
            value.CopyTo(0, chars, count, length);
            count = required;
            return this;
        }

        public void Reset()
        {
            // Allocates a new 16-character array rather than clearing the old one.
            chars = new char[DefaultCapacity];
            count = 0;
            shared = false;
        }

        private void EnsureCapacity(int required)
        {
            // Growth goes to (length + 1) * 2, or to the required size if that is larger. A
            // 16-character buffer needing 17 grows to 34, and an empty 16-character buffer
            // receiving 50 characters grows to 50.
            int capacity = (chars.Length + 1) * 2;
            if (required > capacity)
            {
                capacity = required;
            }
            char[] dst = new char[capacity];
            Array.Copy(chars, 0, dst, 0, count);
            chars = dst;
            shared = false;
        }

        public int Length()
        {
            return count;
        }

        public override string ToString()
        {
            // Builds a new string from the first count characters, so later appends do not change
            // a string already returned.
            return new string(chars, 0, count);
        }
    }
}
