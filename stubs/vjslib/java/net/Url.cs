// Stand-in for the J# class library (vjslib): java.net's URL and MalformedURLException. file: URLs open local
// files; other protocols are fetched through .NET's WebRequest.
using java.io;

namespace java.net
{
    public class MalformedURLException : IOException
    {
        public MalformedURLException(string message) : base(message) { }
    }

    public sealed class URL
    {
        private readonly global::System.Uri uri;

        public URL(string spec) : this(null, spec) { }
        public URL(URL context, string spec)
        {
            if (spec == null)
                throw new MalformedURLException("null");
            // Java's one-slash file form (File.toURL gives file:/tmp/x) is given the empty authority .NET needs.
            if (spec.StartsWith("file:/") && !spec.StartsWith("file://"))
                spec = "file://" + spec.Substring(5);
            global::System.Uri parsed;
            if (context != null ? !global::System.Uri.TryCreate(context.uri, spec, out parsed)
                : !global::System.Uri.TryCreate(spec, global::System.UriKind.Absolute, out parsed) || spec.IndexOf(':') < 2)
                throw new MalformedURLException("no protocol: " + spec);
            uri = parsed;
        }

        public string toExternalForm() { return uri.AbsoluteUri; }

        public InputStream openStream()
        {
            if (uri.IsFile)
                return new FileInputStream(uri.LocalPath);
            try
            {
                global::System.Net.WebResponse response = global::System.Net.WebRequest.Create(uri).GetResponse();
                return new InputStream.Wrapper(response.GetResponseStream());
            }
            catch (global::System.Net.WebException e)
            {
                throw new IOException(e.Message, e);
            }
        }

        /// <summary>
        /// Equality compares only the parsed System.Uri values and looks up no host name, unlike
        /// Java's URL.equals, which resolves both hosts to addresses.
        /// </summary>
        public override bool Equals(object o) { return o is URL && ((URL)o).uri.Equals(uri); }
        public override int GetHashCode() { return uri.GetHashCode(); }
        public override string ToString() { return toExternalForm(); }
    }
}
