/*
 * Slides a receiver's frame origin in a straight line, keeping the frame size. The path runs from
 * the receiver's position at attach time to the point given in Init. UpdateCurrentStatus lets a
 * caller take the current origin as the new start.
 */
using UnityEngine;
using Neuron;


namespace Neuron
{
	public class CMoveAnimation:CAnimation
	{
		protected CPoint mSourcePoint;
		
		protected CPoint mDestPoint;
		
		public CMoveAnimation():base()
		{	
			mSourcePoint = CGeometry.CPointMake(0f, 0f);
			
			mDestPoint = CGeometry.CPointMake(0f, 0f);
		}
		
		protected override void Update (float delta)
		{
			CRenderElement lReceiver = mAnimationReceiver;
			
			CRect lFrame = lReceiver.GetFrame();
			
			// Linear blend per axis: going from (10,0) to (50,40), delta 0.25 gives (20,10).
			float lX = mSourcePoint.x + (mDestPoint.x - mSourcePoint.x) * delta;
			float lY = mSourcePoint.y + (mDestPoint.y - mSourcePoint.y) * delta;
			
			// Width and height come from the live frame, so size changes made elsewhere survive
			// the move.
			CRect lUpdatedFrame = CGeometry.CRectMake(lX, lY , lFrame.size.width , lFrame.size.height);
			
			lReceiver.SetFrame(lUpdatedFrame, false);	
		}
		
		public CMoveAnimation Init(float inDuration, CPoint moveToPoint)
		{			
			this.mDuration = inDuration;
			
			this.mDestPoint = moveToPoint;
			
			return this;			
		}
		
		public void UpdateCurrentStatus()
		{
			CRenderElement lReceiver = this.mAnimationReceiver;
			CRect lFrame = lReceiver.GetFrame();
			
			mSourcePoint = lFrame.origin;
		}
		
		public override void SetAnimationReceiver (CRenderElement inReciever)
		{			
			base.SetAnimationReceiver(inReciever);
			
			CRenderElement lReciever = inReciever;
			CRect lFrame = lReciever.GetFrame();
			
			this.mSourcePoint = lFrame.origin;
		}
	}
}
