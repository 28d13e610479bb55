/*
 * Binds a name to a parsed formula and forwards evaluation to it, so a named formula can serve
 * wherever cell content is expected. The formula is parsed either in the two-argument constructor
 * or later through SetFormula, and a parse failure is rethrown as a new exception whose message
 * adds the name and formula text to the original message.
 */
using java.lang;

namespace Spreadsheet
{
  namespace calc
  {
    #region NamedFormula

    public class NamedFormula : ICellContent
    {
      #region Fields

      private string name;
      private ICellContent formula;

      #endregion

      #region Constructors (2)

      /// <summary>
      /// Leaves formula null, so SetFormula must succeed before evaluate or evalValue is called.
      /// </summary>
      protected internal NamedFormula(string name)
      {
        this.name = name;
      }

      protected internal NamedFormula(string name, string text)
      {
        this.name = name;
        try
        {
          // Parsed with the second argument true, whereas SetFormula uses the one-argument Parse.
          this.formula = FormulaParser.Parse(text, true);
        }
        catch (PrilaTroException exception)
        {
          StringBuffer message = new StringBuffer("Exception parsing named formula: ");
          message.append(this.name).append(", formula: ").append(text).append(", ").append(exception.getMessage());
          PrilaTroException prilaTroException = new PrilaTroException(message.ToString());
          throw prilaTroException;
        }
      }

      #endregion

      #region Methods

      /// <summary>
      /// Drops both references; evaluate afterwards fails because formula is null.
      /// </summary>
      public virtual void dispose()
      {
        this.name = null;
        this.formula = null;
      }

      /// <summary>
      /// Evaluates the formula, then lets the EvalResult produce the final value into the same
      /// value object.
      /// </summary>
      public FormulaValue evalValue(FormulaValue value)
      {
        EvalResult evalResult = this.evaluate(value);
        return evalResult.evalValue(value);
      }

      public EvalResult evaluate(FormulaValue value)
      {
        return this.formula.evaluate(value);
      }

      protected internal string GetName()
      {
        return this.name;
      }

      protected internal virtual void SetFormula(string text)
      {
        try
        {
          this.formula = FormulaParser.Parse(text);
        }
        catch (PrilaTroException exception)
        {
          StringBuffer message = new StringBuffer("Exception parsing named formula: ");
          message.append(this.name).append(", formula: ").append(text).append(", ").append(exception.getMessage());
          PrilaTroException prilaTroException = new PrilaTroException(message.ToString());
          throw prilaTroException;
        }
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
