/*
 * Places, scales and orders the CRenderElement on the same object to show one cover-flow item at a
 * signed offset from the centre slot. Each draw method centres a frame in the parent frame and
 * shifts it along x by the gap times the offset. It shifts it along y by the displacement times
 * the offset's size, and shrinks it as that size grows. It then stores the offset in mIndex. The
 * front and back variants also set z order from the frame's y, and the back variant fixes the item
 * one gap from centre.
 */
using System;
using UnityEngine;

namespace Neuron
{
	[RequireComponent(typeof(CRenderElement))]
	public class CCoverFlowItem : MonoBehaviour
	{
		internal CRenderElement renderElement;
		double	mIndex;
		float   mItemScaleValue;
		float	mYDisplacementValue;
		
		public CCoverFlowItem()
		{
		}
		/// <summary>
		/// Caches the renderer and sets the defaults: a scale divisor of 10 and a vertical
		/// displacement of 6.
		/// </summary>
		void Awake()
		{
			renderElement = GetComponent<CRenderElement>();
			mIndex = 0;
			mItemScaleValue = 10.0f;
			mYDisplacementValue = 6.0f;
		}
		void	Start()
		{
			// Turning the component off after setup means Unity sends it no Update calls, so
			// layout changes only through the draw methods.
			enabled = false;
		}
        //Access Methods
		public	double GetIndex()
		{
			return mIndex;
		}
		public  void	SetIndex(double inIndex)
		{
			mIndex = inIndex;
		}
		public  void	SetItemScaleValue(float inValue)
		{
			// Zero is rejected because this value divides the offset in every scale formula.
			// Values of 1 or less are kept but turn scaling off.
			if (inValue != 0)
			{
				mItemScaleValue = inValue;
			}
		}
		public	void	drawAtIndexWithOffset(int inIndex,double inOffSet,CRect inParentFrame,CSize inElementSize,float inGapBetweenElement)
		{
			CRect   lElementFrame;
			lElementFrame = new CRect();
			lElementFrame.origin.x = inParentFrame.size.width/2.0f - inElementSize.width/2.0f +inGapBetweenElement*(float)inOffSet;
			lElementFrame.origin.y = (inParentFrame.size.height - inElementSize.height)/2.0f - mYDisplacementValue*(float)Math.Abs(inOffSet);
			lElementFrame.size.width = inElementSize.width;
			lElementFrame.size.height = inElementSize.height;
			renderElement.SetFrame(lElementFrame, false);
			
			//Settings scale valus of elements!
			if (mItemScaleValue > 1)
			{
				// For example, an offset of 2 with divisor 10 gives a scale of 0.8, and an offset
				// of 10 gives 0.
				float lScaleValue = 1-(float)Math.Abs(inOffSet)/mItemScaleValue;
				
				renderElement.SetScaleValue(CGeometry.CPointMake((float)lScaleValue,(float)lScaleValue));
			}
			mIndex = inOffSet;
		}
		public	void	drawFrontAtIndexWithOffset(int inIndex,float inOffSet,CRect inParentFrame,CSize inElementSize,float inGapBetweenElement)
		{
			CRect   lElementFrame;
			lElementFrame = new CRect();
			lElementFrame.origin.x = inParentFrame.size.width/2.0f - inElementSize.width/2.0f + inGapBetweenElement*inOffSet;
			lElementFrame.origin.y = (inParentFrame.size.height - inElementSize.height)/2.0f - mYDisplacementValue*Mathf.Abs(inOffSet);
			lElementFrame.size.width = inElementSize.width;
			lElementFrame.size.height = inElementSize.height;
			renderElement.SetFrame(lElementFrame, false);
			
			//Settings scale valus of elements!
			if (mItemScaleValue > 1)
			{
			    float  	lScaleValue = 1-(float)Math.Abs(mIndex)/mItemScaleValue;
				
				renderElement.SetScaleValue(CGeometry.CPointMake((float)lScaleValue,(float)lScaleValue));
			}
			
			// A larger offset lowers origin.y, so items farther from centre get a smaller z value
			// than the centre item.
			renderElement.SetZOrder((int)(inParentFrame.size.height + lElementFrame.origin.y));
			
			mIndex = inOffSet;
		}
		public  void    drawBackAtIndexWithOffset(int inIndex,float inOffSet,CRect inParentFrame,CSize inElementSize,float inGapBetweenElement)
		{
			CRect   lElementFrame;
			lElementFrame = new CRect();
			// Only the offset's sign matters here: a positive offset moves the item one gap toward
			// positive x, and zero or a negative offset moves it one gap the other way.
			lElementFrame.origin.x = inParentFrame.size.width/2.0f - inElementSize.width/2.0f +inGapBetweenElement*((inOffSet > 0.0f) ? 1 : -1);
			lElementFrame.origin.y = (inParentFrame.size.height - inElementSize.height)/2.0f - mYDisplacementValue*Mathf.Abs(inOffSet);
			lElementFrame.size.width = inElementSize.width;
			lElementFrame.size.height = inElementSize.height;
			renderElement.SetFrame(lElementFrame, false);
			
			//Settings scale valus of elements!
			if (mItemScaleValue > 1)
			{
			    float  	lScaleValue = (float)(1-Math.Abs(inOffSet)/mItemScaleValue);
				
				renderElement.SetScaleValue(CGeometry.CPointMake(lScaleValue,lScaleValue));
			}
			
			renderElement.SetZOrder((int)(inParentFrame.size.height + lElementFrame.origin.y));
			
			mIndex = inOffSet;
		}
		public  void    SetYDisplacementValue(float inDisplacementValue)
		{
		    mYDisplacementValue = inDisplacementValue;
		}
	}
	public class AnimData
	{
		public CPoint mPoint;
		public float mDuration;
	}
}
