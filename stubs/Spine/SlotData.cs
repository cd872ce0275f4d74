// Stand-in for the Spine runtime: SlotData, the setup of a slot: its name and the attachment it shows at setup.
namespace Spine
{
	public class SlotData
	{
		internal string name;
		internal string attachmentName;

		public string Name { get { return name; } }

		public string AttachmentName { get { return attachmentName; } }
	}
}
