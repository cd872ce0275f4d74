// Stand-in for SimpleJSON's JSONData (see JSONNode.cs): a leaf of the tree, its value kept as text.
using System.IO;

namespace SimpleJSON
{
	public class JSONData : JSONNode
	{
		readonly string m_Data;

		public JSONData(string aData) { m_Data = aData; }

		public override string ToString() { return "\"" + Escape(m_Data) + "\""; }

		public override void Serialize(BinaryWriter aWriter)
		{
			aWriter.Write((byte)JSONBinaryTag.Value);
			aWriter.Write(m_Data);
		}
	}
}
