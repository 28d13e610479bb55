/*
 * A FormatOption for integer values with an inclusive range. The integer is kept in intValue
 * rather than in the inherited value field, so getValue builds a new Integer on each call.
 * setValue accepts any java.lang.Number and narrows it with intValue before checking the range.
 */
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using java.lang;

namespace com.sun.jimi.core.options
{
	public class IntOption : FormatOption
	{
		[JavaFlags(4)]
		public int intValue;

		[JavaFlags(4)]
		public bool bounded;

		[JavaFlags(4)]
		public int min;

		[JavaFlags(4)]
		public int max;

		[JavaFlags(8)]
		public static Class cachedClass;

		[JavaFlags(8)]
		public static Class classForName(string className)
		{
			try
			{
				// Converts a checked ClassNotFoundException into a NoClassDefFoundError carrying
				// the same message.
				return Class.forName(className);
			}
			catch (ClassNotFoundException ex)
			{
				NoClassDefFoundError noClassDefFoundError = new NoClassDefFoundError(((java.lang.Throwable)ex).getMessage());
				throw noClassDefFoundError;
			}
		}

		public IntOption(string name, string description, int defaultValue, int minimum, int maximum) : base(name, description, null, new Integer(defaultValue))
		{
			intValue = defaultValue;
			// The constructor always sets bounded, so every IntOption built here enforces min and
			// max; the default itself is not range-checked.
			bounded = true;
			min = minimum;
			max = maximum;
		}

		public virtual int getIntValue()
		{
			return intValue;
		}

		public override object getValue()
		{
			return new Integer(intValue);
		}

		[JavaThrownExceptions("1;com/sun/jimi/core/options/OptionException;")]
		public virtual void setIntValue(int newValue)
		{
			// Both ends are inclusive: with min 0 and max 100, 100 is accepted, while 101 throws
			// and leaves intValue unchanged.
			if (bounded && (newValue < min || newValue > max))
			{
				OptionException optionException = new OptionException("Value out of bounds.");
				throw optionException;
			}
			intValue = newValue;
		}

		[JavaThrownExceptions("1;com/sun/jimi/core/options/OptionException;")]
		public override void setValue(object newValue)
		{
			if (newValue is Number)
			{
				// A Double of 7.9 becomes 7 through intValue before the bounds check.
				setIntValue(((Number)newValue).intValue());
			}
			else
			{
				OptionException optionException = new OptionException("Invalid option: " + (newValue ?? "null"));
				throw optionException;
			}
		}
	}
}
