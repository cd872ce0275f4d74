// Stand-in for the Spine runtime: Attachment, what a slot shows (an image region, a mesh, ...).
namespace Spine
{
	public abstract class Attachment
	{
	}
}
