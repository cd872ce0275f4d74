// Stand-in for the Unity engine: Font.
namespace UnityEngine
{
	public sealed class Font : Object
	{
	}
}
