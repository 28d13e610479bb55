/*
 * Right-aligns text in a field of a given width, writing either the padded text or an error into
 * the result.
 */
namespace Spreadsheet.calc
{
    internal sealed class TextFunctions
    {
        private static string padding;
        private static int padLength;

        internal TextFunctions()
        {
        }

        private static void PadLeft(CalcValue result, string text, CalcValue width)
        {
            int num = 0;
            try
            {
                // A width that is not a valid number stays 0, which fails the length check for any
                // non-empty text.
                if (width.IsValidNumber())
                {
                    num = com.ms.vjsharp.util.Utilities.doubleToInt(width.AsNumber());
                }
                if (num < text.Length)
                {
                    result.SetError(FormulaError.NumError);
                }
                else
                {
                    // Prefixes the padding string and keeps the last num characters; for example,
                    // text ab with width 5 gives three padding characters followed by ab.
                    java.lang.StringBuffer buffer = new java.lang.StringBuffer(com.ms.vjsharp.lang.StringImpl.valueOf((object) padding));
                    text = buffer.append(text).ToString();
                    text = text.Substring(text.Length - num);
                    result.SetText(text);
                }
            }
            catch (FormulaError error)
            {
                // A FormulaError raised inside the try is stored as the result's error instead of
                // propagating.
                result.SetError(error);
                return;
            }
        }
    }
}
