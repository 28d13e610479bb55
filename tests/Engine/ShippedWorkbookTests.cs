/*
 * Loads the workbook files that the sample programs ship and checks named cells, named ranges and
 * formatted cells, both as loaded and after inputs are set. Each test gets a fresh engine from
 * Load, writes inputs through the engine's setters and reads results straight back. Every check
 * therefore depends on the engine having recalculated by the time a getter returns.
 */
using System.IO;
using Spreadsheet.calc;
using Xunit;

namespace Tests
{
    /// <summary>The workbooks the programs ship, loaded from their files as the programs load them.</summary>
    public class ShippedWorkbookTests
    {
        private static CalcEngine Load(string path)
        {
            // The test binary runs four directories below the root that holds the sample folders,
            // so climbing four levels from the base directory reaches them. A different output
            // layout would make every load here fail.
            string root = Path.GetFullPath(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
            return CalcEngine.getCalcEngine(Path.Combine(root, path));
        }

        [Fact]
        public void HelloWorldCountsClicksIntoItsMessage()
        {
            CalcEngine engine = Load("002_PelnoTroPrilaTroDemosHelloWorld/HelloWorld.kdc");
            Assert.Equal("Hello World from PrilaTro", engine.getTextFromNamedCell("Const_TxtMsg"));
            Assert.Equal("Clicked 0 times.", engine.getTextFromNamedCell("OUT_TxtMsg"));
            // Setting the click count to 2 turns the message from 0 clicks into 2 clicks, which
            // shows that the message formula reads this input cell.
            engine.setNumberInNamedCell("IN_ClickCount", 2);
            Assert.Equal("Clicked 2 times.", engine.getTextFromNamedCell("OUT_TxtMsg"));
        }

        [Fact]
        public void GraphsSeriesFollowTheSlider()
        {
            CalcEngine engine = Load("001_GraphVB/Graphs.kdc");
            Assert.Equal(50, engine.getNumberFromNamedCell("SliderValue"));
            double[] y1 = engine.getNumberArrayFrom1DRange("Y1Values");
            double[] y2 = engine.getNumberArrayFrom1DRange("Y2Values");
            Assert.Equal(10, y1.Length);
            // At slider 50 and x = 10, Y1 is 10 * 50 / 10 = 50 and Y2 is 100 - 10 * 10 * 50 / 100
            // = 50.
            Assert.Equal(50, y1[9]);
            Assert.Equal(50, y2[9]);
            engine.setNumberInNamedCell("SliderValue", 20);
            // With the slider at 20, index 1 is x = 2. Y1 is 2 * 20 / 10 = 4 and Y2 is 100 - 4 *
            // 20 / 100 = 99.2, compared to ten decimal places.
            Assert.Equal(4, engine.getNumberArrayFrom1DRange("Y1Values")[1]);
            Assert.Equal(99.2, engine.getNumberArrayFrom1DRange("Y2Values")[1], 10);
        }

        [Fact]
        public void HeartRateComputesEightRatesFromTheAge()
        {
            CalcEngine engine = Load("010_WebHeartRate/HeartRate.kdc");
            // The age goes in as text, yet the maximum rate comes out as the number 180, so the
            // text is read as the number 40. LActBPM is read back as text.
            engine.setValueInNamedCell("Age", "40");
            Assert.Equal(180, engine.getNumberFromNamedCell("MaxHR"));
            Assert.Equal("108", engine.getTextFromNamedCell("LActBPM"));
            Assert.Equal(153, engine.getNumberFromNamedCell("HActBPM"));
            Assert.Equal(30, engine.getNumberFromNamedCell("MaxHRBP10"));
            Assert.Equal(21, engine.getNumberFromNamedCell("MActBP10"));
        }

        [Fact]
        public void TestBookComputesAcrossItsTwoSheets()
        {
            CalcEngine engine = Load("009_PelnoTroPrilaTroSamples/TestBook.kdc");
            Assert.Equal(2, engine.getSheetCount());
            Assert.Equal(19, engine.getNumberFromNamedCell("Total"));
            // Sheet, row and column are 1-based: this is sheet 1, row 9, column 4, shown with two
            // decimals.
            Assert.Equal("20.52", engine.getFormattedText(1, 9, 4));
            Assert.Equal("1/15/2004", engine.getFormattedText(1, 7, 2));
            Assert.Equal("large", engine.getText(1, 10, 2));
            // Writing 0.5 to sheet 2, row 1, column 2 changes the sheet 1 value from 20.52 to
            // 28.50, so sheet 1 formulas read this cell on the other sheet.
            engine.setNumber(2, 1, 2, 0.5);
            Assert.Equal("28.50", engine.getFormattedText(1, 9, 4));
        }
    }
}
