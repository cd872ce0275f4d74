// Stand-in for the Unity engine: UnityEngine.UI.ScrollRect. The scroll position is kept as normalized positions
// (0 to 1); setting one raises onValueChanged. Nothing moves by itself: there is no inertia without a finger.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class ScrollRect : UIBehaviour
	{
		[Serializable]
		public class ScrollRectEvent : UnityEvent<Vector2>
		{
		}

		[SerializeField] RectTransform m_Content;
		[SerializeField] bool m_Horizontal = true;
		[SerializeField] bool m_Vertical = true;
		[SerializeField] Scrollbar m_VerticalScrollbar;
		[SerializeField] ScrollRectEvent m_OnValueChanged = new ScrollRectEvent();
		Vector2 m_NormalizedPosition = new Vector2(0f, 1f);

		public RectTransform content { get { return m_Content; } set { m_Content = value; } }

		public bool horizontal { get { return m_Horizontal; } set { m_Horizontal = value; } }

		public bool vertical { get { return m_Vertical; } set { m_Vertical = value; } }

		public Scrollbar verticalScrollbar { get { return m_VerticalScrollbar; } set { m_VerticalScrollbar = value; } }

		public ScrollRectEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

		public Vector2 velocity { get; set; }

		public float horizontalNormalizedPosition { get { return m_NormalizedPosition.x; } set { SetNormalizedPosition(value, 0); } }

		public float verticalNormalizedPosition { get { return m_NormalizedPosition.y; } set { SetNormalizedPosition(value, 1); } }

		/// <summary>
		/// Setting a position leaves verticalScrollbar's value unchanged here; in Unity the
		/// scrollbar follows the content.
		/// </summary>
		void SetNormalizedPosition(float value, int axis)
		{
			var p = m_NormalizedPosition;
			if (p[axis] == value) return;
			p[axis] = value;
			m_NormalizedPosition = p;
			m_OnValueChanged.Invoke(p);
		}

		public void StopMovement() { velocity = Vector2.zero; }
	}
}
