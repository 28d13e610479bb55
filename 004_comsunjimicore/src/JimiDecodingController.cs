namespace com.sun.jimi.core
{
	/// <summary>
	/// Controls the decoding of one image; a decoder hands one out for each image it starts.
	/// </summary>
	public abstract class JimiDecodingController
	{
	}
}
