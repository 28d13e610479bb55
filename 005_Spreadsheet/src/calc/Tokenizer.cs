/*
 * Splits a string into numbers, words, quoted strings and single-character tokens, in the style of
 * java.io.StreamTokenizer. A 256-entry table of bit flags classes each character as whitespace,
 * digit, word, quote or comment; characters above 255 count as word characters. SetInput loads the
 * text. Each NextToken call reads through Read, leaves the token kind in TokenType and its value
 * in NumberValue or StringValue, and keeps one character of lookahead in peekChar for the next
 * call. PushBack makes the next NextToken return the same token again.
 */
using System;
namespace Spreadsheet.calc
{
	public class Tokenizer
	{
		
		
		public Tokenizer():base()
		{
			buffer=new char[20];
			lineNumber=1;
			eolIsSignificant=false;
			slashSlashComments=false;
			slashStarComments=false;
			charTypes=new sbyte[256];
			TokenType=TokenNothing;
			// Word characters: a to z, A to Z, 160 to 255 and underscore.
			SetWordRange(97, 122);
			SetWordRange(65, 90);
			SetWordRange(160, 255);
			SetWordRange(95, 95);
			// Control characters and space; this range is set by plain assignment, while word
			// flags are ORed in.
			SetWhitespaceRange(0, 32);
			// Double and single quote.
			MarkQuoteChar(34);
			MarkQuoteChar(39);
			InitCharTypes();
		}
		
		
		public virtual int GetLineNumber()
		{
			return lineNumber;
		}
		
		public virtual int NextToken()
		{
			Tokenizer tokenize = this;
			if (pushedBack)
			{
				pushedBack=false;
				return TokenType;
			}
			sbyte[] ctype = charTypes;
			StringValue = null;
			int c;
			// Before the first token there is no lookahead, so one character is read here; later
			// calls start from the character the previous call left in peekChar.
			if (TokenType == TokenNothing)
			{
				c = tokenize.Read();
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
				Tokenizer tokenize_s_ = this;
				tokenize_s_.TokenType = TokenEof;
				return TokenEof;
			}
			
			int ctype_c_;
			if (c < 256)
			{
				ctype_c_ = ctype[c];
			}
			else
			{
				ctype_c_ = CharAlpha;
			}
			
			int ctype_c__s_ = ctype_c_;
			// Skips whitespace while counting lines; CR followed by LF counts as one line.
			for (; (ctype_c__s_ & CharWhitespace) != 0; ctype_c__s_ = ctype_c_)
			{
				if (c == 13)
				{
					lineNumber++;
					c = tokenize.Read();
					if (c == TokenEol)
						c = tokenize.Read();
					if (eolIsSignificant)
					{
						peekChar = c;
						Tokenizer tokenize_0_ = this;
						tokenize_0_.TokenType = TokenEol;
						return TokenEol;
					}
				}
				else
				{
					if (c == TokenEol)
					{
						lineNumber++;
						if (eolIsSignificant)
						{
							peekChar = tokenize.Read();
							Tokenizer tokenize_1_ = this;
							tokenize_1_.TokenType = TokenEol;
							return TokenEol;
						}
					}
					c = tokenize.Read();
				}
				if (c < 0)
				{
					Tokenizer tokenize_2_ = this;
					tokenize_2_.TokenType = TokenEof;
					return TokenEof;
				}
				if (c < 256)
				{
					ctype_c_ = ctype[c];
				}
				else
				{
					ctype_c_ = CharAlpha;
				}
			}
			
			int ch;
			if ((ctype_c__s_ & CharDigit) != 0)
			{
				ch = 0;
				// '-' and '.' carry the digit flag, so either can start a number; a '-' not
				// followed by a digit or '.' comes back as a plain '-' token.
				if (c == 45)
				{
					c = tokenize.Read();
					if (c != 46 && (c < 48 || c > 57))
					{
						peekChar = c;
						Tokenizer tokenize_3_ = this;
						tokenize_3_.TokenType = 45;
						return 45;
					}
					ch = 1;
				}
				double v = 0;
				int decexp = 0;
				int decpt = 0;
				while (true)
				{
					
					// Only the first '.' is taken, so a second one ends the number; decexp counts
					// the digits after the point.
					if (c == 46 && decpt == 0)
					{
						decpt = 1;
					}
					else if (c < 48 || c > 57)
					{
						break;
					}
					else
					{
						v = v * 10 + (c - 48);
						decexp += decpt;
					}
					c = tokenize.Read();
				}
				peekChar = c;
				
				// For "-3.25": v = 325, decexp = 2, denom = 100, so NumberValue = -3.25. A lone
				// "." yields 0.
				if (decexp != 0)
				{
					double denom = 10;
					decexp -= 1;
					while (decexp > 0)
					{
						denom *= 10;
						decexp -= 1;
					}
					v /= denom;
				}
				
				NumberValue = ch == 0?v:- v;
				Tokenizer tokenize_4_ = this;
				tokenize_4_.TokenType = TokenNumber;
				return TokenNumber;
			}
			if ((ctype_c__s_ & CharAlpha) != 0)
			{
				ch = 0;
				// Letters and digits both continue a word, so "A1" is one word. The buffer doubles
				// when full, and end of input is given the whitespace flag to stop the loop.
				do 
				{
					if (ch >= buffer.Length)
					{
						char[] handle = new char[buffer.Length * 2];
						Array.Copy(buffer, 0, handle, 0, buffer.Length);
						buffer = handle;
					}
					buffer[ch++] = (char) c;
					c = tokenize.Read();
					
					int tempAux;
					if (c < 0)
						tempAux = 1;
					else if (c < 256)
						tempAux = ctype[c];
					else
						tempAux = CharAlpha;
					ctype_c__s_ = tempAux;
				}
				while ((ctype_c__s_ & (CharAlpha | CharDigit)) != 0);
				peekChar = c;
				StringValue = new String(buffer, 0, ch);
				if (lowerCaseMode)
					StringValue = StringValue.ToLower();
				Tokenizer tokenize_5_ = this;
				tokenize_5_.TokenType = TokenWord;
				return TokenWord;
			}
			if ((ctype_c__s_ & CharComment) != 0)
			{
				
				// A comment character skips to the end of the line, then the next token is read.
				do 
				{
					c = tokenize.Read();
				}
				while (c != TokenEol && c != 13 && c >= 0);
				peekChar = c;
				return tokenize.NextToken();
			}
			if ((ctype_c__s_ & CharQuote) != 0)
			{
				// The opening quote becomes TokenType, and StringValue gets the text without the
				// quotes; a string with no closing quote ends at end of input.
				TokenType = c;
				ch = 0;
				peekChar = tokenize.Read();
				while (peekChar >= 0 && peekChar != TokenType)
				{
					if (peekChar == 92)
					{
						c = tokenize.Read();
						int c2 = c;
						// Octal escape of up to three digits; the third is taken only when the
						// first is 0 to 3, which keeps the value at most 255. For example \101
						// gives 65.
						if (c >= 48 && c <= 55)
						{
							c -= 48;
							int c3 = tokenize.Read();
							if (c3 >= 48 && c3 <= 55)
							{
								c = (c << 3) + (c3 - 48);
								c3 = tokenize.Read();
								if (c3 >= 48 && c3 <= 55 && c2 <= 51)
								{
									c = (c << 3) + (c3 - 48);
									peekChar = tokenize.Read();
								}
								else
								{
									peekChar = c3;
								}
							}
							else
							{
								peekChar = c3;
							}
						}
						else
						{
							// Named escapes map to control codes; any other escaped character
							// stands for itself, since c keeps its value.
							switch (c2)
							{
								
								case 97: 
									c = 7; 
									break;
								
								case 98:  
									c = 8; 
									break;
								
								case 102:  
									c = 12; 
									break;
								
								case 110:  
									c = TokenEol; 
									break;
								
								case 114:  
									c = 13; 
									break;
								
								case 116:  
									c = 9; 
									break;
								
								case 118:  
									c = 11; 
									break;
							}
							peekChar = tokenize.Read();
						}
					}
					else
					{
						c = peekChar;
						peekChar = tokenize.Read();
					}
					if (ch >= buffer.Length)
					{
						char[] handle = new char[buffer.Length * 2];
						Array.Copy(buffer, 0, handle, 0, buffer.Length);
						buffer = handle;
					}
					buffer[ch++] = (char) c;
				}
				if (peekChar == TokenType)
				{
					peekChar = tokenize.Read();
				}
				StringValue = new String(buffer, 0, ch);
				return TokenType;
			}
			// '/' opens a comment only when one of the comment flags is set; otherwise it falls
			// through to the plain-character case.
			if (c == 47)
			{
				
				if (slashSlashComments || slashStarComments)
				{
					c = tokenize.Read();
					if (c == 42 && slashStarComments)
					{
						ch = 0;
						while ((c = tokenize.Read()) != 47 || ch != 42)
						{
							if (c == 13)
							{
								lineNumber++;
								c = tokenize.Read();
								if (c == TokenEol)
									c = tokenize.Read();
							}
							else if (c == TokenEol)
							{
								lineNumber++;
								c = tokenize.Read();
							}
							if (c < 0)
							{
								Tokenizer tokenize_6_ = this;
								tokenize_6_.TokenType = TokenEof;
								return TokenEof;
							}
							ch = c;
						}
						peekChar = tokenize.Read();
						return tokenize.NextToken();
					}
					else if (c == 47 && slashSlashComments)
					{
						do 
						{
							c = tokenize.Read();
						}
						while (c != TokenEol && c != 13 && c >= 0);
						peekChar = c;
						return tokenize.NextToken();
					}
					else
					{
						peekChar = c;
						Tokenizer tokenize_7_ = this;
						tokenize_7_.TokenType = 47;
						return 47;
					}
				}
			}
			// Any other character is returned as its own code.
			peekChar = tokenize.Read();
			Tokenizer tokenize_8_ = this;
			tokenize_8_.TokenType = c;
			return c;
		}
		
		
		public virtual void  InitCharTypes()
		{
			int i;
			for (i = '0'; i <= '9'; i++)
			{
				// ORed in, so digit flags add to whatever the constructor's ranges set.
				charTypes[i] |= CharDigit;
			}
			charTypes['.'] |= CharDigit;
			charTypes['-'] |= CharDigit;
		}
		
		
		public virtual void  PushBack()
		{
			// Has no effect before the first token.
			if (TokenType != TokenNothing)
				pushedBack = true;
		}
		
		
		public virtual void MarkQuoteChar(int c)
		{
			if (c >= 0 && c < charTypes.Length)
			{
				charTypes[c] = CharQuote;
			}
		}
		
		private int Read()
		{
			// Returns -1 past the end of input, which NextToken treats as end of file.
			if (position >= input.Length)
			{
				return - 1;
			}
			else
			{
				return input[position++];
			}
		}
		
		
		public void SetInput(System.String text)
		{
			int tbleLen = buffer.Length;
			int tbleIdx;
			
			for (tbleIdx = 0; tbleIdx < tbleLen; tbleIdx++)
			{
				// Clears the word buffer left by earlier input.
				buffer[tbleIdx] = '\x0000';
			}
			
			// peekChar 0 lies in the whitespace range, so a tokenizer reused after earlier input
			// skips it on the next call; TokenType and lineNumber are not reset here.
			peekChar = 0;
			pushedBack = false;
			
			int len = text.Length;
			input = new char[len + 1];
			
			text.CopyTo(0, input, 0, len);
			// A trailing space, so the last token is followed by whitespace before Read reports
			// -1.
			input[len] = ' ';
			
			position = 0;
		}
		
		
		public virtual void SetWhitespaceRange(int low, int hi)
		{
			if (low < 0)
				low = 0;
			if (hi >= charTypes.Length)
				hi = charTypes.Length - 1;
			while (low <= hi)
				charTypes[low++] = CharWhitespace;
		}
		
		
		public virtual void  SetWordRange(int low, int hi)
		{
			if (low < 0)
				low = 0;
			if (hi >= charTypes.Length)
				hi = charTypes.Length - 1;
			while (low <= hi)
				charTypes[low++] |= CharAlpha;
		}
		
		
		protected internal char[] input;
		
		
		private int position;
		
		
		private char[] buffer;
		
		
		private int peekChar;
		
		
		private bool pushedBack;
		
		
		private bool lowerCaseMode;
		
		private int lineNumber;
		
		
		private bool eolIsSignificant;
		
		
		private bool slashSlashComments;
		
		
		private bool slashStarComments;
		
		
		private sbyte[] charTypes;
		
		
		/// <summary>
		/// Bit flags; one table entry can combine several of them.
		/// </summary>
		private const sbyte CharWhitespace = 1;
		
		
		private const sbyte CharDigit = 2;
		
		
		private const sbyte CharAlpha = 4;
		
		
		private const sbyte CharQuote = 8;
		
		
		private const sbyte CharComment = 16;
		
		
		/// <summary>
		/// Holds TokenNumber, TokenWord or TokenEof, or the character code of a plain or quote
		/// token; TokenEol equals the LF code 10.
		/// </summary>
		public int TokenType;
		
		
		public const int TokenEof = - 1;
		
		
		public const int TokenEol = 10;
		
		
		public const int TokenNumber = - 2;
		
		
		public const int TokenWord = - 3;
		
		
		private const int TokenNothing = - 4;
		
		
		public System.String StringValue;
		
		
		public double NumberValue;
	}
}
