// Stand-in for the Unity engine: CanvasGroup.
namespace UnityEngine
{
	public sealed class CanvasGroup : Behaviour
	{
		public bool interactable { get; set; } = true;
	}
}
