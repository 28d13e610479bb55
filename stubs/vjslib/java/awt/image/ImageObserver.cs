// Stand-in for the J# class library (vjslib): java.awt.image.ImageObserver.
namespace java.awt.image
{
	public interface ImageObserver
	{
		bool imageUpdate(Image img, int infoflags, int x, int y, int width, int height);
	}
}
