// Stand-in for the J# class library (vjslib): java.util.zip's ZipInputStream, ZipOutputStream and ZipEntry, over
// System.IO.Compression's zip archives.
using System.IO;
using System.IO.Compression;
using java.io;

namespace java.util.zip
{
    public class ZipException : java.io.IOException
    {
        public ZipException(string message) : base(message) { }
    }

    public class ZipEntry
    {
        private readonly string name;
        private long size = -1;

        /// <summary>
        /// Java throws NullPointerException for a null name and IllegalArgumentException for one
        /// longer than 0xFFFF bytes; this stub checks neither.
        /// </summary>
        public ZipEntry(string name) { this.name = name; }

        public string getName() { return name; }
        /// <summary>
        /// Java's setSize throws IllegalArgumentException for a negative size; here any value is
        /// kept.
        /// </summary>
        public void setSize(long size) { this.size = size; }
        public override string ToString() { return name; }
    }

    /// <summary>Reads the whole archive on the first getNextEntry, then hands out the entries in order.</summary>
    public class ZipInputStream : InputStream
    {
        private readonly InputStream source;
        private ZipArchive archive;
        private int next;
        private Stream current;

        private global::System.Collections.Generic.List<LocalEntry> localEntries;

        private class LocalEntry
        {
            internal string Name;
            internal byte[] Bytes;
            internal int Offset, Length, Method;
            internal long Size;
        }

        public ZipInputStream(InputStream source) { this.source = source; }

        /// <summary>Reads the local file headers (signature PK 3 4) from the start; false when there is none.</summary>
        private bool ReadLocalEntries(byte[] bytes)
        {
            global::System.Collections.Generic.List<LocalEntry> found = new global::System.Collections.Generic.List<LocalEntry>();
            int at = 0;
            while (at + 30 <= bytes.Length && global::System.BitConverter.ToUInt32(bytes, at) == 0x04034b50)
            {
                LocalEntry entry = new LocalEntry();
                entry.Method = global::System.BitConverter.ToUInt16(bytes, at + 8);
                entry.Length = (int)global::System.BitConverter.ToUInt32(bytes, at + 18);
                entry.Size = global::System.BitConverter.ToUInt32(bytes, at + 22);
                int nameLength = global::System.BitConverter.ToUInt16(bytes, at + 26);
                int extraLength = global::System.BitConverter.ToUInt16(bytes, at + 28);
                entry.Name = global::System.Text.Encoding.UTF8.GetString(bytes, at + 30, global::System.Math.Min(nameLength, bytes.Length - at - 30));
                entry.Bytes = bytes;
                entry.Offset = at + 30 + nameLength + extraLength;
                if (entry.Offset + entry.Length > bytes.Length)
                    break;
                found.Add(entry);
                at = entry.Offset + entry.Length;
            }
            if (found.Count == 0)
                return false;
            localEntries = found;
            return true;
        }

        public ZipEntry getNextEntry()
        {
            closeEntry();
            if (archive == null && localEntries == null)
            {
                MemoryStream all = new MemoryStream();
                sbyte[] buffer = new sbyte[8192];
                int n;
                while ((n = source.read(buffer, 0, buffer.Length)) > 0)
                {
                    byte[] bytes = new byte[n];
                    global::System.Buffer.BlockCopy(buffer, 0, bytes, 0, n);
                    all.Write(bytes, 0, n);
                }
                all.Position = 0;
                try
                {
                    archive = new ZipArchive(all, ZipArchiveMode.Read);
                }
                catch (InvalidDataException e)
                {
                    // As Java's reader, which reads the local entry headers in order, a zip cut
                    // before its central directory still gives its entries.
                    if (!ReadLocalEntries(all.ToArray()))
                        throw new ZipException(e.Message);
                }
            }
            if (localEntries != null)
            {
                if (next >= localEntries.Count)
                    return null;
                LocalEntry local = localEntries[next++];
                Stream data = new MemoryStream(local.Bytes, local.Offset, local.Length);
                current = local.Method == 8 ? new DeflateStream(data, CompressionMode.Decompress) : data;
                ZipEntry found = new ZipEntry(local.Name);
                found.setSize(local.Size);
                return found;
            }
            if (next >= archive.Entries.Count)
                return null;
            ZipArchiveEntry entry = archive.Entries[next++];
            current = entry.Open();
            ZipEntry result = new ZipEntry(entry.FullName);
            result.setSize(entry.Length);
            return result;
        }
        public override int read()
        {
            return current == null ? -1 : current.ReadByte();
        }
        public override int read(sbyte[] b, int off, int len)
        {
            if (current == null) return -1;
            if (len == 0) return 0;
            byte[] bytes = new byte[len];
            int n;
            try
            {
                n = current.Read(bytes, 0, len);
            }
            catch (InvalidDataException e)
            {
                throw new ZipException(e.Message);
            }
            if (n <= 0) return -1;
            global::System.Buffer.BlockCopy(bytes, 0, b, off, n);
            return n;
        }
        public void closeEntry()
        {
            if (current != null)
            {
                current.Dispose();
                current = null;
            }
        }
        public override void close()
        {
            closeEntry();
            if (archive != null) archive.Dispose();
            source.close();
        }
    }

    /// <summary>
    /// Builds the archive in memory; each closed entry is passed on to the target at once, as Java's stream does,
    /// and the central directory on finish or close.
    /// </summary>
    public class ZipOutputStream : OutputStream
    {
        private readonly OutputStream target;
        private readonly MemoryStream buffer = new MemoryStream();
        private ZipArchive archive;
        private Stream current;
        private int passedOn;

        public ZipOutputStream(OutputStream target)
        {
            this.target = target;
            archive = new ZipArchive(buffer, ZipArchiveMode.Create, true);
        }

        public void putNextEntry(ZipEntry entry)
        {
            closeEntry();
            // Only the name is used; the entry's size, method and other settings are ignored. A
            // name already written gives a second entry, where Java throws ZipException for a
            // duplicate entry.
            current = archive.CreateEntry(entry.getName()).Open();
        }
        public override void write(int b)
        {
            if (current == null) throw new ZipException("no current ZIP entry");
            current.WriteByte((byte)b);
        }
        public override void write(sbyte[] b, int off, int len)
        {
            if (current == null) throw new ZipException("no current ZIP entry");
            byte[] bytes = new byte[len];
            global::System.Buffer.BlockCopy(b, off, bytes, 0, len);
            current.Write(bytes, 0, len);
        }
        public void closeEntry()
        {
            if (current != null)
            {
                current.Dispose();
                current = null;
                PassOn();
            }
        }
        private void PassOn()
        {
            byte[] bytes = buffer.ToArray();
            sbyte[] signed = new sbyte[bytes.Length - passedOn];
            global::System.Buffer.BlockCopy(bytes, passedOn, signed, 0, signed.Length);
            passedOn = bytes.Length;
            target.write(signed, 0, signed.Length);
        }
        public void finish()
        {
            if (archive == null) return;
            closeEntry();
            archive.Dispose();
            archive = null;
            PassOn();
        }
        public override void flush() { target.flush(); }
        public override void close()
        {
            finish();
            target.close();
        }
    }
}
