/*
 * Checks WebAppHelper's page fragments over PartsBook: chart value series, CHECKED marks,
 * HTML-escaped text and option lists built from cell ranges.
 */
using Spreadsheet.calc;
using Xunit;

namespace Tests
{
    public class WebAppHelperTests
    {
        [Fact]
        public void ChartSeriesAndCheckMarksComeFromTheCells()
        {
            WebAppHelper helper = new WebAppHelper(PartsBook.Load());

            // Row 1, columns 1 to 2 gives 1.5|2.0, and column 2, rows 1 to 2 gives 2.0|4.0.
            Assert.Equal("1.5|2.0", helper.GetChartValues(1, 1, 1, 1, 2, "y"));
            Assert.Equal("2.0|4.0", helper.GetChartValues(1, 1, 2, 2, 2, "x"));
            // Text cells in an x series count on from the value before them, one after another.
            Assert.Equal("1.5|2.0|3.0|4.0", helper.GetChartValues(1, 1, 1, 1, 4, "x"));
            // A block of two rows by two columns is rejected with PrilaTroException.
            Assert.Throws<PrilaTroException>(() => helper.GetChartValues(1, 1, 1, 2, 2, "y"));
            // Row 3, column 2 holds true, so it is CHECKED; the empty row 3, column 3 gives "".
            // Row 2, column 1 holds 3, which matches 3.0.
            Assert.Equal("CHECKED", helper.GetChecked(1, 3, 2));
            Assert.Equal("", helper.GetChecked(1, 3, 3));
            Assert.Equal("CHECKED", helper.GetOptionChecked(1, 2, 1, 3.0));
        }

        [Fact]
        public void TextGoesIntoTheHtmlEscaped()
        {
            WebAppHelper helper = new WebAppHelper(PartsBook.Load());

            // Angle brackets become &lt; and &gt;, and the apostrophe becomes &#39;.
            Assert.Equal("&lt;b&gt;Tom&#39;s&lt;/b&gt;", helper.GetWebSafeText(1, 3, 1));
            // With false, each option's value is the cell text; with true it is the option's
            // position, starting at 1.
            Assert.Equal("<option value='north'>north</option>\r\n<option value='east'>east</option>\r\n",
                helper.GetOptions("list", 1, 1, 3, 1, 4, false));
            // A "ddl" name carries the selected cell: sheet 01, row 00002, column 003 (south).
            Assert.Equal("<option value='1'>north</option>\r\n<option value='2'>east</option>\r\n" +
                "<option value='3'>south</option>\r\n<option value='4'>west</option>\r\n",
                helper.GetOptions("ddl_01_00002_003", 1, 1, 3, 2, 4, true));
            // Because the selected cell holds south, that option carries SELECTED.
            Assert.Contains("<option SELECTED value='south'>south</option>",
                helper.GetOptions("ddl_01_00002_003", 1, 1, 3, 2, 4, false));
        }
    }
}
