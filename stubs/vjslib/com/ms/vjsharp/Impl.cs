// Stand-in for the J# class library (vjslib): com.ms.vjsharp's helpers through which J# code calls java.lang.String
// and java.lang.Object members on .NET strings and objects, and its number conversions with Java's rules.
using System;
using System.Reflection;
using System.Text;

namespace com.ms.vjsharp.lang
{
    public sealed class StringImpl
    {
        private StringImpl() { }

        /// <summary>
        /// Java's toLowerCase and toUpperCase follow the default locale; this stub always uses the
        /// invariant culture, so the result does not change with the machine's culture.
        /// </summary>
        public static int length(string s) { return s.Length; }
        public static char charAt(string s, int index)
        {
            if (index < 0 || index >= s.Length)
                throw new java.lang.StringIndexOutOfBoundsException(index);
            return s[index];
        }
        public static bool equals(string s, object other) { return other is string && string.Equals(s, (string)other); }
        public static bool equalsIgnoreCase(string s, string other)
        {
            return other != null && string.Equals(s, other, StringComparison.OrdinalIgnoreCase);
        }
        public static int hashCode(string s)
        {
            int h = 0;
            for (int i = 0; i < s.Length; i++)
                h = unchecked(31 * h + s[i]);
            return h;
        }
        public static int indexOf(string s, int ch) { return s.IndexOf((char)ch); }
        public static int indexOf(string s, string sub) { return s.IndexOf(sub, StringComparison.Ordinal); }
        public static int indexOf(string s, string sub, int from)
        {
            if (from < 0) from = 0;
            if (from > s.Length) return sub.Length == 0 ? s.Length : -1;
            return s.IndexOf(sub, from, StringComparison.Ordinal);
        }
        public static string substring(string s, int begin)
        {
            if (begin < 0 || begin > s.Length)
                throw new java.lang.StringIndexOutOfBoundsException(begin);
            return s.Substring(begin);
        }
        public static string substring(string s, int begin, int end)
        {
            if (begin < 0 || end > s.Length || begin > end)
                throw new java.lang.StringIndexOutOfBoundsException(begin > end ? end - begin : (begin < 0 ? begin : end));
            return s.Substring(begin, end - begin);
        }
        public static bool startsWith(string s, string prefix) { return s.StartsWith(prefix, StringComparison.Ordinal); }
        public static bool endsWith(string s, string suffix) { return s.EndsWith(suffix, StringComparison.Ordinal); }
        public static string trim(string s)
        {
            int start = 0, end = s.Length;
            while (start < end && s[start] <= ' ') start++;
            while (end > start && s[end - 1] <= ' ') end--;
            return start == 0 && end == s.Length ? s : s.Substring(start, end - start);
        }
        public static string toLowerCase(string s) { return s.ToLowerInvariant(); }
        public static string toUpperCase(string s) { return s.ToUpperInvariant(); }
        public static string replace(string s, char oldChar, char newChar) { return s.Replace(oldChar, newChar); }
        /// <summary>
        /// Java's getChars throws StringIndexOutOfBoundsException for bad source indices; here
        /// String.CopyTo does the checking, so bad indices give .NET's argument exceptions instead.
        /// </summary>
        public static void getChars(string s, int srcBegin, int srcEnd, char[] dst, int dstBegin)
        {
            s.CopyTo(srcBegin, dst, dstBegin, srcEnd - srcBegin);
        }
        /// <summary>Java's String.getBytes(): the platform's 8-bit encoding, here ISO-8859-1.</summary>
        public static sbyte[] getBytes(string s)
        {
            sbyte[] bytes = new sbyte[s.Length];
            for (int i = 0; i < s.Length; i++)
                bytes[i] = unchecked((sbyte)(s[i] > 0xFF ? '?' : s[i]));
            return bytes;
        }
        /// <summary>
        /// Java decodes the bytes with the platform's default charset; this stub always reads them
        /// as ISO-8859-1, so each byte becomes the char of the same value, 0 to 255.
        /// </summary>
        public static string createString(sbyte[] bytes) { return createString(bytes, 0, bytes.Length); }
        public static string createString(sbyte[] bytes, int offset, int count)
        {
            char[] chars = new char[count];
            for (int i = 0; i < count; i++)
                chars[i] = (char)(bytes[offset + i] & 0xFF);
            return new string(chars);
        }
        public static string createString(string s) { return s; }
        public static string createString(char[] chars, int offset, int count) { return new string(chars, offset, count); }

        public static string valueOf(object o) { return o == null ? "null" : ObjectImpl.toString(o); }
        public static string valueOf(bool b) { return b ? "true" : "false"; }
        public static string valueOf(int i) { return i.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        public static string valueOf(double d) { return java.lang.Double.toString(d); }
    }

    public sealed class ObjectImpl
    {
        private static readonly MethodInfo memberwiseClone =
            typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        /// <summary>
        /// Java's Object.clone throws CloneNotSupportedException for a class that does not
        /// implement Cloneable; this stub's clone makes no such check.
        /// </summary>
        private ObjectImpl() { }

        /// <summary>Java's Object.clone(): a shallow copy of any object.</summary>
        public static object clone(object o) { return memberwiseClone.Invoke(o, null); }

        /// <summary>Java's Object.toString(): the class name, '@' and the hash code in hex.</summary>
        public static string jloToString(object o)
        {
            return o.GetType().FullName + "@" + Convert.ToString(o.GetHashCode(), 16);
        }

        /// <summary>toString() on any object: Java's spelling of numbers and booleans, else ToString().</summary>
        public static string toString(object o)
        {
            if (o is double) return java.lang.Double.toString((double)o);
            if (o is float) return java.lang.Float.toString((float)o);
            if (o is bool) return (bool)o ? "true" : "false";
            if (o is IFormattable) return ((IFormattable)o).ToString(null, System.Globalization.CultureInfo.InvariantCulture);
            return o.ToString();
        }

        public static java.lang.Class getClass(object o) { return java.lang.Class.of(o.GetType()); }
    }
}

namespace com.ms.vjsharp.util
{
    public sealed class Utilities
    {
        private Utilities() { }

        /// <summary>Java's (int) cast of a double: NaN is 0, out-of-range values saturate.</summary>
        public static int doubleToInt(double d)
        {
            if (double.IsNaN(d)) return 0;
            if (d >= int.MaxValue) return int.MaxValue;
            if (d <= int.MinValue) return int.MinValue;
            return (int)d;
        }

        public static long doubleToLong(double d)
        {
            if (double.IsNaN(d)) return 0;
            if (d >= long.MaxValue) return long.MaxValue;
            if (d <= long.MinValue) return long.MinValue;
            return (long)d;
        }

        public static int floatToInt(float f) { return doubleToInt(f); }
        public static long floatToLong(float f) { return doubleToLong(f); }
    }
}
