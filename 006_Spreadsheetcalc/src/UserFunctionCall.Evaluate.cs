using System;

namespace Spreadsheet.calc
{
    internal partial class UserFunctionCall
    {
        /// <summary>
        /// The function dispatcher: runs the function numbered Arity over the arguments.
        /// </summary>
        public Reference evaluate(CalcValue context)
        {
            throw new NotImplementedException();
        }
    }
}
