/*
 * Array, object and string-value node types of a small JSON tree built on JSONNode, plus a Parse
 * entry point that forwards to JSONNode.Parse. Arrays and objects hold child nodes, while every
 * scalar is kept as text in JSONData. Each type renders itself as compact or indented JSON text.
 * Each also writes a tagged binary form through BinaryWriter: a JSONBinaryTag byte, then either a
 * count and the children for containers or a typed value for data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SimpleJSON
{
	public class JSONArray : JSONNode, System.Collections.IEnumerable
	{
		private List<JSONNode> m_List = new List<JSONNode>();
		public JSONArray()
		{
		}
		/// <summary>
		/// Reading outside the list returns a JSONLazyCreator tied to this array instead of
		/// throwing. Writing to any out-of-range index, negative included, appends.
		/// </summary>
		public override JSONNode this[int aIndex] 
		{ 
			get
			{
				if (aIndex<0 || aIndex >= m_List.Count)
					return new JSONLazyCreator(this);
				return m_List[aIndex]; 
			}
			set
			{
				if (aIndex<0 || aIndex >= m_List.Count)
					m_List.Add(value);
				else
					m_List[aIndex]=value;
			}
		}
		/// <summary>
		/// Arrays ignore keys: the getter behaves like an out-of-range read and the setter appends.
		/// </summary>
		public override JSONNode this[string aKey] 
		{
			get{ return new JSONLazyCreator(this);}
			set{ m_List.Add(value);}
		}
		public override int Count 
		{
			get{ return m_List.Count; }
		}
		public override void Add (string aKey, JSONNode aItem)
		{
			m_List.Add(aItem);
		}
		public override JSONNode Remove (int aIndex)
		{
			if (aIndex<0 || aIndex >= m_List.Count)
				return null;
			var tmp = m_List[aIndex];
			m_List.RemoveAt(aIndex);
			return tmp;
		}
		/// <summary>
		/// Returns aNode whether or not it was found in the list.
		/// </summary>
		public override JSONNode Remove(JSONNode aNode)
		{
			m_List.Remove(aNode);
			return aNode;
		}
		public override IEnumerable<JSONNode> Childs
		{
			get {
				foreach(JSONNode N in m_List)
					yield return N;
			}
		}
		public IEnumerator GetEnumerator()
		{
			foreach(JSONNode N in m_List)
				yield return N;
		}
		/// <summary>
		/// The opening "[ " is two characters long, so a comma appears only after an element has
		/// been written, e.g. [ "a", "b" ].
		/// </summary>
		public override string ToString()
		{
			string tmp = "[ ";
			foreach(JSONNode N in m_List)
			{
				if (tmp.Length > 2)
					tmp += ", ";
				tmp += N.ToString();
			}
			tmp += " ]";
			return tmp;
		}
		public override string ToString(string aPrefix)
		{
			string tmp = "[ ";
			foreach(JSONNode N in m_List)
			{
				if (tmp.Length > 3)
					tmp += ", ";
				tmp += "\n" + aPrefix + "   ";
				tmp += N.ToString(aPrefix+"   ");
			}
			tmp += "\n" + aPrefix + "]";
			return tmp;
		}

		/// <summary>
		/// Layout is a tag byte, an Int32 count, then each child's own serialization in list order.
		/// </summary>
		public override void Serialize (System.IO.BinaryWriter aWriter)
		{
			aWriter.Write((byte)JSONBinaryTag.Array);
			aWriter.Write(m_List.Count);
			for(int i = 0; i < m_List.Count; i++)
			{
				m_List[i].Serialize(aWriter);
			}
		}
	}
	// End of JSONArray

	public class JSONClass : JSONNode, IEnumerable
	{
		private Dictionary<string,JSONNode> m_Dict = new Dictionary<string,JSONNode>();

		public JSONClass()
		{
		}
		/// <summary>
		/// A missing key reads as a JSONLazyCreator that carries that key; writing inserts or
		/// replaces.
		/// </summary>
		public override JSONNode this[string aKey] 
		{ 
			get{
				if (m_Dict.ContainsKey(aKey))
					return m_Dict[aKey];
				else
					return new JSONLazyCreator(this, aKey);
			}
			set{
				if (m_Dict.ContainsKey(aKey))
					m_Dict[aKey] = value;
				else
					m_Dict.Add(aKey, value);
			}
		}
		/// <summary>
		/// Positional access walks the dictionary with ElementAt, so its cost grows with the index.
		/// An out-of-range read gives null rather than a lazy node, and an out-of-range write is
		/// ignored.
		/// </summary>
		public override JSONNode this[int aIndex] 
		{ 
			get {
				if (aIndex < 0 || aIndex >= m_Dict.Count)
					return null;
				return m_Dict.ElementAt(aIndex).Value;
			}
			set {
				if (aIndex < 0 || aIndex >= m_Dict.Count)
					return;
				string key = m_Dict.ElementAt(aIndex).Key;
				m_Dict[key] = value;
			}
		}
		public override int Count
		{
			get{ return m_Dict.Count; }
		}

		/// <summary>
		/// A null or empty key is stored under a fresh GUID string, so such items are kept and do
		/// not collide with each other.
		/// </summary>
		public override void Add(string aKey, JSONNode aItem)
		{
			if (!string.IsNullOrEmpty(aKey))
			{
				if (m_Dict.ContainsKey(aKey))
					m_Dict[aKey] = aItem;
				else
					m_Dict.Add(aKey, aItem);
			}
			else
				m_Dict.Add(Guid.NewGuid().ToString(), aItem);
		}

		public override JSONNode Remove(string aKey) 
		{
			if (!m_Dict.ContainsKey(aKey))
				return null;
			JSONNode tmp = m_Dict[aKey];
			m_Dict.Remove(aKey);
			return tmp;
		}
		public override JSONNode Remove(int aIndex) 
		{
			if (aIndex < 0 || aIndex >= m_Dict.Count)
				return null;
			var item = m_Dict.ElementAt(aIndex);
			m_Dict.Remove(item.Key);
			return item.Value;
		}
		/// <summary>
		/// First throws when no value matches by ==, and the catch turns that into a null return.
		/// </summary>
		public override JSONNode Remove(JSONNode aNode) 
		{
			try
			{
				var item = m_Dict.Where(k => k.Value == aNode).First();
				m_Dict.Remove(item.Key);
				return aNode;
			}
			catch
			{
				return null;
			}
		}

		public override IEnumerable<JSONNode> Childs
		{
			get {
				foreach(KeyValuePair<string,JSONNode> N in m_Dict)
					yield return N.Value;
			}
		}
		/// <summary>
		/// Enumerates key/value pairs, whereas Childs yields only the values.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			foreach(KeyValuePair<string, JSONNode> N in m_Dict)
				yield return N;
		}

		public override string ToString()
		{
			string tmp = "{";
			foreach(KeyValuePair<string, JSONNode> N in m_Dict)
			{
				if (tmp.Length > 2)
					tmp += ", ";
				tmp += "\"" + JSONNode.Escape(N.Key) + "\":" + N.Value.ToString();
			}
			tmp +=  "}";
			return tmp;
		}
		public override string ToString(string aPrefix)
		{
			string tmp = "{ ";
			foreach(KeyValuePair<string, JSONNode> N in m_Dict)
			{
				if (tmp.Length > 3)
					tmp += ", ";
				tmp += "\n" + aPrefix + "   ";
				tmp += "\"" + JSONNode.Escape(N.Key) + "\" : " + N.Value.ToString(aPrefix+"   ");
			}
			tmp +=  "\n" + aPrefix + "}";
			return tmp;
		}
		/// <summary>
		/// Each key is written as a length-prefixed BinaryWriter string before its value.
		/// </summary>
		public override void Serialize (System.IO.BinaryWriter aWriter)
		{
			aWriter.Write((byte)JSONBinaryTag.Class);
			aWriter.Write(m_Dict.Count);
			foreach(string K in m_Dict.Keys)
			{
				aWriter.Write(K);
				m_Dict[K].Serialize(aWriter);
			}
		}
	}
	// End of JSONClass

	public class JSONData : JSONNode
	{
		/// <summary>
		/// Every scalar, numbers and booleans included, is held as text; the typed constructors
		/// fill it through the inherited As- setters.
		/// </summary>
		private string m_Data;
		public JSONData(string aData)
		{
			m_Data = aData;
		}
		
		public JSONData(float aData)
		{
			AsFloat = aData;
		}
		
		public JSONData(double aData)
		{
			AsDouble = aData;
		}
		
		public JSONData(bool aData)
		{
			AsBool = aData;
		}
		
		public JSONData(int aData)
		{
			AsInt = aData;
		}
		
		public override string Value
		{
			get{ return m_Data;}
			set{ m_Data = value;}
		}
		
		/// <summary>
		/// Values are always emitted in quotes, numbers included.
		/// </summary>
		public override string ToString()
		{
			return "\"" + JSONNode.Escape(m_Data) + "\"";
		}
		public override string ToString(string aPrefix)
		{
			return "\"" + JSONNode.Escape(m_Data) + "\"";
		}
		/// <summary>
		/// Tries int, then float, double and bool, and takes the first whose round trip through a
		/// scratch node reproduces m_Data exactly; it writes that tag and the typed value. Text
		/// that matches none of them is written as a plain string.
		/// </summary>
		public override void Serialize (System.IO.BinaryWriter aWriter)
		{
			var tmp = new JSONData("");
			
			tmp.AsInt = AsInt;
			if (tmp.m_Data == this.m_Data)
			{
				aWriter.Write((byte)JSONBinaryTag.IntValue);
				aWriter.Write(AsInt);
				return;
			}
			tmp.AsFloat = AsFloat;
			if (tmp.m_Data == this.m_Data)
			{
				aWriter.Write((byte)JSONBinaryTag.FloatValue);
				aWriter.Write(AsFloat);
				return;
			}
			tmp.AsDouble = AsDouble;
			if (tmp.m_Data == this.m_Data)
			{
				aWriter.Write((byte)JSONBinaryTag.DoubleValue);
				aWriter.Write(AsDouble);
				return;
			}
			
			tmp.AsBool = AsBool;
			if (tmp.m_Data == this.m_Data)
			{
				aWriter.Write((byte)JSONBinaryTag.BoolValue);
				aWriter.Write(AsBool);
				return;
			}
			aWriter.Write((byte)JSONBinaryTag.Value);
			aWriter.Write(m_Data);
		}
	}
	// End of JSONData
	
	public static class JSON
	{
		public static JSONNode Parse(string aJSON)
		{
			return JSONNode.Parse(aJSON);
		}
	}	
}
