// Stand-in for the Unity engine: MeshRenderer.
namespace UnityEngine
{
	public sealed class MeshRenderer : Renderer
	{
	}
}
