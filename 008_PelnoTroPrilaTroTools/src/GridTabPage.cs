using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace PelnoTro.PrilaTro.Tools
{
	/// <summary>
	/// A tab named after its sheet, holding a grid of the sheet's formatted values read through a
	/// PrilaTroDataAdapter.
	/// </summary>
	public class GridTabPage : System.Windows.Forms.TabPage
	{
		private System.Windows.Forms.DataGrid	sheetGrid;
		private PrilaTroDataAdapter	dataAdapter;
		private DataSet		dataSet;
		private int			sheetIndex;

		public GridTabPage(string sheetName) : base(sheetName)
		{
			this.Name = sheetName;
			this.sheetGrid = new System.Windows.Forms.DataGrid();
			this.sheetGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.sheetGrid.CaptionVisible = false;
			this.Controls.Add(this.sheetGrid);
		}

		/// <summary>
		/// Fills the grid with the sheet's values (sheets are numbered from 1); called again on each
		/// tab change, so the grid always starts from the engine's current values.
		/// </summary>
		public void InitGridTab(PrilaTroEngine kdcEngine, int sheetIndex)
		{
			this.sheetIndex = sheetIndex;
			// A page selected again keeps its table, so the edits it still holds reach the engine.
			if (dataSet != null)
			{
				updateDataSet(false);
				return;
			}
			dataAdapter = new PrilaTroDataAdapter(kdcEngine);
			// An edit typed over a formula cell is not written; the refill shows the result again.
			dataAdapter.BlockFormulaUpdate = true;
			dataSet = new DataSet();
			dataSet.Tables.Add(new DataTable());
			updateDataSet(false);
			// The grid's columns, each painting its formula cells on the control's FormulaBackgroundColor.
			DataGridTableStyle style = new DataGridTableStyle();
			style.MappingName = dataSet.Tables[0].TableName;
			foreach (DataColumn column in dataSet.Tables[0].Columns)
				style.GridColumnStyles.Add(new FormulaColumn(this, column));
			sheetGrid.TableStyles.Add(style);
			sheetGrid.DataSource = dataSet.Tables[0];
		}

		/// <summary>
		/// Moves values between the grid and the engine, as the adapter does: first the cells edited
		/// in the grid go to the engine (the adapter then reads the formula results back); false then
		/// refreshes the whole grid from the engine, as after a Recalc.
		/// </summary>
		public void updateDataSet(bool saveEdits)
		{
			dataAdapter.Update(dataSet);
			if (saveEdits)
				return;
			dataAdapter.Fill(dataSet.Tables[0], sheetIndex);
			// Unchanged rows, so that a later Update sends only the edits made in the grid.
			dataSet.AcceptChanges();
		}

		/// <summary>
		/// A sheet column whose formula cells are painted on the control's FormulaBackgroundColor.
		/// </summary>
		private class FormulaColumn : DataGridTextBoxColumn
		{
			private GridTabPage	page;
			private int			col;

			public FormulaColumn(GridTabPage page, DataColumn column)
			{
				this.page = page;
				this.col = column.Ordinal + 1;
				this.MappingName = column.ColumnName;
				this.HeaderText = column.ColumnName;
			}

			protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
			{
				// The page sits in the control's TabControl; the colour is read at each paint.
				Color color = ((KDSpreadSheetControl)page.Parent.Parent).FormulaBackgroundColor;
				if (color.IsEmpty || page.dataAdapter.PrilaTroEngine.GetCellType(rowNum + 1, col) != CellType.Formula)
				{
					base.Paint(g, bounds, source, rowNum, backBrush, foreBrush, alignToRight);
					return;
				}
				using (Brush formulaBrush = new SolidBrush(color))
					base.Paint(g, bounds, source, rowNum, formulaBrush, foreBrush, alignToRight);
			}
		}
	}
}
