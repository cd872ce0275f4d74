// Stand-in for the Unity engine: Animator. It keeps the state that was played and its time; nothing is animated, but as the
// time of the state passes an event of its clip (the controller's first), the event's function is called on the object's
// scripts, as Unity does. Enabling the animator plays its state from the start.
namespace UnityEngine
{
	public sealed class Animator : Behaviour
	{
		int m_State;
		float m_StartTime;
		float m_EventTime = float.NegativeInfinity;

		public float speed { get; set; } = 1f;

		public RuntimeAnimatorController runtimeAnimatorController { get; set; }

		public AnimatorCullingMode cullingMode { get; set; }

		public AnimatorUpdateMode updateMode { get; set; }

		public static int StringToHash(string name) { unchecked { int h = 0; foreach (char c in name) h = h * 31 + c; return h; } }

		public void Play(string stateName) { Play(StringToHash(stateName), -1, 0f); }

		public void Play(string stateName, int layer) { Play(StringToHash(stateName), layer, 0f); }

		public void Play(string stateName, int layer, float normalizedTime) { Play(StringToHash(stateName), layer, normalizedTime); }

		public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity) { m_State = stateNameHash; m_StartTime = Time.time - (float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime); m_EventTime = float.NegativeInfinity; }

		public void SetInteger(string name, int value) { }

		public void StopPlayback() { }

		public void Update(float deltaTime) { m_StartTime -= deltaTime; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo(m_State, (Time.time - m_StartTime) * speed, 1f); }

		internal override object CallMessage(string name, object argument = null)
		{
			if (name == "OnEnable") Play(m_State, -1, 0f);
			if (name != "Update" || runtimeAnimatorController == null || runtimeAnimatorController.animationClips.Length == 0) return null;
			float time = (Time.time - m_StartTime) * speed;
			foreach (var evt in runtimeAnimatorController.animationClips[0].events)
				if (evt.time > m_EventTime && evt.time <= time)
					foreach (var script in gameObject.GetComponents(typeof(MonoBehaviour))) ((MonoBehaviour)script).CallMessage(evt.functionName);
			m_EventTime = time;
			return null;
		}

		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) { return new AnimatorClipInfo[0]; }
	}
}
