// Stand-in for the Unity engine: Behaviour, a component that can be enabled; it carries the life cycle of scripts.
using System;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		[NonSerialized] internal bool m_Awoken, m_Started, m_OnEnableCalled, m_TornDown;
		bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				if (!m_Awoken || m_GameObject == null || !m_GameObject.activeInHierarchy) return;
				if (value) EnableNow(); else DisableNow();
			}
		}

		public bool isActiveAndEnabled { get { return m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy; } }

		// The object became active in the hierarchy (or the behaviour was added to an active one).
		internal void Activate()
		{
			if (m_Destroyed) return;
			if (!m_Awoken)
			{
				m_Awoken = true;
				PlayerLoop.Register(this);
				CallMessage("Awake");
				if (m_Destroyed || !m_GameObject.activeInHierarchy) return;
			}
			if (m_Enabled) EnableNow();
		}

		internal void Deactivate()
		{
			if (m_Enabled && m_Awoken) DisableNow();
			if (this is MonoBehaviour mb) mb.StopAllCoroutines();
		}

		void EnableNow()
		{
			if (m_OnEnableCalled) return;
			m_OnEnableCalled = true;
			CallMessage("OnEnable");
		}

		void DisableNow()
		{
			if (!m_OnEnableCalled) return;
			m_OnEnableCalled = false;
			CallMessage("OnDisable");
		}

		internal void Teardown()
		{
			if (m_TornDown) return;
			m_TornDown = true;
			if (m_OnEnableCalled) DisableNow();
			if (this is MonoBehaviour mb) { mb.StopAllCoroutines(); mb.CancelInvoke(); }
			if (m_Awoken) CallMessage("OnDestroy");
			PlayerLoop.Unregister(this);
		}

		internal virtual object CallMessage(string name, object argument = null) { return null; }
	}
}
