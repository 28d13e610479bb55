using com.ms.vjsharp.cor;

using java.io;

namespace com.sun.jimi.core
{
	/// <summary>
	/// Writes images to a stream in one format, reporting to a progress listener when one is set.
	/// </summary>
	public abstract class JimiEncoder
	{
		[JavaFlags(4)]
		public ProgressListener listener;

		public virtual void setProgressListener(ProgressListener progressListener)
		{
			listener = progressListener;
		}

		[JavaThrownExceptions("1;com/sun/jimi/core/JimiException;")]
		public abstract void encodeImages(JimiImageEnumeration images, OutputStream output);
	}
}
