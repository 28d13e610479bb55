/*
 * Turns reference text into an evaluator for the workbook: a single cell, a range, or either one
 * prefixed by a sheet or book name. ParseReference reads the text one character at a time as a
 * state machine. The machine sorts characters into book, sheet, cell and range buffers and drops
 * every '$'. It then builds a cell or a Range from the buffer in the state where it stopped.
 * ParseCell or ParseCellFlagged, chosen by the caller's flag, turns cell text into row and column
 * numbers.
 */
using System;
using com.ms.vjsharp.lang;
namespace Spreadsheet.calc
{
    internal partial class ReferenceParser
    {
        internal const char LetterA = 'A';

        private const char DigitZero = '0';

        private const char DigitNine = '9';

        /// <summary>
        /// The loop below uses these values as literals. StateQuoted is 5, so the tests current
        /// &lt;= 0, current &gt; 5 and current &gt;= 5 separate the start state, the states handled
        /// by the switch, and the quoted state.
        /// </summary>
        private const int StateStart = 0;

        private const int StateBook = 10;

        private const int StateSheet = 20;

        private const int StateCell = 30;

        private const int StateRangeEnd = 40;

        private const int StateEnd = 50;

        private const int StateQuoted = 5;

        internal ReferenceParser()
        {
        }

        /// <summary>
        /// Worked example: Sheet1!$A$1:B2 contains '!', so its first character starts the sheet
        /// name. Characters collect until '!' moves to the cell state, the '$' signs are skipped,
        /// ':' moves A1: into rangeText, and B2 follows, so the text ends in the range state with
        /// ends A1 and B2 on Sheet1.
        /// </summary>
        protected internal static IEvaluator ParseReference(string text, Workbook node, bool flag)
        {
            IEvaluator result = null;
            int length = StringImpl.length(text);
            char[] array = new char[length];
            StringImpl.getChars(text, 0, length, array, 0);
            TextBuilder bookName = new TextBuilder();
            TextBuilder sheetName = new TextBuilder();
            TextBuilder cellText = new TextBuilder();
            TextBuilder rangeText = new TextBuilder();
            // One-element arrays act as output parameters: the cell parsers write the row and
            // column into slot zero.
            int[] rowStart = new int[1];
            int[] colStart = new int[1];
            int[] rowEnd = new int[1];
            int[] colEnd = new int[1];
            int state = 0;
            int ch = 0;
            // Set to 1 inside a quoted sheet name, so a ']' closing a book name returns to the
            // quoted state instead of the sheet state.
            int quoted = 0;
            for (int i = 0; i < length; i++)
            {
                ch = array[i];
                int current = state;
                if (current <= 0)
                {
                    if (current >= 0)
                    {
                        // The character codes are ASCII: 39 is an apostrophe, 91 '[', 93 ']', 33
                        // '!', 58 ':' and 36 '$'.
                        if (ch == 39)
                        {
                            quoted = 1;
                            state = 5;
                        }
                        else
                        {
                            if (ch == 91)
                            {
                                state = 10;
                            }
                            else
                            {
                                // With no leading quote or bracket, the whole text is searched for
                                // '!'. If it is present, the first character begins the sheet
                                // name; otherwise it begins the cell text, and a leading '$' is
                                // dropped.
                                if (StringImpl.indexOf(text, "!") != -1)
                                {
                                    state = 20;
                                    sheetName.Append((char)ch);
                                }
                                else
                                {
                                    state = 30;
                                    if (ch != 36)
                                    {
                                        cellText.Append((char)ch);
                                    }
                                }
                            }
                        }
                        continue;
                    }
                }
                else
                {
                    if (current > 5)
                    {
                        switch (current)
                        {
                            case 10:
                                if (ch == 93)
                                {
                                    if (quoted != 0)
                                    {
                                        state = 5;
                                    }
                                    else
                                    {
                                        state = 20;
                                    }
                                }
                                else
                                {
                                    bookName.Append((char)ch);
                                }
                                break;
                            case 20:
                                // Apostrophes in the sheet state are skipped, and '!' ends the
                                // sheet name.
                                if (ch != 39)
                                {
                                    if (ch == 33)
                                    {
                                        state = 30;
                                    }
                                    else
                                    {
                                        sheetName.Append((char)ch);
                                    }
                                }
                                break;
                            case 30:
                                // A ':' moves the first cell's text and the colon into rangeText
                                // and clears cellText, so the range state only appends the second
                                // end.
                                if (ch == 58)
                                {
                                    state = 40;
                                    rangeText.Append(cellText.ToString());
                                    rangeText.Append((char)ch);
                                    cellText.Reset();
                                }
                                else
                                {
                                    if (ch != 36)
                                    {
                                        cellText.Append((char)ch);
                                    }
                                }
                                break;
                            case 40:
                                if (ch != 36)
                                {
                                    rangeText.Append((char)ch);
                                }
                                break;
                        }
                        continue;
                    }
                    // In the quoted state every character up to the closing apostrophe goes into
                    // the sheet name, spaces included, and '[' switches to the book state. For 'My
                    // Sheet'!A1 the name is My Sheet, the closing quote moves to the sheet state,
                    // and '!' then starts the cell.
                    if (current >= 5)
                    {
                        quoted = 1;
                        if (ch == 91)
                        {
                            state = 10;
                        }
                        else
                        {
                            if (ch == 39)
                            {
                                quoted = 0;
                                state = 20;
                            }
                            else
                            {
                                sheetName.Append((char)ch);
                            }
                        }
                        continue;
                    }
                }
            }
            // Ending in the cell state gives a single cell, which GetOrCreateCell creates if the
            // sheet lacks it.
            if (state == 30)
            {
                if (result == null)
                {
                    if (flag)
                    {
                        ParseCellFlagged(cellText.ToString(), rowStart, colStart);
                    }
                    else
                    {
                        ParseCell(cellText.ToString(), rowStart, colStart);
                    }
                    Worksheet sheet;
                    // With no sheet name, the cell goes on the sheet of the cell at the top of the
                    // workbook registry.
                    if (sheetName.Length() == 0)
                    {
                        Cell cell = node.registry.Peek();
                        sheet = cell.GetSheet();
                    }
                    else
                    {
                        sheet = node.GetSheetByName(sheetName.ToString());
                    }
                    result = sheet.GetOrCreateCell(rowStart[0], colStart[0]);
                }
            }
            else
            {
                if (state == 40)
                {
                    // The text is split at the first ':'; the range state appends any later ':' to
                    // the second part.
                    string text2 = rangeText.ToString();
                    string first = StringImpl.substring(text2, 0, StringImpl.indexOf(text2, ":"));
                    string text3 = StringImpl.substring(text2, StringImpl.indexOf(text2, ":") + 1);
                    if (flag)
                    {
                        ParseCellFlagged(first, rowStart, colStart);
                        ParseCellFlagged(text3, rowEnd, colEnd);
                    }
                    else
                    {
                        ParseCell(first, rowStart, colStart);
                        ParseCell(text3, rowEnd, colEnd);
                    }
                    int sheetIndex2;
                    // A range with no sheet name resolves against the workbook's active sheet,
                    // while a bare cell resolves against the sheet of the registry's top cell.
                    if (sheetName.Length() == 0)
                    {
                        sheetIndex2 = node.activeSheet.Index();
                    }
                    else
                    {
                        sheetIndex2 = node.getSheetIndex(sheetName.ToString());
                    }
                    Range range = new Range(node.GetSheetByIndex(sheetIndex2), rowStart[0], colStart[0], rowEnd[0], colEnd[0]);
                    result = range;
                }
            }
            // States 0, 5, 10 and 20 return null, for example on empty text or on text such as
            // [Book]Sheet that never reaches '!'.
            return result;
        }

        public override string ToString()
        {
            return ObjectImpl.jloToString(this);
        }

        public virtual object MemberwiseClone()
        {
            ObjectImpl.clone(this);
            return base.MemberwiseClone();
        }
    }
}
