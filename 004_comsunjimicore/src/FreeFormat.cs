namespace com.sun.jimi.core
{
	/// <summary>
	/// Marks an encoder factory whose format may be saved in limited mode.
	/// </summary>
	public interface FreeFormat
	{
	}
}
