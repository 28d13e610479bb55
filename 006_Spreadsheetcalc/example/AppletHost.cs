using System;
using System.Collections.Generic;

using Spreadsheet.calc;

namespace AppletHost
{
	/// <summary>
	/// Does what a browser does for PrilaTroApplet and no more: gives it a FileName parameter and the folder of the
	/// page as its document base, calls init, and then works the workbook through the applet's script adapter.
	/// Usage: AppletHost.exe WORKBOOK.kdc [INPUT VALUE RESULT], INPUT and RESULT being named cells.
	/// </summary>
	public static class Program
	{
		private sealed class Stub : java.applet.AppletStub
		{
			private readonly java.net.URL documentBase;
			private readonly Dictionary<string, string> parameters;

			public Stub(java.net.URL documentBase, Dictionary<string, string> parameters)
			{
				this.documentBase = documentBase;
				this.parameters = parameters;
			}

			public java.net.URL getDocumentBase() { return documentBase; }

			public string getParameter(string name)
			{
				string value;
				return parameters.TryGetValue(name, out value) ? value : null;
			}
		}

		public static int Main(string[] args)
		{
			if (args.Length != 1 && args.Length != 4)
			{
				Console.Error.WriteLine("usage: AppletHost.exe WORKBOOK.kdc [INPUT VALUE RESULT]");
				return 2;
			}
			string path = System.IO.Path.GetFullPath(args[0]);
			string folder = System.IO.Path.GetDirectoryName(path) + System.IO.Path.DirectorySeparatorChar;
			string fileName = System.IO.Path.GetFileName(path);

			// The page's folder is the document base; FileName is relative to it, as in <param name="FileName" ...>.
			PrilaTroApplet applet = new PrilaTroApplet();
			Dictionary<string, string> parameters = new Dictionary<string, string>();
			parameters["FileName"] = fileName;
			applet.setStub(new Stub(new java.net.URL(new Uri(folder).AbsoluteUri), parameters));
			applet.init();
			applet.start();
			if (applet.getCalcEngine() == null)
			{
				Console.Error.WriteLine("the applet could not load " + fileName + " from " + folder);
				return 1;
			}

			PrilaTroJSAdapter adapter = applet.getPrilaTroJSAdapter();
			Console.WriteLine("workbook: " + adapter.getWorkbookName() + " (" + fileName + ")");
			for (int i = 1; i <= adapter.getSheetCount(); i++)
				Console.WriteLine("sheet " + i + ": " + adapter.getSheetName(i));
			for (int i = 0; i < adapter.getNameCount(); i++)
				Console.WriteLine("name: " + adapter.getName(i));

			if (args.Length == 4)
			{
				Console.WriteLine(args[1] + " was " + adapter.getTextFromNamedCell(args[1]));
				adapter.setValueInNamedCell(args[1], args[2]);
				adapter.recalc();
				Console.WriteLine(args[1] + " set to " + adapter.getTextFromNamedCell(args[1]));
				Console.WriteLine(args[3] + " = " + adapter.getFormattedTextFromNamedCell(args[3]));
			}
			applet.stop();
			applet.destroy();
			return 0;
		}
	}
}
