// The base of the vendored SimpleJSON.cs (which holds JSONArray, JSONClass, JSONData and JSON):
// JSONNode, JSONLazyCreator and JSONBinaryTag, written from what that file overrides and calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace SimpleJSON
{
	/// <summary>
	/// Tag byte in front of each node written by Serialize.
	/// </summary>
	public enum JSONBinaryTag
	{
		Array = 1,
		Class = 2,
		IntValue = 3,
		FloatValue = 4,
		DoubleValue = 5,
		BoolValue = 6,
		Value = 7
	}

	/// <summary>
	/// Base of every node. A node that is not a container answers reads by key or index with null,
	/// has no children and ignores writes. Values are kept as text; the As* members convert it.
	/// </summary>
	public abstract class JSONNode
	{
		public virtual JSONNode this[int aIndex] { get { return null; } set { } }
		public virtual JSONNode this[string aKey] { get { return null; } set { } }
		public virtual string Value { get { return ""; } set { } }
		public virtual int Count { get { return 0; } }

		public virtual void Add(string aKey, JSONNode aItem)
		{
		}
		public virtual JSONNode Remove(string aKey)
		{
			return null;
		}
		public virtual JSONNode Remove(int aIndex)
		{
			return null;
		}
		public virtual JSONNode Remove(JSONNode aNode)
		{
			return null;
		}
		public virtual IEnumerable<JSONNode> Childs
		{
			get { yield break; }
		}

		public virtual string ToString(string aPrefix)
		{
			return ToString();
		}
		public virtual void Serialize(BinaryWriter aWriter)
		{
		}

		// Numbers are written and read in the invariant culture, as JSON text has them.
		public int AsInt
		{
			get
			{
				int v;
				return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
			}
			set { Value = value.ToString(CultureInfo.InvariantCulture); }
		}
		public float AsFloat
		{
			get
			{
				float v;
				return float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0f;
			}
			set { Value = value.ToString(CultureInfo.InvariantCulture); }
		}
		public double AsDouble
		{
			get
			{
				double v;
				return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0.0;
			}
			set { Value = value.ToString(CultureInfo.InvariantCulture); }
		}
		public bool AsBool
		{
			get
			{
				bool v;
				return bool.TryParse(Value, out v) && v;
			}
			set { Value = value ? "true" : "false"; }
		}

		/// <summary>
		/// Text for inside a JSON string literal: quote, backslash and control characters escaped.
		/// </summary>
		public static string Escape(string aText)
		{
			if (aText == null)
				return "";
			var sb = new StringBuilder(aText.Length);
			foreach (char c in aText)
			{
				switch (c)
				{
					case '"': sb.Append("\\\""); break;
					case '\\': sb.Append("\\\\"); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '\t': sb.Append("\\t"); break;
					case '\b': sb.Append("\\b"); break;
					case '\f': sb.Append("\\f"); break;
					default:
						if (c < ' ')
							sb.Append("\\u").Append(((int)c).ToString("x4"));
						else
							sb.Append(c);
						break;
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Reads JSON text: objects become JSONClass, arrays JSONArray, and strings, numbers,
		/// true, false and null JSONData holding their text. Malformed text throws FormatException.
		/// </summary>
		public static JSONNode Parse(string aJSON)
		{
			int pos = 0;
			JSONNode result = ParseValue(aJSON, ref pos);
			SkipSpace(aJSON, ref pos);
			if (pos < aJSON.Length)
				throw Error("unexpected text after the value", pos);
			return result;
		}

		static FormatException Error(string aWhat, int aPos)
		{
			return new FormatException("JSON parse error at " + aPos + ": " + aWhat);
		}

		static void SkipSpace(string s, ref int pos)
		{
			while (pos < s.Length && (s[pos] == ' ' || s[pos] == '\t' || s[pos] == '\n' || s[pos] == '\r'))
				pos++;
		}

		static JSONNode ParseValue(string s, ref int pos)
		{
			SkipSpace(s, ref pos);
			if (pos >= s.Length)
				throw Error("value expected", pos);
			char c = s[pos];
			if (c == '{' || c == '[')
			{
				bool isClass = c == '{';
				char close = isClass ? '}' : ']';
				JSONNode node = isClass ? (JSONNode)new JSONClass() : new JSONArray();
				pos++;
				SkipSpace(s, ref pos);
				if (pos < s.Length && s[pos] == close)
				{
					pos++;
					return node;
				}
				while (true)
				{
					if (isClass)
					{
						SkipSpace(s, ref pos);
						if (pos >= s.Length || s[pos] != '"')
							throw Error("key expected", pos);
						string key = ParseString(s, ref pos);
						SkipSpace(s, ref pos);
						if (pos >= s.Length || s[pos] != ':')
							throw Error("':' expected", pos);
						pos++;
						// The indexer keeps an empty key as it is (Add would replace it).
						node[key] = ParseValue(s, ref pos);
					}
					else
						node.Add(null, ParseValue(s, ref pos));
					SkipSpace(s, ref pos);
					if (pos >= s.Length)
						throw Error("'" + close + "' expected", pos);
					if (s[pos] == close)
					{
						pos++;
						return node;
					}
					if (s[pos] != ',')
						throw Error("',' or '" + close + "' expected", pos);
					pos++;
				}
			}
			if (c == '"')
				return new JSONData(ParseString(s, ref pos));
			int start = pos;
			while (pos < s.Length && (char.IsLetterOrDigit(s[pos]) || s[pos] == '-' || s[pos] == '+' || s[pos] == '.'))
				pos++;
			string token = s.Substring(start, pos - start);
			if (token == "true" || token == "false" || token == "null" || IsNumber(token))
				return new JSONData(token);
			throw Error("bad token '" + (token.Length > 0 ? token : c.ToString()) + "'", start);
		}

		// JSON number: -? (0 | [1-9][0-9]*) (. [0-9]+)? ([eE] [+-]? [0-9]+)?
		static bool IsNumber(string t)
		{
			int i = 0;
			if (i < t.Length && t[i] == '-')
				i++;
			if (i >= t.Length || !IsDigit(t[i]))
				return false;
			if (t[i] == '0')
				i++;
			else
				while (i < t.Length && IsDigit(t[i]))
					i++;
			if (i < t.Length && t[i] == '.')
			{
				i++;
				if (i >= t.Length || !IsDigit(t[i]))
					return false;
				while (i < t.Length && IsDigit(t[i]))
					i++;
			}
			if (i < t.Length && (t[i] == 'e' || t[i] == 'E'))
			{
				i++;
				if (i < t.Length && (t[i] == '+' || t[i] == '-'))
					i++;
				if (i >= t.Length || !IsDigit(t[i]))
					return false;
				while (i < t.Length && IsDigit(t[i]))
					i++;
			}
			return i == t.Length;
		}

		static bool IsDigit(char c)
		{
			return c >= '0' && c <= '9';
		}

		// Reads a string literal starting at the opening quote; pos ends after the closing quote.
		static string ParseString(string s, ref int pos)
		{
			var sb = new StringBuilder();
			pos++;
			while (true)
			{
				if (pos >= s.Length)
					throw Error("unterminated string", pos);
				char c = s[pos++];
				if (c == '"')
					return sb.ToString();
				if (c < ' ')
					throw Error("control character in string", pos - 1);
				if (c != '\\')
				{
					sb.Append(c);
					continue;
				}
				if (pos >= s.Length)
					throw Error("unterminated string", pos);
				char e = s[pos++];
				switch (e)
				{
					case '"': sb.Append('"'); break;
					case '\\': sb.Append('\\'); break;
					case '/': sb.Append('/'); break;
					case 'b': sb.Append('\b'); break;
					case 'f': sb.Append('\f'); break;
					case 'n': sb.Append('\n'); break;
					case 'r': sb.Append('\r'); break;
					case 't': sb.Append('\t'); break;
					case 'u':
						int code;
						if (pos + 4 > s.Length || !int.TryParse(s.Substring(pos, 4), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out code))
							throw Error("bad \\u escape", pos - 2);
						sb.Append((char)code);
						pos += 4;
						break;
					default:
						throw Error("bad escape '\\" + e + "'", pos - 2);
				}
			}
		}
	}
	// End of JSONNode

	/// <summary>
	/// Stands for a missing entry (read past an array's end or by an absent key). Reading it gives
	/// empty values; writing through it creates the container or value and adds it to the parent
	/// (under aKey when given).
	/// </summary>
	public class JSONLazyCreator : JSONNode
	{
		private JSONNode m_Node;
		private string m_Key;
		private JSONNode m_Made;

		public JSONLazyCreator(JSONNode aNode)
		{
			m_Node = aNode;
		}
		public JSONLazyCreator(JSONNode aNode, string aKey)
		{
			m_Node = aNode;
			m_Key = aKey;
		}

		private JSONNode Make(JSONNode aNew)
		{
			if (m_Made == null)
			{
				m_Made = aNew;
				m_Node.Add(m_Key, aNew);
			}
			return m_Made;
		}

		public override JSONNode this[int aIndex]
		{
			get { return m_Made != null ? m_Made[aIndex] : new JSONLazyCreator(this); }
			set { Make(new JSONArray())[aIndex] = value; }
		}
		public override JSONNode this[string aKey]
		{
			get { return m_Made != null ? m_Made[aKey] : new JSONLazyCreator(this, aKey); }
			set { Make(new JSONClass())[aKey] = value; }
		}
		public override void Add(string aKey, JSONNode aItem)
		{
			// A child lazy creator made by index has no key: it belongs in an array.
			JSONNode made = Make(aKey == null ? (JSONNode)new JSONArray() : new JSONClass());
			made.Add(aKey, aItem);
		}
		public override string Value
		{
			get { return m_Made != null ? m_Made.Value : ""; }
			set { Make(new JSONData(value)).Value = value; }
		}
		public override string ToString()
		{
			return m_Made != null ? m_Made.ToString() : "";
		}
	}
	// End of JSONLazyCreator
}
