// Stand-in for the Unity engine: PersistentListenerMode, what a listener set in the editor is called with.
namespace UnityEngine.Events
{
	public enum PersistentListenerMode
	{
		EventDefined,
		Void,
		Object,
		Int,
		Float,
		String,
		Bool,
	}
}
