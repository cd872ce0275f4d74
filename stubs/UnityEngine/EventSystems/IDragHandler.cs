// Stand-in for the Unity engine: IDragHandler, what a component implements to receive that pointer event.
namespace UnityEngine.EventSystems
{
	public interface IDragHandler
	{
		void OnDrag(PointerEventData eventData);
	}
}
