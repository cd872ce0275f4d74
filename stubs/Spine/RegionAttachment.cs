// Stand-in for the Spine runtime: RegionAttachment, an image region placed at X, Y of its bone.
namespace Spine
{
	public class RegionAttachment : Attachment
	{
		public float X { get; internal set; }

		public float Y { get; internal set; }
	}
}
