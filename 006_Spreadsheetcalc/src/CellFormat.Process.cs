using System;

namespace Spreadsheet.calc
{
    public partial class CellFormat
    {
        /// <summary>
        /// Reads the format text. A leading $ or £ becomes a prefix and a trailing % a suffix,
        /// both attached again by Decorate; the rest picks the type: day, month or year letters
        /// make a date, hour letters a time, both a date with time, 0 or # a number, anything else
        /// (such as "General" or "@") no format. Date and time letters follow the spreadsheet
        /// convention: m is the month, and the minute where it follows an hour or precedes
        /// seconds.
        /// </summary>
        private void processFormat( String format )
        {
            this.format = format;
            String pattern = format == null ? "" : format.Trim();
            type = 0;
            if( pattern.StartsWith( "$", StringComparison.Ordinal ) || pattern.StartsWith( "\u00a3", StringComparison.Ordinal ) )
            {
                identifier = new Affix( this, pattern.Substring( 0, 1 ), Affix.Prefix );
                pattern = pattern.Substring( 1 );
                type = CURRENCY;
            }
            else if( pattern.EndsWith( "%", StringComparison.Ordinal ) )
            {
                identifier = new Affix( this, "%", Affix.Suffix );
                pattern = pattern.Substring( 0, pattern.Length - 1 );
                type = PERCENT;
            }

            String lower = pattern.ToLowerInvariant();
            bool hasTime = lower.IndexOf( 'h' ) != -1;
            bool hasDate = lower.IndexOf( 'd' ) != -1 || lower.IndexOf( 'y' ) != -1 || ( !hasTime && lower.IndexOf( 'm' ) != -1 && lower.IndexOf( 's' ) == -1 );
            if( hasTime || hasDate || lower.IndexOf( 's' ) != -1 && lower.IndexOf( 'm' ) != -1 )
            {
                if( hasTime && hasDate )
                {
                    type = TIME_DATE;
                }
                else if( hasDate )
                {
                    type = lower.IndexOf( "mmm", StringComparison.Ordinal ) != -1 ? DATE_LONG : DATE_SHORT;
                }
                else
                {
                    type = lower.IndexOf( 's' ) != -1 ? TIME_LONG : TIME_SHORT;
                }
                dateLong = new java.text.SimpleDateFormat( DatePattern( pattern ) );
            }
            else if( pattern.IndexOf( '0' ) != -1 || pattern.IndexOf( '#' ) != -1 )
            {
                type |= NUMBER;
                currency = new java.text.DecimalFormat( pattern );
            }
            else if( type == 0 )
            {
                type = NO_FORMAT;
            }
            else if( type == CURRENCY )
            {
                // A currency sign alone keeps the general number layout.
                currency = java.text.NumberFormat.getNumberInstance();
            }
        }

        /// <summary>
        /// The java.text.SimpleDateFormat pattern of a spreadsheet date/time format: months become
        /// M, minutes stay m, hours become H (or h with AM/PM), AM/PM becomes a.
        /// </summary>
        private static String DatePattern( String pattern )
        {
            String lower = pattern.ToLowerInvariant();
            bool twelveHour = lower.IndexOf( "am/pm", StringComparison.Ordinal ) != -1;
            if( twelveHour )
            {
                lower = ReplaceAll( lower, "am/pm", "a" );
            }
            java.lang.StringBuffer result = new java.lang.StringBuffer();
            bool afterHour = false;
            for( int i = 0; i < lower.Length; i++ )
            {
                char c = lower[i];
                if( c == 'm' )
                {
                    int end = i;
                    while( end < lower.Length && lower[end] == 'm' )
                    {
                        end++;
                    }
                    String rest = lower.Substring( end ).TrimStart( ':', ' ' );
                    bool minute = afterHour || rest.StartsWith( "s", StringComparison.Ordinal );
                    for( int j = i; j < end; j++ )
                    {
                        result.append( minute ? 'm' : 'M' );
                    }
                    afterHour = false;
                    i = end - 1;
                }
                else if( c == 'h' )
                {
                    result.append( twelveHour ? 'h' : 'H' );
                    afterHour = true;
                }
                else
                {
                    if( c == 'd' || c == 'y' || c == 's' )
                    {
                        afterHour = false;
                    }
                    result.append( c );
                }
            }
            return result.toString();
        }

        /// <summary>
        /// The text of a value under this format, before Decorate adds the prefix or suffix.
        /// Values that are not numbers, and numbers under no format, keep their own text; an
        /// error value throws its error.
        /// </summary>
        public virtual String parse( CalcValue cell )
        {
            if( cell.GetValueType() != 2 )
            {
                return cell.AsText();
            }
            double number = cell.AsNumber();
            if( ( type & PERCENT ) == PERCENT )
            {
                number = number * 100;
                if( currency == null )
                {
                    percentage.setMinimumFractionDigits( 0 );
                    return percentage.format( number );
                }
            }
            if( currency != null )
            {
                return currency.format( number );
            }
            if( dateLong != null )
            {
                EDate date = new EDate( number );
                java.util.GregorianCalendar calendar = new java.util.GregorianCalendar( date.getYear(), date.getMonth() - 1, date.getDay(), date.getHour(), date.getMinute(), date.getSecond() );
                return dateLong.format( calendar.getTime() );
            }
            return cell.AsText();
        }
    }
}
