// Stand-in for the Unity engine: UnityEngine.UI.InputField, which keeps its text; a new text (typed in) raises
// onValueChanged.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class InputField : Selectable
	{
		[Serializable]
		public class OnChangeEvent : UnityEvent<string>
		{
		}

		[SerializeField] string m_Text = "";

		[SerializeField] OnChangeEvent m_OnValueChanged = new OnChangeEvent();

		public OnChangeEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

		public string text
		{
			get { return m_Text; }
			set
			{
				value = value ?? "";
				if (m_Text == value) return;
				m_Text = value;
				m_OnValueChanged.Invoke(value);
			}
		}
	}
}
