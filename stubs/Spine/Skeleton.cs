// Stand-in for the Spine runtime: Skeleton, the state of one skeleton made from its SkeletonData: its slots and what
// each shows, its skin and flips. Nothing is posed or drawn. SetSkin with a name the data does not hold
// takes an empty skin of that name (there are no skeleton files here to hold it).
namespace Spine
{
	public class Skeleton
	{
		public SkeletonData data;
		internal readonly ExposedList<Slot> slots = new ExposedList<Slot>();
		internal Skin skin;

		internal Skeleton(SkeletonData data)
		{
			this.data = data;
			foreach (var slotData in data.slots) slots.Add(new Slot(slotData, new Bone()));
			SetSlotsToSetupPose();
		}

		public SkeletonData Data { get { return data; } }

		public ExposedList<Slot> Slots { get { return slots; } }

		public bool FlipX { get; set; }

		public bool FlipY { get; set; }

		public void SetSkin(string skinName) { SetSkin(data.FindSkin(skinName) ?? new Skin(skinName)); }

		// Slots that show their setup attachment take the new skin's attachment of that name.
		public void SetSkin(Skin newSkin)
		{
			if (newSkin != null)
			{
				var items = slots.Items;
				for (int i = 0; i < items.Length; i++)
				{
					string name = items[i].data.attachmentName;
					if (name == null) continue;
					var attachment = newSkin.GetAttachment(i, name);
					if (attachment != null) items[i].Attachment = attachment;
				}
			}
			skin = newSkin;
		}

		public void SetToSetupPose() { SetSlotsToSetupPose(); }

		public void SetSlotsToSetupPose()
		{
			var items = slots.Items;
			for (int i = 0; i < items.Length; i++)
			{
				string name = items[i].data.attachmentName;
				items[i].Attachment = name == null ? null : GetAttachment(i, name);
			}
		}

		// The attachment from the skin, or null.
		internal Attachment GetAttachment(int slotIndex, string attachmentName)
		{
			return skin == null ? null : skin.GetAttachment(slotIndex, attachmentName);
		}

		public Slot FindSlot(string slotName)
		{
			foreach (var slot in slots)
				if (slot.data.name == slotName) return slot;
			return null;
		}

		// Bones are not posed here: there is no world transform to work out.
		public void UpdateWorldTransform()
		{
		}
	}
}
