// Stand-in for the Unity engine: UnityEngine.UI.Scrollbar. Setting value raises onValueChanged.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Scrollbar : Selectable
	{
		[Serializable]
		public class ScrollEvent : UnityEvent<float>
		{
		}

		[SerializeField] float m_Value;
		[SerializeField] ScrollEvent m_OnValueChanged = new ScrollEvent();

		public ScrollEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

		public float value
		{
			get { return m_Value; }
			set
			{
				value = Mathf.Clamp01(value);
				if (m_Value == value) return;
				m_Value = value;
				m_OnValueChanged.Invoke(value);
			}
		}
	}
}
