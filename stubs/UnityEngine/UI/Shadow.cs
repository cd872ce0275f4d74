// Stand-in for the Unity engine: UnityEngine.UI.Shadow, a text or image effect; its settings are kept.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Shadow : UIBehaviour
	{
		public Color effectColor { get; set; } = new Color(0f, 0f, 0f, 0.5f);

		public Vector2 effectDistance { get; set; } = new Vector2(1f, -1f);
	}
}
