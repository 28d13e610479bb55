/*
 * Holds one spreadsheet cell result as a tagged union: the valueType tag says whether the number,
 * text, bool or error-code field is live, and each setter writes its field and then the tag. The
 * As… readers convert the live field on demand and cache the conversion in the matching field,
 * throwing a FormulaError for error values. Three comparison entry points dispatch on this value's
 * tag and then on the other's. CompareTo orders mixed kinds, CompareIgnoringCase adds wildcard
 * text matching, and CompareTo(other, approximate) returns Int32.MinValue for pairs it cannot
 * relate.
 */
namespace Spreadsheet.calc
{
	using System;
	public sealed partial class CalcValue : Reference, ICloneable
	{
		
		private const double Tolerance = 1e-06;
		
		/// <summary>
		/// Tag values 1, 2, 4, 8 and 16 mark empty, number, text, bool and error; the switches in
		/// this class test the same numbers as literals.
		/// </summary>
		protected internal const sbyte TypeEmpty = 1;
		
		protected internal const sbyte TypeNumber = 2;
		
		protected internal const sbyte TypeText = 4;
		
		protected internal const sbyte TypeBool = 8;
		
		protected internal const sbyte TypeError = 16;
		
		private const bool BoolTrue = true;
		
		private const bool BoolFalse = false;
		
		/// <summary>
		/// Writes a number as text: no grouping, up to ten decimals, a point as separator.
		/// </summary>
		private static java.text.NumberFormat numberFormat = new java.text.DecimalFormat("0.##########");
		
		/// <summary>
		/// Live when the tag is 2, but SetBool also stores 1 or 0 here.
		/// </summary>
		private double number;
		
		/// <summary>
		/// Live for tag 4; AsText also overwrites it with the text form of the other kinds.
		/// </summary>
		private string text;
		
		/// <summary>
		/// Live for tag 8; AsBool also overwrites it with the bool reading of the other kinds.
		/// </summary>
		private bool boolValue;
		
		/// <summary>
		/// Code of a FormulaError, turned back into an error object by FormulaError.FromCode
		/// whenever it is read.
		/// </summary>
		private sbyte errorCode;
		
		private sbyte valueType;
		
		/// <summary>
		/// Copied by CopyFrom and set through SetEvaluated or by cells handing this value out; this
		/// class only stores and reports it.
		/// </summary>
		protected internal bool isEvaluated;
		
		/// <summary>
		/// Every constructor starts as empty with error code 0 and not evaluated; the typed ones
		/// then call the matching setter, which switches the tag.
		/// </summary>
		public CalcValue()
		{
			this.errorCode = 0;
			this.valueType = 1;
			isEvaluated = BoolFalse;
		}
		
		public CalcValue(double initial)
		{
			this.errorCode = 0;
			this.valueType = 1;
			isEvaluated = BoolFalse;
			this.SetNumber(initial);
		}
		
		public CalcValue(string initial)
		{
			this.errorCode = 0;
			this.valueType = 1;
			isEvaluated = BoolFalse;
			this.SetText(initial);
		}
		
		public CalcValue(FormulaError initial)
		{
			this.errorCode = 0;
			this.valueType = 1;
			isEvaluated = BoolFalse;
			this.SetError(initial);
		}
		
		public CalcValue(bool initial)
		{
			this.errorCode = 0;
			this.valueType = 1;
			isEvaluated = BoolFalse;
			this.SetBool(initial);
		}
		
		protected internal int CompareTo(CalcValue other, bool approximate)
		{
			CalcValue self = this;
			int type = this.valueType;
			switch (type)
			{
				
				// An error on this side is thrown before the other side is looked at.
				case 16:  throw FormulaError.FromCode(this.errorCode);
				
				case 1:  return self.CompareEmptyStrict(other);
				
				case 2:  return self.CompareNumberStrict(other, approximate);
				
				case 8:  return self.CompareBoolStrict(other);
				
				case 4:  return self.CompareTextStrict(other);
				
				default: 
					return 0;
				
			}
		}
		
		private int CompareBoolStrict(CalcValue other)
		{
			int result = System.Int32.MinValue;
			int mine, theirs;
			int otherType = other.GetValueType();
			switch (otherType)
			{
				
				case 4: 
					// other.AsBool() accepts only TRUE or FALSE in any case, or empty text, and
					// throws FormulaError.ValueError for anything else.
					if (boolValue == other.AsBool())
					{
						return 0;
					}
					break;
				
				case 8: 
					mine = boolValue?1:0;
					theirs = other.AsBool()?1:0;
					// false sorts below true: the XOR is zero for equal flags, otherwise the side
					// holding true is greater.
					if ((mine ^ theirs) == 0)
					{
						result = 0;
					}
					else if (mine != 0)
					{
						result = 1;
					}
					else
					{
						result = - 1;
					}
					break;
				
				case 16:  throw other.GetError();
				
				// Empty and number operands leave Int32.MinValue.
				case 1:  break;
				
				case 2:  break;
				}
			return result;
		}
		
		/// <summary>
		/// An empty value never relates to anything in strict mode, not even another empty value.
		/// </summary>
		private int CompareEmptyStrict(CalcValue other)
		{
			int result = System.Int32.MinValue;
			return result;
		}
		
		private int CompareNumberStrict(CalcValue other, bool approximate)
		{
			int result = System.Int32.MinValue;
			double mine, theirs;
			int otherType = other.GetValueType();
			switch (otherType)
			{
				
				// Empty counts as equal only to a number that is exactly 0; any other number keeps
				// Int32.MinValue.
				case 1: 
					if (AsNumber() != 0)
					{
						return result;
					}
					result = 0;
					return result;
				
				case 2: 
					mine = number;
					theirs = other.AsNumber();
					// In approximate mode CompareDoubles allows a gap scaled to this value's
					// magnitude.
					if (approximate)
					{
						result = CompareDoubles(mine, theirs);
						return result;
					}
					if (mine < theirs)
					{
						result = - 1;
						return result;
					}
					if (mine > theirs)
					{
						result = 1;
						return result;
					}
					result = 0;
					return result;
				
				case 4: 
					mine = AsNumber();
					theirs = other.AsNumber();
					// Text whose numeric reading is NaN cannot be related, so the result stays
					// Int32.MinValue.
					if (java.lang.Double.isNaN(theirs))
					{
						return result;
					}
					if (mine < theirs)
					{
						result = - 1;
						return result;
					}
					if (mine == theirs)
					{
						result = 0;
						return result;
					}
					// Only a NaN on this side gets here, since every ordinary pair was settled by
					// the two tests above.
					if (!(mine > theirs))
					{
						return result;
					}
					result = 1;
					return result;
				
				case 16:  throw other.GetError();
				
				// A bool operand is never related to a number here.
				case 8: 
				default: 
					return result;
				}
		}
		
		private int CompareTextStrict(CalcValue other)
		{
			int result = System.Int32.MinValue;
			double mine, theirs;
			int otherType = other.GetValueType();
			switch (otherType)
			{
				
				case 1: 
					mine = AsNumber();
					// Text equals empty only when its numeric reading is exactly 0.
					if (mine == 0)
					{
						return 0;
					}
					break;
				
				case 2: 
					mine = AsNumber();
					theirs = other.AsNumber();
					// Against a number only equality is reported; unequal pairs keep
					// Int32.MinValue, so no order is given.
					if (mine == theirs)
					{
						result = 0;
					}
					break;
				
				case 4: 
					// Both sides are upper-cased before the ordinal comparison, so "abc" and "ABC"
					// give 0.
					result = System.String.CompareOrdinal(text.ToUpper(), other.AsText().ToUpper());
					break;
				
				case 8: 
					// this.AsBool() throws FormulaError.ValueError when this text is not TRUE,
					// FALSE or empty.
					if (AsBool() == other.AsBool())
					{
						return 0;
					}
					break;
				
				case 16:  throw other.GetError();
				}
			return result;
		}
		
		/// <summary>
		/// Only the tag changes; the stale number, text and bool fields stay until a setter or
		/// reader overwrites them.
		/// </summary>
		public void ClearToEmpty()
		{
			this.valueType = 1;
		}
		
		/// <summary>
		/// Shallow copy that shares this value's text string; any exception during copying yields
		/// null instead.
		/// </summary>
		public object MemberwiseClone()
		{
			try
			{
				CalcValue copy = (CalcValue) base.MemberwiseClone();
				return copy;
			}
			catch (System.Exception)
			{
				return null;
			}
		}
		
		/// <summary>
		/// Orders across kinds: empty acts as 0 or as empty text, numbers sort below text and
		/// bools, and bools sort above empty and numbers. An error on either side is thrown rather
		/// than ordered.
		/// </summary>
		protected internal int CompareTo(CalcValue other)
		{
			CalcValue self = this;
			int type = this.valueType;
			switch (type)
			{
				
				case 16:  throw FormulaError.FromCode(this.errorCode);
				
				case 1:  return self.CompareEmpty(other);
				
				case 2:  return self.CompareNumber(other);
				
				case 8:  return self.CompareBool(other);
				
				case 4:  return self.CompareText(other, false);
				
				default: 
					return 0;
				
			}
		}
		
		private int CompareBool(CalcValue other)
		{
			int result = 0;
			int mine, theirs;
			int otherType = other.GetValueType();
			switch (otherType)
			{
				
				// A bool is greater than empty and than any number.
				case 1: 
					result = 1;
					break;
				
				case 2: 
					result = 1;
					break;
				
				case 4: 
					// Text naming the same bool gives 0; any other text, including text that makes
					// AsBool throw, makes the bool greater.
					try
					{
						if (other.AsBool() == boolValue)
						{
							return 0;
						}
					}
					catch (FormulaError)
					{
					}
					result = 1;
					break;
				
				case 8: 
					mine = boolValue?1:0;
					theirs = other.AsBool()?1:0;
					if ((mine ^ theirs) == 0)
					{
						result = 0;
					}
					else if (mine != 0)
					{
						result = 1;
					}
					else
					{
						result = - 1;
					}
					break;
				
				case 16:  throw other.GetError();
				}
			return result;
		}
		
		private int CompareEmpty(CalcValue other)
		{
			int result = 0;
			int theirs;
			double otherNumber;
			int otherType = other.GetValueType();
			switch (otherType)
			{
				
				case 1: 
					result = 0;
					break;
				
				case 2: 
					// Empty acts as 0 against numbers: against 5 it gives -1, against -2 it gives
					// 1, against 0 it gives 0.
					otherNumber = other.AsNumber();
					if (otherNumber < 0)
					{
						result = 1;
					}
					else if (otherNumber > 0)
					{
						result = - 1;
					}
					break;
				
				case 4: 
					// Equal only to empty text; any non-empty text makes the result negative.
					result = System.String.CompareOrdinal("", other.AsText());
					break;
				
				case 8: 
					// Empty equals FALSE and sorts below TRUE.
					theirs = other.AsBool()?1:0;
					if (theirs != 0)
					{
						result = - 1;
					}
					else
					{
						result = 0;
					}
					break;
				
				case 16:  throw other.GetError();
				}
			return result;
		}
		
		private int CompareNumber(CalcValue other)
		{
			int result = 0;
			double current, mine, theirs;
			int otherType = other.GetValueType();
			switch (otherType)
			{
				
				case 1: 
					current = number;
					if (current < 0)
					{
						result = - 1;
					}
					else if (current > 0)
					{
						result = 1;
					}
					break;
				
				case 2: 
					mine = number;
					theirs = other.AsNumber();
					if (mine < theirs)
					{
						result = - 1;
					}
					else if (mine > theirs)
					{
						result = 1;
					}
					break;
				
				case 4: 
					// A number always sorts before text or a bool, whatever their content.
					result = - 1;
					break;
				
				case 8: 
					result = - 1;
					break;
				
				case 16:  throw other.GetError();
				}
			return result;
		}
		
		private int CompareText(CalcValue other, bool useWildcards)
		{
			int result = 0;
			int otherType = other.GetValueType();
			switch (otherType)
			{
				
				// Empty text gives 0 against empty; any other text gives a positive difference.
				case 1:
					result = System.String.CompareOrdinal(text, "");
					break;
				
				case 2: 
					result = 1;
					break;
				
				case 4: 
					if (useWildcards)
					{
						result = WildcardMatch(text.ToUpper(), other.AsText().ToUpper());
					}
					else
					{
						result = System.String.CompareOrdinal(text.ToUpper(), other.AsText().ToUpper());
					}
					break;
				
				case 8: 
					// The bool side is rendered by AsText as TRUE or FALSE, so the text "true"
					// upper-cases to an exact match and gives 0.
					result = System.String.CompareOrdinal(text.ToUpper(), other.AsText());
					break;
				
				case 16:  throw other.GetError();
				}
			return result;
		}
		
		/// <summary>
		/// Compares two strings where either side may hold '?' (any one character) or '*' (any
		/// run). Returns 0 on a match, otherwise a character or length difference usable as an
		/// order. Without a star, only min(length) characters are walked, so a longer tail on either
		/// side is judged by the length check at the end.
		/// </summary>
		public static int WildcardMatch(string first, string second)
		{
			// A star can stand for a run of any length, so such pairs are matched in full.
			if (first.IndexOf('*') != -1 || second.IndexOf('*') != -1)
			{
				// The pair matches if either side, read as the pattern, fits the other; "A*"
				// against "ABC" fits and gives 0. Otherwise the plain ordinal difference supplies
				// an order.
				return WildcardFits(first, 0, second, 0) || WildcardFits(second, 0, first, 0) ? 0 : string.CompareOrdinal(first, second);
			}
			int firstLength = first.Length;
			int secondLength = second.Length;
			int remaining = System.Math.Min(firstLength, secondLength);
			char[] firstChars = first.ToCharArray();
			char[] secondChars = second.ToCharArray();
			int firstIndex = 0;
			int secondIndex = 0;
			while (remaining-- > 0)
			{
				int firstChar = firstChars[firstIndex++];
				int secondChar = secondChars[secondIndex++];
				// A '?' on either side matches any character at that position.
				if (firstChar == '?' || secondChar == '?')
				{
					continue;
				}
				if (firstChar != secondChar)
				{
					// The first differing character decides: 'A' against 'C' gives -2.
					return firstChar - secondChar;
				}
			}
			// With no star on either side, equal prefixes still differ by length: "AB" against
			// "ABC" gives -1.
			return firstLength - secondLength;
		}
		
		/// <summary>
		/// True when text from index t fits pattern from index p: '*' in the pattern stands for any
		/// run, '?' on either side for any one character.
		/// </summary>
		private static bool WildcardFits(string pattern, int p, string text, int t)
		{
			// When the pattern is used up, the text must be used up too.
			if (p == pattern.Length)
			{
				return t == text.Length;
			}
			if (pattern[p] == '*')
			{
				// A star first tries an empty run, then swallows one more text character and tries
				// again; for "A*C" against "ABBC" it swallows both B's before the final C matches.
				return WildcardFits(pattern, p + 1, text, t) || t < text.Length && WildcardFits(pattern, p, text, t + 1);
			}
			// Text running out before the pattern fails the fit.
			return t < text.Length && (pattern[p] == '?' || text[t] == '?' || pattern[p] == text[t]) && WildcardFits(pattern, p + 1, text, t + 1);
		}
		/// <summary>
		/// Drops only the text reference; the tag and the other fields are left as they are.
		/// </summary>
		public void  dispose()
		{
			text = null;
		}
		
		/// <summary>
		/// Equal when the gap is within 1e-06 times ten to the floor of MoreMath.log10(first). For
		/// example, a magnitude of 2.4 floors to 2, giving scale 100 and tolerance 0.0001, so
		/// numbers 0.00005 apart compare as 0. If neither order test holds, as with a NaN, the
		/// result stays 0.
		/// </summary>
		protected internal int CompareDoubles(double first, double second)
		{
			double magnitude, exponent, scale, tolerance, difference;
			int result = 0;
			magnitude = MoreMath.log10(first);
			exponent = System.Math.Floor(magnitude);
			scale = System.Math.Pow(10, exponent);
			tolerance = 1e-06 * scale;
			difference = System.Math.Abs(second - first);
			if (difference <= tolerance)
			{
				result = 0;
			}
			else if (first < second)
			{
				result = - 1;
			}
			else if (first > second)
			{
				result = 1;
			}
			return result;
		}
		
		/// <summary>
		/// Uses the mixed-kind CompareTo, so it throws when either side is an error, and empty
		/// equals 0, empty text and FALSE.
		/// </summary>
		public bool IsEqualTo(CalcValue other)
		{
			if (CompareTo(other) == 0)
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Copies this value into target and returns this value itself, not target.
		/// </summary>
		public CalcValue evalValue(CalcValue target)
		{
			target.CopyFrom(this);
			return this;
		}
		
		/// <summary>
		/// Same copy as evalValue, typed as a Reference.
		/// </summary>
		public Reference evaluate(CalcValue target)
		{
			target.CopyFrom(this);
			return this;
		}
		
		protected internal double RequireNumber()
		{
			double result = ToDouble(true);
			if (java.lang.Double.isNaN(result))
			{
				throw FormulaError.ValueError;
			}
			return result;
		}
		
		/// <summary>
		/// Null unless the tag is error; a new error object is built from the stored code.
		/// </summary>
		public FormulaError GetError()
		{
			if (this.valueType == 16)
			{
				return FormulaError.FromCode(this.errorCode);
			}
			return null;
		}
		
		protected internal double AsNumber()
		{
			return ToDouble(false);
		}
		
		/// <summary>
		/// Text counts as 0 here without being parsed; other kinds go through RequireNumber and can
		/// throw.
		/// </summary>
		protected internal double ToNumber()
		{
			if (this.valueType == 4)
			{
				return 0;
			}
			return RequireNumber();
		}
		
		/// <summary>
		/// Writes the raw value for the XML form: text is XML-escaped, an error goes through its
		/// string form, and empty writes nothing.
		/// </summary>
		protected internal void AppendTo(java.lang.StringBuffer buffer)
		{
			int type = this.valueType;
			switch (type)
			{
				
				case 2:
					buffer.append(number);
					break;
				
				case 4:
					buffer.append(XmlWorkbookWriter.EscapeXml(text));
					break;
				
				case 8:
					buffer.append(boolValue);
					break;
				
				case 16:
					buffer.append((Object) FormulaError.FromCode(this.errorCode));
					break;
				
				case 1:  break;
				}
		}
		
		public sbyte GetValueType()
		{
			return this.valueType;
		}
		
		/// <summary>
		/// Converts the live field to text and stores it in the text field as a side effect.
		/// Numbers use numberFormat, so 2.50 becomes "2.5" and 3.0 becomes "3".
		/// </summary>
		protected internal string AsText()
		{
			FormulaError error;
			int type = this.valueType;
			switch (type)
			{
				
				case 1: 
					text = "";
					break;
				
				case 2: 
					text = numberFormat.format(number);
					break;
				
				case 8: 
					if (boolValue)
					{
						text = "TRUE";
					}
					else
					{
						text = "FALSE";
					}
					break;
				
				// The error's text is cached before the error is thrown to the caller.
				case 16: 
					error = FormulaError.FromCode(this.errorCode);
					text = error.ToString();
					throw error;
				
				default: 
					// An unrecognised tag, such as one set through SetValueType, raises
					// PrilaTroException with the tag number in the message.
					java.lang.StringBuffer message = new java.lang.StringBuffer("Exception in trying to getText(), lastSet: ");
					PrilaTroException failure = new PrilaTroException(message.append((int) this.valueType).ToString());
					throw failure;
				
				case 4: 
					break;
				}
			return text;
		}
		
		public CalcValue AsValue()
		{
			return this;
		}
		
		protected internal bool IsEmpty()
		{
			return (this.valueType == 1)?true:false;
		}
		
		protected internal bool IsBool()
		{
			return (this.valueType == 8)?true:false;
		}
		
		protected internal bool IsError()
		{
			return (this.valueType == 16)?true:false;
		}
		
		/// <summary>
		/// A FormulaError while reading the number counts as not NaN, so error values give false.
		/// </summary>
		protected internal bool IsNotANumber()
		{
			int result = 0;
			try
			{
				result = java.lang.Double.isNaN(AsNumber())?1:0;
			}
			catch (FormulaError)
			{
			}
			return result != 0;
		}
		
		/// <summary>
		/// Empty values and values whose numeric reading throws are not valid numbers, even when
		/// they would read as 0.
		/// </summary>
		protected internal bool IsValidNumber()
		{
			try
			{
				if (java.lang.Double.isNaN(AsNumber()))
				{
					return false;
				}
				if (IsEmpty())
				{
					return false;
				}
				return true;
			}
			catch (FormulaError)
			{
				return false;
			}
		}

		protected internal bool HasBeenEvaluated()
		{
			return isEvaluated;
		}
		
		/// <summary>
		/// False for null or empty text and for error values, whose AsText throws.
		/// </summary>
		protected internal bool HasText()
		{
			int result;
			try
			{
				int hasText;
				if (System.String.IsNullOrEmpty(AsText()))
				{
					hasText = 0;
				}
				else
				{
					hasText = 1;
				}
				result = hasText;
			}
			catch (FormulaError)
			{
				result = 0;
			}
			return result != 0;
		}
		
		/// <summary>
		/// Converts to a bool and caches it in boolValue: empty is false and any nonzero number
		/// true. Text TRUE or FALSE in any case maps accordingly, empty text is false, and other
		/// text throws FormulaError.ValueError.
		/// </summary>
		protected internal bool AsBool()
		{
			int type = this.valueType;
			switch (type)
			{
				
				case 1: 
					boolValue = BoolFalse;
					break;
				
				case 2: 
					if (number != 0)
					{
						boolValue = BoolTrue;
					}
					else
					{
						boolValue = BoolFalse;
					}
					break;
				
				case 4: 
					if (System.String.Equals(text.ToUpper(), "TRUE"))
					{
						boolValue = BoolTrue;
					}
					else if (System.String.Equals(text.ToUpper(), "FALSE"))
					{
						boolValue = BoolFalse;
					}
					else if (System.String.Equals(text, ""))
					{
						boolValue = BoolFalse;
					}
					else
					{
						throw FormulaError.ValueError;
					}
					break;
				
				// boolValue is reset to false before the stored error is thrown.
				case 16: 
					boolValue = BoolFalse;
					throw FormulaError.FromCode(this.errorCode);
				
				default: 
					java.lang.StringBuffer message = new java.lang.StringBuffer("Exception in trying to isTrue(), lastSet: ");
					PrilaTroException failure = new PrilaTroException(message.append((int) this.valueType).ToString());
					throw failure;
				
				case 8: 
					break;
				}
			return boolValue;
		}
		
		/// <summary>
		/// Same dispatch as CompareTo, except that text against text goes through WildcardMatch, so
		/// "A?C" equals "abc".
		/// </summary>
		protected internal int CompareIgnoringCase(CalcValue other)
		{
			CalcValue self = this;
			int type = this.valueType;
			switch (type)
			{
				
				case 16:  throw FormulaError.FromCode(this.errorCode);
				
				case 1:  return self.CompareEmpty(other);
				
				case 2:  return self.CompareNumber(other);
				
				case 8:  return self.CompareBool(other);
				
				case 4:  return self.CompareText(other, true);
				
				default: 
					return 0;
				
			}
		}
		
		/// <summary>
		/// Only the code is kept; GetError and the readers rebuild the error from it.
		/// </summary>
		protected internal void SetError(FormulaError error)
		{
			this.errorCode = error.GetCode();
			this.valueType = 16;
		}
		
		protected internal void SetEvaluated(bool evaluated)
		{
			isEvaluated = evaluated;
		}
		
		/// <summary>
		/// Sets the tag without touching any field, so readers then use whatever that field last
		/// held.
		/// </summary>
		public void SetValueType(sbyte type)
		{
			this.valueType = type;
		}
		
		protected internal void SetNumber(double newNumber)
		{
			number = newNumber;
			this.valueType = 2;
		}
		
		public void SetText(string newText)
		{
			text = newText;
			this.valueType = 4;
		}
		
		/// <summary>
		/// Copies the tag and the evaluated flag, then only the field live for that tag; this
		/// value's other fields keep their old contents.
		/// </summary>
		protected internal void CopyFrom(CalcValue source)
		{
			this.valueType = source.valueType;
			isEvaluated = source.isEvaluated;
			int type = this.valueType;
			switch (type)
			{
				
				case 2: 
					number = source.number;
					break;
				
				case 4: 
					text = source.text;
					break;
				
				case 8: 
					boolValue = source.boolValue;
					break;
				
				case 16: 
					this.errorCode = source.errorCode;
					break;
				
				case 1:  break;
				}
		}
		
		/// <summary>
		/// number is set to 1 or 0 as well, keeping the number field in step with the bool.
		/// </summary>
		protected internal void SetBool(bool newBool)
		{
			boolValue = newBool;
			number = !newBool?0:1;
			this.valueType = 8;
		}
		
		/// <summary>
		/// Lists every field whatever the tag, stale ones included, with the tag shown as lastSet.
		/// </summary>
		public override string ToString()
		{
			java.lang.StringBuffer buffer = new java.lang.StringBuffer("Value num:");
			return buffer.append(number).append(", txt:").append(text).append(", bool:").append(boolValue).append(", vErr:").append((int) this.errorCode).append(", lastSet:").append((int) this.valueType).ToString();
		}

		/// <summary>
		/// Delegates to the shallow MemberwiseClone above, so it can return null.
		/// </summary>
		public object Clone()
		{
			return MemberwiseClone();
		}
	}
}
