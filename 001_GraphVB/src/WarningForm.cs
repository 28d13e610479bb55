/*
 * Shows a fixed notice: a large red "Important!" heading above a longer red message saying that
 * ChartFX Lite must be installed to compile the sample. The layout is built entirely in
 * InitializeComponent, and the form has no event handlers or logic of its own.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace GraphVB
{
	public class WarningForm : System.Windows.Forms.Form
	{

        public WarningForm()
		{
			// Creates and places both labels; nothing else sets their text.
			InitializeComponent();
		}
        private System.Windows.Forms.Label _Label1;

		internal virtual System.Windows.Forms.Label Label1
		{
			get
			{
				return _Label1;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				if (_Label1 != null)
				{
				}
				_Label1 = value;
				if (_Label1 != null)
				{
				}
			}
		}

        private System.Windows.Forms.Label _Label2;

		internal virtual System.Windows.Forms.Label Label2
		{
			get
			{
				return _Label2;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				if (_Label2 != null)
				{
				}
				_Label2 = value;
				if (_Label2 != null)
				{
				}
			}
		}

        private System.ComponentModel.IContainer components;

		/// <summary>
		/// The form owns components and disposes it only on an explicit Dispose call, not during
		/// finalization, then lets the base class release the controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		//Required by the Windows Form Designer

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough()]private void InitializeComponent()
		{
            this.Label1 = new System.Windows.Forms.Label();
            this.Label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            this.Label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold);
            this.Label1.ForeColor = System.Drawing.Color.IndianRed;
            this.Label1.Location = new System.Drawing.Point(48, 80);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(400, 136);
            this.Label1.TabIndex = 0;
            this.Label1.Text = "You must install and register ChartFX Lite from http://www.ChartFX.com in order to compile this sample.  You may run the .exe in the bin\\Program directory without recompiling.";
            this.Label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Bold);
            this.Label2.ForeColor = System.Drawing.Color.IndianRed;
            this.Label2.Location = new System.Drawing.Point(136, 24);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(216, 32);
            this.Label2.TabIndex = 1;
            this.Label2.Text = "Important!";
            this.Label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(488, 237);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                        this.Label2,
                        this.Label1});
            this.Name = "WarningForm";
            this.Text = "WarningForm";
            this.ResumeLayout(false);
        }
    }
}
