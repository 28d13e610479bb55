/*
 * Parses a small subset of XML one character at a time with a state machine and reports each start
 * or self-closing element, with its attributes, to an IWorkbookReader. A stack of integers holds
 * the state to return to after a tag, entity or comment. A depth counter tracks open elements so
 * parsing stops once the root element closes. Attribute values are unquoted and have their
 * entities decoded, while text between tags is gathered and then discarded. End tags are not
 * reported to the reader, and their names are not checked against the start tags.
 */
using System;
using java.lang;

namespace Spreadsheet.calc
{
    internal class XmlParser
    {
        private const int StateText = 1;

        private const int StateEntity = 2;

        private const int StateTagName = 3;

        private const int StateEndTag = 4;

        private const int StateTagOpen = 5;

        private const int StateAttributeName = 6;

        private const int StateAttributeValue = 7;

        private const int StateInTag = 8;

        private const int StateBeforeValue = 10;

        private const int StateDone = 11;

        private const int StateEmptyTagClose = 12;

        private const int StateComment = 13;

        /// <summary>
        /// Starting state: skips characters up to the first '&lt;'.
        /// </summary>
        private const int StateProlog = 15;

        internal XmlParser()
        {
        }

        /// <summary>
        /// Throws XMLParserException, so a Fail call ends the parse and the code after it in a case
        /// is never reached.
        /// </summary>
        private static void Fail(string message)
        {
            XMLParserException ex = new XMLParserException(message);
            throw ex;
        }

        public static void ParseString(IWorkbookReader reader, string text)
        {
            char[] chars = text.ToCharArray();
            Parse(reader, chars);
        }

        public static void Parse(IWorkbookReader reader, char[] chars)
        {
            IntStack states = new IntStack();
            int depth = 0;
            int state = StateProlog;
            int ch;
            int quote = '"';
            TextBuffer text = new TextBuffer();
            TextBuffer entity = new TextBuffer();
            string tagName = null;
            // Attributes are keyed by a single character, so n="x" is stored under 'n'. The same
            // object is cleared and reused for every element.
            IRecordSource attributes = new IRecordSource(6);
            // Key for the attribute being read. Each character of the name overwrites it, so the
            // last character before '=' becomes the key.
            int attributeKey = 0;
            for (int i = 0; i < chars.Length; i++)
            {
                ch = chars[i];
                switch (state)
                {
                    // Set after the root end tag. The next character ends the parse, so any
                    // content after the root is ignored.
                    case StateDone:
                        return;

                    // Text between tags is only buffered. On '<' it is discarded and the current
                    // state is pushed so the tag returns here.
                    case StateText:
                        if (ch == '<')
                        {
                            states.Push(state);
                            state = StateTagOpen;
                            if (text.Length() > 0)
                            {
                                text.Reset();
                            }
                            continue;
                        }
                        text.Append((char)ch);
                        continue;

                    // Decrements depth at '>', and reaching zero means the root is closed. If the
                    // root's '>' is the last character, the loop ends with the state already done
                    // and no error is raised.
                    case StateEndTag:
                        if (ch == '>')
                        {
                            state = states.Pop();
                            tagName = text.ToString();
                            text.Reset();
                            depth--;
                            if (depth == 0)
                            {
                                state = StateDone;
                            }
                            continue;
                        }
                        text.Append((char)ch);
                        continue;

                    // A comment ends at the first '>' whose preceding text ends in "--". The saved
                    // return state is dropped and scanning resumes as in the prolog, skipping to
                    // the next '<'.
                    case StateComment:
                        if (ch == '>' && text.ToString().EndsWith("--", StringComparison.Ordinal))
                        {
                            text.Reset();
                            states.Pop();
                            state = StateProlog;
                            continue;
                        }
                        text.Append((char)ch);
                        continue;

                    // On the first '<' the text state is pushed as the return state, so after the
                    // root start tag the parser reads content.
                    case StateProlog:
                        if (ch != '<')
                        {
                            continue;
                        }
                        state = StateText;
                        states.Push(state);
                        state = StateTagOpen;
                        continue;

                    // The first character after '<' decides the kind of tag: '/' starts an end tag
                    // and anything else begins a start-tag name. The return state is popped and
                    // pushed back so it survives either way.
                    case StateTagOpen:
                        state = states.Pop();
                        if (ch == '/')
                        {
                            states.Push(state);
                            state = StateEndTag;
                            continue;
                        }
                        states.Push(state);
                        state = StateTagName;
                        tagName = null;
                        attributes.Clear();
                        text.Append((char)ch);
                        continue;

                    case StateEntity:
                        if (ch == ';')
                        {
                            state = states.Pop();
                            string name = entity.ToString();
                            entity.Reset();
                            // Only quot, lt, gt, amp, apos and #39 are decoded. Any other name
                            // fails with a message showing the last two characters of the value
                            // read so far plus up to three characters of the entity name.
                            if (name == "quot")
                            {
                                text.Append('"');
                            }
                            else if (name == "lt")
                            {
                                text.Append('<');
                            }
                            else if (name == "gt")
                            {
                                text.Append('>');
                            }
                            else if (name == "amp")
                            {
                                text.Append('&');
                            }
                            else if (name == "apos" || name == "#39")
                            {
                                text.Append('\'');
                            }
                            else
                            {
                                string context = text.ToString();
                                if (context.Length >= 2)
                                {
                                    context = context.Substring(context.Length - 2) + '&' + name.Substring(0, name.Length < 3 ? name.Length : 3);
                                }
                                Fail("Unterminated or unknown entity: " + context);
                            }
                        }
                        entity.Append((char)ch);
                        continue;

                    case StateEmptyTagClose:
                        // tagName is still null when '/' directly follows the name, as in <c/>, so
                        // the buffered text supplies it.
                        if (tagName == null)
                        {
                            tagName = text.ToString();
                        }
                        if (ch != '>')
                        {
                            Fail("Expected > for tag: <" + tagName + "/>");
                        }
                        reader.HandleElement(tagName, attributes);
                        // A self-closing element at depth 0 is the whole document, so parsing
                        // returns at once. Otherwise depth is left unchanged because the element
                        // opens and closes in one tag.
                        if (depth == 0)
                        {
                            return;
                        }
                        text.Reset();
                        attributes.Clear();
                        tagName = null;
                        state = states.Pop();
                        continue;

                    case StateTagName:
                        if (ch == '>')
                        {
                            if (tagName == null)
                            {
                                tagName = text.ToString();
                            }
                            text.Reset();
                            depth++;
                            reader.HandleElement(tagName, attributes);
                            tagName = null;
                            attributes.Clear();
                            state = states.Pop();
                        }
                        else if (ch == '/')
                        {
                            state = StateEmptyTagClose;
                            continue;
                        }
                        else if (ch == '-' && text.ToString() == "!-")
                        {
                            state = StateComment;
                        }
                        // Whitespace ends the tag name and moves on to the attributes.
                        if (Character.isWhitespace((char)ch))
                        {
                            tagName = text.ToString();
                            text.Reset();
                            state = StateInTag;
                            continue;
                        }
                        text.Append((char)ch);
                        continue;

                    case StateAttributeValue:
                        // A value ends only at the same quote character that opened it, so 'a"b'
                        // keeps its double quote.
                        if (ch == quote)
                        {
                            string value = text.ToString();
                            text.Reset();
                            attributes.Set(attributeKey, value);
                            state = StateInTag;
                            continue;
                        }
                        // An '&' pushes the value state, so the entity state returns here with the
                        // decoded character added to the value text.
                        if (ch == '&')
                        {
                            states.Push(state);
                            state = StateEntity;
                            entity.Reset();
                            continue;
                        }
                        text.Append((char)ch);
                        continue;

                    case StateBeforeValue:
                        // Only whitespace may come between '=' and the opening quote; anything
                        // else fails.
                        if (ch == '"' || ch == '\'')
                        {
                            quote = ch;
                            state = StateAttributeValue;
                            continue;
                        }
                        if (Character.isWhitespace((char)ch))
                        {
                            continue;
                        }
                        Fail("Error in attribute processing");
                        continue;

                    case StateAttributeName:
                        if (ch == '=')
                        {
                            state = StateBeforeValue;
                            continue;
                        }
                        attributeKey = ch;
                        continue;

                    // '>' reports the element with the attributes gathered so far and counts it as
                    // open. '/' leads to a self-closing end, and any other non-whitespace
                    // character starts a new attribute name.
                    case StateInTag:
                        if (ch == '>')
                        {
                            state = states.Pop();
                            reader.HandleElement(tagName, attributes);
                            depth++;
                            tagName = null;
                            attributes.Clear();
                        }
                        else if (ch == '/')
                        {
                            state = StateEmptyTagClose;
                        }
                        else if (!Character.isWhitespace((char)ch))
                        {
                            state = StateAttributeName;
                            attributeKey = ch;
                        }
                        continue;

                    default:
                        continue;
                }
            }
            // Input that ends before the root element closes fails, and this includes empty input.
            if (state != StateDone)
            {
                Fail("Missing end tag");
            }
        }
    }
}
