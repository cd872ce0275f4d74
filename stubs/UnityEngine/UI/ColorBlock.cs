// Stand-in for the Unity engine: UnityEngine.UI.ColorBlock, the colours of a selectable's states.
namespace UnityEngine.UI
{
	public struct ColorBlock
	{
		public float colorMultiplier { get; set; }
	}
}
