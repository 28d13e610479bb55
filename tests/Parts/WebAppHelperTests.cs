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

            Assert.Equal("1.5|2.0", helper.GetChartValues(1, 1, 1, 1, 2, "y"));
            Assert.Equal("2.0|4.0", helper.GetChartValues(1, 1, 2, 2, 2, "x"));
            Assert.Throws<PrilaTroException>(() => helper.GetChartValues(1, 1, 1, 2, 2, "y"));
            Assert.Equal("CHECKED", helper.GetChecked(1, 3, 2));
            Assert.Equal("", helper.GetChecked(1, 3, 3));
            Assert.Equal("CHECKED", helper.GetOptionChecked(1, 2, 1, 3.0));
        }
    }
}
