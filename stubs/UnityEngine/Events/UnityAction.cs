// Stand-in for the Unity engine: UnityEngine.Events.UnityAction, the callbacks of UnityEvent.
namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public delegate void UnityAction<T0>(T0 arg0);
}
