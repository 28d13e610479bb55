/*
 * Holds one parsed formula and forwards evaluation to it, so a formula parsed once can act as cell
 * content. A parse failure is rethrown as a new exception whose message adds the formula text to
 * the original message.
 */
using java.lang;

namespace Spreadsheet
{
  namespace calc
  {
    #region SharedFormula

    internal class SharedFormula : ICellContent
    {
      #region Fields

      private ICellContent formula;

      #endregion

      #region Constructors (1)

      protected internal SharedFormula(string text)
      {
        try
        {
          // Parsing in the constructor lets evaluate work from construction until dispose clears
          // the formula.
          this.formula = FormulaParser.Parse(text, true);
        }
        catch (PrilaTroException exception)
        {
          StringBuffer message = new StringBuffer("Exception parsing shared formula: ");
          message.append(text).append(", ").append(exception.getMessage());
          PrilaTroException prilaTroException = new PrilaTroException(message.ToString());
          throw prilaTroException;
        }
      }

      #endregion

      #region Methods

      public virtual void dispose()
      {
        // The inner formula is disposed before the reference is dropped; the null check lets
        // dispose run twice without failing.
        if (this.formula != null)
        {
          this.formula.dispose();
        }
        this.formula = null;
      }

      public FormulaValue evalValue(FormulaValue value)
      {
        // Evaluates first, then the EvalResult writes the final value into the same value object.
        EvalResult evalResult = this.evaluate(value);
        return evalResult.evalValue(value);
      }

      public EvalResult evaluate(FormulaValue value)
      {
        return this.formula.evaluate(value);
      }

      public override string ToString()
      {
        return com.ms.vjsharp.lang.ObjectImpl.jloToString((object) this);
      }

      public virtual object MemberwiseClone()
      {
        com.ms.vjsharp.lang.ObjectImpl.clone((object) this);
        return base.MemberwiseClone();
      }

      #endregion
    }

    #endregion
  }
}
