using System;
using System.ComponentModel;
using System.IO;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;
using PelnoTro.PrilaTro.Tools;
using PelnoTro.PrilaTro;

namespace PrilaTroWebViewer
{
	/// <summary>
	/// Opens the workbook on first load and keeps its engine in the session. Tabs are made only
	/// then, but page views and grids are rebuilt on every request.
	/// </summary>
	public class KDWebViewerControl : System.Web.UI.UserControl
	{
		protected Microsoft.Web.UI.WebControls.TabStrip TabStrip1;
		protected Microsoft.Web.UI.WebControls.MultiPage MultiPage1;
		protected System.Web.UI.WebControls.Panel Panel1;
		protected PelnoTro.PrilaTro.PrilaTroEngine calcEngine1;
		protected KDWebSheetGrid[] sheetGrids;
        private string _fileName;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			setup();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
			this.TabStrip1.SelectedIndexChange += new System.EventHandler(this.TabStrip1_SelectedIndexChanged);

		}

		private void TabStrip1_SelectedIndexChanged(object source, System.EventArgs e)
		{
			Microsoft.Web.UI.WebControls.TabStrip ts = (Microsoft.Web.UI.WebControls.TabStrip) source;
			// Sheet indexes are 1-based, so tab 0 selects sheet 1.
			calcEngine1.ActiveSheetIndex = ts.SelectedIndex + 1;
			// The grids rebuilt their rows from view state while the engine was on the previous
			// tab's sheet, so the chosen sheet's grid is bound again to show it as it now is.
			sheetGrids[ts.SelectedIndex].BindGrid();
		}

		public string FileName
		{
			get 
			{
				return _fileName;
			}
			set
			{
				_fileName = value;
			}
		}
		
		
		private void setup()
		{
			// A postback whose session holds no engine (it expired, or the first load failed) opens the
			// workbook again.
			if (!IsPostBack || Session["calcEngine"] == null)
			{
				calcEngine1 = new PrilaTroEngine();
				
				calcEngine1.AllowCellFormulaOverwrite = false;
				calcEngine1.AutoPersist = true;
			
				try
				{
					bool fromQueryString = false;
					// A FileName set by the host page is used as given. Only a name taken from the
					// query string is checked against the base directory.
					if(FileName == null)
					{
						FileName = Request.QueryString.Get("fileName");
						fromQueryString = true;
					}

					// A name with no colon is taken as relative to the application base directory.
					if (FileName.IndexOf(":") == -1)
					{
						string physicalPath = System.AppDomain.CurrentDomain.BaseDirectory;
						FileName = physicalPath + FileName;
					}

					if (fromQueryString && !IsInsideBaseDirectory(FileName))
					{
						throw new HttpException(404, "File not found.");
					}
					calcEngine1.FileName = FileName;
				}
				catch
				{
					Response.Write("Error Loading: " + HttpUtility.HtmlEncode(FileName) + "<br>");
					Response.Write("Please make sure that the .kdc file is valid.");
					// Returning skips the grid setup, which needs a loaded engine.
					return;
				}
				
				Session["calcEngine"] = calcEngine1;
			}
			else
				calcEngine1=(PrilaTroEngine)Session["calcEngine"];
		
			// Building the grids changes the active sheet, so it is restored after the loop.
			int curSheet=calcEngine1.ActiveSheetIndex;
			sheetGrids = new KDWebSheetGrid[calcEngine1.SheetCount];

			// add tab item and corresponding pageview for each sheet
		
			for (int i = 0; i < calcEngine1.SheetCount; i++) 
			{

				// create tab and separator for each sheet, but only on 1st load
				// (stored in ViewState for postbacks)
				if (IsPostBack == false) 
				{
					Microsoft.Web.UI.WebControls.Tab tab = new Microsoft.Web.UI.WebControls.Tab();
					tab.Text = calcEngine1.GetSheetName(i + 1);
					TabStrip1.Items.Add(tab);
					Microsoft.Web.UI.WebControls.TabSeparator sep = new Microsoft.Web.UI.WebControls.TabSeparator();
					TabStrip1.Items.Add(sep);
					if (i == calcEngine1.SheetCount-1) 
					{
						// The last separator stretches to fill the rest of the strip.
						sep.DefaultStyle.Add("width", "100%");
					}

				}
				Microsoft.Web.UI.WebControls.PageView pageGenerating = new Microsoft.Web.UI.WebControls.PageView();
				MultiPage1.Controls.Add(pageGenerating);
				KDWebSheetGrid newSheetGrid = (KDWebSheetGrid) Page.LoadControl("KDWebSheetGrid.ascx");
				newSheetGrid.PrilaTroEngine = calcEngine1;
				// Each grid binds to the active sheet during its init, which runs when it is added
				// below. So the sheet is set first.
				calcEngine1.ActiveSheetIndex = (i + 1);

				pageGenerating.Controls.Add(newSheetGrid);

				sheetGrids[i] = newSheetGrid;

			}
			calcEngine1.ActiveSheetIndex = curSheet;
		}

		private static bool IsInsideBaseDirectory(string path)
		{
			string baseDir = Path.GetFullPath(System.AppDomain.CurrentDomain.BaseDirectory);
			// The trailing separator stops a base of "app" from matching a sibling such as
			// "appdata".
			if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				baseDir += Path.DirectorySeparatorChar;
			}
			string fullPath = Path.GetFullPath(path);
			return fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
		}

	}
}
