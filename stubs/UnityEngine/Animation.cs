// Stand-in for the Unity engine: the legacy Animation component.
namespace UnityEngine
{
	public sealed class Animation : Behaviour
	{
	}
}
