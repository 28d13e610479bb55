/*
 * Shows a chart of two series whose values come from a PrilaTroEngine, with a scroll bar that
 * feeds one input back into it. On load the form points the engine at its file, reads the named
 * cell SliderValue into the scroll bar and label, takes the series legends from named cells, and
 * draws. Each scroll writes the new position into SliderValue and calls DrawGraphs again, which
 * reads the Y1Values and Y2Values ranges back from the engine. The slider position is the cell
 * value itself, and the label shows it divided by 100.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using SoftwareFX.ChartFX.Lite;

namespace GraphVB
{
	public class Form1 : System.Windows.Forms.Form
	{

		public Form1()
		{
            // The handler is attached before the controls exist, but Load only fires once the form
            // is shown, after InitializeComponent has created every control it uses.
            Load += new System.EventHandler(Form1_Load);

			InitializeComponent();
		}

		/// <summary>
		/// Windows Forms needs a single-threaded apartment on the thread that runs the message
		/// loop.
		/// </summary>
		[System.STAThread()]
		public static void Main()
		{
			System.Windows.Forms.Application.Run(new Form1());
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

        private System.Windows.Forms.PrintDialog _PrintDialog1;

		internal virtual System.Windows.Forms.PrintDialog PrintDialog1
		{
			get
			{
				return _PrintDialog1;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				if (_PrintDialog1 != null)
				{
				}
				_PrintDialog1 = value;
				if (_PrintDialog1 != null)
				{
				}
			}
		}

        private PelnoTro.PrilaTro.PrilaTroEngine _PrilaTroEngine1;

		internal virtual PelnoTro.PrilaTro.PrilaTroEngine PrilaTroEngine1
		{
			get
			{
				return _PrilaTroEngine1;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				if (_PrilaTroEngine1 != null)
				{
				}
				_PrilaTroEngine1 = value;
				if (_PrilaTroEngine1 != null)
				{
				}
			}
		}

        private SoftwareFX.ChartFX.Lite.Chart _Chart1;

		internal virtual SoftwareFX.ChartFX.Lite.Chart Chart1
		{
			get
			{
				return _Chart1;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				if (_Chart1 != null)
				{
				}
				_Chart1 = value;
				if (_Chart1 != null)
				{
				}
			}
		}

        private System.Windows.Forms.HScrollBar _HScrollBar1;

		internal virtual System.Windows.Forms.HScrollBar HScrollBar1
		{
			get
			{
				return _HScrollBar1;
			}
			// Synchronized makes each setter lock on the form instance while it runs.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				// The Scroll handler is moved from the old bar to the new one, so replacing the
				// control keeps slider input redrawing the chart.
				if (_HScrollBar1 != null)
				{
					_HScrollBar1.Scroll -= new System.Windows.Forms.ScrollEventHandler(HScrollBar1_Scroll);
				}
				_HScrollBar1 = value;
				if (_HScrollBar1 != null)
				{
					_HScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(HScrollBar1_Scroll);
				}
			}
		}

		private System.ComponentModel.IContainer components;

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
            this.PrilaTroEngine1 = new PelnoTro.PrilaTro.PrilaTroEngine();
            this.Chart1 = new SoftwareFX.ChartFX.Lite.Chart();
            this.HScrollBar1 = new System.Windows.Forms.HScrollBar();
            this.Label1 = new System.Windows.Forms.Label();
            this.PrintDialog1 = new System.Windows.Forms.PrintDialog();
            this.SuspendLayout();
            // PrilaTroEngine1
            // 
            this.PrilaTroEngine1.ActiveSheetIndex = System.Int32.MinValue;
            this.PrilaTroEngine1.ActiveSheetName = null;
            this.PrilaTroEngine1.FileName = null;
            // Chart1
            this.Chart1.Location = new System.Drawing.Point(16, 16);
            this.Chart1.Name = "Chart1";
            this.Chart1.Size = new System.Drawing.Size(432, 272);
            this.Chart1.TabIndex = 0;
            this.Chart1.ToolBar = true;
            // HScrollBar1
            //
            this.HScrollBar1.Location = new System.Drawing.Point(120, 320);
            this.HScrollBar1.Name = "HScrollBar1";
            this.HScrollBar1.Size = new System.Drawing.Size(264, 16);
            this.HScrollBar1.TabIndex = 1;
            // Label1
            //
            this.Label1.Location = new System.Drawing.Point(48, 320);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(56, 16);
            this.Label1.TabIndex = 2;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(472, 357);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                            this.HScrollBar1});
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                            this.Label1});
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                            this.Chart1});
            this.Name = "Form1";
            this.Text = "Form1";
            this.ResumeLayout(false);
        }

        private void Form1_Load(System.Object sender, System.EventArgs e)
        {
            // The file name must be set before any named cell is read.
            PrilaTroEngine1.FileName = "Graphs.kdc";
            // Slider Values
            double dValue = PrilaTroEngine1.GetNumberFromNamedCell("SliderValue");
            // A cell value of 250 shows as "2.5".
            Label1.Text = ( Convert.ToString( dValue / 100.0));
            // The value must lie between the bar's Minimum and Maximum, which InitializeComponent
            // leaves at 0 and 100; otherwise the assignment throws. Setting Value from code does
            // not raise Scroll, so no write-back happens here.
            HScrollBar1.Value = System.Convert.ToInt32(System.Math.Round(dValue));
            // Series legends
            Chart1.SerLeg[0] = PrilaTroEngine1.GetTextFromNamedCell("Y1Label");
            Chart1.SerLeg[1] = PrilaTroEngine1.GetTextFromNamedCell("Y2Label");
            DrawGraphs();
        }

        private void HScrollBar1_Scroll(System.Object sender, System.Windows.Forms.ScrollEventArgs e)
        {
            // The cell is written before DrawGraphs so that the ranges it reads reflect the new
            // input.
            PrilaTroEngine1.SetNumberInNamedCell("SliderValue", e.NewValue);
            // Dividing by a decimal keeps the label exact: position 37 shows "0.37".
            Label1.Text = ( Convert.ToString( e.NewValue / 100m));

            DrawGraphs();
        }
        public void DrawGraphs()
        {
            // Sets up two series of 10 points each, series 0 and series 1.
            Chart1.OpenData(SoftwareFX.ChartFX.Lite.COD.Values, 2, 10);

            double[] adXAxisValues = PrilaTroEngine1.GetNumberArrayFrom1DRange("Y1Values");
            double[] adYAxisValues = PrilaTroEngine1.GetNumberArrayFrom1DRange("Y2Values");


            // The loop length comes from the Y1 array, and the same index reads the Y2 array, so
            // both ranges are expected to hold the same count, at most the 10 points set up above.
            for (int i = 0; i <= adXAxisValues.Length - 1; i++)
            {
                Chart1.Value[0, i] = adXAxisValues[i];
                Chart1.Value[1, i] = adYAxisValues[i];
            }
            // The axis scale is recomputed only after every value has been written.
            Chart1.RecalcScale();
        }
    }
}
