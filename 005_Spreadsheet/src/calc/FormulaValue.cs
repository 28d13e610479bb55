/*
 * Holds one formula result as a tagged value. The kind field says which payload is current: 1
 * empty, 2 number, 4 text, 8 boolean or 16 error code, and each setter writes its payload before
 * it switches the kind. GetText and AsBoolean convert from the current kind on demand and store
 * the converted form in their own field without changing the kind. Three comparison families
 * dispatch first on this value's kind and then on the other's: CompareTo/CompareOrdered,
 * CompareAll with wildcard text, and CompareWithFlag, which gives int.MinValue for pairs that have
 * no defined relation. An error in this value always throws before any comparison.
 */
using System;
using java.lang;
using java.text;

namespace Spreadsheet.calc
{
	public sealed partial class FormulaValue : EvalResult, ICloneable
	{
		/// <summary>
		/// Every constructor starts the value as empty (kind 1) and unmarked; the typed
		/// constructors then call the matching setter, which changes the kind.
		/// </summary>
		public FormulaValue()
		{
			this.errorCode = 0;
			this.kind = 1;
			isMarked = false;
		}
		public FormulaValue(double value)
		{
			this.errorCode = 0;
			this.kind = 1;
			isMarked = false;
			this.SetNumber(value);
		}
		public FormulaValue(string value)
		{
			this.errorCode = 0;
			this.kind = 1;
			isMarked = false;
			this.SetText(value);
		}
		public FormulaValue(EvalException value)
		{
			this.errorCode = 0;
			this.kind = 1;
			isMarked = false;
			this.SetError(value);
		}
		public FormulaValue(bool value)
		{
			this.errorCode = 0;
			this.kind = 1;
			isMarked = false;
			this.SetBoolean(value);
		}
		/// <summary>
		/// Returns an ordering value for pairs that can be compared and int.MinValue for pairs that
		/// cannot; an error in this value throws. useTolerance only matters for number-to-number
		/// pairs, which then go through CompareDoubles.
		/// </summary>
		protected internal int CompareWithFlag(FormulaValue other, bool useTolerance)
		{
			FormulaValue self = this;
			int currentKind = this.kind;
			switch (currentKind)
			{
				case 16:
				{
					throw EvalException.a(this.errorCode);
				}
				
				case 1:
				{
					return self.CompareEmptyWithFlag(other);
				}
				
				case 2:
				{
					return self.CompareNumberWithFlag(other, useTolerance);
				}
				
				case 8:
				{
					return self.CompareBoolWithFlag(other);
				}
				
				case 4:
				{
					return self.CompareTextWithFlag(other);
				}
				
				default:
				{
					return 0;
				}
				
			}
		}
		/// <summary>
		/// Against text only equality is defined, and AsBoolean throws for text that is not TRUE,
		/// FALSE or empty. Empty or number on the other side leaves int.MinValue.
		/// </summary>
		private int CompareBoolWithFlag(FormulaValue other)
		{
			int result = int.MinValue;
			int mine, theirs;
			int otherKind = other.GetKind();
			switch (otherKind)
			{
				case 4:
				{
					if (boolValue == other.AsBoolean())
					{
						return 0;
					}
					break;
				}
				
				case 8:
				{
					mine = boolValue ? 1 : 0;
					theirs = other.AsBoolean() ? 1 : 0;
					// XOR of the 0/1 forms is zero exactly when both booleans agree; otherwise
					// true ranks above false.
					if ((mine ^ theirs) == 0)
					{
						result = 0;
					}
					else
					{
						if (mine != 0)
						{
							result = 1;
						}
						else
						{
							result = -1;
						}
					}
					break;
				}
				
				case 16:
				{
					throw other.GetError();
				}
				
			}
			return result;
		}
		/// <summary>
		/// An empty value has no flagged relation to anything, so every other kind, including
		/// error, gets int.MinValue here.
		/// </summary>
		private int CompareEmptyWithFlag(FormulaValue other)
		{
			int result = int.MinValue;
			return result;
		}
		/// <summary>
		/// Against empty, only a zero GetNumber counts as equal; any other number leaves
		/// int.MinValue.
		/// </summary>
		private int CompareNumberWithFlag(FormulaValue other, bool useTolerance)
		{
			int result = int.MinValue;
			double mine, theirs;
			int otherKind = other.GetKind();
			switch (otherKind)
			{
				case 1:
				{
					if (GetNumber() == 0)
					{
						result = 0;
					}
					break;
				}
				
				case 2:
				{
					mine = number;
					theirs = other.GetNumber();
					if (useTolerance)
					{
						result = this.CompareDoubles(mine, theirs);
					}
					else
					{
						if (mine < theirs)
						{
							result = -1;
						}
						else
						{
							if (mine > theirs)
							{
								result = 1;
							}
							else
							{
								result = 0;
							}
						}
					}
					break;
				}
				
				// The text side is read through GetNumber, and a NaN there keeps the pair
				// incomparable. Each of <, == and > is tested separately, so a NaN on this side
				// also ends with int.MinValue.
				case 4:
				{
					mine = GetNumber();
					theirs = other.GetNumber();
					if (double.IsNaN(theirs))
					{
						break;
					}
					if (mine < theirs)
					{
						result = -1;
					}
					else
					{
						if (mine == theirs)
						{
							result = 0;
						}
						else
						{
							if (mine > theirs)
							{
								result = 1;
							}
						}
					}
					break;
				}
				
				case 16:
				{
					throw other.GetError();
				}
				
			}
			return result;
		}
		/// <summary>
		/// Against empty, the text counts as equal when its own GetNumber is zero. Against a
		/// number, only equality of the two GetNumber values is reported, and a mismatch gives
		/// int.MinValue rather than an order.
		/// </summary>
		private int CompareTextWithFlag(FormulaValue other)
		{
			int result = int.MinValue;
			double mine, theirs;
			int otherKind = other.GetKind();
			switch (otherKind)
			{
				case 1:
				{
					mine = GetNumber();
					if (mine == 0)
					{
						return 0;
					}
					break;
				}
				
				case 2:
				{
					mine = GetNumber();
					theirs = other.GetNumber();
					if (mine == theirs)
					{
						result = 0;
					}
					break;
				}
				
				case 4:
				{
					// Both sides are upper-cased and compared ordinally, so the match ignores case
					// and the result is any character difference, not just -1, 0 or 1.
					result = string.CompareOrdinal(text.ToUpper(), other.GetText().ToUpper());
					break;
				}
				
				case 8:
				{
					// AsBoolean runs on both sides, so text other than TRUE, FALSE or empty throws
					// out of this comparison.
					if (AsBoolean() == other.AsBoolean())
					{
						return 0;
					}
					break;
				}
				
				case 16:
				{
					throw other.GetError();
				}
				
			}
			return result;
		}
		/// <summary>
		/// Only the kind changes; the number, text and boolean fields keep their old contents until
		/// a setter overwrites them.
		/// </summary>
		public void ResetToEmpty()
		{
			this.kind = 1;
		}
		/// <summary>
		/// A shallow copy: the copy shares the same text string reference.
		/// </summary>
		public new object MemberwiseClone()
		{
			FormulaValue copy = (FormulaValue)base.MemberwiseClone();
			return copy;
		}
		protected internal int CompareTo(FormulaValue other)
		{
			return this.CompareOrdered(other, false);
		}
		/// <summary>
		/// Numbers rank below any text or boolean, and a boolean ranks above empty, numbers and
		/// unequal text. textBeforeNumbers only matters when this value is text and the other is a
		/// number. In that case it turns the result from 1 into -1.
		/// </summary>
		protected internal int CompareOrdered(FormulaValue other, bool textBeforeNumbers)
		{
			FormulaValue self = this;
			int currentKind = this.kind;
			switch (currentKind)
			{
				case 16:
				{
					throw EvalException.a(this.errorCode);
				}
				
				case 1:
				{
					return self.CompareEmpty(other);
				}
				
				case 2:
				{
					return self.CompareNumber(other);
				}
				
				case 8:
				{
					return self.CompareBool(other);
				}
				
				case 4:
				{
					return self.CompareText(other, textBeforeNumbers, false);
				}
				
				default:
				{
					return 0;
				}
				
			}
		}
		private int CompareBool(FormulaValue other)
		{
			int result = 0;
			int mine, theirs;
			int otherKind = other.GetKind();
			switch (otherKind)
			{
				case 1:
				{
					result = 1;
					break;
				}
				
				case 2:
				{
					result = 1;
					break;
				}
				
				// Text that AsBoolean reads as the same boolean is equal. Text it reads as the
				// opposite gives 1, and so does text it cannot read, because that exception is
				// swallowed.
				case 4:
				{
					try
					{
						if (other.AsBoolean() == boolValue)
						{
							return 0;
						}
					}
					catch (EvalException)
					{
					}
					result = 1;
					break;
				}
				
				case 8:
				{
					mine = boolValue ? 1 : 0;
					theirs = other.AsBoolean() ? 1 : 0;
					if ((mine ^ theirs) == 0)
					{
						result = 0;
					}
					else
					{
						if (mine != 0)
						{
							result = 1;
						}
						else
						{
							result = -1;
						}
					}
					break;
				}
				
				case 16:
				{
					throw other.GetError();
				}
				
			}
			return result;
		}
		/// <summary>
		/// Empty acts as zero against numbers, as the empty string against text, and as FALSE
		/// against booleans. For example, empty against 5 gives -1, against -2 gives 1, and against
		/// 0 stays 0.
		/// </summary>
		private int CompareEmpty(FormulaValue other)
		{
			int result = 0;
			int theirs;
			double otherNumber;
			int otherKind = other.GetKind();
			switch (otherKind)
			{
				case 1:
				{
					result = 0;
					break;
				}
				
				case 2:
				{
					otherNumber = other.GetNumber();
					if (otherNumber < 0)
					{
						result = 1;
					}
					else
					{
						if (otherNumber > 0)
						{
							result = -1;
						}
					}
					break;
				}
				
				case 4:
				{
					result = string.CompareOrdinal("", other.GetText());
					break;
				}
				
				case 8:
				{
					theirs = other.AsBoolean() ? 1 : 0;
					if (theirs != 0)
					{
						result = -1;
					}
					else
					{
						result = 0;
					}
					break;
				}
				
				case 16:
				{
					throw other.GetError();
				}
				
			}
			return result;
		}
		/// <summary>
		/// Against empty, the sign of this number decides. In a number pair, NaN on either side
		/// fails both tests and compares as equal (0).
		/// </summary>
		private int CompareNumber(FormulaValue other)
		{
			int result = 0;
			double mine, left, right;
			int otherKind = other.GetKind();
			switch (otherKind)
			{
				case 1:
				{
					mine = number;
					if (mine < 0)
					{
						result = -1;
					}
					else
					{
						if (mine > 0)
						{
							result = 1;
						}
					}
					break;
				}
				
				case 2:
				{
					left = number;
					right = other.GetNumber();
					if (left < right)
					{
						result = -1;
					}
					else
					{
						if (left > right)
						{
							result = 1;
						}
					}
					break;
				}
				
				case 4:
				{
					result = -1;
					break;
				}
				
				case 8:
				{
					result = -1;
					break;
				}
				
				case 16:
				{
					throw other.GetError();
				}
				
			}
			return result;
		}
		private int CompareText(FormulaValue other, bool textBeforeNumbers, bool useWildcards)
		{
			int result = 0;
			string mine, theirs;
			int otherKind = other.GetKind();
			switch (otherKind)
			{
				case 1:
				{
					// Any non-empty text ranks after empty through an ordinal comparison with the
					// empty string.
					result = string.CompareOrdinal(text, "");
					break;
				}
				
				case 2:
				{
					if (textBeforeNumbers)
					{
						result = -1;
					}
					else
					{
						result = 1;
					}
					break;
				}
				
				case 4:
				{
					mine = text.ToUpper();
					theirs = other.GetText().ToUpper();
					// With useWildcards, MatchWildcard returns 0 when the upper-cased strings fit
					// under the '?' and '*' rules, so a pattern match reads as equality.
					if (useWildcards)
					{
						result = FormulaValue.MatchWildcard(mine, theirs);
					}
					else
					{
						result = string.CompareOrdinal(mine, theirs);
					}
					break;
				}
				
				case 8:
				{
					// The other boolean's GetText is TRUE or FALSE, so text such as "true"
					// upper-cases to an exact match and gives 0.
					result = string.CompareOrdinal(text.ToUpper(), other.GetText());
					break;
				}
				
				case 16:
				{
					throw other.GetError();
				}
				
			}
			return result;
		}
		/// <summary>
		/// Loose wildcard compare returning 0 on match, otherwise a character or length difference.
		/// '?' on either side matches any one character; '*' on either side stands for any run.
		/// Without a star, only the first min(length1, length2) characters are walked, so a
		/// trailing part of the longer string is judged only by the final length check.
		/// </summary>
		public static int MatchWildcard(string first, string second)
		{
			// A star can stand for a run of any length, so such pairs are matched in full.
			if (first.IndexOf('*') != -1 || second.IndexOf('*') != -1)
			{
				// Both directions are tried because the star may be in either string. When neither
				// fits, the ordinal difference still gives a sign for ordering.
				return WildcardFits(first, 0, second, 0) || WildcardFits(second, 0, first, 0) ? 0 : string.CompareOrdinal(first, second);
			}
			int length1 = first.Length;
			int length2 = second.Length;
			int remaining = java.lang.Math.min(length1, length2);
			char[] chars1 = first.ToCharArray();
			char[] chars2 = second.ToCharArray();
			int index1 = 0;
			int index2 = 0;
			// For example, "A?C" against "ABD": A matches, '?' skips B, then 'C' - 'D' returns -1.
			while (remaining-- > 0)
			{
				int c1 = chars1[index1++];
				int c2 = chars2[index2++];
				if (c1 == '?' || c2 == '?')
				{
					continue;
				}
				if (c1 != c2)
				{
					return c1 - c2;
				}
			}
			// Without a star in either string, a shorter prefix match still differs by length, e.g.
			// "AB?" against "ABCD" gives 3 - 4 = -1.
			return length1 - length2;
		}
		/// <summary>
		/// True when text from index t fits pattern from index p: '*' in the pattern stands for any
		/// run, '?' on either side for any one character.
		/// </summary>
		private static bool WildcardFits(string pattern, int p, string text, int t)
		{
			// Once the pattern is used up, the fit holds only if the text is also used up.
			if (p == pattern.Length)
			{
				return t == text.Length;
			}
			if (pattern[p] == '*')
			{
				// A star first tries to match an empty run, then consumes one text character and
				// retries at the same pattern position. This backtracks over every possible run
				// length.
				return WildcardFits(pattern, p + 1, text, t) || t < text.Length && WildcardFits(pattern, p, text, t + 1);
			}
			return t < text.Length && (pattern[p] == '?' || text[t] == '?' || pattern[p] == text[t]) && WildcardFits(pattern, p + 1, text, t + 1);
		}
		/// <summary>
		/// Only the text reference is dropped and the kind stays as it was, so GetText on a text
		/// value then returns null.
		/// </summary>
		public void dispose()
		{
			text = null;
		}
		/// <summary>
		/// The tolerance scales with the power of ten of first: the log from MoreMath.log10 is
		/// floored to an exponent, and Tolerance is multiplied by 10 to that exponent. For example,
		/// an exponent of 2 gives 1e-06 * 100 = 1e-04, so differences up to 1e-04 count as equal.
		/// </summary>
		protected internal int CompareDoubles(double first, double second)
		{
			double magnitude, exponent, scale, tolerance, difference;
			int result = 0;
			magnitude = MoreMath.log10(first);
			exponent = java.lang.Math.floor(magnitude);
			scale = java.lang.Math.pow(10, exponent);
			tolerance = Tolerance * scale;
			difference = java.lang.Math.abs(second - first);
			if (difference <= tolerance)
			{
				result = 0;
			}
			else
			{
				if (first < second)
				{
					result = -1;
				}
				else
				{
					if (first > second)
					{
						result = 1;
					}
				}
			}
			return result;
		}
		public bool IsEqualTo(FormulaValue other)
		{
			if (CompareTo(other) == 0)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Copies this value into the caller's result object but returns this instance, not result.
		/// </summary>
		public FormulaValue evalValue(FormulaValue result)
		{
			result.CopyFrom(this);
			return this;
		}
		/// <summary>
		/// Does the same copy as evalValue; a FormulaValue evaluates to itself.
		/// </summary>
		public EvalResult evaluate(FormulaValue result)
		{
			result.CopyFrom(this);
			return this;
		}
		protected internal double ToNumber()
		{
			double value = this.@do(true);
			if (double.IsNaN(value))
			{
				throw EvalException.@case;
			}
			return value;
		}
		/// <summary>
		/// Builds an exception from the stored error code for error values; any other kind returns
		/// null.
		/// </summary>
		public EvalException GetError()
		{
			if (this.kind == 16)
			{
				return EvalException.a(this.errorCode);
			}
			return null;
		}
		protected internal double GetNumber()
		{
			return this.@do(false);
		}
		/// <summary>
		/// Writes only the current payload: text is escaped through WorkbookXmlWriter.EscapeXml,
		/// and empty writes nothing.
		/// </summary>
		protected internal void AppendTo(java.lang.StringBuffer buffer)
		{
			int currentKind = this.kind;
			switch (currentKind)
			{
				case 2:
				{
					buffer.append(number);
					break;
				}
				
				case 4:
				{
					buffer.append(WorkbookXmlWriter.EscapeXml(text));
					break;
				}
				
				case 8:
				{
					buffer.append(boolValue);
					break;
				}
				
				case 16:
				{
					buffer.append((object)EvalException.a(this.errorCode));
					break;
				}
				
				case 1:
				{
					break;
				}
				
			}
		}
		public sbyte GetKind()
		{
			return this.kind;
		}
		/// <summary>
		/// Stores the converted string in the text field as it works, so later reads of text
		/// reflect the last call. Numbers are formatted with the static numberFormat.
		/// </summary>
		protected internal string GetText()
		{
			EvalException error;
			int currentKind = this.kind;
			switch (currentKind)
			{
				case 1:
				{
					text = "";
					break;
				}
				
				case 2:
				{
					text = numberFormat.format(number);
					break;
				}
				
				case 8:
				{
					if (boolValue)
					{
						text = "TRUE";
					}
					else
					{
						text = "FALSE";
					}
					break;
				}
				
				case 16:
				{
					// For errors, the text field is set to the exception's string before the
					// exception is thrown.
					error = EvalException.a(this.errorCode);
					text = error.ToString();
					throw error;
				}
				
				case 4:
				{
					break;
				}
				
				default:
				{
					// A kind outside the five tags, which SetKind can produce, raises
					// PrilaTroException carrying the kind number.
					java.lang.StringBuffer message = new java.lang.StringBuffer("Exception in trying to getText(), lastSet: ");
					PrilaTroException failure = new PrilaTroException(message.append((int)this.kind).ToString());
					throw failure;
				}
				
			}
			return text;
		}
		public FormulaValue Resolve()
		{
			return this;
		}
		protected internal bool IsEmpty()
		{
			return this.kind == 1;
		}
		protected internal bool IsBoolean()
		{
			return this.kind == 8;
		}
		protected internal bool IsError()
		{
			return this.kind == 16;
		}
		/// <summary>
		/// An EvalException from GetNumber is treated as not NaN.
		/// </summary>
		protected internal bool IsNaN()
		{
			bool result = false;
			try
			{
				result = double.IsNaN(GetNumber());
			}
			catch (EvalException)
			{
			}
			return result;
		}
		/// <summary>
		/// An empty value is never a number, even when GetNumber yields a non-NaN value, and any
		/// EvalException gives false.
		/// </summary>
		protected internal bool IsNumber()
		{
			try
			{
				if (double.IsNaN(GetNumber()))
				{
					return false;
				}
				if (this.IsEmpty())
				{
					return false;
				}
				return true;
			}
			catch (EvalException)
			{
				return false;
			}
		}
		protected internal bool IsFlagged()
		{
			return isMarked;
		}
		/// <summary>
		/// GetText errors count as no text, and empty yields "" and therefore false.
		/// </summary>
		protected internal bool HasText()
		{
			bool result;
			try
			{
				string value = this.GetText();
				result = !string.IsNullOrEmpty(value);
			}
			catch (EvalException)
			{
				result = false;
			}
			return result;
		}
		/// <summary>
		/// Stores the converted result in boolValue, as GetText does for text. Numbers are true
		/// when nonzero. Text must be TRUE or FALSE in any case, or empty for false; for example,
		/// "False" gives false and "yes" throws EvalException.@case.
		/// </summary>
		protected internal bool AsBoolean()
		{
			int currentKind = this.kind;
			switch (currentKind)
			{
				case 1:
				{
					boolValue = false;
					break;
				}
				
				case 2:
				{
					if (number != 0)
					{
						boolValue = true;
					}
					else
					{
						boolValue = false;
					}
					break;
				}
				
				case 4:
				{
					if (text.ToUpper().Equals("TRUE"))
					{
						boolValue = true;
					}
					else if (text.ToUpper().Equals("FALSE"))
					{
						boolValue = false;
					}
					else if (text.Equals(""))
					{
						boolValue = false;
					}
					else
					{
						throw EvalException.@case;
					}
					break;
				}
				
				case 16:
				{
					boolValue = false;
					throw EvalException.a(this.errorCode);
				}
				
				case 8:
				{
					break;
				}
				
				default:
				{
					java.lang.StringBuffer message = new java.lang.StringBuffer("Exception in trying to isTrue(), lastSet: ");
					PrilaTroException failure = new PrilaTroException(message.append((int)this.kind).ToString());
					throw failure;
				}
				
			}
			return boolValue;
		}
		/// <summary>
		/// Dispatches like CompareOrdered with textBeforeNumbers off, except that text-to-text
		/// pairs go through MatchWildcard.
		/// </summary>
		protected internal int CompareAll(FormulaValue other)
		{
			FormulaValue self = this;
			int currentKind = this.kind;
			switch (currentKind)
			{
				case 16:
				{
					throw EvalException.a(this.errorCode);
				}
				
				case 1:
				{
					return self.CompareEmpty(other);
				}
				
				case 2:
				{
					return self.CompareNumber(other);
				}
				
				case 8:
				{
					return self.CompareBool(other);
				}
				
				case 4:
				{
					return self.CompareText(other, false, true);
				}
				
				default:
				{
					return 0;
				}
				
			}
		}
		/// <summary>
		/// Only the value from error.a() is kept in errorCode; GetError and the comparison methods
		/// build an exception from it when needed.
		/// </summary>
		protected internal void SetError(EvalException error)
		{
			this.errorCode = error.a();
			this.kind = 16;
		}
		protected internal void SetFlag(bool value)
		{
			isMarked = value;
		}
		/// <summary>
		/// Changes the kind without touching any payload, so the value then reads whatever that
		/// field last held.
		/// </summary>
		public void SetKind(sbyte value)
		{
			this.kind = value;
		}
		protected internal void SetNumber(double value)
		{
			number = value;
			this.kind = 2;
		}
		public void SetText(string value)
		{
			text = value;
			this.kind = 4;
		}
		/// <summary>
		/// Copies only the payload field for the source's kind, so this object's other fields keep
		/// their old contents. For booleans, number is also set to 0 or 1, the same way SetBoolean
		/// does it.
		/// </summary>
		protected internal void CopyFrom(FormulaValue source)
		{
			this.kind = source.kind;
			isMarked = source.isMarked;
			int currentKind = this.kind;
			switch (currentKind)
			{
				case 2:
				{
					number = source.number;
					break;
				}
				
				case 4:
				{
					text = source.text;
					break;
				}
				
				case 8:
				{
					boolValue = source.boolValue;
					number = !boolValue ? 0 : 1;
					break;
				}
				
				case 16:
				{
					this.errorCode = source.errorCode;
					break;
				}
				
				case 1:
				{
					break;
				}
				
			}
		}
		protected internal void SetBoolean(bool value)
		{
			boolValue = value;
			number = !value ? 0 : 1;
			this.kind = 8;
		}
		/// <summary>
		/// Prints every field whatever the kind, so payloads left over from earlier kinds show too.
		/// </summary>
		public override string ToString()
		{
			java.lang.StringBuffer buffer = new java.lang.StringBuffer("Value num:");
			return buffer.append(number).append(", txt:").append(text).append(", bool:").append(boolValue).append(", vErr:").append((int)this.errorCode).append(", lastSet:").append((int)this.kind).ToString();
		}
		/// <summary>
		/// Goes through the new MemberwiseClone above and returns a shallow copy.
		/// </summary>
		public object Clone()
		{
			return this.MemberwiseClone();
		}
		/// <summary>
		/// Base for CompareDoubles, scaled by the power of ten of the first operand.
		/// </summary>
		private const double Tolerance = 1e-06;
		/// <summary>
		/// Kind tags are single-bit values, and the setters keep exactly one of them in kind at a
		/// time.
		/// </summary>
		protected internal const sbyte KindEmpty = 1;
		protected internal const sbyte KindNumber = 2;
		protected internal const sbyte KindText = 4;
		protected internal const sbyte KindBool = 8;
		protected internal const sbyte KindError = 16;
		private const bool TrueValue = true;
		private const bool FalseValue = false;
		private static NumberFormat numberFormat;
		private double number;
		private string text;
		private bool boolValue;
		private sbyte errorCode;
		private sbyte kind;
		/// <summary>
		/// Copied by CopyFrom and cleared by the constructors; no comparison reads it.
		/// </summary>
		protected internal bool isMarked;
	}
}
