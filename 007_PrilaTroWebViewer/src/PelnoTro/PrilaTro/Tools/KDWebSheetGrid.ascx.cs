using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using PelnoTro.PrilaTro;
using System.ComponentModel;

namespace PelnoTro.PrilaTro.Tools
{
    /// <summary>
    /// Shows the engine's active sheet as a grid with one template column per engine column.
    /// PrilaTroEngine must be set before OnInit runs, because setup reads the engine's column count.
    /// </summary>
    public class KDWebSheetGrid : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.DataGrid DataGrid1;
        protected PelnoTro.PrilaTro.PrilaTroEngine calcEngine1;
        protected PrilaTroDataAdapter prilaTroDataAdapter1;
        protected System.Data.DataSet dataSet1;
        public PrilaTroEngine PrilaTroEngine
        {
            get
            {
                return this.calcEngine1;
            }
            set
            {
                this.calcEngine1 = value;
            }
        }
        /// <summary>
        /// Runs on every request, postbacks included, because the dynamic columns must exist before
        /// the grid restores its items. Data is bound only on first load.
        /// </summary>
        private void setup()
        {
            prilaTroDataAdapter1 = new PelnoTro.PrilaTro.PrilaTroDataAdapter();
            dataSet1 = new System.Data.DataSet();
            DataGrid1.DataSource = dataSet1;

            // Add a datagrid column for each letter column in the calcEngine
            for (int i = 1; i <= calcEngine1.StaticMaxCol; i++)
            {
                // Engine columns are 1-based, so header text starts at column 1 and ends at
                // StaticMaxCol.
                string colname = PrilaTroEngine.GetColumnHeaderTextFromNumber(i);
                TemplateColumn tp = new TemplateColumn();
                tp.ItemTemplate = new CTemplateColumn(colname);
                tp.EditItemTemplate = new ETemplateColumn(colname, i);
                tp.HeaderText = colname;
                DataGrid1.Columns.Add(tp);
            }
            prilaTroDataAdapter1.PrilaTroEngine = calcEngine1;
            if (!IsPostBack)
            {
                BindGrid();
            }
        }
        internal void BindGrid()
        {
            prilaTroDataAdapter1.Fill(dataSet1);
            // The table is chosen by the name of the engine's active sheet, so the active sheet
            // must be set before binding.
            DataGrid1.DataMember = calcEngine1.ActiveSheetName;
            DataGrid1.DataBind();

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
            this.DataGrid1.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGrid1_ItemCreated);
            this.DataGrid1.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_CancelCommand);
            this.DataGrid1.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_EditCommand);
            this.DataGrid1.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.DataGrid1_UpdateCommand);
            this.DataGrid1.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.DataGrid1_ItemDataBound);

        }
        private void DataGrid1_EditCommand(object source, DataGridCommandEventArgs e)
        {
            // Set Edit Mode to Selected Row
            DataGrid1.EditItemIndex = e.Item.ItemIndex;

            // Grid items are 0-based and engine rows are 1-based, so item 0 is row 1.
            int theRow = e.Item.ItemIndex + 1;
            // Engine column i sits in cell i + 1, so cells 0 and 1 are not sheet columns. With 6
            // cells, cols is 4.
            int cols = e.Item.Cells.Count - 2;
            bool[] b = new bool[cols];
            for (int i = 1; i <= cols; i++)
            {
                if (calcEngine1.GetCellType(theRow, i) == PrilaTroCellProtection.Unprotected)
                {
                    b[i - 1] = true;
                }
            }
            // It is kept in the session, so it is shared by this user's grids until the next edit
            // replaces it. ETemplateColumn reads it at column number minus one.
            ETemplateColumn.readOnlyArray = b;
            // Rebinding is needed for the chosen row to render with its edit templates.
            BindGrid();
        }

        private void DataGrid1_UpdateCommand(object source, DataGridCommandEventArgs e)
        {
            int theRow = e.Item.ItemIndex + 1;
            int cols = e.Item.Cells.Count - 2;
           
            for (int i = 1; i <= cols ; i++)
            {
                if (calcEngine1.GetCellType(theRow, i) != PrilaTroCellProtection.Unprotected)
                {
                    string theText;
                    // Each edit cell holds the ETemplateColumn TextBox as its only control.
                    TextBox tb = (TextBox)e.Item.Cells[i + 1].Controls[0];
                    theText = tb.Text;
                    calcEngine1.SetValue(theRow, i, theText);
                }

            }
            // An index of -1 leaves edit mode.
            DataGrid1.EditItemIndex = -1;
            BindGrid();
        }
        private void DataGrid1_CancelCommand(object source, DataGridCommandEventArgs e)
        {
            DataGrid1.EditItemIndex = -1;
            BindGrid();
        }

        private void DataGrid1_ItemDataBound(object sender, DataGridItemEventArgs e)
        {


        }

        private void DataGrid1_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            // Only data rows are styled. Header, footer and edit items are skipped, and an edit
            // item holds text boxes, not labels.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                // Get the current row of the datagrid.
                int currentRow = e.Item.ItemIndex + 1;
                // Examine all columns in this row to see if they are UNPROTECTED.
                // If UNPROTECTED then allow them to be edited
                // by rendering the cells in italic and black text.
                int totcells = e.Item.Cells.Count - 2;
                for (int i = 1; i <= totcells; i++)
                {
                    if (calcEngine1.GetCellType(currentRow, i) == PrilaTroCellProtection.Unprotected)
                    {
                        if (e.Item.Cells[i + 1].Controls[0] is Label)
                        {
                            Label L1 = (Label)e.Item.Cells[i + 1].Controls[0];
                            L1.Font.Italic = true;
                            L1.ForeColor = Color.Black;

                        }
                    }
                }
            }

        }
    }

    // Datagrid column templates for Label and Textbox display from a DataSet.
    public class CTemplateColumn : System.Web.UI.ITemplate
    {
        /// <summary>
        /// Must match a column name in the bound table, or the row lookup throws.
        /// </summary>
        private string colname;

        public CTemplateColumn (string cname)
        {
            colname = cname;
        }

        public void InstantiateIn(System.Web.UI.Control container)
        {
            // Create the controls for this columntemplate 
            Label l = new Label();
            l.DataBinding += new EventHandler(this.OnDataBinding);			
            container.Controls.Add(l);
        }
			
        public void OnDataBinding(object sender, EventArgs e)
        {
            // Get the control that raised this event and 
            // find it's container so you can 
            // call the simulated DataSource in the DataGrid
            Label l = (Label) sender;
            // The label's naming container is the grid item, and its DataItem is the bound row
            // view.
            DataGridItem container = (DataGridItem) l.NamingContainer;
            l.Text = ((DataRowView)(container.DataItem))[colname].ToString();
        }
    }

    /// <summary>
    /// Edit template with one text box per cell. The box is disabled when the shared flag for its
    /// column is set.
    /// </summary>
    public class ETemplateColumn : System.Web.UI.ITemplate
    {
        private string colname;
        private int colNum;
        /// <summary>
        /// Must be assigned before any edit row binds. A null array, or one shorter than colNum,
        /// throws in OnDataBinding.
        /// </summary>
        internal static bool[] readOnlyArray
        {
            get { return (bool[])HttpContext.Current.Session["readOnlyArray"]; }
            set { HttpContext.Current.Session["readOnlyArray"] = value; }
        }

        public ETemplateColumn (string cname, int cnum)
        {
            colname = cname;
            colNum = cnum;
        }

        public void InstantiateIn(System.Web.UI.Control container)
        {
            // Create the controls for this columntemplate 
				
            TextBox tb = new TextBox();
            tb.DataBinding += new EventHandler(this.OnDataBinding);			
            container.Controls.Add(tb);
        }
			
        public void OnDataBinding(object sender, EventArgs e)
        {
            // Get the control that raised this event and 
            // find it's container so you can 
            // call the simulated DataSource in the DataGrid
            TextBox t1 = (TextBox) sender;
            DataGridItem id = (DataGridItem) t1.NamingContainer;
            t1.Text = ((DataRowView)(id.DataItem))[colname].ToString();
            // colNum is 1-based and the array is 0-based.
            if (readOnlyArray[colNum - 1])
            {
                t1.Enabled = false;
                t1.ReadOnly = true;
            }
        }
    }
}
