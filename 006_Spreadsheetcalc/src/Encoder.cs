/*
 * Static helpers that write a value as fixed-width hex, XOR a byte array against a repeating text
 * key, unpack text whose characters each carry six bits through one of two lookup tables, and wrap
 * or unwrap a string as a single zip entry. The methods share no state. DecodeOptional forwards to
 * DecodePacked in mode 1, and DecodePacked relies on DecodeChar for every character.
 */
using System;
using com.ms.vjsharp.cor;
namespace Spreadsheet.calc
{
	[JavaFlags(48)]
	sealed class Encoder
	{
		[JavaFlags(0)]
		internal Encoder()
		{
		}
		[JavaThrownExceptions("1;java/lang/RuntimeException;")]
		[JavaFlags(12)]
		internal static System.String ToFixedHex(long value, int digits)
		{
			// Convert.ToString with base 16 writes a negative long as all 16 two's-complement
			// digits, so a negative value fails the width check unless digits is 16.
			System.String hex = com.ms.vjsharp.lang.StringImpl.toUpperCase(System.Convert.ToString(value, 16));
			if (com.ms.vjsharp.lang.StringImpl.length(hex) > digits)
			{
				java.lang.RuntimeException error = new java.lang.RuntimeException("HexStr - Loss of Precision.");
				throw error;
			}
			// Up to 16 zeros are prepended and only the last digits characters are kept; for 255
			// with digits 4, "FF" becomes "0000000000000000FF" and the result is "00FF".
			System.Text.StringBuilder padded = new System.Text.StringBuilder("0000000000000000");
			hex = padded.Append(hex).ToString();
			return com.ms.vjsharp.lang.StringImpl.substring(hex, com.ms.vjsharp.lang.StringImpl.length(hex) - digits);
		}
		[JavaFlags(12)]
		internal static sbyte[] XorWithKey(sbyte[] data, System.String key)
		{
			int size = data.Length;
			sbyte[] result = new sbyte[size];
			int length = data.Length;
			int keyLength = com.ms.vjsharp.lang.StringImpl.length(key);
			for (int i = 0; i < length; i = 1 + i)
			{
				// Key characters repeat cyclically: with a 3-character key, byte 4 is mixed with
				// key character 1. An empty key makes the modulo divide by zero as soon as data
				// has a byte.
				int keyIndex = i % keyLength;
				int dataByte = data[i];
				// Only the low eight bits of each key character take part, and XORing the output
				// again with the same key restores the input.
				int keyByte = (sbyte) com.ms.vjsharp.lang.StringImpl.charAt(key, keyIndex);
				int mixed = dataByte ^ keyByte;
				result[i] = (sbyte) mixed;
			}
			return result;
		}
		[JavaFlags(28)]
		internal static System.String DecodePacked(System.String text, int mode)
		{
			System.Text.StringBuilder result;
			int length;
			sbyte[] bytes;
			int i, first, second, third, fourth, decoded;
			result = new System.Text.StringBuilder();
			length = com.ms.vjsharp.lang.StringImpl.length(text);
			bytes = com.ms.vjsharp.lang.StringImpl.getBytes(text);
			// Each group of four input characters holds four 6-bit indices that yield up to three
			// output bytes. Characters past the end count as 0, so a short final group still emits
			// bytes.
			for (i = 0; i < length; i = 4 + i)
			{
				first = DecodeChar(bytes[i], mode);
				if (i + 1 < length)
				{
					second = DecodeChar(bytes[i + 1], mode);
				}
				else
				{
					second = 0;
				}
				if (i + 2 < length)
				{
					third = DecodeChar(bytes[i + 2], mode);
				}
				else
				{
					third = 0;
				}
				if (i + 3 < length)
				{
					fourth = DecodeChar(bytes[i + 3], mode);
				}
				else
				{
					fourth = 0;
				}
				// A negative index, meaning a byte not in the table or not positive, suppresses
				// the byte whose low bits come from that character. For indices 1, 2, 3 and 4 the
				// three bytes are 1*4+2/16=4, 2*16+3/4=32 and 3*64+4=196.
				if (second >= 0)
				{
					decoded = (first * 4 + second / 16) & 0xff;
					// Mode 1 drops zero bytes from the output, while other modes keep them.
					if (mode != 1 || decoded != 0)
					{
						result.Append((char) decoded);
					}
				}
				
				if (third >= 0)
				{
					decoded = (second * 16 + third / 4) & 0xff;
					if (mode != 1 || decoded != 0)
					{
						result.Append((char) decoded);
					}
				}
				
				if (fourth >= 0)
				{
					decoded = (third * 64 + fourth) & 0xff;
					if (mode != 1 || decoded != 0)
					{
						result.Append((char) decoded);
					}
				}
				
			}
			
			// Mode 2 strips leading and trailing whitespace from the decoded text.
			if (mode == 2)
			{
				return com.ms.vjsharp.lang.StringImpl.trim(result.ToString());
			}
			
			return result.ToString();
		}
		[JavaFlags(28)]
		internal static System.String DecodeOptional(System.String text, bool encoded)
		{
			if (!encoded)
			{
				return text;
			}
			
			return DecodePacked(text, 1);
		}
		[JavaFlags(26)]
		private static int DecodeChar(sbyte value, int mode)
		{
			// Zero bytes and bytes above 127, which are negative as sbyte, are rejected before the
			// table lookup.
			if (value <= 0)
			{
				return - 1;
			}
			
			// Mode 1 and every other mode look the byte up in different tables. The position found
			// is the 6-bit value, and -1 means the byte is absent.
			if (mode == 1)
			{
				return com.ms.vjsharp.lang.StringImpl.indexOf("o9562h_$et7s108bcdfgijklmnpqruvwxyzABCDEFGHIJKLM34NOPQRSTUVWXYZa", (int) value);
			}
			
			return com.ms.vjsharp.lang.StringImpl.indexOf("{}o9`6^h*()t7s;-[]bcdfgijklmnpqruvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZa", (int) value);
		}
		[JavaFlags(28)]
		[JavaThrownExceptions("1;java/io/IOException;")]
		internal static System.String UnzipToString(sbyte[] data)
		{
			java.io.ByteArrayOutputStream output = new java.io.ByteArrayOutputStream();
			java.io.ByteArrayInputStream input = new java.io.ByteArrayInputStream(data);
			java.util.zip.ZipInputStream zip = new java.util.zip.ZipInputStream(input);
			// Only the first entry of the archive is read, and any later entries are ignored.
			zip.getNextEntry();
			sbyte[] buffer = new sbyte[1024];
			int read;
			while ((read = zip.read(buffer)) != - 1)
			{
				output.write(buffer, 0, read);
			}
			
			System.String text = output.ToString();
			output.close();
			zip.close();
			return text;
		}
		[JavaFlags(28)]
		[JavaThrownExceptions("1;java/io/IOException;")]
		internal static sbyte[] ZipToBytes(System.String text)
		{
			java.io.ByteArrayOutputStream output = new java.io.ByteArrayOutputStream();
			java.util.zip.ZipOutputStream zip = new java.util.zip.ZipOutputStream(output);
			// The whole text goes into a single archive entry named "0".
			java.util.zip.ZipEntry entry = new java.util.zip.ZipEntry("0");
			zip.putNextEntry(entry);
			zip.write(com.ms.vjsharp.lang.StringImpl.getBytes(text));
			zip.closeEntry();
			sbyte[] result = output.toByteArray();
			zip.close();
			return result;
		}
	}
}
