/*
 * A RuntimeException subtype whose only constructor hands the message to its base.
 */
using java.lang;

namespace Spreadsheet
{
  namespace calc
  {
    #region XMLParserException

    public class XMLParserException : RuntimeException
    {
      #region Constructors (2)

      public XMLParserException(string message)
        : base(message)
      {
      }

      #endregion
    }

    #endregion
  }
}
