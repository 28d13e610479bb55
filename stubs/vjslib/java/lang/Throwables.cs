// Stand-in for the J# class library (vjslib): java.lang's Throwable and the standard exceptions.
// As in J#, Throwable derives from global::System.Exception, so .NET catch clauses see Java's exceptions.
namespace java.lang
{
    public class Throwable : global::System.Exception
    {
        public Throwable() : base() { }
        public Throwable(string message) : base(message) { }
        public Throwable(string message, global::System.Exception cause) : base(message, cause) { }

        public virtual string getMessage() { return base.Message; }
        public virtual string getLocalizedMessage() { return getMessage(); }
        /// <summary>
        /// Only the ToString() line is written to standard error in this stub; Java's
        /// printStackTrace also prints one line per stack frame and any cause after it.
        /// </summary>
        public virtual void printStackTrace() { global::System.Console.Error.WriteLine(ToString()); }

        public override string Message { get { return getMessage(); } }

        public override string ToString()
        {
            string message = getLocalizedMessage();
            // FullName spells a nested type with '+', where Java's class name uses '$'.
            string name = GetType().FullName;
            return message != null ? name + ": " + message : name;
        }
    }

    public class Error : Throwable
    {
        public Error(string message) : base(message) { }
    }

    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
        public Exception(string message, global::System.Exception cause) : base(message, cause) { }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException() { }
        public RuntimeException(string message) : base(message) { }
    }

    public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException() { }
        public IllegalArgumentException(string message) : base(message) { }
    }

    public class NumberFormatException : IllegalArgumentException
    {
        public NumberFormatException(string message) : base(message) { }
    }

    public class NullPointerException : RuntimeException
    {
        public NullPointerException() { }
    }

    public class IndexOutOfBoundsException : RuntimeException
    {
        public IndexOutOfBoundsException(string message) : base(message) { }
    }

    public class ArrayIndexOutOfBoundsException : IndexOutOfBoundsException
    {
        public ArrayIndexOutOfBoundsException(string message) : base(message) { }
        public ArrayIndexOutOfBoundsException(int index) : base("Array index out of range: " + index) { }
    }

    public class StringIndexOutOfBoundsException : IndexOutOfBoundsException
    {
        public StringIndexOutOfBoundsException(int index) : base("String index out of range: " + index) { }
    }

    public class NegativeArraySizeException : RuntimeException
    {
        public NegativeArraySizeException() { }
    }

    public class InterruptedException : Exception
    {
        public InterruptedException() { }
    }

    public class ClassNotFoundException : Exception
    {
        public ClassNotFoundException(string message) : base(message) { }
    }

    public class InstantiationException : Exception
    {
        public InstantiationException(string message) : base(message) { }
    }

    public class IllegalAccessException : Exception
    {
        public IllegalAccessException() { }
    }
}
