/*
 * Describes one named encoder option: a description, a possible-values object, a default value and
 * a current value that starts equal to the default. Subclasses can override setValue and getValue
 * to validate or store typed values, as IntOption does. FormatOptionSetSupport indexes options by
 * getName.
 */
using com.ms.vjsharp.cor;
using com.ms.vjsharp.lang;
using System;
using System.ComponentModel;

namespace com.sun.jimi.core.options
{
	[JavaInterfaces("1;java/lang/Cloneable;")]
	public class FormatOption : System.ICloneable
	{
		[JavaFlags(4)]
		public string name;

		[JavaFlags(4)]
		public string description;

		[JavaFlags(4)]
		public object value;

		[JavaFlags(4)]
		public object possibleValues;

		[JavaFlags(4)]
		public object defaultValue;

		public FormatOption(string name, string description, object possibleValues, object defaultValue)
		{
			this.name = name;
			this.description = description;
			this.possibleValues = possibleValues;
			// Value and default start as the same reference; setValue later changes only value, so
			// getDefaultValue keeps the original.
			value = (this.defaultValue = defaultValue);
		}

		public virtual object getDefaultValue()
		{
			return defaultValue;
		}

		public virtual string getDescription()
		{
			return description;
		}

		public virtual string getName()
		{
			return name;
		}

		public virtual object getPossibleValues()
		{
			return possibleValues;
		}

		public virtual object getValue()
		{
			return value;
		}

		[JavaThrownExceptions("1;com/sun/jimi/core/options/OptionException;")]
		public virtual void parseValue(string text)
		{
			// By default the text is stored as given; subclasses that override setValue receive
			// the string and apply their own checks.
			setValue(text);
		}

		[JavaThrownExceptions("1;com/sun/jimi/core/options/OptionException;")]
		public virtual void setValue(object newValue)
		{
			value = newValue;
		}

		[JavaFlags(32768)]
		public override string ToString()
		{
			return ObjectImpl.jloToString(this);
		}

		[JavaFlags(32768)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public virtual object Clone()
		{
			// Makes a shallow copy: value, default and possible values stay shared with the
			// original.
			return MemberwiseClone();
		}
	}
}
