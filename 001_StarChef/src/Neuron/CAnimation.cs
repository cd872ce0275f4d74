namespace Neuron
{
	/// <summary>
	/// Base of the framework's animations. CAnimationManager runs each one on its receiver: the
	/// delay runs first, then the will-start selector fires, then the animation runs for its
	/// duration with its ease, and the did-end selector fires once when it is over.
	/// </summary>
	public class CAnimation
	{
		protected CRenderElement mAnimationReceiver;
		protected float mDuration;
		protected float mDelay;
		protected float mElapsedTime;
		protected CEaseBase mEase;
		protected object mHandlerTarget;
		protected AniamtionHandler mAnimationWillStartSelector;
		protected AniamtionHandler mAnimationDidEndSelector;
		protected int mTag;
		protected bool mIsAnimationStarted;
		protected bool mIsAnimationEnded;
		protected bool isPaused;
		// Read by the manager while PlayAllAnims is off: an animation keeps running until its
		// play loop is completed (segmented animations clear it mid-loop).
		public bool mIsPlayLoopCompleted;
		public bool mAlwaysPlay;
		public bool mIsOutOfBoxAnim;
		public bool mIsTutorialAnim;
		public bool mIsSegmentedAnim;

		public CAnimation()
		{
			mAnimationReceiver = null;
			mDuration = 0f;
			mDelay = 0f;
			mElapsedTime = 0f;
			mEase = null;
			mHandlerTarget = null;
			mAnimationWillStartSelector = null;
			mAnimationDidEndSelector = null;
			mTag = 0;
			mIsAnimationStarted = false;
			mIsAnimationEnded = false;
			isPaused = false;
			mIsPlayLoopCompleted = true;
			mAlwaysPlay = false;
			mIsOutOfBoxAnim = false;
			mIsTutorialAnim = false;
			mIsSegmentedAnim = false;
		}

		public bool AlwaysPlay
		{
			get
			{
				return mAlwaysPlay;
			}
			set
			{
				mAlwaysPlay = value;
			}
		}

		public virtual void SetAnimationReceiver(CRenderElement inAnimationReceiver)
		{
			mAnimationReceiver = inAnimationReceiver;
		}

		public CRenderElement GetAnimationReceiver()
		{
			return mAnimationReceiver;
		}

		public void SetHandlerTarget(object inTarget)
		{
			mHandlerTarget = inTarget;
		}

		public void SetAnimationWillStartSelector(AniamtionHandler inSelector)
		{
			mAnimationWillStartSelector = inSelector;
		}

		public void SetAnimationDidEndSelector(AniamtionHandler inSelector)
		{
			mAnimationDidEndSelector = inSelector;
		}

		public void SetTag(int inTag)
		{
			mTag = inTag;
		}

		public int GetTag()
		{
			return mTag;
		}

		public void SetEase(CEaseBase inEase)
		{
			mEase = inEase;
		}

		/// <summary>
		/// Seconds to wait, counted from the first run after the animation is added.
		/// </summary>
		public void SetDelay(float inDelay)
		{
			mDelay = inDelay;
		}

		/// <summary>
		/// Memory is left to the collector; the manager keeps an added animation alive until it
		/// is over or removed.
		/// </summary>
		public void Release()
		{
		}

		public virtual void SetIsPaused(bool value)
		{
			isPaused = value;
		}

		public virtual bool GetIsPaused()
		{
			return isPaused;
		}

		public virtual void SetAnimationStarted(bool isStarted)
		{
			mIsAnimationStarted = isStarted;
		}

		public virtual bool IsAnimationStarted()
		{
			return mIsAnimationStarted;
		}

		/// <summary>
		/// Over once started and the elapsed time has reached the duration; animations without a
		/// duration override this with their own end.
		/// </summary>
		public virtual bool IsAnimationOver()
		{
			return mIsAnimationStarted && mElapsedTime >= mDuration;
		}

		public virtual void ResetAnimation()
		{
			mElapsedTime = 0f;
			mIsAnimationStarted = false;
			mIsAnimationEnded = false;
		}

		public virtual void CallAnimationWillStartSelector()
		{
			if (mAnimationWillStartSelector != null)
			{
				mAnimationWillStartSelector(this);
			}
		}

		/// <summary>
		/// Fires the did-end selector once; later calls do nothing until ResetAnimation.
		/// </summary>
		public virtual void CallAnimationDidEndSelector()
		{
			if (mIsAnimationEnded)
			{
				return;
			}
			mIsAnimationEnded = true;
			if (mAnimationDidEndSelector != null)
			{
				mAnimationDidEndSelector(this);
			}
		}

		/// <summary>
		/// One step of inDelta seconds: the delay is used up first, then the animation starts
		/// (will-start selector) and runs the rest of the step.
		/// </summary>
		public void Execute(float inDelta)
		{
			if (mDelay > 0f)
			{
				if (isPaused)
				{
					return;
				}
				mDelay -= inDelta;
				if (mDelay > 0f)
				{
					return;
				}
				inDelta = -mDelay;
				mDelay = 0f;
			}
			if (!IsAnimationStarted())
			{
				SetAnimationStarted(true);
				CallAnimationWillStartSelector();
			}
			UpdateAnimation(inDelta);
		}

		/// <summary>
		/// Advances the elapsed time and hands Update the eased progress (0..1). An animation with
		/// no duration gets the step's seconds instead and decides its own end.
		/// </summary>
		public virtual void UpdateAnimation(float delta)
		{
			if (!isPaused)
			{
				mElapsedTime += delta;
				if (mDuration > 0f)
				{
					float lProgress = mElapsedTime / mDuration;
					if (lProgress > 1f)
					{
						lProgress = 1f;
					}
					if (mEase != null)
					{
						lProgress = mEase.GetTime(lProgress);
					}
					Update(lProgress);
				}
				else
				{
					Update(delta);
				}
			}
		}

		protected virtual void Update(float delta)
		{
		}
	}
}
