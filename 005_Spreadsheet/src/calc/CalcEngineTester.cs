/*
 * Drives a CalcEngine through its public API and prints each result with a label on standard
 * output, so a run is judged by reading the printed lines against the loaded workbook. Each static
 * routine takes a ready engine and keeps no state of its own, so each one sees whatever cells,
 * active sheet and flags the routines called before it left in the engine. Most routines both read
 * fixed cells or names and write back through the overloads that take the active sheet, a 1-based
 * sheet index or a sheet name. The save/load round trip and the error probes report problems as
 * printed lines rather than by failing. Checked Java exceptions from streams, date parsing and the
 * engine are caught where they arise.
 */
using System;
using java.io;

namespace Spreadsheet.calc
{
    /// <summary>
    /// Holds only static test routines; the two instance members just pass ToString and cloning to
    /// the runtime helpers.
    /// </summary>
    public class CalcEngineTester
    {

        /// <summary>
        /// Starts from a reset workbook and runs the calls in a fixed order, because many of them
        /// reuse cell (1, 1) or the name "test" and each read depends on the write just before it.
        /// It ends with a save/load round trip whose mismatches print numbered ERROR lines instead
        /// of throwing. A missing save file ends the routine after printing the stack trace, and
        /// other IOExceptions are printed before it returns.
        /// </summary>
        protected internal static void RunBasicTests(CalcEngine engine)
        {
            // The value the boolean fixture cell must read back after loadState; it matches the
            // true written to row 3 before saving.
            bool expectedBool = true;
            ((Workbook)(object)engine).reset();
            // File name, version and date describe what the engine loaded; they are only printed,
            // never checked.
            string fileName = engine.getFileName();
            java.lang.System.@out.println("ceng.getFileName(): " + fileName);
            java.lang.System.@out.println("version: " + engine.getFileVersion());
            java.lang.System.@out.println("date: " + engine.getFileDate());
            // Sheets are numbered from 1, as the loop in PrintSheetBounds also shows, so this
            // selects the first sheet and the prints that follow should all name it.
            engine.setActiveSheet(1);
            string sheetName = engine.getSheetName(1);
            java.lang.System.@out.println("ceng.getSheetName(): " + sheetName);
            // The returned index is discarded; the call only exercises the lookup on a name the
            // engine has just returned.
            engine.getSheetIndex(sheetName);
            int activeIndex = engine.getActiveSheetIndex();
            java.lang.System.@out.println("ceng.getActiveSheetIndex(): " + activeIndex);
            sheetName = engine.getActiveSheetName();
            java.lang.System.@out.println("ceng.getActiveSheetName(): " + sheetName);
            // formula_cell is read before and after the overwrite so the two prints contrast its
            // formula result with the written text.
            string text = engine.getTextFromNamedCell("formula_cell");
            java.lang.System.@out.println("ceng.getTextFromNamedCell(): " + text);
            // The boolean is turned into 1 or 0 and back before printing, a pattern repeated for
            // every boolean print in this class.
            int flag = engine.isAllowCellFormulaOverwrite() ? 1 : 0;
            java.lang.System.@out.println("ceng.isAllowCellFormulaOverwrite(): " + com.ms.vjsharp.lang.StringImpl.valueOf(flag != 0));
            // With overwrite allowed, writing text into formula_cell is expected to replace the
            // formula; the second read shows what the cell holds afterwards.
            engine.setAllowCellFormulaOverwrite(true);
            engine.setTextInNamedCell("formula_cell", "overwrite");
            text = engine.getTextFromNamedCell("formula_cell");
            java.lang.System.@out.println("ceng.getTextFromNamedCell(): " + text);
            flag = engine.isAllowCellFormulaOverwrite() ? 1 : 0;
            java.lang.System.@out.println("ceng.isAllowCellFormulaOverwrite(): " + com.ms.vjsharp.lang.StringImpl.valueOf(flag != 0));
            // Cell (1, 1) on the active sheet receives a number, then text, then a boolean, each
            // replacing the last; getCellType is read just after the number, so it reports the
            // type code for a numeric cell.
            engine.setNumber(1, 1, 42.42);
            double number = engine.getNumber(1, 1);
            java.lang.System.@out.println("ceng.getNumber(): " + com.ms.vjsharp.lang.StringImpl.valueOf(number));
            int cellType = engine.getCellType(1, 1);
            java.lang.System.@out.println("ceng.getCellType(): " + cellType);
            engine.setText(1, 1, "hello");
            text = engine.getText(1, 1);
            java.lang.System.@out.println("ceng.getText(): " + text);
            engine.setBoolean(1, 1, true);
            flag = engine.getBoolean(1, 1) ? 1 : 0;
            java.lang.System.@out.println("ceng.getBoolean(): " + com.ms.vjsharp.lang.StringImpl.valueOf(flag != 0));
            // The cell is cleared once through clearCell and once through clearRange with a Range
            // of five 1 arguments, and recalc follows so later reads see recomputed formulas.
            engine.clearCell(1, 1);
            engine.clearRange(new Range(1, 1, 1, 1, 1));
            engine.recalc();
            // Static and dynamic bounds of the active sheet are printed side by side with no
            // comparison, so any difference between them has to be spotted in the output.
            int value = engine.getStaticMinRow();
            java.lang.System.@out.println("ceng.getStaticMinRow(): " + value);
            value = engine.getStaticMinCol();
            java.lang.System.@out.println("ceng.getStaticMinCol(): " + value);
            value = engine.getStaticMaxRow();
            java.lang.System.@out.println("ceng.getStaticMaxRow(): " + value);
            value = engine.getStaticMaxCol();
            java.lang.System.@out.println("ceng.getStaticMaxCol(): " + value);
            value = engine.getDynamicMinRow();
            java.lang.System.@out.println("ceng.getDynamicMinRow(): " + value);
            value = engine.getDynamicMinCol();
            java.lang.System.@out.println("ceng.getDynamicMinCol(): " + value);
            value = engine.getDynamicMaxRow();
            java.lang.System.@out.println("ceng.getDynamicMaxRow(): " + value);
            value = engine.getDynamicMaxCol();
            java.lang.System.@out.println("ceng.getDynamicMaxCol(): " + value);
            // range is kept for the Equals check near the end of this routine, after reset.
            Range range = engine.getRangeFromName("test");
            java.lang.System.@out.println("ceng.getRangeFromName(): " + (object)range);
            engine.setSubstituteError("ERROR");
            int sheetCount = engine.getSheetCount();
            java.lang.System.@out.println("ceng.getSheetCount(): " + sheetCount);
            // setValue takes a string and leaves the typing to the engine: "42", "true" and a
            // date-time string are written through the active-sheet, sheet-name and sheet-index
            // overloads, and getCellType after each prints the type the engine chose.
            engine.setValue(1, 1, "42");
            value = engine.getCellType(1, 1);
            java.lang.System.@out.println("ceng.getCellType(): " + value);
            engine.setValue("Basics", 1, 1, "true");
            value = engine.getCellType("Basics", 1, 1);
            java.lang.System.@out.println("ceng.getCellType(): " + value);
            engine.setValue(2, 1, 1, "1/1/2004 12:23:03.23");
            value = engine.getCellType(1, 1, 1);
            java.lang.System.@out.println("ceng.getCellType(): " + value);
            // Column 1 and column 256 are converted to header text to exercise the conversion at
            // the first column and at a far one.
            text = CalcEngine.getColumnHeaderTextFromNumber(1);
            java.lang.System.@out.println("ceng.getColumnHeaderTextFromNumber(): " + text);
            text = CalcEngine.getColumnHeaderTextFromNumber(256);
            java.lang.System.@out.println("ceng.getColumnHeaderTextFromNumber(): " + text);
            // Named cell "test" receives a number, text, a boolean and a date-time string in turn,
            // each overwriting the last, and the reads in between print what the typed getters
            // return at each step.
            number = engine.getNumberFromNamedCell("test");
            java.lang.System.@out.println("ceng.getNumberFromNamedCell(): " + com.ms.vjsharp.lang.StringImpl.valueOf(number));
            engine.setNumberInNamedCell("test", 42.42);
            text = engine.getTextFromNamedCell("test");
            java.lang.System.@out.println("ceng.getTextFromNamedCell(): " + text);
            engine.setTextInNamedCell("test", "blah");
            engine.setBooleanInNamedCell("test", true);
            flag = engine.getBooleanFromNamedCell("test") ? 1 : 0;
            java.lang.System.@out.println("ceng.getBooleanFromNamedCell(): " + com.ms.vjsharp.lang.StringImpl.valueOf(flag != 0));
            engine.setValueInNamedCell("test", "1/1/2004 12:23:03.23");
            value = engine.getCellTypeFromNamedCell("test");
            java.lang.System.@out.println("ceng.getCellTypeFromNamedCell(): " + value);
            // The array getters return arrays, and valueOf on the array object prints the array's
            // own string form, not its elements, so these lines show only that each call returned.
            double[][] numbers2D = engine.getNumberArrayFrom2DRange("test");
            java.lang.System.@out.println("ceng.getNumberArrayFrom2DRange(): " + com.ms.vjsharp.lang.StringImpl.valueOf((object)numbers2D));
            string[][] texts2D = engine.getTextArrayFrom2DRange("test");
            java.lang.System.@out.println("ceng.getTextArrayFrom2DRange(): " + com.ms.vjsharp.lang.StringImpl.valueOf((object)texts2D));
            double[] numbers1D = engine.getNumberArrayFrom1DRange("test");
            java.lang.System.@out.println("ceng.getNumberArrayFrom1DRange(): " + com.ms.vjsharp.lang.StringImpl.valueOf((object)numbers1D));
            string[] texts1D = engine.getTextArrayFrom1DRange("test");
            java.lang.System.@out.println("ceng.getTextArrayFrom1DRange(): " + com.ms.vjsharp.lang.StringImpl.valueOf((object)texts1D));
            // With auto-persist off, the init, set, set and reset prints trace sheet 1, cell (1,
            // 1) through two setValue calls and a reset, showing what reset leaves in the cell.
            engine.setAutoPersist(false);
            flag = engine.isAutoPersist() ? 1 : 0;
            java.lang.System.@out.println("ceng.isAutoPersist(): " + com.ms.vjsharp.lang.StringImpl.valueOf(flag != 0));
            java.lang.System.@out.println("init: " + engine.getText(1, 1, 1));
            engine.setValue(1, 1, 1, "true");
            java.lang.System.@out.println("set: " + engine.getText(1, 1, 1));
            engine.setValue(1, 1, 1, "4242,21");
            java.lang.System.@out.println("set: " + engine.getText(1, 1, 1));
            engine.reset();
            java.lang.System.@out.println("reset: " + engine.getText(1, 1, 1));
            // Equals is called on the range stored earlier, so a null range at this point would
            // throw NullReferenceException.
            flag = range.Equals((object)new Range(1, 1, 1, 1, 1)) ? 1 : 0;
            java.lang.System.@out.println("r.equals(): " + com.ms.vjsharp.lang.StringImpl.valueOf(flag != 0));
            // The EDate built from date parts is then given serial number 100.0, so the print
            // shows the date after setSerialNum, not the parts passed to the constructor.
            EDate date = new EDate(1974, 3, 2, 8, 23, 12.31);
            date.setSerialNum(100.0);
            java.lang.System.@out.println("Date: " + (object)date);
            java.lang.System.@out.println("MoreMath.log(): " + com.ms.vjsharp.lang.StringImpl.valueOf(MoreMath.log10(3.12)));
            // Rows 1 to 4 of column 1 on the active sheet form the save/load fixture: text, a
            // number, a boolean and an empty cell, matching the four checks after loadState one
            // for one.
            engine.setText(1, 1, "changed");
            engine.setNumber(2, 1, 3.14159);
            engine.setBoolean(3, 1, true);
            engine.clearCell(4, 1);
            try
            {
                engine.setAutoPersist(true);
                string savePath = "c:\\temp\\zSave.xml";
                // Each timing starts before its file stream is opened, so the printed milliseconds
                // include opening the file as well as the save or load.
                long startTime = java.lang.System.currentTimeMillis();
                FileOutputStream output = new FileOutputStream(savePath);
                string savedText = engine.getText(1, 1);
                engine.saveState((java.io.OutputStream)output);
                java.lang.System.@out.println("saveState time: " + (java.lang.System.currentTimeMillis() - startTime));
                // Every fixture cell gets a different value after saving, so each check below
                // passes only if loadState restored that cell; row 4 even gets text so that its
                // check proves the empty state came back.
                engine.setText(1, 1, "blah");
                engine.setNumber(2, 1, 13.0);
                engine.setBoolean(3, 1, false);
                engine.setText(4, 1, "foo");
                startTime = java.lang.System.currentTimeMillis();
                FileInputStream input = new FileInputStream(savePath);
                engine.loadState((java.io.InputStream)input);
                java.lang.System.@out.println("loadState time: " + (java.lang.System.currentTimeMillis() - startTime));
                // Each check prints a numbered ERROR line on mismatch and nothing is thrown, so
                // one bad cell does not hide the others.
                if (!com.ms.vjsharp.lang.StringImpl.equals("changed", (object)engine.getText(1, 1)))
                {
                    java.lang.System.@out.println("ERROR 1- in saving / loading");
                }
                // The number is compared with != on doubles, so the round trip must give back
                // exactly 3.14159, not just a close value.
                if (engine.getNumber(2, 1) != 3.14159)
                {
                    java.lang.System.@out.println("ERROR 2- in saving / loading");
                }
                if (engine.getBoolean(3, 1) != expectedBool)
                {
                    java.lang.System.@out.println("ERROR 3- in saving / loading");
                }
                // Row 4 was cleared before saving, so after loading its text must be the empty
                // string, even though "foo" was written there in between.
                if (!com.ms.vjsharp.lang.StringImpl.equals("", (object)engine.getText(4, 1)))
                {
                    java.lang.System.@out.println("ERROR 4- in saving / loading");
                }
                // The round trip is repeated through a state string and through a File, and the
                // four fixture cells are printed so these forms can be checked by eye, since no
                // ERROR checks follow them.
                string state = engine.getState();
                engine.loadState(state);
                engine.saveState(new File(savePath));
                engine.loadState(new File(savePath));
                java.lang.System.@out.println(engine.getText(1, 1));
                java.lang.System.@out.println(engine.getText(2, 1));
                java.lang.System.@out.println(engine.getText(3, 1));
                java.lang.System.@out.println(engine.getText(4, 1));
            }
            catch (FileNotFoundException notFound)
            {
                // A missing save file ends the routine at once; the return is the same either way,
                // as nothing follows the try.
                notFound.printStackTrace();
                return;
            }
            catch (IOException ioError)
            {
                // Any other IOException from the streams or the save and load calls is printed,
                // and the routine then returns normally.
                ioError.printStackTrace();
            }
            return;
        }

        /// <summary>
        /// Reads fixed cells by sheet index and by the sheet name "Basics", then writes and reads
        /// back numbers, text, dates and booleans through the three-int and sheet-name overloads.
        /// The fixed coordinates only make sense when the engine holds the workbook named in the
        /// first printed line. The three-int overloads take (sheet index, row, col), the order the
        /// error probes in RunNamedCellTests also use.
        /// </summary>
        protected internal static void RunSheetAccessTests(CalcEngine engine)
        {
            java.lang.System.@out.println("gets from KDFuncTester.xls:");
            double number = engine.getNumber(2, 7, 3);
            java.lang.System.@out.println("ceng.getNumber(): " + com.ms.vjsharp.lang.StringImpl.valueOf(number));
            number = engine.getNumber("Basics", 6, 3);
            java.lang.System.@out.println("ceng.getNumber(): " + com.ms.vjsharp.lang.StringImpl.valueOf(number));
            string text = engine.getText(1, 12, 3);
            java.lang.System.@out.println("ceng.getText(): " + text);
            text = engine.getText("Basics", 6, 3);
            java.lang.System.@out.println("ceng.getText(): " + text);
            // Dates come back as EDate objects and are printed using their own string form.
            EDate date = engine.getDate(1, 13, 3);
            java.lang.System.@out.println("ceng.getNumber(): " + (object)date);
            date = engine.getDate("Basics", 13, 3);
            java.lang.System.@out.println("ceng.getNumber(): " + (object)date);
            int flag = engine.getBoolean(1, 8, 3) ? 1 : 0;
            java.lang.System.@out.println("ceng.getBoolean(): " + com.ms.vjsharp.lang.StringImpl.valueOf(flag != 0));
            flag = engine.getBoolean("Basics", 2, 3) ? 1 : 0;
            java.lang.System.@out.println("ceng.getBoolean(): " + com.ms.vjsharp.lang.StringImpl.valueOf(flag != 0));
            // The writes below all land on row 1, column 1, of sheet 1 or of "Basics", and each
            // write is read back at once so the print pairs with it.
            java.lang.System.@out.println("setting and getting w/ new API's:");
            engine.setNumber(1, 1, 1, 42.42);
            number = engine.getNumber(1, 1, 1);
            java.lang.System.@out.println("ceng.getNumber(): " + com.ms.vjsharp.lang.StringImpl.valueOf(number));
            engine.setNumber("Basics", 1, 1, 42.0);
            number = engine.getNumber("Basics", 1, 1);
            java.lang.System.@out.println("ceng.getNumber(): " + com.ms.vjsharp.lang.StringImpl.valueOf(number));
            engine.setText(1, 1, 1, "hi");
            text = engine.getText(1, 1, 1);
            java.lang.System.@out.println("ceng.getText(): " + text);
            engine.setText("Basics", 1, 1, "goofy");
            text = engine.getText("Basics", 1, 1);
            java.lang.System.@out.println("ceng.getText(): " + text);
            // The string forms of setDate can throw the checked java.text.ParseException, so all
            // date writes share one try; a parse failure skips the remaining date checks, prints
            // the stack trace and moves on to the boolean checks.
            try
            {
                // refDate is built once, and in each of the three overload pairs below a string
                // write is followed by a refDate write to the same cell, so the prints alternate
                // between the parsed date and refDate.
                EDate refDate = new EDate(1974, 3, 2, 8, 23, 12.31);
                java.lang.System.@out.println("Date: " + (object)refDate);
                engine.setDate(1, 1, "3/2/1974");
                date = engine.getDate(1, 1);
                java.lang.System.@out.println("ceng.getNumber(): " + (object)date);
                engine.setDate(1, 1, refDate);
                date = engine.getDate(1, 1);
                java.lang.System.@out.println("ceng.getNumber(): " + (object)date);
                engine.setDate(1, 1, 1, "3/2/1974");
                date = engine.getDate(1, 1, 1);
                java.lang.System.@out.println("ceng.getNumber(): " + (object)date);
                engine.setDate(1, 1, 1, refDate);
                date = engine.getDate(1, 1, 1);
                java.lang.System.@out.println("ceng.getNumber(): " + (object)date);
                engine.setDate("Basics", 1, 1, "3/2/1974");
                date = engine.getDate("Basics", 1, 1);
                java.lang.System.@out.println("ceng.getNumber(): " + (object)date);
                engine.setDate("Basics", 1, 1, refDate);
                date = engine.getDate("Basics", 1, 1);
                java.lang.System.@out.println("ceng.getNumber(): " + (object)date);
            }
            catch (java.text.ParseException parseError)
            {
                parseError.printStackTrace();
            }
            engine.setBoolean(1, 1, 1, true);
            flag = engine.getBoolean(1, 1, 1) ? 1 : 0;
            java.lang.System.@out.println("ceng.getBoolean(): " + com.ms.vjsharp.lang.StringImpl.valueOf(flag != 0));
            engine.setBoolean("Basics", 1, 1, false);
            flag = engine.getBoolean("Basics", 1, 1) ? 1 : 0;
            java.lang.System.@out.println("ceng.getBoolean(): " + com.ms.vjsharp.lang.StringImpl.valueOf(flag != 0));
            // The printed cells are on sheet 2 while the clears target sheet 1 and sheet "Basics",
            // so the before and after prints show whether those clears reach these cells.
            java.lang.System.@out.println("clear cells:");
            java.lang.System.@out.println("getText:" + engine.getText(2, 1, 1));
            java.lang.System.@out.println("getText:" + engine.getText(2, 1, 2));
            engine.clearCell(1, 1, 1);
            engine.clearCell("Basics", 1, 2);
            java.lang.System.@out.println("getText:" + engine.getText(2, 1, 1));
            java.lang.System.@out.println("getText:" + engine.getText(2, 1, 2));
            // Names are numbered from 0 to getNameCount() - 1, unlike sheets, which this class
            // counts from 1; the count is read again on every pass.
            for (int i = 0; i < engine.getNameCount(); i++)
            {
                java.lang.System.@out.println("name " + i + " : " + engine.getName(i));
            }
        }

        /// <summary>
        /// Visits sheets 1 through getSheetCount() inclusive, making each one active first because
        /// the bound getters take no sheet argument and report on the active sheet. When the loop
        /// ends, the last sheet stays active, and later calls that use the active sheet will see
        /// it.
        /// </summary>
        protected internal static void PrintSheetBounds(CalcEngine engine)
        {
            for (int sheet = 1; sheet <= engine.getSheetCount(); sheet++)
            {
                string name = engine.getSheetName(sheet);
                engine.setActiveSheet(sheet);
                int staticMaxRow = engine.getStaticMaxRow();
                int staticMaxCol = engine.getStaticMaxCol();
                int maxRow = engine.getStaticMaxRow();
                int maxCol = engine.getStaticMaxCol();
                java.lang.System.@out.println("Sheet: " + name + " (" + staticMaxRow + ", " + staticMaxCol + ", " + maxRow + ", " + maxCol + ")");
            }
        }

        /// <summary>
        /// Reads five named cells through the number, text and boolean getters, then reads them as
        /// dates, so the output shows how each getter converts each cell. It then writes to
        /// formula_cell and finally probes invalid sheets and names, printing each error that is
        /// caught. It depends on the loaded workbook defining all the names it uses; the early
        /// lookups are not guarded, so a missing name there ends the routine with the exception.
        /// </summary>
        protected internal static void RunNamedCellTests(CalcEngine engine)
        {
            double number = engine.getNumberFromNamedCell("value_text");
            java.lang.System.@out.println("ceng.getNumberFromNamedCell(\"" + "value_text" + "\"): " + com.ms.vjsharp.lang.StringImpl.valueOf(number));
            number = engine.getNumberFromNamedCell("value_number");
            java.lang.System.@out.println("ceng.getNumberFromNamedCell(\"" + "value_number" + "\"): " + com.ms.vjsharp.lang.StringImpl.valueOf(number));
            number = engine.getNumberFromNamedCell("value_boolean");
            java.lang.System.@out.println("ceng.getNumberFromNamedCell(\"" + "value_boolean" + "\"): " + com.ms.vjsharp.lang.StringImpl.valueOf(number));
            number = engine.getNumberFromNamedCell("value_error");
            java.lang.System.@out.println("ceng.getNumberFromNamedCell(\"" + "value_error" + "\"): " + com.ms.vjsharp.lang.StringImpl.valueOf(number));
            number = engine.getNumberFromNamedCell("value_date");
            java.lang.System.@out.println("ceng.getNumberFromNamedCell(\"" + "value_date" + "\"): " + com.ms.vjsharp.lang.StringImpl.valueOf(number));
            string text = engine.getTextFromNamedCell("value_text");
            java.lang.System.@out.println("ceng.getTextFromNamedCell(\"" + "value_text" + "\"): " + text);
            text = engine.getTextFromNamedCell("value_number");
            java.lang.System.@out.println("ceng.getTextFromNamedCell(\"" + "value_number" + "\"): " + text);
            text = engine.getTextFromNamedCell("value_boolean");
            java.lang.System.@out.println("ceng.getTextFromNamedCell(\"" + "value_boolean" + "\"): " + text);
            text = engine.getTextFromNamedCell("value_error");
            java.lang.System.@out.println("ceng.getTextFromNamedCell(\"" + "value_error" + "\"): " + text);
            text = engine.getTextFromNamedCell("value_date");
            java.lang.System.@out.println("ceng.getTextFromNamedCell(\"" + "value_date" + "\"): " + text);
            int flag = engine.getBooleanFromNamedCell("value_text") ? 1 : 0;
            java.lang.System.@out.println("ceng.getBooleanFromNamedCell(\"" + "value_text" + "\"): " + com.ms.vjsharp.lang.StringImpl.valueOf(flag != 0));
            flag = engine.getBooleanFromNamedCell("value_number") ? 1 : 0;
            java.lang.System.@out.println("ceng.getBooleanFromNamedCell(\"" + "value_number" + "\"): " + com.ms.vjsharp.lang.StringImpl.valueOf(flag != 0));
            flag = engine.getBooleanFromNamedCell("value_boolean") ? 1 : 0;
            java.lang.System.@out.println("ceng.getBooleanFromNamedCell(\"" + "value_boolean" + "\"): " + com.ms.vjsharp.lang.StringImpl.valueOf(flag != 0));
            flag = engine.getBooleanFromNamedCell("value_error") ? 1 : 0;
            java.lang.System.@out.println("ceng.getBooleanFromNamedCell(\"" + "value_error" + "\"): " + com.ms.vjsharp.lang.StringImpl.valueOf(flag != 0));
            flag = engine.getBooleanFromNamedCell("value_date") ? 1 : 0;
            java.lang.System.@out.println("ceng.getBooleanFromNamedCell(\"" + "value_date" + "\"): " + com.ms.vjsharp.lang.StringImpl.valueOf(flag != 0));
            // There is no named-cell date getter, so each name is resolved to a Range, its sheet
            // is made active and its start cell is read by (row, col); for a name covering several
            // cells, only that start cell is read.
            Range range = engine.getRangeFromName("value_text");
            // This step has to come before getDate, because the two-argument getDate reads from
            // the active sheet.
            engine.setActiveSheet(range.getSheetIndex());
            int row = range.getStartRow();
            int col = range.getStartCol();
            EDate date = engine.getDate(row, col);
            java.lang.System.@out.println("ceng.getDate(\"" + "value_text" + "\"): " + (object)date);
            range = engine.getRangeFromName("value_number");
            engine.setActiveSheet(range.getSheetIndex());
            row = range.getStartRow();
            col = range.getStartCol();
            date = engine.getDate(row, col);
            java.lang.System.@out.println("ceng.getDate(\"" + "value_number" + "\"): " + (object)date);
            range = engine.getRangeFromName("value_boolean");
            engine.setActiveSheet(range.getSheetIndex());
            row = range.getStartRow();
            col = range.getStartCol();
            date = engine.getDate(row, col);
            java.lang.System.@out.println("ceng.getDate(\"" + "value_boolean" + "\"): " + (object)date);
            range = engine.getRangeFromName("value_error");
            engine.setActiveSheet(range.getSheetIndex());
            row = range.getStartRow();
            col = range.getStartCol();
            date = engine.getDate(row, col);
            java.lang.System.@out.println("ceng.getDate(\"" + "value_error" + "\"): " + (object)date);
            range = engine.getRangeFromName("value_date");
            engine.setActiveSheet(range.getSheetIndex());
            row = range.getStartRow();
            col = range.getStartCol();
            date = engine.getDate(row, col);
            java.lang.System.@out.println("ceng.getDate(\"" + "value_date" + "\"): " + (object)date);
            // If the text write below throws PrilaTroException, the exception is ignored, so the
            // next read shows the cell as it stands either way.
            text = engine.getTextFromNamedCell("formula_cell");
            java.lang.System.@out.println("initial value of formula cell: " + text);
            try
            {
                engine.setTextInNamedCell("formula_cell", "test");
            }
            catch (PrilaTroException)
            {
            }
            text = engine.getTextFromNamedCell("formula_cell");
            java.lang.System.@out.println("set text in named formula cell: " + text);
            // The number write is not guarded, so an exception here would leave the routine before
            // the error probes below.
            engine.setNumberInNamedCell("formula_cell", 42.4242);
            number = engine.getNumberFromNamedCell("formula_cell");
            java.lang.System.@out.println("set text in named formula cell: " + com.ms.vjsharp.lang.StringImpl.valueOf(number));
            // Each call below is expected to fail with PrilaTroException: a sheet index out of
            // range, an unknown sheet name or an unknown name. Every call has its own try, so one
            // failure does not skip the rest.
            try
            {
                engine.setActiveSheet(64);
            }
            catch (PrilaTroException e)
            {
                java.lang.System.@out.println("error: " + (object)e);
            }
            try
            {
                engine.setNumber(69, 1, 2, 321.0);
            }
            catch (PrilaTroException e)
            {
                java.lang.System.@out.println("error: " + (object)e);
            }
            try
            {
                engine.getNumber(69, 1, 2);
            }
            catch (PrilaTroException e)
            {
                java.lang.System.@out.println("error: " + (object)e);
            }
            try
            {
                engine.setNumber("x", 1, 2, 321.0);
            }
            catch (PrilaTroException e)
            {
                java.lang.System.@out.println("error: " + (object)e);
            }
            try
            {
                engine.getNumber("x", 1, 2);
            }
            catch (PrilaTroException e)
            {
                java.lang.System.@out.println("error: " + (object)e);
            }
            try
            {
                engine.clearCell("x", 1, 2);
            }
            catch (PrilaTroException e)
            {
                java.lang.System.@out.println("error: " + (object)e);
            }
            try
            {
                engine.getSheetIndex("xyz");
            }
            catch (PrilaTroException e)
            {
                java.lang.System.@out.println("error: " + (object)e);
            }
            try
            {
                range = engine.getRangeFromName("xyxyxy");
            }
            catch (PrilaTroException e)
            {
                java.lang.System.@out.println("error: " + (object)e);
            }
            try
            {
                range = engine.getRangeFromName("colShift");
            }
            catch (PrilaTroException e)
            {
                java.lang.System.@out.println("error: " + (object)e);
            }
            try
            {
                range = engine.getRangeFromName("SumFormula2");
            }
            catch (PrilaTroException e)
            {
                java.lang.System.@out.println("error: " + (object)e);
            }
        }

        /// <summary>
        /// Reads a fixed XML file line by line into one string only to echo it as INPUT, then
        /// passes the File itself, not that string, to processXMLState and prints the returned
        /// string. An IOException raised anywhere in the try is printed and ends the routine.
        /// </summary>
        protected internal static void ProcessXmlFile(CalcEngine engine)
        {
            try
            {
                java.io.File inputFile = new java.io.File("C:\\kd\\PrilaTroTest\\PelbeTra\\xmlprob\\inputXML.xml");
                BufferedReader reader = new BufferedReader(new FileReader(inputFile));
                string line = reader.readLine();
                string content = "";
                while (line != null)
                {
                    // readLine strips line terminators, so CRLF is added back after each line; a
                    // non-empty file yields text ending in CRLF, and an empty file leaves content
                    // as "".
                    content = com.ms.vjsharp.lang.StringImpl.valueOf((object)content) + line + "\r\n";
                    line = reader.readLine();
                }

                reader.close();
                java.lang.System.@out.println("INPUT:");
                java.lang.System.@out.println(content);
                // The engine reads the file from disk again, so the echoed INPUT matches what was
                // processed only if the file did not change in between.
                string result = engine.processXMLState(inputFile);
                java.lang.System.@out.println("RETURN:");
                java.lang.System.@out.println(result);
            }
            catch (IOException e)
            {
                e.printStackTrace();
            }
        }

        /// <summary>
        /// Delegates the string form to the runtime's ObjectImpl.jloToString instead of using the
        /// .NET default.
        /// </summary>
        public override string ToString()
        {
            return com.ms.vjsharp.lang.ObjectImpl.jloToString((object)this);
        }

        /// <summary>
        /// This member hides Object.MemberwiseClone rather than overriding it; it calls the
        /// runtime's ObjectImpl.clone and then returns a shallow field-by-field copy from
        /// base.MemberwiseClone.
        /// </summary>
        public virtual object MemberwiseClone()
        {
            com.ms.vjsharp.lang.ObjectImpl.clone((object)this);
            return base.MemberwiseClone();
        }
    }
}
