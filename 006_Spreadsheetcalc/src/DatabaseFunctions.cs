/*
 * Computes the database aggregates (average, count, counta, get, max, min, product, sample and
 * population deviation and variance, sum) over a worksheet range whose first row holds headers. A
 * criteria range whose first row names columns and whose second row holds conditions filters the
 * rows. Each public method forwards a function code to Evaluate. Evaluate finds the field column,
 * reads conditions through ReadCriteria, and asks one of two Matches overloads whether each data
 * row qualifies. It then accumulates counts, sums or sums of squares, seeded by InitialValue and
 * finished by ComputeResult. The caller's result object serves as a scratch cell during the scan
 * and is the value returned.
 */
using System;
using com.ms.vjsharp.util;

namespace Spreadsheet.calc {

	internal sealed class DatabaseFunctions {
		#region Constant Fields

		/// <summary>
		/// Every switch in this class dispatches on these codes. A new function needs a case in
		/// InitialValue, both Matches overloads, Evaluate's accumulation switch and ComputeResult,
		/// each of which throws PrilaTroException on an unknown code.
		/// </summary>
		public const int DCount = 1;

		public const int DProduct = 2;

		public const int DStdDev = 3;

		public const int DStdDevP = 4;

		public const int DVar = 5;

		public const int DVarP = 6;

		public const int DSum = 7;

		public const int DCountA = 8;

		public const int DGet = 9;

		public const int DMax = 10;

		public const int DMin = 11;

		public const int DAverage = 12;

		#endregion Constant Fields


		internal DatabaseFunctions() {
		}

		/// <summary>
		/// Turns scan totals into the final value. value is Evaluate's accumulator: a count, sum,
		/// product, running extreme or match count, depending on function. sum and sumOfSquares are
		/// filled only for deviation and variance. averageCount carries the row count for average
		/// and is reused as a temporary in the deviation and variance cases. noMatch is true when
		/// no row qualified.
		/// </summary>
		private static CalcValue ComputeResult(int function, CalcValue result, double value, double sum, double sumOfSquares, double averageCount, System.Boolean noMatch) {
            FormulaError error;
            switch (function)
            {
                case 1:
                case 7:
                case 8:
                    result.SetNumber(value);
                    break;
                case 2:
                    // Product starts at 1, so with no qualifying rows it would report 1; noMatch
                    // turns that into 0.
                    if (noMatch)
                    {
                        value = 0;
                    }
                    result.SetNumber(value);
                    break;
                case 3:
                    // Sample deviation uses (n·Σx² − (Σx)²) / (n(n−1)), where value is n. Values 2
                    // and 4 give n=2, Σx=6 and Σx²=20, so (40−36)/2 = 2 and the result is √2 ≈
                    // 1.414. Zero or one match would divide by zero, so it gives #DIV/0!.
                    if (value != 0 && value != 1)
                    {
                        averageCount = System.Math.Sqrt((value * sumOfSquares - sum * sum) / (value * (value - 1)));
                        result.SetNumber(averageCount);
                    }
                    else
                    {
                        error = FormulaError.DivZero;
                        result.SetError(error);
                    }
                    break;
                case 4:
                    if (value != 0)
                    {
                        // The population form divides by n² instead; the same values 2 and 4 give
                        // (40−36)/4 = 1.
                        averageCount = System.Math.Sqrt((value * sumOfSquares - sum * sum) / (value * value));
                        result.SetNumber(averageCount);
                    }
                    else
                    {
                        error = FormulaError.DivZero;
                        result.SetError(error);
                    }
                    break;
                case 5:
                    if (value != 0 && value != 1)
                    {
                        // Variance is the same expression without the square root: 2 for the
                        // sample of 2 and 4, and 1 in the population case below.
                        averageCount = (value * sumOfSquares - sum * sum) / (value * (value - 1));
                        result.SetNumber(averageCount);
                    }
                    else
                    {
                        error = FormulaError.DivZero;
                        result.SetError(error);
                    }
                    break;
                case 6:
                    if (value != 0)
                    {
                        averageCount = (value * sumOfSquares - sum * sum) / (value * value);
                        result.SetNumber(averageCount);
                    }
                    else
                    {
                        error = FormulaError.DivZero;
                        result.SetError(error);
                    }
                    break;
                case 9:
                    // Get reaches this case only when the match count is not exactly 1, because
                    // Evaluate returns a single match itself; several matches give #NUM! and none
                    // gives #VALUE!.
                    if (value > 1)
                    {
                        error = FormulaError.NumError;
                        result.SetError(error);
                    }
                    else if (value == 0)
                    {
                        error = FormulaError.ValueError;
                        result.SetError(error);
                    }
                    break;
                case 10:
                    // Max is seeded with negative infinity, and if it is still there no row
                    // qualified, so the result becomes 0; min below does the same with positive
                    // infinity.
                    if (value == System.Double.NegativeInfinity)
                    {
                        value = 0;
                    }
                    result.SetNumber(value);
                    break;
                case 11:
                    if (value == System.Double.PositiveInfinity)
                    {
                        value = 0;
                    }
                    result.SetNumber(value);
                    break;
                case 12:
                    // Here averageCount is the number of qualifying rows, so a sum of 12 over 3
                    // rows gives 4.
                    if (averageCount != 0)
                    {
                        value /= averageCount;
                        result.SetNumber(value);
                    }
                    else
                    {
                        error = FormulaError.DivZero;
                        result.SetError(error);
                    }
                    break;
                default:
                    PrilaTroException exception = new PrilaTroException("Error executing Database function 3");
                    throw exception;
            }           
			return result;
		}

		/// <summary>
		/// Decides whether a row counts. cell is the row's field-column cell, which must suit the
		/// function. fieldValue is the value in the criteria-named column, tested by criterion. For
		/// max and min, current is the running extreme, and only a cell that beats it qualifies.
		/// For the numeric aggregates and for max and min, an error in the field cell is thrown,
		/// and Evaluate makes it the result.
		/// </summary>
		private static bool Matches(int function, double current, CalcValue cell, Criterion criterion, CalcValue fieldValue) {
            int matched = 0;
            switch (function)
            {
                case 1:
                    // Count considers only numeric cells; text, empty and error cells are skipped
                    // without raising.
                    if (cell.IsValidNumber())
                    {
                        if (criterion.Evaluate(fieldValue, true))
                        {
                            matched = 1;
                        }
                        else
                        {
                            matched = 0;
                        }
                    }
                    break;
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 12:
                    // The numeric aggregates also skip text and empty cells, but a cell holding an
                    // error aborts the whole evaluation with that error.
                    if (cell.IsValidNumber())
                    {
                        if (criterion.Evaluate(fieldValue, true))
                        {
                            matched = 1;
                        }
                        else
                        {
                            matched = 0;
                        }
                    }
                    else if (cell.IsError())
                    {
                        throw cell.GetError();
                    }
                    break;
                case 8:
                    if (!cell.IsEmpty())
                    {
                        if (criterion.Evaluate(fieldValue, true))
                        {
                            matched = 1;
                        }
                        else
                        {
                            matched = 0;
                        }
                    }
                    break;
                case 9:
                    if (criterion.Evaluate(fieldValue, true))
                    {
                        matched = 1;
                    }
                    else
                    {
                        matched = 0;
                    }
                    break;
                case 10:
                    // current starts at negative infinity, so the first finite numeric cell
                    // passes; a tie does not pass, because the test is strictly greater.
                    if (cell.IsValidNumber() && cell.AsNumber() > current)
                    {
                        if (criterion.Evaluate(fieldValue, true))
                        {
                            matched = 1;
                        }
                        else
                        {
                            matched = 0;
                        }
                    }
                    else if (cell.IsError())
                    {
                        throw cell.GetError();
                    }
                    break;
                case 11:
                    if (cell.IsValidNumber() && cell.AsValue().AsNumber() < current)
                    {
                        if (criterion.Evaluate(fieldValue, true))
                        {
                            matched = 1;
                        }
                        else
                        {
                            matched = 0;
                        }
                    }
                    else if (cell.IsError())
                    {
                        throw cell.GetError();
                    }
                    break;
                default:
                    PrilaTroException exception = new PrilaTroException("Error executing Database function 1");
                    throw exception;
            }           
			return matched != 0;
		}

		/// <summary>
		/// Applies the same type rules without a criterion; Evaluate uses it when there are no
		/// conditions, and fieldValue is not consulted.
		/// </summary>
		private static bool Matches(int function, double current, CalcValue cell, CalcValue fieldValue) {
            int matched = 0;
            switch (function)
            {
                case 1:
                    if (cell.IsValidNumber())
                    {
                        matched = 1;
                    }
                    break;
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 12:
                    if (cell.IsValidNumber())
                    {
                        matched = 1;
                    }
                    else if (cell.IsError())
                    {
                        throw cell.GetError();
                    }
                    break;
                case 8:
                    if (!cell.IsEmpty())
                    {
                        matched = 1;
                    }
                    break;
                case 9:
                    matched = 1;
                    break;
                case 10:
                    if (cell.IsValidNumber() && cell.AsNumber() > current)
                    {
                        matched = 1;
                    }
                    else if (cell.IsError())
                    {
                        throw cell.GetError();
                    }
                    break;
                case 11:
                    if (cell.IsValidNumber() && cell.AsValue().AsNumber() < current)
                    {
                        matched = 1;
                    }
                    else if (cell.IsError())
                    {
                        throw cell.GetError();
                    }
                    break;
                default:
                    PrilaTroException exception = new PrilaTroException("Error executing Database function 1");
                    throw exception;
            }           
			return matched != 0;
		}

		/// <summary>
		/// Shared driver for every public function. database and criteria must both be Range
		/// references and field must not hold an error, otherwise the result is #VALUE!. Any
		/// FormulaError thrown during the scan ends up as the result.
		/// </summary>
		private static CalcValue Evaluate(Workbook workbook, CalcValue result, Reference database, CalcValue field, Reference criteria, int function) {
            Range databaseRange;
            Range criteriaRange;
            try
            {
			    if (database is Range && criteria is Range && !field.IsError())
			    {
				    databaseRange = (Range)database;
				    criteriaRange = (Range)criteria;
			    }
			    else
			    {
				    throw FormulaError.ValueError;
			    }
            }
            catch (FormulaError error)
            {
			    result.SetError(error);
			    return result;
            }
        
			Worksheet databaseSheet = workbook.GetSheetByIndex(databaseRange.getSheetIndex());
			int firstColumn = databaseRange.getStartCol();
			int lastColumn = databaseRange.getEndCol();
			int headerRow = databaseRange.getStartRow();
			int lastRow = databaseRange.getEndRow();
			// The criteria may sit on a different sheet from the database; each range's own sheet
			// index is used.
			Worksheet criteriaSheet = workbook.GetSheetByIndex(criteriaRange.getSheetIndex());
			int matchedRow = -1;
			bool rowMatches = false;
			int noMatch = 1;
			bool counted = false;
			bool fieldNotFound = true;
			// accumulated is seeded by InitialValue; sum and sumOfSquares serve only deviation and
			// variance, and count serves only average.
			double accumulated = InitialValue(function);
			double sumOfSquares = 0;
			double sum = 0;
			double count = 0;
			int fieldColumn = 0;
			try
			{
				// A field whose value type code is 2 is read as a 1-based column position in the
				// database. Field 3 on a range starting at column 5 gives column 7, and a position
				// outside the range leaves fieldNotFound true.
				if (field.GetValueType() == 2)
				{
					fieldColumn = firstColumn + Utilities.doubleToInt(field.AsNumber()) - 1;
					fieldNotFound = fieldColumn < firstColumn || fieldColumn > lastColumn;
				}
				else
				{
					// Otherwise the field is compared with every header. The loop does not stop at
					// the first hit, so with duplicate headers the rightmost one is used.
					for (int column = firstColumn; column <= lastColumn; column++)
					{
						result.CopyFrom(databaseSheet.GetCell(headerRow, column));
						if (field.IsEqualTo(result))
						{
							fieldColumn = column;
							fieldNotFound = false;
						}
					}
				}
				// Both ranges need a header row plus at least one more row; a field matching no
				// column, or a one-row range, gives #VALUE!.
				if (fieldNotFound || criteriaRange.getRowCount() <= 1 || databaseRange.getRowCount() <= 1)
				{
					result.SetError(FormulaError.ValueError);
					return result;
				}              
				java.util.Vector conditions = ReadCriteria(criteriaSheet, criteriaRange);
				for (int row = headerRow + 1; row <= lastRow; row++)
				{
					counted = false;
					// With no conditions, a row qualifies on the field cell's type alone (plus the
					// running extreme for max and min).
					if (conditions.size() == 0)
					{
						result.CopyFrom(databaseSheet.GetCell(row, fieldColumn));
						CalcValue cellValue = databaseSheet.GetCell(row, fieldColumn);
						if (Matches(function, accumulated, cellValue, result))
						{
							rowMatches = true;
						}
						else
						{
							rowMatches = false;
						}
					}
					else
					{
						// allMatch gives AND semantics. Once one condition fails, the column loop
						// is skipped for that and every later condition, leaving rowMatches false.
						// A condition whose name matches no database header leaves rowMatches
						// unchanged.
						bool allMatch = true;
						var entries = conditions.elements();
						while (entries.hasMoreElements())
						{
							CriteriaEntry entry = (CriteriaEntry)entries.nextElement();
							for (int dataColumn = firstColumn; dataColumn <= lastColumn && allMatch; dataColumn++)
							{
								// Headers are matched by the database header cell's formula text.
								// The criterion tests the value in that column (copied into
								// result), while Matches checks the field column's cell for type.
								if (entry.Name.Equals(databaseSheet.GetFormula(headerRow, dataColumn)))
								{
									result.CopyFrom(databaseSheet.GetCell(row, dataColumn));
									CalcValue targetValue = databaseSheet.GetCell(row, fieldColumn);
									if (Matches(function, accumulated, targetValue, entry.Context, result))
									{
										rowMatches = true;
									}
									else
									{
										allMatch = false;
										rowMatches = false;
									}
								}
							}
						}
					}
					if (rowMatches && counted == false)
					{
						noMatch = 0;
						switch (function)
						{
							case 1:
							case 8:
								accumulated = accumulated + 1;					
								break;    
							case 2:
								accumulated = accumulated * (databaseSheet.GetNumber(row, fieldColumn));					
								break;		
							case 3:
							case 4:
							case 5:
							case 6:
								// Deviation and variance keep n in accumulated, plus Σx and Σx²,
								// for ComputeResult's one-pass formula.
								accumulated = accumulated + 1;
								sumOfSquares = sumOfSquares + (databaseSheet.GetNumber(row, fieldColumn) * databaseSheet.GetNumber(row, fieldColumn));
								sum = sum + databaseSheet.GetNumber(row, fieldColumn);					
								break;   					
							case 7:
								accumulated = accumulated + databaseSheet.GetNumber(row, fieldColumn);					
								break;
							case 9:
								accumulated = accumulated + 1;
								// Get counts matches and remembers the last matching row, which is
								// used only when exactly one row matched.
								matchedRow = row;
								break;
							case 10:
							case 11:
								// Max and min simply overwrite, because Matches admitted this cell
								// only when it beats the previous extreme.
								accumulated = databaseSheet.GetNumber(row, fieldColumn);
								break;
							case 12:
								// Average keeps its row count separately and passes it to
								// ComputeResult as averageCount.
								count = count + 1;
								accumulated = accumulated + databaseSheet.GetNumber(row, fieldColumn);
								break;
							default:
								PrilaTroException exception = new PrilaTroException("Error executing Database function 2");
								throw exception;
						}
						counted = true;
						rowMatches = false;
					}
				}             
                // When Get finds exactly one match, that cell is copied into result directly,
                // bypassing ComputeResult.
                if (function == 9 && accumulated == 1)
                {
                    result.CopyFrom(databaseSheet.GetCell(matchedRow, fieldColumn));
                    return result;
                }      
				// noMatch stays 1 only when no row qualified; ComputeResult uses it to turn an
				// empty product into 0.
				result = ComputeResult(function, result, accumulated, sum, sumOfSquares, count, noMatch != 0);
			}
			catch (FormulaError error)
			{
				result.SetError(error);
				return result;
			}                 
            return result;
		}

		/// <summary>
		/// Seeds the accumulator with each function's identity: 0 for counts, sums and averages, 1
		/// for product, and negative or positive infinity for max and min, so the first numeric
		/// cell replaces it.
		/// </summary>
		private static double InitialValue(int function) {
            double value;
            switch (function)
            {
                case 1:
                case 3:
                case 4:
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                case 12:
                    value = 0;
                    break ;
                case 2:
                    value = 1;
                    break;
                case 10:
                    value = System.Double.NegativeInfinity;
                    break;
                case 11:
                    value = System.Double.PositiveInfinity;
                    break;
                default:
                    PrilaTroException exception = new PrilaTroException("Error executing Database function");
                    throw exception;
            }         
			return value;
		}

		/// <summary>
		/// Each public method below only forwards to Evaluate with its function code and returns
		/// the filled result.
		/// </summary>
		protected internal static CalcValue Average(Workbook workbook, CalcValue result, Reference database, CalcValue field, Reference criteria) {
			return Evaluate(workbook, result, database, field, criteria, 12);
		}

		protected internal static CalcValue Count(Workbook workbook, CalcValue result, Reference database, CalcValue field, Reference criteria) {
			return Evaluate(workbook, result, database, field, criteria, 1);
		}

		protected internal static CalcValue CountA(Workbook workbook, CalcValue result, Reference database, CalcValue field, Reference criteria) {
			return Evaluate(workbook, result, database, field, criteria, 8);
		}

		protected internal static CalcValue Get(Workbook workbook, CalcValue result, Reference database, CalcValue field, Reference criteria) {
			return Evaluate(workbook, result, database, field, criteria, 9);
		}

		protected internal static CalcValue Max(Workbook workbook, CalcValue result, Reference database, CalcValue field, Reference criteria) {
			return Evaluate(workbook, result, database, field, criteria, 10);
		}

		protected internal static CalcValue Min(Workbook workbook, CalcValue result, Reference database, CalcValue field, Reference criteria) {
			return Evaluate(workbook, result, database, field, criteria, 11);
		}

		protected internal static CalcValue Product(Workbook workbook, CalcValue result, Reference database, CalcValue field, Reference criteria) {
			return Evaluate(workbook, result, database, field, criteria, 2);
		}

		protected internal static CalcValue StdDev(Workbook workbook, CalcValue result, Reference database, CalcValue field, Reference criteria) {
			return Evaluate(workbook, result, database, field, criteria, 3);
		}

		protected internal static CalcValue StdDevP(Workbook workbook, CalcValue result, Reference database, CalcValue field, Reference criteria) {
			return Evaluate(workbook, result, database, field, criteria, 4);
		}

		protected internal static CalcValue Sum(Workbook workbook, CalcValue result, Reference database, CalcValue field, Reference criteria) {
			return Evaluate(workbook, result, database, field, criteria, 7);
		}

		protected internal static CalcValue Var(Workbook workbook, CalcValue result, Reference database, CalcValue field, Reference criteria) {
			return Evaluate(workbook, result, database, field, criteria, 5);
		}

		protected internal static CalcValue VarP(Workbook workbook, CalcValue result, Reference database, CalcValue field, Reference criteria) {
			return Evaluate(workbook, result, database, field, criteria, 6);
		}

		/// <summary>
		/// Builds one CriteriaEntry per criteria column that has both a non-empty header and a
		/// non-empty condition cell, pairing the header text with the condition value. Only a range
		/// of exactly two rows is read; any other height returns an empty vector, and Evaluate then
		/// filters no rows.
		/// </summary>
		private static java.util.Vector ReadCriteria(Worksheet sheet, Range criteria) {
            java.util.Vector entries = new java.util.Vector();
            int firstColumn;
            int lastColumn;
            int headerRow;
            int lastRow;
            firstColumn = criteria.getStartCol();
            lastColumn = criteria.getEndCol();
            headerRow = criteria.getStartRow();
            lastRow = criteria.getEndRow();
            if (lastRow - headerRow != 1)
            {
                return entries;
            }
            for (int row = headerRow + 1; row <= lastRow; row++)
            {
                for (int column = firstColumn; column <= lastColumn; column++)
                {
                    string header = sheet.GetFormula(headerRow, column);
                    CalcValue value = sheet.GetCell(row, column);
                    // Columns with an empty header are ignored, and an empty condition cell under
                    // a header adds no entry.
                    if (!(header).Equals(""))
                    {
                        if (value.IsEmpty())
                        {
                            continue;
                        }
                        CriteriaEntry entry;
                        {
                            CriteriaEntry newEntry = new CriteriaEntry(header, value);
                            entry = newEntry;
                        }
                        entries.addElement(entry);
                    }
                }
            }
            return entries;
		}

	}
}
