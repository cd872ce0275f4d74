// Stand-in for the Unity engine: IPointerClickHandler, what a component implements to receive that pointer event.
namespace UnityEngine.EventSystems
{
	public interface IPointerClickHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}
}
