// Stand-in for the Spine runtime: SkeletonData, the setup of a skeleton (slots, skins, animations, size), as a
// SkeletonDataAsset loads it. No skeleton files are read here, so a skeleton's data holds what was put in it: none
// unless filled, and FindAnimation/FindSkin answer null for a name it does not hold.
namespace Spine
{
	public class SkeletonData
	{
		internal readonly ExposedList<SlotData> slots = new ExposedList<SlotData>();
		internal readonly ExposedList<Skin> skins = new ExposedList<Skin>();
		internal readonly ExposedList<Animation> animations = new ExposedList<Animation>();

		public ExposedList<Skin> Skins { get { return skins; } }

		public ExposedList<Animation> Animations { get { return animations; } }

		public float Width { get; internal set; }

		public float Height { get; internal set; }

		public Skin FindSkin(string skinName)
		{
			foreach (var skin in skins)
				if (skin.name == skinName) return skin;
			return null;
		}

		public Animation FindAnimation(string animationName)
		{
			foreach (var animation in animations)
				if (animation.name == animationName) return animation;
			return null;
		}
	}
}
