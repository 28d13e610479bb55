namespace belnotix.calc.tools
{
	using Spreadsheet.calc;

	/// <summary>
	/// The sheet viewer that PrilaTroApplet.displayKDSpreadSheet loads by name: shows the engine's active
	/// sheet as a grid in a dialog titled with the workbook name.
	/// </summary>
	public class SpreadSheetPanel : java.awt.Panel, ISheetViewer
	{
		private const int CellWidth = 90;
		private const int CellHeight = 20;
		private CalcEngine engine;

		public SpreadSheetPanel()
		{
			setBackground(java.awt.Color.white);
		}

		public virtual void displayKDSheetViewer(java.awt.Frame frame, CalcEngine eng)
		{
			this.engine = eng;
			if (frame == null)
			{
				frame = new java.awt.Frame();
			}
			java.awt.Dialog dialog = new java.awt.Dialog(frame, eng.getWorkbookName(), false);
			dialog.setLayout(null);
			dialog.add(this);
			// One row of column headers and one column of row numbers around the sheet's cells.
			int width = (eng.getStaticMaxCol() + 1) * CellWidth + 1;
			int height = (eng.getStaticMaxRow() + 1) * CellHeight + 1;
			setBounds(0, 0, width, height);
			dialog.setSize(width, height);
			dialog.setVisible(true);
		}

		/// <summary>
		/// Column headers along the top, row numbers down the left, and each cell's formatted text in
		/// its box, cut at the box's edge.
		/// </summary>
		public override void paint(java.awt.Graphics g)
		{
			int rows = engine.getStaticMaxRow();
			int cols = engine.getStaticMaxCol();
			java.awt.FontMetrics fm = g.getFontMetrics();
			int baseline = (CellHeight - fm.getHeight()) / 2 + fm.getAscent();
			for (int row = 0; row <= rows; row++)
			{
				for (int col = 0; col <= cols; col++)
				{
					System.String text;
					if (row == 0)
						text = col == 0 ? "" : CalcEngine.getColumnHeaderTextFromNumber(col);
					else
						text = col == 0 ? System.Convert.ToString(row) : engine.getFormattedText(row, col);
					java.awt.Graphics cell = g.create(col * CellWidth, row * CellHeight, CellWidth + 1, CellHeight + 1);
					if (row == 0 || col == 0)
					{
						cell.setColor(java.awt.Color.lightGray);
						cell.fillRect(0, 0, CellWidth, CellHeight);
						cell.setColor(g.getColor());
					}
					cell.drawRect(0, 0, CellWidth, CellHeight);
					cell.drawString(text, 3, baseline);
					cell.dispose();
				}
			}
		}
	}
}
