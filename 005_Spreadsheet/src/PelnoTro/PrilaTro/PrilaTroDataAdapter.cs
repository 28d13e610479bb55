using System;
using System.Data;
using System.Data.Common;
using System.Drawing;

namespace PelnoTro.PrilaTro
{
	/// <summary>
	/// The PrilaTroDataAdapter is a substitute for a data engine adapter
	/// It uses the data from a PrilaTroEngine to populate a .NET DataTable object
	/// </summary>
	[ToolboxBitmap(typeof(System.Data.OleDb.OleDbDataAdapter))] //provides a cute toolbox bitmap
	public class PrilaTroDataAdapter : System.Data.Common.DataAdapter
	{
		#region Fields
		private PrilaTroEngine cEng;
		private bool blockFormulaUpdate = false;
		#endregion

		#region Constructors
		public PrilaTroDataAdapter()
		{
		}
		public PrilaTroDataAdapter( PrilaTroEngine calcEngine )
		{
			PrilaTroEngine = calcEngine;
		}
		#endregion

		#region Properties
		public PrilaTroEngine PrilaTroEngine
		{
			get
			{
				return cEng;
			}
			set
			{
				cEng = value;
			}
		}

		public bool BlockFormulaUpdate
		{
			get
			{
				return blockFormulaUpdate;
			}
			set
			{
				blockFormulaUpdate = value;
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Like a database adapter, inserts data into a DataSet
		/// </summary>
		public override int Fill(DataSet dataSet)
		{
			int rowsRead = 0;
			// Fill(DataTable, int) switches the active sheet per sheet, so the caller's sheet is
			// saved here and restored once all sheets are read.
			int curSheetIndex = cEng.ActiveSheetIndex;

			dataSet.DataSetName = cEng.WorkbookName;
			dataSet.Clear();
			for (int sheetIndex = 1; sheetIndex <= cEng.SheetCount; sheetIndex++)
			{
				DataTable myDataTable;

				// Existing tables are reused by position, not by name; sheet 1 goes into table 0,
				// and Fill renames each table to its sheet name.
				if (dataSet.Tables.Count >= sheetIndex)
					myDataTable = dataSet.Tables[sheetIndex - 1];
				else
				{
					myDataTable = new DataTable(cEng.GetSheetName(sheetIndex));
					dataSet.Tables.Add(myDataTable);
				}
				rowsRead += Fill(myDataTable, sheetIndex);
			}
			// Marks the fresh rows as unchanged so that Update sends only the edits made after
			// this point.
			dataSet.AcceptChanges();

			cEng.ActiveSheetIndex = curSheetIndex;
			return rowsRead;
		}

		public int Fill(DataTable dataTable)
		{
			int sheetIndex = cEng.GetSheetIndex(dataTable.TableName);
			return Fill(dataTable, sheetIndex);
		}

		public int Fill(DataTable dataTable, string sheetName)
		{
			int sheetIndex = cEng.GetSheetIndex(sheetName);
			return Fill(dataTable, sheetIndex);
		}

		public int Fill(DataTable dataTable, int sheetIndex)
		{
			int rowsRead = 0;
			int curSheetIndex = cEng.ActiveSheetIndex;
			// The sheet is made active first, so its own size is read, not the caller's sheet's.
			cEng.ActiveSheetIndex = sheetIndex;
			int numRows = cEng.StaticMaxRow;
			int numCols = cEng.StaticMaxCol;
			dataTable.TableName = cEng.GetSheetName(sheetIndex);

			// Recalculates first so that formula cells are read with current results.
			cEng.Recalc();

			//add columns
			dataTable.Clear();
			dataTable.Columns.Clear();
			for (int c = 0; c < numCols; c++)
			{
				// Columns are named by header text, so column index 0 gets the header for engine
				// column 1.
				dataTable.Columns.Add(PrilaTroEngine.GetColumnHeaderTextFromNumber(c + 1));
			}

			//add rows
			for (int r = 0; r < numRows; r++)
			{
				DataRow dataRow = dataTable.NewRow();

				for (int c = 0; c < numCols; c++)
				{
					if (cEng.GetCellType(r + 1, c + 1) != CellType.Blank)
					{
						try
						{
							dataRow[c] = cEng.GetFormattedText(r + 1, c + 1);
						}
						catch (PrilaTroException e)
						{
							Console.WriteLine(e.ToString());
						}
					}
					else
						dataRow[c] = ""; //blank cells are stored as empty strings
				}
				dataTable.Rows.Add(dataRow);
			}
			// Counts every row added, blank rows included.
			rowsRead += dataTable.Rows.Count;

			cEng.ActiveSheetIndex = curSheetIndex;
			return rowsRead;
		}

		public override DataTable[] FillSchema(DataSet dataSet, SchemaType schemaType)
		{
			throw new System.InvalidOperationException("FillSchema not implemented in this version of PrilaTroDataAdapter");
		}

		public override IDataParameter[] GetFillParameters()
		{
			throw new System.InvalidOperationException("GetFillParameters not implemented in this version of PrilaTroDataAdapter");
		}

		public override int Update(DataSet dataSet)
		{
			int rowsUpdated = 0;

			if (!dataSet.HasChanges()) //If no changes
				return 0;

			for (int i = 0; i < dataSet.Tables.Count; i++)
			{
				DataTable dataTable = dataSet.Tables[i];
				// The table name selects the sheet, so tables must keep the sheet names that Fill
				// gave them.
				cEng.ActiveSheetName = dataTable.TableName;

				//update engine
				for (int rowCounter = 0; rowCounter < dataTable.Rows.Count; rowCounter++)
				{
					DataRow dataRow = dataTable.Rows[rowCounter];
					// Only modified rows are sent. Added or deleted rows never reach the engine,
					// and row position maps straight to engine row rowCounter + 1.
					if (dataRow.RowState == DataRowState.Modified)  // row has changed.  Send updates to the engine
					{
						int numCols = dataRow.ItemArray.Length;
						for (int colCounter = 0; colCounter < numCols; colCounter++)
						{
							try
							{
								// Compares each column, so only cells whose value changed are
								// written.
								if (!object.Equals(dataRow[colCounter, DataRowVersion.Current], dataRow[colCounter, DataRowVersion.Original]))
								{
									string value = dataRow[colCounter].ToString();
									//only update if isn't overwriting a formula cell and that's not what the developer specified
									if (!BlockFormulaUpdate || cEng.GetCellType(rowCounter + 1, colCounter + 1) != CellType.Formula)
									{
										value = value.Trim();
										cEng.SetValue(rowCounter + 1, colCounter + 1, value);
									}
									// Counts changed cells, not rows, and also counts formula
									// cells skipped because of BlockFormulaUpdate.
									rowsUpdated++;
								}
							}
							catch (System.Exception e)
							{
								if (ContinueUpdateOnError) //Append error to RowError variable
									dataRow.RowError = dataRow.RowError + "\r\n" + e.Message;
								else
									throw e;
							}
						}
					}
				}
			}
			// Writing values can change formula results, so formula cells are read back before the
			// changes are accepted.
			updateDataSet(dataSet);
			dataSet.AcceptChanges();
			return rowsUpdated;
		}

		/// <summary>
		/// Updates dataSet values from engine values
		/// </summary>
		private void updateDataSet(DataSet dataSet)
		{
			int numRows, numCols;

			//update data set
			foreach (DataTable dt in dataSet.Tables)
			{
				cEng.ActiveSheetName = dt.TableName;
				numRows = cEng.StaticMaxRow;
				numCols = cEng.StaticMaxCol;

				for (int row = 1; row <= numRows; row++)
				{
					for (int col = 1; col <= numCols; col++)
					{
						if (cEng.GetCellType(row, col) == CellType.Formula)
						{
							try
							{
								dt.Rows[row - 1][col - 1] = cEng.GetFormattedText(row, col);
							}
							catch (Exception)
							{
								//ignore any errors
							}
						}
					}
				}
			}
		}

		#endregion
	}
}
