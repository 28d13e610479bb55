using com.sun.jimi.core.options;

using java.awt.image;

namespace com.sun.jimi.core
{
	/// <summary>
	/// An image JIMI can read or write: its pixels come from a producer, and it carries the format options
	/// used when it is saved.
	/// </summary>
	public interface JimiImage
	{
		ImageProducer getImageProducer();

		void setOptions(FormatOptionSet options);
	}
}
