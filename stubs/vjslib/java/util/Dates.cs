// Stand-in for the J# class library (vjslib): java.util's Date, Calendar, GregorianCalendar, TimeZone and Locale,
// kept as milliseconds since 1970 UTC and computed through .NET's DateTime and TimeZoneInfo.
using System.Globalization;
using java.lang;

namespace java.util
{
    public class TimeZone
    {
        private static TimeZone defaultZone;
        internal readonly global::System.TimeZoneInfo info;

        private TimeZone(global::System.TimeZoneInfo info) { this.info = info; }

        public static TimeZone getDefault()
        {
            return defaultZone ?? (defaultZone = new TimeZone(global::System.TimeZoneInfo.Local));
        }
        /// <summary>A zone by id ("GMT", "UTC", "GMT+hh:mm" or a system id); unknown ids give GMT, as in Java.</summary>
        public static TimeZone getTimeZone(string id)
        {
            if (id == "GMT" || id == "UTC")
                return new TimeZone(global::System.TimeZoneInfo.Utc);
            // Java reads "GMT+0530" as +05:30, but here the text becomes "0530:00", which fails
            // the parse, so such an id drops through to the system zones and then to GMT.
            if (id.StartsWith("GMT") && id.Length > 4)
            {
                global::System.TimeSpan offset;
                string text = id.Substring(4);
                if (global::System.TimeSpan.TryParseExact(text.Contains(":") ? text : text + ":00", "h\\:mm", CultureInfo.InvariantCulture, out offset))
                    return new TimeZone(global::System.TimeZoneInfo.CreateCustomTimeZone(id, id[3] == '-' ? offset.Negate() : offset, id, id));
            }
            try
            {
                return new TimeZone(global::System.TimeZoneInfo.FindSystemTimeZoneById(id));
            }
            catch (global::System.Exception)
            {
                return new TimeZone(global::System.TimeZoneInfo.Utc);
            }
        }
        public int getRawOffset() { return (int)info.BaseUtcOffset.TotalMilliseconds; }
        public int getOffset(long millis) { return (int)info.GetUtcOffset(Date.ToDateTime(millis)).TotalMilliseconds; }
    }

    public sealed class Locale
    {
        public static readonly Locale ENGLISH = new Locale("en", ""), FRENCH = new Locale("fr", ""),
            GERMAN = new Locale("de", ""), ITALIAN = new Locale("it", ""), JAPANESE = new Locale("ja", ""),
            KOREAN = new Locale("ko", ""), CHINESE = new Locale("zh", ""), SIMPLIFIED_CHINESE = new Locale("zh", "CN"),
            TRADITIONAL_CHINESE = new Locale("zh", "TW"), FRANCE = new Locale("fr", "FR"), GERMANY = new Locale("de", "DE"),
            ITALY = new Locale("it", "IT"), JAPAN = new Locale("ja", "JP"), KOREA = new Locale("ko", "KR"),
            CHINA = SIMPLIFIED_CHINESE, PRC = SIMPLIFIED_CHINESE, TAIWAN = TRADITIONAL_CHINESE,
            UK = new Locale("en", "GB"), US = new Locale("en", "US"), CANADA = new Locale("en", "CA"),
            CANADA_FRENCH = new Locale("fr", "CA");
        /// <summary>
        /// The default is fixed to US here, whereas Java takes it from the host's language and
        /// country settings.
        /// </summary>
        private static Locale defaultLocale = US;
        private readonly string language, country;

        public Locale(string language, string country)
        {
            this.language = language.ToLowerInvariant();
            this.country = country.ToUpperInvariant();
        }

        public static Locale getDefault() { return defaultLocale; }
        internal CultureInfo Culture
        {
            get
            {
                try { return new CultureInfo(country.Length > 0 ? language + "-" + country : language); }
                catch (CultureNotFoundException) { return CultureInfo.InvariantCulture; }
            }
        }
        public override bool Equals(object o) { return o is Locale && ((Locale)o).ToString() == ToString(); }
        public override int GetHashCode() { return ToString().GetHashCode(); }
        public override string ToString() { return country.Length > 0 ? language + "_" + country : language; }
    }

    public class Date : Cloneable, Comparable
    {
        private long millis;

        public Date() { millis = java.lang.System.currentTimeMillis(); }
        public Date(long millis) { this.millis = millis; }

        internal static global::System.DateTime ToDateTime(long millis)
        {
            return new global::System.DateTime(621355968000000000L + millis * global::System.TimeSpan.TicksPerMillisecond, global::System.DateTimeKind.Utc);
        }
        private GregorianCalendar Local()
        {
            GregorianCalendar c = new GregorianCalendar();
            c.setTimeInMillis(millis);
            return c;
        }

        public long getTime() { return millis; }
        public void setTime(long millis) { this.millis = millis; }
        public int getYear() { return Local().get(Calendar.YEAR) - 1900; }
        public int getMonth() { return Local().get(Calendar.MONTH); }
        public int getDate() { return Local().get(Calendar.DATE); }
        public int getDay() { return Local().get(Calendar.DAY_OF_WEEK) - 1; }
        public int getHours() { return Local().get(Calendar.HOUR_OF_DAY); }
        public int getMinutes() { return Local().get(Calendar.MINUTE); }
        public int getSeconds() { return Local().get(Calendar.SECOND); }
        // Java's deprecated local-time setters: year from 1900, month from 0; out-of-range values roll over.
        private void SetLocal(int field, int value) { GregorianCalendar c = Local(); c.set(field, value); millis = c.getTimeInMillis(); }
        public void setYear(int year) { SetLocal(Calendar.YEAR, year + 1900); }
        public void setMonth(int month) { SetLocal(Calendar.MONTH, month); }
        public void setDate(int date) { SetLocal(Calendar.DATE, date); }
        public void setHours(int hours) { SetLocal(Calendar.HOUR_OF_DAY, hours); }
        public void setMinutes(int minutes) { SetLocal(Calendar.MINUTE, minutes); }
        public void setSeconds(int seconds) { SetLocal(Calendar.SECOND, seconds); }
        public bool before(Date when) { return millis < when.millis; }
        public bool after(Date when) { return millis > when.millis; }
        public override bool Equals(object o) { return o is Date && ((Date)o).millis == millis; }
        public override int GetHashCode() { return (int)(millis ^ (millis >> 32)); }
        public override string ToString()
        {
            return new java.text.SimpleDateFormat("EEE MMM dd HH:mm:ss zzz yyyy", Locale.US).format(this);
        }
    }

    public abstract class Calendar : Cloneable
    {
        /// <summary>Milliseconds since 1970 UTC, as Java's protected field.</summary>
        protected long time;
        public const int ERA = 0, YEAR = 1, MONTH = 2, WEEK_OF_YEAR = 3, WEEK_OF_MONTH = 4, DATE = 5, DAY_OF_MONTH = 5,
            DAY_OF_YEAR = 6, DAY_OF_WEEK = 7, DAY_OF_WEEK_IN_MONTH = 8, AM_PM = 9, HOUR = 10, HOUR_OF_DAY = 11,
            MINUTE = 12, SECOND = 13, MILLISECOND = 14, ZONE_OFFSET = 15, DST_OFFSET = 16;
        public const int AM = 0, PM = 1;

        public static Calendar getInstance() { return new GregorianCalendar(); }
        public static Calendar getInstance(TimeZone zone)
        {
            Calendar c = new GregorianCalendar();
            c.setTimeZone(zone);
            return c;
        }

        public abstract int get(int field);
        public abstract void set(int field, int value);
        public abstract void add(int field, int amount);
        public abstract long getTimeInMillis();
        public abstract void setTimeInMillis(long millis);
        public abstract void setTimeZone(TimeZone zone);

        public Date getTime() { return new Date(getTimeInMillis()); }
        public void setTime(Date date) { setTimeInMillis(date.getTime()); }
        public void set(int year, int month, int date)
        {
            // As Java sets the three fields together: a day of 29-31 kept from before must not roll
            // the new month over.
            set(DATE, 1);
            set(YEAR, year);
            set(MONTH, month);
            set(DATE, date);
        }
        public void set(int year, int month, int date, int hour, int minute)
        {
            set(year, month, date);
            set(HOUR_OF_DAY, hour);
            set(MINUTE, minute);
        }
        public void set(int year, int month, int date, int hour, int minute, int second)
        {
            set(year, month, date, hour, minute);
            set(SECOND, second);
        }
        public bool before(object when) { return when is Calendar && getTimeInMillis() < ((Calendar)when).getTimeInMillis(); }
        /// <summary>The smallest value of the fields callers ask for: days of the month and of the week start at 1,
        /// months, hours, minutes, seconds and milliseconds at 0.</summary>
        public int getMinimum(int field)
        {
            switch (field)
            {
                case DATE: case DAY_OF_WEEK: return 1;
                case MONTH: case HOUR: case HOUR_OF_DAY: case MINUTE: case SECOND: case MILLISECOND: return 0;
                // Java gives a minimum for every field (YEAR's is 1); here any field not listed
                // throws.
                default: throw new ArrayIndexOutOfBoundsException(field);
            }
        }
        /// <summary>Callers ask only for the largest day of the week: a week has 7 days.</summary>
        public int getMaximum(int field)
        {
            // Java gives a maximum for every field; here any field but DAY_OF_WEEK throws.
            if (field != DAY_OF_WEEK) throw new ArrayIndexOutOfBoundsException(field);
            return 7;
        }
        public virtual object clone() { return MemberwiseClone(); }
    }

    /// <summary>
    /// The fields are kept as local wall-clock values (year, month from 0, day, time) and turned into milliseconds
    /// through the zone; setting a field out of its range rolls into the next larger one, as Java's lenient mode.
    /// </summary>
    public class GregorianCalendar : Calendar
    {
        private TimeZone zone = TimeZone.getDefault();
        // Java keeps the fields as set until a read computes them: the year, month and day last set (a day maybe past
        // the month's end) are what internalGet gives and what the next set starts from.
        private int[] setDate;

        public GregorianCalendar() { time = java.lang.System.currentTimeMillis(); }
        public GregorianCalendar(int year, int month, int date) : this(year, month, date, 0, 0, 0) { }
        public GregorianCalendar(int year, int month, int date, int hour, int minute, int second)
        {
            time = FromLocal(Compose(year, month, date, hour, minute, second, 0));
        }

        private global::System.DateTime LocalTime()
        {
            global::System.DateTime utc = Date.ToDateTime(time);
            return global::System.TimeZoneInfo.ConvertTimeFromUtc(utc, zone.info);
        }
        private long FromLocal(global::System.DateTime local)
        {
            global::System.DateTime unspecified = global::System.DateTime.SpecifyKind(local, global::System.DateTimeKind.Unspecified);
            global::System.TimeSpan offset = zone.info.IsInvalidTime(unspecified) ? zone.info.BaseUtcOffset : zone.info.GetUtcOffset(unspecified);
            return (unspecified.Ticks - offset.Ticks - 621355968000000000L) / global::System.TimeSpan.TicksPerMillisecond;
        }
        /// <summary>
        /// Years outside 1 to 9999 make AddYears throw .NET's ArgumentOutOfRangeException, while
        /// Java's calendar reaches far beyond them.
        /// </summary>
        private static global::System.DateTime Compose(int year, int month, int day, int hour, int minute, int second, int milli)
        {
            global::System.DateTime d = new global::System.DateTime(2000, 1, 1);
            return d.AddYears(year - 2000).AddMonths(month).AddDays(day - 1).AddHours(hour).AddMinutes(minute)
                .AddSeconds(second).AddMilliseconds(milli);
        }

        /// <summary>As Java computes the fields: the date as set gives way to the one the time holds.</summary>
        protected void complete() { setDate = null; }
        protected int internalGet(int field)
        {
            int[] date = setDate;
            if (date != null && (field == YEAR || field == MONTH || field == DATE))
                return date[field == YEAR ? 0 : field == MONTH ? 1 : 2];
            int value = get(field);
            setDate = date;
            return value;
        }

        public override int get(int field)
        {
            complete();
            global::System.DateTime t = LocalTime();
            switch (field)
            {
                case ERA: return 1;
                case YEAR: return t.Year;
                case MONTH: return t.Month - 1;
                case DATE: return t.Day;
                case DAY_OF_YEAR: return t.DayOfYear;
                case DAY_OF_WEEK: return (int)t.DayOfWeek + 1;
                case DAY_OF_WEEK_IN_MONTH: return (t.Day - 1) / 7 + 1;
                case WEEK_OF_YEAR:
                    // Java puts late-December days that share a week with 1 January into week 1 of
                    // the next year (31 December 2003 gives 1), while .NET counts on to 53. This
                    // stub also always starts the week on Sunday, whatever the locale.
                    return CultureInfo.InvariantCulture.Calendar.GetWeekOfYear(t, CalendarWeekRule.FirstDay, global::System.DayOfWeek.Sunday);
                case WEEK_OF_MONTH: return (t.Day - 1 + (int)new global::System.DateTime(t.Year, t.Month, 1).DayOfWeek) / 7 + 1;
                case AM_PM: return t.Hour < 12 ? AM : PM;
                case HOUR: return t.Hour % 12;
                case HOUR_OF_DAY: return t.Hour;
                case MINUTE: return t.Minute;
                case SECOND: return t.Second;
                case MILLISECOND: return t.Millisecond;
                case ZONE_OFFSET: return zone.getRawOffset();
                case DST_OFFSET: return zone.getOffset(time) - zone.getRawOffset();
                default: throw new ArrayIndexOutOfBoundsException(field);
            }
        }

        public override void set(int field, int value)
        {
            global::System.DateTime t = LocalTime();
            int year = t.Year, month = t.Month - 1, day = t.Day, hour = t.Hour, minute = t.Minute, second = t.Second, milli = t.Millisecond;
            if (setDate != null)
            {
                year = setDate[0];
                month = setDate[1];
                day = setDate[2];
            }
            switch (field)
            {
                case ERA:
                    // Java accepts ERA 0 for years before Christ; here any value but 1 throws.
                    if (value != 1) throw new IllegalArgumentException("dates before year 1 are not supported");
                    break;
                case YEAR: year = value; break;
                case MONTH: month = value; break;
                case DATE: day = value; break;
                case DAY_OF_YEAR: month = 0; day = value; break;
                case DAY_OF_WEEK: day += value - ((int)t.DayOfWeek + 1); break;
                case AM_PM: hour = hour % 12 + (value == PM ? 12 : 0); break;
                case HOUR: hour = (hour >= 12 ? 12 : 0) + value; break;
                case HOUR_OF_DAY: hour = value; break;
                case MINUTE: minute = value; break;
                case SECOND: second = value; break;
                case MILLISECOND: milli = value; break;
                // Java's set takes every field, ZONE_OFFSET, DST_OFFSET and the week fields
                // included; here those throw ArrayIndexOutOfBoundsException.
                default: throw new ArrayIndexOutOfBoundsException(field);
            }
            if (field == YEAR || field == MONTH)
            {
                // A day past the end of the new month rolls over, as in Java's lenient mode.
                global::System.DateTime first = Compose(year, month, 1, hour, minute, second, milli);
                time = FromLocal(first.AddDays(day - 1));
            }
            else
                time = FromLocal(Compose(year, month, day, hour, minute, second, milli));
            setDate = new int[] { year, month, day };
        }

        public override void add(int field, int amount)
        {
            complete();
            global::System.DateTime t = LocalTime();
            switch (field)
            {
                case YEAR: time = FromLocal(t.AddYears(amount)); break;
                case MONTH: time = FromLocal(t.AddMonths(amount)); break;
                case WEEK_OF_YEAR: case WEEK_OF_MONTH: time = FromLocal(t.AddDays(7 * amount)); break;
                case DATE: case DAY_OF_YEAR: case DAY_OF_WEEK: time = FromLocal(t.AddDays(amount)); break;
                case HOUR: case HOUR_OF_DAY: time += amount * 3600000L; break;
                case MINUTE: time += amount * 60000L; break;
                case SECOND: time += amount * 1000L; break;
                case MILLISECOND: time += amount; break;
                default: throw new IllegalArgumentException("field " + field);
            }
        }

        public override long getTimeInMillis() { return time; }
        public override void setTimeInMillis(long millis) { time = millis; complete(); }
        public override void setTimeZone(TimeZone zone) { this.zone = zone; }
        /// <summary>
        /// Java's GregorianCalendar uses the Julian rule before its 1582 cutover, so 1500 is a leap
        /// year there but not here. Years outside 1 to 9999 throw here.
        /// </summary>
        public bool isLeapYear(int year) { return global::System.DateTime.IsLeapYear(year); }
    }
}
