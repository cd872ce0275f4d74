// Stand-in for the Unity engine: BaseEventData, what an event system event carries.
namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}
}
