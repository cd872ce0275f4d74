// Stand-in for the Spine runtime: RegionAttachment, an image region placed at X, Y of its bone.
namespace Spine
{
	public class RegionAttachment : Attachment
	{
		internal RegionAttachment(string name) : base(name) { }

		public float X { get; internal set; }

		public float Y { get; internal set; }
	}
}
