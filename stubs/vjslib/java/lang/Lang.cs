// Stand-in for the J# class library (vjslib): java.lang's StringBuffer, number wrappers, Math, System, Thread,
// Runtime and Class, on the .NET framework, with Java's number spelling and parsing rules.
using System.Globalization;

namespace java.lang
{
    public interface Runnable { void run(); }
    public interface Cloneable { }
    public interface Comparable { }

    public sealed class StringBuffer
    {
        private readonly global::System.Text.StringBuilder text;

        public StringBuffer() { text = new global::System.Text.StringBuilder(16); }
        public StringBuffer(int capacity) { text = new global::System.Text.StringBuilder(capacity); }
        public StringBuffer(string s) { text = new global::System.Text.StringBuilder(s); }

        public StringBuffer append(string s) { text.Append(s ?? "null"); return this; }
        public StringBuffer append(object o) { text.Append(com.ms.vjsharp.lang.StringImpl.valueOf(o)); return this; }
        public StringBuffer append(char c) { text.Append(c); return this; }
        public StringBuffer append(int i) { text.Append(i.ToString(CultureInfo.InvariantCulture)); return this; }
        public StringBuffer append(long l) { text.Append(l.ToString(CultureInfo.InvariantCulture)); return this; }
        public StringBuffer append(double d) { text.Append(Double.toString(d)); return this; }
        public StringBuffer append(bool b) { text.Append(b ? "true" : "false"); return this; }
        /// <summary>
        /// Inserting at an offset below zero or past the length throws the .NET
        /// ArgumentOutOfRangeException from StringBuilder.Insert in this stub, where Java's
        /// StringBuffer.insert throws StringIndexOutOfBoundsException.
        /// </summary>
        public StringBuffer insert(int offset, char c) { text.Insert(offset, c); return this; }
        public int length() { return text.Length; }
        public string toString() { return text.ToString(); }
        public override string ToString() { return text.ToString(); }
    }

    public abstract class Number
    {
        public abstract int intValue();
        public abstract long longValue();
        public abstract float floatValue();
        public abstract double doubleValue();
    }

    public sealed class Integer : Number, Comparable
    {
        private readonly int value;

        public Integer(int value) { this.value = value; }
        public Integer(string s) { value = parseInt(s); }

        public static int parseInt(string s) { return parseInt(s, 10); }
        public static int parseInt(string s, int radix)
        {
            long v = Long.parseLong(s, radix);
            if (v < int.MinValue || v > int.MaxValue)
                throw new NumberFormatException("For input string: \"" + s + "\"");
            return (int)v;
        }
        public static Integer valueOf(string s) { return new Integer(parseInt(s)); }
        public static Integer valueOf(string s, int radix) { return new Integer(parseInt(s, radix)); }
        public static string toString(int i) { return i.ToString(CultureInfo.InvariantCulture); }

        public override int intValue() { return value; }
        public override long longValue() { return value; }
        public override float floatValue() { return value; }
        public override double doubleValue() { return value; }
        public override bool Equals(object o) { return o is Integer && ((Integer)o).value == value; }
        public override int GetHashCode() { return value; }
        public override string ToString() { return toString(value); }
    }

    public sealed class Long : Number
    {
        private readonly long value;

        public Long(long value) { this.value = value; }

        public static long parseLong(string s) { return parseLong(s, 10); }
        /// <summary>Java's parse: an optional sign and digits of the radix only, no blanks.</summary>
        public static long parseLong(string s, int radix)
        {
            // The radix is never checked in this stub, whereas Java throws NumberFormatException
            // for a radix outside 2 to 36; here a radix over 36 lets every letter count as a
            // digit.
            if (s == null)
                throw new NumberFormatException("null");
            int i = 0;
            bool negative = false;
            if (s.Length > 0 && (s[0] == '-' || s[0] == '+'))
            {
                negative = s[0] == '-';
                i = 1;
            }
            if (i >= s.Length)
                throw new NumberFormatException("For input string: \"" + s + "\"");
            long result = 0;
            for (; i < s.Length; i++)
            {
                int digit = Character.digit(s[i], radix);
                if (digit < 0)
                    throw new NumberFormatException("For input string: \"" + s + "\"");
                try
                {
                    result = checked(result * radix - digit);
                }
                catch (global::System.OverflowException)
                {
                    throw new NumberFormatException("For input string: \"" + s + "\"");
                }
            }
            if (!negative)
            {
                if (result == long.MinValue)
                    throw new NumberFormatException("For input string: \"" + s + "\"");
                result = -result;
            }
            return result;
        }
        public static string toString(long l) { return l.ToString(CultureInfo.InvariantCulture); }
        public static string toHexString(long l) { return global::System.Convert.ToString(l, 16); }
        public static string toOctalString(long l) { return global::System.Convert.ToString(l, 8); }
        public static string toBinaryString(long l) { return global::System.Convert.ToString(l, 2); }

        public override int intValue() { return (int)value; }
        public override long longValue() { return value; }
        public override float floatValue() { return value; }
        public override double doubleValue() { return value; }
        public override bool Equals(object o) { return o is Long && ((Long)o).value == value; }
        public override int GetHashCode() { return (int)(value ^ (value >> 32)); }
        public override string ToString() { return toString(value); }
    }

    public sealed class Double : Number, Comparable
    {
        private readonly double value;

        public Double(double value) { this.value = value; }

        public static bool isNaN(double d) { return double.IsNaN(d); }
        public static bool isInfinite(double d) { return double.IsInfinity(d); }

        /// <summary>Java's parse: blanks around are ignored, a trailing d/D/f/F type letter is allowed.</summary>
        public static double parseDouble(string s)
        {
            if (s == null)
                throw new NullPointerException();
            string t = com.ms.vjsharp.lang.StringImpl.trim(s);
            if (t.Length > 1 && "dDfF".IndexOf(t[t.Length - 1]) >= 0 && char.IsDigit(t[t.Length - 2]) | t[t.Length - 2] == '.')
                t = t.Substring(0, t.Length - 1);
            double d;
            string body = t.TrimStart('+', '-');
            if (body == "NaN" || body == "Infinity")
                return body == "NaN" ? double.NaN : (t[0] == '-' ? double.NegativeInfinity : double.PositiveInfinity);
            if (body.Length == 0 || !(char.IsDigit(body[0]) || body[0] == '.')
                || !double.TryParse(t, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent,
                    CultureInfo.InvariantCulture, out d))
                throw new NumberFormatException("For input string: \"" + s + "\"");
            return d;
        }
        public static Double valueOf(string s) { return new Double(parseDouble(s)); }

        /// <summary>Java's spelling: the shortest digits that read back, plain from 10^-3 to 10^7, else d.dddE±n.</summary>
        public static string toString(double d)
        {
            if (double.IsNaN(d)) return "NaN";
            if (double.IsPositiveInfinity(d)) return "Infinity";
            if (double.IsNegativeInfinity(d)) return "-Infinity";
            if (d == 0) return 1 / d < 0 ? "-0.0" : "0.0";
            return Spell(d.ToString("R", CultureInfo.InvariantCulture), global::System.Math.Abs(d));
        }

        internal static string Spell(string roundTrip, double magnitude)
        {
            string sign = roundTrip[0] == '-' ? "-" : "";
            string r = roundTrip.TrimStart('-');
            int exp = 0;
            int e = r.IndexOfAny(new char[] { 'E', 'e' });
            if (e >= 0)
            {
                exp = int.Parse(r.Substring(e + 1), CultureInfo.InvariantCulture);
                r = r.Substring(0, e);
            }
            int dot = r.IndexOf('.');
            string digits = dot < 0 ? r : r.Remove(dot, 1);
            int point = (dot < 0 ? r.Length : dot) + exp;
            while (digits.Length > 1 && digits[0] == '0') { digits = digits.Substring(1); point--; }
            digits = digits.TrimEnd('0');
            if (digits.Length == 0) digits = "0";
            if (magnitude >= 1e-3 && magnitude < 1e7)
            {
                if (point <= 0)
                    return sign + "0." + new string('0', -point) + digits;
                if (point >= digits.Length)
                    return sign + digits + new string('0', point - digits.Length) + ".0";
                return sign + digits.Substring(0, point) + "." + digits.Substring(point);
            }
            return sign + digits[0] + "." + (digits.Length > 1 ? digits.Substring(1) : "0") + "E" + (point - 1);
        }

        public override int intValue() { return com.ms.vjsharp.util.Utilities.doubleToInt(value); }
        public override long longValue() { return com.ms.vjsharp.util.Utilities.doubleToLong(value); }
        public override float floatValue() { return (float)value; }
        public override double doubleValue() { return value; }
        public override bool Equals(object o) { return o is Double && ((Double)o).value.Equals(value); }
        public override int GetHashCode() { return value.GetHashCode(); }
        public override string ToString() { return toString(value); }
    }

    public sealed class Float : Number
    {
        private readonly float value;

        public Float(double value) { this.value = (float)value; }
        public static string toString(float f)
        {
            if (float.IsNaN(f) || float.IsInfinity(f) || f == 0) return Double.toString(f);
            return Double.Spell(f.ToString("R", CultureInfo.InvariantCulture), global::System.Math.Abs(f));
        }

        public override int intValue() { return com.ms.vjsharp.util.Utilities.floatToInt(value); }
        public override long longValue() { return com.ms.vjsharp.util.Utilities.floatToLong(value); }
        public override float floatValue() { return value; }
        public override double doubleValue() { return value; }
        public override bool Equals(object o) { return o is Float && ((Float)o).value.Equals(value); }
        public override int GetHashCode() { return value.GetHashCode(); }
        public override string ToString() { return toString(value); }
    }

    public sealed class Boolean
    {
        public static readonly Boolean TRUE = new Boolean(true);
        public static readonly Boolean FALSE = new Boolean(false);
        private readonly bool value;

        public Boolean(bool value) { this.value = value; }
        public Boolean(string s) { value = s != null && s.Equals("true", global::System.StringComparison.OrdinalIgnoreCase); }

        public static Boolean valueOf(string s) { return new Boolean(s).value ? TRUE : FALSE; }
        public bool booleanValue() { return value; }
        public override bool Equals(object o) { return o is Boolean && ((Boolean)o).value == value; }
        public override int GetHashCode() { return value ? 1231 : 1237; }
        public override string ToString() { return value ? "true" : "false"; }
    }

    public sealed class Character
    {
        private readonly char value;

        public Character(char value) { this.value = value; }

        public char charValue() { return value; }
        /// <summary>
        /// Only ASCII digits and Latin letters count in this stub, and the radix is not checked, so
        /// digit('0', 1) gives 0; Java's Character.digit also reads other Unicode digits and
        /// returns -1 for any radix outside 2 to 36.
        /// </summary>
        public static int digit(char c, int radix)
        {
            int d = c >= '0' && c <= '9' ? c - '0'
                : c >= 'a' && c <= 'z' ? c - 'a' + 10
                : c >= 'A' && c <= 'Z' ? c - 'A' + 10 : -1;
            return d < radix ? d : -1;
        }
        public override bool Equals(object o) { return o is Character && ((Character)o).value == value; }
        public override int GetHashCode() { return value; }
        public override string ToString() { return value.ToString(); }
    }

    public sealed class Math
    {
        public const double PI = global::System.Math.PI;
        private static readonly global::System.Random random0 = new global::System.Random();

        private Math() { }

        public static double abs(double a) { return global::System.Math.Abs(a); }
        public static long abs(long a) { return a == long.MinValue ? a : global::System.Math.Abs(a); }
        public static double max(double a, double b) { return double.IsNaN(a) ? a : global::System.Math.Max(a, b); }
        public static double min(double a, double b) { return double.IsNaN(a) ? a : global::System.Math.Min(a, b); }
        public static int max(int a, int b) { return global::System.Math.Max(a, b); }
        public static int min(int a, int b) { return global::System.Math.Min(a, b); }
        public static double pow(double a, double b) { return global::System.Math.Pow(a, b); }
        public static double sqrt(double a) { return global::System.Math.Sqrt(a); }
        public static double floor(double a) { return global::System.Math.Floor(a); }
        public static double ceil(double a) { return global::System.Math.Ceiling(a); }
        /// <summary>Java's round: floor(a + 0.5), NaN to 0, saturating.</summary>
        public static long round(double a) { return com.ms.vjsharp.util.Utilities.doubleToLong(global::System.Math.Floor(a + 0.5)); }
        public static int round(float a) { return com.ms.vjsharp.util.Utilities.doubleToInt(global::System.Math.Floor(a + 0.5f)); }
        public static double exp(double a) { return global::System.Math.Exp(a); }
        public static double log(double a) { return global::System.Math.Log(a); }
        public static double sin(double a) { return global::System.Math.Sin(a); }
        public static double cos(double a) { return global::System.Math.Cos(a); }
        public static double random() { lock (random0) return random0.NextDouble(); }
    }

    public sealed class System
    {
        public static readonly java.io.PrintStream @out = new java.io.PrintStream(global::System.Console.OpenStandardOutput());
        public static readonly java.io.InputStream @in = new java.io.InputStream.Wrapper(global::System.Console.OpenStandardInput());

        private System() { }

        public static long currentTimeMillis()
        {
            return (global::System.DateTime.UtcNow.Ticks - 621355968000000000L) / global::System.TimeSpan.TicksPerMillisecond;
        }
        public static void arraycopy(object src, int srcPos, object dest, int destPos, int length)
        {
            if (src == null || dest == null)
                throw new NullPointerException();
            // A src or dest that is not an array fails this cast with the .NET
            // InvalidCastException, and arrays of unlike element types make Array.Copy throw its
            // own exception, where Java's System.arraycopy throws ArrayStoreException in both
            // cases.
            global::System.Array s = (global::System.Array)src, d = (global::System.Array)dest;
            if (length < 0 || srcPos < 0 || destPos < 0 || srcPos + length > s.Length || destPos + length > d.Length)
                throw new ArrayIndexOutOfBoundsException("arraycopy: last source index " + (srcPos + length) + " out of bounds");
            global::System.Array.Copy(s, srcPos, d, destPos, length);
        }
        public static void gc() { global::System.GC.Collect(); }
    }

    public class Thread : Runnable
    {
        private global::System.Threading.Thread thread;

        public Thread() { }

        /// <summary>Subclasses put their work here.</summary>
        public virtual void run() { }
        public virtual void start()
        {
            // Each call starts a new .NET thread running run(), so calling start twice runs the
            // work twice, while Java's Thread.start throws IllegalThreadStateException on a second
            // call.
            thread = new global::System.Threading.Thread(run);
            thread.Start();
        }
    }

    public class Runtime
    {
        private static readonly Runtime current = new Runtime();

        private Runtime() { }

        public static Runtime getRuntime() { return current; }
        /// <summary>
        /// This stub reports the process working set, and freeMemory subtracts the managed heap
        /// size from it, unlike Java, where both figures describe the JVM's own heap.
        /// </summary>
        public long totalMemory() { return global::System.Diagnostics.Process.GetCurrentProcess().WorkingSet64; }
        public long freeMemory() { return global::System.Math.Max(0, totalMemory() - global::System.GC.GetTotalMemory(false)); }
    }

    public sealed class Class
    {
        private readonly global::System.Type type;

        private Class(global::System.Type type) { this.type = type; }

        internal static Class of(global::System.Type type) { return new Class(type); }

        /// <summary>Finds a class by its full name in the loaded assemblies.</summary>
        public static Class forName(string name)
        {
            foreach (global::System.Reflection.Assembly a in global::System.AppDomain.CurrentDomain.GetAssemblies())
            {
                global::System.Type t = a.GetType(name, false);
                if (t != null)
                    return new Class(t);
            }
            throw new ClassNotFoundException(name);
        }
        public object newInstance()
        {
            try
            {
                return global::System.Activator.CreateInstance(type);
            }
            catch (global::System.MissingMethodException e)
            {
                throw new InstantiationException(e.Message);
            }
        }
        public override bool Equals(object o) { return o is Class && ((Class)o).type == type; }
        public override int GetHashCode() { return type.GetHashCode(); }
        public override string ToString() { return (type.IsInterface ? "interface " : "class ") + type.FullName; }
    }
}
