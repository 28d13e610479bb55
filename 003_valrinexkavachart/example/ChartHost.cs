using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace ChartHost
{
	/// <summary>
	/// Does an applet host's part and no more: creates the applet named on the command line, gives
	/// it the parameters of a text file and a folder as the base of its data URLs, calls init,
	/// paints it into a bitmap and saves a PNG. With "bean" it takes the server path instead:
	/// ChartImageBean with the parameters, drawn by JSharpRenderer and saved by saveChart.
	/// </summary>
	public static class Program
	{
		private const string Usage =
			"usage: ChartHost applet <class> <params.txt> <dataFolder> <width> <height> <out.png>\n" +
			"       ChartHost bean <params.txt> <dataFolder> <width> <height> <outDir> <file.png>\n" +
			"<class> is a class of valrinex.kavachart.applet, .finance or .contrib, or a full name.";

		public static int Main(string[] args)
		{
			if (args.Length == 7 && args[0] == "applet")
			{
				RenderApplet(args[1], ReadParameters(args[2]), args[3], int.Parse(args[4]), int.Parse(args[5]), args[6]);
				return 0;
			}
			if (args.Length == 7 && args[0] == "bean")
			{
				RenderBean(ReadParameters(args[1]), args[2], int.Parse(args[3]), int.Parse(args[4]), args[5], args[6]);
				return 0;
			}
			Console.Error.WriteLine(Usage);
			return 2;
		}

		/// <summary>"name=value" lines; blank lines and lines starting with # are skipped.</summary>
		public static Dictionary<string, string> ReadParameters(string file)
		{
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			foreach (string line in File.ReadAllLines(file))
			{
				string t = line.Trim();
				int eq = t.IndexOf('=');
				if (t.Length == 0 || t.StartsWith("#") || eq < 1)
					continue;
				parameters[t.Substring(0, eq).Trim()] = t.Substring(eq + 1).Trim();
			}
			return parameters;
		}

		/// <summary>The folder as a file: URL ending in a slash, so names resolve inside it.</summary>
		public static java.net.URL FolderURL(string folder)
		{
			string full = Path.GetFullPath(folder);
			if (!full.EndsWith(Path.DirectorySeparatorChar.ToString()))
				full += Path.DirectorySeparatorChar;
			return new java.net.URL(new Uri(full).AbsoluteUri);
		}

		public static java.applet.Applet CreateApplet(string className)
		{
			Type type = null;
			foreach (string ns in new[] { "", "valrinex.kavachart.applet.", "valrinex.kavachart.finance.", "valrinex.kavachart.contrib." })
				type = type ?? typeof(valrinex.kavachart.chart.Chart).Assembly.GetType(ns + className);
			if (type == null || !typeof(java.applet.Applet).IsAssignableFrom(type))
				throw new ArgumentException("no applet class " + className);
			return (java.applet.Applet) Activator.CreateInstance(type);
		}

		/// <summary>Creates the applet, gives it its stub and size, and calls init.</summary>
		public static java.applet.Applet InitApplet(string className, Dictionary<string, string> parameters, string dataFolder, int width, int height)
		{
			java.applet.Applet applet = CreateApplet(className);
			applet.setStub(new Stub(parameters, FolderURL(dataFolder)));
			applet.setSize(width, height);
			applet.init();
			return applet;
		}

		/// <summary>Paints the applet into a white bitmap of its size.</summary>
		public static Bitmap PaintApplet(java.applet.Applet applet)
		{
			java.awt.Dimension size = applet.getSize();
			Bitmap bitmap = new Bitmap(size.width, size.height);
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.Clear(Color.White);
				java.awt.Graphics jg = new valrinex.kavachart.contrib.JSharpGraphics(g);
				applet.paint(jg);
				jg.dispose();
			}
			return bitmap;
		}

		public static void RenderApplet(string className, Dictionary<string, string> parameters, string dataFolder, int width, int height, string png)
		{
			using (Bitmap bitmap = PaintApplet(InitApplet(className, parameters, dataFolder, width, height)))
				bitmap.Save(png, ImageFormat.Png);
			Console.WriteLine("wrote " + png);
		}

		/// <summary>The bean with the parameters and the data folder, initialised and sized.</summary>
		public static valrinex.kavachart.finance.ChartImageBean MakeBean(Dictionary<string, string> parameters, string dataFolder, int width, int height)
		{
			valrinex.kavachart.finance.ChartImageBean bean = new valrinex.kavachart.finance.ChartImageBean();
			bean.setBaseURL(FolderURL(dataFolder));
			foreach (KeyValuePair<string, string> p in parameters)
				bean.setProperty(p.Key, p.Value);
			bean.init();
			bean.getChart().resize(width, height);
			return bean;
		}

		public static void RenderBean(Dictionary<string, string> parameters, string dataFolder, int width, int height, string outDir, string fileName)
		{
			valrinex.kavachart.finance.ChartImageBean bean = MakeBean(parameters, dataFolder, width, height);
			valrinex.kavachart.contrib.JSharpRenderer renderer = new valrinex.kavachart.contrib.JSharpRenderer();
			renderer.draw(bean.getChart(), bean);
			renderer.saveChart(outDir, fileName);
			renderer.dispose();
			Console.WriteLine("wrote " + Path.Combine(outDir, fileName));
		}

		/// <summary>The applet's view of its page: the parameters, and the data folder as the
		/// document and code base.</summary>
		private sealed class Stub : java.applet.AppletStub
		{
			private readonly Dictionary<string, string> parameters;
			private readonly java.net.URL baseURL;

			public Stub(Dictionary<string, string> parameters, java.net.URL baseURL)
			{
				this.parameters = parameters;
				this.baseURL = baseURL;
			}

			public java.net.URL getDocumentBase() { return baseURL; }

			public string getParameter(string name)
			{
				string value;
				return parameters.TryGetValue(name, out value) ? value : null;
			}
		}
	}
}
