// Stand-in for the Unity engine: UnityEngine.UI.Outline.
namespace UnityEngine.UI
{
	public class Outline : Shadow
	{
	}
}
