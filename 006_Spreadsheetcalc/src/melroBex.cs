/*
 * Provides an AWT logo panel with double-buffered painting, a runtime exception type for XML
 * parsing, an int-keyed chained hash table of SharedFormula objects, and the aggregation behind
 * spreadsheet list functions such as average, count, max, min, product, sum and sum of squares.
 * ListProcessor.EvaluateArguments resolves each formula argument to a range, cell or value and
 * passes every value to AddToStats. AddToStats accumulates into one NumericBounds object, and
 * AssignToCallerObject then turns that accumulator into the result. Function codes are the integer
 * constants on ListProcessor, and only codes 2 through 10 are handled.
 */
using System;


namespace Spreadsheet.calc
{
	using Graphics = java.awt.Graphics;

	/// <summary>
	/// A 44 by 44 panel that draws a fixed pattern of filled circles and polygons, plus a white
	/// centre disc whose size comes from Radius.
	/// </summary>
	internal class LogoPanel : java.awt.Panel
	{
		public LogoPanel() //main constructor
		{
			Radius = 0;

			// Insets are read once here and reused by update for every frame.
			insets = getInsets();

			setLayout(null);

			setSize(44, 44);
		}

		/// <summary>
		/// Layers are drawn back to front, so order matters: concentric circles centred on (20,20),
		/// then polygon pairs, and last the white disc, also centred on (20,20) so it covers the
		/// middle; with Radius 0 the disc has zero width and height.
		/// </summary>
		public override void paint(Graphics g)
		{
			g.setColor(new java.awt.Color(51, 153, 204));
			g.fillArc(4, 4, 32, 32, 0, 360);

			g.setColor(new java.awt.Color(51, 102, 153));
			g.fillArc(8, 8, 24, 24, 0, 360);

			g.setColor(new java.awt.Color(200, 200, 255));
			g.fillArc(16, 16, 8, 8, 0, 360);

			g.setColor(new java.awt.Color(255, 255, 255));
			g.fillArc(18, 18, 4, 4, 0, 360);

			g.setColor(new java.awt.Color(51, 102, 153));
			g.fillPolygon(new int[] { 36, 34, 28, 18, 30, 28 }, new int[] { 18, 11, 3, 0, 11, 12 }, 6);

			g.setColor(new java.awt.Color(51, 153, 204));
			g.fillPolygon(new int[] { 34, 28, 31 }, new int[] { 16, 6, 15 }, 3);

			g.setColor(new java.awt.Color(51, 102, 153));
			g.fillPolygon(new int[] { 18, 11, 3, 0, 11, 12 }, new int[] { 4, 6, 12, 22, 10, 12 }, 6);

			g.setColor(new java.awt.Color(51, 153, 204));
			g.fillPolygon(new int[] { 16, 6, 15 }, new int[] { 6, 12, 9 }, 3);

			g.setColor(new java.awt.Color(51, 102, 153));
			g.fillPolygon(new int[] { 4, 6, 12, 22, 10, 12 }, new int[] { 22, 29, 37, 40, 29, 28 }, 6);

			g.setColor(new java.awt.Color(51, 153, 204));
			g.fillPolygon(new int[] { 6, 12, 9 }, new int[] { 24, 34, 25 }, 3);

			g.setColor(new java.awt.Color(51, 102, 153));
			g.fillPolygon(new int[] { 18, 29, 37, 40, 29, 28 }, new int[] { 36, 34, 28, 18, 30, 28 }, 6);

			g.setColor(new java.awt.Color(51, 153, 204));
			g.fillPolygon(new int[] { 24, 34, 25 }, new int[] { 34, 28, 31 }, 3);

			g.setColor(new java.awt.Color(255, 255, 255));
			g.fillArc(20 - Radius, 20 - Radius, Radius * 2, Radius * 2, 0, 360);
		}


		/// <summary>
		/// Changing the radius calls repaint, so the new disc size is drawn through update below.
		/// </summary>
		protected internal void SetRadius(int radius)
		{
			Radius = radius;

			repaint();
		}


		/// <summary>
		/// The panel is not cleared first: the whole picture is painted into a fresh offscreen
		/// image of the panel's size and copied with one drawImage, offset by the stored insets.
		/// </summary>
		public override void update(Graphics g)
		{
			java.awt.Image buffer = createImage(getSize().width, getSize().height);


			Graphics bufferGraphics = buffer.getGraphics();


			paint(bufferGraphics);

			g.drawImage(buffer, insets.left, insets.top, this);
		}


		/// <summary>
		/// Radius of the white centre disc in pixels, 0 after construction.
		/// </summary>
		internal int Radius;

		private java.awt.Insets insets;
	}

	public class XMLParserException : java.lang.RuntimeException
	{
		public XMLParserException(string by)
			: base(by)
		{
		}
	}

	/// <summary>
	/// Chained hash table mapping int keys to SharedFormula values; each ListNode stores the key in
	/// Value and the mapped object in Owner.
	/// </summary>
	public class CustomHashtable
	{
		protected internal CustomHashtable()
			: this(101, 0.75f)
		{
		}


		protected internal CustomHashtable(int initialCapacity)
			: this(initialCapacity, 0.75f)
		{
		}


		/// <summary>
		/// Rejects a non-positive capacity or load factor with IllegalArgumentException. The resize
		/// threshold is capacity times load factor converted by floatToInt, e.g. the default 101 *
		/// 0.75 = 75.75.
		/// </summary>
		protected internal CustomHashtable(int initialCapacity, float loadFactor)
		{
			if (initialCapacity <= 0 || loadFactor <= 0.0)
			{
				java.lang.IllegalArgumentException exception = new java.lang.IllegalArgumentException();

				throw exception;
			}

			this.loadFactor = loadFactor;

			this.table = new ListNode[initialCapacity];

			threshold = com.ms.vjsharp.util.Utilities.floatToInt(initialCapacity * loadFactor);
		}


		protected internal SharedFormula Get(int key)
		{
			// Masking with int.MaxValue clears the sign bit so negative keys still give a valid
			// index: key -1 becomes 2147483647, and 2147483647 % 101 = 33.
			int index = (key & int.MaxValue) % table.Length;


			for (ListNode node = table[index]; node != null; node = node.Next)
			{
				if (node.Value == key)
				{
					return node.Owner;
				}
			}

			// Because Put rejects null values, a null return here always means the key is absent.
			return null;
		}


		/// <summary>
		/// Replaces and returns the old value for an existing key, or adds an entry and returns
		/// null; a null value throws NullPointerException.
		/// </summary>
		protected internal SharedFormula Put(int key, SharedFormula value)
		{

			if (value == null)
			{
				java.lang.NullPointerException exception = new java.lang.NullPointerException();

				throw exception;
			}


			int index = (key & int.MaxValue) % table.Length;


			for (ListNode node = table[index]; node != null; node = node.Next)
			{
				if (node.Value == key)
				{
					SharedFormula previous = node.Owner;

					node.Owner = value;

					return previous;
				}
			}


			// Growth is checked only for new keys; after Rehash raises the threshold, the
			// recursive call recomputes the bucket index for the larger table and inserts.
			if (count >= threshold)
			{
				Rehash();

				return Put(key, value);
			}


			ListNode entry = new ListNode();


			entry.Value = key;

			entry.Owner = value;

			// New entries are linked in at the head of their bucket chain.
			entry.Next = table[index];

			table[index] = entry;

			count++;

			return null;
		}


		/// <summary>
		/// Grows to 2n+1 buckets (101 becomes 203, with the threshold from 203 * 0.75) and relinks
		/// the existing nodes without allocating new ones; count is unchanged.
		/// </summary>
		private void Rehash()
		{
			int oldCapacity = table.Length;

			ListNode[] oldTable = table;

			int newCapacity = 2 * oldCapacity + 1;

			ListNode[] newTable = new ListNode[newCapacity];

			threshold = com.ms.vjsharp.util.Utilities.floatToInt(newCapacity * loadFactor);

			table = newTable;


			for (int i = oldCapacity; i-- > 0; )
			{
				for (ListNode node = oldTable[i]; node != null; )
				{
					ListNode moved = node;

					node = node.Next;

					// The index must be recomputed because the modulus changed.
					int index = (moved.Value & int.MaxValue) % newCapacity;

					moved.Next = newTable[index];

					newTable[index] = moved;
				}
			}
		}


		private ListNode[] table;

		private int count;

		private int threshold;

		private float loadFactor;
	}

	internal class ListProcessor
	{
		protected internal const int Unspecified = 1;

		protected internal const int Average = 2;

		protected internal const int Count = 3;

		protected internal const int CountA = 4;

		protected internal const int CountBlank = 5;

		protected internal const int Max = 6;

		protected internal const int Min = 7;

		protected internal const int Product = 8;

		protected internal const int Sum = 9;

		protected internal const int SumSq = 10;

		protected internal const int StdDev = 11;

		protected internal const int StdDevP = 12;

		protected internal const int Variance = 13;

		protected internal const int VarianceP = 14;

		protected internal const int DevSq = 15;

		protected internal const int Mode = 16;

		protected internal const int Median = 17;

		protected internal const int Percentile = 18;

		protected internal const int Large = 19;

		protected internal const int Small = 20;

		internal ListProcessor()
		{
		}


		/// <summary>
		/// Types 2 and 8 are accepted outright, empty values never are, and with includeText any
		/// other non-empty value is accepted.
		/// </summary>
		protected internal static bool AcceptsValue(CalcValue value, bool includeText)
		{
			int type = value.GetValueType();
			if (type == 2)
			{
				return true;
			}
			if (type == 8)
			{
				return true;
			}
			if (value.IsEmpty())
			{
				return false;
			}
			if (includeText)
			{
				return true;
			}

			// Side effect: an unevaluated type 4 value is converted with AsNumber and retyped as
			// 2, so later checks see type 2.
			if (type == 4 && !value.HasBeenEvaluated())
			{
				value.AsNumber();

				value.SetValueType((sbyte)2);

				return true;
			}

			return false;
		}


		protected internal static CalcValue EvaluateArguments(Workbook workbook, CalcValue result, int function, IEvaluator[] arguments, bool includeText)
		{
			NumericBounds stats = new NumericBounds();

			int argumentCount = arguments.Length;

			// The stack position is taken once before the loop. Any argument i that is not a
			// Reference is evaluated against the stack item at position - i - 1, so argument 0
			// uses the item just below it.
			int stackIndex = workbook.formulaStack.Position();

			try
			{
				for (int i = 0; i < argumentCount; i++)
				{
					if (arguments[i] == null)
					{
						// A null argument ends the list, and later arguments are ignored.
						break;
					}

					Reference reference;


					if (arguments[i] is Reference)
					{
						reference = (Reference)arguments[i];
					}
					else
					{
						CalcValue stackValue = workbook.formulaStack.ItemAt(stackIndex - i - 1);

						reference = arguments[i].evaluate(stackValue);
					}


					if (reference is Range)
					{
						Range range = (Range)reference;

						Worksheet sheet = workbook.GetSheetByIndex(range.getSheetIndex());

						int startCol = range.getStartCol();

						int endCol = range.getEndCol();

						// Walking a range creates any missing column table and Cell in the sheet,
						// so aggregating over empty areas stores new empty cells.
						for (int col = startCol; col <= endCol; col++)
						{

							KdHashtable column = sheet.columns[col];

							if (column == null)
							{
								column = new KdHashtable();

								sheet.columns[col] = column;
							}


							int startRow = range.getStartRow();

							int endRow = range.getEndRow();

							for (int row = startRow; row <= endRow; row++)
							{

								Cell cell = column.Get(row);


								if (cell == null)
								{
									cell = new Cell(sheet, row, col);

									column.Put(row, cell);
								}


								CalcValue cellValue = cell.GetMarkedValue();


								AddToStats(result, function, stats, cellValue, includeText);
							}
						}
					}
					else if (reference is Cell)
					{
						Cell cell = (Cell)reference;

						CalcValue cellValue = cell.GetMarkedValue();

						// A single cell's value is flagged as evaluated before it is aggregated.
						cellValue.isEvaluated = true;


						AddToStats(result, function, stats, cellValue, includeText);
					}
					else if (reference is CalcValue)
					{
						CalcValue value = (CalcValue)reference;


						AddToStats(result, function, stats, value, includeText);
					}
				}

				AssignToCallerObject(result, function, stats);
			}
			catch (FormulaError error)
			{
				result.SetError(error);


				return result;
			}


			return result;
		}


		/// <summary>
		/// Fields are used as follows: minimum holds the running sum, count the tally, lowerLimit
		/// the maximum, upperLimit the minimum, and step the product; isInclusive records whether
		/// any number reached Max, Min or Product.
		/// </summary>
		private static void AssignToCallerObject(CalcValue result, int function, NumericBounds stats)
		{
			switch (function)
			{
				case 2:
					{
						// Average of 2, 4 and 9 is sum 15 over count 3, giving 5; with no accepted
						// values count is 0 and the result is DivZero.
						if (stats.count == 0)
						{
							result.SetError(FormulaError.DivZero);
						}
						else
						{
							result.SetNumber(stats.minimum / stats.count);
						}

						break;
					}

				case 3:
				case 4:
				case 5:
					{
						result.SetNumber(stats.count);

						break;
					}

				case 6:
					{
						// Max, Min and Product report 0 when no value was accepted, instead of the
						// accumulator's starting value.
						if (!stats.isInclusive)
						{
							stats.lowerLimit = 0;
						}

						result.SetNumber(stats.lowerLimit);

						break;
					}

				case 7:
					{
						if (!stats.isInclusive)
						{
							stats.upperLimit = 0;
						}

						result.SetNumber(stats.upperLimit);

						break;
					}

				case 8:
					{
						if (!stats.isInclusive)
						{
							stats.step = 0;
						}

						result.SetNumber(stats.step);

						break;
					}

				case 9:
				case 10:
					{
						result.SetNumber(stats.minimum);

						break;
					}

				// Codes outside 2 through 10 throw PrilaTroException.
				default:
					{
						PrilaTroException exception = new PrilaTroException("ListProcessor Error");

						throw exception;
					}

			}
		}


		/// <summary>
		/// Folds one value into stats according to function and returns result unchanged. Numeric
		/// cases skip values they do not accept but rethrow an error value, which EvaluateArguments
		/// catches.
		/// </summary>
		private static CalcValue AddToStats(CalcValue result, int function, NumericBounds stats, CalcValue value, bool includeText)
		{
			double number;

			switch (function)
			{
				case 2:
					{
						if (AcceptsValue(value, includeText))
						{
							stats.minimum += value.ToNumber();

							stats.count += 1;
						}
						else if (value.IsError())
						{
							throw value.GetError();
						}

						break;
					}

				case 3:
					{
						// Counts evaluated values of type 2 and unevaluated values that
						// IsValidNumber accepts; text and errors are skipped without throwing.
						if (value.HasBeenEvaluated() && value.GetValueType() == 2 || !value.HasBeenEvaluated() && value.IsValidNumber())
						{
							stats.count += 1;
						}

						break;
					}

				case 4:
					{
						if (!value.IsEmpty())
						{
							stats.count += 1;
						}

						break;
					}

				case 5:
					{
						// Counts empty values and type 4 values whose text is the empty string.
						if (value.IsEmpty() || value.GetValueType() == 4 && com.ms.vjsharp.lang.StringImpl.equals(value.AsText(), (object)""))
						{
							stats.count += 1;
						}

						break;
					}

				case 6:
					{
						if (AcceptsValue(value, includeText))
						{
							number = value.ToNumber();

							stats.isInclusive = true;

							if (number > stats.lowerLimit)
							{
								stats.lowerLimit = number;
							}
						}
						else if (value.IsError())
						{
							throw value.GetError();
						}

						break;
					}

				case 7:
					{
						if (AcceptsValue(value, includeText))
						{
							number = value.ToNumber();

							stats.isInclusive = true;

							if (number < stats.upperLimit)
							{
								stats.upperLimit = number;
							}
						}
						else if (value.IsError())
						{
							throw value.GetError();
						}

						break;
					}

				case 8:
					{
						// Product, Sum and SumSq convert every unevaluated value or valid number
						// through RequireNumber, whatever includeText says.
						if (!value.HasBeenEvaluated() || value.IsValidNumber())
						{
							number = value.RequireNumber();

							stats.isInclusive = true;

							stats.step *= number;
						}
						else if (value.IsError())
						{
							throw value.GetError();
						}

						break;
					}

				case 9:
					{
						if (!value.HasBeenEvaluated() || value.IsValidNumber())
						{
							stats.minimum += value.RequireNumber();
						}
						else if (value.IsError())
						{
							throw value.GetError();
						}

						break;
					}

				case 10:
					{
						if (!value.HasBeenEvaluated() || value.IsValidNumber())
						{
							number = value.RequireNumber();

							// Adds each number squared, so 3 and 4 give 9 + 16 = 25.
							stats.minimum += java.lang.Math.pow(number, 2.0);
						}
						else if (value.IsError())
						{
							throw value.GetError();
						}

						break;
					}

				default:
					{
						PrilaTroException exception = new PrilaTroException("ListProcessor Error");

						throw exception;
					}

			}


			return result;
		}
	}


}
