// Stand-in for the Unity engine: TextGenerationSettings.
namespace UnityEngine
{
	public struct TextGenerationSettings
	{
		public Font font;
		public int fontSize;
		public float lineSpacing;
		public float scaleFactor;
		public Vector2 generationExtents;
	}
}
