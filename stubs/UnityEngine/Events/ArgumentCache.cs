// Stand-in for the Unity engine: ArgumentCache, the argument that a listener set in the editor is called with.
using System;

namespace UnityEngine.Events
{
	[Serializable]
	public class ArgumentCache
	{
		[SerializeField] internal Object m_ObjectArgument;
		[SerializeField] internal int m_IntArgument;
		[SerializeField] internal float m_FloatArgument;
		[SerializeField] internal string m_StringArgument;
		[SerializeField] internal bool m_BoolArgument;
	}
}
