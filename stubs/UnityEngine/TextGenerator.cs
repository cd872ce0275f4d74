// Stand-in for the Unity engine: TextGenerator. Without fonts, a character is taken as half the font size wide.
namespace UnityEngine
{
	public sealed class TextGenerator
	{
		public float GetPreferredWidth(string str, TextGenerationSettings settings) { return (str ?? "").Length * settings.fontSize * 0.5f * settings.scaleFactor; }

		public float GetPreferredHeight(string str, TextGenerationSettings settings)
		{
			float width = GetPreferredWidth(str, settings);
			int lines = settings.generationExtents.x > 0 ? System.Math.Max(1, Mathf.CeilToInt(width / settings.generationExtents.x)) : 1;
			return lines * settings.fontSize * settings.lineSpacing * settings.scaleFactor;
		}
	}
}
