/*
 * A user control that shows a spreadsheet engine's sheets as tabs along the bottom, one
 * GridTabPage per sheet. Setting the engine clears the old tabs, builds new ones named from the
 * engine, recalculates, and fills only the active sheet's grid. Changing tabs moves the engine's
 * active sheet and fills that grid.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections;
using PelnoTro.PrilaTro.Tools;

namespace PelnoTro.PrilaTro.Tools
{
	[ToolboxBitmap(typeof(DataGrid))]
	public class KDSpreadSheetControl : System.Windows.Forms.UserControl
	{
		private int			sheetCount;
		/// <summary>
		/// Entry i holds the engine's sheet i + 1, since the engine numbers sheets from 1.
		/// </summary>
		private GridTabPage []	tabPages;
		private System.Windows.Forms.TabControl bookTabCtrl;
		private ArrayList	dirtyVector = new ArrayList();
		
		
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private PrilaTroEngine kdcEngine;
		private	Color	formulaBackgroundColor;

		public KDSpreadSheetControl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		private void initSS()
		{
			int	counter;

			sheetCount = kdcEngine.SheetCount;
			tabPages = new GridTabPage[sheetCount];

			for(counter = 0; counter < sheetCount; counter++)
			{
				string	sheetName = kdcEngine.GetSheetName(counter + 1);

				tabPages[counter] = new GridTabPage(sheetName);
			}

			bookTabCtrl.Controls.AddRange(tabPages);
						
			// Recalculation runs before the grid is filled, so the first grid shows computed
			// values.
			kdcEngine.Recalc();

			initTable();
			Refresh();
		}
		
		private	void	initTable()
		{
			// With ActiveSheetIndex 1 this takes tabPages[0].
			GridTabPage		aTabPage = tabPages[kdcEngine.ActiveSheetIndex - 1];

			aTabPage.InitGridTab(kdcEngine, kdcEngine.ActiveSheetIndex);
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.bookTabCtrl = new System.Windows.Forms.TabControl();
			this.kdcEngine = new PrilaTroEngine();
			this.SuspendLayout();
			// 
			// bookTabCtrl
			// 
			this.bookTabCtrl.Alignment = System.Windows.Forms.TabAlignment.Bottom;
			this.bookTabCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.bookTabCtrl.Name = "bookTabCtrl";
			this.bookTabCtrl.SelectedIndex = 0;
			this.bookTabCtrl.Size = new System.Drawing.Size(300, 200);
			this.bookTabCtrl.TabIndex = 1;
			this.bookTabCtrl.SelectedIndexChanged += new System.EventHandler(this.bookTabCtrl_SelectedIndexChanged);
			// 
			// kdcEngine
			// 
			this.kdcEngine.ActiveSheetIndex = -2147483648;
			this.kdcEngine.ActiveSheetName = null;
			this.kdcEngine.FileName = null;
			// 
			// KDSpreadSheetControl
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.bookTabCtrl});
			this.Name = "KDSpreadSheetControl";
			this.Size = new System.Drawing.Size(300, 200);
			this.ResumeLayout(false);

		}
		#endregion

		public void Clear()
		{
			// With the engine null, any tab change raised while pages are removed skips initTable.
			kdcEngine = null;
			// Focus leaves the grids first: Mono's TabControl moves focus out of a removed page
			// before it drops that page's selection, and then fails reading the old page.
			if (tabPages != null)
				ActiveControl = bookTabCtrl;
			bookTabCtrl.Controls.Clear();
			tabPages = null;
		}
		
		public void Recalc()
		{
			kdcEngine.Recalc();
			// Needs an engine already assigned; only the active sheet's grid is updated.
			tabPages[kdcEngine.ActiveSheetIndex - 1].updateDataSet(false);
			Refresh();
		}

		[Description("The PrilaTroEngine associated with the SpreadSheetControl.")]
		public PrilaTroEngine PrilaTroEngine 
		{
			set
			{
				// The old pages are removed first, so tabs from two engines never mix.
				Clear();
				kdcEngine = value;
				initSS();
			}
			
			get{ return kdcEngine;}
		}

		[Description("Background color for cells which contain formulas.")]
		[DefaultValue("Color.LightGray")]
		public	Color	 FormulaBackgroundColor
		{
			set{ formulaBackgroundColor = value;}
			get{ return formulaBackgroundColor;}
		}

		private void bookTabCtrl_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(kdcEngine != null)
			{
				// Tab positions count from 0 and sheets from 1, so the third tab, index 2, selects
				// sheet 3.
				kdcEngine.ActiveSheetIndex = bookTabCtrl.SelectedIndex + 1;
				initTable();
			}
		}
	}
}
