// Stand-in for the Spine runtime: Slot, a slot of a skeleton: its setup data, its bone and the attachment it shows.
namespace Spine
{
	public class Slot
	{
		internal readonly SlotData data;
		internal readonly Bone bone;

		internal Slot(SlotData data, Bone bone)
		{
			this.data = data;
			this.bone = bone;
		}

		public SlotData Data { get { return data; } }

		public Bone Bone { get { return bone; } }

		public Attachment Attachment { get; internal set; }
	}
}
