// Stand-in for the Unity engine: Canvas, the root of a UI; its settings are kept.
namespace UnityEngine
{
	public sealed class Canvas : Behaviour
	{
		public Camera worldCamera { get; set; }

		public RenderMode renderMode { get; set; }

		public string sortingLayerName { get; set; }

		public bool overrideSorting { get; set; }

		public bool pixelPerfect { get; set; }

		public float referencePixelsPerUnit { get; set; } = 100f;

		public static void ForceUpdateCanvases() { }
	}
}
