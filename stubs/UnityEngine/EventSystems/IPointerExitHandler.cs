// Stand-in for the Unity engine: IPointerExitHandler, what a component implements to receive that pointer event.
namespace UnityEngine.EventSystems
{
	public interface IPointerExitHandler
	{
		void OnPointerExit(PointerEventData eventData);
	}
}
