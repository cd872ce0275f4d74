// Stand-in for the Unity engine: UnityEngine.UI.LayoutUtility. The preferred size is the text's where there is one,
// else the rectangle's own.
namespace UnityEngine.UI
{
	public static class LayoutUtility
	{
		public static float GetPreferredWidth(RectTransform rect)
		{
			var text = rect.GetComponent<Text>();
			return text != null ? text.preferredWidth : rect.rect.width;
		}

		public static float GetPreferredHeight(RectTransform rect)
		{
			var text = rect.GetComponent<Text>();
			return text != null ? text.preferredHeight : rect.rect.height;
		}
	}
}
