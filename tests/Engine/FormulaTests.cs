/*
 * Checks the spreadsheet engine's evaluation of stored-form formulas by building workbook XML as
 * text, loading it with WorkbookRecordLoader and reading results back with getNumber, getText,
 * getBoolean and getCellType. Most tests go through Load, which adds their formulas under the
 * shared Head sheet, so each formula's result is read at row 10 plus its argument position. Some
 * tests change input cells with setNumber after loading and then call recalc before reading. The
 * user-function test sets the static UserFunctionCall.UserFunctionLib and clears it again in a
 * finally block.
 */
using Spreadsheet.calc;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Formulas in their stored form (FormulaParser's prefix tree: c(row,col) a cell, r(r1,c1,r2,c2)
    /// a range, v(x) a value, e(n) an error, a bare number a function by its FunctionNumbers number)
    /// evaluated through the dispatcher.
    /// </summary>
    public class FormulaTests
    {
        // Sheet1: A1 2, B1 3, A2 4, A3 6; E1:F4 a small database (Name, Qty) and E6:E7 its criteria.
        private const string Head =
            "<workbook n=\"Book\" v=\"5.1\">" +
            "<sheet n=\"Sheet1\" p=\"1\" r=\"1\" c=\"1\" s=\"20\" d=\"10\"/>" +
            "<c r=\"1\" c=\"1\" t=\"2\" v=\"2\"/>" +
            "<c r=\"1\" c=\"2\" t=\"2\" v=\"3\"/>" +
            "<c r=\"2\" c=\"1\" t=\"2\" v=\"4\"/>" +
            "<c r=\"3\" c=\"1\" t=\"2\" v=\"6\"/>" +
            "<c r=\"1\" c=\"5\" t=\"1\" v=\"Name\"/><c r=\"1\" c=\"6\" t=\"1\" v=\"Qty\"/>" +
            "<c r=\"2\" c=\"5\" t=\"1\" v=\"a\"/><c r=\"2\" c=\"6\" t=\"2\" v=\"5\"/>" +
            "<c r=\"3\" c=\"5\" t=\"1\" v=\"b\"/><c r=\"3\" c=\"6\" t=\"2\" v=\"7\"/>" +
            "<c r=\"4\" c=\"5\" t=\"1\" v=\"a\"/><c r=\"4\" c=\"6\" t=\"2\" v=\"1\"/>" +
            "<c r=\"6\" c=\"5\" t=\"1\" v=\"Name\"/><c r=\"7\" c=\"5\" t=\"1\" v=\"a\"/>";

        /// <summary>
        /// Loads the sheet above with the given stored formulas in column 1 from row 10 down.
        /// </summary>
        private static Workbook Load(params string[] formulas)
        {
            // Head carries no closing tag, so formula cells can be appended inside the workbook
            // element; the closing tag is added only when the string is handed to the loader.
            System.Text.StringBuilder xml = new System.Text.StringBuilder(Head);
            for (int index = 0; index < formulas.Length; index++)
            {
                // Each formula becomes a type 8 cell in column 1 at row 10 + index. Double quotes
                // turn into &quot; so the formula stays one XML attribute value: v("big") is
                // written as v(&quot;big&quot;).
                xml.Append("<c r=\"").Append(10 + index).Append("\" c=\"1\" t=\"8\" v=\"")
                    .Append(formulas[index].Replace("\"", "&quot;")).Append("\"/>");
            }
            Workbook book = new WorkbookRecordLoader().GetWorkbook(xml.Append("</workbook>").ToString());
            book.setActiveSheet(1);
            return book;
        }

        [Fact]
        public void OperatorsAndListFunctions()
        {
            // Operators share the numbering with functions. In these trees 1 adds, 2 subtracts, 3
            // multiplies, 5 raises to a power and 7 negates, and each operator's operands follow
            // it in prefix order.
            Workbook book = Load(
                "1(3(c(1,1),v(2)),c(1,2))",   // =A1*2+B1
                "157(r(1,1,3,1))",            // =SUM(A1:A3)
                "150(r(1,1,3,1))",            // =AVERAGE(A1:A3)
                "154(r(1,1,3,1),v(9))",       // =MAX(A1:A3,9)
                "155(r(1,1,3,1))",            // =MIN(A1:A3)
                "5(c(1,2),v(2))",             // =B1^2
                "7(2(c(1,1),c(1,2)))");       // =-(A1-B1)

            // With A1 2, B1 3, A2 4 and A3 6: 2*2+3 = 7; 2+4+6 = 12; 12/3 = 4; the largest of 2,
            // 4, 6 and 9 is 9; the smallest is 2; 3^2 = 9; -(2-3) = 1.
            Assert.Equal(7.0, book.getNumber(10, 1));
            Assert.Equal(12.0, book.getNumber(11, 1));
            Assert.Equal(4.0, book.getNumber(12, 1));
            Assert.Equal(9.0, book.getNumber(13, 1));
            Assert.Equal(2.0, book.getNumber(14, 1));
            Assert.Equal(9.0, book.getNumber(15, 1));
            Assert.Equal(1.0, book.getNumber(16, 1));
        }

        [Fact]
        public void LogicalInformationAndTextFunctions()
        {
            Workbook book = Load(
                "30(12(c(1,1),v(1)),v(\"big\"),v(\"small\"))",   // =IF(A1>1,"big","small")
                "30(10(c(1,1),v(1)),v(1))",                       // =IF(A1<1,1) gives FALSE
                "31(8(c(1,1),v(2)),13(c(1,2),v(3)))",             // =AND(A1=2,B1>=3)
                "47(c(1,1))",                                     // =ISNUMBER(A1)
                "6(v(\"n=\"),c(2,5))",                            // ="n="&E2
                "60(c(1,5),v(\"-\"),c(1,6))");                    // =CONCATENATE(E1,"-",F1)

            Assert.Equal("big", book.getText(10, 1));
            // IF with no third argument and a false test (2 < 1) yields the boolean FALSE, so it
            // is read with getBoolean.
            Assert.False(book.getBoolean(11, 1));
            Assert.True(book.getBoolean(12, 1));
            Assert.True(book.getBoolean(13, 1));
            // E2 holds the text a, so "n=" joined with it gives n=a.
            Assert.Equal("n=a", book.getText(14, 1));
            Assert.Equal("Name-Qty", book.getText(15, 1));
        }

        [Fact]
        public void MathStatisticalAndFinancialFunctions()
        {
            Workbook book = Load(
                "130(125(),v(2))",                 // =ROUND(PI(),2)
                "122(v(7),v(3))",                  // =MOD(7,3)
                "206(r(1,1,3,1))",                 // =MEDIAN(A1:A3)
                "217(r(1,1,3,1))",                 // =STDEV(A1:A3)
                "309(v(0.01),v(12),v(1000))",      // =PMT(1%,12,1000)
                "311(v(0.1),v(2),v(-100))");       // =PV(10%,2,-100)

            // PI rounded to 2 places is 3.14; 7 mod 3 is 1; the median of 2, 4 and 6 is 4. For
            // STDEV the mean is 4, the squared deviations sum to 8, 8/2 = 4 and its root is 2. PMT
            // gives -1000*0.01/(1-1.01^-12) = -88.8488, and PV gives 100/1.1 + 100/1.21 =
            // 173.5537.
            Assert.Equal(3.14, book.getNumber(10, 1));
            Assert.Equal(1.0, book.getNumber(11, 1));
            Assert.Equal(4.0, book.getNumber(12, 1));
            Assert.Equal(2.0, book.getNumber(13, 1), 9);
            Assert.Equal(-88.8488, book.getNumber(14, 1), 4);
            Assert.Equal(173.5537, book.getNumber(15, 1), 4);
        }

        [Fact]
        public void FinancialFunctionsAtZeroRateAtPeriodStartAndWithMixedFlows()
        {
            Workbook book = Load(
                "309(v(0),v(10),v(1000))",                   // =PMT(0,10,1000)
                "302(v(0),v(10),v(-100),v(-1000))",          // =FV(0,10,-100,-1000)
                "311(v(0),v(10),v(-100),v(-1000))",          // =PV(0,10,-100,-1000)
                "303(v(0.1),v(1),v(3),v(1000),v(0),v(1))",   // =IPMT(10%,1,3,1000,0,1)
                "303(v(0.1),v(2),v(3),v(1000),v(0),v(1))",   // =IPMT(10%,2,3,1000,0,1)
                "310(v(0.1),v(2),v(3),v(1000),v(0),v(1))",   // =PPMT(10%,2,3,1000,0,1)
                "306(r(8,1,8,4),v(0.1),v(0.12))",            // =MIRR(A8:D8,10%,12%)
                "409(r(1,5,4,6),v(3),r(6,5,7,5))");          // =DSUM(E1:F4,3,E6:E7)
            // A8:D8 is filled only after loading, so recalc runs before any result is read; MIRR
            // then sees -100, 50, -20 and 80.
            book.setNumber(8, 1, -100.0);
            book.setNumber(8, 2, 50.0);
            book.setNumber(8, 3, -20.0);
            book.setNumber(8, 4, 80.0);
            book.recalc();

            // At a zero rate no interest is added. PMT is -1000/10 = -100. FV is -(-1000 +
            // 10*-100) = 2000, and PV works out to the same 2000 from the same flows.
            Assert.Equal(-100.0, book.getNumber(10, 1), 9);
            Assert.Equal(2000.0, book.getNumber(11, 1), 9);
            Assert.Equal(2000.0, book.getNumber(12, 1), 9);
            Assert.Equal(0.0, book.getNumber(13, 1), 9);         // the first payment, at the start, carries no interest
            Assert.Equal(-63.4441, book.getNumber(14, 1), 4);    // (1000 - 365.5589) * 10%
            Assert.Equal(-302.1148, book.getNumber(15, 1), 4);   // -365.5589 + 63.4441
            Assert.Equal(0.069918, book.getNumber(16, 1), 6);    // (142.72 / 116.5289)^(1/3) - 1
            Assert.Equal("#VALUE!", book.getText(17, 1));        // field 3 of a 2-column table
        }

        [Fact]
        public void StatisticsOverNoNumbersLargeFactorialsAndCountIfOfAValue()
        {
            Workbook book = Load(
                "211(r(1,5,4,5),v(0.5))",      // =PERCENTILE(E1:E4,0.5), E1:E4 text only
                "212(r(1,5,4,5),v(1),v(3))",   // =PERCENTRANK(E1:E4,1,3)
                "214(r(1,5,4,5),v(1))",        // =QUARTILE(E1:E4,1)
                "116(v(21))",                  // =FACT(21)
                "112(v(5),v(5))");             // =COUNTIF(5,5)

            // E1:E4 holds only text, so the percentile functions find no numbers and give #NUM!.
            Assert.Equal("#NUM!", book.getText(10, 1));
            Assert.Equal("#NUM!", book.getText(11, 1));
            Assert.Equal("#NUM!", book.getText(12, 1));
            // 21! = 51,090,942,171,709,440,000 lies above the largest 64-bit integer (about
            // 9.2e18), yet the exact figure is expected as a double.
            Assert.Equal(51090942171709440000.0, book.getNumber(13, 1));
            // COUNTIF gets a plain value where a range belongs, which gives #VALUE!.
            Assert.Equal("#VALUE!", book.getText(14, 1));
        }

        [Fact]
        public void RelativeReferencesPastTheFirstRowOrColumnWrapToTheGridsEnd()
        {
            // The expected results show that an offset landing before the first row or column
            // wraps to the grid's end. Column 1 - 2 = -1 plus 256 gives 255 (IU), and row 11 - 12
            // = -1 plus 65536 gives 65535. The cells placed there hold 7 and 5.
            const string xml = "<workbook n=\"Book\" v=\"5.1\">" +
                "<sheet n=\"Sheet1\" p=\"1\" r=\"1\" c=\"1\" s=\"20\" d=\"10\"/>" +
                "<c r=\"10\" c=\"255\" t=\"2\" v=\"7\"/>" +
                "<c r=\"65535\" c=\"1\" t=\"2\" v=\"5\"/>" +
                "<c r=\"10\" c=\"1\" t=\"8\" v=\"c(1,10,-2,2)\"/>" +              // column 1 - 2: IU10
                "<c r=\"11\" c=\"1\" t=\"8\" v=\"c(1,-12,1,1)\"/>" +              // row 11 - 12: A65535
                "<c r=\"12\" c=\"1\" t=\"8\" v=\"157(r(1,10,-2,10,-2,10))\"/>" +  // =SUM(IU10)
                "</workbook>";
            Workbook book = new WorkbookRecordLoader().GetWorkbook(xml);

            Assert.Equal(7.0, book.getNumber(10, 1));
            Assert.Equal(5.0, book.getNumber(11, 1));
            Assert.Equal(7.0, book.getNumber(12, 1));
        }

        [Fact]
        public void DatabaseConversionAndDateFunctions()
        {
            Workbook book = Load(
                "409(r(1,5,4,6),v(\"Qty\"),r(6,5,7,5))",   // =DSUM(E1:F4,"Qty",E6:E7)
                "506(v(\"FF\"))",                            // =HEX2DEC("FF")
                "604(v(38061))");                          // =WEEKDAY(38061), a Monday

            // Only the rows whose Name is a count (F2 5 and F4 1), so DSUM is 5 + 1 = 6. FF is
            // 255. WEEKDAY numbers Sunday 1, so a Monday gives 2.
            Assert.Equal(6.0, book.getNumber(10, 1));
            Assert.Equal(255.0, book.getNumber(11, 1));
            Assert.Equal(2.0, book.getNumber(12, 1));
        }

        [Fact]
        public void RoundingDomainErrorsAndBadConversions()
        {
            Workbook book = Load(
                "131(v(2.121),v(2))",               // =ROUNDUP(2.121,2)
                "132(v(2.129),v(2))",               // =ROUNDDOWN(2.129,2)
                "131(v(-2.121),v(2))",              // =ROUNDUP(-2.121,2)
                "209(v(1),v(0),v(1),v(false))",     // =NORMDIST(1,0,1,FALSE)
                "136(v(-4))",                       // =SQRT(-4)
                "116(v(-1))",                       // =FACT(-1)
                "121(v(-1))",                       // =LOG(-1)
                "136(v(\"a\"))",                    // =SQRT("a")
                "502(v(2.5))",                      // =DEC2BIN(2.5)
                "506(v(\"XYZ\"))");                 // =HEX2DEC("XYZ")

            book.recalc();
            // ROUNDUP moves away from zero and ROUNDDOWN toward it, so -2.121 goes to -2.13.
            // NORMDIST with FALSE is the density e^-0.5/sqrt(2π) = 0.2419707. Negative or
            // out-of-domain numbers give #NUM!, text where a number belongs gives #VALUE!, and a
            // fractional DEC2BIN input or a non-hex string gives #NUM!.
            Assert.Equal(2.13, book.getNumber(10, 1), 9);
            Assert.Equal(2.12, book.getNumber(11, 1), 9);
            Assert.Equal(-2.13, book.getNumber(12, 1), 9);
            Assert.Equal(0.2419707, book.getNumber(13, 1), 7);
            Assert.Equal("#NUM!", book.getText(14, 1));
            Assert.Equal("#NUM!", book.getText(15, 1));
            Assert.Equal("#NUM!", book.getText(16, 1));
            Assert.Equal("#VALUE!", book.getText(17, 1));
            Assert.Equal("#NUM!", book.getText(18, 1));
            Assert.Equal("#NUM!", book.getText(19, 1));
        }

        [Fact]
        public void LookupFunctions()
        {
            Workbook book = Load(
                "650(v(b),r(2,5,4,6),v(2),v(false))",   // =VLOOKUP("b",E2:F4,2,FALSE)
                "650(v(5),r(1,1,3,1),v(1))",            // =VLOOKUP(5,A1:A3,1), sorted: 4
                "652(v(6),r(1,1,3,1),v(0))",            // =MATCH(6,A1:A3,0)
                "650(v(z),r(2,5,4,6),v(2),v(false))");  // no match

            // VLOOKUP with FALSE matches b exactly in E3 and returns F3, 7. Sorted lookup of 5 in
            // 2, 4, 6 takes the largest value not above it, 4. MATCH with 0 finds 6 at position 3,
            // and z, found nowhere, gives #N/A.
            Assert.Equal(7.0, book.getNumber(10, 1));
            Assert.Equal(4.0, book.getNumber(11, 1));
            Assert.Equal(3.0, book.getNumber(12, 1));
            Assert.Equal("#N/A", book.getText(13, 1));
        }

        /// <summary>
        /// TwiceLib stands in for the .NET user function library: it returns twice its first
        /// argument and expects that argument to arrive as a java.lang.Double.
        /// </summary>
        private class TwiceLib : IDotNetUserDefinedFunctionLib
        {
            public object evaluate(string name, string description, string details, object[] arguments)
            {
                return new java.lang.Double(2 * ((java.lang.Double)arguments[0]).doubleValue());
            }
        }

        [Fact]
        public void UserFunctionsGoToTheDotNetLibrary()
        {
            // The udf element ties number 1000, used as the function number in the formulas below,
            // to a user function.
            const string xml = "<workbook n=\"Book\" v=\"5.1\">" +
                "<udf i=\"1000\" l=\"DotNet\" a=\"Twice\" c=\"\" f=\"\" p=\"1\"/>" +
                "<sheet n=\"Sheet1\" p=\"1\" r=\"1\" c=\"1\" s=\"5\" d=\"5\"/>" +
                "<c r=\"1\" c=\"1\" t=\"2\" v=\"21\"/>" +
                "<c r=\"2\" c=\"1\" t=\"8\" v=\"1000(c(1,1))\"/>" +
                "<c r=\"3\" c=\"1\" t=\"8\" v=\"1000(4(c(1,1),v(0)))\"/>" +
                "</workbook>";
            // The library is a static setting, so the finally block clears it and later tests run
            // without it.
            UserFunctionCall.UserFunctionLib = new TwiceLib();
            try
            {
                Workbook book = new WorkbookRecordLoader().GetWorkbook(xml);
                // A1 is 21, so Twice returns 42. In the next cell the argument A1/0 is already an
                // error, and #DIV/0! is what the cell yields.
                Assert.Equal(42.0, book.getNumber(2, 1));
                Assert.Equal("#DIV/0!", book.getText(3, 1));
            }
            finally
            {
                UserFunctionCall.UserFunctionLib = null;
            }
        }

        [Fact]
        public void ErrorValues()
        {
            Workbook book = Load(
                "4(c(1,1),v(0))",          // =A1/0
                "1(c(1,5),v(1))",          // =E1+1 with E1 the text Name
                "52()",                    // =NA()
                "999(c(1,1))",             // a number that names no function
                "1(e(2),v(1))");           // =#DIV/0!+1

            // Text plus a number gives #VALUE!, an unknown function number gives #NAME?, and an
            // error operand passes through unchanged.
            Assert.Equal("#DIV/0!", book.getText(10, 1));
            Assert.Equal("#VALUE!", book.getText(11, 1));
            Assert.Equal("#N/A", book.getText(12, 1));
            Assert.Equal("#NAME?", book.getText(13, 1));
            Assert.Equal("#DIV/0!", book.getText(14, 1));
            // A cell whose result is an error still reports the FORMULA cell type.
            Assert.Equal(CalcEngine.FORMULA, book.getCellType(10, 1));
        }

        [Fact]
        public void ACircularReferenceIsReported()
        {
            // A10 = A11 + 1 and A11 = A10 * 2.
            Workbook book = Load("1(c(11,1),v(1))", "3(c(10,1),v(2))");

            // Reading either cell of the loop A10 → A11 → A10 throws instead of returning a value.
            Assert.Throws<CircularReferenceException>(() => book.getNumber(10, 1));
        }

        [Fact]
        public void SettingAnInputRecomputesTheDependentFormula()
        {
            Workbook book = Load("1(3(c(1,1),v(2)),c(1,2))", "157(r(1,1,3,1))");
            Assert.Equal(7.0, book.getNumber(10, 1));

            // No recalc is called here, yet the test expects fresh results: 10*2+3 = 23 and 10+4+6
            // = 20. After B1 becomes 1 and recalc runs, 20+1 = 21.
            book.setNumber(1, 1, 10.0);
            Assert.Equal(23.0, book.getNumber(10, 1));
            Assert.Equal(20.0, book.getNumber(11, 1));

            book.setNumber(1, 2, 1.0);
            book.recalc();
            Assert.Equal(21.0, book.getNumber(10, 1));
        }
    }
}
