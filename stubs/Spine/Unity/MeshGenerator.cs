// Stand-in for the Spine runtime for Unity (Spine.Unity): MeshGenerator, which builds the mesh of a skeleton.
// Nothing is drawn here, so it builds nothing; it is only handed to a MeshGeneratorDelegate.
namespace Spine.Unity
{
	public class MeshGenerator
	{
	}
}
