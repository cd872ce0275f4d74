/*
 * Moves a receiver's frame origin along a cubic Bézier curve and leaves its size unchanged. The
 * curve runs from where the receiver stood when attached to the destination given in Init.
 * SetAnimationReceiver reads the start point and derives both control points from it, so Init must
 * come first. Update evaluates the curve with delta as the curve parameter, which gives the start
 * at 0 and the destination at 1.
 */
using UnityEngine;
using Neuron;


namespace Neuron
{
	public class CBezierCurveMoveAnimation:CAnimation
	{		
		protected CPoint mSourcePoint;
		protected CPoint mControlPoint1;
		protected CPoint mControlPoint2;
		protected CPoint mDestinationPoint;
		
		public CBezierCurveMoveAnimation():base()
		{	
			mSourcePoint = CGeometry.CPointMake(0f, 0f);
			mDestinationPoint = CGeometry.CPointMake(0f, 0f);
			
			mControlPoint1 = CGeometry.CPointMake(0f, 0f);
			mControlPoint2 = CGeometry.CPointMake(0f, 0f);
		}
		
		private CPoint lerp(CPoint a, CPoint b, float t_Elapsed)
		{
			CPoint c = CGeometry.CPointMake(0f, 0f);
			
			c.x = a.x + (b.x - a.x) * t_Elapsed;
			c.y = a.y + (b.y - a.y) * t_Elapsed;
			
			return c;
		}
		
		/// <summary>
		/// De Casteljau evaluation: three rounds of linear interpolation reduce the four points to
		/// one point on the curve.
		/// </summary>
		private CPoint bezier(CPoint a,  CPoint b,  CPoint c,  CPoint d,  float t_Elapsed)
		{
			CPoint ab,bc,cd,abbc,bccd,dest;
			ab = lerp(a,b,t_Elapsed);           // point between a and b
			bc = lerp(b,c,t_Elapsed);           // point between b and c
			cd = lerp(c,d,t_Elapsed);           // point between c and d
			abbc = lerp(ab,bc,t_Elapsed);       // point between ab and bc
			bccd = lerp(bc,cd,t_Elapsed);       // point between bc and cd
			dest = lerp(abbc,bccd,t_Elapsed);   // point on the bezier-curve
			return dest;
		}
		
		protected override void Update (float delta)
		{
			CRenderElement lReceiver = mAnimationReceiver;
			
			CRect lFrame = lReceiver.GetFrame();
			
			CRect lupdatedFrame = lFrame;
			
			lupdatedFrame.origin = bezier(mSourcePoint,mControlPoint1,mControlPoint2,mDestinationPoint,delta);
			
			lReceiver.SetFrame(lupdatedFrame, false);
		}
		
		public CBezierCurveMoveAnimation Init(float inDuration, CPoint inMoveToPoint)
		{			
			this.mDuration = inDuration;
			
			this.mDestinationPoint = inMoveToPoint;
			
			return this;			
		}
		
		public override void SetAnimationReceiver(CRenderElement inAnimationReceiver)
		{
			base.SetAnimationReceiver(inAnimationReceiver);
			
			CRenderElement lReceiver = inAnimationReceiver;
			
			CRect lFrame = lReceiver.GetFrame();
			
			this.mSourcePoint = lFrame.origin;
			
			float lXdiff = this.mSourcePoint.x - this.mDestinationPoint.x;
			float lYdiff = this.mSourcePoint.y - this.mDestinationPoint.y;
			
			// The control points bend the path along the larger axis of travel. Example: start
			// (0,0) and destination (100,20) give diffs of -100 and -20, so control 1 is (25,0)
			// and control 2 is (100,-5).
			if (Mathf.Abs(lXdiff) > Mathf.Abs(lYdiff))
			{
				this.mControlPoint1.x = this.mSourcePoint.x - lXdiff * 0.25f;
				this.mControlPoint1.y = this.mSourcePoint.y;
				
				this.mControlPoint2.x = this.mDestinationPoint.x;
				this.mControlPoint2.y = this.mSourcePoint.y + lYdiff * 0.25f;
			}
			else
			{
				// When vertical travel is at least as large, both control points take the
				// destination x and the midpoint y of the gap. For example, (0,0) to (10,100) puts
				// both at (10,50).
				this.mControlPoint1.x = this.mDestinationPoint.x;
				this.mControlPoint1.y = this.mSourcePoint.y - lYdiff * 0.5f;
				
				this.mControlPoint2.x = this.mDestinationPoint.x;
				this.mControlPoint2.y = this.mDestinationPoint.y + lYdiff * 0.5f;
			}
		}
	}
}
