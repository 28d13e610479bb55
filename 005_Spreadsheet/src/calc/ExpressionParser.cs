/*
 * Reads typed date and time text into a java.util.Date. Tokenize splits the text, Parse cuts the
 * tokens into a date part and a time part, FindPattern and FindSecondaryPattern choose the first
 * pattern that reads each part, and Parse then reads the rejoined text with the joined pattern
 * before NormalizeYear fixes the year. Every instance shares the static DateFormat, whose pattern
 * each try changes.
 */
using System;

namespace Spreadsheet.calc
{
    public class ExpressionParser
    {
        private const int DefaultYear = 2000;
        /// <summary>
        /// The year NormalizeYear gives a time typed without a date; a read year of 1 is also the
        /// case tested for DefaultYear.
        /// </summary>
        private const int NoYear = 1;
        private static string[] PrimaryPatterns;
        private static string[] SecondaryPatterns;
        private static java.lang.Character DefaultChar;
        private static string Prefix;
        private static string Marker;
        private static string Delimiter;
        private static java.text.SimpleDateFormat DateFormat;
        private java.util.Date parsedDate;

        /// <summary>
        /// PrimaryPatterns read the date part of the tokens, year first only at index 0, then
        /// month first, day first and without a year; the longer pattern of each form comes first,
        /// since the first pattern that parses wins. SecondaryPatterns read the time part.
        /// </summary>
        static ExpressionParser()
        {
            PrimaryPatterns = new string[] { "yyyy MM dd", "MM dd yyyy", "MMMM dd yyyy", "MMM dd yyyy", "dd MMMM yyyy", "dd MMM yyyy", "MMMM dd", "MMM dd", "dd MMMM", "dd MMM" };
            SecondaryPatterns = new string[] { "hh:mm:ss a", "hh:mm a", "HH:mm:ss.SSS", "HH:mm:ss", "HH:mm" };
            DefaultChar = new java.lang.Character(':');
            Prefix = " ";
            Delimiter = " ";
            DateFormat = new java.text.SimpleDateFormat(PrimaryPatterns[0]);
        }

        /// <summary>
        /// Reads typed date and time text, such as "1/1/2004 12:23:03.23", into a date.
        /// </summary>
        public java.util.Date Parse(string text)
        {
            java.util.Vector tokens = Tokenize(text.Trim());
            // The time part starts at the number just before the first ':' (DefaultChar); the
            // tokens before it are the date part.
            int timeStart = tokens.size();
            // With no ':' after the first token, timeStart stays at tokens.size() and all of the
            // text is date. For "1/1/2004 12:23:03.23" the first ':' is token 7, so timeStart is
            // 6, the token 12.
            for (int i = 1; i < tokens.size(); i++)
            {
                if (tokens.elementAt(i) is java.lang.Character && ((java.lang.Character)tokens.elementAt(i)).charValue() == DefaultChar.charValue())
                {
                    timeStart = i - 1;
                    break;
                }
            }
            java.util.Vector dateTokens = new java.util.Vector();
            System.Text.StringBuilder dateText = new System.Text.StringBuilder();
            System.Text.StringBuilder timeText = new System.Text.StringBuilder();
            for (int i = 0; i < tokens.size(); i++)
            {
                object token = tokens.elementAt(i);
                // In the example, date becomes "1 1 2004" and time "12:23:3.230": the zero in 03
                // is lost when the Integer is made.
                string part = token is java.lang.Character ? ((java.lang.Character)token).charValue().ToString() : token.ToString();
                if (i < timeStart)
                {
                    dateTokens.addElement(token);
                    dateText.Append(part);
                }
                else
                {
                    timeText.Append(part);
                }
            }
            string date = dateText.ToString().Trim();
            string time = timeText.ToString().Trim();
            string pattern = "";
            if (date.Length > 0)
            {
                pattern = FindPattern(dateTokens, date);
                if (pattern.Length == 0)
                {
                    throw new java.text.ParseException("Unparseable date: " + text, 0);
                }
            }
            if (time.Length > 0)
            {
                string timePattern = FindSecondaryPattern(time);
                if (timePattern.Length == 0)
                {
                    throw new java.text.ParseException("Unparseable time: " + text, date.Length);
                }
                pattern = pattern.Length == 0 ? timePattern : pattern + Delimiter + timePattern;
            }
            if (pattern.Length == 0)
            {
                throw new java.text.ParseException("Unparseable date: " + text, 0);
            }
            // The date and time parts are read again with the joined pattern, which has to take in
            // the whole text.
            string expression = (date + Delimiter + time).Trim();
            DateFormat.applyPattern(pattern);
            java.text.ParsePosition position = new java.text.ParsePosition(0);
            parsedDate = DateFormat.parse(expression, position);
            // A read that stops before the end of the joined text is rejected here, with the
            // stopping point as the error offset.
            if (parsedDate == null || position.getIndex() != expression.Length)
            {
                throw new java.text.ParseException("Unparseable date: " + text, position.getIndex());
            }
            java.util.Calendar calendar = new java.util.GregorianCalendar();
            calendar.setTime(parsedDate);
            // Prefix and Delimiter pad the text so that the checks for " 0" and " 29 " also see
            // the first and the last number.
            calendar.set(1, NormalizeYear(calendar, Prefix + expression + Delimiter, pattern));
            return calendar.getTime();
        }

        private int NormalizeYear(java.util.Calendar calendar, string text, string pattern)
        {
            int year = calendar.get(1);
            // A year read as 1, with a number beginning with 0 in the padded text, becomes
            // DefaultYear (2000), which the range checks below leave as it is.
            if (year == NoYear && text.IndexOf(" 0", StringComparison.Ordinal) != -1)
            {
                year = DefaultYear;
            }
            // Years below 30 become 2000 plus the year and years from 30 to 99 become 1900 plus
            // the year, so 4 gives 2004 and 95 gives 1995. Years from 100 to 1899 and above 9999
            // throw.
            if (year < 30)
            {
                year = 2000 + year;
            }
            else if (year < 100)
            {
                year = 1900 + year;
            }
            else if (year < 1900 || year > 9999)
            {
                throw new java.text.ParseException("Year out of bounds: " + year, 0);
            }
            // "MM" also matches "MMM" and "MMMM", and no time pattern has an upper-case MM. Every
            // yearless date pattern therefore gets the current year and a time-only pattern gets
            // NoYear, whatever the steps above produced.
            if (pattern.IndexOf("yyyy", StringComparison.Ordinal) == -1)
            {
                if (pattern.IndexOf("MM", StringComparison.Ordinal) != -1)
                {
                    java.util.GregorianCalendar today = new java.util.GregorianCalendar();
                    year = today.get(1);
                }
                else
                {
                    year = NoYear;
                }
            }
            int month = calendar.get(2) + 1;
            // Calendar field 2, the month, counts from 0, and field 5 is the day. Lenient
            // SimpleDateFormat reading turns 29 February 1900, which is not a leap day, into 1
            // March 1900. When that date comes with a free-standing 29 in the padded text, the
            // year 60 is returned.
            if (year == 1900 && month == 3 && calendar.get(5) == 1 && text.IndexOf(" 29 ", StringComparison.Ordinal) != -1)
            {
                year = 60;
            }
            return year;
        }

        /// <summary>
        /// Returns the first PrimaryPatterns entry under which DateFormat reads a date from the
        /// start of text, or "" when none does. The read need not use up the text, because Parse
        /// checks the whole text later. Only tokens element 0 is looked at: an Integer below 100
        /// there, as in "1 1 2004", skips the year-first pattern.
        /// </summary>
        private string FindPattern(java.util.Vector tokens, string text)
        {
            string pattern = "";
            int start = 0;
            if (tokens.elementAt(0) is java.lang.Integer)
            {
                int first = ((java.lang.Integer)tokens.elementAt(0)).intValue();
                if (first < 100)
                {
                    start = 1;
                }
            }
            int count = PrimaryPatterns.Length;
            for (int i = start; i < count; i++)
            {
                DateFormat.applyPattern(PrimaryPatterns[i]);
                java.text.ParsePosition position = new java.text.ParsePosition(0);
                parsedDate = DateFormat.parse(text, position);
                if (parsedDate != null)
                {
                    pattern = PrimaryPatterns[i];
                    break;
                }
            }
            return pattern;
        }

        /// <summary>
        /// Does the same first-match search for the time part. For "12:23:3.230" both am/pm
        /// patterns fail, so "HH:mm:ss.SSS" is returned.
        /// </summary>
        private string FindSecondaryPattern(string text)
        {
            string pattern = "";
            for (int count = SecondaryPatterns.Length, i = 0; i < count; i++)
            {
                DateFormat.applyPattern(SecondaryPatterns[i]);
                java.text.ParsePosition position = new java.text.ParsePosition(0);
                parsedDate = DateFormat.parse(text, position);
                if (parsedDate != null)
                {
                    pattern = SecondaryPatterns[i];
                    break;
                }
            }
            return pattern;
        }

        /// <summary>
        /// After resetSyntax every character is a one-character token, except letters and digits
        /// (codes 97-122, 65-90 and 48-57), which join into words. The added "\n" comes back as
        /// TT_EOL (10), because eolIsSignificant is on, and it ends the loop. Type -3 is TT_WORD.
        /// </summary>
        private java.util.Vector Tokenize(string expression)
        {
            java.util.Vector tokens = new java.util.Vector();
            string previous = "";
            java.io.StringReader reader = new java.io.StringReader(expression + "\n");
            java.io.StreamTokenizer tokenizer = new java.io.StreamTokenizer(reader);
            tokenizer.resetSyntax();
            tokenizer.eolIsSignificant(true);
            tokenizer.ordinaryChars(32, 32);
            tokenizer.ordinaryChars(44, 44);
            tokenizer.ordinaryChars(47, 47);
            tokenizer.ordinaryChars(58, 58);
            tokenizer.ordinaryChars(45, 45);
            tokenizer.ordinaryChars(46, 46);
            tokenizer.wordChars(97, 122);
            tokenizer.wordChars(65, 90);
            tokenizer.wordChars(48, 57);
            try
            {
                int type;
                while ((type = tokenizer.nextToken()) != 10)
                {
                    if (type == -3)
                    {
                        string word = tokenizer.sval;
                        if (MoreMath.isNumber(word))
                        {
                            // A number right after '.' is a fraction of a second. It is kept as a
                            // string padded or cut to three digits for SSS, so "23" becomes "230",
                            // "5" becomes "500" and "1234" becomes "123".
                            if (previous == ".")
                            {
                                switch (word.Length)
                                {
                                    case 1:
                                        tokens.addElement(word + "00");
                                        break;
                                    case 2:
                                        tokens.addElement(word + "0");
                                        break;
                                    case 3:
                                        tokens.addElement(word);
                                        break;
                                    default:
                                        tokens.addElement(word.Substring(0, 3));
                                        break;
                                }
                            }
                            else
                            {
                                tokens.addElement(new java.lang.Integer(word));
                            }
                        }
                        else
                        {
                            tokens.addElement(word.ToLower());
                        }
                        previous = word;
                    }
                    else
                    {
                        int symbol = (char)tokenizer.ttype;
                        // '-', '/' and ',' count as spaces, and a space straight after another is
                        // dropped, so "1/1/2004" and "1 - 1 - 2004" both give 1, ' ', 1, ' ',
                        // 2004.
                        if (symbol == 45 || symbol == 47 || symbol == 44)
                        {
                            symbol = 32;
                        }
                        if (symbol != 32 || previous != " ")
                        {
                            tokens.addElement(new java.lang.Character((char)symbol));
                        }
                        previous = ((char)symbol).ToString();
                    }
                }
            }
            catch (java.io.IOException)
            {
                throw new java.text.ParseException("difficulty parsing expression " + expression, -1);
            }
            return tokens;
        }
    }
}
