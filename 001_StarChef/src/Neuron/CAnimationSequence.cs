/*
 * Runs child animations one after another on a shared receiver. When the current child is over,
 * UpdateAnimation fires that child's end callback and moves mAnimationIndex on. It then gives the
 * next child the receiver, marks it started, fires its start callback and executes it with the
 * same delta. Receiver, start and callback calls go only to the current child, while pause state
 * is set on and read from every child.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Neuron
{
public class CAnimationSequence:CAnimation
{
	protected List<CAnimation> mAnimations;
	protected int mAnimationIndex;
	
	public CAnimationSequence():base()
	{
		mAnimationIndex = 0;
		mAnimations = new List<CAnimation>();
	}
	
	public List<CAnimation> GetAnimations()
	{
		return mAnimations;
	}

	public CAnimationSequence Init(List<CAnimation> inArray)
	{
		this.mAnimationIndex = 0;
		this.AddAnimations(inArray);
		
		return this;
	}
	
	public override bool IsAnimationOver ()
	{
		int lAnimCount = mAnimations.Count - 1;	
		// Over only when the index sits on the last child and that child is over. An empty list
		// returns false because the count check fails before the list is indexed.
		return (mAnimationIndex + 1 == mAnimations.Count && mAnimations[lAnimCount].IsAnimationOver());
	}
	
	public void AddAnimations(List<CAnimation> inArray)
	{
		if (inArray.Count > 0)
		{
			for (int i = 0; i < inArray.Count; i++)
			{
				mAnimations.Add(inArray[i]);
			}
		}
	}
	
	public override void SetAnimationReceiver (CRenderElement inAnimationReceiver) 
	{
		base.SetAnimationReceiver(inAnimationReceiver);
		
		// Needs at least one child, since it indexes the current one.
		mAnimations[mAnimationIndex].SetAnimationReceiver(inAnimationReceiver);
	}
	
	public override void SetAnimationStarted (bool isStarted)
	{	
		mAnimations[mAnimationIndex].SetAnimationStarted(isStarted);
	}
	
	public override bool IsAnimationStarted ()
	{
		return	mAnimations[mAnimationIndex].IsAnimationStarted();		
	}
	
	protected override void Update (float delta)
	{				
	}
	
	public override void UpdateAnimation (float delta)
	{	
		if (!isPaused && mAnimationIndex < mAnimations.Count)
		{
			CAnimation lCurrentAnimation = mAnimations[mAnimationIndex];
			if (lCurrentAnimation != null && (!lCurrentAnimation.IsAnimationOver()))
			{
				lCurrentAnimation.Execute(delta);
			}	
			else if (mAnimationIndex + 1 < mAnimations.Count)
			{
				// Reached when the current child is null or already over and another child
				// follows. Once the last child is over, nothing more happens here.
				if (lCurrentAnimation != null)
					lCurrentAnimation.CallAnimationDidEndSelector();
				++mAnimationIndex;
				
				lCurrentAnimation = mAnimations[mAnimationIndex];
				if (lCurrentAnimation != null)
				{
					lCurrentAnimation.SetAnimationReceiver(GetAnimationReceiver());
					lCurrentAnimation.SetAnimationStarted(true);
					lCurrentAnimation.CallAnimationWillStartSelector();
					// The new child also runs in this same frame, so the hand-off costs no idle
					// update.
					lCurrentAnimation.Execute(delta);
				}
			}	
		}
	}
	
	public override void CallAnimationWillStartSelector()
	{
		base.CallAnimationWillStartSelector();
		mAnimations[mAnimationIndex].CallAnimationWillStartSelector();
	}
	
	public override void CallAnimationDidEndSelector ()
	{	
		mAnimations[mAnimationIndex].CallAnimationDidEndSelector();
		base.CallAnimationDidEndSelector();
	}
	
	public override void SetIsPaused (bool value)
	{
		for (int i = 0; i < mAnimations.Count; i++)
		{
			mAnimations[i].SetIsPaused(value);
		}
	}
	
	public override bool GetIsPaused ()
	{	
		// True only if every child is paused; an empty sequence reports true.
		bool flag = true;
		for (int i = 0; i < mAnimations.Count; i++)
		{
			flag &= mAnimations[i].GetIsPaused();
		}
		
		return flag;
	}
}//CAnimationSequence
}//Neuron
