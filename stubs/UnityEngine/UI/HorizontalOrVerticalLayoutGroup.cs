// Stand-in for the Unity engine: UnityEngine.UI.HorizontalOrVerticalLayoutGroup.
namespace UnityEngine.UI
{
	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		public float spacing { get; set; }
	}
}
