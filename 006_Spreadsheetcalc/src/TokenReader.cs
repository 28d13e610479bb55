/*
 * Splits in-memory text into tokens: numbers, words, quoted strings, line ends and single
 * characters. A 256-entry table of flag bits classifies each character; the constructor and the
 * range methods fill it. NextToken reads through ReadChar and keeps one character of lookahead in
 * peekChar between calls. SetSourceText must supply the text before the first NextToken, and
 * PushBack makes the next call return the current token again.
 */
namespace Spreadsheet.calc
{
	using System;
	
	public class TokenReader
	{
		/// <summary>
		/// Whole source text; ReadChar walks it by position and returns -1 past the end.
		/// </summary>
		protected internal char[] SourceChars;
		private int position;
		private char[] buffer;
		/// <summary>
		/// Character read ahead by the last token, used as the first character of the next one.
		/// </summary>
		private int peekChar;
		private bool pushedBack;
		private bool lowerCaseMode;
		private int lineNumber;
		private bool eolIsSignificant;
		private bool slashSlashComments;
		private bool slashStarComments;
		/// <summary>
		/// Flag bits per character code; QuoteChar and SetWhitespaceRange overwrite an entry, while
		/// the other setters combine flags, and codes from 256 up count as word characters.
		/// </summary>
		private sbyte[] charTypes;
		private const sbyte CharWhitespace = 1;
		private const sbyte CharNumeric = 2;
		private const sbyte CharAlpha = 4;
		private const sbyte CharQuote = 8;
		private const sbyte CharComment = 16;
		public int TokenType;
		public const int TokenEof = -1;
		public const int TokenEol = '\n';
		public const int TokenNumber = -2;
		public const int TokenWord = -3;
		private const int TokenNothing = -4;
		public System.String StringValue;
		public double NumberValue;
		public TokenReader()
		{
			this.buffer = new char[20];
			this.lineNumber = 1;
			eolIsSignificant = false;
			slashSlashComments = false;
			this.slashStarComments = false;
			this.charTypes = new sbyte[256];
			TokenType = TokenNothing;
			this.SetWordRange('a', 'z');
			this.SetWordRange('A', 'Z');
			this.SetWordRange(160, 255);
			this.SetWordRange('_', '_');
			SetWhitespaceRange(0, 32);
			this.QuoteChar('"');
			this.QuoteChar('\'');
			// Runs after the other ranges to mark digits, '.' and '-' numeric, so those characters
			// start numbers.
			MarkNumericChars();
		}
		
		public virtual int GetLineNumber()
		{
			return this.lineNumber;
		}
		
		public virtual int NextToken()
		{
			if (pushedBack)
			{
				pushedBack = false;
				return TokenType;
			}
			sbyte[] types = charTypes;
			StringValue = null;
			int c;
			if (TokenType == TokenNothing)
			{
				c = ReadChar();
				if (c >= 0)
				{
					TokenType = c;
				}
			}
			else
			{
				c = peekChar;
			}
			if (c < 0)
			{
				return TokenType = TokenEof;
			}
			int ctype = c < 256 ? types[c] : CharAlpha;
			// Skips whitespace while counting lines; a '\r' followed by '\n' counts once, and with
			// eolIsSignificant the line end becomes a token while the next character waits in
			// peekChar.
			while ((ctype & CharWhitespace) != 0)
			{
				if (c == '\r')
				{
					this.lineNumber++;
					c = ReadChar();
					if (c == TokenEol)
					{
						c = ReadChar();
					}
					if (eolIsSignificant)
					{
						peekChar = c;
						return TokenType = TokenEol;
					}
				}
				else
				{
					if (c == TokenEol)
					{
						this.lineNumber++;
						if (eolIsSignificant)
						{
							peekChar = ReadChar();
							return TokenType = TokenEol;
						}
					}
					c = ReadChar();
				}
				if (c < 0)
				{
					return TokenType = TokenEof;
				}
				ctype = c < 256 ? types[c] : CharAlpha;
			}

			if ((ctype & CharNumeric) != 0)
			{
				int negative = 0;
				// A '-' not followed by a digit or '.' is returned as the '-' token, and the
				// character after it is kept for the next call.
				if (c == '-')
				{
					c = ReadChar();
					if (c != '.')
					{
						if (c < '0' || c > '9')
						{
							peekChar = c;
							return TokenType = '-';
						}
					}
					negative = 1;
				}
				double num = 0;
				int digits = 0;
				int decimalPoint = 0;
				// Accumulates every digit into one integer and counts the digits after the first
				// '.'; a second '.' ends the number.
				do
				{
					if (c == '.' && decimalPoint == 0)
					{
						decimalPoint = 1;
					}
					else
					{
						if (c < '0' || c > '9')
						{
							break;
						}
						num = num * 10 + (c - '0');
						digits += decimalPoint;
					}
					c = ReadChar();
				}
				while (true);
				peekChar = c;
				// Scales by 10 to the power of the fractional digit count: for 3.25 the loop built
				// 325 with 2 digits, so it divides by 100.
				if (digits != 0)
				{
					double div = 10;
					for (digits = digits - 1; digits > 0; digits = digits - 1)
					{
						div *= 10;
					}
					num = num / div;
				}
				NumberValue = negative == 0 ? num : - num;
				return TokenType = TokenNumber;
			}
			char[] tmp;
			// Words continue through letters and numeric-flagged characters, so 'A1' and 'x-1'
			// each come back as one word.
			if ((ctype & CharAlpha) != 0)
			{
				int i = 0;
				do
				{
					if (i >= this.buffer.Length)
					{
						tmp = new char[this.buffer.Length * 2];
						System.Array.Copy(this.buffer, 0, tmp, 0, this.buffer.Length);
						this.buffer = tmp;
					}
					this.buffer[i++] = (char) c;
					c = ReadChar();
					if (c < 0)
					{
						ctype = CharWhitespace;
					}
					else if (c < 256)
					{
						ctype = types[c];
					}
					else
					{
						ctype = CharAlpha;
					}
				}
				while ((ctype & (CharAlpha | CharNumeric)) != 0);
				peekChar = c;
				StringValue = new System.String(this.buffer, 0, i);
				if (lowerCaseMode)
				{
					StringValue = StringValue.ToLower();
				}
				return TokenType = TokenWord;
			}
			int next;
			// A comment character drops the rest of the line but leaves the line end in peekChar,
			// so the line is still counted, then reads on.
			if ((ctype & CharComment) != 0)
			{
				do
				{
					next = ReadChar();
					c = next;
				}
				while (next != TokenEol && c != '\r' && c >= 0);
				peekChar = c;
				return this.NextToken();
			}
			// A string returns its opening quote as the token type and the unescaped contents in
			// StringValue, and it ends at the matching quote or at the end of the text.
			if ((ctype & CharQuote) != 0)
			{
				TokenType = c;
				int i = 0;
				peekChar = ReadChar();
				while (peekChar >= 0 && peekChar != TokenType)
				{
					if (peekChar == '\\')
					{
						c = ReadChar();
						int first = c;
						// Octal escapes take up to three digits, the third only when the first is
						// 0 to 3: '\101' gives 65, while '\48' gives 4 followed by '8'.
						if (c >= '0' && c <= '7')
						{
							c -= '0';
							int peek = ReadChar();
							if (peek >= '0' && peek <= '7')
							{
								c = (c << 3) + (peek - '0');
								peek = ReadChar();
								if (peek >= '0' && peek <= '7' && first <= '3')
								{
									c = (c << 3) + (peek - '0');
									peekChar = ReadChar();
								}
								else
								{
									peekChar = peek;
								}
							}
							else
							{
								peekChar = peek;
							}
						}
						else
						{
							// Letter escapes map to control codes; any other escaped character,
							// such as '\q', stands for itself.
							switch (c)
							{
								case 'a':
									c = 7;
									break;
								case 'b':
									c = 8;
									break;
								case 'f':
									c = 12;
									break;
								case 'n':
									c = '\n';
									break;
								case 'r':
									c = '\r';
									break;
								case 't':
									c = 9;
									break;
								case 'v':
									c = 11;
									break;
							}
							peekChar = ReadChar();
						}
					}
					else
					{
						c = peekChar;
						peekChar = ReadChar();
					}
					if (i >= this.buffer.Length)
					{
						tmp = new char[this.buffer.Length * 2];
						System.Array.Copy(this.buffer, 0, tmp, 0, this.buffer.Length);
						this.buffer = tmp;
					}
					this.buffer[i++] = (char) c;
				}

				if (peekChar == TokenType)
				{
					peekChar = ReadChar();
				}
				StringValue = new System.String(this.buffer, 0, i);
				return TokenType;
			}
			if (c == '/')
			{
				if (slashSlashComments || this.slashStarComments)
				{
					c = ReadChar();
					if (c == '*' && this.slashStarComments)
					{
						int prev = 0;
						while ((c = ReadChar()) != '/' || prev != '*')
						{
							if (c == '\r')
							{
								this.lineNumber++;
								c = ReadChar();
								if (c == TokenEol)
								{
									c = ReadChar();
								}
							}
							else if (c == TokenEol)
							{
								this.lineNumber++;
								c = ReadChar();
							}
							if (c < 0)
							{
								return TokenType = TokenEof;
							}
							prev = c;
						}
						peekChar = ReadChar();
						return this.NextToken();
					}
					if (c == '/' && slashSlashComments)
					{
						do
						{
							next = ReadChar();
							c = next;
						}
						while (next != TokenEol && c != '\r' && c >= 0);
						peekChar = c;
						return this.NextToken();
					}
					peekChar = c;
					return TokenType = '/';
				}
			}
			// Any other character is its own token; for example '+' returns '+'.
			peekChar = ReadChar();
			return TokenType = c;
		}
		
		public virtual void MarkNumericChars()
		{
			for (int i = '0'; i <= '9'; i++)
			{
				charTypes[i] = (sbyte) (charTypes[i] | CharNumeric);
			}
			charTypes['.'] = (sbyte) (charTypes['.'] | CharNumeric);
			charTypes['-'] = (sbyte) (charTypes['-'] | CharNumeric);
		}
		
		/// <summary>
		/// Has no effect before the first token; after that, NextToken returns the same type once
		/// more and leaves StringValue and NumberValue as they were.
		/// </summary>
		public virtual void PushBack()
		{
			if (TokenType != TokenNothing)
			{
				pushedBack = true;
			}
		}
		
		/// <summary>
		/// Replaces any other flags of that character, so it afterwards acts only as a quote.
		/// </summary>
		public virtual void QuoteChar(int ch)
		{
			if (ch >= 0 && ch < charTypes.Length)
			{
				charTypes[ch] = CharQuote;
			}
		}
		
		private int ReadChar()
		{
			if (this.position >= this.SourceChars.Length)
			{
				return - 1;
			}
			return this.SourceChars[this.position++];
		}
		
		/// <summary>
		/// Sets the lookahead to 0, a whitespace code, so once a token has been read, the next
		/// NextToken skips it and starts at the first real character; the line count and token type
		/// carry over.
		/// </summary>
		public void SetSourceText(System.String str)
		{
			int i;
			int inslen;
			for (inslen = this.buffer.Length, i = 0; i < inslen; i++)
			{
				this.buffer[i] = '\0';
			}
			peekChar = 0;
			pushedBack = false;
			int len = str.Length;
			this.SourceChars = new char[len];
			str.CopyTo(0, this.SourceChars, 0, len);
			this.position = 0;
		}
		
		/// <summary>
		/// Clamps the range to 0..255 and overwrites each entry, removing other flags.
		/// </summary>
		public virtual void SetWhitespaceRange(int from, int to)
		{
			if (from < 0)
			{
				from = 0;
			}
			if (to >= charTypes.Length)
			{
				to = charTypes.Length - 1;
			}
			while (from <= to)
			{
				charTypes[from++] = CharWhitespace;
			}
		}
		
		/// <summary>
		/// Clamps the range to 0..255 and adds the word flag while keeping existing flags.
		/// </summary>
		public virtual void SetWordRange(int from, int to)
		{
			if (from < 0)
			{
				from = 0;
			}
			if (to >= charTypes.Length)
			{
				to = charTypes.Length - 1;
			}
			while (from <= to)
			{
				charTypes[from] = (sbyte) (charTypes[from] | CharAlpha);
				from++;
			}
		}
	}
}
