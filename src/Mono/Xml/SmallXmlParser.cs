/*
 * Reads XML from a TextReader one character at a time and reports it as calls on a content
 * handler. Parse drives the loop: plain characters and decoded references pile up in a shared text
 * buffer. Markup first flushes that buffer as one chunk, then handles a comment, CDATA section,
 * processing instruction, end tag or start tag. A stack of open element names checks that each end
 * tag closes the innermost open element and that none is left open at the end. Every character
 * consumed passes through Read, so line and column stay in step for error messages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Mono.Xml
{
	/// <summary>
	/// A small event-driven XML reader: elements, attributes in either quote, self-closing tags, text
	/// with the five named entities and character references, comments, CDATA and processing
	/// instructions. Whitespace-only text goes to OnIgnorableWhitespace, other text to OnChars in one
	/// piece. Malformed input throws SmallXmlParserException with its line and column.
	/// </summary>
	public class SmallXmlParser
	{
		/// <summary>
		/// Callbacks arrive in document order. OnStartParsing comes first, and OnEndParsing comes
		/// last only when no error was thrown.
		/// </summary>
		public interface IContentHandler
		{
			void OnStartParsing(SmallXmlParser parser);
			void OnEndParsing(SmallXmlParser parser);
			void OnStartElement(string name, IAttrList attrs);
			void OnEndElement(string name);
			void OnProcessingInstruction(string name, string text);
			void OnChars(string text);
			void OnIgnorableWhitespace(string text);
		}

		public interface IAttrList
		{
			/// <summary>The attribute's value, or null when the element has no such attribute.</summary>
			string GetValue(string name);
		}

		class AttrList : IAttrList
		{
			public readonly Dictionary<string, string> values = new Dictionary<string, string>();
			public string GetValue(string name)
			{
				string v;
				return values.TryGetValue(name, out v) ? v : null;
			}
		}

		TextReader reader;
		IContentHandler handler;
		/// <summary>
		/// Line starts at 1; column counts the characters read on the current line and resets at
		/// each newline.
		/// </summary>
		int line, column;
		/// <summary>
		/// Elements whose start tag has been read but whose end tag has not; self-closing tags
		/// never go on it.
		/// </summary>
		readonly Stack<string> open = new Stack<string>();
		/// <summary>
		/// Text gathered since the last flush, including CDATA content and decoded references.
		/// </summary>
		readonly StringBuilder text = new StringBuilder();

		public void Parse(TextReader input, IContentHandler handler)
		{
			// All state is reset here, so one instance can parse several inputs in turn.
			reader = input;
			this.handler = handler;
			line = 1;
			column = 0;
			open.Clear();
			text.Length = 0;
			handler.OnStartParsing(this);
			int c;
			// Peek chooses the branch, then Read consumes the character so the position counts it.
			while ((c = reader.Peek()) >= 0)
			{
				Read();
				if (c == '<')
					ReadMarkup();
				else if (c == '&')
					text.Append(ReadReference());
				else
					text.Append((char)c);
			}
			FlushText();
			if (open.Count > 0)
				throw Error("Unexpected end of input: element '" + open.Peek() + "' is not closed");
			handler.OnEndParsing(this);
		}

		void ReadMarkup()
		{
			int c = reader.Peek();
			if (c == '!')
			{
				Read();
				// Comments and other <! declarations are skipped without a flush, so text on both
				// sides reaches OnChars as one string. CDATA joins the text as is. Consume keeps
				// any characters it matched before a mismatch.
				if (Consume("--"))
					ReadUntil("-->");
				else if (Consume("[CDATA["))
					text.Append(ReadUntil("]]>"));
				else
					ReadUntil(">");
			}
			else if (c == '?')
			{
				Read();
				FlushText();
				string name = ReadName();
				// The body up to ?> is trimmed. Example: <?xml version="1.0"?> gives name xml and
				// text version="1.0".
				handler.OnProcessingInstruction(name, ReadUntil("?>").Trim());
			}
			else if (c == '/')
			{
				Read();
				FlushText();
				string name = ReadName();
				SkipSpace();
				Expect('>');
				if (open.Count == 0 || open.Peek() != name)
					throw Error("Closing tag '" + name + "' does not match " + (open.Count == 0 ? "any open element" : "'" + open.Peek() + "'"));
				open.Pop();
				handler.OnEndElement(name);
			}
			else
			{
				FlushText();
				ReadStartTag();
			}
		}

		void ReadStartTag()
		{
			string name = ReadName();
			AttrList attrs = new AttrList();
			while (true)
			{
				SkipSpace();
				int c = Read();
				if (c == '>')
				{
					// Only a plain > pushes the name; a self-closing tag reports its start and end
					// together.
					open.Push(name);
					handler.OnStartElement(name, attrs);
					return;
				}
				if (c == '/')
				{
					Expect('>');
					handler.OnStartElement(name, attrs);
					handler.OnEndElement(name);
					return;
				}
				if (c < 0)
					throw Error("Unexpected end of input inside tag '" + name + "'");
				// The Read above already consumed the name's first character, so it is put back in
				// front here.
				string attrName = ((char)c) + ReadName(false);
				SkipSpace();
				Expect('=');
				SkipSpace();
				int quote = Read();
				if (quote != '"' && quote != '\'')
					throw Error("The value of attribute '" + attrName + "' must be quoted");
				StringBuilder value = new StringBuilder();
				while ((c = Read()) != quote)
				{
					if (c < 0)
						throw Error("Unexpected end of input inside tag '" + name + "'");
					if (c == '<')
						throw Error("'<' in the value of attribute '" + attrName + "'");
					if (c == '&')
						value.Append(ReadReference());
					else
						value.Append((char)c);
				}
				// A repeated attribute overwrites the earlier value.
				attrs.values[attrName] = value.ToString();
			}
		}

		string ReadReference()
		{
			StringBuilder name = new StringBuilder();
			int c;
			// Collects the name after & up to ;. It fails at end of input or when more than eleven
			// characters come before the ;.
			while ((c = Read()) != ';')
			{
				if (c < 0 || name.Length > 10)
					throw Error("Unterminated entity reference '&" + name + "'");
				name.Append((char)c);
			}
			string n = name.ToString();
			switch (n)
			{
				case "lt": return "<";
				case "gt": return ">";
				case "amp": return "&";
				case "quot": return "\"";
				case "apos": return "'";
			}
			// Numeric references: &#65; and &#x41; both give "A". Bad digits, or a code point that
			// ConvertFromUtf32 rejects, fall through to the unknown-reference error.
			try
			{
				if (n.StartsWith("#x"))
					return char.ConvertFromUtf32(Convert.ToInt32(n.Substring(2), 16));
				if (n.StartsWith("#"))
					return char.ConvertFromUtf32(int.Parse(n.Substring(1)));
			}
			catch (Exception)
			{
			}
			throw Error("Unknown entity reference '&" + n + ";'");
		}

		string ReadName()
		{
			return ReadName(true);
		}

		string ReadName(bool required)
		{
			StringBuilder name = new StringBuilder();
			int c;
			while ((c = reader.Peek()) >= 0 && (char.IsLetterOrDigit((char)c) || c == '_' || c == ':' || c == '-' || c == '.'))
				name.Append((char)Read());
			// Reaching end of input here fails even after a complete name, because a name always
			// sits inside markup that is still open.
			if (c < 0)
				throw Error("Unexpected end of input inside a tag");
			if (required && name.Length == 0)
				throw Error("A name was expected");
			return name.ToString();
		}

		string ReadUntil(string end)
		{
			StringBuilder s = new StringBuilder();
			// Grows until its tail equals end and returns what came before. Example:
			// ReadUntil("-->") over " hi -->" returns " hi ".
			while (s.Length < end.Length || s.ToString(s.Length - end.Length, end.Length) != end)
			{
				int c = Read();
				if (c < 0)
					throw Error("Unexpected end of input: '" + end + "' expected");
				s.Append((char)c);
			}
			return s.ToString(0, s.Length - end.Length);
		}

		bool Consume(string s)
		{
			foreach (char ch in s)
			{
				if (reader.Peek() != ch)
					return false;
				Read();
			}
			return true;
		}

		void Expect(char ch)
		{
			int c = Read();
			if (c != ch)
				throw Error(c < 0 ? "Unexpected end of input inside a tag" : "'" + ch + "' expected but found '" + (char)c + "'");
		}

		void SkipSpace()
		{
			while (reader.Peek() >= 0 && char.IsWhiteSpace((char)reader.Peek()))
				Read();
		}

		void FlushText()
		{
			if (text.Length == 0)
				return;
			string s = text.ToString();
			text.Length = 0;
			// Text that trims to nothing goes to OnIgnorableWhitespace instead of OnChars.
			if (s.Trim().Length == 0)
				handler.OnIgnorableWhitespace(s);
			else
				handler.OnChars(s);
		}

		int Read()
		{
			int c = reader.Read();
			if (c == '\n')
			{
				line++;
				column = 0;
			}
			else if (c >= 0)
				column++;
			return c;
		}

		/// <summary>
		/// The position reported is the one after the last character read.
		/// </summary>
		SmallXmlParserException Error(string msg)
		{
			return new SmallXmlParserException(msg, line, column);
		}
	}
}
