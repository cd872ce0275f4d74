// Stand-in for SimpleJSON's JSONLazyCreator (see JSONNode.cs): what reading a missing entry gives. Writing into it
// adds a new object under the missing key (or at the end of the array) it stands for.
namespace SimpleJSON
{
	public class JSONLazyCreator : JSONNode
	{
		readonly JSONNode m_Node;
		readonly string m_Key;

		public JSONLazyCreator(JSONNode aNode) { m_Node = aNode; }

		public JSONLazyCreator(JSONNode aNode, string aKey) { m_Node = aNode; m_Key = aKey; }

		public override JSONNode this[string aKey]
		{
			get { return new JSONLazyCreator(this, aKey); }
			set
			{
				var created = new JSONClass();
				created.Add(aKey, value);
				m_Node.Add(m_Key, created);
			}
		}

		public override string ToString() { return ""; }
	}
}
