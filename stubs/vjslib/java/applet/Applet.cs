// Stand-in for the J# class library (vjslib): java.applet.Applet and AppletStub. An applet is a Panel whose
// parameters come from its stub (set by the host); without a stub every parameter is null.
namespace java.applet
{
	public interface AppletStub
	{
		java.net.URL getDocumentBase();
		string getParameter(string name);
	}

	public class Applet : java.awt.Panel
	{
		private AppletStub stub;

		public Applet()
		{
		}

		public void setStub(AppletStub stub) { this.stub = stub; }

		public virtual string getParameter(string name) { return stub == null ? null : stub.getParameter(name); }
		public virtual java.net.URL getDocumentBase() { return stub == null ? null : stub.getDocumentBase(); }

		public virtual java.awt.Image getImage(java.net.URL url) { return getToolkit().getImage(url); }

		/// <summary>The name is resolved against the URL (usually the document or code base).</summary>
		public virtual java.awt.Image getImage(java.net.URL url, string name)
		{
			try
			{
				return getImage(new java.net.URL(url, name));
			}
			catch (java.net.MalformedURLException)
			{
				return null;
			}
		}

		public virtual void init()
		{
		}

		public virtual void start()
		{
		}

		public virtual void stop()
		{
		}

		public virtual void destroy()
		{
		}
	}
}
