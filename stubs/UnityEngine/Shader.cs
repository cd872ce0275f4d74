// Stand-in for the Unity engine: Shader, known by its name.
namespace UnityEngine
{
	public sealed class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}
}
