// Stand-in for the Unity engine: IPointerUpHandler, what a component implements to receive that pointer event.
namespace UnityEngine.EventSystems
{
	public interface IPointerUpHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}
}
