/*
 * Calls a user-defined function through the shared static UserFunctionLib. It turns the evaluated
 * arguments into plain objects and turns the returned object back into a calculation value.
 * Arguments are collected in order with AddArgument. EvaluateDotNetFunction then evaluates each
 * one against its own slot of a CellPool and converts it by type. It looks up the function's
 * Descriptor in the workbook's formatList and writes the outcome or an error into the given
 * context, which it returns.
 */
using System;
using com.ms.vjsharp.lang;
namespace Spreadsheet.calc
{
    internal partial class UserFunctionCall : IEvaluator
    {
        protected internal int Arity;

        protected internal IEvaluator[] Arguments;

        private int argumentCount;

        protected internal Workbook Workbook;

        private static IExtendedFormula extendedFormula;

        /// <summary>
        /// This field is static and shared by every instance; while it is null, every call ends
        /// with a NotAvailable error.
        /// </summary>
        public static IDotNetUserDefinedFunctionLib UserFunctionLib;

        public UserFunctionCall(int num, Workbook node)
        {
            // The array holds 30 arguments, and AddArgument does not check bounds, so a
            // thirty-first call throws IndexOutOfRangeException.
            Arguments = new IEvaluator[30];
            argumentCount = 0;
            Arity = num;
            Workbook = node;
        }

        protected internal void AddArgument(IEvaluator impl)
        {
            Arguments[argumentCount] = impl;
            argumentCount++;
        }

        public virtual void dispose()
        {
            Arguments = null;
            Workbook = null;
        }

        /// <summary>
        /// Resolves through evaluate, then evaluates the resulting Reference against the same
        /// context.
        /// </summary>
        public CalcValue evalValue(CalcValue context)
        {
            Reference reference = evaluate(context);
            return reference.evalValue(context);
        }

        private CalcValue EvaluateDotNetFunction(CalcValue context, int num, CellPool range, int num2)
        {
            int count = argumentCount;
            object[] array = new object[count];
            if (UserFunctionLib == null)
            {
                java.lang.System.@out.println("DotNet User Defined Formulas are not available in Java");
                context.SetError(FormulaError.NotAvailable);
                return context;
            }
            try
            {
                int length = Arguments.Length;
                int index = 0;
                // The loop runs over all 30 slots but converts only the first argumentCount
                // entries; argument i is evaluated with pool slot num2 + i as its context.
                while (index < length)
                {
                    if (index < argumentCount)
                    {
                        Reference reference = Arguments[index].evaluate(range.ItemAt(num2 + index));
                        // Ranges pass through unchanged. A CalcValue is unpacked: type 1 becomes
                        // null, while types 2, 4 and 8 are boxed as number, text and boolean. A
                        // Cell throws, and any other reference leaves its slot null.
                        if (reference is Range)
                        {
                            array[index] = (Range)reference;
                        }
                        else
                        {
                            if (reference is CalcValue)
                            {
                                CalcValue value = (CalcValue)reference;
                                switch (value.GetValueType())
                                {
                                    case 1:
                                        array[index] = null;
                                        break;
                                    case 2:
                                        array[index] = new java.lang.Double(value.AsNumber());
                                        break;
                                    case 4:
                                        array[index] = StringImpl.createString(value.AsText());
                                        break;
                                    case 8:
                                        array[index] = new java.lang.Boolean(value.AsBool());
                                        break;
                                    case 16:
                                        // An error argument sets the error on context and the
                                        // call does not go ahead.
                                        context.SetError(value.GetError());
                                        return context;
                                }
                            }
                            else
                            {
                                if (reference is Cell)
                                {
                                    java.lang.StringBuffer stringBuffer = new java.lang.StringBuffer("Unsupported UDF parm type Cell:");
                                    PrilaTroException prilaTroException = new PrilaTroException(stringBuffer.append(reference).ToString());
                                    throw prilaTroException;
                                }
                            }
                        }
                    }
                    index++;
                }
                // num indexes the workbook's formatList, whose entry supplies the name,
                // description and details passed along with the arguments.
                Descriptor descriptor = (Descriptor)Workbook.formatList.Get(num);
                object obj = UserFunctionLib.evaluate(descriptor.name, descriptor.description, descriptor.details, array);
                // A Double result becomes a number unless it is NaN, which gives a ValueError; a
                // string becomes text; null or any other type gives a ValueError.
                if (obj is java.lang.Double)
                {
                    double num5 = ((java.lang.Double)obj).doubleValue();
                    if (double.IsNaN(num5))
                    {
                        context.SetError(FormulaError.ValueError);
                    }
                    else
                    {
                        context.SetNumber(num5);
                    }
                }
                else
                {
                    if (obj is string)
                    {
                        string text = (string)obj;
                        context.SetText(text);
                    }
                    else
                    {
                        context.SetError(FormulaError.ValueError);
                    }
                }
            }
            catch (FormulaError error)
            {
                // A FormulaError thrown while converting arguments or calling the library is
                // stored on context instead of propagating.
                context.SetError(error);
            }
            // context serves as both the input slot and the result, so callers read the outcome
            // from the object they passed in.
            return context;
        }

        private CalcValue EvaluateExtendedFunction(CalcValue context, int num, CellPool range, int num2)
        {
            return null;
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
