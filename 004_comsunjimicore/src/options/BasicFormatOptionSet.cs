using com.ms.vjsharp.cor;

namespace com.sun.jimi.core.options
{
	/// <summary>
	/// An option set over the options it is given; without any it is empty.
	/// </summary>
	[JavaInterfaces("1;com/sun/jimi/core/options/FormatOptionSet;")]
	public class BasicFormatOptionSet : FormatOptionSetSupport, FormatOptionSet
	{
		public BasicFormatOptionSet() : this(new FormatOption[0])
		{}

		public BasicFormatOptionSet(FormatOption[] optionArray)
		{
			initWithOptions(optionArray);
		}
	}
}
