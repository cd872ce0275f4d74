// Stand-in for the Unity engine: UnityEngine.UI.Graphic, the base of what the UI draws. Its state is kept; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		[SerializeField] protected Color m_Color = Color.white;
		[SerializeField] protected Material m_Material;

		public virtual Color color { get { return m_Color; } set { m_Color = value; } }

		public virtual Material material { get { return m_Material; } set { m_Material = value; } }

		public bool raycastTarget { get; set; } = true;

		public RectTransform rectTransform { get { return (RectTransform)transform; } }

		// The fade has no time to run here: the alpha is set at once.
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { var c = m_Color; c.a = alpha; m_Color = c; }

		public virtual void SetNativeSize() { }

		protected virtual void OnPopulateMesh(VertexHelper vh) { }
	}
}
