// Stand-in for the Unity engine: Font. As in Unity, the built-in Arial font is always loaded, so FindObjectsOfType finds it.
namespace UnityEngine
{
	public sealed class Font : Object
	{
		internal static readonly Font s_BuiltinArial = new Font { name = "Arial", material = new Material(Shader.Find("GUI/Text Shader")) { name = "Font Material" } };

		public Material material { get; set; }

		public string[] fontNames { get; set; } = new string[0];
	}
}
