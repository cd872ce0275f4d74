// Stand-in for the Unity engine: PointerEventData, a pointer (finger) event.
namespace UnityEngine.EventSystems
{
	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

		public Vector2 position { get; set; }

		public Vector2 delta { get; set; }

		public int pointerId { get; set; }
	}
}
