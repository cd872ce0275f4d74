/*
 * Runs a horizontal cover-flow carousel: CoverFlowItem children are laid out around a fractional
 * offset, and changes to that offset are animated with constant deceleration. Start registers drag
 * handlers on an EventTrigger. A drag moves mOffset directly, and its release hands a speed to
 * StartAnimation; taps and CoverFlowSlideToIndex also start animations. StartAnimation schedules
 * DriveAnimation through CTimeManager every 0.03 s, each tick recomputes mOffset and redraws, and
 * EndAnimation rounds the offset to an item and reports it to the delegate. Layout info
 * (mCoverFlowInfo) bounds every loop over the item list, so it has to be set before items are
 * created or drawn.
 */
using System;
using System.Collections.Generic;
using Neuron;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace StarChef{

public class CoverFlowElement : MonoBehaviour
{
	// Constants
	public static readonly float FRICTION		= 5.0f;
	/// <summary>
	/// Caps, in offset units per second, the release speed OnEndDrag passes to StartAnimation; with
	/// FRICTION 5 a capped speed of 2 coasts only 2*2/(2*5) = 0.4 of an item before rounding.
	/// </summary>
	public static readonly float MAXSPEED		= 2.0f;
	/// <summary>
	/// Scales pointer pixels before use: touch points are stored as pixels times 0.4, and drag
	/// positions map a full rect width onto 8 units (0.4 * 20), so the 3-unit movement threshold in
	/// OnDrag equals 7.5 pixels.
	/// </summary>
	public static readonly float POSITIONDELTA	= 0.4f;
	
	
	
	/// Variables
	
	// Flags
	private	bool					mIsJumpSlide;
	/// <summary>
	/// Set for jumps heading left; it makes StartAnimation round its destination half-down and
	/// switches DrawSubElementsWithJump to its left-jump slot mapping. EndAnimation clears it.
	/// </summary>
	private	bool					mIsRequiredToJumpLeft;
	
	/// <summary>
	/// Target and starting offset of a jump slide, -1 after Initialize; DrawSubElementsWithJump
	/// compares slot indices against them, and EndAnimation snaps mOffset to the destination.
	/// </summary>
	private double					mJumpDestinationIndex;
	private	double					mJumpSourceIndex;
	/// <summary>
	/// Fractional carousel position in item units; floor(mOffset + 0.5) is the centered item, and
	/// each drawn item is placed at i - mOffset.
	/// </summary>
	private	double					mOffset;
	/// <summary>
	/// Shared timestamp: the start time of the running animation, or while dragging, the start of
	/// the current velocity sampling window.
	/// </summary>
	private	double					mStartTime;
	/// <summary>
	/// Offset from which both a drag and an animation measure their displacement; callers set it
	/// before StartAnimation, which projects the destination from it.
	/// </summary>
	private	double					mStartOffset;
	/// <summary>
	/// Pointer x at drag start in drag units (x * 8 / width - 5); OnDrag subtracts the current
	/// position from it to move the offset.
	/// </summary>
	private	double					mStartPosition;
	private	double					mStartSpeed;
	/// <summary>
	/// Duration in seconds of the current animation, |mStartSpeed| / FRICTION, the moment the
	/// decelerating motion reaches zero speed.
	/// </summary>
	private	double					mRunDelta;
	
	/// <summary>
	/// True from a press until the pointer moves at least 3 scaled units on an axis; while still
	/// true, a release starts no momentum.
	/// </summary>
	private	bool					mTouchFlag;
	
	/// <summary>
	/// Layout loops index this list from 0 up to mCoverFlowInfo.numberOfElements rather than Count,
	/// so it must hold at least that many items.
	/// </summary>
	private	List<CoverFlowItem>		mCoverflowItems				= new List<CoverFlowItem>();
	
	private	CPoint					mStartTouch;
	/// <summary>
	/// Drag-unit position at the start of the latest sampling window; OnEndDrag divides the
	/// distance from it by the elapsed time to get the release speed.
	/// </summary>
	private	double					mLastPosition;
	
	private	bool					mIsTouchedDown;
	private	bool					mIsCircular;
	private	bool					mSwipeEnabled;
	private	bool					mActiveState;
	/// <summary>
	/// Set by the slide helpers; while set, UpdateAnimationAtTime does not clamp mOffset to the
	/// item range. EndAnimation clears it.
	/// </summary>
	private	bool					mIsSlideAnimation;
	
	
	// PLATFORM DEPENDENT
	private	bool					mIsCoverFlowAnimating;
	private	RectTransform			mRectTransform;
	private	CoverFlowInfo			mCoverFlowInfo;
	private	CCoverFlowDelegate		mDelegate;
	private	EventTrigger			mEventTriggers;
	
	
	public void Start()
	{
		SetupEventTriggers();
	}

	
	/// SetSwipeEnabled
	public void SetSwipeEnabled( bool inVal )			{ mSwipeEnabled = inVal; }
	
	public bool GetIsCoverFlowAnimating()				{ return mIsCoverFlowAnimating; }
	
	/// <summary>
	/// Fetches and caches the RectTransform on first use, so this works even before Initialize, and
	/// returns its local rect as a CRect.
	/// </summary>
	public CRect GetFrame()
	{
		if( mRectTransform == null )
		{
			mRectTransform = gameObject.GetComponent<RectTransform>();
		}
		return CGeometry.CRectMake( mRectTransform.rect.x, mRectTransform.rect.y, mRectTransform.rect.width, mRectTransform.rect.height );
	}
	
	/// <summary>
	/// Sets default layout (one element, one visible per side, 100x150 size) and clears all motion
	/// and jump state; ResetCoverFlow then destroys any items already held.
	/// </summary>
	public void Initialize()
	{
		mRectTransform = gameObject.GetComponent<RectTransform>();
		mCoverFlowInfo.numberOfElements				= 1;
		mCoverFlowInfo.gapBetweenElement			= 20;
		mCoverFlowInfo.visibleCountOfElementInOneEnd= 1;
		mCoverFlowInfo.elementSize					= CGeometry.CSizeMake( 100, 150 );
		mCoverFlowInfo.elementScaleValue			= 3.0f;
		mCoverFlowInfo.elementYDisplacementValue	= -50.0f;

		mOffset				= 0.0;
		mIsTouchedDown		= false;
		mIsCircular			= false;
		mSwipeEnabled		= true;
		mActiveState		= true;
		mIsSlideAnimation	= false;
		mIsJumpSlide		= false;
		mIsRequiredToJumpLeft = false;
		mJumpDestinationIndex = -1.0;
		mJumpSourceIndex	= -1.0;
		mIsCoverFlowAnimating = false;
		ResetCoverFlow();
		
	}
	
	///	OnDestroy
	private void OnDestroy()
	{
	
	}
	
	/// OnDisable
	private void OnDisable()
	{
	
	}
	
	/// <summary>
	/// Replaces the layout info and redraws existing items with it; with no items it only stores
	/// the info for a later CreateCoverFlow.
	/// </summary>
	public void InitializeCoverFlowElement( CoverFlowInfo inCoverFlowInfo )
	{
		mCoverFlowInfo = inCoverFlowInfo;
		
		if( mCoverflowItems != null && mCoverflowItems.Count > 0) 
		{
			DrawSubElements();
		}
	}
	
	public void InitializeAndCreateCoverFlowElements( CoverFlowInfo inCoverFlowInfo, List<CoverFlowItem> inCoverFlowItems )
	{
		mCoverFlowInfo = inCoverFlowInfo;
		CreateCoverFlow( inCoverFlowItems );
	}
	
	/// <summary>
	/// Moves the offset back by one item and then slides right by two; e.g. at offset 3 the view is
	/// redrawn at 2 and the right-side items drive an animation starting from 2.
	/// </summary>
	public void SetSlideAnimation()
	{
		int mNumberOfElements = (int)GetNumberOfElements();
		
		if( mNumberOfElements > 1 && mOffset < mNumberOfElements )
		{
			mOffset--;
			
			mStartOffset = mOffset;
			
			DrawSubElements();
			
			int inSlideByIndex = 2;
			ShowSlideToRightAnimation( inSlideByIndex );
		}
	}
	
	
	/// ShowSlideToRightAnimation
	public void ShowSlideToRightAnimation( int inSlideByIndex = 2 )
	{
		int mNumberOfElements = (int)GetNumberOfElements();

		if( mCoverflowItems != null)
		{
			int i = 0;
			int centerItemIndex			= (int)Math.Floor( mOffset + 0.5 );
			int rightMostItemIndex	= (int)centerItemIndex + (int)GetVisibleCountOfElementInOneEnd();
			
			if( rightMostItemIndex >= mNumberOfElements )
			{
				rightMostItemIndex = mNumberOfElements - 1;
			}
			
			if( mCoverflowItems.Count > 0 )
			{
				// Each qualifying item restarts the same shared animation state, so the last one
				// scanned (the rightmost visible item with a nonzero index) decides the final
				// motion, with speed GetIndex() + inSlideByIndex.
				for( i = centerItemIndex; i <= rightMostItemIndex; i++ )
				{
					if( i < 0 )
					{
						continue;
					}
					
					CoverFlowItem element = mCoverflowItems[ i ];
					
					if ( element != null )
					{
						// DrawSubElements resets every item's index to 0 before layout; items
						// still at 0 are skipped.
						if ( element.GetIndex() != 0.0 )
						{
							StartAnimation( element.GetIndex() + inSlideByIndex );
							mIsSlideAnimation = true;
						}
					}
					
				}
			}
		}
	}
	
	/// <summary>
	/// Mirror of the right slide: scans from the center down to the leftmost visible item (clamped
	/// at 0) and starts animation with GetIndex() - inSlideByIndex; the leftmost qualifying item,
	/// scanned last, sets the final motion.
	/// </summary>
	public void ShowSlideToLeftAnimation( int inSlideByIndex = 2 )
	{
		int i = 0;
		int centerItemIndex			= (int)Math.Floor(mOffset + 0.5f);
		int leftMostItemIndex	= (int)(centerItemIndex - (int)GetVisibleCountOfElementInOneEnd());
		
		if( leftMostItemIndex < 0.0f )
		{
			leftMostItemIndex = 0;
		}
		
		for( i = centerItemIndex; i >= leftMostItemIndex; i-- )
		{
			if( i < 0 )
			{
				continue;
			}
			
			CoverFlowItem element = mCoverflowItems[ i ];
			
			if( element != null )
			{
				if(element.GetIndex() != 0 )
				{
					StartAnimation( element.GetIndex() - inSlideByIndex );
					mIsSlideAnimation = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Chooses how to reach inIndex: a neighbour one away slides by 2, two away slides by 3, and
	/// anything farther becomes a jump slide drawn by DrawSubElementsWithJump. E.g. at offset 5
	/// with 10 items, target 4 slides left by 2, target 7 slides right by 3, target 1 jumps right,
	/// and target 0 jumps left.
	/// </summary>
	public void CoverFlowSlideToIndex( int inIndex, int inSlideByIndex )
	{
		int mNumberOfElements = (int)GetNumberOfElements();

		// Ignored when only one item exists or the target is already centered; neighbour cases
		// compare against the fractional offset, so an off-integer offset always falls through to
		// a jump.
		if( mNumberOfElements > 1 && mOffset < mNumberOfElements && inIndex != mOffset )
		{
			if( inIndex == ( mOffset - 1f ) )
			{
				mStartOffset = mOffset;
				DrawSubElements();
				ShowSlideToLeftAnimation( 2 );
			}
			else if( inIndex == ( mOffset + 1f ) )
			{
				mStartOffset = mOffset;
				DrawSubElements();
				ShowSlideToRightAnimation( 2 );
			}
			else if( inIndex == ( mOffset - 2f ) )
			{
				mStartOffset = mOffset;
				DrawSubElements();
				ShowSlideToLeftAnimation( 3 );
			}
			else if( inIndex == ( mOffset + 2f ) )
			{
				mStartOffset = mOffset;
				DrawSubElements();
				ShowSlideToRightAnimation( 3 );
			}
			else if( mOffset == ( mNumberOfElements - 1 ) )
			{
				mIsJumpSlide				= true;
				mIsRequiredToJumpLeft		= true;
				mJumpDestinationIndex		= inIndex;
				mJumpSourceIndex			= mOffset;
				mStartOffset				= mOffset;
				
				DrawSubElements();
				ShowSlideToLeftAnimation( inSlideByIndex );
			}
			else if( inIndex == 0 )
			{
				mIsJumpSlide				= true;
				mIsRequiredToJumpLeft		= true;
				mJumpDestinationIndex		= inIndex;
				mJumpSourceIndex			= mOffset;
				mStartOffset				= mOffset;
				
				DrawSubElements();
				ShowSlideToLeftAnimation( inSlideByIndex );
			}
			else
			{
				mIsJumpSlide				= true;
				mJumpDestinationIndex		= inIndex;
				mJumpSourceIndex			= mOffset;
				mStartOffset				= mOffset;
				
				DrawSubElements();
				ShowSlideToRightAnimation( inSlideByIndex );
			}
		}
	}

	/// PLATFORM
	public void CreateCoverFlow( List<CoverFlowItem> inRenderElements )
	{
		// The reset destroys the GameObjects of the previously held items and empties that list in
		// place before the new list is adopted, so the new list must be a different instance.
		ResetCoverFlow();
		
		mCoverflowItems = inRenderElements;
		
		CreateCoverFlowElements( mCoverflowItems );
		
		DrawSubElements();
	}
	
	/// PLATFORM
	public void CreateCoverFlowElements( List<CoverFlowItem> inRenderElements )
	{
		int mNumberOfElements = (int)GetNumberOfElements();
		
		// When every item fits around the center (count <= 1 + visible per side), circular
		// wrapping is turned off.
		if( mNumberOfElements <= ( 1 + GetVisibleCountOfElementInOneEnd() ) )
		{
			if( mIsCircular )
			{
				mIsCircular = false;
			}
		}
		
		// Items are re-parented under this object, activated, and numbered by list position; the
		// caller's list must hold numberOfElements items.
		for( int i = 0; i < mNumberOfElements; i++ )
		{
			CoverFlowItem item = inRenderElements[ i ];
			
			item.transform.SetParent( gameObject.transform );
			item.gameObject.SetActive( true );
			item.SetItemScaleValue( GetSubElementScaleValue() );
			item.SetYDisplacementValue( GetSubElementYDisplacementValue() );
			item.SetItemIndex( i );
			
			// Subscribes only when the item's tap event has no handler, so running this again for
			// the same items does not add the handler twice.
			if( item.OnCoverFlowItemTap == null )
			{
				item.OnCoverFlowItemTap += OnCoverFlowItemTap;
			}
			
			CSize inSize = mCoverFlowInfo.elementSize;
		}
	}
	
	/// <summary>
	/// Out-of-range offsets are ignored, but the delegate is still told the current offset,
	/// truncated to int, and the view is redrawn.
	/// </summary>
	public void SetOffset( double inOffset )
	{
		int mNumberOfElements = (int)GetNumberOfElements();

		if( inOffset < mNumberOfElements && inOffset >= 0.0 )
		{
			mOffset = inOffset;
		}
		
		TouchAtIndex( (int)mOffset );
		
		DrawSubElements();
	}
	
	public double GetOffset()
	{
		return mOffset;
	}
	
	public void TouchAtIndex( int inIndex )
	{
		if( mDelegate != null && mActiveState )
		{
			mDelegate.SelectedCoverFlowElementIndex( inIndex );
		}
	}
	
	public void SetDelegate( CCoverFlowDelegate inDelegate )
	{
		mDelegate = inDelegate;
	}
	
	/// <summary>
	/// Polling loop: reschedules itself every 0.03 s until the run time has passed, then finishes
	/// with EndAnimation; if the animating flag is cleared in between, the chain stops at its next
	/// tick.
	/// </summary>
	public void DriveAnimation()
	{
		if( mIsCoverFlowAnimating )
		{
			double dt = CTimeManager.Instance().GetCurrentTime() - mStartTime;
			
			if( dt >= mRunDelta )
			{
				EndAnimation();
			}
			else
			{
				UpdateAnimationAtTime( dt );
				CTimeManager.Instance().PerformSelectorOnObjectAfterDelay( new CSelector( DriveAnimation ), this, 0.03f );
			}
		}
	}
	
	public void StartAnimation( double speed )
	{
		mIsCoverFlowAnimating = true;
		
		// Constant-deceleration model: a start speed v coasts v^2 / (2 * FRICTION). E.g. speed 4
		// from offset 3 runs 16/10 = 1.6 to 4.6, which rounds to 5 (or to 4 when jumping left).
		double runTotal = System.Math.Abs( ( speed * speed / ( CoverFlowElement.FRICTION * 2.0f ) ) );
		
		if( speed < 0.0f )
		{
			runTotal = -runTotal;
		}
		
		double runDestination = mStartOffset + runTotal;
		
		// Jumps to the left round half-down with floor(x - 0.5); all other motion rounds to the
		// nearest item.
		if( mIsRequiredToJumpLeft )
		{
			runDestination = Math.Floor(runDestination - 0.5f);
		}
		else
		{
			runDestination = Math.Floor(runDestination + 0.5f);
		}
		
		// Recomputing the speed from the rounded destination makes the stopping distance land
		// exactly on it; for 3 to 5 that is sqrt(2 * 5 * 2) ≈ 4.47, stopping after 4.47/5 ≈ 0.89
		// s.
		mStartSpeed = Math.Sqrt( Math.Abs( ( runDestination - mStartOffset) ) * CoverFlowElement.FRICTION * 2.0f );
		
		if( runDestination < mStartOffset )
		{
			mStartSpeed = -mStartSpeed;
		}
		mRunDelta = System.Math.Abs( mStartSpeed / CoverFlowElement.FRICTION );
		mStartTime = CTimeManager.Instance().GetCurrentTime();
		
		// Every call schedules its own tick, and all ticks read the same shared state.
		CTimeManager.Instance().PerformSelectorOnObjectAfterDelay( new CSelector( DriveAnimation ), this, 0.03f );
	}
	
	public void UpdateAnimationAtTime( double elapsed )
	{
		if( mIsCoverFlowAnimating )
		{
			// Here the name holds the last valid index, not the count.
			int mNumberOfElements = (int)GetNumberOfElements() - 1;
			
			if( elapsed > mRunDelta )
			{
				elapsed = mRunDelta;
			}
			
			// Distance travelled is v*t - FRICTION*t^2/2; at t = mRunDelta = v/FRICTION this
			// equals v^2/(2*FRICTION), the exact gap StartAnimation rounded to.
			double d = System.Math.Abs(mStartSpeed) * elapsed - CoverFlowElement.FRICTION * elapsed * elapsed / 2;
			
			if( mStartSpeed < 0.0 )
			{
				d = -d;
			}
			
			mOffset = mStartOffset + d;
			
			if( mIsCircular )
			{
			}
			else
			{
				// Motion started through the slide helpers, jumps included, is not clamped; drag
				// momentum and tap-started motion are clamped to [0, last index].
				if( !mIsSlideAnimation )
				{
					if( mOffset > mNumberOfElements )
					{
						mOffset = mNumberOfElements;
					}
					
					if( mOffset < 0.0 )
					{
						mOffset = 0.0;
					}
				}
			}
			
			// During a jump, frames are drawn with remapped slot contents so the destination's
			// items appear in slots next to the source.
			if( mIsJumpSlide )
			{
				DrawSubElementsWithJump();
			}
			else
			{
				DrawSubElements();
			}
		}
	}
	
	/// <summary>
	/// Rounds the offset to the nearest item and settles it: a jump snaps to its destination (or to
	/// 0 if that is out of range), circular mode wraps past either end, and otherwise the offset is
	/// clamped. It then reports the index through SelectedCoverFlowElementIndex and ReachedToIndex
	/// and redraws. OnBeginDrag and taps call it even when nothing is animating, so these
	/// notifications also fire at the start of every active drag and tap.
	/// </summary>
	public void EndAnimation()
	{
		mIsCoverFlowAnimating = false;
		int mNumberOfElements = (int)GetNumberOfElements() - 1;
		
		mOffset = Math.Floor(mOffset + 0.5f);
		mIsSlideAnimation = false;
		
		if( mIsJumpSlide )
		{
			mOffset = mJumpDestinationIndex;
			
			if( mOffset > mNumberOfElements || mOffset < 0.0 )
			{
				mOffset = 0;
			}
			
			mIsJumpSlide				= false;
			mIsRequiredToJumpLeft		= false;
		}
		else if( mIsCircular )
		{
			if( mOffset > mNumberOfElements )
			{
				mOffset = 0.0;
			}
			
			if( mOffset < 0 )
			{
				mOffset = mNumberOfElements;
			}
		}
		else
		{
			if( mOffset > mNumberOfElements )
			{
				mOffset = mNumberOfElements;
			}
			
			if( mOffset < 0 )
			{
				mOffset = 0.0;
			}
		}
		
		TouchAtIndex( (int)mOffset );
		
		if( mDelegate != null && mActiveState )
		{
			mDelegate.ReachedToIndex((int)mOffset);
		}
		
		DrawSubElements();
	}
	
	/// <summary>
	/// Lays out the visible window: every item is hidden, index-reset to 0 and unscaled, then items
	/// from center - visible to center + visible (clamped to the list) are drawn at relative offset
	/// i - mOffset and shown. E.g. offset 2.6 with one visible per side centers item 3 and draws
	/// items 2, 3 and 4 at -0.6, 0.4 and 1.4.
	/// </summary>
	public void DrawSubElements()
	{
		if( mCoverflowItems != null) 
		{
			int count = mCoverflowItems.Count;
			if ( count > 0 )
			{
				// Total number of elements!
				int i;
				int numControls = (int)GetNumberOfElements();
				
				// Deactivate the game objects
				for( i = 0; i < numControls; i++ ) 
				{
					CoverFlowItem element = mCoverflowItems[ i ];
					
					if( element != null )
					{
						element.gameObject.SetActive( false );
						element.SetIndex( 0.0f );
						element.rectTransform.localScale = Vector3.one;
					}
				}
				
				int centerItemIndex			= (int)Math.Floor( mOffset + 0.5 );
				int leftMostItemIndex	= (int)centerItemIndex - (int)GetVisibleCountOfElementInOneEnd();
				
				if( leftMostItemIndex < 0 )
				{
					leftMostItemIndex = 0;
				}
				
				for( i = leftMostItemIndex; i < centerItemIndex; i++ )
				{
					if( i >= count)
					{
						continue;
					}
					
					CoverFlowItem element = mCoverflowItems[i];
					
					if ( element != null )
					{
						element.drawAtIndexWithOffset(i,(float)(i - mOffset),mRectTransform.rect,GetSubElementSize(),GetGapBetweenSubElements());
						element.gameObject.SetActive(true);
					}
				}
				
				int rightMostItemIndex	= (int)centerItemIndex + (int)GetVisibleCountOfElementInOneEnd();
				
				if( rightMostItemIndex >= numControls )
				{
					rightMostItemIndex = numControls - 1;
				}
				
				// The right half is drawn from its outer edge inward, so the centered item is
				// drawn last.
				for( i = rightMostItemIndex; i >= centerItemIndex; i-- )
				{
					if( i < 0 )
					{
						continue;
					}
					
					CoverFlowItem element = mCoverflowItems[i];
					
					if ( element != null )
					{
						element.drawAtIndexWithOffset(i,(float)(i - mOffset),mRectTransform.rect,GetSubElementSize(),GetGapBetweenSubElements());
						element.gameObject.SetActive(true);
					}
					
					
				}
			}
		}
	}
	
	/// <summary>
	/// Jump variant of DrawSubElements: each visible slot i keeps its position i - mOffset, but the
	/// item drawn there (v2 or v4) is remapped near the jump destination, so a far jump plays as a
	/// short slide.
	/// </summary>
	public void DrawSubElementsWithJump()
	{
		int count =	mCoverflowItems.Count;
		
		if ( count > 0 )
		{
			// Total number of elements!
			int i, mNumberOfElements = (int)GetNumberOfElements();
			
			// Deactivate the game objects
			for( i = 0; i < mNumberOfElements; i++ ) 
			{
				CoverFlowItem element = mCoverflowItems[ i ];
				
				if( element != null )
				{
					element.gameObject.SetActive( false );
					element.SetIndex( 0.0f );
					element.rectTransform.localScale = Vector3.one;
				}
			}
			
			int centerItemIndex			= (int)Math.Floor( mOffset + 0.5 );
			int leftMostItemIndex	= (int)centerItemIndex - (int)GetVisibleCountOfElementInOneEnd();
			
			if( leftMostItemIndex < 0 )
			{
				leftMostItemIndex = 0;
			}
			
			// Left-jump trace with 10 items, source 9 and destination 3: slot 7 (source - 2) shows
			// item 4, slot 6 (source - 3) shows item 3, and slot 5 (source - 4) shows item 2.
			for( i = leftMostItemIndex; i < centerItemIndex; i++ )
			{
				int v2 = i;
				
				if( mIsRequiredToJumpLeft )
				{
					if( i == ( mJumpSourceIndex - 2.0 ) || i == ( mJumpDestinationIndex + 1.0 ) )
					{
						if( i == 1.0 && mJumpDestinationIndex == 0.0 && mJumpSourceIndex == ( mJumpDestinationIndex + 4.0 ) )
						{
							v2 = (int)mJumpDestinationIndex;
						}
						else if( i == ( mJumpSourceIndex - 3.0 ) )
						{
							v2 = (int)mJumpDestinationIndex;
						}
						else if( i == ( mJumpSourceIndex - 4.0 ) )
						{
							v2 = (int)mJumpDestinationIndex - 1;
						}
						else
						{
							v2 = (int)mJumpDestinationIndex + 1;
						}
					}
					else if( i == ( mJumpSourceIndex - 3.0 ) || centerItemIndex == ( mJumpDestinationIndex + 1.0 ) )
					{
						if( i == ( mJumpSourceIndex - 4.0 ) )
						{
							v2 = (int)mJumpDestinationIndex - 1;
						}
						else
						{
							v2 = (int)mJumpDestinationIndex;
						}
					}
					else if( i == ( mJumpSourceIndex - 4.0 ) )
					{
						v2 = (int)mJumpDestinationIndex - 1;
					}
				}
				else if( i > ( mJumpSourceIndex + 1.0 ) )
				{
					v2 = (int)mJumpDestinationIndex - 1;
				}
				
				// A slot is skipped when its remapped item index falls outside the list.
				if( i > count || v2 < 0 || v2 >= count )
				{
					continue;
				}
				
				CoverFlowItem item = mCoverflowItems[v2];
				
				if ( item != null )
				{
					item.drawAtIndexWithOffset(i,(float)(i - mOffset),mRectTransform.rect,GetSubElementSize(),GetGapBetweenSubElements());
					item.gameObject.SetActive(true);
				}
			}
			
			
			// Unlike DrawSubElements, the right edge is not clamped to the list; slots past the
			// end are still drawn when their remapped item exists.
			int rightMostItemIndex	= (int)centerItemIndex + (int)GetVisibleCountOfElementInOneEnd();
			
			i = rightMostItemIndex;
			
			for( ; i >= centerItemIndex; i-- )
			{
				int v4;
				v4 = i;
				
				// Left-jump mapping for the right half: when the centered slot is the destination
				// or one past it, the center and outer slots take the destination, its right
				// neighbour or source - 1, with the 4-to-0 jump as a fixed case; other slots below
				// source - 1 show the destination or destination + 1.
				if( mIsRequiredToJumpLeft )
				{
					if( centerItemIndex == mJumpDestinationIndex + 1.0 && i == rightMostItemIndex )
					{
						if( mJumpDestinationIndex == 0.0 && mJumpSourceIndex == 4.0 )
						{
							v4 = (int)mJumpDestinationIndex + 1;
						}
						else if( i == ( mJumpSourceIndex - 2.0 ) )
						{
							v4 = (int)mJumpDestinationIndex + 1;
						}
						else
						{
							v4 = (int)mJumpSourceIndex - 1;
						}
					}
					else if( centerItemIndex == mJumpDestinationIndex + 1.0 && i == centerItemIndex )
					{
						if( mJumpDestinationIndex == 0.0 && mJumpSourceIndex == 4.0 )
						{
							v4 = (int)mJumpDestinationIndex;
						}
						else if( i == ( mJumpSourceIndex - 3.0 ) )
						{
							v4 = (int)mJumpDestinationIndex;
						}
						else
						{
							v4 = (int)mJumpDestinationIndex + 1;
						}
						
					}
					else if( centerItemIndex == mJumpDestinationIndex && i == rightMostItemIndex )
					{
						v4 = (int)mJumpDestinationIndex + 1;
					}
					else if( centerItemIndex == mJumpDestinationIndex && i == centerItemIndex )
					{
						v4 = (int)mJumpDestinationIndex;
					}
					else if( i < ( mJumpSourceIndex - 2.0 ) )
					{
						v4 = (int)mJumpDestinationIndex;
					}
					else if( i < ( mJumpSourceIndex - 1.0 ) )
					{
						v4 = (int)mJumpDestinationIndex + 1;
					}
				}
				else if( i == ( mJumpSourceIndex + 2.0 ) || i == ( ( (int)mJumpSourceIndex + 2 ) % mNumberOfElements ) )
				{
					v4 = (int)mJumpDestinationIndex - 1;
				}
				else if( i == ( mJumpSourceIndex + 3.0 ) || i == ( ( (int)mJumpSourceIndex + 3 ) % mNumberOfElements ) )
				{
					v4 = (int)mJumpDestinationIndex;
				}
				else if( i == ( mJumpSourceIndex + 4.0 ) || i == ( ( (int)mJumpSourceIndex + 4 ) % mNumberOfElements ) )
				{
					v4 = (int)mJumpDestinationIndex + 1;
				}
				
				if( i < 0 || v4 < 0 || v4 >= count )
				{
					continue;
				}
				
				CoverFlowItem item = mCoverflowItems[ v4 ];
				
				if( item != null )
				{
					item.drawAtIndexWithOffset( i, (float)(i - mOffset), mRectTransform.rect, GetSubElementSize(), GetGapBetweenSubElements() );
					item.gameObject.SetActive( true );
				}
			}
		}
	}
	
	/// Added so that C# can get the NumberOfElements out of the CoverFlowInfo READ ONLY!
	private uint GetNumberOfElements()
	{
		return (uint)mCoverFlowInfo.numberOfElements;
	}
	
	private CSize GetSubElementSize()
	{
		return mCoverFlowInfo.elementSize;
	}
	
	private float GetGapBetweenSubElements()
	{
		return mCoverFlowInfo.gapBetweenElement;
	}
	
	private uint GetVisibleCountOfElementInOneEnd()
	{
		return (uint)mCoverFlowInfo.visibleCountOfElementInOneEnd;
	}
	
	private float GetSubElementScaleValue()
	{
		return mCoverFlowInfo.elementScaleValue;
	}
	
	private float GetSubElementYDisplacementValue()
	{
		return mCoverFlowInfo.elementYDisplacementValue;
	}
	
	private string GetAssetPath( string inAssetPath, int inIndex )
	{
		string filePath;
		filePath = CUtilities.StringByDeletingPathExtenstion( inAssetPath );
		return filePath;
	}
	
	/// <summary>
	/// Destroys each held item's GameObject (Unity completes the destruction after the current
	/// frame's update) and removes it from the list, so the following redraw finds no items.
	/// </summary>
	public void ResetCoverFlow()
	{
		mOffset = 0.0;
		
		// iterate over existing subElements and destroy them
		if( mCoverflowItems != null)
		{
			while( mCoverflowItems.Count > 0 )
			{
				GameObject subElement = mCoverflowItems[0].gameObject;  
				Destroy( subElement, 0.0f );
				mCoverflowItems.RemoveAt( 0 );
			}
		}
		
		DrawSubElements();
	}

	public void SetActiveState( bool inVal )
	{
		mActiveState = inVal;
	}
	
	/// EVENT TRIGGERS
	
	private void SetupEventTriggers()
	{
		// Reuses an existing EventTrigger or adds one, then appends one entry each for BeginDrag,
		// Drag and EndDrag, each casting its event data to PointerEventData.
		mEventTriggers = GetComponent<EventTrigger>();
		
		if( mEventTriggers == null )
		{
			mEventTriggers = gameObject.AddComponent<EventTrigger>();
		}
		
		// OnBeginDrag
		EventTrigger.Entry entry_OnBeginDrag = new EventTrigger.Entry();
		
		entry_OnBeginDrag.eventID = EventTriggerType.BeginDrag;
		
		entry_OnBeginDrag.callback.AddListener( 
			( data ) => 
			{ 
				OnBeginDrag( ( PointerEventData )data ); 
			} 
		);
		
		mEventTriggers.triggers.Add( entry_OnBeginDrag );
		
		
		// OnDrag
		EventTrigger.Entry entry_OnDrag = new EventTrigger.Entry();
		
		entry_OnDrag.eventID = EventTriggerType.Drag;
		
		entry_OnDrag.callback.AddListener( 
			( data ) => 
			{
				OnDrag( ( PointerEventData )data ); 
			} 
		);
		
		mEventTriggers.triggers.Add( entry_OnDrag );
		
		
		// OnEndDrag
		EventTrigger.Entry entry_OnEndDrag = new EventTrigger.Entry();
		
		entry_OnEndDrag.eventID = EventTriggerType.EndDrag;
		
		entry_OnEndDrag.callback.AddListener( 
			( data ) => 
			{ 
				OnEndDrag( ( PointerEventData )data ); 
			} 
		);
		
		mEventTriggers.triggers.Add( entry_OnEndDrag );
	}
	
	/// OnBeginDrag
	public void OnBeginDrag( PointerEventData data )
	{
		if( gameObject.activeSelf && mActiveState == true )
		{
			mIsTouchedDown = true;
			EndAnimation();
			// Maps pointer x to drag units, x * 8 / width - 5; e.g. x 500 on a 1000-wide rect
			// gives -1. The EndAnimation call above makes the offset integral before the drag
			// measures from it.
			mStartPosition	= data.position.x * POSITIONDELTA / mRectTransform.rect.width * 20.0f - 5.0f;
			mStartOffset	= mOffset;
			mTouchFlag		= true;
			mStartTouch.x	= data.position.x * POSITIONDELTA;
			mStartTouch.y	= data.position.y * POSITIONDELTA;
			mStartTime		= CTimeManager.Instance().GetCurrentTime();
			mLastPosition	= mStartPosition;
		}
	}
	
	/// OnDrag
	public void OnDrag( PointerEventData data )
	{
		bool flag = false;
		
		if( mSwipeEnabled && gameObject.activeSelf && mIsTouchedDown == true )
		{
			flag = true;
			CPoint p;
			p.x = data.position.x * POSITIONDELTA;
			p.y = data.position.y * POSITIONDELTA;
			
			// Same mapping as OnBeginDrag; moving left raises the offset by a third of the drag
			// units moved. E.g. from x 500 to 125 on a 1000-wide rect, -1 becomes -4 and the
			// offset grows by 3/3 = 1 item.
			double distanceBetweenExtremeEnds		= data.position.x * CoverFlowElement.POSITIONDELTA / mRectTransform.rect.width * 20.0 - 5.0;
			
			if( mTouchFlag == true )
			{
				int movementOnX	= (int)Math.Abs( p.x - mStartTouch.x );
				int movementOnY	= (int)Math.Abs ( p.y - mStartTouch.y );
				
				// Movement under 3 scaled units on both axes (7.5 pixels) counts as no drag; the
				// first larger move clears mTouchFlag and notifies the delegate once.
				if( movementOnX < 3 && movementOnY < 3 )
				{
					return;
				}
				else
				{
					mTouchFlag = false;
					if( mDelegate != null && mActiveState == true )
					{
						mDelegate.CoverFlowTouchesMoved();
					}
				}
			}
			
			int mNumberOfElements = (int)GetNumberOfElements() - 1;
			mOffset = mStartOffset + ( mStartPosition - distanceBetweenExtremeEnds ) / 3.0;
			
			// Circular mode wraps past either end instead of clamping: beyond the last index goes
			// to 0, and below 0 goes to the last index.
			if( mIsCircular == true )
			{
				if( mOffset > mNumberOfElements )
				{
					mOffset = 0.0;
				}
				
				if( mOffset < 0.0 )
				{
					mOffset = mNumberOfElements;
				}
			}
			else
			{
				if( mOffset > mNumberOfElements)
				{
					mOffset = mNumberOfElements;
				}
				
				if( mOffset < 0.0 )
				{
					mOffset = 0.0;
				}
			}
			
			DrawSubElements();
			
			double currentTime = CTimeManager.Instance().GetCurrentTime();
			
			
			// Restarts the velocity window every 0.2 s, so the release speed reflects recent
			// motion rather than the whole drag.
			if( ( currentTime - mStartTime ) > 0.2 )
			{
				mStartTime = currentTime;
				mLastPosition = distanceBetweenExtremeEnds;
			}
			
		}
	}

	/// OnEndDrag
	public void OnEndDrag( PointerEventData data )
	{
		bool flag = false;
		
		if( gameObject.activeSelf == true && mIsTouchedDown == true && mActiveState == true )
		{
			CPoint p;		
			p.x = data.position.x * POSITIONDELTA;
			p.y = data.position.y * POSITIONDELTA;
			
			double distanceBetweenExtremeEnds = data.position.x * CoverFlowElement.POSITIONDELTA / mRectTransform.rect.width * 20.0 - 5.0;

			// A release that never passed the movement threshold leaves the offset as it is and
			// starts no momentum.
			if( mTouchFlag == true )
			{
			}
			else
			{
				// Commits the drag displacement to the start offset, so StartAnimation projects
				// from the release point.
				mStartOffset	+= (  mStartPosition - distanceBetweenExtremeEnds ) / 3.0;
				mOffset			 = mStartOffset;
				
				double currentTime 			= CTimeManager.Instance().GetCurrentTime();
				// Speed in drag units per second over the latest window, clamped to ±MAXSPEED; its
				// sign follows the offset direction, because leftward movement makes it positive
				// and also raises the offset.
				double slope 				= ( mLastPosition - distanceBetweenExtremeEnds ) / ( currentTime - mStartTime );
				
				if( slope > CoverFlowElement.MAXSPEED )
				{
					slope = CoverFlowElement.MAXSPEED;
				}
				
				if( slope < -CoverFlowElement.MAXSPEED )
				{
					slope = -CoverFlowElement.MAXSPEED;
				}
				
				StartAnimation( slope );
			}
			
			mIsTouchedDown = false;
			flag = true;
		}
	}
	
	/// Event Triggered when CoverFlowItem is taped or clicked.
	public void OnCoverFlowItemTap( float inItemIndex, CoverFlowItem inTappedCoverItem )
	{
		// Finishes any animation, then looks for the tapped item (matched by GetItemIndex) among
		// the visible items from the center leftward, then from the center rightward. A left match
		// starts motion with GetIndex() - 2 and a right match with GetIndex() + 2. When swiping is
		// disabled, the delegate also gets WillStartToMoveToIndex, and any match ends with
		// CoverFlowTouchesEnded.
		if( mActiveState == true )
		{
			mIsTouchedDown	= true; // Kind of Actual start of touch!!
			EndAnimation();
			mStartOffset	= mOffset;
			mTouchFlag		= true;
			mStartTime		= CTimeManager.Instance().GetCurrentTime();
			mLastPosition	= mStartPosition;
			
			if( mTouchFlag == true )
			{
				bool touchFlag = false;
				
				int i;
				int mNumberOfElements	= (int)GetNumberOfElements();
				int centerItemIndex		= (int)Math.Floor( mOffset + 0.5 );
				int leftMostItemIndex	= (int)centerItemIndex - (int)GetVisibleCountOfElementInOneEnd();
				int numOutOfBounds		= 0;
				
				// In circular mode, the part of the window before index 0 is counted, and that
				// many items from the start of the list are searched as well.
				if( leftMostItemIndex < 0 )
				{
					if( mIsCircular == true )
					{
						numOutOfBounds = Math.Abs( leftMostItemIndex );
					}
					
					leftMostItemIndex  	= 0;
				}
				
				CPoint startTouch	= CGeometry.CPointMake( mRectTransform.rect.x, mRectTransform.rect.y );
				
				for( i = centerItemIndex; i >= leftMostItemIndex; i-- )
				{
					CoverFlowItem item = mCoverflowItems[i];
					
					if( item != null && item.GetIndex() != 0.0 )
					{
						if( mSwipeEnabled ) 
						{
							if( item.GetItemIndex() == inTappedCoverItem.GetItemIndex() )
							{
								touchFlag = true;
								StartAnimation( item.GetIndex() - 2.0f );
								break;
							}
						}
						else 
						{
							if( item.GetItemIndex() == inTappedCoverItem.GetItemIndex() )
							{
								touchFlag = true;
								StartAnimation( item.GetIndex() - 2.0f );
								
								if( mDelegate != null )
								{
									mDelegate.WillStartToMoveToIndex((int)item.GetIndex());
								}
								
								break;
							}
						}
					}
				}
				
				if( mIsCircular == true )
				{
					for( i = 0; i < numOutOfBounds; i++ )
					{
						CoverFlowItem item = mCoverflowItems[i];
						
						if( item != null && item.GetIndex() != 0.0 )
						{
							if( mSwipeEnabled ) 
							{
								if( item.GetItemIndex() == inTappedCoverItem.GetItemIndex() )
								{
									touchFlag = true;
									StartAnimation( item.GetIndex() - 2.0f );
									break;
								}
							}
							else 
							{
								if( item.GetItemIndex() == inTappedCoverItem.GetItemIndex() )
								{
									touchFlag = true;
									StartAnimation( item.GetIndex() - 2.0f );
									
									if( mDelegate != null )
									{
										mDelegate.WillStartToMoveToIndex((int)item.GetIndex());
									}
									
									break;
								}
							}
						}
					}
				}
				
				if( touchFlag == false )
				{
					int rightMostItemIndex	= (int)centerItemIndex + (int)GetVisibleCountOfElementInOneEnd();
					
					int numExtraItemsInCoverflow = 0 ;
				
					// In circular mode, window slots past the last item are counted and that many
					// items from the start of the list are searched; e.g. 5 items, center 4 and
					// one visible per side give 5 - 5 + 1 = 1 extra.
					if( rightMostItemIndex >= mNumberOfElements )
					{
						if( mIsCircular == true )
						{
							numExtraItemsInCoverflow = rightMostItemIndex - mNumberOfElements + 1;
						}
						
						rightMostItemIndex = mNumberOfElements - 1;
					}
					
					for( i = centerItemIndex; i <= rightMostItemIndex; i++ )
					{
						CoverFlowItem item = mCoverflowItems[i];
						
						if( item != null && item.GetIndex() != 0.0 )
						{
							if( mSwipeEnabled ) 
							{
								if( item.GetItemIndex() == inTappedCoverItem.GetItemIndex() )
								{
									touchFlag = true;
									StartAnimation( item.GetIndex() + 2.0f );
									break;
								}
							}
							else 
							{
								if( item.GetItemIndex() == inTappedCoverItem.GetItemIndex() )
								{
									touchFlag = true;
									StartAnimation( item.GetIndex() + 2.0f );
									
									if( mDelegate != null )
									{
										mDelegate.WillStartToMoveToIndex((int)item.GetIndex());
									}
									
									break;
								}
							}
						}
					}
					
					if( mIsCircular == true )
					{
						for( i = 0; i < numExtraItemsInCoverflow; i++ )
						{
							CoverFlowItem item = mCoverflowItems[i];
							
							if( item != null && item.GetIndex() != 0.0 )
							{
								if( mSwipeEnabled ) 
								{
									if( item.GetItemIndex() == inTappedCoverItem.GetItemIndex() )
									{
										touchFlag = true;
										StartAnimation( item.GetIndex() + 2.0f );
										break;
									}
								}
								else 
								{
									if( item.GetItemIndex() == inTappedCoverItem.GetItemIndex() )
									{
										touchFlag = true;
										StartAnimation( item.GetIndex() + 2.0f );
										
										if( mDelegate != null )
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
				
				if( touchFlag == true && mDelegate != null && mActiveState == true )
				{
					mDelegate.CoverFlowTouchesEnded();
				}
			}
		}
	}
}

} /// EOF
