using System;
using System.Collections.Generic;

namespace Neuron
{
	/// <summary>
	/// Keeps the running animations with their receivers and runs them from the frame loop,
	/// batching them into ticks of at least COMPLETE_UPDATE_PERIOD seconds like CTimeManager.
	/// Finished animations are removed and their did-end selector is fired.
	/// </summary>
	public class CAnimationManager
	{
		private const float COMPLETE_UPDATE_PERIOD = 0.04f;

		/// <summary>
		/// Off while the map pans, zooms or sits under a dialog: then only animations that always
		/// play, out-of-box (UI) and tutorial animations, and those still inside their play loop
		/// run.
		/// </summary>
		public static bool PlayAllAnims = true;
		public static int mTotalOutOfBoxAnims = 0;
		public static bool mHasNewSegmentedAnims = false;

		private static CAnimationManager _instance = null;

		protected List<CAnimation> mAnimations;
		protected bool mIsPaused;
		private float mUpdateTimeDelta;

		public CAnimationManager()
		{
			mAnimations = new List<CAnimation>();
			mIsPaused = false;
			mUpdateTimeDelta = 0;
		}

		public static CAnimationManager Instance()
		{
			if (_instance == null)
			{
				_instance = new CAnimationManager();
			}
			return _instance;
		}

		public void DeleteInstance()
		{
			mAnimations.Clear();
			mIsPaused = false;
			mUpdateTimeDelta = 0;
			mTotalOutOfBoxAnims = 0;
			mHasNewSegmentedAnims = false;
		}

		public void SetPaused(bool isPause)
		{
			mIsPaused = isPause;
		}

		/// <summary>
		/// Runs inAnimation on inReceiver; adding an animation that already runs only moves it to
		/// the new receiver.
		/// </summary>
		public void AddAnimation(CAnimation inAnimation, CRenderElement inReceiver)
		{
			if (inAnimation == null)
			{
				return;
			}
			if (!mAnimations.Contains(inAnimation))
			{
				mAnimations.Add(inAnimation);
				if (inAnimation.mIsOutOfBoxAnim)
				{
					mTotalOutOfBoxAnims++;
				}
				if (inAnimation.mIsSegmentedAnim)
				{
					mHasNewSegmentedAnims = true;
				}
			}
			inAnimation.SetAnimationReceiver(inReceiver);
		}

		/// <summary>
		/// A new list, so callers may remove animations while walking it.
		/// </summary>
		public List<CAnimation> GetAnimationsForReceiver(CRenderElement inReceiver)
		{
			List<CAnimation> lAnimations = new List<CAnimation>();
			for (int i = 0; i < mAnimations.Count; i++)
			{
				if (object.ReferenceEquals(mAnimations[i].GetAnimationReceiver(), inReceiver))
				{
					lAnimations.Add(mAnimations[i]);
				}
			}
			return lAnimations;
		}

		public void RemoveAnimation(CAnimation inAnimation, CRenderElement inReceiver)
		{
			if (inAnimation != null && object.ReferenceEquals(inAnimation.GetAnimationReceiver(), inReceiver) && mAnimations.Remove(inAnimation))
			{
				if (inAnimation.mIsOutOfBoxAnim)
				{
					mTotalOutOfBoxAnims--;
				}
			}
		}

		public void RemoveAllAnimationsForReceiver(CRenderElement inReceiver)
		{
			List<CAnimation> lAnimations = GetAnimationsForReceiver(inReceiver);
			for (int i = 0; i < lAnimations.Count; i++)
			{
				RemoveAnimation(lAnimations[i], inReceiver);
			}
		}

		/// <summary>
		/// Called once a frame. shouldForce (a dialog or an out-of-box animation is showing) runs a
		/// tick at once, as do newly added segmented animations; the tick gets all the time
		/// gathered since the last one. While paused the gathered time is dropped.
		/// </summary>
		public void PerformAnimations(float inDelta, bool shouldForce)
		{
			mUpdateTimeDelta += inDelta;

			if (mUpdateTimeDelta >= COMPLETE_UPDATE_PERIOD || shouldForce || mHasNewSegmentedAnims)
			{
				if (!mIsPaused)
				{
					mHasNewSegmentedAnims = false;
					// Selectors may add or remove animations, so a copy is walked and entries
					// removed during the tick are skipped.
					List<CAnimation> lAnimations = new List<CAnimation>(mAnimations);
					for (int i = 0; i < lAnimations.Count; i++)
					{
						CAnimation lAnimation = lAnimations[i];
						if (!mAnimations.Contains(lAnimation))
						{
							continue;
						}
						if (!PlayAllAnims && !lAnimation.mAlwaysPlay && !lAnimation.mIsOutOfBoxAnim && !lAnimation.mIsTutorialAnim && lAnimation.mIsPlayLoopCompleted)
						{
							continue;
						}
						lAnimation.Execute(mUpdateTimeDelta);
						if (lAnimation.IsAnimationOver())
						{
							// Removed before the selector, which may add the same animation again.
							RemoveAnimation(lAnimation, lAnimation.GetAnimationReceiver());
							lAnimation.CallAnimationDidEndSelector();
						}
					}
				}

				mUpdateTimeDelta = 0;
			}
		}
	}
}
