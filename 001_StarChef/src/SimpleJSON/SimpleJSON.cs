/*
 * Holds a JSON tree in memory: JSONArray keeps child nodes in a list and JSONClass keeps them in a
 * dictionary keyed by name, and both override the same JSONNode indexers and Add, Remove, Childs,
 * ToString and Serialize members. Text and binary output recurse into each child, so nested values
 * are written depth-first. JSON.Parse hands its text straight to JSONNode.Parse.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace SimpleJSON
{
	public class JSONArray : JSONNode, System.Collections.IEnumerable
	{
		private List<JSONNode> m_List = new List<JSONNode>();

		public JSONArray()
		{

		}

		public override JSONNode this[int aIndex]
		{ 
			// An out-of-range read returns a new JSONLazyCreator tied to this array, not null and
			// not an exception.
			get
			{ 
				if(aIndex<0 || aIndex>=m_List.Count)
				{
					return new JSONLazyCreator(this); 
				}
				return m_List[aIndex]; 
			}
			set
			{ 
				// Any out-of-range index, negative ones included, appends to the end instead of
				// growing the list to that index: setting index 5 on a 2-item list fills index 2.
				if(aIndex<0 || aIndex>=m_List.Count)
				{
					m_List.Add(value); 
				}
				else
				{
					m_List[aIndex] = value; 
				}
			}
		}
		/// <summary>
		/// Arrays ignore string keys: reading gives a new JSONLazyCreator and writing appends the
		/// value.
		/// </summary>
		public override JSONNode this[string aKey]
		{ 
			get{ return new JSONLazyCreator(this); }
			set{ m_List.Add(value); }
		}
		public override int Count
		{ 
			get{ return m_List.Count; }
		}
		
		public override void Add(string aKey, JSONNode aItem)
		{
			m_List.Add(aItem);
		} 
		public override JSONNode Remove(int aIndex)
		{ 
			if(aIndex<0 || aIndex>=m_List.Count) return null;
			JSONNode tmp = m_List[aIndex];
			m_List.RemoveAt(aIndex);
			return tmp;
		}
		/// <summary>
		/// Returns aNode even when it was not in the list; List.Remove drops only its first
		/// occurrence.
		/// </summary>
		public override JSONNode Remove(JSONNode aNode)
		{ 
			m_List.Remove(aNode);
			return aNode;
		}
		public override IEnumerable<JSONNode> Childs
		{
			get
			{
				foreach(JSONNode N in m_List)
					yield return N;
			}
		}
		
		public IEnumerator GetEnumerator()
		{
			foreach(JSONNode N in m_List)
				yield return N;
		}

		public override string ToString()
		{
			string tmp = "[ ";
			foreach (JSONNode N in m_List)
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
			foreach (JSONNode N in m_List)
			{
				// The prefix "[ " is two characters long, so the first item gets no comma; each
				// item starts on a new line, indented three spaces past aPrefix.
				if (tmp.Length > 3)
				tmp += ", ";
				tmp += "\n" + aPrefix + "   ";
				tmp += N.ToString(aPrefix + "   ");
			}
			tmp += "\n" + aPrefix + "]";
			return tmp;
		}
		
		public override void Serialize (System.IO.BinaryWriter aWriter)
		{
			aWriter.Write((byte)JSONBinaryTag.Array);
			// Binary layout is the tag byte, then the child count as an int, then each child in
			// list order.
			aWriter.Write(m_List.Count);
			for(int i = 0; i < m_List.Count; i++)
			{
				m_List[i].Serialize(aWriter);
			}
		}
	}
	
	public class JSONClass : JSONNode, System.Collections.IEnumerable
	{
		private Dictionary<string, JSONNode> m_Dict = new Dictionary<string, JSONNode>();
		
		public JSONClass()
		{
			
		}
		
		public override JSONNode this[string aKey]
		{ 
			// A missing key returns a new JSONLazyCreator that carries the key; nothing is added
			// to the dictionary.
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
		/// Positions follow the dictionary's enumeration order through ElementAt, so each call is
		/// linear in Count; out-of-range reads give null and out-of-range writes are ignored.
		/// </summary>
		public override JSONNode this[int aIndex]
		{ 
			get{ 
				if(aIndex<0 || aIndex>=m_Dict.Count)
				return null;
				return System.Linq.Enumerable.ElementAt(m_Dict, aIndex).Value;
			}
			set{ 
				if(aIndex<0 || aIndex>=m_Dict.Count)
				return;
				string key = System.Linq.Enumerable.ElementAt(m_Dict, aIndex).Key;
				m_Dict[key] = value;
			}
		}

		public override int Count
		{
			get{ return m_Dict.Count; }
		}
		
		/// <summary>
		/// A null or empty key is replaced by a new Guid string, so the item is still stored under
		/// a unique key; an existing key is overwritten.
		/// </summary>
		public override void Add(string aKey, JSONNode aItem)
		{
			if (!string.IsNullOrEmpty (aKey)) {
				if(m_Dict.ContainsKey(aKey))
					m_Dict[aKey] = aItem;
				else
					m_Dict.Add (aKey, aItem);
			} else
				m_Dict.Add (Guid.NewGuid().ToString (), aItem);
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
			if(aIndex<0 || aIndex>=m_Dict.Count)
				return null;
			var item = System.Linq.Enumerable.ElementAt(m_Dict, aIndex);
			m_Dict.Remove(item.Key);
			return item.Value;
		} 
		
		/// <summary>
		/// First throws when no value matches aNode by ==, and the catch turns that into a null
		/// result; only the first match is removed.
		/// </summary>
		public override JSONNode Remove(JSONNode aNode)
		{
			try
			{
				var item = System.Linq.Enumerable.First(System.Linq.Enumerable.Where(m_Dict, k => k.Value == aNode));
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
			get
			{
				foreach(KeyValuePair<string,JSONNode> N in m_Dict)
					yield return N.Value;
			}
		}
		
		/// <summary>
		/// Unlike Childs, this yields KeyValuePair entries, so callers see the keys as well as the
		/// values.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			foreach(KeyValuePair<string, JSONNode> N in m_Dict)
				yield return N;
		}

		public override string ToString()
		{
			string tmp = "{";
			foreach (KeyValuePair<string,JSONNode> N in m_Dict)
			{
				if (tmp.Length > 2)
				tmp += ", ";
				tmp += "\"" + Escape(N.Key) + "\":" + N.Value.ToString(); 
			}
			tmp += "}";
			return tmp;
		}
		
		public override string ToString(string aPrefix)
		{
			string tmp = "{ ";
			foreach (KeyValuePair<string,JSONNode> N in m_Dict)
			{
				if (tmp.Length > 3)
				tmp += ", ";
				tmp += "\n" + aPrefix + "   ";
				tmp += "\"" + Escape(N.Key) + "\" : " + N.Value.ToString(aPrefix + "   ");
			}
			tmp += "\n" + aPrefix + "}";
			return tmp;
		}
		
		public override void Serialize (System.IO.BinaryWriter aWriter)
		{
			aWriter.Write((byte)JSONBinaryTag.Class);
			aWriter.Write(m_Dict.Count);
			// Each entry is its key string, written by BinaryWriter, followed by the value's own
			// serialized form.
			foreach(string K in m_Dict.Keys)
			{
				aWriter.Write(K);
				m_Dict[K].Serialize(aWriter);
			}
		}
	}

	public static class JSON
	{
		public static JSONNode Parse(string aJSON)
		{
			return JSONNode.Parse(aJSON);
		}
	}
}
