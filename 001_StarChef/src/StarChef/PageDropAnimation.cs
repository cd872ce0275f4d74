/*
 * Slides a PaperElement by a set length over a set duration, one step per frame, and calls the end
 * selector once that time is used up. Nothing moves until Init, or the canAnimate setter, turns on
 * mCanAnimate.
 */
using UnityEngine;

namespace StarChef
{
	public class PageDropAnimation : MonoBehaviour {

		bool mIsFlip;
		bool mIsPaused;
		bool mCanAnimate;
		float mDropDuration;
		float mDropLenght;
		float mDeltaAccum;
		PaperElement mTarget;
		
		AnimationDidEndSelector mOnAnimationDidEnd;

		public bool canAnimate
		{
			set
			{
				mCanAnimate = value;
			}
		}

		public void SetAnimationDidEndSelector(AnimationDidEndSelector inAnimDidEndSelector)
		{
			mOnAnimationDidEnd = inAnimDidEndSelector;
		}
		

		public void SetHandlerTarget(PaperElement inTarget)
		{
			mTarget = inTarget;
		}
		
		
		public void Init (float inDropDuration, float inDropLength)
		{
			Init(inDropDuration, inDropLength, false);
		}
		
		public void Init (float inDropDuration, float inDropLength, bool inIsFlip)
		{
			mDropDuration = inDropDuration;
			mDropLenght = inDropLength;
			mDeltaAccum = 0;
			mIsFlip = inIsFlip;
			
			mIsPaused = false;
			mCanAnimate = true;
		}


		public bool IsAnimationOver ()
		{
			bool isComplete = false;
			
			isComplete = mDeltaAccum >= mDropDuration;
			
			return isComplete;
		}
		
		void Update ()
		{
			if (mCanAnimate && (mIsPaused == false))
			{
				PaperElement pageObject = mTarget;

				Vector3 pageObjectScale = pageObject.gameObject.transform.localScale;
				
				// Time runs at double speed, and the frame that passes the duration is trimmed so
				// the total matches it. With duration 1, length 300 and x scale 1, a 0.016 s frame
				// slides 300 * 0.032 = 9.6; at scale 2 it slides only 4.8, since the length is
				// divided by the target's scale.
				float deltaTime = Time.deltaTime * 2;
				
				mDeltaAccum += deltaTime;
				if (mDeltaAccum > mDropDuration)
				{
					deltaTime -= (mDeltaAccum - mDropDuration);
				}
				
				float swipeLength = 0;
				float deltaRatio = deltaTime / mDropDuration;
				
				if (mIsFlip)
				{
					swipeLength = mDropLenght * deltaRatio * (1f / pageObjectScale.x);
				}
				else
				{
					swipeLength = mDropLenght * deltaRatio * (1f / pageObjectScale.x);
				}
				pageObject.SlideBy(swipeLength);
				
				// The selector fires on every frame after the time is used up, until canAnimate is
				// set false.
				if (IsAnimationOver() == true)
				{
					if(mOnAnimationDidEnd != null)
						mOnAnimationDidEnd(mTarget);
					
				}
			}
		}
	}
}
