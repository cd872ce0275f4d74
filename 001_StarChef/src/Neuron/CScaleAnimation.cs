/*
 * Scales a receiver between two scale factors and can also slide its anchor point along a line at
 * the same time. The scales given to Init are relative. SetAnimationReceiver multiplies them by
 * the receiver's current scale and stores the difference, so Init must come before it. Each
 * further call multiplies the stored scales again.
 */
using UnityEngine;
using Neuron;


namespace Neuron
{
	public class CScaleAnimation:CAnimation
	{
		protected CPoint mSourceScale;
		protected CPoint mDestinationScale;
		protected CPoint mScaleDiff;
		
		protected CPoint mStartPoint;
		protected CPoint mEndPoint;
		protected CPoint mPathDiff;
		protected bool mUsePathScale;
		
		public CScaleAnimation():base()
		{
			mSourceScale = CGeometry.CPointMake(0f, 0f);
			mDestinationScale = CGeometry.CPointMake(0f, 0f);
			mScaleDiff = CGeometry.CPointMake(0f, 0f);
			
			mUsePathScale = false;
			mStartPoint = CGeometry.CPointMake(0f, 0f);
			mEndPoint = CGeometry.CPointMake(0f,0f);
		}
		
		protected override void Update (float delta)
		{
			CRenderElement lReceiver = mAnimationReceiver;
			
			// Example: current scale (2,2) with Init scales (1,1) and (1.5,1.5) gives a range of
			// (2,2) to (3,3), so delta 0.5 sets (2.5,2.5).
			CPoint lScaleValue = CGeometry.CPointMake(mSourceScale.x + mScaleDiff.x * delta, mSourceScale.y + mScaleDiff.y * delta);
			
			lReceiver.SetScaleValue(lScaleValue);
			
			if(mUsePathScale)
			{
				CPoint lAnchorPoint = CGeometry.CPointMake(mStartPoint.x + mPathDiff.x * delta, mStartPoint.y + mPathDiff.y * delta);
				
				lReceiver.SetAnchorPoint(lAnchorPoint);
				
			}
			
		}
		
		public CScaleAnimation Init(float inDuration, CPoint inSourceScale, CPoint inDestinationScale)
		{			
			this.mDuration = inDuration;
			
			this.mSourceScale = inSourceScale;
			this.mDestinationScale = inDestinationScale;
			
			return this;			
		}
		
		public override void SetAnimationReceiver(CRenderElement inAnimationReceiver)
		{
			base.SetAnimationReceiver(inAnimationReceiver);
			
			CRenderElement lReceiver = inAnimationReceiver;
			
			CPoint lScale = lReceiver.GetScaleValue();
			
			
			mSourceScale.x *= lScale.x;
			mSourceScale.y *= lScale.y;
			
			mDestinationScale.x *= lScale.x;
			mDestinationScale.y *= lScale.y;
			
			
			this.mScaleDiff.x = this.mDestinationScale.x - this.mSourceScale.x;
			
			this.mScaleDiff.y = this.mDestinationScale.y - this.mSourceScale.y;					
		}
		
		public void SetScalePaths(CPoint inStartPoint, CPoint inEndPoint)
		{
			// Turns on anchor interpolation in Update. mPathDiff is computed only here, so the
			// path is used only after this call.
			mUsePathScale = true;
			
			mStartPoint = inStartPoint;
			
			mEndPoint = inEndPoint;
			
			mPathDiff = CGeometry.CPointMake(mEndPoint.x - mStartPoint.x, mEndPoint.y-mStartPoint.y);
		}
	}

}//Neuron
