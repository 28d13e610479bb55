namespace com.sun.jimi.core
{
	/// <summary>
	/// Builds encoders for one format.
	/// </summary>
	public interface JimiEncoderFactory
	{
		JimiEncoder createEncoder();
	}
}
