using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace PelnoTro.PrilaTro.Samples
{
	/// <summary>
	/// Summary description for WebForm1.
	/// </summary>
	public class WebForm1 : System.Web.UI.Page
	{
		protected System.Web.UI.WebControls.DataGrid DataGrid1;
		protected PelnoTro.PrilaTro.PrilaTroEngine calcEngine1;
		protected PelnoTro.PrilaTro.PrilaTroDataAdapter prilaTroDataAdapter1;
		protected System.Data.DataSet dataSet1;
	
		#region Web Form Designer generated code

		protected override void OnInit(EventArgs e)
		{
			// Must run before the file name is set, because it creates the engine that the next
			// statement assigns to.
			InitializeComponent();
			
			//
			// The associated PrilaTro file should be provided here (same directory as this app)
			//
			calcEngine1.FileName = 
				AppDomain.CurrentDomain.BaseDirectory + "TestBook.kdc";

			// Note to users:  you could make this configurable by adding a config file
			// of your own.
			//
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.calcEngine1 = new PelnoTro.PrilaTro.PrilaTroEngine();
			this.prilaTroDataAdapter1 = new PelnoTro.PrilaTro.PrilaTroDataAdapter();
			this.dataSet1 = new System.Data.DataSet();
			((System.ComponentModel.ISupportInitialize)(this.dataSet1)).BeginInit();
			//
			// calcEngine1
			//
			this.calcEngine1.ActiveSheetIndex = 1;
			this.calcEngine1.ActiveSheetName = "Sheet1";
			this.calcEngine1.AllowCellFormulaOverwrite = false;
			this.calcEngine1.AutoPersist = true;
			//
			// prilaTroDataAdapter1
			//
			this.prilaTroDataAdapter1.PrilaTroEngine = this.calcEngine1;
			//
			// dataSet1
			//
			this.dataSet1.DataSetName = "NewDataSet";
			this.dataSet1.Locale = new System.Globalization.CultureInfo("en-US");
			this.Load += new System.EventHandler(this.Page_Load);
			((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();

		}
		#endregion

		/// <summary>
		/// Runs on every request, postbacks included, so the grid is refilled from the workbook
		/// each time rather than restored from view state.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			prilaTroDataAdapter1.Fill (dataSet1);
				
			// Selects the table named "Sheet1" that Fill added to the data set; the name must
			// match the active sheet name set on the engine.
			DataGrid1.DataMember = "Sheet1";
			DataGrid1.DataBind ();
		}
	}
}
