/*
 * Checks the data adapter that copies each sheet into a DataTable of formatted cell text and
 * writes edited rows back into the engine. Fill makes one table per sheet, named after it, and
 * returns the total row count. Update writes the changed cells, refills the tables with recomputed
 * results and leaves no pending changes. Writing over a formula cell is the conflict case: it
 * throws, is skipped when formula updates are blocked, or sets a row error when the adapter is
 * told to continue.
 */
using System.Data;
using PelnoTro.PrilaTro;
using Xunit;

namespace Tests
{
    public class DataAdapterTests
    {
        /// <summary>
        /// Loads the workbook through the engine's FileName and hands back the adapter, so that a
        /// test can call Update on the same engine.
        /// </summary>
        private static DataSet Fill(out PrilaTroDataAdapter adapter)
        {
            PrilaTroEngine engine = new PrilaTroEngine();
            engine.FileName = "TestBook.kdc";
            adapter = new PrilaTroDataAdapter(engine);
            DataSet dataSet = new DataSet();
            adapter.Fill(dataSet);
            return dataSet;
        }

        [Fact]
        public void FillReadsEachSheetsFormattedValues()
        {
            PrilaTroEngine engine = new PrilaTroEngine();
            engine.FileName = "TestBook.kdc";
            DataSet dataSet = new DataSet();

            // The return is the row total over both sheets: 10 on the first and 2 on the second.
            Assert.Equal(10 + 2, new PrilaTroDataAdapter(engine).Fill(dataSet));

            DataTable sheet1 = dataSet.Tables["Sheet1"], sheet2 = dataSet.Tables["Sheet2"];
            Assert.Equal(4, sheet1.Columns.Count);
            // Table indexes are 0-based, so row 4, column 3 is sheet cell (5, 4), the grand total.
            Assert.Equal("19.00", sheet1.Rows[4][3]);
            Assert.Equal("1/15/2004", sheet1.Rows[6][1]);
            Assert.Equal("large", sheet1.Rows[9][1]);
            // An empty cell fills as an empty string, not as a null value.
            Assert.Equal("", sheet1.Rows[5][1]);
            Assert.Equal(2, sheet2.Rows.Count);
            Assert.Equal("0.08", sheet2.Rows[0][1]);
            // Fill leaves the active sheet index at 1, which is the first sheet, as the
            // formula-blocking test's use of index 1 shows.
            Assert.Equal(1, engine.ActiveSheetIndex);

            // Filled again, the table holds the sheet's rows once.
            Assert.Equal(10, new PrilaTroDataAdapter(engine).Fill(sheet1));
            Assert.Equal(10, sheet1.Rows.Count);
            Assert.Equal("19.00", sheet1.Rows[4][3]);
        }

        [Fact]
        public void UpdateWritesEditedCellsAndReadsBackTheRecomputedFormulas()
        {
            PrilaTroDataAdapter adapter;
            DataSet dataSet = Fill(out adapter);
            DataTable sheet1 = dataSet.Tables["Sheet1"];

            // Table cell [1][1] is sheet cell (2, 2), the Quantities cell. At 20, its row total
            // becomes 10.00, so the price is 0.50. The grand total rises from 19 to 24, so the old
            // quantity was 10.
            sheet1.Rows[1][1] = "20";
            // Update returns the number of rows written, here the one edited row.
            Assert.Equal(1, adapter.Update(dataSet));

            Assert.Equal(20, adapter.PrilaTroEngine.GetNumberFromNamedCell("Quantities"));
            Assert.Equal("10.00", sheet1.Rows[1][3]);
            Assert.Equal("24.00", sheet1.Rows[4][3]);
            Assert.False(dataSet.HasChanges());
        }

        [Fact]
        public void BlockFormulaUpdateKeepsFormulaCells()
        {
            PrilaTroDataAdapter adapter;
            DataSet dataSet = Fill(out adapter);
            // With formula updates blocked, the edit to a formula cell is not written, and the
            // refill puts the formula's result 5.00 back.
            adapter.BlockFormulaUpdate = true;

            dataSet.Tables["Sheet1"].Rows[1][3] = "99";
            adapter.Update(dataSet);

            adapter.PrilaTroEngine.ActiveSheetIndex = 1;
            Assert.Equal(CellType.Formula, adapter.PrilaTroEngine.GetCellType(2, 4));
            Assert.Equal("5.00", dataSet.Tables["Sheet1"].Rows[1][3]);
        }

        [Fact]
        public void WritingOverAFormulaFailsTheUpdateOrMarksTheRowWhenAskedToContinue()
        {
            PrilaTroDataAdapter adapter;
            DataSet dataSet = Fill(out adapter);
            dataSet.Tables["Sheet1"].Rows[1][3] = "99";
            // By default, writing over a formula makes Update throw.
            Assert.Throws<PrilaTroException>(() => adapter.Update(dataSet));

            dataSet = Fill(out adapter);
            // With ContinueUpdateOnError the update goes on, and the row gets an error message
            // instead.
            adapter.ContinueUpdateOnError = true;
            dataSet.Tables["Sheet1"].Rows[1][3] = "99";
            adapter.Update(dataSet);
            Assert.Contains("overwrote a formula cell", dataSet.Tables["Sheet1"].Rows[1].RowError);
        }
    }
}
