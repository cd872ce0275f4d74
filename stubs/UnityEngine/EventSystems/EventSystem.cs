// Stand-in for the Unity engine: EventSystem, which delivers pointer events to the UI. EventSystem.current is the one
// that was enabled last. With no touch screen, no pointer is over the UI.
namespace UnityEngine.EventSystems
{
	public class EventSystem : UIBehaviour
	{
		public static EventSystem current { get; set; }

		protected override void OnEnable() { current = this; }

		protected override void OnDisable() { if (current == this) current = null; }

		public bool IsPointerOverGameObject() { return false; }

		public bool IsPointerOverGameObject(int pointerId) { return false; }
	}
}
