/*
 * Overrides GregorianCalendar.add, using the java.util.Calendar field numbers (0 era, 1 year, 2
 * month, 5 day of month, 16 DST offset, and so on). Year and era changes are made with set. Month
 * changes roll over into the year and then clamp the day of month to the new month's length. Every
 * other supported field is converted into a millisecond shift of the time. After that shift, the
 * change in DST offset is added back to the time.
 */
namespace Spreadsheet.calc
{
    public class RollingCalendar : java.util.GregorianCalendar
    {
        private static int[] monthLengths = { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };
        private static int[] leapMonthLengths = { 31, 29, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };

        public RollingCalendar(int year, int month, int dayOfMonth) : base(year, month, dayOfMonth)
        {
        }

        public override void @add(int calendarField, int amount)
        {
            // A zero amount leaves the calendar untouched.
            if (amount == 0)
            {
                return;
            }
            // complete() brings the computed fields up to date before internalGet reads them.
            this.complete();
            int value;
            if (calendarField == 1)
            {
                value = this.internalGet(1);
                // In era 1 (AD), years count upward. A sum of 0 or less crosses into BC, e.g. 1 AD
                // plus -1 gives 0, which becomes year 1 in era 0. In BC the amount is subtracted,
                // e.g. 5 BC plus 10 gives -5, which becomes 6 AD.
                if (this.internalGet(0) == 1)
                {
                    if ((value += amount) > 0)
                    {
                        this.@set(1, value);
                        return;
                    }
                    this.@set(1, 1 - value);
                    this.@set(0, 0);
                    return;
                }
                if ((value -= amount) > 0)
                {
                    this.@set(1, value);
                    return;
                }
                this.@set(1, 1 - value);
                this.@set(0, 1);
                return;
            }
            if (calendarField == 2)
            {
                // Months are zero-based. A total of 13 adds one year and gives month 1. A total of
                // -1 gives (0 / 12) - 1 = -1 year, and the remainder -1 maps to 11, so the result
                // is December of the previous year.
                value = this.internalGet(2) + amount;
                if (value >= 0)
                {
                    @add(1, value / 12);
                    this.@set(2, value % 12);
                }
                else
                {
                    @add(1, (value + 1) / 12 - 1);
                    value %= 12;
                    if (value < 0)
                    {
                        value = 12 + value;
                    }
                    this.@set(2, value);
                }
                // The day of month is clamped to the new month's length, so January 31 plus one
                // month gives February 28, or 29 in a leap year.
                int monthLength = this.GetMonthLength(this.internalGet(2), this.internalGet(1));
                int day = this.internalGet(5);
                if (day > monthLength)
                {
                    this.@set(5, monthLength);
                }
                return;
            }
            if (calendarField == 0)
            {
                // The era is clamped to the range 0 to 1.
                if ((value = this.internalGet(0) + amount) < 0)
                {
                    value = 0;
                }
                if (value > 1)
                {
                    value = 1;
                }
                this.@set(0, value);
                return;
            }
            // The DST offset is recorded before the shift so any change caused by the shift can be
            // compensated afterwards.
            long dstOffset = this.internalGet(0x10);
            long delta = amount;
            switch (calendarField)
            {
                case 3:
                case 4:
                case 8:
                    // One week is 604800000 ms. Field 9 moves by half days (43200000 ms), days use
                    // 86400000 ms, hours 3600000, minutes 60000 and seconds 1000. Milliseconds are
                    // used as they are, and any other field throws.
                    delta *= 604800000L;
                    break;

                case 9:
                    delta *= 43200000L;
                    break;

                case 5:
                case 6:
                case 7:
                    delta *= 86400000L;
                    break;

                case 10:
                case 11:
                    delta *= 3600000L;
                    break;

                case 12:
                    delta *= 60000L;
                    break;

                case 13:
                    delta *= 1000L;
                    break;

                case 14:
                    break;

                default:
                    java.lang.IllegalArgumentException e = new java.lang.IllegalArgumentException();
                    throw e;
            }
            this.setTimeInMillis(time + delta);
            // dstOffset becomes old minus new. If the shift moved from no DST to one hour of DST,
            // the time is moved back 3600000 ms to keep the local clock reading.
            dstOffset -= this.internalGet(0x10);
            if (delta != 0L)
            {
                this.setTimeInMillis(time + dstOffset);
            }
        }

        /// <summary>
        /// month is a zero-based index into the twelve-entry tables, and isLeapYear chooses which
        /// table is used.
        /// </summary>
        private int GetMonthLength(int month, int year)
        {
            if (!isLeapYear(year))
            {
                return monthLengths[month];
            }
            return leapMonthLengths[month];
        }
    }
}
