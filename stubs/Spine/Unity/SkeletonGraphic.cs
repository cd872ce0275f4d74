// Stand-in for the Spine runtime for Unity: SkeletonGraphic, a skeleton shown on a UI canvas, with an AnimationState
// that its Update moves on by Time.deltaTime each frame, raising the state's events. Nothing is drawn.
using UnityEngine;
using UnityEngine.UI;

namespace Spine.Unity
{
	public class SkeletonGraphic : MaskableGraphic, ISkeletonComponent, IAnimationStateComponent
	{
		public SkeletonDataAsset skeletonDataAsset;
		[System.NonSerialized] Skeleton m_Skeleton;
		[System.NonSerialized] AnimationState m_State;

		public SkeletonDataAsset SkeletonDataAsset { get { return skeletonDataAsset; } }

		public Skeleton Skeleton { get { Initialize(); return m_Skeleton; } }

		public AnimationState AnimationState { get { Initialize(); return m_State; } }

		protected override void Awake()
		{
			base.Awake();
			Initialize();
		}

		// Makes the skeleton and its state from the data asset; with no data asset there is none.
		void Initialize()
		{
			if (m_Skeleton != null || skeletonDataAsset == null) return;
			var data = skeletonDataAsset.GetSkeletonData(false);
			m_Skeleton = new Skeleton(data);
			m_State = new AnimationState(data);
		}

		void Update()
		{
			if (m_Skeleton == null) return;
			m_State.Update(Time.deltaTime);
			m_State.Apply(m_Skeleton);
		}
	}
}
