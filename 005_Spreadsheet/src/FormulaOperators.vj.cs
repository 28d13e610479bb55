/*
 * Static tests and conversions on one FormulaValue argument, each writing its answer into a
 * caller-supplied result that most of them also return, so one result object can be reused. Some
 * build on others: LogicalOr runs IsError and then IsMissing, and Not runs IsTextCell, letting the
 * inner call write into the same result before overwriting it. An EvalException raised while
 * reading the argument becomes a value instead of escaping: it is stored as an error, mapped to
 * InvalidValue, or read as a true or false answer.
 */
using java.lang;

namespace Spreadsheet
{
  namespace calc
  {
    #region FormulaOperators

    internal sealed class FormulaOperators
    {
      #region Constructors (1)

      internal FormulaOperators()
      {
      }

      #endregion

      #region Methods

      public static FormulaValue ToBool(FormulaValue result, FormulaValue argument)
      {
        // Result is true exactly when the argument is empty.
        bool isEmpty = argument.IsEmpty();
        result.SetBoolean(isEmpty);
        return result;
      }

      public static FormulaValue IsError(FormulaValue result, FormulaValue argument)
      {
        // Reading the argument as text is the probe: any EvalException it throws marks an error
        // value, except NotAvailable, which counts as no error and is left to IsMissing.
        try
        {
          argument.GetText();
          result.SetBoolean(false);
        }
        catch (EvalException error)
        {
          if (error.Equals((object) EvalException.NotAvailable))
          {
            result.SetBoolean(false);
          }
          else
          {
            result.SetBoolean(true);
          }
        }
        return result;
      }

      public static FormulaValue LogicalOr(FormulaValue result, FormulaValue argument)
      {
        try
        {
          FormulaValue target = result;
          bool flag;
          // Both calls write into result before flag is set, so result ends true when the argument
          // holds any error, NotAvailable included, and false otherwise.
          if (!FormulaOperators.IsError(result, argument).AsBoolean() && !FormulaOperators.IsMissing(result, argument).AsBoolean())
          {
            flag = false;
          }
          else
          {
            flag = true;
          }
          target.SetBoolean(flag);
        }
        catch (EvalException error)
        {
          result.SetError(error);
        }
        return result;
      }

      public static FormulaValue IsEven(FormulaValue result, FormulaValue argument)
      {
        try
        {
          // Parity is tested on the int form: number / 2 * 2 equals number only for even values,
          // e.g. 7 / 2 * 2 is 6, so 7 is odd, while 8 gives 8. On success one of two shared
          // FormulaFunctions values is returned instead of result; a conversion failure becomes
          // InvalidValue whatever the original error was.
          int number = com.ms.vjsharp.util.Utilities.doubleToInt(argument.ToNumber());
          if (number / 2 * 2 == number)
          {
            return FormulaFunctions.ScratchValue5;
          }
          else
          {
            return FormulaFunctions.ScratchValue6;
          }
        }
        catch (EvalException)
        {
          result.SetError(EvalException.InvalidValue);
          return result;
        }
      }

      public static FormulaValue Assign(FormulaValue result, FormulaValue argument)
      {
        result.SetBoolean(argument.IsBoolean());
        return result;
      }

      public static FormulaValue IsMissing(FormulaValue result, FormulaValue argument)
      {
        try
        {
          argument.GetText();
          result.SetBoolean(false);
        }
        catch (EvalException error)
        {
          // Only the NotAvailable error, as set by SetMissing, reads as missing; other errors give
          // false here and true in IsError.
          result.SetBoolean(error.Equals((object) EvalException.NotAvailable));
        }
        return result;
      }

      public static FormulaValue Not(FormulaValue result, FormulaValue argument)
      {
        bool invert = true;
        try
        {
          // IsTextCell first writes into result, and XOR with true inverts its answer, so Not is
          // true for any argument that is not text, including a number that also has text.
          result.SetBoolean(FormulaOperators.IsTextCell(result, argument).AsBoolean() ^ invert);
        }
        catch (EvalException error)
        {
          result.SetError(error);
        }
        return result;
      }

      public static FormulaValue IsBlankCell(FormulaValue result, FormulaValue argument)
      {
        FormulaValue target = result;
        bool flag;
        // True only for a number that is not also a boolean.
        if (!argument.IsNumber() || argument.IsBoolean())
        {
          flag = false;
        }
        else
        {
          flag = true;
        }
        target.SetBoolean(flag);
        return result;
      }

      public static FormulaValue IsOdd(FormulaValue result, FormulaValue argument)
      {
        try
        {
          // Same parity test as IsEven with the two shared return values swapped.
          int number = com.ms.vjsharp.util.Utilities.doubleToInt(argument.ToNumber());
          if (number / 2 * 2 == number)
          {
            return FormulaFunctions.ScratchValue6;
          }
          else
          {
            return FormulaFunctions.ScratchValue5;
          }
        }
        catch (EvalException)
        {
          result.SetError(EvalException.InvalidValue);
          return result;
        }
      }

      public static FormulaValue Copy(FormulaValue result, FormulaValue argument)
      {
        result.SetBoolean(argument.IsFlagged());
        return result;
      }

      public static FormulaValue IsTextCell(FormulaValue result, FormulaValue argument)
      {
        FormulaValue target = result;
        bool flag;
        // An argument that has text but is also a number reports false, so only non-numeric text
        // counts.
        if (!argument.HasText() || argument.IsNumber())
        {
          flag = false;
        }
        else
        {
          flag = true;
        }
        target.SetBoolean(flag);
        return result;
      }

      public static FormulaValue Coerce(FormulaValue result, FormulaValue argument)
      {
        try
        {
          // Only kinds 2 and 8 are converted, a NaN becoming 0.0; an error argument passes its own
          // error on, and every other kind becomes 0.
          if (argument.GetKind() == 2 || argument.GetKind() == 8)
          {
            double number = argument.ToNumber();
            if (java.lang.Double.isNaN(number))
            {
              number = 0.0;
            }
            result.SetNumber(number);
          }
          else
          {
            if (argument.IsError())
            {
              result.SetError(argument.GetError());
            }
            else
            {
              result.SetNumber((double) 0);
            }
          }
        }
        catch (EvalException error)
        {
          result.SetError(error);
        }
        return result;
      }

      /// <summary>
      /// Sets the one error that IsMissing reports as true and IsError as false.
      /// </summary>
      public static FormulaValue SetMissing(FormulaValue result)
      {
        result.SetError(EvalException.NotAvailable);
        return result;
      }

      public static FormulaValue ToSize(FormulaValue result, FormulaValue argument)
      {
        int size = 1;
        int kind = argument.GetKind();
        // Kinds 1 and 2 map to 1, 4 to 2, 8 to 4 and 16 to 16; any other kind keeps the starting
        // size, e.g. kind 32 gives 1.
        switch (kind)
        {
          case 1:
          case 2:
            size = 1;
            break;
          case 4:
            size = 2;
            break;
          case 8:
            size = 4;
            break;
          case 16:
            size = 16;
            break;
        }
        result.SetNumber((double) size);
        return result;
      }

      public override string ToString()
      {
        return com.ms.vjsharp.lang.ObjectImpl.jloToString((object) this);
      }

      public object MemberwiseClone()
      {
        com.ms.vjsharp.lang.ObjectImpl.clone((object) this);
        return base.MemberwiseClone();
      }

      #endregion
    }

    #endregion
  }
}
