/*
 * Fades a receiver's alpha linearly between a source value and a destination value.
 * SetAnimationReceiver replaces the source with the receiver's current alpha, so any
 * SetSourceAlpha call made before attaching is overwritten.
 */
using UnityEngine;
using Neuron;


namespace Neuron
{
	public class CFadeAnimation:CAnimation
	{
		protected float mDestAlpha;
		protected float mSourceAlpha;
		public CFadeAnimation():base()
		{
			this.mSourceAlpha = 1.0f;
			this.mDestAlpha = 0f;
		}
		
		protected override void Update (float inDelta)
		{
			CRenderElement lReceiver = mAnimationReceiver;
			
			// Example: source 1, destination 0.2 and delta 0.5 give 0.6.
			lReceiver.SetAlpha(mSourceAlpha + ((mDestAlpha-mSourceAlpha) * inDelta));			
		}
		
		public void SetSourceAlpha(float inAlpha)
		{
			this.mSourceAlpha = inAlpha;
		}	
		
		public float GetSourceAlpha()
		{
			return this.mSourceAlpha;
		}
		
		public void SetDestinationAlpha(float inAlpha)
		{
			this.mDestAlpha = inAlpha;
		}
		
		public float GetDestinationAlpha()
		{
			return this.mDestAlpha;
		}
		
		public CFadeAnimation Init(float inDuration, float inDestAlpha)
		{			
			this.mDuration = inDuration;
			
			this.mDestAlpha = inDestAlpha;
			
			return this;
			
		}
		
		public override void ResetAnimation ()
		{
			base.ResetAnimation();
			
			// Puts the receiver back to the source alpha; a receiver must already be attached.
			CRenderElement lReceiver = mAnimationReceiver;
			lReceiver.SetAlpha(mSourceAlpha);
		}
		
		public override void SetAnimationReceiver (CRenderElement inReciever)
		{
			base.SetAnimationReceiver(inReciever);
			
			CRenderElement lReciever = inReciever;
			this.mSourceAlpha = lReciever.GetAlpha();
		}
	}
}
