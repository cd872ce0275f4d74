// Stand-in for the Unity engine: SpriteRenderer.
namespace UnityEngine
{
	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }

		public Color color { get; set; } = Color.white;

		public bool flipX { get; set; }

		public bool flipY { get; set; }
	}
}
