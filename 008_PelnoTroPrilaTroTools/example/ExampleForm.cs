/*
 * Shows a workbook in a spreadsheet control with a Recalc button docked beneath it. The
 * constructor lays out both controls, then gives the control an engine whose FileName is
 * TestBook.kdc in the executable's folder. Clicking the button asks the control to recalculate.
 */
using System;
using System.IO;
using System.Windows.Forms;
using PelnoTro.PrilaTro;
using PelnoTro.PrilaTro.Tools;

namespace PelnoTro.PrilaTro.Tools.Example
{
	/// <summary>
	/// Shows TestBook.kdc (beside the exe) in a KDSpreadSheetControl, with a button that recalculates it.
	/// </summary>
	public class ExampleForm : Form
	{
		private KDSpreadSheetControl	spreadSheet;
		private Button		recalcBtn;

		public ExampleForm()
		{
			spreadSheet = new KDSpreadSheetControl();
			spreadSheet.Dock = DockStyle.Fill;
			spreadSheet.FormulaBackgroundColor = System.Drawing.Color.LightGray;
			recalcBtn = new Button();
			recalcBtn.Text = "Recalc";
			recalcBtn.Dock = DockStyle.Bottom;
			recalcBtn.Click += new EventHandler(recalcBtn_Click);
			Controls.Add(spreadSheet);
			Controls.Add(recalcBtn);
			ClientSize = new System.Drawing.Size(600, 400);
			Text = "KDSpreadSheetControl example";

			PrilaTroEngine engine = new PrilaTroEngine();
			// The path is built from the assembly's location rather than the working directory, so
			// the book is found wherever the program is started from.
			engine.FileName = Path.Combine(Path.GetDirectoryName(typeof(ExampleForm).Assembly.Location), "TestBook.kdc");
			spreadSheet.PrilaTroEngine = engine;
		}

		private void recalcBtn_Click(object sender, EventArgs e)
		{
			spreadSheet.Recalc();
		}

		/// <summary>
		/// Windows Forms needs a single-threaded apartment on its UI thread.
		/// </summary>
		[STAThread]
		public static void Main()
		{
			Application.Run(new ExampleForm());
		}
	}
}
