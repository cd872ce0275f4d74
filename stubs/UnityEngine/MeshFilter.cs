// Stand-in for the Unity engine: MeshFilter, which holds a mesh.
namespace UnityEngine
{
	public sealed class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
	}
}
