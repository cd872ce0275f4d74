// Stand-in for the Spine runtime: Bone, a bone of a skeleton that slots hang on. Bones are not posed here.
namespace Spine
{
	public class Bone
	{
	}
}
