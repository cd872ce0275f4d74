// Stand-in for the base of the SimpleJSON library, whose cut-short copy (JSONArray, JSONClass, JSON) sits in the game
// under namespace SimpleJSON: a node of a JSON tree. Parsing hands on to System.Text.Json.
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONNode
	{
		public virtual JSONNode this[int aIndex] { get { return null; } set { } }

		public virtual JSONNode this[string aKey] { get { return null; } set { } }

		public virtual int Count { get { return 0; } }

		public virtual void Add(string aKey, JSONNode aItem) { }

		public virtual JSONNode Remove(string aKey) { return null; }

		public virtual JSONNode Remove(int aIndex) { return null; }

		public virtual JSONNode Remove(JSONNode aNode) { return aNode; }

		public virtual IEnumerable<JSONNode> Childs { get { yield break; } }

		public virtual string ToString(string aPrefix) { return ToString(); }

		public virtual void Serialize(BinaryWriter aWriter) { }

		internal static string Escape(string aText)
		{
			return JsonEncodedText.Encode(aText ?? "", System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping).ToString();
		}

		/// <summary>
		/// Throws JsonException on any text System.Text.Json rejects, such as unquoted keys, where
		/// SimpleJSON's own lenient parser reads them.
		/// </summary>
		public static JSONNode Parse(string aJSON)
		{
			using (var document = JsonDocument.Parse(aJSON))
				return FromElement(document.RootElement);
		}

		static JSONNode FromElement(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					var cls = new JSONClass();
					foreach (var property in element.EnumerateObject()) cls.Add(property.Name, FromElement(property.Value));
					return cls;
				case JsonValueKind.Array:
					var array = new JSONArray();
					foreach (var item in element.EnumerateArray()) array.Add(null, FromElement(item));
					return array;
				case JsonValueKind.String:
					return new JSONData(element.GetString());
				default:
					return new JSONData(element.GetRawText());
			}
		}
	}
}
