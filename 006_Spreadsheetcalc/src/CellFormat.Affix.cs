using System;

namespace Spreadsheet.calc
{
    public partial class CellFormat
    {
        /// <summary>
        /// A wrapper for the actual symbol.  Is either going to be a prefix, postfix
        /// or not an identifier.
        /// </summary>
        internal class Affix
        {
            private CellFormat funcFormat;

            /// <summary>
            /// Prefix is 0 and Suffix is -1; any other mode value makes Decorate and parse leave
            /// the text untouched.
            /// </summary>
            internal const int Prefix = 0;     
            internal const int Suffix = -1;   
            internal int mode;            //prefix or postfix
            
            internal String text;           //characters to attach
            
            internal Affix( CellFormat format, String symbol, int pos )
            {
                // The owning format is kept but not read by any member of this class.
                funcFormat = format;            
                this.text = symbol;
                mode = pos;
            }

            /// <summary>
            /// Returns the attached characters alone, without the mode.
            /// </summary>
            public override String ToString()
            {
                return text;
            }

            public virtual Object MemberwiseClone()
            {
                com.ms.vjsharp.lang.ObjectImpl.clone(this);
                return base.MemberwiseClone();
            }
        }
    }
}
