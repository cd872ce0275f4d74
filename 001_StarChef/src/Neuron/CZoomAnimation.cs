/*
 * Animates the receiver's frame by blending linearly from sourceRect to destinationRect.
 * sourceRect is captured from the receiver's frame when the receiver is set, or again by
 * UpdateCurrentStatus. Update uses its argument as the blend factor: 0 gives the source, 1 the
 * destination, and with source x 0, destination x 100 and 0.25, x becomes 25.
 */
using UnityEngine;

namespace Neuron
{
	public class CZoomAnimation : CAnimation
	{
		public CZoomAnimation ()
		{
			destinationRect = CGeometry.CRectZero;
			sourceRect = CGeometry.CRectZero;
		}
		
		private CRect destinationRect;
		
		private CRect sourceRect;

		public CRect GetDestinationRect()
		{
			return destinationRect;
		}
		
		public void SetDestinationRect(CRect inRect)
		{
			destinationRect = inRect;
		}

		~CZoomAnimation()
		{
		}
		
		public CZoomAnimation Init(float inDuration, CRect inRect)
		{
			mDuration = inDuration;
			destinationRect = inRect;
			return this;
		}

		/// <summary>
		/// Re-captures the start frame, so a zoom that runs after the element has moved blends from
		/// where it is now.
		/// </summary>
		public void UpdateCurrentStatus()
		{
			CRenderElement renderElement = mAnimationReceiver;
			sourceRect = renderElement.GetFrame();
		}

		public override void SetAnimationReceiver (CRenderElement _animationReceiver)
		{
			base.SetAnimationReceiver (_animationReceiver);
			
			CRenderElement renderElement = _animationReceiver;
			sourceRect = renderElement.GetFrame();
		}

		protected override void Update (float delta)
		{
			CRenderElement renderElement = mAnimationReceiver;
			renderElement.SetFrame(
				CGeometry.CRectMake(sourceRect.origin.x+(destinationRect.origin.x-sourceRect.origin.x)*delta, 
				                    sourceRect.origin.y+(destinationRect.origin.y-sourceRect.origin.y)*delta, 
				                    sourceRect.size.width+(destinationRect.size.width-sourceRect.size.width)*delta, 
				                    sourceRect.size.height+(destinationRect.size.height-sourceRect.size.height)*delta),
				false);
		}
	}

}
