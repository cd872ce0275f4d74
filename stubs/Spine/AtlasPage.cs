// Stand-in for the Spine runtime: AtlasPage, one texture page of a texture atlas (handed to a TextureLoader).
namespace Spine
{
	public class AtlasPage
	{
	}
}
