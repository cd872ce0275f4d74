// Stand-in for the Spine runtime for Unity: SkeletonAnimation, a SkeletonRenderer with an AnimationState that its
// Update moves on by Time.deltaTime each frame, raising the state's events. Nothing is drawn.
using UnityEngine;

namespace Spine.Unity
{
	public class SkeletonAnimation : SkeletonRenderer, ISkeletonAnimation, IAnimationStateComponent
	{
		[System.NonSerialized] public AnimationState state;
		public bool loop;

		public event UpdateBonesDelegate UpdateLocal;
		public event UpdateBonesDelegate UpdateWorld;
		public event UpdateBonesDelegate UpdateComplete;

		public AnimationState AnimationState { get { return state; } }

		// The name of the animation playing on track 0, or null.
		public string AnimationName
		{
			get
			{
				if (skeleton == null) return null;
				var entry = state.GetCurrent(0);
				return entry == null ? null : entry.Animation.Name;
			}
		}

		internal override void Initialize()
		{
			if (skeleton != null) return;
			base.Initialize();
			if (skeleton != null) state = new AnimationState(skeleton.data);
		}

		void Update()
		{
			if (skeleton == null) return;
			state.Update(Time.deltaTime);
			state.Apply(skeleton);
			if (UpdateLocal != null) UpdateLocal(this);
			if (UpdateWorld != null) UpdateWorld(this);
			if (UpdateComplete != null) UpdateComplete(this);
		}
	}
}
