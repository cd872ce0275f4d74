// Stand-in for the Unity engine: IPointerDownHandler, what a component implements to receive that pointer event.
namespace UnityEngine.EventSystems
{
	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}
}
