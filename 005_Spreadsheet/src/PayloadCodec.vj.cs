/*
 * Turns text into a printable payload and back: Encrypt XORs the text's bytes with a key, can
 * append a hex checksum per block, and encodes the bytes with ByteStringConverter; Decrypt
 * decodes, strips the checksum through RemoveChecksum and XORs again. The way back must take the
 * steps in reverse order, since the checksum covers the XORed bytes. Zip and Unzip separately pack
 * a string into a one-entry zip archive and read it back.
 */
using java.io;
using java.lang;
using java.util.zip;

namespace Spreadsheet
{
  namespace calc
  {
    #region PayloadCodec

    internal sealed partial class PayloadCodec
    {
      #region Fields

      protected internal const int EncodingPlain = 1;
      protected internal const int EncodingChecksummed = 2;

      #endregion

      #region Constructors (1)

      internal PayloadCodec()
      {
      }

      #endregion

      #region Methods

      /// <summary>
      /// Pads with zeros on the left to exactly width digits, e.g. value 10 and width 2 gives "A",
      /// then "0000000000000000A", and the last two characters "0A"; a value needing more than
      /// width digits throws instead of being cut.
      /// </summary>
      protected internal static string ToHexPadded(long value, int width)
      {
        string hex = com.ms.vjsharp.lang.StringImpl.toUpperCase(java.lang.Long.toHexString(value));
        if (com.ms.vjsharp.lang.StringImpl.length(hex) > width)
        {
          RuntimeException runtimeException = new RuntimeException("HexStr - Loss of Precision.");
          throw runtimeException;
        }
        else
        {
          string padded = "0000000000000000" + hex;
          int length = com.ms.vjsharp.lang.StringImpl.length(padded);
          return com.ms.vjsharp.lang.StringImpl.substring(padded, length - width);
        }
      }

      protected internal static sbyte[] XorWithKey(sbyte[] data, string key)
      {
        int dataLength = data.Length;
        sbyte[] result = new sbyte[dataLength - 1 + 1];
        int count = data.Length;
        int keyLength = com.ms.vjsharp.lang.StringImpl.length(key);
        int index = 0;
        while (index < count)
        {
          // Each byte is XORed with the key character at the same position modulo the key length,
          // cut to its low 8 bits; XOR undoes itself, so a second pass with the same key restores
          // the input, e.g. 0x41 with 'k' (0x6B) gives 0x2A and back to 0x41.
          int keyIndex = index % keyLength;
          int dataByte = data[index];
          int keyByte = (sbyte) com.ms.vjsharp.lang.StringImpl.charAt(key, keyIndex);
          int mixed = dataByte ^ keyByte;
          result[index] = (sbyte) mixed;
          ++index;
        }
        return result;
      }

      protected internal static string Decrypt(string key, string payload, bool checksummed)
      {
        sbyte[] data = ByteStringConverter.ToBytes(payload);
        // A null from the decoder means the payload could not be turned into bytes.
        if (data == null)
        {
          PrilaTroException prilaTroException = new PrilaTroException("decrypt error");
          throw prilaTroException;
        }
        else
        {
          if (checksummed)
          {
            data = PayloadCodec.RemoveChecksum(data);
          }
          data = PayloadCodec.XorWithKey(data, key);
          return com.ms.vjsharp.lang.StringImpl.createString(data);
        }
      }

      protected internal static string Encrypt(string key, string text, bool checksummed)
      {
        sbyte[] data = PayloadCodec.XorWithKey(com.ms.vjsharp.lang.StringImpl.getBytes(text), key);
        if (checksummed)
        {
          data = PayloadCodec.AppendChecksum(data);
        }
        string encoded = ByteStringConverter.ToText(data);
        return encoded;
      }

      protected internal static sbyte[] AppendChecksum(sbyte[] data)
      {
        StringBuffer checksums = new StringBuffer();
        sbyte[] pair = new sbyte[2 - 1 + 1];
        int blockSize = 7;
        // Blocks start at 7, 14, 21 and so on, each summing the ten signed bytes from start - 1 to
        // start + 8, so blocks overlap and the last stays inside the array. With 24 bytes
        // blockCount is 2, summing indexes 6 to 15 and 13 to 22; fewer than 17 bytes give no
        // block.
        int blockCount = (data.Length - 10) / blockSize;
        int block = 1;
        while (block <= blockCount)
        {
          int sum = 0;
          int start = block * blockSize;
          int offset = 0;
          while (offset < 9)
          {
            pair[0] = data[start + offset - 1];
            pair[1] = data[start + offset];
            int pairSum = 0;
            int index = 0;
            while (index < 2)
            {
              pairSum += pair[index];
              ++index;
            }
            sum += pairSum;
            offset += 2;
          }
          // Masking keeps the low byte of the signed sum, so a sum of -3 becomes 253, written as
          // "FD".
          int checksum = sum & 255;
          checksums.append(PayloadCodec.ToHexPadded((long) checksum, 2));
          ++block;
        }
        string checksumText = checksums.ToString();
        // Data followed by two hex characters per block as bytes, e.g. 24 bytes grow to 28.
        int totalLength = data.Length + com.ms.vjsharp.lang.StringImpl.length(checksumText);
        sbyte[] result = new sbyte[totalLength - 1 + 1];
        java.lang.System.arraycopy((object) data, 0, (object) result, 0, data.Length);
        java.lang.System.arraycopy((object) com.ms.vjsharp.lang.StringImpl.getBytes(checksumText), 0, (object) result, data.Length, com.ms.vjsharp.lang.StringImpl.length(checksumText));
        return result;
      }

      protected internal static string Unzip(sbyte[] data)
      {
        ByteArrayOutputStream output = new ByteArrayOutputStream();
        ByteArrayInputStream input = new ByteArrayInputStream(data);
        ZipInputStream zipInput = new ZipInputStream(input);
        // Only the first entry is read, copied 1024 bytes at a time until read returns -1.
        zipInput.getNextEntry();
        int bufferSize = 1024;
        sbyte[] buffer = new sbyte[bufferSize - 1 + 1];
        int length;
        while ((length = zipInput.read(buffer)) != -1)
        {
          output.write(buffer, 0, length);
        }
        string text = output.ToString();
        output.close();
        zipInput.close();
        return text;
      }

      protected internal static sbyte[] Zip(string text)
      {
        ByteArrayOutputStream output = new ByteArrayOutputStream();
        ZipOutputStream zipOutput = new ZipOutputStream(output);
        // The text goes into a single entry named "0", which Unzip reads back as the first entry.
        ZipEntry entry = new ZipEntry("0");
        zipOutput.putNextEntry(entry);
        zipOutput.write(com.ms.vjsharp.lang.StringImpl.getBytes(text));
        zipOutput.closeEntry();
        sbyte[] zipped = output.toByteArray();
        zipOutput.close();
        return zipped;
      }

      public override string ToString()
      {
        return com.ms.vjsharp.lang.ObjectImpl.jloToString((object) this);
      }

      public object MemberwiseClone()
      {
        com.ms.vjsharp.lang.ObjectImpl.clone((object) this);
        return base.MemberwiseClone();
      }

      #endregion
    }

    #endregion
  }
}
