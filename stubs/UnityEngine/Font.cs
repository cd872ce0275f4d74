// Stand-in for the Unity engine: Font.
namespace UnityEngine
{
	public sealed class Font : Object
	{
		public Material material { get; set; }

		public string[] fontNames { get; set; } = new string[0];
	}
}
