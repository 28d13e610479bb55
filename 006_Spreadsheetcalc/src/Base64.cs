/*
 * Converts between signed byte arrays and standard Base64 text. Encode packs each three bytes into
 * four alphabet characters and ends a short tail with one or two '=' pads. It breaks the output
 * into lines of 19 quartets (76 characters), each followed by '\n'. Decode first squeezes out
 * spaces, tabs, CR and LF with StripWhitespace, then reads four-character quartets through
 * decodeTable; only the last quartet may be padded. Both directions depend on the static
 * constructor having filled alphabet and decodeTable.
 */
namespace Spreadsheet.calc 
{	
	using System;

	/**
	 * Base64 encoding/decoding utilities.
	 */
	public sealed class Base64
	{
		private const int ByteMask = 255;
		private const int BaseLength = 64;
		private const int TwentyFourBitGroup = 24;
		private const int EightBitByte = 8;
		private const int SixteenBitGroup = 16;
		private const int SixBitSize = 6;
		private const int FourByteQuantum = 4;
		private const int SignMask = -128;
		private const char Pad = '=';
		private const bool DebugEnabled = false;
		private static sbyte[] decodeTable;
		private static char[] alphabet;
		
		/// <summary>
		/// The standard alphabet (A-Z, a-z, 0-9, '+', '/'); decodeTable maps each character back
		/// to its 6-bit value and holds -1 for every other character.
		/// </summary>
		static Base64()
		{
			alphabet = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/".ToCharArray();
			// Sized to cover every char value, so IsValidChar and Decode can index it with any
			// character without a range check.
			decodeTable = new sbyte[65536];
			for (int index = 0; index < decodeTable.Length; index++)
				decodeTable[index] = -1;
			for (int index = 0; index < BaseLength; index++)
				decodeTable[alphabet[index]] = (sbyte) index;
		}
		
		public Base64()
		{
		}
		
		/// <summary>
		/// Returns null for null text, for a stripped length that is not a multiple of 4, for any
		/// character outside the alphabet, for padding before the last quartet and for nonzero pad
		/// bits; an empty or all-whitespace string gives an empty array.
		/// </summary>
		protected internal static sbyte[] Decode(String text)
		{
			if (text == null)
				return null;
			char[] chars = text.ToCharArray();
			// StripWhitespace compacts the copy in place; only the first length characters count
			// after this.
			int length = StripWhitespace(chars);
			if (length % 4 != 0)
				return null;
			int quadCount = length/4;
			if (quadCount == 0)
			{
				return new sbyte[0];
			}
			
			int b1, b2, b3, b4;
			int c1, c2, c3, c4;
			int quad = 0;
			int outPos = 0;
			int inPos = 0;
			sbyte[] decoded = new sbyte[quadCount*3];
			
			// Every quartet but the last must be four alphabet characters; an '=' here fails
			// IsValidChar and rejects the input.
			for (; quad < quadCount - 1; quad++)
			{
				c1 = chars[inPos++];
				if (!IsValidChar((char) c1)) {
					return null;
				}
				c2 = chars[inPos++];
				if (!IsValidChar((char) c2)) {
					return null;
				}
				c3 = chars[inPos++];
				if (!IsValidChar((char) c3)) {
					return null;
				}
				c4 = chars[inPos++];
				if (!IsValidChar((char) c4)) {
					return null;
				}
				b1 = decodeTable[c1];
				b2 = decodeTable[c2];
				b3 = decodeTable[c3];
				b4 = decodeTable[c4];
				// The three bytes are the 24 bits of four 6-bit values. Casting to sbyte keeps the
				// low 8 bits, so byte values above 127 come out negative.
				decoded[outPos++] = (sbyte) ((b1 << 2) | (b2 >> 4));
				decoded[outPos++] = (sbyte) (((b2 & 0x0000000F) << 4) | ((b3 >> 2) & 0x0000000F));
				decoded[outPos++] = (sbyte) ((b3 << 6) | b4);
			}
			c1 = chars[inPos++];
			if (!IsValidChar((char) c1)) {
				return null;
			}
			c2 = chars[inPos++];
			if (!IsValidChar((char) c2)) {
				return null;
			}
			b1 = decodeTable[c1];
			b2 = decodeTable[c2];
			
			// After the loop, quad equals quadCount - 1 and outPos is quad*3, so the padded
			// branches write right after the copied bytes.
			c3 = chars[inPos++];
			c4 = chars[inPos++];
			if (!IsValidChar((char) c3) || !IsValidChar((char) c4)) {
				sbyte[] result;
				// missing 1 or 2 bytes at the end
				if (IsPadChar((char) c3) && IsPadChar((char) c4)) {
					// missing last 2 bytes
					if ((b2 & 0x0000000F) != 0) {
						return null;
					}
					// Reached only when b2's low four bits are zero. Example: "QQ==" gives b1 = b2
					// = 16, and (16 << 2) | (16 >> 4) = 65, one byte.
					result = new sbyte[quad*3 + 1];
					Array.Copy(decoded, 0, result, 0, quad*3);
					result[outPos] = (sbyte) ((b1 << 2) | (b2 >> 4));
					return result;
				}
				else if (!IsPadChar((char) c3) && IsPadChar((char) c4))
				{
					// missing last byte
					b3 = decodeTable[c3];
					// With one pad, the last two bits of b3 are unused and must be zero. A non-pad
					// invalid c3 also lands here, and its -1 table value fails this test.
					if ((b3 & 0x00000003) != 0) {
						return null;
					}
					// Example: "QUI=" gives 16, 20, 8, which decode to the two bytes 65 and 66.
					result = new sbyte[quad * 3 + 2];
					Array.Copy(decoded, 0, result, 0, quad * 3);
					result[outPos++] = (sbyte) ((b1 << 2) | (b2 >> 4));
					result[outPos] = (sbyte) (((b2 & 0x0000000F) << 4) | ((b3 >> 2) & 15));
					return result;
				}
				else
				{
					// malformed Base64
					return null;
				}
			}
			else
			{
				// full 4 bytes
				b3 = decodeTable[c3];
				b4 = decodeTable[c4];
				decoded[outPos++] = (sbyte) ((b1 << 2) | (b2 >> 4));
				decoded[outPos++] = (sbyte) (((b2 & 0x0000000F) << 4) | ((b3 >> 2) & 0x0000000F));
				decoded[outPos++] = (sbyte) ((b3 << 6) | b4);
				return decoded;
			}
		}
		
		protected internal static String Encode(sbyte[] data)
		{
			if (data == null)
				return null;
			
			int bitCount = data.Length*EightBitByte;
			if (bitCount == 0) {
				return "";
			}
			// Worked sizes: 58 bytes give 464 bits, remainderBits 8, 19 triplets, 20 quartets and
			// lineCount (20 - 1) / 19 + 1 = 2, so the array holds 80 characters plus 2 newlines.
			int remainderBits = bitCount%TwentyFourBitGroup;
			int tripletCount = bitCount/TwentyFourBitGroup;
			int quartetCount = (remainderBits == 0?tripletCount:tripletCount + 1);
			int lineCount = (quartetCount-1)/19 + 1;
			char[] encoded = new char[quartetCount*4 + lineCount];
			
			int b1, b2, b3, high, low;
			int val1, val2, val3;
			int encodedIndex = 0;
			int dataIndex = 0;
			int triplet = 0;
			
			// Every line but the last takes exactly 19 triplets and a newline; the last line gets
			// the remaining triplets plus the padded tail.
			for (int line = 0; line < lineCount - 1; line++)
			{
				for (int quartetInLine = 0; quartetInLine < 19; quartetInLine++)
				{
					b1 = data[dataIndex++];
					b2 = data[dataIndex++];
					b3 = data[dataIndex++];
					low = (sbyte) (b2 & 0x0000000F);
					high = (sbyte) (b1 & 0x00000003);
					
					// On a negative sbyte, >> brings in copies of the sign bit; the XOR clears
					// them after the sbyte cast, so the index stays in 0..63. Example: b1 = -1
					// shifts to -1, and -1 ^ 0xC0 cast to sbyte is 63, giving '/'.
					val1 = ((b1 & SignMask) == 0?(sbyte) (b1 >> 2):(sbyte) ((b1 >> 2) ^ 0x000000c0));
					val2 = ((b2 & SignMask) == 0?(sbyte) (b2 >> 4):(sbyte) ((b2 >> 4) ^ 0x000000f0));
					val3 = ((b3 & SignMask) == 0?(sbyte) (b3 >> 6):(sbyte) ((b3 >> 6) ^ 0x000000fc));
					
					encoded[encodedIndex++] = alphabet[val1];
					encoded[encodedIndex++] = alphabet[val2 | (high << 4)];
					encoded[encodedIndex++] = alphabet[(low << 2) | val3];
					encoded[encodedIndex++] = alphabet[b3 & 0x0000003f];
					triplet++;
				}
				encoded[encodedIndex++] = '\n';
			}
			
			for (; triplet < tripletCount; triplet++)
			{
				b1 = data[dataIndex++];
				b2 = data[dataIndex++];
				b3 = data[dataIndex++];
				low = (sbyte) (b2 & 0x0000000F);
				high = (sbyte) (b1 & 0x00000003);
				
				val1 = ((b1 & SignMask) == 0?(sbyte) (b1 >> 2):(sbyte) ((b1 >> 2) ^ 0x000000c0));
				val2 = ((b2 & SignMask) == 0?(sbyte) (b2 >> 4):(sbyte) ((b2 >> 4) ^ 0x000000f0));
				val3 = ((b3 & SignMask) == 0?(sbyte) (b3 >> 6):(sbyte) ((b3 >> 6) ^ 0x000000fc));
				
				encoded[encodedIndex++] = alphabet[val1];
				encoded[encodedIndex++] = alphabet[val2 | (high << 4)];
				encoded[encodedIndex++] = alphabet[(low << 2) | val3];
				encoded[encodedIndex++] = alphabet[b3 & 0x0000003f];
			}
			
			// One leftover byte yields two characters and two pads; two leftover bytes yield three
			// characters and one pad.
			if (remainderBits == EightBitByte) {
				b1 = data[dataIndex];
				high = (sbyte) (b1 & 0x00000003);
				val1 = ((b1 & SignMask) == 0?(sbyte) (b1 >> 2):(sbyte) ((b1 >> 2) ^ 0x000000c0));
				
				encoded[encodedIndex++] = alphabet[val1];
				encoded[encodedIndex++] = alphabet[high << 4];
				encoded[encodedIndex++] = Pad;
				encoded[encodedIndex++] = Pad;
			}
			else if (remainderBits == SixteenBitGroup) {
				b1 = data[dataIndex];
				b2 = data[dataIndex + 1];
				low = (sbyte) (b2 & 0x0000000F);
				high = (sbyte) (b1 & 0x00000003);
				
				val1 = ((b1 & SignMask) == 0?(sbyte) (b1 >> 2):(sbyte) ((b1 >> 2) ^ 0x000000c0));
				val2 = ((b2 & SignMask) == 0?(sbyte) (b2 >> 4):(sbyte) ((b2 >> 4) ^ 0x000000f0));
				
				encoded[encodedIndex++] = alphabet[val1];
				encoded[encodedIndex++] = alphabet[val2 | (high << 4)];
				encoded[encodedIndex++] = alphabet[low << 2];
				encoded[encodedIndex++] = Pad;
			}
			// The final newline fills the slot that lineCount reserved for the last line.
			encoded[encodedIndex] = '\n';
			
			String result = new String(encoded);
			return result;
		}
		
		protected internal static bool IsValidChar(char value)
		{
			return decodeTable[value] == -1 ? false : true;
		}
		
		protected internal static bool IsPadChar(char value)
		{
			return value == '=' ? true : false;
		}
		
		protected internal static bool IsWhitespace(char value)
		{
			return value == ' ' || value == '\r' || value == '\n' || value == '\t' ? true : false;
		}

		/// <summary>
		/// Moves non-whitespace characters toward the front and returns how many remain; characters
		/// past that count are left unchanged. Null gives 0.
		/// </summary>
		protected internal static int StripWhitespace(char[] data)
		{
			if (data == null)
				return 0;
			int newSize = 0;
			int length = data.Length;
			for (int index = 0; index < length; ++index)
				if (!IsWhitespace(data[index]))
					data[newSize++] = data[index];
			return newSize;
		}

	}

}
