// Stand-in for the Unity engine: IEndDragHandler, what a component implements to receive that pointer event.
namespace UnityEngine.EventSystems
{
	public interface IEndDragHandler
	{
		void OnEndDrag(PointerEventData eventData);
	}
}
