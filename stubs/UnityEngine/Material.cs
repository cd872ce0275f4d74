// Stand-in for the Unity engine: Material, a shader with its colour and texture.
namespace UnityEngine
{
	public class Material : Object
	{
		public Material(Shader shader) { this.shader = shader; }

		public Shader shader { get; set; }

		public Color color { get; set; } = Color.white;

		public Texture mainTexture { get; set; }

		public void SetColor(string name, Color value) { }
	}
}
