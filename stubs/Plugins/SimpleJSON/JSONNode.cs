// Stand-in for the SimpleJSON plug-in: a JSON tree (object, array, value) that parses and writes JSON text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string aJSON)
		{
			return JSONNode.Parse(aJSON);
		}
	}

	/// <summary>
	/// A node of the tree. A key or index that is not there reads as a node equal to null whose
	/// Value is empty and whose numbers are 0; setting its AsInt adds it to the object it was asked of.
	/// </summary>
	public class JSONNode
	{
		public virtual JSONNode this[string aKey] {
			get { return new JSONMissing(null, null); }
			set { throw new InvalidOperationException("not a JSON object"); }
		}

		public virtual JSONNode this[int aIndex] {
			get { return new JSONMissing(null, null); }
		}

		public virtual string Value {
			get { return string.Empty; }
		}

		public virtual int Count { get { return 0; } }

		internal virtual void Add(string aKey, JSONNode aItem)
		{
			throw new InvalidOperationException("not a JSON object");
		}

		internal virtual IEnumerable<JSONNode> Childs { get { yield break; } }

		// foreach gives the children as JSONNode, so `var` in a foreach is a JSONNode.
		public IEnumerator<JSONNode> GetEnumerator()
		{
			return Childs.GetEnumerator();
		}

		// Numbers are stored as text; AsInt's setter writes the number as a JSON number.
		internal virtual void SetLiteral(string aText)
		{
			throw new InvalidOperationException("not a JSON value");
		}

		public int AsInt {
			get { int v; return int.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : (int)AsDouble; }
			set { SetLiteral(value.ToString(CultureInfo.InvariantCulture)); }
		}

		public long AsLong {
			get { long v; return long.TryParse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : (long)AsDouble; }
		}

		public float AsFloat {
			get { return (float)AsDouble; }
		}

		public double AsDouble {
			get { double v; return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0.0; }
		}

		// "true"/"false" in any case, else a number other than 0.
		public bool AsBool {
			get {
				bool v;
				if (bool.TryParse(Value, out v))
				{
					return v;
				}
				return AsDouble != 0.0;
			}
		}

		public JSONArray AsArray { get { return this as JSONArray; } }

		// Missing keys and JSON null compare equal to null.
		internal virtual bool IsNull { get { return false; } }

		public static implicit operator JSONNode(string s)
		{
			return new JSONData(s);
		}

		public static implicit operator string(JSONNode d)
		{
			return ReferenceEquals(d, null) ? null : d.Value;
		}

		public static bool operator ==(JSONNode a, object b)
		{
			if (ReferenceEquals(a, b))
			{
				return true;
			}
			bool aNull = ReferenceEquals(a, null) || a.IsNull;
			JSONNode bNode = b as JSONNode;
			bool bNull = ReferenceEquals(b, null) || (!ReferenceEquals(bNode, null) && bNode.IsNull);
			return aNull && bNull;
		}

		public static bool operator !=(JSONNode a, object b)
		{
			return !(a == b);
		}

		public override bool Equals(object obj)
		{
			return this == obj;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			Write(sb);
			return sb.ToString();
		}

		internal virtual void Write(StringBuilder sb)
		{
			sb.Append("null");
		}

		internal static void WriteString(StringBuilder sb, string s)
		{
			sb.Append('"');
			foreach (char c in s)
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
						{
							sb.Append("\\u").Append(((int)c).ToString("x4"));
						}
						else
						{
							sb.Append(c);
						}
						break;
				}
			}
			sb.Append('"');
		}

		/// <summary>
		/// Null or blank text gives null; text that is not JSON throws FormatException.
		/// </summary>
		public static JSONNode Parse(string aJSON)
		{
			if (string.IsNullOrEmpty(aJSON) || aJSON.Trim().Length == 0)
			{
				return null;
			}
			return new JSONParser(aJSON).ParseDocument();
		}
	}

	/// <summary>
	/// A string, number or true/false. Strings are written quoted, numbers and true/false bare.
	/// </summary>
	internal class JSONData : JSONNode
	{
		private string m_Data;
		private bool m_Literal;

		internal JSONData(string aData)
		{
			m_Data = aData ?? string.Empty;
		}

		internal JSONData(string aData, bool aLiteral)
		{
			m_Data = aData;
			m_Literal = aLiteral;
		}

		public override string Value {
			get { return m_Data; }
		}

		internal override void SetLiteral(string aText)
		{
			m_Data = aText;
			m_Literal = true;
		}

		internal override void Write(StringBuilder sb)
		{
			if (m_Literal)
			{
				sb.Append(m_Data);
			}
			else
			{
				WriteString(sb, m_Data);
			}
		}
	}

	/// <summary>
	/// JSON null in parsed text: kept in place, equal to null, written back as null.
	/// </summary>
	internal class JSONNullValue : JSONNode
	{
		internal override bool IsNull { get { return true; } }
	}

	/// <summary>
	/// What a missing key or index reads as. Setting its AsInt adds it to the object it came from.
	/// </summary>
	internal class JSONMissing : JSONNode
	{
		private JSONClass m_Parent;
		private string m_Key;

		internal JSONMissing(JSONClass aParent, string aKey)
		{
			m_Parent = aParent;
			m_Key = aKey;
		}

		internal override bool IsNull { get { return true; } }

		internal override void SetLiteral(string aText)
		{
			Attach(new JSONData(aText, true));
		}

		private void Attach(JSONNode aNode)
		{
			if (m_Parent == null)
			{
				throw new InvalidOperationException("no JSON object to add the value to");
			}
			m_Parent.Add(m_Key, aNode);
		}
	}

	public class JSONArray : JSONNode
	{
		private List<JSONNode> m_List = new List<JSONNode>();

		public override JSONNode this[int aIndex] {
			get {
				if (aIndex < 0 || aIndex >= m_List.Count)
				{
					return new JSONMissing(null, null);
				}
				return m_List[aIndex];
			}
		}

		public override int Count { get { return m_List.Count; } }

		// An array takes items without keys; the key is ignored.
		internal override void Add(string aKey, JSONNode aItem)
		{
			m_List.Add(aItem);
		}

		internal override IEnumerable<JSONNode> Childs { get { return m_List; } }

		internal override void Write(StringBuilder sb)
		{
			sb.Append('[');
			for (int i = 0; i < m_List.Count; i++)
			{
				if (i > 0)
				{
					sb.Append(',');
				}
				WriteChild(sb, m_List[i]);
			}
			sb.Append(']');
		}

		internal static void WriteChild(StringBuilder sb, JSONNode aNode)
		{
			if (ReferenceEquals(aNode, null))
			{
				sb.Append("null");
			}
			else
			{
				aNode.Write(sb);
			}
		}
	}

	/// <summary>
	/// A JSON object; keys keep the order they were added in.
	/// </summary>
	public class JSONClass : JSONNode
	{
		private List<string> m_Keys = new List<string>();
		private Dictionary<string, JSONNode> m_Dict = new Dictionary<string, JSONNode>();

		public override JSONNode this[string aKey] {
			get {
				JSONNode node;
				if (aKey != null && m_Dict.TryGetValue(aKey, out node))
				{
					return node;
				}
				return new JSONMissing(this, aKey);
			}
			set { Add(aKey, value); }
		}

		public override int Count { get { return m_Keys.Count; } }

		// A key already there gets the new item in its place.
		internal override void Add(string aKey, JSONNode aItem)
		{
			if (aKey == null)
			{
				aKey = string.Empty;
			}
			if (!m_Dict.ContainsKey(aKey))
			{
				m_Keys.Add(aKey);
			}
			m_Dict[aKey] = aItem;
		}

		public ArrayList GetKeys()
		{
			return new ArrayList(m_Keys);
		}

		internal override IEnumerable<JSONNode> Childs {
			get {
				foreach (string key in m_Keys)
				{
					yield return m_Dict[key];
				}
			}
		}

		internal override void Write(StringBuilder sb)
		{
			sb.Append('{');
			for (int i = 0; i < m_Keys.Count; i++)
			{
				if (i > 0)
				{
					sb.Append(',');
				}
				WriteString(sb, m_Keys[i]);
				sb.Append(':');
				JSONArray.WriteChild(sb, m_Dict[m_Keys[i]]);
			}
			sb.Append('}');
		}
	}
}
