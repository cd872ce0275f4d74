/*
 * Swings a receiver's rotation back and forth with a shrinking amplitude. Progress is split into
 * ten slices of 0.1. In each slice, CalculateAngleAndTime cuts the amplitude by a growing
 * fraction, and CalculateTime turns progress within the slice into a triangle wave. Update scales
 * the angle range by that wave. SetAnimationReceiver moves the receiver's anchor to its frame
 * origin plus the offset given in Init.
 */
using UnityEngine;
using Neuron;


namespace Neuron
{
	public class CRotateAnimationWithTime:CAnimation
	{
		protected float mDestinationAngle;
		protected float mSourceAngle;		
		protected CPoint mAnchorPoint;
		protected float mPeriod;
		protected float mUpdatedDestinationAngle;
		
		public CRotateAnimationWithTime():base()
		{
			mDestinationAngle = mSourceAngle = 0.0f;			
			mUpdatedDestinationAngle = 0.0f;
			mAnchorPoint = CGeometry.CPointMake(0f, 0f);
			mPeriod = 3f; 
		}
		
				
		protected override void Update (float inDelta)
		{			
			float angle = CalculateAngleAndTime(inDelta);
			
			CRenderElement lReceiver = mAnimationReceiver;			
			// Init resets the source angle to 0, so the result is the amplitude times the wave
			// value.
			lReceiver.SetRotationAngle(mSourceAngle + (mUpdatedDestinationAngle - mSourceAngle)* angle);
		}	
		
		public float GetDestinationAngle()
		{
			return this.mDestinationAngle;
		}
		
		public void SetDestinationAngle(float inAngle)
		{
			this.mDestinationAngle = inAngle;
		}
		
		public CRotateAnimationWithTime Init(float inDuration, float inAngle, CPoint inAnchorPoint )
		{			
			mDuration = inDuration;
			mDestinationAngle = inAngle;
			mSourceAngle = 0.0f;
			mAnchorPoint = inAnchorPoint;
			
			// Start at the full swing; CalculateAngleAndTime rewrites this value on every update.
			mUpdatedDestinationAngle = mDestinationAngle;
			
			return this;
			
		}
		
		public override void SetAnimationReceiver (CRenderElement inAnimationReceiver)
		{
			base.SetAnimationReceiver(inAnimationReceiver);
			
			CRenderElement lReceiver = inAnimationReceiver;			
			
			lReceiver.SetAnchorPoint(CGeometry.CPointMake(lReceiver.GetFrame().origin.x + mAnchorPoint.x,lReceiver.GetFrame().origin.y + mAnchorPoint.y ));
			
			mAnimationReceiver = inAnimationReceiver;
		}
		
		public float CalculateTime(float inDelta)
		{
			// Triangle wave over 0..1: it rises from 0 to 1 by 0.25, returns to 0 at 0.5, falls to
			// -1 at 0.75 and returns to 0 at 1. Inputs at or below 0, or above 1, return 0.
			float time = 0.0f;
			float lDelta = inDelta;
			
			if(lDelta > 0.0f && lDelta <= 0.25)
			{
				time = lDelta*4f;
			}
			else if(lDelta > 0.25 && lDelta <= 0.5)
			{
				time = 1f - (lDelta - 0.25f)*4f;
			}
			else if(lDelta > 0.5 && lDelta <= 0.75)
			{
				time = -((lDelta - 0.5f)*4f);
			}
			else if(lDelta > 0.75 && lDelta <= 1f)
			{
				time = - (1f - (lDelta - 0.75f)*4f);
			} 
			
			return time;
		}	
		
		public float CalculateAngleAndTime(float inDelta)
		{
			// Example: destination 20 and delta 0.125 fall in the second slice. The amplitude is
			// 17 and the local input is about 0.25, so the wave value is near 1 and the angle near
			// 17.
			float time = 0f;
			
			if(inDelta > 0.0f &&  inDelta <= 0.1)
			{
				mUpdatedDestinationAngle = mDestinationAngle;
				
				time = CalculateTime(inDelta*10.0f);
			}
			else if(inDelta > 0.1 && inDelta <= 0.2)
			{
				mUpdatedDestinationAngle = mDestinationAngle -  mDestinationAngle*0.15f;
				
				time = CalculateTime((inDelta-0.1f)*10.0f);			
			}
			else if(inDelta > 0.2 && inDelta <= 0.3)
			{
				mUpdatedDestinationAngle = mDestinationAngle -  mDestinationAngle*0.35f; 
				
				time = CalculateTime((inDelta-0.2f)*10.0f);	
			}
			else if(inDelta > 0.3 && inDelta <= 0.4)
			{
				mUpdatedDestinationAngle = mDestinationAngle -  mDestinationAngle*0.5f; 
				
				time = CalculateTime((inDelta-0.3f)*10.0f);	
			}
			else if(inDelta > 0.4 && inDelta <= 0.5)
			{
				mUpdatedDestinationAngle = mDestinationAngle -  mDestinationAngle*0.62f;
				
				time = CalculateTime((inDelta-0.4f)*10.0f);	
			}
			else if(inDelta > 0.5 && inDelta <= 0.6)
			{
				mUpdatedDestinationAngle = mDestinationAngle -  mDestinationAngle*0.72f;
				
				time = CalculateTime((inDelta-0.5f)*10.0f);	
			}
			else if(inDelta > 0.6 && inDelta <= 0.7)
			{
				mUpdatedDestinationAngle = mDestinationAngle -  mDestinationAngle*0.8f;			
				
				time = CalculateTime((inDelta-0.6f)*10.0f);			
			}
			else if(inDelta > 0.7 && inDelta <= 0.8f)
			{
				mUpdatedDestinationAngle = mDestinationAngle -  mDestinationAngle*0.87f;
				
				time = CalculateTime((inDelta-0.7f)*10.0f);	
			}
			else if(inDelta > 0.8 && inDelta <= 0.9f)
			{
				mUpdatedDestinationAngle = mDestinationAngle -  mDestinationAngle*0.92f;
				
				time = CalculateTime((inDelta-0.8f)*10.0f);	
			}
			else if(inDelta > 0.9 && inDelta < 1.0f)
			{
				mUpdatedDestinationAngle = mDestinationAngle -  mDestinationAngle*0.97f;				
				
				time = CalculateTime((inDelta-0.9f)*10.0f);	
			}
			else
			{
				// A delta at or below 0, or at or above 1, sets a zero amplitude and returns 0, so
				// the receiver shows the source angle.
				mUpdatedDestinationAngle = 0.0f;
			}	
			
			return time;
		}
	}
}
