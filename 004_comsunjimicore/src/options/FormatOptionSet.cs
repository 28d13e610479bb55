using com.ms.vjsharp.cor;

namespace com.sun.jimi.core.options
{
	/// <summary>
	/// A set of format options, looked up by name.
	/// </summary>
	public interface FormatOptionSet
	{
		[JavaThrownExceptions("1;com/sun/jimi/core/options/OptionException;")]
		FormatOption getOption(string name);

		FormatOption[] getOptions();
	}
}
