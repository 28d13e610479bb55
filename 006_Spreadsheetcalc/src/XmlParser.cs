/*
 * A single-pass character state machine reads XML-like text and calls the listener's OnChanged
 * with the element name and its attributes each time a start tag or self-closing tag ends. Text
 * between tags is collected and then discarded, and comments are skipped. The state to resume
 * after a tag is kept on an IntStack, and a depth counter tracks open elements so parsing stops
 * once the outermost element closes. Attribute keys are single characters, and entity references
 * are decoded only inside quoted attribute values. Malformed input raises XMLParserException
 * through Fail.
 */
using System;
using System.Text;

namespace Spreadsheet.calc
{

	internal class XmlParser
	{
		private const int StateText = 1;

		private const int StateEntity = 2;

		private const int StateTagName = 3;

		private const int StateEndTag = 4;

		private const int StateOpenTag = 5;

		private const int StateAttributeName = 6;

		private const int StateQuotedValue = 7;

		private const int StateInTag = 8;

		private const int StateAwaitValue = 10;

		private const int StateDone = 11;

		private const int StateSingleTag = 12;

		private const int StateComment = 13;

		private const int StateStart = 15;

		internal XmlParser()
		{
		}

		private static void Fail(string msg)
		{
			throw new XMLParserException(msg);
		}

		public static void Parse(ICellListener listener, string s)
		{
			ParseChars(listener, s.ToCharArray());
		}

		public static void ParseChars(ICellListener listener, char[] chars)
		{
			IntStack stateStack = new IntStack();

			int depth = 0;
			int state = StateStart;
			int c = 0;
			int quote = '"';
			TextBuilder text = new TextBuilder();
			TextBuilder entity = new TextBuilder();
			string tagName = null;
			// One attribute collection is reused: it is cleared whenever a tag starts and after
			// each OnChanged call, so the listener must read it before returning.
			IRecordSource attributes = new IRecordSource(6);
			// Holds the key of the attribute being read. Each character other than '=' overwrites
			// it, so the key is the last character before '='; r="2" is stored under 'r'.
			int attributeName = 0;
			int length = chars.Length;

			for (int index = 0; index < length; index++)
			{
				c = chars[index];
				switch (state)
				{
					// After the outermost end tag, any remaining characters are ignored.
					case StateDone:
						return;
					case StateText:
						if (c == '<')
						{
							stateStack.Push(state);
							state = StateOpenTag;
							if (text.Length() > 0)
							{
								text.Reset();
							}
						}
						else
						{
							text.Append((char)c);
						}
						break;
					case StateEndTag:
						if (c == '>')
						{
							state = stateStack.Pop();
							tagName = text.ToString();
							text.Reset();
							depth -= 1;
							// Depth, not the name read here, decides completion: in <a><b/></a>
							// the closing </a> takes depth from 1 to 0 and parsing finishes.
							if (depth != 0)
							{
								break;
							}
							state = StateDone;
						}
						else
						{
							text.Append((char)c);
						}
						break;
					case StateComment:
						// A comment began as <!-- in the tag-name state and ends at the first >
						// preceded by --. Parsing then resumes in the start state, which skips
						// ahead to the next <.
						if (c == '>' && text.ToString().EndsWith("--"))
						{
							text.Reset();
							stateStack.Pop();
							state = StateStart;
						}
						else
						{
							text.Append((char)c);
						}
						break;
					case StateStart:
						// Anything before the first < is skipped, and StateText is pushed as the
						// state to return to after the tag.
						if (c == '<')
						{
							state = StateText;
							stateStack.Push(state);
							state = StateOpenTag;
						}
						break;
					case StateOpenTag:
						state = stateStack.Pop();
						if (c == '/')
						{
							stateStack.Push(state);
							state = StateEndTag;
							break;
						}
						stateStack.Push(state);
						state = StateTagName;
						tagName = null;
						attributes.Clear();
						text.Append((char)c);
						break;
					case StateEntity:
						if (c == ';')
						{
							state = stateStack.Pop();
							string name = entity.ToString();
							entity.Reset();
							if ("quot".Equals(name))
							{
								text.Append('"');
							}
							else if ("lt".Equals(name))
							{
								text.Append('<');
							}
							else if ("gt".Equals(name))
							{
								text.Append('>');
							}
							else if ("amp".Equals(name))
							{
								text.Append('&');
							}
							else if ("apos".Equals(name))
							{
								text.Append('\'');
							}
							else
							{
								string context = text.ToString();
								// The error text shows the last two collected characters, an
								// ampersand and up to three characters of the entity name, so the
								// value ab followed by &foo; reports ab&foo.
								if (context.Length >= 2)
								{
									StringBuilder snippet = new StringBuilder(context.Substring(context.Length - 2));
									context = snippet
										.Append('&')
										.Append(name.Substring(0, Math.Min(3, name.Length))).ToString();
								}
								StringBuilder stringbuffer = new StringBuilder("Unterminated or unknown entity: ");
								Fail(stringbuffer.Append(context).ToString());
							}
						}
						else
						{
							entity.Append((char)c);
						}
						break;
					case StateSingleTag:
						if (tagName == null)
						{
							tagName = text.ToString();
						}
						
						if (c != '>') 
						{
							StringBuilder stringbuffer = new StringBuilder("Expected > for tag: <");
							Fail(stringbuffer.Append(tagName).Append("/>").ToString());
						}
						listener.OnChanged(tagName, attributes);
						// A self-closing root element is the whole document, so parsing returns at
						// once without reaching the final end-tag check.
						if (depth == 0)
						{
							return;
						}
						text.Reset();
						attributes.Clear();
						tagName = null;
						state = stateStack.Pop();
						break;
					case StateTagName:
						if (c == '>')
						{
							if (tagName == null)
							{
								tagName = text.ToString();
							}
							text.Reset();
							depth += 1;
							listener.OnChanged(tagName, attributes);
							tagName = null;
							attributes.Clear();
							state = stateStack.Pop();
						}
						else if (c == '/')
						{
							state = StateSingleTag;
						}
						else if (c == '-' && "!-".Equals(text.ToString()))
						{
							state = StateComment;
						}
						else if (char.IsWhiteSpace((char)c))
						{
							tagName = text.ToString();
							text.Reset();
							state = StateInTag;
						}
						else
						{
							text.Append((char)c);
						}
						break;
					case StateQuotedValue:
						if (c == quote)
						{
							string value = text.ToString();
							text.Reset();
							attributes.Put(attributeName, (object)value);
							state = StateInTag;
						}
						else if (c == '&')
						{
							stateStack.Push(state);
							state = StateEntity;
							entity.Reset();
						}
						else
						{
							text.Append((char)c);
						}
						break;
					case StateAwaitValue:
						if (c == '"' || c == '\'')
						{
							// The opening quote is remembered so the value ends only at the same
							// quote, which lets the other quote character appear inside it.
							quote = c;
							state = StateQuotedValue;
						}
						else if (!char.IsWhiteSpace((char)c))
						{
							Fail("Error in attribute processing");
						}
						break;
					case StateAttributeName:
						if (c == '=')
						{
							state = StateAwaitValue;
						}
						else
						{
							attributeName = c;
						}
						break;
					case StateInTag:
						if (c == '>')
						{
							state = stateStack.Pop();
							listener.OnChanged(tagName, attributes);
							depth += 1;
							tagName = null;
							attributes.Clear();
						}
						else if (c == '/')
						{
							state = StateSingleTag;
						}
						else if (!char.IsWhiteSpace((char)c))
						{
							state = StateAttributeName;
							attributeName = c;
						}
						
						break;
				}
			}
			// Running out of characters before the outermost element closes is an error, and this
			// includes empty input.
			if (state != StateDone)
			{
				Fail("Missing end tag");
			}
		}
	}
}
