// Stand-in for the J# class library (vjslib): java.text's Format, NumberFormat, DecimalFormat, DateFormat,
// SimpleDateFormat and their helpers. Patterns follow Java's letters; numbers round half-even as Java's do.
using System.Globalization;
using java.lang;
using java.util;

namespace java.text
{
    public class ParseException : java.lang.Exception
    {
        private readonly int errorOffset;

        public ParseException(string message, int errorOffset) : base(message) { this.errorOffset = errorOffset; }
    }

    public class ParsePosition
    {
        private int index, errorIndex = -1;

        public ParsePosition(int index) { this.index = index; }

        public int getIndex() { return index; }
        public void setIndex(int index) { this.index = index; }
        public int getErrorIndex() { return errorIndex; }
        public void setErrorIndex(int index) { errorIndex = index; }
    }

    public class FieldPosition
    {
        private readonly int field;

        public FieldPosition(int field) { this.field = field; }
    }

    public sealed class DecimalFormatSymbols
    {
        private char decimalSeparator = '.', groupingSeparator = ',';

        /// <summary>
        /// Takes '.' and ',' whatever the default locale is. Java's no-argument constructor takes
        /// the symbols of the default locale instead.
        /// </summary>
        public DecimalFormatSymbols() { }
        public DecimalFormatSymbols(Locale locale)
        {
            NumberFormatInfo info = locale.Culture.NumberFormat;
            decimalSeparator = info.NumberDecimalSeparator[0];
            groupingSeparator = info.NumberGroupSeparator.Length > 0 ? info.NumberGroupSeparator[0] : ',';
        }

        public char getDecimalSeparator() { return decimalSeparator; }
        public char getGroupingSeparator() { return groupingSeparator; }
    }

    public abstract class Format : Cloneable
    {
        public string format(object o) { return format(o, new StringBuffer(), new FieldPosition(0)).ToString(); }
        public abstract StringBuffer format(object o, StringBuffer toAppendTo, FieldPosition pos);
    }

    public abstract class NumberFormat : Format
    {
        /// <summary>
        /// Always uses this pattern with '.' and ',' separators. Java picks the pattern and the
        /// symbols of the default locale.
        /// </summary>
        public static NumberFormat getInstance() { return new DecimalFormat("#,##0.###"); }
        public static NumberFormat getInstance(Locale locale) { return new DecimalFormat("#,##0.###", new DecimalFormatSymbols(locale)); }
        public static NumberFormat getNumberInstance() { return getInstance(); }
        public static NumberFormat getPercentInstance() { return new DecimalFormat("#,##0%"); }
        public static NumberFormat getPercentInstance(Locale locale) { return new DecimalFormat("#,##0%", new DecimalFormatSymbols(locale)); }
        public static NumberFormat getCurrencyInstance(Locale locale)
        {
            string symbol = locale.Culture.NumberFormat.CurrencySymbol;
            if (symbol == "\u00A4") symbol = "$";
            return new DecimalFormat("'" + symbol + "'#,##0.00;('" + symbol + "'#,##0.00)", new DecimalFormatSymbols(locale));
        }

        public string format(double number) { return format(number, new StringBuffer(), new FieldPosition(0)).ToString(); }
        public override StringBuffer format(object o, StringBuffer toAppendTo, FieldPosition pos)
        {
            if (o is Number) return format(((Number)o).doubleValue(), toAppendTo, pos);
            if (o is global::System.IConvertible && !(o is string))
                return format(global::System.Convert.ToDouble(o, CultureInfo.InvariantCulture), toAppendTo, pos);
            throw new IllegalArgumentException("Cannot format given Object as a Number");
        }
        public abstract StringBuffer format(double number, StringBuffer toAppendTo, FieldPosition pos);
        public abstract Number parse(string text, ParsePosition pos);
        public Number parse(string text)
        {
            ParsePosition pos = new ParsePosition(0);
            Number result = parse(text, pos);
            if (pos.getIndex() == 0)
                throw new ParseException("Unparseable number: \"" + text + "\"", pos.getErrorIndex());
            return result;
        }
        public abstract void setMaximumFractionDigits(int digits);
        public abstract void setMinimumFractionDigits(int digits);
        public abstract int getMaximumFractionDigits();
        public abstract int getMinimumFractionDigits();
    }

    /// <summary>
    /// Java's decimal patterns: prefix, '#' and '0' digits with ',' grouping, '.' fraction digits, 'E' exponent,
    /// '%' (times 100) and quoted text, and an optional ';' negative subpattern.
    /// </summary>
    public class DecimalFormat : NumberFormat
    {
        private DecimalFormatSymbols symbols;
        private string positivePrefix = "", positiveSuffix = "", negativePrefix = "-", negativeSuffix = "";
        private int minInt = 1, minFrac, maxFrac = 3, groupingSize = 3, minExp;
        private bool grouping = true, scientific;
        private int multiplier = 1;

        public DecimalFormat() : this("#,##0.###") { }
        public DecimalFormat(string pattern) : this(pattern, new DecimalFormatSymbols()) { }
        public DecimalFormat(string pattern, DecimalFormatSymbols symbols)
        {
            this.symbols = symbols;
            applyPattern(pattern);
        }

        public void applyPattern(string pattern)
        {
            int semicolon = IndexOutsideQuotes(pattern, ';');
            string positive = semicolon < 0 ? pattern : pattern.Substring(0, semicolon);
            int start = 0;
            positivePrefix = Affix(positive, ref start, true);
            string body = Body(positive, ref start);
            positiveSuffix = Affix(positive, ref start, false);
            if (semicolon >= 0)
            {
                string negative = pattern.Substring(semicolon + 1);
                int n = 0;
                negativePrefix = Affix(negative, ref n, true);
                Body(negative, ref n);
                negativeSuffix = Affix(negative, ref n, false);
            }
            else
            {
                negativePrefix = "-" + positivePrefix;
                negativeSuffix = positiveSuffix;
            }
            multiplier = (positivePrefix + positiveSuffix).IndexOf('%') >= 0 ? 100 : 1;

            int e = body.IndexOf('E');
            scientific = e >= 0;
            minExp = scientific ? body.Length - e - 1 : 0;
            string mantissa = scientific ? body.Substring(0, e) : body;
            int dot = mantissa.IndexOf('.');
            string intPart = dot < 0 ? mantissa : mantissa.Substring(0, dot);
            string fracPart = dot < 0 ? "" : mantissa.Substring(dot + 1);
            int comma = intPart.LastIndexOf(',');
            grouping = comma >= 0;
            groupingSize = grouping ? intPart.Length - comma - 1 : 3;
            minInt = intPart.Replace(",", "").Replace("#", "").Length;
            if (minInt == 0 && fracPart.Length == 0) minInt = 1;
            minFrac = fracPart.Replace("#", "").Length;
            maxFrac = fracPart.Length;
        }

        private static int IndexOutsideQuotes(string s, char c)
        {
            bool quoted = false;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\'') quoted = !quoted;
                else if (s[i] == c && !quoted) return i;
            }
            return -1;
        }

        private static string Affix(string p, ref int i, bool prefix)
        {
            StringBuffer text = new StringBuffer();
            while (i < p.Length && (!prefix || "#0,.".IndexOf(p[i]) < 0))
            {
                char c = p[i++];
                if (c == '\'')
                {
                    int end = p.IndexOf('\'', i);
                    if (end < 0) end = p.Length;
                    text.append(end == i ? "'" : p.Substring(i, end - i));
                    i = end + 1;
                }
                else
                    text.append(c == '\u00A4' ? '$' : c);
            }
            return text.ToString();
        }

        private static string Body(string p, ref int i)
        {
            int start = i;
            while (i < p.Length && "#0,.E".IndexOf(p[i]) >= 0)
                i++;
            return p.Substring(start, i - start);
        }

        public override void setMaximumFractionDigits(int digits)
        {
            maxFrac = global::System.Math.Max(0, digits);
            if (minFrac > maxFrac) minFrac = maxFrac;
        }
        public override void setMinimumFractionDigits(int digits)
        {
            minFrac = global::System.Math.Max(0, digits);
            if (maxFrac < minFrac) maxFrac = minFrac;
        }
        public override int getMaximumFractionDigits() { return maxFrac; }
        public override int getMinimumFractionDigits() { return minFrac; }

        /// <summary>
        /// The FieldPosition argument is never read or filled in. Java's format sets the begin and
        /// end index of the requested field in it.
        /// </summary>
        public override StringBuffer format(double number, StringBuffer toAppendTo, FieldPosition pos)
        {
            if (double.IsNaN(number))
                return toAppendTo.append("\uFFFD");
            bool negative = number < 0 || (number == 0 && 1 / number < 0);
            double value = global::System.Math.Abs(number) * multiplier;
            toAppendTo.append(negative ? negativePrefix : positivePrefix);
            if (double.IsInfinity(value))
                toAppendTo.append("\u221E");
            else if (scientific)
                toAppendTo.append(Scientific(value));
            else
                toAppendTo.append(Fixed(value));
            return toAppendTo.append(negative ? negativeSuffix : positiveSuffix);
        }

        private string Fixed(double value)
        {
            decimal rounded;
            string digits;
            if (value < 7.9e27)
            {
                rounded = global::System.Math.Round((decimal)value, global::System.Math.Min(maxFrac, 28), global::System.MidpointRounding.ToEven);
                digits = rounded.ToString("F" + global::System.Math.Min(maxFrac, 28), CultureInfo.InvariantCulture);
            }
            else
                digits = value.ToString("F0", CultureInfo.InvariantCulture);
            int dot = digits.IndexOf('.');
            string intPart = dot < 0 ? digits : digits.Substring(0, dot);
            string frac = dot < 0 ? "" : digits.Substring(dot + 1);
            while (frac.Length > minFrac && frac[frac.Length - 1] == '0')
                frac = frac.Substring(0, frac.Length - 1);
            intPart = intPart.TrimStart('0');
            if (intPart.Length < minInt)
                intPart = new string('0', minInt - intPart.Length) + intPart;
            if (grouping && groupingSize > 0)
                for (int i = intPart.Length - groupingSize; i > 0; i -= groupingSize)
                    intPart = intPart.Insert(i, symbols.getGroupingSeparator().ToString());
            // With only '#' integer digits and no fraction digits left, a zero gives an empty
            // string here. For example, pattern "#.##" with 0 trims "0" and "00" away and returns
            // "". Java prints "0" in that case.
            return frac.Length > 0 ? intPart + symbols.getDecimalSeparator() + frac : intPart;
        }

        private string Scientific(double value)
        {
            int exponent = value == 0 ? 0 : (int)global::System.Math.Floor(global::System.Math.Log10(value)) - (global::System.Math.Max(minInt, 1) - 1);
            double mantissa = value / global::System.Math.Pow(10, exponent);
            string m = Fixed(mantissa);
            if (m.StartsWith("10") && minInt <= 1 && mantissa >= 9.5)
            {
                exponent++;
                m = Fixed(value / global::System.Math.Pow(10, exponent));
            }
            string e = global::System.Math.Abs(exponent).ToString(CultureInfo.InvariantCulture);
            if (e.Length < minExp) e = new string('0', minExp - e.Length) + e;
            return m + "E" + (exponent < 0 ? "-" : "") + e;
        }

        public override Number parse(string text, ParsePosition pos)
        {
            int i = pos.getIndex();
            bool negative = false;
            if (negativePrefix.Length > 0 && string.CompareOrdinal(text, i, negativePrefix, 0, negativePrefix.Length) == 0
                && (negativePrefix != positivePrefix))
            {
                negative = true;
                i += negativePrefix.Length;
            }
            else if (string.CompareOrdinal(text, i, positivePrefix, 0, positivePrefix.Length) == 0)
                i += positivePrefix.Length;
            else
            {
                pos.setErrorIndex(i);
                return null;
            }
            int start = i;
            global::System.Text.StringBuilder digits = new global::System.Text.StringBuilder();
            bool seenDot = false;
            for (; i < text.Length; i++)
            {
                char c = text[i];
                if (c >= '0' && c <= '9') digits.Append(c);
                else if (c == symbols.getDecimalSeparator() && !seenDot) { seenDot = true; digits.Append('.'); }
                else if (c == symbols.getGroupingSeparator() && grouping && !seenDot) { }
                else if ((c == 'E') && digits.Length > 0 && i + 1 < text.Length && (char.IsDigit(text[i + 1]) || text[i + 1] == '-'))
                {
                    digits.Append('E');
                    if (text[i + 1] == '-') { digits.Append('-'); i++; }
                }
                else break;
            }
            if (digits.Length == 0 || digits.ToString() == ".")
            {
                pos.setErrorIndex(start);
                return null;
            }
            string suffix = negative ? negativeSuffix : positiveSuffix;
            if (suffix.Length > 0)
            {
                if (string.CompareOrdinal(text, i, suffix, 0, suffix.Length) != 0)
                {
                    pos.setErrorIndex(i);
                    return null;
                }
                i += suffix.Length;
            }
            pos.setIndex(i);
            double value = double.Parse(digits.ToString(), CultureInfo.InvariantCulture) / multiplier;
            if (negative) value = -value;
            if (value == global::System.Math.Floor(value) && global::System.Math.Abs(value) < 9.2e18 && !(value == 0 && negative))
                return new Long((long)value);
            return new java.lang.Double(value);
        }
    }

    public abstract class DateFormat : Format
    {
        public const int MEDIUM = 2, SHORT = 3, DEFAULT = 2;
        private static readonly string[] datePatterns = { "EEEE, MMMM d, yyyy", "MMMM d, yyyy", "MMM d, yyyy", "M/d/yy" };
        private static readonly string[] timePatterns = { "h:mm:ss a z", "h:mm:ss a z", "h:mm:ss a", "h:mm a" };

        public static DateFormat getDateInstance(int style) { return new SimpleDateFormat(datePatterns[style]); }
        public static DateFormat getDateInstance(int style, Locale locale) { return new SimpleDateFormat(datePatterns[style], locale); }
        public static DateFormat getTimeInstance() { return getTimeInstance(DEFAULT); }
        public static DateFormat getTimeInstance(int style) { return new SimpleDateFormat(timePatterns[style]); }
        public static DateFormat getTimeInstance(int style, Locale locale) { return new SimpleDateFormat(timePatterns[style], locale); }
        public static DateFormat getDateTimeInstance(int dateStyle, int timeStyle)
        {
            return new SimpleDateFormat(datePatterns[dateStyle] + " " + timePatterns[timeStyle]);
        }
        public static DateFormat getInstance() { return getDateTimeInstance(SHORT, SHORT); }

        public string format(Date date) { return format(date, new StringBuffer(), new FieldPosition(0)).ToString(); }
        public override StringBuffer format(object o, StringBuffer toAppendTo, FieldPosition pos)
        {
            if (o is Date) return format((Date)o, toAppendTo, pos);
            if (o is Number) return format(new Date(((Number)o).longValue()), toAppendTo, pos);
            throw new IllegalArgumentException("Cannot format given Object as a Date");
        }
        public abstract StringBuffer format(Date date, StringBuffer toAppendTo, FieldPosition pos);
        public abstract Date parse(string text, ParsePosition pos);
        public Date parse(string text)
        {
            ParsePosition pos = new ParsePosition(0);
            Date result = parse(text, pos);
            if (pos.getIndex() == 0)
                throw new ParseException("Unparseable date: \"" + text + "\"", pos.getErrorIndex());
            return result;
        }
        public abstract void setTimeZone(TimeZone zone);
    }

    /// <summary>Java's date letters: G y M d E a h H k K m s S D F w W z Z, quoted text and literal characters.</summary>
    public class SimpleDateFormat : DateFormat
    {
        private string pattern;
        private readonly DateTimeFormatInfo names;
        private TimeZone zone = TimeZone.getDefault();

        public SimpleDateFormat(string pattern) : this(pattern, Locale.getDefault()) { }
        public SimpleDateFormat(string pattern, Locale locale)
        {
            this.pattern = pattern;
            CultureInfo culture = locale.Culture;
            names = culture.IsNeutralCulture || culture.Equals(CultureInfo.InvariantCulture)
                ? CultureInfo.InvariantCulture.DateTimeFormat : culture.DateTimeFormat;
        }

        /// <summary>
        /// The pattern is stored without any check, so an illegal letter only throws when format
        /// reaches it. Java's applyPattern and constructors reject such a pattern at once.
        /// </summary>
        public void applyPattern(string pattern) { this.pattern = pattern; }
        public override void setTimeZone(TimeZone zone) { this.zone = zone; }

        private java.util.GregorianCalendar Calendar()
        {
            java.util.GregorianCalendar c = new java.util.GregorianCalendar();
            c.setTimeZone(zone);
            return c;
        }

        private static string Pad(int value, int width)
        {
            string s = value.ToString(CultureInfo.InvariantCulture);
            return s.Length < width ? new string('0', width - s.Length) + s : s;
        }

        public override StringBuffer format(Date date, StringBuffer toAppendTo, FieldPosition pos)
        {
            java.util.GregorianCalendar c = Calendar();
            c.setTime(date);
            for (int i = 0; i < pattern.Length;)
            {
                char letter = pattern[i];
                if (letter == '\'')
                {
                    int end = pattern.IndexOf('\'', i + 1);
                    if (end < 0) end = pattern.Length;
                    toAppendTo.append(end == i + 1 ? "'" : pattern.Substring(i + 1, end - i - 1));
                    i = end + 1;
                    continue;
                }
                int count = 1;
                while (i + count < pattern.Length && pattern[i + count] == letter)
                    count++;
                i += count;
                if (!((letter >= 'a' && letter <= 'z') || (letter >= 'A' && letter <= 'Z')))
                {
                    toAppendTo.append(new string(letter, count));
                    continue;
                }
                toAppendTo.append(Field(c, letter, count));
            }
            return toAppendTo;
        }

        private string Field(java.util.GregorianCalendar c, char letter, int count)
        {
            switch (letter)
            {
                // Always gives "AD", even for dates before year 1. Java gives "BC" for those.
                case 'G': return "AD";
                case 'y':
                    int year = c.get(java.util.Calendar.YEAR);
                    return count == 2 ? Pad(year % 100, 2) : Pad(year, count);
                case 'M':
                    int month = c.get(java.util.Calendar.MONTH);
                    if (count >= 4) return names.MonthNames[month];
                    if (count == 3) return names.AbbreviatedMonthNames[month];
                    return Pad(month + 1, count);
                case 'd': return Pad(c.get(java.util.Calendar.DATE), count);
                case 'E':
                    int day = c.get(java.util.Calendar.DAY_OF_WEEK) - 1;
                    return count >= 4 ? names.DayNames[day] : names.AbbreviatedDayNames[day];
                // "AM" and "PM" are fixed here whatever the locale is. Java takes the locale's
                // am/pm strings.
                case 'a': return c.get(java.util.Calendar.AM_PM) == 0 ? "AM" : "PM";
                case 'h': int h = c.get(java.util.Calendar.HOUR); return Pad(h == 0 ? 12 : h, count);
                case 'H': return Pad(c.get(java.util.Calendar.HOUR_OF_DAY), count);
                case 'k': int k = c.get(java.util.Calendar.HOUR_OF_DAY); return Pad(k == 0 ? 24 : k, count);
                case 'K': return Pad(c.get(java.util.Calendar.HOUR), count);
                case 'm': return Pad(c.get(java.util.Calendar.MINUTE), count);
                case 's': return Pad(c.get(java.util.Calendar.SECOND), count);
                case 'S': return Pad(c.get(java.util.Calendar.MILLISECOND), count);
                case 'D': return Pad(c.get(java.util.Calendar.DAY_OF_YEAR), count);
                case 'F': return Pad(c.get(java.util.Calendar.DAY_OF_WEEK_IN_MONTH), count);
                case 'w': return Pad(c.get(java.util.Calendar.WEEK_OF_YEAR), count);
                case 'W': return Pad(c.get(java.util.Calendar.WEEK_OF_MONTH), count);
                // 'z' always gives an offset such as "GMT+01:00". Java gives the zone's name, such
                // as a short or long display name, and falls back to the GMT form only when the
                // zone has no name.
                case 'z':
                case 'Z':
                    int offset = zone.getOffset(c.getTimeInMillis()) / 60000;
                    string hm = (offset < 0 ? "-" : "+") + Pad(global::System.Math.Abs(offset) / 60, 2) + (letter == 'z' ? ":" : "") + Pad(global::System.Math.Abs(offset) % 60, 2);
                    return letter == 'z' ? "GMT" + hm : hm;
                default: throw new IllegalArgumentException("Illegal pattern character '" + letter + "'");
            }
        }

        public override Date parse(string text, ParsePosition pos)
        {
            int i = pos.getIndex();
            int year = 1970, month = 0, day = 1, hour = 0, minute = 0, second = 0, milli = 0, ampm = -1;
            for (int p = 0; p < pattern.Length;)
            {
                char letter = pattern[p];
                int count = 1;
                while (p + count < pattern.Length && pattern[p + count] == letter)
                    count++;
                if (letter == '\'' || !((letter >= 'a' && letter <= 'z') || (letter >= 'A' && letter <= 'Z')))
                {
                    string literal = letter == '\'' ? "" : new string(letter, count);
                    if (letter == '\'')
                    {
                        int end = pattern.IndexOf('\'', p + 1);
                        if (end < 0) end = pattern.Length;
                        literal = end == p + 1 ? "'" : pattern.Substring(p + 1, end - p - 1);
                        count = end + 1 - p;
                    }
                    p += count;
                    if (literal.Trim().Length == 0)
                    {
                        while (i < text.Length && char.IsWhiteSpace(text[i])) i++;
                        continue;
                    }
                    if (string.CompareOrdinal(text, i, literal, 0, literal.Length) != 0)
                        return Fail(pos, i);
                    i += literal.Length;
                    continue;
                }
                p += count;
                bool nextIsNumber = p < pattern.Length && "yMdhHkKmsSD".IndexOf(pattern[p]) >= 0;
                if (letter == 'M' && count >= 3 || letter == 'E' || letter == 'a')
                {
                    // AM and PM are matched as fixed English text, not as the locale's strings.
                    string[] choices = letter == 'a' ? new[] { "AM", "PM" }
                        : letter == 'E' ? (count >= 4 ? names.DayNames : names.AbbreviatedDayNames)
                        : (count >= 4 ? names.MonthNames : names.AbbreviatedMonthNames);
                    int found = -1, length = 0;
                    for (int n = 0; n < choices.Length; n++)
                        if (choices[n].Length > length && string.Compare(text, i, choices[n], 0, choices[n].Length, global::System.StringComparison.OrdinalIgnoreCase) == 0)
                        {
                            found = n;
                            length = choices[n].Length;
                        }
                    if (found < 0)
                        return Fail(pos, i);
                    i += length;
                    if (letter == 'M') month = found;
                    else if (letter == 'a') ampm = found;
                    continue;
                }
                int start = i;
                // Zone and era text is skipped up to the next whitespace and has no effect on the
                // result. Java applies a parsed zone offset and era.
                if (letter == 'z' || letter == 'Z' || letter == 'G')
                {
                    while (i < text.Length && !char.IsWhiteSpace(text[i])) i++;
                    continue;
                }
                bool minus = false;
                if (i < text.Length && text[i] == '-' && letter == 'y') { minus = true; i++; }
                int limit = nextIsNumber ? global::System.Math.Min(text.Length, i + count) : text.Length;
                int value = 0, digits = 0;
                while (i < limit && text[i] >= '0' && text[i] <= '9')
                {
                    value = value * 10 + (text[i++] - '0');
                    digits++;
                }
                if (digits == 0)
                    return Fail(pos, start);
                if (minus) value = -value;
                switch (letter)
                {
                    case 'y':
                        year = value;
                        if (count <= 2 && digits <= 2)
                        {
                            // A two-digit year lands within 80 years before and 20 years after now.
                            int now = DateTimeNowYear();
                            year = now - now % 100 + value;
                            if (year > now + 20) year -= 100;
                        }
                        break;
                    case 'M': month = value - 1; break;
                    case 'd': day = value; break;
                    case 'h': case 'K': hour = value % 12; break;
                    case 'H': case 'k': hour = letter == 'k' && value == 24 ? 0 : value; break;
                    case 'm': minute = value; break;
                    case 's': second = value; break;
                    case 'S': milli = value; break;
                    case 'D': month = 0; day = value; break;
                }
            }
            // Year 0 is 1 BC, whose YEAR field Java gives as 1.
            if (year < 1) year = 1 - year;
            if (ampm == 1) hour += 12;
            java.util.GregorianCalendar c = Calendar();
            c.setTimeInMillis(0);
            c.set(year, 0, 1, 0, 0, 0);
            c.add(java.util.Calendar.MONTH, month);
            c.add(java.util.Calendar.DATE, day - 1);
            c.set(java.util.Calendar.HOUR_OF_DAY, hour);
            c.set(java.util.Calendar.MINUTE, minute);
            c.set(java.util.Calendar.SECOND, second);
            c.set(java.util.Calendar.MILLISECOND, milli);
            pos.setIndex(i);
            return c.getTime();
        }

        private static int DateTimeNowYear() { return global::System.DateTime.Now.Year; }

        private static Date Fail(ParsePosition pos, int at)
        {
            pos.setErrorIndex(at);
            return null;
        }
    }
}
