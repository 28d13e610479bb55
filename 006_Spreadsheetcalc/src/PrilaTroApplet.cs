/*
 * Applet that holds a calculation engine, hands it to script adapters and can open a spreadsheet
 * viewer on it. init loads the engine named by the FileName parameter, and each adapter wraps the
 * engine current when it was built.
 */
namespace Spreadsheet.calc
{
	using System;
	
	public partial class PrilaTroApplet : java.applet.Applet
	{
		private PrilaTroJSAdapter adapter;
		private CalcEngine calcEngine;
		public PrilaTroApplet()
		{
		}
		
		/// <summary>
		/// Drops both references, so a later getPrilaTroJSAdapter builds a new adapter around a
		/// null engine.
		/// </summary>
		public override void destroy()
		{
			this.calcEngine = null;
			this.adapter = null;
		}
		
		public virtual void displayKDSpreadSheet()
		{
			ISheetViewer sv;
			PrilaTroException e;
			if (this.calcEngine == null)
			{
				e = new PrilaTroException("Calculation engine not loaded.");
				throw e;
			}
			// The viewer class is found by name at run time, so a missing or unusable class
			// surfaces as a PrilaTroException; the viewer is parented on the nearest enclosing
			// Frame.
			try
			{
				sv = (ISheetViewer) java.lang.Class.forName("belnotix.calc.tools.SpreadSheetPanel").newInstance();
				sv.displayKDSheetViewer(PrilaTroApplet.FindFrame(this), this.calcEngine);
			}
			catch (java.lang.ClassNotFoundException c)
			{
				c.printStackTrace();
				e = new PrilaTroException("Error displaying SpreadSheet, please include the prilaTroTools.jar in the classpath.");
				throw e;
			}
			catch (java.lang.InstantiationException)
			{
				e = new PrilaTroException("Error instantiating SpreadSheet, please include the prilaTroTools.jar in the classpath.");
				throw e;
			}
			catch (java.lang.IllegalAccessException)
			{
				e = new PrilaTroException("Error accessing SpreadSheet, please include the prilaTroTools.jar in the classpath.");
				throw e;
			}
		}
		
		public virtual CalcEngine getCalcEngine()
		{
			return this.calcEngine;
		}
		
		/// <summary>
		/// Walks up the parent chain until it finds a Frame, returning null if it reaches the top
		/// without one.
		/// </summary>
		protected internal static java.awt.Frame FindFrame(java.awt.Component c)
		{
			if (c == null)
			{
				return null;
			}
			if (c is java.awt.Frame)
			{
				return (java.awt.Frame) c;
			}
			return PrilaTroApplet.FindFrame(c.getParent());
		}
		
		/// <summary>
		/// Built once and reused, so it keeps the engine present at the first call.
		/// </summary>
		public virtual PrilaTroJSAdapter getPrilaTroJSAdapter()
		{
			if (this.adapter == null)
			{
				this.adapter = new PrilaTroJSAdapter(this.calcEngine);
			}
			return this.adapter;
		}
		
		public virtual PrilaTroJSAdapter getNewPrilaTroJSAdapter(System.String fileName)
		{
			// Replaces the applet's engine; the cached adapter from getPrilaTroJSAdapter still
			// refers to the previous one.
			this.calcEngine = this.LoadEngine(fileName);
			PrilaTroJSAdapter jsAdapter;
			// A failed load is only logged; the returned adapter still wraps the null engine.
			if (this.calcEngine == null)
			{
				System.Console.Out.WriteLine(new System.Text.StringBuilder("Error loading: ").Append(fileName).ToString());
			}
			jsAdapter = new PrilaTroJSAdapter(this.calcEngine);
			return jsAdapter;
		}
		
		/// <summary>
		/// Runs with a null layout at zero size; without a FileName parameter no engine is loaded,
		/// and displayKDSpreadSheet then throws.
		/// </summary>
		public override void init()
		{
			System.Console.Out.WriteLine("Applet Started");
			this.setLayout(null);
			this.setSize(0, 0);
			System.String fileName = this.getParameter("FileName");
			if (fileName != null)
			{
				this.calcEngine = this.LoadEngine(fileName);
			}
		}
	}
}
