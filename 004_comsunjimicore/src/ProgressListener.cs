namespace com.sun.jimi.core
{
	/// <summary>
	/// Told by an encoder when encoding starts, how far it has got (in percent) and when it is done.
	/// </summary>
	public interface ProgressListener
	{
		void setStarted();

		void setProgress(int percent);

		void setFinished();
	}
}
