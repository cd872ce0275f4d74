// Stand-in for the Unity engine: UnityEngine.UI.VerticalLayoutGroup.
namespace UnityEngine.UI
{
	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
	}
}
