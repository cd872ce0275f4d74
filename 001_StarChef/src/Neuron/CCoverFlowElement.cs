/*
 * Lays out a row of child items around a movable, fractional centre position, and animates that
 * position with constant deceleration in response to taps, drags and calls from code. Items are
 * created as children tagged 401 plus their index. Every draw pass looks them up by that tag,
 * hides them all, then shows only those within the visible count on each side of the rounded
 * centre. Touch handlers and slide methods call StartAnimation, which schedules DriveAnimation
 * every 0.03 seconds; each tick calls UpdateAnimationAtTime to move mOffset and redraw, and
 * EndAnimation snaps the offset to a whole index and notifies the delegate. Awake must run before
 * items are created so the render element and touch overrides exist, and Start must run before any
 * touch so the camera transform is cached.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Neuron
{
	[ExecuteInEditMode]
	[RequireComponent (typeof (CRenderElement))]
	public class CCoverFlowElement : MonoBehaviour 
	{
		/// <summary>
		/// Render element on the same GameObject; it is the parent of every item and receives the
		/// touch callbacks registered in Awake.
		/// </summary>
		internal CRenderElement renderElement;

		/// <summary>
		/// Main camera transform cached in Start; its local position is subtracted from every touch
		/// point before the point is scaled.
		/// </summary>
		private Transform mMainCamera;
		/// <summary>
		/// Set by CoverFlowSlideToIndex for targets more than two steps away. While set,
		/// UpdateAnimationAtTime draws through DrawSubElementsWithJump, and EndAnimation lands on
		/// mJumpDestinationIndex instead of the animated offset.
		/// </summary>
		private bool mIsJumpSlide;
		/// <summary>
		/// When true, StartAnimation rounds its destination with floor(dest - 0.5) instead of
		/// floor(dest + 0.5), and DrawSubElementsWithJump uses its left-jump slot mapping.
		/// </summary>
		private bool mIsRequiredToJumpLeft;
		/// <summary>
		/// Target and starting offset of a jump; both hold -1 until CoverFlowSlideToIndex records a
		/// jump.
		/// </summary>
		private double mJumpDestinationIndex;
		private double mJumpSourceIndex;

		/// <summary>
		/// Fractional centre position in item units, rounded with floor(x + 0.5) to get the current
		/// index. Items are drawn at their index minus this value, so at 2.6 item 3 is the current
		/// index and sits 0.4 right of centre.
		/// </summary>
		private double mOffset;
		/// <summary>
		/// Time the current animation, or the current fling speed sample window, began, read from
		/// CTimeManager.
		/// </summary>
		private double mStartTime;
		/// <summary>
		/// Offset at which the current drag or animation started; both the drag formula and the
		/// deceleration formula add their change to it.
		/// </summary>
		private double mStartOffset;
		/// <summary>
		/// Horizontal touch position at touch-down, in the -5 to 5 range the touch handlers use.
		/// </summary>
		private double mStartPosition; 
		/// <summary>
		/// Signed launch speed in items per second, recomputed by StartAnimation so the motion
		/// stops exactly on a whole index.
		/// </summary>
		private double mStartSpeed;
		/// <summary>
		/// Animation duration in seconds, equal to |mStartSpeed| / FRICTION.
		/// </summary>
		private double mRunDelta;

		/// <summary>
		/// True while the current touch is still a tap. It is set on touch-down and cleared by
		/// touchesMoved once the finger moves 3 or more units along either axis; touchesEnded
		/// treats a set flag as a tap on an item and a cleared one as a fling.
		/// </summary>
		private bool mTouchFlag;
		private CPoint mStartTouch;
		/// <summary>
		/// Position at the start of the latest 0.2 second sample window, used with mStartTime to
		/// compute fling speed.
		/// </summary>
		private double mLastPosition;
		/// <summary>
		/// Set only when touchesBegan accepted the touch; touchesMoved and touchesEnded do nothing
		/// without it.
		/// </summary>
		private bool mIsTouchedDown;
		/// <summary>
		/// Circular mode wraps the offset from one end to the other instead of clamping it. This
		/// private flag is set false in Awake and by both creation methods, and no member sets it
		/// true.
		/// </summary>
		private bool mIsCircular;
		private bool mSwipeEnabled;
		/// <summary>
		/// When false, touches are refused and delegate callbacks gated on it are skipped.
		/// </summary>
		private bool mActiveState;
		/// <summary>
		/// Set by the ShowSlide methods. While set, UpdateAnimationAtTime does not clamp the offset
		/// to the item range; EndAnimation clears it.
		/// </summary>
		private bool mIsSlideAnimation;

		/// <summary>
		/// True from StartAnimation until EndAnimation; DriveAnimation and UpdateAnimationAtTime do
		/// nothing while it is false, which ends the rescheduling chain.
		/// </summary>
		private bool mIsCoverFlowAnimating;
        /// <summary>
        /// Deceleration in items per second squared. A launch speed v travels v² / (2 × FRICTION)
        /// before stopping, so speed 2 covers 0.4 items.
        /// </summary>
        public static readonly double FRICTION = 5;
        /// <summary>
        /// Cap applied to fling speed in touchesEnded, so a fling travels at most 0.4 items before
        /// its destination is rounded.
        /// </summary>
        public static readonly double MAXSPEED = 2;

		private CoverFlowInfo mCoverFlowInfo;
		private CCoverFlowDelegate mDelegate;

		/// <summary>
		/// Sets the property to enable or disable swipe in all directions in cover flow
		/// </summary>
		/// <param name="inVal">if set to <c>true</c> enable swipe in all directions in cover flow.</param>
		public void	SetSwipeEnabled(bool inVal)
		{
			// When false, touchesMoved returns without moving the offset, so mTouchFlag stays set
			// and every release is handled as a tap that needs both its start and end point inside
			// the same item.
			mSwipeEnabled = inVal;
		}
		
		/// <summary>
		/// Gets a value indicating whether this cover flow is animating.
		/// </summary>
		/// <returns><c>true</c>, if cover flow is animating, <c>false</c> otherwise.</returns>
		public bool GetIsCoverFlowAnimating()
		{
			return mIsCoverFlowAnimating;
		}
		
		void Awake()
		{
			renderElement = GetComponent<CRenderElement> ();
			mOffset = 0.0f;
			
			mIsTouchedDown = false;

			// Defaults used until an Initialize method replaces the whole info: one item, a 100 by
			// 150 size and one visible item on each side.
			this.mCoverFlowInfo.numberOfElements = 1;
			this.mCoverFlowInfo.gapBetweenElement = 20;
			this.mCoverFlowInfo.visibleCountOfElementInOneEnd = 1;
			this.mCoverFlowInfo.elementSize = CGeometry.CSizeMake(100, 150);
			this.mCoverFlowInfo.elementScaleValue = 3.0f;
			this.mCoverFlowInfo.elementYDisplacementValue = 	-50;
			mIsCircular = false;
			mSwipeEnabled = true;
			mActiveState = true;
			mIsSlideAnimation = false;
			mIsJumpSlide = false;
			mIsRequiredToJumpLeft = false;
			mJumpDestinationIndex = -1;
			mJumpSourceIndex = -1;
			mIsCoverFlowAnimating=false;

			// Route the render element's touch events to the handlers below; each returns whether
			// it handled the touch.
			this.renderElement.m_TouchesBeganOverride = new TouchHandlerOverride (touchesBegan);
			this.renderElement.m_TouchesEndedOverride = new TouchHandlerOverride (touchesEnded);
			this.renderElement.m_TouchesMovedOverride = new TouchHandlerOverride (touchesMoved);

		}

		void Start() 
		{
			// Turns off per-frame callbacks for this behaviour; motion is driven by
			// PerformSelectorAfterDelay instead.
			enabled = false;
			// Camera.main must exist when Start runs; every touch handler reads this transform.
			mMainCamera = Camera.main.transform;
		}
		
		/// <summary>
		/// Initialize the CCoverFlowElement with the specified mCoverFlowInfo.
		/// </summary>
		/// <param name="inCoverFlowInfo">This structure contanis CoverFlowElement properties.</param>
		public void InitializeCoverFlowElement(CoverFlowInfo inCoverFlowInfo)
		{
        	// Replaces the settings and redraws items that already exist. No items are created,
        	// and draw passes skip any tag from 401 to 400 + numberOfElements that has no child.
        	this.mCoverFlowInfo = inCoverFlowInfo;
			if(renderElement.GetSubElements().Count > 0)
			{
				DrawSubElements();
			}
		}

		/// <summary>
		/// Initialize and create the cover flow elements.
		/// </summary>
		/// <param name="inCoverFlowInfo">structure containing cover flow information.</param>
		/// <param name="inAssetPath">A list of string contains path for all cover flow elements.</param>
		public void InitializeAndCreateCoverFlowElements(CoverFlowInfo inCoverFlowInfo, List<string> inAssetPath)
		{
        	// CreateCoverFlow builds numberOfElements items, so a non-empty inAssetPath needs at
        	// least that many entries.
        	this.mCoverFlowInfo = inCoverFlowInfo;
			this.CreateCoverFlow(inAssetPath);
		}
		/// <summary>
		/// Initialize and create the cover flow elements.
		/// </summary>
		/// <param name="inCoverFlowInfo">structure containing cover flow information</param>
		/// <param name="inRenderElements">RenderElements which needs to be placed inu cover flow element.</param>
		public void InitializeAndCreateCoverFlowElements(CoverFlowInfo inCoverFlowInfo, List<CRenderElement> inRenderElements)
		{
			// A non-empty inRenderElements needs at least numberOfElements entries, one per item.
			this.mCoverFlowInfo = inCoverFlowInfo;
			this.CreateCoverFlow(inRenderElements);
		}

		/// <summary>
		/// SetSlideAnimation will do the slide animation to center element
		/// </summary>
		public void SetSlideAnimation()
		{
			// Moves the offset back one item, redraws there, then starts a rightward slide of 2
			// from the new centre. Only the upper bound is checked, so an offset of 0 steps to -1.
			int numberOfElements = (int)GetNumberOfElements();
			if(numberOfElements > 1)			
			{
				if(mOffset<numberOfElements)
				{	
					mOffset--;
					mStartOffset = mOffset;
					DrawSubElements();
	
				    int currentOffset = 2;
					this.ShowSlideToRightAnimation(currentOffset);
				}
				
			}
		}
		
		/// <summary>
		/// Shows the slide to right animation with offset 
		/// </summary>
		/// <param name="inSlideByIndex">In slide by index.</param>
		public void ShowSlideToRightAnimation(int inSlideByIndex = 2)
		{
			int index=0;
			// Rounded centre index; the loop covers it and the visible items to its right, capped
			// at the last item.
			int currentOffset = (int)System.Math.Floor(mOffset + 0.5);
			int numberOfElements =(int)GetNumberOfElements();
			int visibleElement = currentOffset+(int)GetVisibleCountOfElementInOneEnd();
			if(visibleElement>=numberOfElements)
			{
				visibleElement=numberOfElements-1;
			}
			for(index = currentOffset; index <= (visibleElement); index++)
			{
				if(index<0)
				{
					continue;
				}
				CCoverFlowItem currentSubItem=renderElement.ChildWithTag<CCoverFlowItem>(401 + index, true);		
				if(currentSubItem!=null)
				{
					// Skips items whose index is 0, the value DrawSubElements assigns to every
					// item before drawing the visible ones.
					if(currentSubItem.GetIndex()!=0)
					{
						// Speed is the item's index plus the slide amount. For example, index 3
						// and slide 2 give speed 5, a distance of 25 / 10 = 2.5, which rounds to 3
						// items from a whole mStartOffset when no left jump is pending. Each call
						// overwrites the shared speed, duration and start time, so the last item
						// in the loop sets the motion.
						this.StartAnimation((double)currentSubItem.GetIndex()+inSlideByIndex);
						mIsSlideAnimation= true;
					}	
				}
			}
		}
		/// <summary>
		/// Shows coverflow to left animation with offset .
		/// </summary>
		/// <param name="inSlideByIndex">In slide by index.</param>
		public void ShowSlideToLeftAnimation(int inSlideByIndex = 2)
		{
			int index=0;
			int currentOffset = (int)System.Math.Floor(mOffset + 0.5);
			// Walks from the rounded centre down to the leftmost visible item, clamped at 0.
			int visibleElement = currentOffset - (int)GetVisibleCountOfElementInOneEnd();
			if(visibleElement<0)
			{
				visibleElement=0;
			}
			for(index = currentOffset; (index >= visibleElement); index--)
			{
				if(index<0)
				{
					continue;
				}
				CCoverFlowItem currentSubItem=renderElement.ChildWithTag<CCoverFlowItem>(401 + index, true);		
				if(currentSubItem!=null)
				{
					if(currentSubItem.GetIndex()!=0)
					{	
					// Speed is the item's index minus the slide amount. Index 1 with slide 2 gives
					// speed -1, a distance of -0.1; that rounds to no move normally, but to one
					// step left when mIsRequiredToJumpLeft is set.
					this.StartAnimation((double)currentSubItem.GetIndex()-inSlideByIndex);
					mIsSlideAnimation= true;
					}	
				}
			}
		}
		/// <summary>
		/// Chooses a slide by the distance from mOffset to inIndex: one step uses a slide amount of
		/// 2, two steps use 3, and anything further becomes a jump that passes inSlideByIndex on.
		/// Jumps go left when the offset is on the last item or the target is 0; every other far
		/// target uses a rightward slide. Nothing happens with one item or fewer, or when inIndex
		/// equals mOffset.
		/// </summary>
		public void CoverFlowSlideToIndex(int inIndex, int inSlideByIndex)
		{
			int numberOfElements = (int)GetNumberOfElements();
			if(numberOfElements > 1)			
			{
				// mOffset is compared exactly, so a fractional offset left over from a drag never
				// matches a neighbour and falls through to the jump cases.
				if(mOffset<numberOfElements && inIndex!=mOffset)
				{	
					if(inIndex==mOffset-1)
					{
						// mStartOffset must be set before the slide, since StartAnimation measures
						// its destination from it.
						mStartOffset = mOffset;
						DrawSubElements();
						ShowSlideToLeftAnimation(2);
							
					}
					else if(inIndex==mOffset+1)
					{
						mStartOffset = mOffset;
						DrawSubElements();
						ShowSlideToRightAnimation(2);
					}
					else if(inIndex==mOffset-2)
					{
						mStartOffset = mOffset;
						DrawSubElements();
						ShowSlideToLeftAnimation(3);
						
					}
					else if(inIndex==mOffset+2)
					{
						mStartOffset = mOffset;
						DrawSubElements();
						ShowSlideToRightAnimation(3);
					}
					else if(mOffset==numberOfElements-1)
					{
						// Record the jump so drawing substitutes the destination's items and
						// EndAnimation lands on inIndex.
						mIsJumpSlide = true;
						mIsRequiredToJumpLeft = true;
						mJumpDestinationIndex=inIndex;
						mJumpSourceIndex = mOffset;
						mStartOffset = mOffset;
						DrawSubElements();
						ShowSlideToLeftAnimation (inSlideByIndex);
						
					}
					else if(inIndex==0)
					{
						mIsJumpSlide = true;
						mIsRequiredToJumpLeft = true;
						mJumpDestinationIndex=inIndex;
						mJumpSourceIndex = mOffset;
						mStartOffset = mOffset;
						DrawSubElements();
						ShowSlideToLeftAnimation(inSlideByIndex);
					}
					else
					{
						mIsJumpSlide = true;
						mJumpDestinationIndex=inIndex;
						mJumpSourceIndex = mOffset;
						mStartOffset = mOffset;
						DrawSubElements();
						ShowSlideToRightAnimation (inSlideByIndex);
						
					}
					
				}
				
			}	
		}
		/// <summary>
		/// Creates the cover flow elements and draw the sub elements.
		/// </summary>
		/// <param name="inAssetPath">A list of string contains path for all the cover flow elements.</param>
		public void CreateCoverFlow(List<string> inAssetPath)
		{
			CreateCoverFlowElements(inAssetPath);
			DrawSubElements();
		}
		/// <summary>
		/// Creates the cover flow elements.
		/// </summary>
		/// <param name="inAssetPath">A list of string contains path for all the cover flow elements.</param>
		public void CreateCoverFlowElements(List<string> inAssetPath)
		{
			int numberOfElements = (int)GetNumberOfElements();
			// Circular mode needs more items than the centre plus one side's visible count; with
			// fewer, it is switched off.
			if(numberOfElements<=1+GetVisibleCountOfElementInOneEnd() && mIsCircular)
			{
				mIsCircular = false;
			}

			// Items get tags 401 + i, the key every other method uses to find item i.
			for (int i = 0; i < numberOfElements; ++i) 
			{
				CCoverFlowItem item = new GameObject().AddComponent<CCoverFlowItem>();
				item.renderElement.SetTag(401 + i);
				item.renderElement.SetIsVisible(true);
              	item.SetItemScaleValue(GetSubElementScaleValue());
              	item.SetYDisplacementValue(GetSubElementYDisplacementValue());

				// One asset path per item: inAssetPath[i] is read for every i below
				// numberOfElements.
				if (inAssetPath.Count > 0) 
				{
					List <string> paths = new List <string>();
					paths.Add(inAssetPath[i]);
					item.renderElement.SetGraphics(paths);
				} 
				else 
				{
					// Without assets, each item gets a grey whose colour channels are 1 / (i + 1):
					// item 0 is white, item 1 is 0.5 and item 3 is 0.25.
					item.renderElement.SetColor(CGeometry.CRectMake(1f / (i + 1), 1f / (i + 1), 1f / (i + 1), 1.0f));
				}
               	CSize itemSize = mCoverFlowInfo.elementSize;
               	// Items start at the parent's origin with the configured size; DrawSubElements
               	// positions them later.
               	item.renderElement.SetFrame(CGeometry.CRectMake(0, 0, itemSize.width, itemSize.height), false);
               	renderElement.AddChild(item.renderElement, false);
				item.renderElement.Release();
			}
		}

		/// <summary>
		/// creates the cover flow elements and draw the sub elements.
		/// </summary>
		/// <param name="inRenderElements">A list of RenderElemnt which are to added as cover flow elements.</param>
		public void CreateCoverFlow(List <CRenderElement> inRenderElements)
		{
			CreateCoverFlowElements(inRenderElements);
			DrawSubElements();
		}

		/// <summary>
		/// creates the cover flow elements.
		/// </summary>
		/// <param name="inRenderElements">A list of RenderElemnt which are to added as cover flow elements.</param>
		public void CreateCoverFlowElements(List <CRenderElement> inRenderElements)
		{

			int numberOfElements = (int)GetNumberOfElements();
			if(numberOfElements<=1+GetVisibleCountOfElementInOneEnd() && mIsCircular)
			{
				mIsCircular = false;
			}

			for (int i = 0; i < numberOfElements; ++i) 
			{
				CCoverFlowItem item = new GameObject().AddComponent<CCoverFlowItem>();
				item.renderElement.SetTag(401 + i);
				item.renderElement.SetIsVisible(true);
               	item.SetItemScaleValue(GetSubElementScaleValue());
               	item.SetYDisplacementValue(GetSubElementYDisplacementValue());

				if (inRenderElements.Count > 0) 
				{
					// The item itself is made fully transparent and the supplied element is added
					// as its child, so only the supplied content shows.
					item.renderElement.SetColor(CGeometry.CRectMake(0, 0, 0, 0));
					item.renderElement.AddChild(inRenderElements[i], false);
				} 
				else 
				{
					item.renderElement.SetColor(CGeometry.CRectMake(1f / (i + 1), 1f / (i + 1), 1f / (i + 1), 1.0f));
				}
               	CSize itemSize =  mCoverFlowInfo.elementSize;
               	item.renderElement.SetFrame(CGeometry.CRectMake(0, 0, itemSize.width, itemSize.height), false);
               	renderElement.AddChild(item.renderElement, false);
				item.renderElement.Release();
			}
		}
			
		/// <summary>
		/// Sets the offset for the cover flow.
		/// </summary>
		/// <param name="inOffset">Number of offset to be set.</param>
		public void SetOffset(double inOffset)
		{
			int numberOfElements = (int)GetNumberOfElements();
			// Out-of-range values are ignored, but the delegate is still told the current index
			// and the view is redrawn. The index passed on is truncated, so 2.7 reports 2.
			if (inOffset < numberOfElements && inOffset >= 0) 
			{
				mOffset = inOffset;
			}
			TouchAtIndex((int)mOffset);
			DrawSubElements();
		}
		
        /// <summary>
        /// Gets the offset.
        /// </summary>
        /// <returns>The current offset of CCoverFlow.</returns>
        public double GetOffset()
		{
			return mOffset;
		}
		
        /// <summary>
        /// Touches cover flow element at index.
        /// </summary>
        /// <param name="inIndex">Index of element at which touch event to be simulated.</param>
        public void TouchAtIndex(int inIndex)
		{
			// The callback is skipped when there is no delegate or while inactive.
			if (mDelegate != null && mActiveState) 
			{
				mDelegate.SelectedCoverFlowElementIndex(inIndex);
			}
		}

        /// <summary>
        /// Sets the CCoverFlowDelegate.
        /// </summary>
        /// <param name="inDelegate">A pointer to CCoverFlowDelegate</param>
        public void SetDelegate(CCoverFlowDelegate inDelegate)
		{
			mDelegate = inDelegate;
		}
		
		/// <summary>
		/// Drives the animation of coverflow.
		/// </summary>
		public void DriveAnimation()
		{
			if(mIsCoverFlowAnimating)
            {			
	            // Time since StartAnimation. Once it reaches mRunDelta the animation ends;
	            // otherwise the frame is updated and this method schedules itself again 0.03
	            // seconds later.
	            double elapsedTime = CTimeManager.Instance().GetCurrentTime() - mStartTime;
	            if (elapsedTime >= mRunDelta)
	            {
					EndAnimation();
	            }
	            else
	            {
	            UpdateAnimationAtTime(elapsedTime);
	            renderElement.PerformSelectorAfterDelay(new CSelector(DriveAnimation), 0.03f);
	            }
			}	
		}
		
        /// <summary>
        /// Starts the animation.
        /// </summary>
        /// <param name="speed">Speed for coverflow animation</param>
        public void StartAnimation(double speed)
		{
		  mIsCoverFlowAnimating =true;
          // Distance covered from speed v under constant deceleration: v² / (2 × FRICTION),
          // carrying the sign of v. For speed 3 from offset 2 this is 0.9, a raw destination of
          // 2.9, which rounds to 3, or to 2 for a left jump.
          double acc = speed * speed / (FRICTION * 2);
          if (speed < 0.0f)
          {
            acc = -acc;
          }
          double dest = mStartOffset + acc;
          if (mIsRequiredToJumpLeft)
          {
            dest = System.Math.Floor((dest - 0.5));			
          }
          else
          {
            dest = System.Math.Floor((dest + 0.5));
          }
          // Recompute the launch speed so the same deceleration stops exactly on the rounded
          // destination: sqrt(|3 - 2| × 10) ≈ 3.162, running for 3.162 / 5 ≈ 0.632 s. When
          // rounding cancels the move, speed and duration are 0 and the first tick ends the
          // animation.
          mStartSpeed = System.Math.Sqrt(System.Math.Abs(dest - mStartOffset) * FRICTION * 2);
          if (dest < mStartOffset)
          {
            mStartSpeed = -mStartSpeed;
          }
          mRunDelta = System.Math.Abs(mStartSpeed / FRICTION);
          mStartTime = CTimeManager.Instance().GetCurrentTime();
          // Each call starts its own DriveAnimation chain.
          renderElement.PerformSelectorAfterDelay(new CSelector(DriveAnimation), 0.03f);      
		}
		
        /// <summary>
        /// Updates the animation at time.
        /// </summary>
        /// <param name="elapsed">Time required to complete animation</param>
        public void UpdateAnimationAtTime(double elapsed)
		{
			if(mIsCoverFlowAnimating)
				{
				int endNum = (int)GetNumberOfElements() - 1;
				// Time is capped at the duration so the offset never passes the stop point.
				if (elapsed > mRunDelta)
					{
					elapsed = mRunDelta;
				}
				
				// Position under constant deceleration: |v|t - Ft²/2. At t = 0.632 with v = 3.162
				// this is 2 - 1 = 1, exactly the distance to the destination.
				double offsetChange = System.Math.Abs(mStartSpeed) * elapsed - FRICTION * elapsed * elapsed / 2.0f;
					if (mStartSpeed < 0)
					{
						offsetChange = -offsetChange;
					}
					mOffset = mStartOffset + offsetChange;
					
				// Circular mode is not clamped here; wrapping happens in EndAnimation.
				if (mIsCircular) 
				{
				}
				else if(!mIsSlideAnimation)
				{				
					if (mOffset > endNum) 
					{
						mOffset = endNum;
					}
					if (mOffset < 0) 
					{
						mOffset = 0;
					}
				}
								
				// Jumps draw through the slot-substitution variant.
				if(mIsJumpSlide)
					DrawSubElementsWithJump();
				else	
					DrawSubElements();
				}
		}
		
        /// <summary>
        /// Ends the animation.
        /// </summary>
        public void EndAnimation()
		{
				mIsCoverFlowAnimating = false;
				int endNum = (int)GetNumberOfElements() - 1;
				// Snap to the nearest whole index before any range handling.
				mOffset = System.Math.Floor(mOffset + 0.5);
				mIsSlideAnimation = false;
				
				if(mIsJumpSlide)
				{
					// A jump lands on its recorded destination regardless of where the animation
					// stopped; an out-of-range destination falls back to 0.
					mOffset = mJumpDestinationIndex;
					if(mOffset>endNum || mOffset<0)
						mOffset =0;
					
					mIsJumpSlide = false;
					mIsRequiredToJumpLeft = false;
				}
				else if(mIsCircular)
				{
					// Circular wrap: past the end goes to 0, and below 0 goes to the last item.
					if(mOffset>endNum)
					{
						mOffset =0;
					}
					if(mOffset < 0)
					{
						mOffset = endNum;
					}
				}
				else
				{	
					if(mOffset>endNum)
					{
						mOffset =endNum;
					}
					if(mOffset < 0)
					{
						mOffset = 0;
					}
				}
				
				// Both callbacks receive the final whole index, and the view is redrawn there
				// afterwards.
				TouchAtIndex((int)mOffset);

				if (mDelegate != null && mActiveState) 
				{
					mDelegate.ReachedToIndex((int)mOffset);
				}
				DrawSubElements();
		}

        /// <summary>
        /// The touches began.
        /// </summary>
        /// <returns><c>true</c>, if began was touchesed, <c>false</c> otherwise.</returns>
        /// <param name="touches">List of CTouch.</param>
        /// <param name="inEvent">Reference to CEvent.</param>
        public bool touchesBegan(List<CTouch> touches, CEvent inEvent)
		{
			bool rVal = false;
			// A touch is claimed only when the element is visible, active, and the touch point
			// lies in its touch rect.
			if(renderElement.IsVisible())
			{
				CPoint point=CEventManager.Instance().GetTouchPoint();
				CRect rect=renderElement.GetTouchRect();
				bool val=CGeometry.CRectContainsPoint(rect,point);
			
				if(val && mActiveState)
				{
				mIsTouchedDown = true;
				// Stops any running animation. This also snaps the offset, notifies the delegate
				// and redraws, even when nothing was animating.
				EndAnimation();
				CTouch touch = touches[0];
				CPoint _startPoint = touch.currentPoint;
               	// Convert the touch to the element's space: subtract the camera's local position,
               	// then divide by the final scale.
               	_startPoint.x -= mMainCamera.localPosition.x;
               	_startPoint.y -= mMainCamera.localPosition.y;
               	_startPoint.x *= 1.0f/renderElement.m_FinalScaleValue.x;
               	_startPoint.y *= 1.0f/renderElement.m_FinalScaleValue.y;
               	// Map x across the frame width to -5..5: with width 500, x = 250 gives 0 and x =
               	// 350 gives 2.
               	mStartPosition = (_startPoint.x / renderElement.GetFrame().size.width) * 10.0f - 5.0f;
				mStartOffset = mOffset;
				mTouchFlag = true;
				mStartTouch = _startPoint;
				// mStartTime and mLastPosition open the first speed sample window.
				mStartTime = CTimeManager.Instance().GetCurrentTime();
				mLastPosition =  mStartPosition;
				rVal=true;
				}
			}
			return rVal;
		}
		
        /// <summary>
        /// Raises the touch moved event when cover flow element is moved by user.
        /// </summary>
        /// <param name="touches">List of CTouch.</param>
        /// <param name="inEvent">Reference to CEvent.</param>
        public bool touchesMoved(List<CTouch> touches, CEvent inEvent)
		{
			bool rVal=false;
			// Requires a touch that touchesBegan accepted; with swipe disabled the method returns
			// false and the offset does not follow the finger.
			if(mSwipeEnabled && renderElement.IsVisible() && mIsTouchedDown)
			{
				rVal = true;
				CTouch touch = touches[0];
				CPoint _currentPoint = touch.currentPoint;
               	_currentPoint.x -= mMainCamera.localPosition.x;
               	_currentPoint.y -= mMainCamera.localPosition.y;
               	_currentPoint.x *= 1.0f/renderElement.m_FinalScaleValue.x;
               	_currentPoint.y *= 1.0f/renderElement.m_FinalScaleValue.y;
	            double currentPosition =(_currentPoint.x / renderElement.GetFrame().size.width) * 10 - 5;               
				if(mTouchFlag)
				{
					int xDistance = (int)System.Math.Abs(_currentPoint.x - mStartTouch.x);
					int yDistance = (int)System.Math.Abs(_currentPoint.y - mStartTouch.y);
					// Moves under 3 units on both axes keep the touch a tap; the first larger move
					// turns it into a drag and notifies the delegate once.
					if(xDistance< 3 && yDistance < 3)
					{
						rVal=true;
						return rVal;
					}
					mTouchFlag = false;
					
					if (mDelegate != null && mActiveState) 
					{
						mDelegate.CoverFlowTouchesMoved();
					}
				}               
               	int endNum = (int)GetNumberOfElements() - 1;
               	// The offset moves by a third of the position change, opposite to the finger: from
               	// offset 2, dragging from 0 to -3 gives 3. A full frame width of 10 units is about
               	// 3.3 items.
               	mOffset = mStartOffset + (mStartPosition - currentPosition) / 3;                
				if(mIsCircular)
				{
					if(mOffset>endNum)
					{
						mOffset =0;
					}
					if(mOffset < 0)
					{
						mOffset = endNum;
					}
				}
				else
				{
					if(mOffset>endNum)
					{
						mOffset =endNum;
					}
					if(mOffset < 0)
					{
						mOffset = 0;
					}				
				}
				               	DrawSubElements();                
				double CurrentTime =CTimeManager.Instance().GetCurrentTime();	                                
				// Restart the speed sample every 0.2 s so the fling speed in touchesEnded reflects
				// only recent movement.
				if (CurrentTime - mStartTime > 0.2)
				{
					mStartTime = CurrentTime;
					mLastPosition =currentPosition;
				}
			}
			return rVal;
		}
		
        /// <summary>
        /// Raises the touch ended event.
        /// </summary>
        /// <param name="touches">List of CTouch.</param>
        /// <param name="inEvent">Reference to CEvent.</param>
        public bool touchesEnded(List<CTouch> touches, CEvent inEvent)
		{
			bool rVal=false;
			if(renderElement.IsVisible() && mIsTouchedDown && mActiveState)
			{
               	CTouch touch = touches[0];
				CPoint _endPoint = touch.currentPoint;
                _endPoint.x -= mMainCamera.localPosition.x;
               	_endPoint.y -= mMainCamera.localPosition.y;
               	_endPoint.x *= 1.0f/renderElement.m_FinalScaleValue.x;
               	_endPoint.y *= 1.0f/renderElement.m_FinalScaleValue.y;

            	double currentPosition = (_endPoint.x / renderElement.GetFrame().size.width) * 10 - 5;
				// Still a tap: find the visible item under the release point. The centre and left
				// side are checked first, then the right side; the first hit starts an animation
				// and stops the search.
				if(mTouchFlag)
				{
					bool on = false;
					
					int index;
					int currentOffset = (int)GetNumberOfElements();
					int currentIndex = (int)System.Math.Floor(mOffset + 0.5);
					// Left range runs from the rounded centre down by the visible count. In
					// circular mode, the part below 0 is kept as preSurplusNum and checked from
					// the last items.
					int startNum = currentIndex - (int)GetVisibleCountOfElementInOneEnd();
					int preSurplusNum = 0;
					

					if (startNum < 0) 
					{
						if (mIsCircular) 
						{
							preSurplusNum = (int)System.Math.Abs(startNum);
						}
						startNum = 0;
					}
					// Touch rect origin in camera space; it is scaled and added to each item frame
					// so item rects and the converted touch point share one space.
					CPoint ptri = renderElement.GetTouchRect().origin;
					ptri.x -= mMainCamera.localPosition.x;
               		ptri.y -= mMainCamera.localPosition.y;
					for (index = currentIndex; index >= startNum; index--) 
					{
						CCoverFlowItem item = renderElement.ChildWithTag<CCoverFlowItem>(401 + index, true);
						if(item!=null)
						{
						if(item.GetIndex()!=0)
						{
							CRect rect = item.renderElement.GetFrame();
							rect.origin.x += ptri.x * (1.0f/renderElement.m_FinalScaleValue.x);
							rect.origin.y += ptri.y * (1.0f/renderElement.m_FinalScaleValue.y);
							
							if (mSwipeEnabled) 
							{
								if (CGeometry.CRectContainsPoint(rect, _endPoint)) 
								{
									on = true;
									// Left-side hit: the item's index minus 2 is passed to
									// StartAnimation as a signed speed.
									this.StartAnimation(item.GetIndex() - 2);
									break;
								}
							}
							else
							{
								// With swipe disabled, a tap must both start and end inside the
								// same item, and the delegate is told which item was chosen.
								if ((CGeometry.CRectContainsPoint(rect, _endPoint))
									&& (CGeometry.CRectContainsPoint(rect, mStartTouch)))
								{
									on = true;
									this.StartAnimation(item.GetIndex() - 2);
									if (mDelegate != null) 
									{
										mDelegate.WillStartToMoveToIndex((int)item.GetIndex());
									}
									break;
								}
							}
						}
					  }
					}
					
					if (mIsCircular) 
					{
						for (index = 0; index < preSurplusNum; index++) 
						{
							// Wrapped left neighbours come from the end of the list: tags 400 +
							// count, then 399 + count, and so on.
							CCoverFlowItem item = renderElement.ChildWithTag<CCoverFlowItem>(401 + (currentOffset-index-1), true);
							if(item!=null)
							{
							if(item.GetIndex()!=0)
							{
							
							CRect rect = item.renderElement.GetFrame();
							rect.origin.x += ptri.x * (1.0f/renderElement.m_FinalScaleValue.x);
							rect.origin.y += ptri.y * (1.0f/renderElement.m_FinalScaleValue.y);
							
							if (mSwipeEnabled) 
							{
								if (CGeometry.CRectContainsPoint(rect, _endPoint)) 
								{
									on = true;
									StartAnimation(item.GetIndex() - 2);
									break;
								}
							}
							else
							{
								if ((CGeometry.CRectContainsPoint(rect, _endPoint))
									&& (CGeometry.CRectContainsPoint(rect, mStartTouch))) 
								{
									on = true;
									StartAnimation(item.GetIndex() - 2);
									if (mDelegate != null) 
									{
										mDelegate.WillStartToMoveToIndex((int)item.GetIndex());
									}
									break;
								}
							}
							}
						}
						}
					}
					if (!on) 
					{
						// Right range runs from the rounded centre up by the visible count, capped
						// at the last item. In circular mode, the overflow is checked from item 0.
						int endNum = currentIndex + (int)GetVisibleCountOfElementInOneEnd();
						int surplusNum = 0;
						if (endNum >= currentOffset) 
						{
							if (mIsCircular) 
							{
								surplusNum = endNum - currentOffset + 1;
							}
							endNum = currentOffset - 1;
						}
						for (index = currentIndex; index <= endNum; index++) 
						{
							CCoverFlowItem item = renderElement.ChildWithTag<CCoverFlowItem>(401 + index, true);
							if(item!=null)
							{
							if(item.GetIndex()!=0)
							{
							
							CRect rect = item.renderElement.GetFrame();
							rect.origin.x += ptri.x * (1.0f/renderElement.m_FinalScaleValue.x);
							rect.origin.y += ptri.y * (1.0f/renderElement.m_FinalScaleValue.y);
							
							if (mSwipeEnabled) 
							{
								if (CGeometry.CRectContainsPoint(rect, _endPoint)) 
								{
									on = true;
									// Right-side hit: the speed is the item's index plus 2.
									StartAnimation(item.GetIndex() + 2);
									break;
								}
							}
							else
							{
								if ((CGeometry.CRectContainsPoint(rect, _endPoint)) 
									&& (CGeometry.CRectContainsPoint(rect, mStartTouch)))
								{
									on = true;
									StartAnimation(item.GetIndex() + 2);
									if (mDelegate != null) 
									{
										mDelegate.WillStartToMoveToIndex((int)item.GetIndex());
									}
									break;
								}
							}
							}
						}
						}
						
						if (mIsCircular) 
						{
							for (index = 0; index < surplusNum; index++) 
							{
								CCoverFlowItem item = renderElement.ChildWithTag<CCoverFlowItem>(401 + index, true);
								if(item!=null)
								{
								if(item.GetIndex()!=0)
								{
							
								CRect rect = item.renderElement.GetFrame();
								rect.origin.x += ptri.x * (1.0f/renderElement.m_FinalScaleValue.x);
								rect.origin.y += ptri.y * (1.0f/renderElement.m_FinalScaleValue.y);
								
								if (mSwipeEnabled) 
								{
									if (CGeometry.CRectContainsPoint(rect, _endPoint)) 
									{
										on = true;
										StartAnimation(item.GetIndex() + 2);
										break;
									}
								}
								else
								{
									if ((CGeometry.CRectContainsPoint(rect, _endPoint))
										&& (CGeometry.CRectContainsPoint(rect, mStartTouch)))
									{
										on = true;
										StartAnimation(item.GetIndex() + 2);
										if (mDelegate != null) 
										{
											mDelegate.WillStartToMoveToIndex((int)item.GetIndex());
										}
										break;
									}
								}
								}
							}	
							}
						}
					}
					
					// CoverFlowTouchesEnded is sent only when an item was hit.
					if (on && mDelegate != null && mActiveState) 
					{
						mDelegate.CoverFlowTouchesEnded();
					}
					
				}
				else 
				{
					// Fling: commit the unclamped drag offset as the new start, and take the speed
					// from the last sample window. For example, a move from 1 to -1 over 0.5 s
					// gives 4, which is capped to 2.
					mStartOffset = mStartOffset + (mStartPosition - currentPosition) / 3;
			    	mOffset = mStartOffset;		    
			    	double endTime = CTimeManager.Instance().GetCurrentTime();
			    	double speed = (mLastPosition - currentPosition) / (endTime - mStartTime);
                	if (speed > MAXSPEED)
                	{
                  		speed = MAXSPEED;
                	}
                	if (speed < -MAXSPEED)
                	{
                  		speed = -MAXSPEED;
                	}					
					StartAnimation(speed);
				}
				// Clearing this ends the gesture; later moves are ignored until the next accepted
				// touch-down.
				mIsTouchedDown = false;
				rVal=true;
			}
			return rVal;
		}
		
        /// <summary>
        /// Draws the sub elements.
        /// </summary>
        public void DrawSubElements()
		{
			// Nothing is drawn until the render element has children.
			int subElementCount = renderElement.GetSubElements().Count;
			
			if(subElementCount > 0)
			{	
				int _index;
				int elementCount = (int)GetNumberOfElements();
				// Reset pass: hide every item, zero its index and reset its scale, so only the
				// items drawn below stay visible.
				for(_index = 0; _index < elementCount; _index++)
				{
					CCoverFlowItem item  = renderElement.ChildWithTag<CCoverFlowItem>(401 + _index, true);
					if(item!=null)
					{
					item.renderElement.SetIsVisible(false);
					item.SetIndex(0);
					item.renderElement.SetScaleValue(CGeometry.CPointMake(1f, 1f));
					CRenderElement.UpdateElement(item.renderElement);
					}
				}
				
				int currentOffset = (int)System.Math.Floor(mOffset + 0.5);

				int startNum = currentOffset - (int)GetVisibleCountOfElementInOneEnd();

				if (startNum<0) 
				{
					startNum = 0;
				}
				// Left side, outer to inner: z order equals the index, so items nearer the centre
				// draw above outer ones. Each is placed at its signed distance from the fractional
				// centre, e.g. item 2 at -0.6 when mOffset is 2.6.
				for (_index = startNum; _index < currentOffset; _index++) 
				{
					if(_index>=subElementCount)
					{
						continue;	
					}
					CCoverFlowItem item  = renderElement.ChildWithTag<CCoverFlowItem>(401 + _index, true);
					if(item!=null)
					{
                    item.drawAtIndexWithOffset(_index, _index - mOffset, renderElement.GetFrame(), GetSubElementSize(), GetGapBetweenSubElements());
					item.renderElement.SetIsVisible(true);
					item.renderElement.SetZOrder(_index);
					CRenderElement.UpdateElement(item.renderElement);
					}
				}
				
				int endNum = currentOffset + (int)GetVisibleCountOfElementInOneEnd();

				if (endNum >= elementCount) 
				{
					endNum = elementCount-1;
				}
				
				// Right side including the centre, outer to inner: z order is endNum minus the
				// index, so with centre 3 and two visible per side, items 5, 4 and 3 get 0, 1 and
				// 2.
				for (_index = endNum; _index >= currentOffset; _index--) 
				{
					if(_index<0)
					{
						continue;	
					}
					CCoverFlowItem item  = renderElement.ChildWithTag<CCoverFlowItem>(401 + _index, true);
					if(item!=null)
					{
					item.drawAtIndexWithOffset(_index, _index - mOffset, renderElement.GetFrame(), GetSubElementSize(), GetGapBetweenSubElements());
					item.renderElement.SetIsVisible(true);
					item.renderElement.SetZOrder(endNum-_index);
					CRenderElement.UpdateElement(item.renderElement);
					}
				}
				
				
				// Sort runs once after all z orders are set, then the parent is refreshed.
				renderElement.Sort();
				CRenderElement.UpdateElement(renderElement);
			}
		}

        /// <summary>
        /// Draws the sub elements with jump.
        /// </summary>
        public void DrawSubElementsWithJump()
		{
			// Same reset and two-sided layout as DrawSubElements, except that each slot may draw a
			// different item, curIndex, so the destination and its neighbours fill the slots the
			// slide passes through. The slot index still sets position and offset; curIndex only
			// picks which item appears there.
			int subElementCount = renderElement.GetSubElements().Count;
			
			if(subElementCount > 0)
			{	
				int _index;
				int elementCount = (int)GetNumberOfElements();
				for(_index = 0; _index < elementCount; _index++)
				{
					CCoverFlowItem item  = renderElement.ChildWithTag<CCoverFlowItem>(401 + _index, true);
					if(item!=null)
					{
					item.renderElement.SetIsVisible(false);
					item.SetIndex(0);
					item.renderElement.SetScaleValue(CGeometry.CPointMake(1f, 1f));
					CRenderElement.UpdateElement(item.renderElement);
					}
				}
				int currentOffset = (int)System.Math.Floor(mOffset + 0.5);
				int startNum = currentOffset - (int)GetVisibleCountOfElementInOneEnd();
				if (startNum<0) 
				{
					startNum = 0;
				}
				for (_index = startNum; _index < currentOffset; _index++) 
				{
					int curIndex=_index;
					// Left jump: slots two to four below the source show the destination and its
					// neighbours. With source 6 and destination 1, slot 3 (source - 3) draws item
					// 1 and slot 2 (source - 4) draws item 0.
					if(mIsRequiredToJumpLeft)
					{
						if(_index==mJumpSourceIndex-2 || _index==mJumpDestinationIndex +1)
						{
							// Case for a jump from 4 to 0, where slot 1 is both source - 3 and
							// destination + 1.
							if(_index==1 && mJumpDestinationIndex==0 && mJumpSourceIndex==mJumpDestinationIndex+4)
							{
								curIndex=(int)mJumpDestinationIndex;
							}
							else if(_index==mJumpSourceIndex-3)
							{
								curIndex=(int)mJumpDestinationIndex;	
							}
							else if(_index==mJumpSourceIndex-4)
							{
								curIndex=(int)mJumpDestinationIndex-1;	
							}
							else
							{
								curIndex=(int)mJumpDestinationIndex+1;
							}
						}
						else if(_index==mJumpSourceIndex-3 || currentOffset==mJumpDestinationIndex +1)
						{
							if(_index==mJumpSourceIndex-4)
							{
								curIndex=(int)mJumpDestinationIndex-1;
							}
							else
							{	
								curIndex=(int)mJumpDestinationIndex;
							}
						}
						else if(_index==mJumpSourceIndex-4)
						{
							curIndex=(int)mJumpDestinationIndex-1;	
						}
							
					}
					else 
					{
						// Right jump: left-side slots past source + 1 show the item before the
						// destination.
						if(_index>mJumpSourceIndex+1)
							curIndex=(int)mJumpDestinationIndex-1;	
					}
					// Skip slots whose chosen item is out of range.
					if(_index>subElementCount || curIndex<0 || curIndex>=subElementCount)
					{
						continue;	
					}
					CCoverFlowItem item  = renderElement.ChildWithTag<CCoverFlowItem>(401 + curIndex, true);
					if(item!=null)
					{
					item.drawAtIndexWithOffset(_index, _index - mOffset, renderElement.GetFrame(), GetSubElementSize(), GetGapBetweenSubElements());
					item.renderElement.SetIsVisible(true);
					item.renderElement.SetZOrder(_index);
					CRenderElement.UpdateElement(item.renderElement);
					}
				}
				// The right-side end is not capped at the last item here. A slot past it draws
				// something only when a check below maps it to a substitute; otherwise curIndex
				// stays the slot index and fails the range check.
				int endNum = currentOffset + (int)GetVisibleCountOfElementInOneEnd();
				for (_index = endNum; _index >= currentOffset; _index--) 
				{
					int curIndex=_index;
					if(mIsRequiredToJumpLeft)
					{
						if(currentOffset==mJumpDestinationIndex+1 && _index==endNum)
						{	
							if(mJumpDestinationIndex==0 && mJumpSourceIndex==4)
							{
								curIndex=(int)mJumpDestinationIndex+1;
							}
							else if(_index==mJumpSourceIndex-2)
							{
								curIndex=(int)mJumpDestinationIndex+1;
							}
							else
							{	
								curIndex=(int)mJumpSourceIndex-1;
							}
						}
						else if (currentOffset==mJumpDestinationIndex+1 && _index==currentOffset)
						{
							if(mJumpDestinationIndex==0 && mJumpSourceIndex==4)
							{
								curIndex=(int)mJumpDestinationIndex;
							}	
							else if(_index==mJumpSourceIndex-3)
							{
								curIndex=(int)mJumpDestinationIndex;
							}
							else
							{	
								curIndex=(int)mJumpDestinationIndex+1;
							}
						}
						else if(currentOffset==mJumpDestinationIndex && _index==endNum)
						{
							curIndex=(int)mJumpDestinationIndex+1;
						}
						else if(currentOffset==mJumpDestinationIndex && _index==currentOffset)
						{
							curIndex=(int)mJumpDestinationIndex;
						}
						else if(_index<mJumpSourceIndex-2)
						{
							curIndex=(int)mJumpDestinationIndex;
						}
						else if(_index<mJumpSourceIndex-1)
						{
							curIndex=(int)mJumpDestinationIndex+1;
						}	
					}
					else 
					{
						// Right jump: slots source + 2 to source + 4, also matched modulo the item
						// count for wrap-around, show destination - 1, the destination and
						// destination + 1. With source 2 and destination 7, slots 4, 5 and 6 draw
						// items 6, 7 and 8.
						if(_index==mJumpSourceIndex+2 || _index==((int)mJumpSourceIndex+2)%elementCount)
						{
							curIndex=(int)mJumpDestinationIndex-1;
						}
						else if(_index==mJumpSourceIndex+3 || _index==((int)mJumpSourceIndex+3)%elementCount)
						{
							curIndex=(int)mJumpDestinationIndex;
						}
						else if(_index==mJumpSourceIndex+4 || _index==((int)mJumpSourceIndex+4)%elementCount)
						{
							curIndex=(int)mJumpDestinationIndex+1;
						}							
					}
					if(_index<0 || curIndex<0 || curIndex>=subElementCount)
					{
						continue;	
					}
					CCoverFlowItem item  = renderElement.ChildWithTag<CCoverFlowItem>(401 + curIndex, true);
					if(item!=null)
					{
					item.drawAtIndexWithOffset(_index, _index - mOffset, renderElement.GetFrame(), GetSubElementSize(), GetGapBetweenSubElements());
					item.renderElement.SetIsVisible(true);
					// Z order here uses the substituted item index rather than the slot.
					item.renderElement.SetZOrder(endNum-curIndex);
					CRenderElement.UpdateElement(item.renderElement);
					}
				}
				
				
				renderElement.Sort();
				CRenderElement.UpdateElement(renderElement);
			}	
		}

		/// <summary>
		/// Counts are returned as uint, and callers cast them back to int.
		/// </summary>
		private uint GetNumberOfElements()
		{
			return (uint)this.mCoverFlowInfo.numberOfElements;
		}

		private CSize GetSubElementSize()
		{
			return this.mCoverFlowInfo.elementSize;
		}

		private float GetGapBetweenSubElements()
		{
			return this.mCoverFlowInfo.gapBetweenElement;
		}

		private uint GetVisibleCountOfElementInOneEnd()
		{
			return (uint)this.mCoverFlowInfo.visibleCountOfElementInOneEnd;
		}

		private float GetSubElementScaleValue()
		{
			return this.mCoverFlowInfo.elementScaleValue;		
		}

		private float GetSubElementYDisplacementValue()
		{
			return this.mCoverFlowInfo.elementYDisplacementValue;		
		}
		
		private string GetAssetPath(string inAssetPath, int inIndex)
		{
			// Returns inAssetPath without its extension; inIndex does not affect the result.
			string path = CUtilities.StringByDeletingPathExtenstion(inAssetPath);
			return path;
		}
		
		/// <summary>
		/// Resets the cover flow.
		/// </summary>
		public void ResetCoverFlow()
		{
			// Moves to the first item and redraws without notifying the delegate, unlike
			// SetOffset.
			mOffset = 0.0f;
			DrawSubElements();
		}
		
		/// <summary>
		/// Sets the state of active to cover flow.
		/// </summary>
		/// <param name="inVal">If set to <c>true</c> set active in cover flow.</param>
		public void SetActiveState(bool inVal)
		{
			// While false, touches are refused and delegate callbacks gated on this flag are
			// skipped.
			mActiveState = inVal;
		}
	}
}
