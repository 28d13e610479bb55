using System;
using java.text;
using java.util;
using Spreadsheet.calc;

namespace Spreadsheet.calc
{
    /// <summary>
    /// Reads in formatting characters in a specified string and then can parse
    /// and return the correct values based on the pattern.
    /// </summary>
    public partial class CellFormat  
    {
        private string format;      // the string that defines the format
        
        /// <summary>
        /// Constants to determine the format type.
        /// </summary>
        private const int NO_FORMAT  = 0x00000001;
        private const int CURRENCY   = 0x00000002;    // $ or £
        private const int NUMBER     = 0x00000004;    // any numbers
        private const int PERCENT    = 0x00000008;    // % percent
        private const int TIME_LONG  = 0x00000010;    // hh:mm:ss
        private const int TIME_SHORT = 0x00000020;    // hh:mm
        private const int DATE_SHORT = 0x00000040;    // dd-mm-yy
        private const int DATE_LONG  = 0x00000080;    // dd-monthname-yyyy
        private const int TIME_DATE  = 0x00000100;    // dd-mm-yyyy hh:mm

        private int type;           // the type of the format from above
        private int preference;
               
        /// <summary>
        /// The different pre-defined formats.
        /// </summary>       
        private DateFormat dateLong;
        private NumberFormat currency;

        private static DateFormat dateShort = DateFormat.getDateInstance(DateFormat.SHORT);
        private Affix identifier;
        private static NumberFormat percentage = NumberFormat.getNumberInstance();

        /// <summary>
        /// Creates a cell format from the given format string.
        /// </summary>
        /// <param name="format">The format of the cell.</param>
        protected internal CellFormat( String format )
        {
            CellFormat cellFormat = this;
            preference = 0;
            cellFormat.processFormat( format );
        }

        //special character fixes
        protected internal String Decorate( CalcValue cell )
        {
            CellFormat cellFormat = this;
            String ret = cellFormat.parse( cell );
            
            if( identifier != null )
            {
                if( identifier.mode == Affix.Prefix )//prefix not postfix
                {
                    ret = new java.lang.StringBuffer( com.ms.vjsharp.lang.StringImpl.valueOf( (object)identifier.text ) ).append( ret ).ToString();
                }
                else if( identifier.mode == Affix.Suffix )//postfix
                {
                    ret = new java.lang.StringBuffer( com.ms.vjsharp.lang.StringImpl.valueOf( (object)ret ) ).append( identifier.text ).ToString();
                }
            }

            return ret;
        }

        //has to do with the special prefixed and postfixed characters
        protected internal CalcValue DecorateInto( CalcValue cell, CalcValue value )
        {
            cell.SetText( Decorate( value ) );
            return cell;
        }
        
        /// <summary>
        /// Gets the format that the CellFormat is formatted with.
        /// </summary>
        public virtual String getFormat()
        {
            return format;
        }

        /// <summary>
        /// Parses the string with the specified format.
        /// </summary>
        public virtual String parse(String pattern)
        {
            String value = "";      //will hold the eventual string for return
            
            if( identifier != null )
            {
                int i;
                if( identifier.mode == Affix.Prefix )
                {
                    // The prefix is stripped only when the text starts with it; a match found
                    // later in the string is left in place.
                    i = pattern.IndexOf( identifier.text, StringComparison.Ordinal );
                    if( i == 0 )
                    {
                        pattern = pattern.Substring( ( i + identifier.text.Length ) );
                    }
                }
                else if( identifier.mode == Affix.Suffix )
                {
                    // The search begins at index 1, so text that is nothing but the suffix is not
                    // stripped; an empty pattern gets -1 because IndexOf with start 1 would throw
                    // on it.
                    i = pattern.Length == 0 ? -1 : pattern.IndexOf( identifier.text, 1, StringComparison.Ordinal );
                    // Strips only when the match found ends the string, e.g. "12%" with suffix "%"
                    // gives i = 2 and leaves "12".
                    if( i == pattern.Length - identifier.text.Length )
                    {
                        pattern = pattern.Substring( 0, i );
                    }
                }
            }

            try
            {
                // NUMBER is checked before CURRENCY, so a type with both bits set takes this
                // branch and returns here.
                if( ( type & NUMBER ) == NUMBER )
                {
                    try
                    {
                        java.lang.Number number = currency.parse( pattern );
                  
                        double d = number.doubleValue();
                        value = java.lang.Double.toString( d );
                    }
                    catch( ParseException parseexception )
                    {
                        // If the currency parse fails, a plain locale number parse is tried; a
                        // ParseException from this fallback reaches the outer catch.
                        NumberFormat numberformat = NumberFormat.getInstance();
                        java.lang.Number number1 = numberformat.parse( pattern );
                        
                        value = number1.ToString();
                    }
                    return value;
                }
                if( ( type & CURRENCY ) == CURRENCY )
                {
                    java.lang.Number number2 = currency.parse( pattern );
                   
                    double d2 = number2.doubleValue();
                    value = java.lang.Double.toString( d2 );
                }
                else if( ( type & TIME_LONG ) == TIME_LONG || ( type & TIME_SHORT ) == TIME_SHORT )
                {
                    Date date = dateLong.parse( pattern );
                    value = date.ToString();
                }
                else
                {
                    value = pattern;
                    return value;
                }
            }
            catch( ParseException pe )
            {
                Console.Out.WriteLine(pe.getMessage());
                value = pattern;            
                return value;
            }
            return value;
        }

        /// <summary>
        /// Replaces a specified string from a pattern with another string for default
        /// amount of times.
        /// </summary>
        protected internal static String ReplaceFirst( String str, String theString, String newString )
        {
            return ReplaceCount( str, theString, newString, 1 );
        }

        /// <summary>
        /// Replaces a certain string with another a certain amounts of times in a
        /// given string.
        /// </summary>
        protected internal static String ReplaceCount( String str, String theString, String newString, int amounts )
        {
            // Stops after amounts replacements or when no match is left, whichever comes first.
            int currentReplacement = 0;
            int strLen = theString.Length;
            int a1len = newString.Length;

            int index = str.IndexOf( theString, StringComparison.Ordinal );
            while( index != -1 && currentReplacement < amounts )
            {
                java.lang.StringBuffer str_sb = new java.lang.StringBuffer( Convert.ToString( str.Substring( 0, index ) ) );
                str          = str_sb.append( newString ).append( str.Substring( index + strLen ) ).ToString();
                // Searching resumes just past the inserted text, so a newString that contains
                // theString is not replaced again and the loop cannot run forever.
                index        = str.IndexOf( theString, index + a1len, StringComparison.Ordinal );
                currentReplacement++;
            }
            return str;
        }

        /// <summary>
        /// Replaces every occurrence of a string with another string.
        /// </summary>
        /// <param name="str">the string to search in</param>
        /// <param name="theString">the string that will be replaced</param>
        /// <param name="newString">the string that will replace it</param>
        protected internal static String ReplaceAll( String str, String theString, String newString )
        {
            // int.MaxValue acts as no limit, since the loop also ends when no match remains.
            return ReplaceCount( str, theString, newString, int.MaxValue );
        }

        /// <summary>
        /// Allows for a custom scientific notation.
        /// </summary>
        /// <param name="number">The number that will be formatted scientifically</param>
        /// <param name="decimalPlaces">How many decimal places to show</param>
        protected internal static String FormatScientific( double number, int decimalPlaces )
        {
            String s = "";  

            // The sign is taken off first so the logarithm is only taken of a positive value.
            if( number < 0 )
            {
                s = "-";
                number = java.lang.Math.abs(number);
            }

            int i;
            // Zero has no logarithm, so its exponent is set to 0 directly.
            if( number == 0 )
            {
                i = 0;
            }
            else
            {
                i = com.ms.vjsharp.util.Utilities.doubleToInt( MoreMath.log10( number ) );
            }

            // The double-to-int conversion drops the fraction toward zero, so an exponent that
            // ended up above the logarithm is moved down one; e.g. 0.05 gives log10 -1.3,
            // truncated to -1, then -2, so the mantissa is 5.
            if( number != 0 && i > MoreMath.log10( number ) )
            {
                i--;
            }
            // For a nonzero number the mantissa falls in [1, 10), e.g. 1234 gives i = 3 and
            // 1.234. An exact negative power of ten such as 0.01 ends up with i = -2 and mantissa
            // 1.
            double realNumber = number / java.lang.Math.pow( 10D, i );
            // This changes the shared static formatter, so every call resets its minimum fraction
            // digits.
            percentage.setMinimumFractionDigits( decimalPlaces );
            
            String s1 = "";
            realNumber = MoreMath.round( realNumber, decimalPlaces );
            
            // A plus sign is added only for positive exponents; zero gets no sign and negative
            // ones carry their own.
            if( i > 0 )
            {
                s1 = "+";
            }
            String result;
            // Builds sign, mantissa, "E", then exponent sign and exponent, e.g. 1234 with 2 places
            // gives "1.23E+3".
            result = new java.lang.StringBuffer( Convert.ToString( s ) ).append( percentage.format( realNumber ) ).append( "E" ).append( s1 ).append( i ).ToString();
            return result;
        }

        public override String ToString()
        {
            return com.ms.vjsharp.lang.ObjectImpl.jloToString(this);
        }

        public virtual Object MemberwiseClone()
        {
            com.ms.vjsharp.lang.ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
    }
}
