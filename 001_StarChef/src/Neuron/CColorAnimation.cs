/*
 * Blends a receiver's color from its value at attach time to a target given in Init. The color is
 * a CRect whose four fields are treated as separate channels. SetAnimationReceiver stores the
 * difference for each channel, so Init must run first. Update then writes source plus difference
 * times delta.
 */
using UnityEngine;
using Neuron;


namespace Neuron
{
	public class CColorAnimation:CAnimation
	{		
		protected CRect mSourceColor;
		protected CRect mDestinationColor;
		
		protected CRect mColorDiff;
	
		public CColorAnimation():base()
		{
			mSourceColor = CGeometry.CRectMake(0f, 0f, 0f, 0f);
			
			mDestinationColor = CGeometry.CRectMake(0f, 0f, 0f, 0f);
			
			mColorDiff = CGeometry.CRectMake(0f, 0f, 0f, 0f);
		}
		
		
		protected override void Update (float delta)
		{
			CRenderElement lReceiver = mAnimationReceiver;
			
			// Each of the four fields moves on its own; a field going from 0.2 to 1.0 reads 0.6 at
			// delta 0.5.
			CRect lColor = CGeometry.CRectMake(mSourceColor.origin.x + mColorDiff.origin.x * delta, mSourceColor.origin.y + mColorDiff.origin.y * delta , mSourceColor.size.width + mColorDiff.size.width * delta ,  mSourceColor.size.height + mColorDiff.size.height * delta); 
			
			lReceiver.SetColor(lColor);
		}
		
		public CColorAnimation Init(float inDuration, CRect inDestinationColor)
		{			
			this.mDuration = inDuration;
			
			this.mDestinationColor = inDestinationColor;
			
			return this;			
		}
		
		public override void SetAnimationReceiver(CRenderElement inAnimationReceiver)
		{
			base.SetAnimationReceiver(inAnimationReceiver);
			
			CRenderElement lReceiver = inAnimationReceiver;
			
			CRect lColor = lReceiver.GetColor();
			
			// The source is always the receiver's current color, never a value passed to Init.
			this.mSourceColor = lColor;
			
			this.mColorDiff.origin.x =  this.mDestinationColor.origin.x - this.mSourceColor.origin.x;
			
			this.mColorDiff.origin.y = this.mDestinationColor.origin.y - this.mSourceColor.origin.y;
			
			this.mColorDiff.size.width = this.mDestinationColor.size.width - this.mSourceColor.size.width;
			
			this.mColorDiff.size.height = this.mDestinationColor.size.height - this.mSourceColor.size.height;
		}
	}
}
