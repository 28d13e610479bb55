/*
 * Base class for option sets that keep their options in an array, for ordered listing, and in a
 * Hashtable keyed by name, for lookup. A subclass must call initWithOptions before getOption or
 * getOptions is used.
 */
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using java.util;

namespace com.sun.jimi.core.options
{
	public abstract class FormatOptionSetSupport
	{
		[JavaFlags(4)]
		public Hashtable nameToOptionMap;

		[JavaFlags(4)]
		public FormatOption[] options;

		[JavaFlags(4)]
		public FormatOptionSetSupport()
		{}

		[JavaThrownExceptions("1;com/sun/jimi/core/options/OptionException;")]
		public virtual FormatOption getOption(string name)
		{
			// Unknown names throw OptionException instead of returning null.
			FormatOption option = (FormatOption)nameToOptionMap.get(name);
			if (option == null)
			{
				OptionException optionException = new OptionException("No such option.");
				throw optionException;
			}
			return option;
		}

		public virtual FormatOption[] getOptions()
		{
			return options;
		}

		[JavaFlags(4)]
		public virtual void initWithOptions(FormatOption[] optionArray)
		{
			// The caller's array itself is kept, and getOptions returns that same array.
			options = optionArray;
			nameToOptionMap = new Hashtable();
			for (int index = 0; index < optionArray.Length; index++)
			{
				// If two options share a name, the later one wins in the map while both stay in
				// the array.
				nameToOptionMap.put(optionArray[index].getName(), optionArray[index]);
			}
		}

		[JavaThrownExceptions("1;java/lang/CloneNotSupportedException;")]
		[JavaFlags(32772)]
		public virtual object MemberwiseClone()
		{
			ObjectImpl.clone(this);
			return base.MemberwiseClone();
		}

		[JavaFlags(32768)]
		public override string ToString()
		{
			return ObjectImpl.jloToString(this);
		}
	}
}
