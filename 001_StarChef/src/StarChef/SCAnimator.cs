/*
 * Base animator that keeps a target render element and optional will-start and did-end callbacks;
 * subclasses override Start and the notify methods.
 */
using UnityEngine;
using Neuron;

namespace StarChef
{
	public class SCAnimator
	{
		public delegate void AniamtorHandler(object inObject);
		
		protected SCAnimator.AniamtorHandler	mOnAnimatorWillStart;
		protected SCAnimator.AniamtorHandler	mOnAnimatorDidEnd;
		
		protected CRenderElement				mAnimationReceiver;
		
		public SCAnimator()
		{
			mAnimationReceiver = null;
			mOnAnimatorWillStart = null;
			mOnAnimatorDidEnd = null;			
		}
		
		public void SetAnimationReceiver(CRenderElement inReceiver)
		{
			mAnimationReceiver = inReceiver;
		}
		
		public CRenderElement GetAnimationReceiver()
		{
			return mAnimationReceiver;
		}
		
		public void SetWillStartSelector(SCAnimator.AniamtorHandler inSel)
		{
			mOnAnimatorWillStart = inSel;
		}
		
		public void SetDidEndSelector(SCAnimator.AniamtorHandler inSel)
		{
			mOnAnimatorDidEnd = inSel;
		}
		
		/// <summary>
		/// The base version has no animation, so it fires will-start and then did-end at once, both
		/// with a null argument.
		/// </summary>
		public virtual void Start()
		{
			AnimationWillStart(null);
			AnimationDidEnd(null);
		}
		
		/// <summary>
		/// The callbacks are optional; a null handler is skipped.
		/// </summary>
		public virtual void AnimationWillStart(object inObject)
		{
			if (mOnAnimatorWillStart != null)
			{
				mOnAnimatorWillStart(inObject);
			}
		}
		
		public virtual void AnimationDidEnd(object inObject)
		{
			if (mOnAnimatorDidEnd != null)
			{				
				mOnAnimatorDidEnd(inObject);
			}
		}		
	}
}
