using System;
namespace Spreadsheet.calc
{
    internal partial class ReferenceParser
    {
        /// <summary>
        /// Reads a cell written in R1C1 style, such as R3C2 (row 3, column 2), into row[0] and
        /// col[0]; letters may be in either case.
        /// </summary>
        private static void ParseCell(string text, int[] row, int[] col)
        {
            string upper = text.ToUpperInvariant();
            int columnMark = upper.IndexOf('C', 1);
            if (upper.Length == 0 || upper[0] != 'R' || columnMark == -1)
            {
                throw new PrilaTroException("Invalid cell reference: " + text);
            }
            row[0] = int.Parse(upper.Substring(1, columnMark - 1), System.Globalization.CultureInfo.InvariantCulture);
            col[0] = int.Parse(upper.Substring(columnMark + 1), System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Reads a cell written in A1 style, such as B3 (column 2, row 3), into row[0] and col[0];
        /// the column letters may be in either case.
        /// </summary>
        private static void ParseCellFlagged(string text, int[] row, int[] col)
        {
            int letters = 0;
            while (letters < text.Length && char.IsLetter(text[letters]))
            {
                letters++;
            }
            if (letters == 0 || letters == text.Length)
            {
                throw new PrilaTroException("Invalid cell reference: " + text);
            }
            col[0] = CalcEngine.getNumberFromColumnHeader(text.Substring(0, letters).ToUpperInvariant());
            row[0] = int.Parse(text.Substring(letters), System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
