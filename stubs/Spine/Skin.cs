// Stand-in for the Spine runtime: Skin, a named set of attachments, each kept by slot index and attachment name.
using System.Collections.Generic;

namespace Spine
{
	public class Skin
	{
		public struct AttachmentKeyTuple
		{
			public readonly int slotIndex;
			public readonly string name;

			public AttachmentKeyTuple(int slotIndex, string name)
			{
				this.slotIndex = slotIndex;
				this.name = name;
			}
		}

		public string name;
		readonly Dictionary<AttachmentKeyTuple, Attachment> attachments = new Dictionary<AttachmentKeyTuple, Attachment>();

		public Skin(string name) { this.name = name; }

		public string Name { get { return name; } }

		public Dictionary<AttachmentKeyTuple, Attachment> Attachments { get { return attachments; } }

		public void AddAttachment(int slotIndex, string name, Attachment attachment) { attachments[new AttachmentKeyTuple(slotIndex, name)] = attachment; }

		// The attachment of the slot under that name, or null.
		public Attachment GetAttachment(int slotIndex, string name)
		{
			Attachment attachment;
			attachments.TryGetValue(new AttachmentKeyTuple(slotIndex, name), out attachment);
			return attachment;
		}

		// Adds the names of the slot's attachments to the list.
		public void FindNamesForSlot(int slotIndex, List<string> names)
		{
			foreach (var key in attachments.Keys)
				if (key.slotIndex == slotIndex) names.Add(key.name);
		}
	}
}
