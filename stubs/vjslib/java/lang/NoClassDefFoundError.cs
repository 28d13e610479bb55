// Stand-in for the J# class library (vjslib): java.lang.NoClassDefFoundError.
namespace java.lang
{
    public class NoClassDefFoundError : Error
    {
        public NoClassDefFoundError(string message) : base(message) { }
    }
}
