// Stand-in for the Unity engine: UnityEngine.UI.Selectable, the base of the controls. It keeps whether it is
// interactable and its pressed state.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
	{
		public enum Transition { None, ColorTint, SpriteSwap, Animation }

		[SerializeField] bool m_Interactable = true;

		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }

		public ColorBlock colors { get; set; } = new ColorBlock { colorMultiplier = 1f };

		public SpriteState spriteState { get; set; }

		public Transition transition { get; set; } = Transition.ColorTint;

		protected bool isPointerDown { get; private set; }

		// Interactable when it is and no CanvasGroup above it says otherwise.
		public virtual bool IsInteractable()
		{
			if (!m_Interactable) return false;
			for (var t = transform; t != null; t = t.parent)
			{
				var group = t.gameObject.GetComponent<CanvasGroup>();
				if (group != null && !group.interactable) return false;
			}
			return true;
		}

		public virtual void OnPointerDown(PointerEventData eventData) { isPointerDown = true; }

		public virtual void OnPointerUp(PointerEventData eventData) { isPointerDown = false; }

		public virtual void OnPointerExit(PointerEventData eventData) { }
	}
}
