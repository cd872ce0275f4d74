// Stand-in for the Unity engine: the enum FontStyle.
namespace UnityEngine
{
	public enum FontStyle
	{
		Normal, Bold, Italic, BoldAndItalic
	}
}
