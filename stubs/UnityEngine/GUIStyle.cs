// Stand-in for the Unity engine: GUIStyle of the immediate-mode GUI.
namespace UnityEngine
{
	public sealed class GUIStyle
	{
		public static GUIStyle none { get { return new GUIStyle(); } }

		public int fontSize { get; set; }

		public TextAnchor alignment { get; set; }

		public Font font { get; set; }

		public GUIStyleState normal { get; } = new GUIStyleState();
	}
}
