// Stand-in for the J# class library (vjslib): java.io's byte streams, readers and writers, File, PrintStream and
// StreamTokenizer, over .NET streams and files. Java's byte is sbyte here, as in J#.
using System.Text;
using java.lang;

namespace java.io
{
    public interface Serializable { }

    public class IOException : java.lang.Exception
    {
        public IOException(string message) : base(message) { }
        public IOException(string message, global::System.Exception cause) : base(message, cause) { }
    }

    public class FileNotFoundException : IOException
    {
        public FileNotFoundException(string message) : base(message) { }
    }

    public class File
    {
        private readonly string path;

        public File(string path)
        {
            if (path == null) throw new NullPointerException();
            this.path = path;
        }
        public string getPath() { return path; }
        public override string ToString() { return path; }
    }

    public abstract class InputStream
    {
        public abstract int read();
        public int read(sbyte[] b) { return read(b, 0, b.Length); }
        public virtual int read(sbyte[] b, int off, int len)
        {
            if (len == 0) return 0;
            int c = read();
            if (c == -1) return -1;
            b[off] = (sbyte)c;
            int i = 1;
            // Stops as soon as available() reports 0, so a subclass that keeps the base
            // available() gets one byte per call, where Java's InputStream keeps calling read()
            // until len bytes are read or the stream ends.
            for (; i < len && available() > 0; i++)
            {
                c = read();
                if (c == -1) break;
                b[off + i] = (sbyte)c;
            }
            return i;
        }
        public virtual int available() { return 0; }
        public virtual void close() { }

        /// <summary>A java.io.InputStream reading a .NET stream.</summary>
        public class Wrapper : InputStream
        {
            private readonly global::System.IO.Stream stream;
            private readonly byte[] one = new byte[1];

            public Wrapper(global::System.IO.Stream stream) { this.stream = stream; }

            public override int read() { return stream.Read(one, 0, 1) == 1 ? one[0] : -1; }
            public override int read(sbyte[] b, int off, int len)
            {
                if (len == 0) return 0;
                byte[] buffer = new byte[len];
                int n = stream.Read(buffer, 0, len);
                if (n <= 0) return -1;
                global::System.Buffer.BlockCopy(buffer, 0, b, off, n);
                return n;
            }
            public override int available()
            {
                return stream.CanSeek ? (int)global::System.Math.Min(int.MaxValue, stream.Length - stream.Position) : 0;
            }
            public override void close() { stream.Dispose(); }
        }
    }

    public class FileInputStream : InputStream.Wrapper
    {
        public FileInputStream(string name) : base(Open(name)) { }
        public FileInputStream(File file) : this(file.getPath()) { }

        private static global::System.IO.Stream Open(string name)
        {
            try
            {
                return new global::System.IO.FileStream(name, global::System.IO.FileMode.Open, global::System.IO.FileAccess.Read, global::System.IO.FileShare.Read);
            }
            catch (global::System.Exception e)
            {
                if (e is global::System.IO.IOException || e is global::System.UnauthorizedAccessException || e is global::System.ArgumentException || e is global::System.NotSupportedException)
                    throw new FileNotFoundException(name + " (" + e.Message + ")");
                throw;
            }
        }
    }

    public class ByteArrayInputStream : InputStream
    {
        protected sbyte[] buf;
        protected int pos, count, markPos;

        public ByteArrayInputStream(sbyte[] buf) : this(buf, 0, buf.Length) { }
        public ByteArrayInputStream(sbyte[] buf, int offset, int length)
        {
            this.buf = buf;
            pos = markPos = offset;
            count = global::System.Math.Min(offset + length, buf.Length);
        }

        public override int read() { return pos < count ? buf[pos++] & 0xFF : -1; }
        public override int read(sbyte[] b, int off, int len)
        {
            if (pos >= count) return -1;
            int n = global::System.Math.Min(len, count - pos);
            global::System.Array.Copy(buf, pos, b, off, n);
            pos += n;
            return n;
        }
        public override int available() { return count - pos; }
    }

    public class FilterInputStream : InputStream
    {
        protected InputStream @in;

        protected FilterInputStream(InputStream @in) { this.@in = @in; }

        public override int read() { return @in.read(); }
        public override int read(sbyte[] b, int off, int len) { return @in.read(b, off, len); }
        public override int available() { return @in.available(); }
        public override void close() { @in.close(); }
    }

    public class BufferedInputStream : FilterInputStream
    {
        private sbyte[] buffer = new sbyte[8192];
        private int pos, count, markPos = -1;

        public BufferedInputStream(InputStream @in) : base(@in) { }

        private bool Fill()
        {
            if (markPos < 0) { pos = 0; count = 0; }
            else if (count == buffer.Length)
            {
                sbyte[] bigger = new sbyte[buffer.Length * 2];
                global::System.Array.Copy(buffer, bigger, count);
                buffer = bigger;
            }
            int n = @in.read(buffer, count, buffer.Length - count);
            if (n <= 0) return false;
            count += n;
            return true;
        }
        public override int read()
        {
            if (pos >= count && !Fill()) return -1;
            return buffer[pos++] & 0xFF;
        }
        /// <summary>
        /// Returns at most what one fill buffered, where Java's BufferedInputStream keeps reading
        /// while the wrapped stream reports available bytes, and reads straight into b when len is
        /// at least the buffer size and no mark is set.
        /// </summary>
        public override int read(sbyte[] b, int off, int len)
        {
            if (len == 0) return 0;
            if (pos >= count && !Fill()) return -1;
            int n = global::System.Math.Min(len, count - pos);
            global::System.Array.Copy(buffer, pos, b, off, n);
            pos += n;
            return n;
        }
        public override int available() { return count - pos + @in.available(); }
    }

    public abstract class OutputStream
    {
        public abstract void write(int b);
        public void write(sbyte[] b) { write(b, 0, b.Length); }
        public virtual void write(sbyte[] b, int off, int len)
        {
            for (int i = 0; i < len; i++)
                write(b[off + i]);
        }
        public virtual void flush() { }
        public virtual void close() { }

        /// <summary>A java.io.OutputStream writing to a .NET stream.</summary>
        public class Wrapper : OutputStream
        {
            private readonly global::System.IO.Stream stream;

            public Wrapper(global::System.IO.Stream stream) { this.stream = stream; }

            public override void write(int b) { stream.WriteByte((byte)b); }
            public override void write(sbyte[] b, int off, int len)
            {
                byte[] bytes = new byte[len];
                global::System.Buffer.BlockCopy(b, off, bytes, 0, len);
                stream.Write(bytes, 0, len);
            }
            public override void flush() { stream.Flush(); }
            public override void close() { stream.Dispose(); }
        }
    }

    public class FileOutputStream : OutputStream.Wrapper
    {
        public FileOutputStream(string name) : base(Open(name)) { }
        public FileOutputStream(File file) : this(file.getPath()) { }

        private static global::System.IO.Stream Open(string name)
        {
            try
            {
                return new global::System.IO.FileStream(name, global::System.IO.FileMode.Create, global::System.IO.FileAccess.Write);
            }
            catch (global::System.Exception e)
            {
                if (e is global::System.IO.IOException || e is global::System.UnauthorizedAccessException || e is global::System.ArgumentException || e is global::System.NotSupportedException)
                    throw new FileNotFoundException(name + " (" + e.Message + ")");
                throw;
            }
        }
    }

    public class ByteArrayOutputStream : OutputStream
    {
        protected sbyte[] buf;
        protected int count;

        public ByteArrayOutputStream() : this(32) { }
        /// <summary>
        /// A negative size throws OverflowException from the array allocation, where Java's
        /// ByteArrayOutputStream throws IllegalArgumentException.
        /// </summary>
        public ByteArrayOutputStream(int size) { buf = new sbyte[size]; }

        private void Ensure(int needed)
        {
            if (needed > buf.Length)
                global::System.Array.Resize(ref buf, global::System.Math.Max(needed, buf.Length * 2));
        }
        public override void write(int b)
        {
            Ensure(count + 1);
            buf[count++] = (sbyte)b;
        }
        public override void write(sbyte[] b, int off, int len)
        {
            Ensure(count + len);
            global::System.Array.Copy(b, off, buf, count, len);
            count += len;
        }
        public sbyte[] toByteArray()
        {
            sbyte[] copy = new sbyte[count];
            global::System.Array.Copy(buf, copy, count);
            return copy;
        }
        public override string ToString() { return com.ms.vjsharp.lang.StringImpl.createString(buf, 0, count); }
    }

    public class BufferedOutputStream : OutputStream
    {
        private readonly OutputStream @out;

        /// <summary>
        /// Buffers nothing: every write goes straight to the wrapped stream, where Java's
        /// BufferedOutputStream holds bytes in an 8192-byte buffer until it fills or is flushed or
        /// closed.
        /// </summary>
        public BufferedOutputStream(OutputStream @out) { this.@out = @out; }

        public override void write(int b) { @out.write(b); }
        public override void write(sbyte[] b, int off, int len) { @out.write(b, off, len); }
        public override void flush() { @out.flush(); }
        public override void close() { @out.close(); }
    }

    /// <summary>Prints text as UTF-8 bytes; numbers and booleans are spelled as Java spells them.</summary>
    public class PrintStream : OutputStream
    {
        private readonly global::System.IO.Stream stream;

        public PrintStream(global::System.IO.Stream stream) { this.stream = stream; }

        public override void write(int b) { stream.WriteByte((byte)b); }
        /// <summary>
        /// Flushes after every piece of text whether or not auto-flush was asked for, and lets
        /// exceptions from the stream through, where Java's PrintStream catches IOException and
        /// only sets its error flag.
        /// </summary>
        private void Text(string s)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(s);
            stream.Write(bytes, 0, bytes.Length);
            stream.Flush();
        }
        /// <summary>
        /// Ends the line with \n alone, where Java's println uses the line.separator property (\r\n
        /// on Windows).
        /// </summary>
        public void println(string s) { Text((s ?? "null") + "\n"); }
        public override void flush() { stream.Flush(); }
    }

    public abstract class Reader
    {
        public abstract int read(char[] cbuf, int off, int len);
        public virtual int read()
        {
            char[] one = new char[1];
            return read(one, 0, 1) == 1 ? one[0] : -1;
        }
        public virtual void close() { }
    }

    public class StringReader : Reader
    {
        private readonly string text;
        private int next;

        public StringReader(string text) { this.text = text; }

        public override int read() { return next < text.Length ? text[next++] : -1; }
        public override int read(char[] cbuf, int off, int len)
        {
            if (next >= text.Length) return -1;
            int n = global::System.Math.Min(len, text.Length - next);
            text.CopyTo(next, cbuf, off, n);
            next += n;
            return n;
        }
    }

    public class FileReader : Reader
    {
        private readonly global::System.IO.StreamReader reader;

        public FileReader(string name)
        {
            try
            {
                // Decodes as UTF-8, which a byte order mark in the file may override, where Java's
                // FileReader uses the platform charset; only IOException becomes
                // FileNotFoundException, so a denied file throws UnauthorizedAccessException,
                // where Java throws FileNotFoundException.
                reader = new global::System.IO.StreamReader(name, Encoding.UTF8);
            }
            catch (global::System.IO.IOException e)
            {
                throw new FileNotFoundException(name + " (" + e.Message + ")");
            }
        }
        public FileReader(File file) : this(file.getPath()) { }

        public override int read(char[] cbuf, int off, int len)
        {
            int n = reader.Read(cbuf, off, len);
            return n <= 0 ? -1 : n;
        }
        public override void close() { reader.Dispose(); }
    }

    public class BufferedReader : Reader
    {
        private readonly Reader @in;
        private int peeked = -2;

        public BufferedReader(Reader @in) { this.@in = @in; }

        public override int read()
        {
            if (peeked != -2)
            {
                int c = peeked;
                peeked = -2;
                return c;
            }
            return @in.read();
        }
        /// <summary>
        /// Fills at most one character per call, where Java's BufferedReader fills as much of cbuf
        /// as it can.
        /// </summary>
        public override int read(char[] cbuf, int off, int len)
        {
            if (len == 0) return 0;
            int c = read();
            if (c == -1) return -1;
            cbuf[off] = (char)c;
            return 1;
        }
        /// <summary>A line without its end (\n, \r or \r\n); null at the end of the stream.</summary>
        public string readLine()
        {
            int c = read();
            if (c == -1) return null;
            StringBuilder line = new StringBuilder();
            while (c != -1 && c != '\n' && c != '\r')
            {
                line.Append((char)c);
                c = read();
            }
            if (c == '\r')
            {
                int next = @in.read();
                if (next != '\n') peeked = next;
            }
            return line.ToString();
        }
        public override void close() { @in.close(); }
    }

    public abstract class Writer
    {
        public abstract void write(char[] cbuf, int off, int len);
        public virtual void write(string s) { write(s.ToCharArray(), 0, s.Length); }
        public virtual void close() { }
    }

    public class FileWriter : Writer
    {
        private readonly global::System.IO.StreamWriter writer;

        public FileWriter(string name) : this(name, false) { }
        public FileWriter(string name, bool append)
        {
            try
            {
                // Writes UTF-8 without a byte order mark, where Java's FileWriter uses the
                // platform charset; any failure comes as a plain IOException, where Java throws
                // FileNotFoundException.
                writer = new global::System.IO.StreamWriter(name, append, new UTF8Encoding(false));
            }
            catch (global::System.Exception e)
            {
                throw new IOException(name + " (" + e.Message + ")");
            }
        }

        public override void write(char[] cbuf, int off, int len) { writer.Write(cbuf, off, len); }
        public override void write(string s) { writer.Write(s); }
        public override void close() { writer.Dispose(); }
    }

    /// <summary>
    /// Java's StreamTokenizer, with what its one caller sets up: every character starts ordinary (it comes back as
    /// itself, so a newline gives 10, Java's TT_EOL) and runs of word characters come back as one TT_WORD in sval.
    /// Characters past 255 count as word characters.
    /// </summary>
    public class StreamTokenizer
    {
        public const int TT_EOF = -1, TT_WORD = -3;
        private readonly bool[] word = new bool[256];
        private readonly Reader reader;
        private int peek = -2;
        public int ttype = -4;
        public string sval;

        public StreamTokenizer(Reader reader) { this.reader = reader; }

        public void resetSyntax() { global::System.Array.Clear(word, 0, word.Length); }
        public void wordChars(int low, int high) { for (int c = low; c <= high && c < 256; c++) word[c] = true; }
        public void ordinaryChars(int low, int high) { for (int c = low; c <= high && c < 256; c++) word[c] = false; }
        /// <summary>No character is whitespace here, so a newline already comes back as a token.</summary>
        public void eolIsSignificant(bool flag) { }

        private int Read()
        {
            if (peek != -2)
            {
                int c = peek;
                peek = -2;
                return c;
            }
            return reader.read();
        }
        private bool IsWord(int c) { return c >= 256 || word[c]; }

        public int nextToken()
        {
            sval = null;
            int c = Read();
            if (c < 0) return ttype = TT_EOF;
            if (!IsWord(c)) return ttype = c;
            StringBuilder text = new StringBuilder();
            while (c >= 0 && IsWord(c))
            {
                text.Append((char)c);
                c = Read();
            }
            peek = c;
            sval = text.ToString();
            return ttype = TT_WORD;
        }
    }
}
