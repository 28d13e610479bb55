/*
 * Converts between signed byte arrays and a Base64-style text form using two static lookups:
 * alphabet maps a 6-bit value to a char, and decodeTable maps a char to its 6-bit value, with -1
 * for chars outside the alphabet. Encode packs each three bytes into four chars, pads a one- or
 * two-byte tail with '=', and inserts '\n' after every 19 groups. Decode first strips whitespace
 * with RemoveWhiteSpace, then reverses the packing and trims the output to fit the padding. Both
 * methods return null for null input, and Decode also returns null for malformed text.
 */
using System;

namespace Spreadsheet.calc
{
	public sealed class ByteStringConverter
	{
		private const int MaxByte = 255;

		private const int AlphabetSize = 64;

		private const int BitsPerGroup = 24;

		private const int BitsPerByte = 8;

		private const int TwoBytesBits = 16;

		private const int BitsPerChar = 6;

		private const int CharsPerGroup = 4;

		private const int SignBit = -128;

		private const char PadChar = '=';

		private const bool DebugEnabled = false;

		[com.ms.vjsharp.cor.JavaFlags(26)]
		private static sbyte[] decodeTable;

		[com.ms.vjsharp.cor.JavaFlags(26)]
		private static char[] alphabet;

		[com.ms.vjsharp.cor.JavaFlags(26)]
		private static string symbols;

		public ByteStringConverter()
		{
		}

		[com.ms.vjsharp.cor.JavaFlags(12)]
		protected internal static sbyte[] Decode(string text)
		{
			if (text == null)
			{
				return null;
			}
			char[] chars = com.ms.vjsharp.lang.StringImpl.toCharArray(text);
			// RemoveWhiteSpace compacts chars in place, so from here on only the first length
			// entries are read, and the multiple-of-four check counts only non-whitespace chars.
			int length = ByteStringConverter.RemoveWhiteSpace(chars);
			if (length % 4 != 0)
			{
				return null;
			}
			int groupCount = length / 4;
			if (groupCount == 0)
			{
				return new sbyte[0];
			}
			int b1 = 0;
			int b2 = 0;
			int b3 = 0;
			int b4 = 0;
			char c1;
			char c2;
			char c3;
			char c4;
			int group = 0;
			int outIndex = 0;
			int inIndex = 0;
			// Sized for full groups; if the last group is padded, Decode returns a shorter copy
			// instead of this array.
			sbyte[] decoded = new sbyte[groupCount * 3];
			// Every group but the last must be four alphabet chars; the last group is handled
			// separately because only it may carry padding.
			for (; group < groupCount - 1; group++)
			{
				if (!ByteStringConverter.IsAlphabetChar(c1 = chars[inIndex++])
					|| !ByteStringConverter.IsAlphabetChar(c2 = chars[inIndex++])
					|| !ByteStringConverter.IsAlphabetChar(c3 = chars[inIndex++])
					|| !ByteStringConverter.IsAlphabetChar(c4 = chars[inIndex++]))
				{
					return null;
				}
				b1 = ByteStringConverter.decodeTable[c1];
				b2 = ByteStringConverter.decodeTable[c2];
				b3 = ByteStringConverter.decodeTable[c3];
				b4 = ByteStringConverter.decodeTable[c4];
				// Reassembles 24 bits into three bytes: values 19, 22, 5 and 46 give 77, 97 and
				// 110. The sbyte casts keep only the low eight bits, so b3 << 6 = 320 contributes
				// 64.
				decoded[outIndex++] = (sbyte)(b1 << 2 | b2 >> 4);
				// Shift binds tighter than &, so this reads (b3 >> 2) & 15, the top four bits of
				// b3.
				decoded[outIndex++] = (sbyte)((b2 & 15) << 4 | b3 >> 2 & 15);
				decoded[outIndex++] = (sbyte)(b3 << 6 | b4);
			}
			if (!ByteStringConverter.IsAlphabetChar(c1 = chars[inIndex++])
				|| !ByteStringConverter.IsAlphabetChar(c2 = chars[inIndex++]))
			{
				return null;
			}
			b1 = ByteStringConverter.decodeTable[c1];
			b2 = ByteStringConverter.decodeTable[c2];
			c3 = chars[inIndex++];
			c4 = chars[inIndex++];
			if (!ByteStringConverter.IsAlphabetChar(c3) || !ByteStringConverter.IsAlphabetChar(c4))
			{
				sbyte[] shortened;
				if (ByteStringConverter.IsPadChar(c3) && ByteStringConverter.IsPadChar(c4))
				{
					// With '==' only eight bits are kept, so the low four bits of b2 must be zero
					// or the text is rejected.
					if ((b2 & 15) != 0)
					{
						return null;
					}
					// After the loop, group is groupCount - 1, so group * 3 bytes are already
					// decoded and outIndex points just past them.
					shortened = new sbyte[group * 3 + 1];
					java.lang.System.arraycopy(decoded, 0, shortened, 0, group * 3);
					shortened[outIndex] = (sbyte)(b1 << 2 | b2 >> 4);
					return shortened;
				}
				if (!ByteStringConverter.IsPadChar(c3) && ByteStringConverter.IsPadChar(c4))
				{
					b3 = ByteStringConverter.decodeTable[c3];
					// With a single '=' sixteen bits are kept, so the low two bits of b3 must be
					// zero.
					if ((b3 & 3) != 0)
					{
						return null;
					}
					shortened = new sbyte[group * 3 + 2];
					java.lang.System.arraycopy(decoded, 0, shortened, 0, group * 3);
					shortened[outIndex++] = (sbyte)(b1 << 2 | b2 >> 4);
					shortened[outIndex] = (sbyte)((b2 & 15) << 4 | b3 >> 2 & 15);
					return shortened;
				}
				// Any other mix, such as '=' followed by a data char, rejects the text.
				return null;
			}
			b3 = ByteStringConverter.decodeTable[c3];
			b4 = ByteStringConverter.decodeTable[c4];
			decoded[outIndex++] = (sbyte)(b1 << 2 | b2 >> 4);
			decoded[outIndex++] = (sbyte)((b2 & 15) << 4 | b3 >> 2 & 15);
			decoded[outIndex++] = (sbyte)(b3 << 6 | b4);
			return decoded;
		}

		[com.ms.vjsharp.cor.JavaFlags(12)]
		protected internal static string Encode(sbyte[] data)
		{
			if (data == null)
			{
				return null;
			}
			int bitCount = data.Length * BitsPerByte;
			if (bitCount == 0)
			{
				return "";
			}
			int remainderBits = bitCount % BitsPerGroup;
			int fullGroups = bitCount / BitsPerGroup;
			int totalGroups = (remainderBits == 0) ? fullGroups : (fullGroups + 1);
			// Nineteen groups per line gives 76 chars. For example, 60 bytes make 20 groups, so
			// lineCount is 2 and the array holds 80 chars plus one '\n'. 57 bytes make exactly 19
			// groups and get no newline.
			int lineCount = (totalGroups - 1) / 19 + 1;
			char[] encoded = new char[totalGroups * 4 + lineCount - 1];
			int high = 0;
			int low = 0;
			int b1 = 0;
			int b2 = 0;
			int b3 = 0;
			int v1 = 0;
			int v2 = 0;
			int v3 = 0;
			int dataIndex = 0;
			int encodedIndex = 0;
			int groupIndex = 0;
			// Writes every line but the last, each with 19 full groups ended by '\n'; these lines
			// always fit within fullGroups.
			for (int line = 0; line < lineCount - 1; line++)
			{
				for (int i = 0; i < 19; i++)
				{
					b1 = data[dataIndex++];
					b2 = data[dataIndex++];
					b3 = data[dataIndex++];
					low = (sbyte)(b2 & 15);
					high = (sbyte)(b1 & 3);
					// Bytes are signed, so >> copies the sign bit. The XOR clears the copied bits
					// and the sbyte cast drops the rest, leaving a value from 0 to 63. For
					// example, b1 = -128 shifts to -32, and after the XOR with 192 and the cast it
					// becomes 32.
					v1 = (b1 & SignBit) != 0 ? (sbyte)(b1 >> 2 ^ 192) : (sbyte)(b1 >> 2);
					v2 = (b2 & SignBit) != 0 ? (sbyte)(b2 >> 4 ^ 240) : (sbyte)(b2 >> 4);
					v3 = (b3 & SignBit) != 0 ? (sbyte)(b3 >> 6 ^ 252) : (sbyte)(b3 >> 6);
					encoded[encodedIndex++] = ByteStringConverter.alphabet[v1];
					// The low two bits of b1 become bits 4 and 5 of the second char's value.
					encoded[encodedIndex++] = ByteStringConverter.alphabet[v2 | high << 4];
					encoded[encodedIndex++] = ByteStringConverter.alphabet[low << 2 | v3];
					encoded[encodedIndex++] = ByteStringConverter.alphabet[b3 & 63];
					groupIndex++;
				}
				encoded[encodedIndex++] = '\n';
			}
			// groupIndex carries over from the line loop, so this loop finishes the full groups
			// left on the last line.
			for (; groupIndex < fullGroups; groupIndex++)
			{
				b1 = data[dataIndex++];
				b2 = data[dataIndex++];
				b3 = data[dataIndex++];
				low = (sbyte)(b2 & 15);
				high = (sbyte)(b1 & 3);
				v1 = (b1 & SignBit) != 0 ? (sbyte)(b1 >> 2 ^ 192) : (sbyte)(b1 >> 2);
				v2 = (b2 & SignBit) != 0 ? (sbyte)(b2 >> 4 ^ 240) : (sbyte)(b2 >> 4);
				v3 = (b3 & SignBit) != 0 ? (sbyte)(b3 >> 6 ^ 252) : (sbyte)(b3 >> 6);
				encoded[encodedIndex++] = ByteStringConverter.alphabet[v1];
				encoded[encodedIndex++] = ByteStringConverter.alphabet[v2 | high << 4];
				encoded[encodedIndex++] = ByteStringConverter.alphabet[low << 2 | v3];
				encoded[encodedIndex++] = ByteStringConverter.alphabet[b3 & 63];
			}
			// A one-byte tail is 8 bits: two chars, the second holding only b1's low two bits
			// shifted up, then '=='.
			if (remainderBits == BitsPerByte)
			{
				b1 = data[dataIndex];
				high = (sbyte)(b1 & 3);
				v1 = (b1 & SignBit) != 0 ? (sbyte)(b1 >> 2 ^ 192) : (sbyte)(b1 >> 2);
				v2 = high << 4;
				encoded[encodedIndex++] = ByteStringConverter.alphabet[v1];
				encoded[encodedIndex++] = ByteStringConverter.alphabet[v2];
				encoded[encodedIndex++] = '=';
				encoded[encodedIndex++] = '=';
			}
			else if (remainderBits == TwoBytesBits)
			{
				// A two-byte tail is 16 bits: three chars, the third holding b2's low four bits
				// shifted up, then one '='.
				b1 = data[dataIndex];
				b2 = data[dataIndex + 1];
				low = (sbyte)(b2 & 15);
				high = (sbyte)(b1 & 3);
				v1 = (b1 & SignBit) != 0 ? (sbyte)(b1 >> 2 ^ 192) : (sbyte)(b1 >> 2);
				v2 = (b2 & SignBit) != 0 ? (sbyte)(b2 >> 4 ^ 240) : (sbyte)(b2 >> 4);
				encoded[encodedIndex++] = ByteStringConverter.alphabet[v1];
				encoded[encodedIndex++] = ByteStringConverter.alphabet[v2 | high << 4];
				encoded[encodedIndex++] = ByteStringConverter.alphabet[low << 2];
				encoded[encodedIndex++] = '=';
			}
			string result = com.ms.vjsharp.lang.StringImpl.createString(encoded);
			return result;
		}

		[com.ms.vjsharp.cor.JavaFlags(12)]
		protected internal static bool IsAlphabetChar(char ch)
		{
			// Indexes decodeTable by char code, so the table must be at least as long as any char
			// code passed in; -1 marks a char outside the alphabet.
			if (ByteStringConverter.decodeTable[(int)ch] == -1)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		[com.ms.vjsharp.cor.JavaFlags(12)]
		protected internal static bool IsPadChar(char ch)
		{
			return ch == '=';
		}

		[com.ms.vjsharp.cor.JavaFlags(12)]
		protected internal static bool IsWhiteSpace(char ch)
		{
			int result;
			// Only space, carriage return, line feed and tab count as whitespace; any other char
			// is kept as data.
			if (ch != ' ' && ch != '\r' && ch != '\n' && ch != '\t')
			{
				result = 0;
			}
			else
			{
				result = 1;
			}
			return result != 0;
		}

		/// <summary>
		/// Moves each non-whitespace char toward the front of the same array and returns how many
		/// were kept; entries past that count keep their old contents. A null array gives 0.
		/// </summary>
		[com.ms.vjsharp.cor.JavaFlags(12)]
		protected internal static int RemoveWhiteSpace(char[] chars)
		{
			if (chars == null)
			{
				return 0;
			}
			int result = 0;
			int length = chars.Length;
			for (int i = 0; i < length; i++)
			{
				if (!ByteStringConverter.IsWhiteSpace(chars[i]))
				{
					chars[result++] = chars[i];
				}
			}
			return result;
		}

		/// <summary>
		/// Returns a string representation of the Object. </summary>
		[com.ms.vjsharp.cor.JavaFlags(32768)]
		public override string ToString()
		{
			return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
		}

		[com.ms.vjsharp.cor.JavaFlags(32772), com.ms.vjsharp.cor.JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		public object MemberwiseClone()
		{
			com.ms.vjsharp.lang.ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}
	}
}
