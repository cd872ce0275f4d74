// Stand-in for the Unity engine: TextMesh, 3D text kept as values. As in Unity, it comes with a MeshRenderer.
namespace UnityEngine
{
	[RequireComponent(typeof(MeshRenderer))]
	public sealed class TextMesh : Component
	{
		public string text { get; set; } = "";

		public int fontSize { get; set; }

		public Font font { get; set; }

		public float characterSize { get; set; } = 1f;

		public Color color { get; set; } = Color.white;

		public TextAlignment alignment { get; set; }

		public TextAnchor anchor { get; set; }
	}
}
