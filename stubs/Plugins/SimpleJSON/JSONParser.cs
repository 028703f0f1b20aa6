// Stand-in for the SimpleJSON plug-in's reader: turns JSON text into JSONClass, JSONArray and JSONData nodes.
using System;
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
	internal class JSONParser
	{
		private readonly string m_Text;
		private int m_Pos;

		internal JSONParser(string aText)
		{
			m_Text = aText;
		}

		internal JSONNode ParseDocument()
		{
			JSONNode node = ParseValue();
			SkipSpace();
			if (m_Pos < m_Text.Length)
			{
				throw Error("text after the JSON value");
			}
			return node;
		}

		private FormatException Error(string aWhat)
		{
			// Errors here are FormatException with the position in the text; the SimpleJSON reader
			// throws a plain Exception with its own message.
			return new FormatException(string.Format("JSON parse error at {0}: {1}", m_Pos, aWhat));
		}

		// A byte-order mark at the start of downloaded text counts as space.
		private void SkipSpace()
		{
			while (m_Pos < m_Text.Length && (char.IsWhiteSpace(m_Text[m_Pos]) || m_Text[m_Pos] == '\uFEFF'))
			{
				m_Pos++;
			}
		}

		private char Peek()
		{
			SkipSpace();
			if (m_Pos >= m_Text.Length)
			{
				throw Error("unexpected end");
			}
			return m_Text[m_Pos];
		}

		private void Expect(char c)
		{
			if (Peek() != c)
			{
				throw Error("'" + c + "' expected");
			}
			m_Pos++;
		}

		private JSONNode ParseValue()
		{
			char c = Peek();
			if (c == '{')
			{
				return ParseObject();
			}
			if (c == '[')
			{
				return ParseArray();
			}
			if (c == '"')
			{
				return new JSONData(ParseString());
			}
			return ParseLiteral();
		}

		private JSONClass ParseObject()
		{
			JSONClass obj = new JSONClass();
			Expect('{');
			if (Peek() == '}')
			{
				m_Pos++;
				return obj;
			}
			while (true)
			{
				if (Peek() != '"')
				{
					throw Error("key expected");
				}
				string key = ParseString();
				Expect(':');
				obj.Add(key, ParseValue());
				char c = Peek();
				m_Pos++;
				if (c == '}')
				{
					return obj;
				}
				if (c != ',')
				{
					throw Error("',' or '}' expected");
				}
			}
		}

		private JSONArray ParseArray()
		{
			JSONArray arr = new JSONArray();
			Expect('[');
			if (Peek() == ']')
			{
				m_Pos++;
				return arr;
			}
			while (true)
			{
				arr.Add(null, ParseValue());
				char c = Peek();
				m_Pos++;
				if (c == ']')
				{
					return arr;
				}
				if (c != ',')
				{
					throw Error("',' or ']' expected");
				}
			}
		}

		private string ParseString()
		{
			Expect('"');
			StringBuilder sb = new StringBuilder();
			while (true)
			{
				if (m_Pos >= m_Text.Length)
				{
					throw Error("unterminated string");
				}
				char c = m_Text[m_Pos++];
				if (c == '"')
				{
					return sb.ToString();
				}
				if (c != '\\')
				{
					sb.Append(c);
					continue;
				}
				if (m_Pos >= m_Text.Length)
				{
					throw Error("unterminated string");
				}
				char e = m_Text[m_Pos++];
				switch (e)
				{
					case 'n': sb.Append('\n'); break;
					case 'r': sb.Append('\r'); break;
					case 't': sb.Append('\t'); break;
					case 'b': sb.Append('\b'); break;
					case 'f': sb.Append('\f'); break;
					case 'u':
						if (m_Pos + 4 > m_Text.Length)
						{
							throw Error("short \\u escape");
						}
						sb.Append((char)int.Parse(m_Text.Substring(m_Pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
						m_Pos += 4;
						break;
					default: sb.Append(e); break;
				}
			}
		}

		// Numbers, true, false and null.
		private JSONNode ParseLiteral()
		{
			int start = m_Pos;
			while (m_Pos < m_Text.Length && "{}[],:\"".IndexOf(m_Text[m_Pos]) < 0 && !char.IsWhiteSpace(m_Text[m_Pos]))
			{
				m_Pos++;
			}
			string token = m_Text.Substring(start, m_Pos - start);
			if (token == "null")
			{
				return new JSONNullValue();
			}
			double number;
			if (token == "true" || token == "false"
			    || double.TryParse(token, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
			{
				return new JSONData(token, true);
			}
			// A bare token that is not null, true, false or a number throws here; the SimpleJSON
			// reader keeps any unquoted token as a string value.
			m_Pos = start;
			throw Error("value expected");
		}
	}
}
