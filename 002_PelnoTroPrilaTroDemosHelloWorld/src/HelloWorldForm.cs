/*
 * Builds a fixed-size Windows Forms window whose labels show values read from a PrilaTroEngine set
 * to the HelloWorld.kdc file and Sheet1. The constructor hooks Load, then builds the controls; on
 * Load, the title and both value labels are filled from named cells. Each button click reads the
 * click-count cell, adds one, writes it back, then shows the new count and re-reads the message
 * cell.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using PelnoTro.PrilaTro;

namespace PelnoTro.PrilaTro.Demos.HelloWorld
{
	public class HelloWorldForm : Form
	{

		//Form overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;

		private Label _kdcTextLbl;
		private Button _incrementBtn;
		private PrilaTroEngine _myCalcEngine;
		private Label _numLbl;
		private Label _textLbl;
		private Label _kdcNumLbl;

		internal virtual Label kdcTextLbl
		{
			get
			{
				return _kdcTextLbl;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_kdcTextLbl != null)
				{
				}
				_kdcTextLbl = value;
				if (_kdcTextLbl != null)
				{
				}
			}
		}
		internal virtual Button incrementBtn
		{
			get
			{
				return _incrementBtn;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// Detaching from the old button keeps a replaced button from still running the
				// click handler; assigning the button in InitializeComponent is what wires the
				// click.
				if (_incrementBtn != null)
				{
					_incrementBtn.Click -= incrementBtn_Click;
				}
				_incrementBtn = value;
				if (_incrementBtn != null)
				{
					_incrementBtn.Click += incrementBtn_Click;
				}
			}
		}
		internal virtual PrilaTroEngine myCalcEngine
		{
			get
			{
				return _myCalcEngine;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_myCalcEngine != null)
				{
				}
				_myCalcEngine = value;
				if (_myCalcEngine != null)
				{
				}
			}
		}

		/// <summary>
		/// Windows Forms needs a single-threaded apartment on the UI thread.
		/// </summary>
		[STAThread()]
		public static void Main()
		{
			Application.Run(new HelloWorldForm());
		}

		internal virtual Label numLbl
		{
			get
			{
				return _numLbl;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_numLbl != null)
				{
				}
				_numLbl = value;
				if (_numLbl != null)
				{
				}
			}
		}
		internal virtual Label textLbl
		{
			get
			{
				return _textLbl;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_textLbl != null)
				{
				}
				_textLbl = value;
				if (_textLbl != null)
				{
				}
			}
		}

		internal virtual Label kdcNumLbl
		{
			get
			{
				return _kdcNumLbl;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				if (_kdcNumLbl != null)
				{
				}
				_kdcNumLbl = value;
				if (_kdcNumLbl != null)
				{
				}
			}
		}
		public HelloWorldForm()
		{
			Load += HelloWorldForm_Load;
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			//Get Objects
			this.incrementBtn = new System.Windows.Forms.Button();
			this.kdcTextLbl = new System.Windows.Forms.Label();
			this.numLbl = new System.Windows.Forms.Label();
			this.textLbl = new System.Windows.Forms.Label();
			this.kdcNumLbl = new System.Windows.Forms.Label();
			this.myCalcEngine = new PelnoTro.PrilaTro.PrilaTroEngine();
			//Suspend Layout
			this.SuspendLayout();
			//Define Increment Button
			this.incrementBtn.Location = new System.Drawing.Point(40, 80);
			this.incrementBtn.Name = "incrementBtn";
			this.incrementBtn.Size = new System.Drawing.Size(112, 32);
			this.incrementBtn.TabIndex = 0;
			this.incrementBtn.Text = "Increment Number in PrilaTro";
			//Define KDC Text Label
			this.kdcTextLbl.Location = new System.Drawing.Point(176, 48);
			this.kdcTextLbl.Name = "kdcTextLbl";
			this.kdcTextLbl.Size = new System.Drawing.Size(112, 16);
			this.kdcTextLbl.TabIndex = 1;
			//Define Number Label
			this.numLbl.Location = new System.Drawing.Point(40, 136);
			this.numLbl.Name = "numLbl";
			this.numLbl.Size = new System.Drawing.Size(120, 16);
			this.numLbl.TabIndex = 2;
			this.numLbl.Text = "Number from PrilaTro:";
			//Define Text Label
			this.textLbl.Location = new System.Drawing.Point(40, 48);
			this.textLbl.Name = "textLbl";
			this.textLbl.Size = new System.Drawing.Size(96, 16);
			this.textLbl.TabIndex = 3;
			this.textLbl.Text = "Text from PrilaTro:";
			//Define KDC Number label
			this.kdcNumLbl.Location = new System.Drawing.Point(176, 136);
			this.kdcNumLbl.Name = "kdcNumLbl";
			this.kdcNumLbl.Size = new System.Drawing.Size(64, 16);
			this.kdcNumLbl.TabIndex = 4;
			//Define PrilaTro
			this.myCalcEngine.ActiveSheetName = "Sheet1";
			this.myCalcEngine.FileName = "HelloWorld.kdc";
			//Define form
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(328, 197);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
		 this.kdcNumLbl,
		 this.textLbl,
		 this.numLbl,
		 this.kdcTextLbl,
		 this.incrementBtn});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "HelloWorldForm";
			this.Text = "Title";
			//Resume Layout
			this.ResumeLayout(false);
		}

		private void incrementBtn_Click(object sender, System.EventArgs e)
		{
			// Math.Round rounds halves to even, so a stored 2.5 becomes 3.5 and then 4; checked
			// throws OverflowException if the rounded value leaves the int range.
			int numVal = checked((int)Math.Round(myCalcEngine.GetNumberFromNamedCell("IN_ClickCount") + 1));
			myCalcEngine.SetNumberInNamedCell("IN_ClickCount", numVal);
			kdcNumLbl.Text = Convert.ToString(numVal);
			kdcTextLbl.Text = myCalcEngine.GetTextFromNamedCell("OUT_TxtMsg");
		}

		private void HelloWorldForm_Load(object sender, System.EventArgs e)
		{
			this.Text = myCalcEngine.GetTextFromNamedCell("Const_TxtMsg");
			// The count is shown here as the unrounded double, so a fractional stored value
			// appears as is until the first click.
			kdcNumLbl.Text = Convert.ToString(myCalcEngine.GetNumberFromNamedCell("IN_ClickCount"));
			kdcTextLbl.Text = myCalcEngine.GetTextFromNamedCell("OUT_TxtMsg");
		}
	}
}
