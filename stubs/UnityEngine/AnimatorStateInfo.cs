// Stand-in for the Unity engine: AnimatorStateInfo, the state an Animator plays and how far it has gone.
namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		readonly int m_Hash;
		readonly float m_Time, m_Length;

		internal AnimatorStateInfo(int hash, float time, float length) { m_Hash = hash; m_Time = time; m_Length = length; }

		public int fullPathHash { get { return m_Hash; } }

		public int shortNameHash { get { return m_Hash; } }

		public float normalizedTime { get { return m_Length > 0f ? m_Time / m_Length : 0f; } }

		public float length { get { return m_Length; } }
	}
}
