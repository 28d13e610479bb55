// Stand-in for the J# class library (vjslib): java.awt.image.ImageObserver.
namespace java.awt.image
{
	public interface ImageObserver
	{
	}
}
