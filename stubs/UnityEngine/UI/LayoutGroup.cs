// Stand-in for the Unity engine: UnityEngine.UI.LayoutGroup; its settings are kept, nothing is laid out.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class LayoutGroup : UIBehaviour
	{
		[SerializeField] protected RectOffset m_Padding = new RectOffset(0, 0, 0, 0);

		public RectOffset padding { get { return m_Padding; } set { m_Padding = value; } }

		public TextAnchor childAlignment { get; set; }
	}
}
