// Stand-in for the Unity engine: GUIStyleState.
namespace UnityEngine
{
	public sealed class GUIStyleState
	{
		public Color textColor { get; set; }
	}
}
