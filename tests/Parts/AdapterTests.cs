/*
 * Checks the adapter against the PartsBook workbook. Cells are read and written by name, by row
 * and column of the active sheet, or with a sheet given. Two-dimensional ranges come back as
 * strings, with "|" between values in a row and "~" between rows.
 */
using Spreadsheet.calc;
using Xunit;

namespace Tests
{
    public class AdapterTests
    {
        [Fact]
        public void ReadsAndWritesCellsThroughTheEngine()
        {
            PrilaTroJSAdapter adapter = new PrilaTroJSAdapter(PartsBook.Load());

            Assert.Equal(1.5, adapter.getNumberFromNamedCell("Rate"));
            // The number arrives as the string "1e3" and is parsed to 1000, which is then read at
            // row 1, column 1, the cell Rate names.
            adapter.setNumberInNamedCellS("Rate", "1e3");
            Assert.Equal(1000.0, adapter.getNumber(1, 1));
            adapter.setTextS("Data", 2, 3, "middle");
            Assert.Equal("middle", adapter.getTextI(1, 2, 3));
            Assert.Equal(PrilaTroJSAdapter.TXT, adapter.getCellType(2, 3));
            Assert.True(adapter.getBooleanS("Data", 3, 2));
            // Text that does not parse throws Java's NumberFormatException, and the cell keeps its
            // 2, as the next line checks.
            Assert.Throws<java.lang.NumberFormatException>(() => adapter.setNumberS(1, 2, "two"));
            Assert.Equal(2.0, adapter.getNumber(1, 2));
        }

        [Fact]
        public void TwoDimensionalRangesComeBackRowByRow()
        {
            PrilaTroJSAdapter adapter = new PrilaTroJSAdapter(PartsBook.Load());

            // Grid covers rows 1 to 2 and columns 1 to 2, so row 1 gives 1.5|2.0 and row 2 gives
            // 3.0|4.0; writing 8 at row 2, column 2 changes only the last value.
            Assert.Equal("1.5|2.0~3.0|4.0", adapter.getNumberStringFrom2DRange("Grid"));
            adapter.setNumberD(2, 2, 8);
            Assert.Equal("1.5|2.0~3.0|8.0", adapter.getNumberStringFrom2DRange("Grid"));
            adapter.setText(2, 3, "south-west");
            Assert.Equal("north|east~south-west|west", adapter.getTextStringFrom2DRange("Labels"));
        }
    }
}
