using System;
using System.Data;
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
			dataAdapter = new PrilaTroDataAdapter(kdcEngine);
			dataSet = new DataSet();
			dataSet.Tables.Add(new DataTable());
			updateDataSet(false);
			sheetGrid.DataSource = dataSet.Tables[0];
		}

		/// <summary>
		/// Moves values between the grid and the engine, as the adapter does: true sends the cells
		/// edited in the grid to the engine (the adapter then reads the formula results back); false
		/// refreshes the whole grid from the engine, as after a Recalc.
		/// </summary>
		public void updateDataSet(bool saveEdits)
		{
			if (saveEdits)
			{
				dataAdapter.Update(dataSet);
				return;
			}
			// Fill adds rows to what the table holds, so the old rows go first.
			dataSet.Tables[0].Clear();
			dataAdapter.Fill(dataSet.Tables[0], sheetIndex);
			// Unchanged rows, so that a later Update sends only the edits made in the grid.
			dataSet.AcceptChanges();
		}
	}
}
