// Stand-in for SimpleJSON's JSONBinaryTag (see JSONNode.cs): the tag that starts each node in the binary form.
namespace SimpleJSON
{
	public enum JSONBinaryTag
	{
		Array = 1,
		Class = 2,
		Value = 3
	}
}
