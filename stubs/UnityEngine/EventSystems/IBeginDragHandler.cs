// Stand-in for the Unity engine: IBeginDragHandler, what a component implements to receive that pointer event.
namespace UnityEngine.EventSystems
{
	public interface IBeginDragHandler
	{
		void OnBeginDrag(PointerEventData eventData);
	}
}
