/*
 * A scrollable grid list. A delegate supplies the cell size, the row and column counts and one
 * render element per cell. Those elements are laid out inside a container child element, which a
 * dedicated orthographic camera on the "List" layer draws, clipped to the list's touch rect.
 * Dragging shifts the container's frame origin and resists the drag past either edge. Release,
 * cancel, SlideBy and PanContentsBy each compute a remaining distance in mDistance, which the time
 * manager's per-tick UpdateMove decays geometrically. After every move, item visibility is
 * recomputed by rect intersection over a cached index window. Awake must run first: it wires the
 * touch overrides, the update hooks, the container and the camera. On the first render update the
 * data loads lazily, and a settle animation then starts.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Neuron
{
	/// <summary>
	/// Runs in the editor as well as in play mode. A CControlElement is required, and Awake also
	/// expects a CRenderElement on the same GameObject because it dereferences one immediately.
	/// </summary>
	[ExecuteInEditMode ]
	[RequireComponent ( typeof(CControlElement) )]
	public class CListElement : MonoBehaviour
	{
		
		/// <summary>
		/// Looked up in Awake and used everywhere afterwards; its touch rect is the visible
		/// viewport against which the container scrolls and items are clipped.
		/// </summary>
		internal CRenderElement renderElement;
		
		internal CControlElement controlElement;
		
		/// <summary>
		/// Scroll axis. Awake resets a negative serialized value to horizontal, and Init overwrites
		/// it from the binary stream.
		/// </summary>
		[SerializeField]
		protected
		internal
		LISTDIR mListDirection = LISTDIR.eLIST_HORIZONTAL;
		
		/// <summary>
		/// Gap between columns. Awake replaces the value -9999 with ITEM_PADDING, and Init keeps
		/// the current value when the stream holds -1000.
		/// </summary>
		[SerializeField]
		protected
		internal
		int mHorizontalPadding = ITEM_PADDING;
		
		/// <summary>
		/// Gap between rows, with the same -9999 and -1000 handling as the horizontal gap.
		/// </summary>
		[SerializeField]
		protected
		internal
		int mVerticalPadding = ITEM_PADDING;
		
		protected static readonly float FRICTION = 1000f;

		protected static readonly float MAXSPEED = 300f;

		/// <summary>
		/// Default for the inner gaps and for both border paddings set in Awake.
		/// </summary>
		protected static readonly int ITEM_PADDING = 10;

		/// <summary>
		/// Cell of the last tap as (column-or-row x, y) in GetObjectAtIndex terms; (-1,-1) when the
		/// tap hit no item or after RemoveObjectAtIndex.
		/// </summary>
		protected CPoint mCurrentIndex;

		/// <summary>
		/// In both directions x is the number of rows and y the number of columns, as the container
		/// sizing in ReloadData shows; GetObjectAtIndex turns a cell into a flat child index from
		/// these counts.
		/// </summary>
		protected CPoint mItemOrder;

		/// <summary>
		/// Size of one cell, taken from the delegate on each ReloadData and used for layout and for
		/// the drag resistance factor.
		/// </summary>
		protected CSize mItemSize;

		/// <summary>
		/// Only set through SetDelegate; while null, ReloadData clears the list but lays nothing
		/// out.
		/// </summary>
		private CListElementDelegate mListElmtDelegate;

		/// <summary>
		/// Created in Awake on a fresh GameObject. Every item becomes its child, so its frame
		/// origin is the scroll offset.
		/// </summary>
		private CRenderElement mContainerElement;

		/// <summary>
		/// Margin between the container edge and the first and last cells, added on both sides of
		/// the container size.
		/// </summary>
		protected int mHorizontalBorderPadding;
		protected int mVerticalBorderPadding;

		/// <summary>
		/// When false, drags still classify the gesture and cancel item touches but leave the
		/// container where it is.
		/// </summary>
		protected bool mCanScroll;

		protected GameObject mListCamera = null;

		/// <summary>
		/// Set by reloads and by scale changes; LateUpdate recomputes the list camera and clears
		/// it.
		/// </summary>
		protected bool mUpdateListCamPos;

		/// <summary>
		/// False until the first UpdateGameObejctComponentsEnd. While it is false and auto-load is
		/// on, each begin hook calls ReloadData.
		/// </summary>
		private bool mDataLoaded = false;

		private bool mAutoLoad = true;

		/// <summary>
		/// Set once a single move event exceeds 3 units along the scroll axis. It turns the release
		/// into a fling or settle instead of a tap.
		/// </summary>
		private bool mIsTouchMoved = false;

		/// <summary>
		/// Marks small or cross-axis moves; a release without a drag then fires the scroll-end
		/// callback once.
		/// </summary>
		private bool mIsJustMoved = false;

		/// <summary>
		/// One-shot callback from PanContentsBy, fired and cleared by EndAnimation. A new touch or
		/// a reload drops it without firing.
		/// </summary>
		private CSelector mPanEndSelector = null;

		/// <summary>
		/// Fired with this list by EndAnimation, by a non-animated reload and by a release that
		/// followed only small moves.
		/// </summary>
		private CSelectorWithParam mScrollEndSelector = null;

		/// <summary>
		/// Step applied to the container origin on the next animation tick; it is recomputed each
		/// tick as a fraction of mDistance.
		/// </summary>
		private float mRunDelta = 0f;

		/// <summary>
		/// Time of the last touch sample. A release less than 0.2 s later counts as a fling.
		/// </summary>
		private double mStartTime = 0;

		/// <summary>
		/// Remaining container offset along the scroll axis that the animation still has to cover.
		/// </summary>
		private CPoint mDistance;

		/// <summary>
		/// Previous move point, so each move event applies only its own delta; reset to (0,0) on
		/// release.
		/// </summary>
		private CPoint mPrevPoint;

		/// <summary>
		/// Point where the touch began; on a tap it selects the item that was pressed.
		/// </summary>
		private CPoint mStartPoint;

		/// <summary>
		/// Touch sample refreshed at most every 0.2 s while dragging; the fling length is the gap
		/// between it and the release point.
		/// </summary>
		private CPoint mLastPos;

		/// <summary>
		/// True for a fling that stays within bounds. Each tick then moves 10% of the remaining
		/// distance instead of 30%, so the glide lasts longer.
		/// </summary>
		private bool mIsMoving = false;

		/// <summary>
		/// Gates UpdateMove; EndAnimation only fires its callbacks when this is true.
		/// </summary>
		private bool mIsAnimating = false;

		private Vector2 mMainCameraScale;

		/// <summary>
		/// Flat child index where the last visible run started; the next full visibility scan
		/// begins one row or column before it.
		/// </summary>
		protected int mVisibilityCheckLowerIndex = 0;
		protected int mVisibilityCheckUpperIndex = 0;

		public CListElement ()
		{
		}

		/// <summary>
		/// Builds the whole runtime structure. It routes the render element's touch handlers to
		/// this class, hooks the begin and end render updates, creates the container and the list
		/// camera, and registers UpdateMove with the time manager. ListContainer and ListCamera
		/// children that already exist are reused, so repeated Awake calls in edit mode don't
		/// duplicate them.
		/// </summary>
		private void Awake ()
		{
			this.renderElement = base.GetComponent<CRenderElement> ();
			this.controlElement = base.GetComponent<CControlElement> ();
			this.renderElement.mElementType = ElementType.ListElement;
			this.mListElmtDelegate = null;
			this.mCurrentIndex = new CPoint (0, 0);
			this.mItemOrder = new CPoint (0, 0);
			this.mDataLoaded = false;
			this.mAutoLoad = true;
			this.mItemSize = new CSize (0, 0);
			this.mPrevPoint = new CPoint (0, 0);
			this.mStartPoint = new CPoint (0, 0);
			this.mIsTouchMoved = false;
			this.mIsJustMoved = false;
			this.mHorizontalBorderPadding = (int)ITEM_PADDING;
			this.mVerticalBorderPadding = (int)ITEM_PADDING;
			this.mStartTime = 0;
			this.mIsAnimating = false;
			this.mIsMoving = false;
			this.mCanScroll = true;
			this.mRunDelta = 0;
			mPanEndSelector = null;
			mScrollEndSelector = null;

			// Guards against bad serialized direction values.
			if ((int)mListDirection < 0) {
				mListDirection = LISTDIR.eLIST_HORIZONTAL;
			}
			if (mVerticalPadding == -9999) {
				mVerticalPadding = ITEM_PADDING;
			}
			if (mHorizontalPadding == -9999) {
				mHorizontalPadding = ITEM_PADDING;
			}
			this.renderElement.SetName("CListElement");
			this.renderElement.mElementType = ElementType.ListElement;
			
			// The begin hook loads the data lazily; the end hook updates the camera and starts the
			// first settle.
			renderElement.m_UpdateComponentBegin += new ElementUpdateDelegate( UpdateGameObejctComponentsBegin);
			renderElement.m_UpdateComponentEnd += new ElementUpdateDelegate( UpdateGameObejctComponentsEnd);
			
			// Overrides replace the render element's own touch handling; each handler here
			// forwards to the container's overrides itself.
			this.renderElement.m_TouchesBeganOverride = new TouchHandlerOverride ( touchesBegan );
			this.renderElement.m_TouchesEndedOverride = new TouchHandlerOverride ( touchesEnded );
			this.renderElement.m_TouchesMovedOverride = new TouchHandlerOverride ( touchesMoved );
			this.renderElement.m_TouchesCancelledOverride = new TouchHandlerOverride ( touchesCancelled );
			this.mContainerElement = new GameObject ().AddComponent<CRenderElement> ();
			

			controlElement.SetIsActive ( true );
			
			// AddChild must come before the re-parenting below, which moves the parent transform
			// that AddChild gave the container (not the container itself) under ListContainer.
			renderElement.AddChild ( mContainerElement, false );
			
			// Per-tick callback that drives the scroll animation through UpdateMove.
			CTimeManager.Instance().SetUpdateDelegate(UpdateMove);
			
			GameObject containerParent = null;
			Transform containerParentTrans = gameObject.transform.Find("ListContainer");
			if(containerParentTrans == null)
			{
				containerParent = new GameObject("ListContainer");
				containerParent.transform.parent = renderElement.gameObject.transform; 
				containerParent.transform.localPosition = Vector3.zero;
			}
			else
			{
				containerParent = containerParentTrans.gameObject;
			}
			
			GameObject container = mContainerElement.gameObject;
			// Only the list camera renders this layer; items get the same layer recursively
			// through SetLayerMask when they are added.
			container.layer = LayerMask.NameToLayer("List");
			container.name = "Container";
			container.transform.parent.transform.parent = containerParent.transform;

			mListCamera = null;
			Transform listCameraTrans = gameObject.transform.Find("ListCamera");
			if(listCameraTrans == null)
			{
				mListCamera = new GameObject("ListCamera");
				mListCamera.layer = LayerMask.NameToLayer("List");
				mListCamera.AddComponent<Camera>();

			}
			else
			{
				this.mListCamera = listCameraTrans.gameObject;
			}
			
			Camera camera = mListCamera.GetComponent<Camera>();
			// Depth-only clear and depth 1 let the list draw over depth-0 cameras. The culling
			// mask holds just the "List" layer bit, for example 1<<8 = 256 if that layer is 8.
			camera.orthographic = true;
			camera.clearFlags = CameraClearFlags.Depth;
			camera.depth = 1;
			camera.cullingMask = 1 << LayerMask.NameToLayer("List");
			camera.enabled = true;
			camera.farClipPlane = 100000;
			mListCamera.transform.parent = renderElement.gameObject.transform;
			mUpdateListCamPos = true;

			this.mVisibilityCheckLowerIndex = this.mVisibilityCheckUpperIndex = 0;
		}
		
		public LISTDIR ListDirection
		{
			set
			{
				this.mListDirection = value;
			}
			get
			{
				return this.mListDirection;
			}
		}

		/// <summary>
		/// Skips Release when the container no longer has a parent element, which is the state
		/// RemoveListElements leaves.
		/// </summary>
		public void OnDestroy()
		{
			this.mIsAnimating = false;
			if (this.mContainerElement != null && this.mContainerElement.m_ParentElement != null) 
			{
				this.mContainerElement.Release ();
			}
			if (this.mListCamera != null) 
			{
				GameObject.Destroy(this.mListCamera);
			}
		}
		
		public void Start()
		{
		}
		
		public int GetCurrentVisibilityLowerIndex
		{
			get { return mVisibilityCheckLowerIndex;}
		}
		public int GetCurrentVisibilityUpperIndex
		{
			get { return mVisibilityCheckUpperIndex;}
		}
		#region render/update
		/// <summary>
		/// Recursively puts an item and all its descendants on the "List" layer so that only the
		/// list camera draws them.
		/// </summary>
		private void SetLayerMask(Transform transfrm)
		{
			transfrm.gameObject.layer = LayerMask.NameToLayer("List");
			for(int i = 0; i < transfrm.childCount; i++)
			{
				Transform child= transfrm.GetChild(i);
				SetLayerMask(child);
			}
		}
		/// <summary>
		/// Fits the list camera's viewport to the list frame or, with isTouchRect, to the touch
		/// rect shifted by the main camera's local position. It then rebuilds the projection so
		/// that world (0,0) maps to the viewport's top-left corner, with y increasing downward: the
		/// translations -1 and 1 go in m03 and m13, and m11 is negated.
		/// </summary>
		private void UpdateCamera(bool isTouchRect = false)
		{
			GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
			
			if(null != mainCamera)
			{
				Camera camera = mainCamera.GetComponent<Camera>();
				Matrix4x4 projMatrix = camera.projectionMatrix;
				CRect camFrame = renderElement.GetFrame();
				if(isTouchRect)
				{
					CRect touchRect = renderElement.GetTouchRect();
					touchRect.origin.x -= mainCamera.transform.localPosition.x;
					touchRect.origin.y -= mainCamera.transform.localPosition.y;
					camFrame = touchRect;
				}
				
				Camera listRectCamera = mListCamera.GetComponent<Camera>();
				listRectCamera.ResetProjectionMatrix();
				listRectCamera.rect = GetCameraViewRect(camFrame, projMatrix );
				//Because the perspective of 3D world, we have to transform cameara's size/position from 2D to 3D world concept.
				listRectCamera.orthographicSize = listRectCamera.rect.height * Mathf.Abs(projMatrix.inverse.m11);
				
				Matrix4x4 listProjMatrix = listRectCamera.projectionMatrix;
				listProjMatrix.m03 = -1;
				listProjMatrix.m13 = 1;
				
				//invert 
				listProjMatrix.m11 = -listProjMatrix.m11;
				// Leaves the previous projection in place when this one is degenerate (infinite
				// m00, for example with a zero orthographic size).
				if(listProjMatrix.m00 != float.PositiveInfinity)
				{
					listRectCamera.projectionMatrix = listProjMatrix;
					
				}
			}
		}
		
		/// <summary>
		/// Converts a frame into normalized viewport coordinates. It treats |inverse m00|*2 and
		/// |inverse m11|*2 as the main camera's visible width and height, and flips y because
		/// frames grow downward while viewport y grows upward. Example: with height 768 and a frame
		/// at y=100, height 200, yMin=(768-300)/768≈0.609 and height≈0.26.
		/// </summary>
		private Rect GetCameraViewRect(CRect camFrame, Matrix4x4 projMatrix)
		{
			Rect projRect = new Rect(0.0f,0.0f,1.0f,1.0f);
			float viewportWidthInvert = Mathf.Abs(projMatrix.inverse.m00) * 2;
			float viewportHeightInvert = Mathf.Abs(projMatrix.inverse.m11) * 2;
			
			projRect.xMin = camFrame.origin.x / viewportWidthInvert;
			projRect.width = camFrame.size.width / viewportWidthInvert;
			projRect.yMin = ((viewportHeightInvert - (camFrame.origin.y + camFrame.size.height)) / viewportHeightInvert);
			projRect.height = camFrame.size.height / viewportHeightInvert;	
			
			return projRect;
		}
		
		
		/// <summary>
		/// Runs at the start of each render update; it reloads only until the first end hook marks
		/// the data as loaded.
		/// </summary>
		protected internal void UpdateGameObejctComponentsBegin()
		{
			if(!mDataLoaded && mAutoLoad)
			{
				ReloadData();
			}
		}
		
		/// <summary>
		/// On the first pass after loading, it marks the data loaded and starts a settle animation
		/// with mLastPos equal to the touch point, so the fling distance is zero and only edge
		/// correction or no motion results. On every pass it then flags a scale change when the
		/// lossy x scale leaves 0.99–1.01.
		/// </summary>
		protected internal void UpdateGameObejctComponentsEnd()
		{
			//Update Camera
			UpdateCamera(true);
			
			//Start touch moving animation
			if(!mDataLoaded)
			{
				mDataLoaded = true;
				renderElement.SetIsDirty(true);
				mContainerElement.SetIsDirty(true);
				
				if(!mIsAnimating)
				{
					mStartTime = CTimeManager.Instance().GetCurrentTime();
					mLastPos = renderElement.GetTouchRect().origin;
					CPoint inTouchPoint = mLastPos;
					CheckContainerVisibility(inTouchPoint);
					StartAnimation();
				}
			}
			Vector3 scale = gameObject.transform.lossyScale;
			renderElement.m_FinalScaleValue = CGeometry.CPointMake(scale.x, scale.y);
		
			if(renderElement.m_FinalScaleValue.x < 0.99f || renderElement.m_FinalScaleValue.x > 1.01f)
			{
				renderElement.mAnyChanges |= Changes.Scale;
				renderElement.SetIsDirty(true);
			}
			
		}
		/// <summary>
		/// Recomputes the list camera while the list is scaled or after a reload. The camera is
		/// parked 10000 units back along local z, well inside its 100000 far plane, so all items
		/// lie in front of it.
		/// </summary>
		private void LateUpdate()
		{
			if(renderElement.m_FinalScaleValue.x < 0.99f || renderElement.m_FinalScaleValue.x > 1.01f)
			{
				mUpdateListCamPos = true;
			}
			if(mUpdateListCamPos)
			{
				UpdateCamera(true);
				mListCamera.transform.localPosition = Vector3.back * 10000;
				mUpdateListCamPos = false;
			}
			
	
		}
		
		#endregion
		#region listElement data set
		
		/// <summary>
		/// Reads this element's record after the render element's own: three Int32 values for
		/// direction, horizontal gap and vertical gap, in that order. The value -1000 keeps the
		/// current setting, and the direction falls back to horizontal.
		/// </summary>
		public void Init(BinaryReader reader, CRenderScene inScene, ElementType elementType = ElementType.ListElement, bool shouldReadClass = true)
		{
			renderElement.Init(reader, inScene,ElementType.ListElement,shouldReadClass);
			this.mListDirection = LISTDIR.eLIST_HORIZONTAL;
			
			int val =  reader.ReadInt32();
			
			if(val != -1000)
			{	
				this.mListDirection = (LISTDIR)val;
			}
			val =  reader.ReadInt32();
			
			if(val != -1000)
			{	
				mHorizontalPadding = val;
			}
			val = reader.ReadInt32();
			if(val != -1000)
			{
				this.mVerticalPadding = val;
			}
		}
		/// <summary>
		/// Rebuilds the list from the delegate. It ends any animation (firing its callbacks),
		/// removes all items, sizes and centers the container, then adds one item per cell. Each
		/// container side is 2*border + n*cell + (n-1)*gap; with border 10, 3 columns of 100 and
		/// gap 10 the width is 20+300+20=340.
		/// </summary>
		public void ReloadData(bool shouldRearrangeAnimate = false, float inItemMoveSpeed = 500 , bool fadeInAnimate = false, float inFadeDuration = 0.3f)
		{
			mPanEndSelector = null;
			this.mVisibilityCheckLowerIndex = this.mVisibilityCheckUpperIndex = 0;
			EndAnimation();
			RemoveAllObjects();
			renderElement.SetIsDirty(true);
			mUpdateListCamPos = true;
			
			if(null != mListElmtDelegate)
			{
				mItemSize = mListElmtDelegate.ListElementItemSize(this);
				mItemOrder = mListElmtDelegate.ListElementItemOrder(this);
				
				mContainerElement.SetColor(CGeometry.CRectMake(0,0,0,0));
				
				CRect touchRect = renderElement.GetTouchRect();
				
				// Horizontal lists start at x=0 and are centered vertically in the frame; vertical
				// lists start at y=0 and are centered horizontally.
				if(this.mListDirection == LISTDIR.eLIST_HORIZONTAL)
				{
					touchRect.size.width = (float)(mHorizontalBorderPadding * 2) + (mItemOrder.y * mItemSize.width) + ((mItemOrder.y - 1)*mHorizontalPadding);
					touchRect.size.height = (float)(mVerticalBorderPadding * 2) + (mItemOrder.x * mItemSize.height) + ((mItemOrder.x - 1)*mVerticalPadding);
					touchRect.origin.x = 0f;
					touchRect.origin.y = (renderElement.m_Frame.size.height - touchRect.size.height) / 2;
				}
				else if(this.mListDirection == LISTDIR.eLIST_VERTICAL)
				{
					touchRect.size.width = (float)(mHorizontalBorderPadding  * 2) + (mItemOrder.y * mItemSize.width) + ((mItemOrder.y - 1)*mHorizontalPadding);
					touchRect.size.height = (float)(mVerticalBorderPadding * 2) + (mItemOrder.x * mItemSize.height) + ((mItemOrder.x - 1)*mVerticalPadding);
					touchRect.origin.x = (renderElement.m_Frame.size.width - touchRect.size.width) / 2;
					touchRect.origin.y = 0f;
				}
				mContainerElement.SetFrame(touchRect, false);
				mContainerElement.UpdatePosition();
				
				mContainerElement.UpdateScale();
				if(!shouldRearrangeAnimate)
				{
					renderElement.UpdatePosition();
					renderElement.UpdateScale();
				}
				
				CPoint renderPosition = CGeometry.CPointMake(mHorizontalBorderPadding, mVerticalBorderPadding);
				
				// Horizontal lists add items column by column (the row index j runs fastest);
				// vertical lists add them row by row. This order fixes the flat indices that
				// GetObjectAtIndex assumes. A null item leaves its cell empty but adds no child,
				// so later children sit one slot earlier in the child list than their cell.
				if(this.mListDirection == LISTDIR.eLIST_HORIZONTAL)
				{
					for(int i = 0; i <  mItemOrder.y; i++)
					{
						renderPosition.y = mVerticalBorderPadding;
						for(int j = 0; j < mItemOrder.x; j++)
						{
							CRenderElement listItem = mListElmtDelegate.ListElementItemAtIndex( this, j, i );
							if(listItem != null)
							{
								SetLayerMask(listItem.gameObject.transform);
								mContainerElement.AddChild(listItem, false);
								
								CRect frame = listItem.GetFrame();
								frame.origin = renderPosition;
								listItem.SetFrame(frame, false);
								listItem.Release();
								if( !shouldRearrangeAnimate )
								{
									CheckVisibility(listItem);
								}
							}
							
							
							renderPosition.y += mItemSize.height + mVerticalPadding;
						}
						
						// When animating the rearrangement, x is not advanced, so every column is
						// placed on the first column. RearrangeItems then animates the visible
						// items out to their real cells.
						if(!shouldRearrangeAnimate)
						{
							renderPosition.x += mItemSize.width + mHorizontalPadding;
						}
					}
				}
				else
				{
					for(int i = 0; i < mItemOrder.x; i++)
					{
						renderPosition.x = mHorizontalBorderPadding;
						for(int j = 0; j < mItemOrder.y; j++)
						{
							CRenderElement listItem = mListElmtDelegate.ListElementItemAtIndex( this, i, j );
							if(listItem != null)
							{
								SetLayerMask(listItem.gameObject.transform);
								mContainerElement.AddChild(listItem, false);
								
								
								CRect frame = listItem.GetFrame();
								frame.origin = renderPosition;
								listItem.SetFrame(frame, false);	
								listItem.Release();
								if( !shouldRearrangeAnimate )
								{
									CheckVisibility(listItem);
									if(listItem.IsVisible())
									{
										// Vertical lists record the last row that holds a visible
										// item.
										mVisibilityCheckUpperIndex = i;
									}
								}
								
							}
							
							renderPosition.x += mItemSize.width + mHorizontalPadding;
						}
						
						// Same stacking for vertical lists: when animating, every row is placed on
						// the first row.
						if(!shouldRearrangeAnimate)
						{
							renderPosition.y += mItemSize.height + mVerticalPadding;
						}
					}
				}
			
				if(shouldRearrangeAnimate)
				{
					RearrangeItems( shouldRearrangeAnimate, inItemMoveSpeed, fadeInAnimate, inFadeDuration);
				}
				else
				{
					if(mScrollEndSelector != null)
					{
						mScrollEndSelector(this);

					}
				}
			}
		}
		/// <summary>
		/// Recomputes every cell position with the same formula ReloadData uses and looks up each
		/// item by cell. A visible item whose position changed is put back at its old origin and
		/// given an eased move whose duration is distance divided by speed (250 units at 500 → 0.5
		/// s). Items that are not visible jump straight to their cells.
		/// </summary>
		public void RearrangeItems( bool shouldAnimate, float inItemMoveSpeed , bool fadeInAnimate, float inFadeDuration)
		{
			CPoint renderPosition = CGeometry.CPointMake(mHorizontalBorderPadding, mVerticalBorderPadding);
			renderElement.UpdatePosition();
			renderElement.UpdateScale();
			
			if(mListDirection == LISTDIR.eLIST_HORIZONTAL)
			{
				for(int i = 0; i <  mItemOrder.y; i++)
				{
					renderPosition.y = mVerticalBorderPadding;
					for(int j = 0; j < mItemOrder.x; j++)
					{
						CRenderElement listItem = GetObjectAtIndex(j , i);

						if( null != listItem )
						{
							CRect frame;
							CRect prevFrame = listItem.GetFrame();
							frame = prevFrame;
							frame.origin = renderPosition;
							listItem.SetFrame( frame, false);
							// Visibility is judged at the destination before any animation starts,
							// so items that will end up off-screen are not animated.
							CheckVisibility(listItem);
							if(shouldAnimate && !CGeometry.CPointEqualToPoint(prevFrame.origin, renderPosition) && listItem.IsVisible())
							{
								listItem.SetFrame(prevFrame, false);
								CMoveAnimation anim = new CMoveAnimation();
								float duration = (CGeometry.CDistanceBetweenPoints(prevFrame.origin, renderPosition) / inItemMoveSpeed);
								anim.Init( duration , renderPosition);
								
								CEaseBase ease = new CEaseCubicInOut();
								anim.SetEase(ease);
								anim.SetAnimationDidEndSelector(MoveDidEnd);
								
								listItem.AddAnimation(anim);
							}
							// Fades start one fade duration apart per column (per row for vertical
							// lists). With 0.3 s, column 2 starts fading after 0.6 s; the item
							// stays at alpha 0 until then.
							if(fadeInAnimate)
							{
								if(listItem.IsVisible())
								{
									AnimData data = new AnimData();
									data.mDuration = inFadeDuration;
									data.mPoint = CGeometry.CPointMake(j, i);
									
									float delay = inFadeDuration * i;
									listItem.SetAlpha(0);
									CTimeManager.Instance().PerformSelectorOnObjectAfterDelayWithObject(new CSelectorWithParam(DoFadeInElement), this , delay , data);
								}
							}
						}
						
						renderPosition.y += mItemSize.height + mVerticalPadding;
					}
					renderPosition.x += mItemSize.width + mHorizontalPadding;
				}
			}
			else
			{
				for(int i = 0; i < mItemOrder.x; i++)
				{
					renderPosition.x = mHorizontalBorderPadding;
					for(int j = 0; j < mItemOrder.y; j++)
					{
						CRenderElement listItem = GetObjectAtIndex(i , j);
	
						if( null != listItem )
						{
							CRect frame;
							CRect prevFrame = listItem.GetFrame();
							frame = prevFrame;
							frame.origin = renderPosition;
							listItem.SetFrame( frame, false);
							CheckVisibility(listItem);
							
							if(shouldAnimate && !CGeometry.CPointEqualToPoint(prevFrame.origin, renderPosition) && listItem.IsVisible())
							{
								listItem.SetFrame(prevFrame, false);
								CMoveAnimation anim = new CMoveAnimation();
								float duration = (CGeometry.CDistanceBetweenPoints(prevFrame.origin, renderPosition) / inItemMoveSpeed);
								anim.Init( duration , renderPosition);
								
								CEaseBase ease = new CEaseCubicInOut();
								anim.SetEase(ease);
								anim.SetAnimationDidEndSelector(MoveDidEnd);
								
								listItem.AddAnimation(anim);
							}
							if(fadeInAnimate)
							{
								
								if(listItem.IsVisible())
								{
									AnimData data = new AnimData();
									data.mDuration = inFadeDuration;
									data.mPoint = CGeometry.CPointMake(i,j);
									
									
									float delay = inFadeDuration * i;
									listItem.SetAlpha(0);
									CTimeManager.Instance().PerformSelectorOnObjectAfterDelayWithObject(new CSelectorWithParam(DoFadeInElement), this , delay , data);
								}
							}
						}
						
						renderPosition.x += mItemSize.width + mHorizontalPadding;
					}
					renderPosition.y += mItemSize.height + mVerticalPadding;
				}
			}
		}
		
		/// <summary>
		/// Full scan over all items, using the cached index window.
		/// </summary>
		public void CheckVisibility()
		{
			CheckVisibility(null);
		}
		/// <summary>
		/// Evaluates one item. The item is first forced visible (and started if needed) so its
		/// begin update, scale and position refresh give a current touch rect. The result of the
		/// intersection with the list's touch rect is then stored as its visibility.
		/// </summary>
		public void CheckVisibility( CRenderElement inEle )
		{
			CRect touchRect = renderElement.GetTouchRect();
			if( null != inEle )
			{
				inEle.SetIsVisible(true);
				if(!inEle.mIsStarted)
				{
					inEle.Start();	
				}
				inEle.UpdateGameObejctComponentsBegin();
				inEle.UpdateScale();
				inEle.UpdatePosition();
				CRect eleRect = inEle.GetTouchRect();
				
				bool isVisible = CGeometry.CRectIntersectsRect(touchRect, eleRect);
				
				inEle.SetIsVisible(isVisible);
				inEle.UpdateScale();
				inEle.UpdatePosition();
			}
			else
			{
				
				
				// Scan that starts one column (horizontal) or one row (vertical) before the cached
				// lower index. Example: with 3 rows and lower index 9 it starts at 6. Items before
				// the start, or after the loop breaks, keep their previous visibility flags.
				List<CRenderElement> elements = mContainerElement.GetSubElements();

				int start = 0;
				if(mListDirection == LISTDIR.eLIST_HORIZONTAL)
				{
					start = mVisibilityCheckLowerIndex - (int)mItemOrder.x;
				}
				else
				{
					start = mVisibilityCheckLowerIndex - (int)mItemOrder.y;
				}
				if(start < 0)
				{
					start = 0;
				}
				bool shouldCalcLower = false;
				for( int index = start; index < elements.Count ; index++)
				{
					CRenderElement element = elements[index];
					if(element != null)
					{
						element.SetIsVisible( true );
						element.UpdateScale();
						element.UpdatePosition();
						
						
						CRect eleRect = element.GetTouchRect();
						
						bool isVisible = CGeometry.CRectIntersectsRect(touchRect, eleRect);
						
						element.SetIsVisible(isVisible);
						
						element.UpdateScale();
						element.UpdatePosition();
						if(isVisible && !shouldCalcLower)
						{
							// Earlier items may also be visible, so the scan runs again from the first item.
							if(index == start && start > 0)
							{
								start = 0;
								index = -1;
								continue;
							}
							shouldCalcLower = true;
							mVisibilityCheckLowerIndex = index;
						}
						
						// After the visible run, the scan stops at the first invisible item that
						// begins a new column or row, and that index becomes the upper bound.
						if(!isVisible && shouldCalcLower)
						{
							int mod = 0;
							if(mListDirection == LISTDIR.eLIST_HORIZONTAL)
							{
								mod = index % (int)mItemOrder.x;

							}
							else if(mListDirection == LISTDIR.eLIST_VERTICAL)
							{
								mod = index % (int)mItemOrder.y;
							}
							
							if(mod == 0)
							{
								mVisibilityCheckUpperIndex = index;
								break;
							}
						}
					}
					// Nothing visible from start onward, so the visible range lies before it.
					if(!shouldCalcLower && index == elements.Count - 1 && start > 0)
					{
						start = 0;
						index = -1;
					}
				}
				
				// Visible items that reach the end of the list without an invisible boundary make
				// the upper bound the item count.
				if(shouldCalcLower && mVisibilityCheckUpperIndex == 0)
				{
					mVisibilityCheckUpperIndex = elements.Count;
				}
			}
		}
		/// <summary>
		/// Gets the current index.
		/// </summary>
		/// <returns>
		/// The current index.
		/// </returns>
		public CPoint GetCurrentIndex()
		{
			return mCurrentIndex;
		}
		
		#endregion
		#region  getter / setter
		
		public CListElementDelegate GetDelegate()
		{
			return this.mListElmtDelegate;
		}
		
		public LISTDIR GetListDirection()
		{
			return mListDirection;
		}
		public int GetHorizontalPadding()
		{
			return mHorizontalPadding;
		}
		public int GetVerticalPadding()
		{
			return mVerticalPadding;
		}
		public CPoint GetItemOrder()
		{
			return mItemOrder;
		}
		public CSize GetItemSize()
		{
			return mItemSize;
		}
		public int GetHorizontalBorderPadding()
		{
			return mHorizontalBorderPadding;
		}
		public int GetVerticalBorderPadding()
		{
			return mVerticalBorderPadding;
		}
		public bool IsAutoLoad()
		{
			return mAutoLoad;
		}
		public bool CanScroll()
		{
			return mCanScroll;
		}
		public void SetHorizontalPadding(int inValue)
		{
			mHorizontalPadding = inValue;
		}
		public void SetVerticalPadding(int inValue)
		{
			mVerticalPadding = inValue;
		}
		
		public void SetHorizontalBorderPadding(int inValue)
		{
			mHorizontalBorderPadding = inValue;
		}
		public void SetVerticalBorderPadding(int inValue)
		{
			mVerticalBorderPadding = inValue;
		}
		
		/// <summary>
		/// Removes every item from the container but leaves the counts, size and visibility window
		/// unchanged.
		/// </summary>
		public void RemoveAllObjects()
		{
			mContainerElement.RemoveAllChilds(false);
		}
		
		/// <summary>
		/// The `as` cast turns any object that is not a CListElementDelegate into null, which
		/// disables layout.
		/// </summary>
		public void SetDelegate(object inDelegate)
		{
			mListElmtDelegate = inDelegate as CListElementDelegate;
		}
		#endregion
		
		/// <summary>
		/// Maps a cell to a flat child index. Horizontal lists use rows*inY + inX (with 3 rows,
		/// cell (1,2) → 7); vertical lists use columns*inX + inY. An index out of range returns
		/// null.
		/// </summary>
		public CRenderElement GetObjectAtIndex(int inX, int inY)
		{
			CRenderElement returnVal = null;
			int index = -1;
			if(mListDirection == LISTDIR.eLIST_HORIZONTAL)
			{
				index = (int)mItemOrder.x * inY + inX;
			}
			else
			{
				index = (int)mItemOrder.y * inX + inY;
			}
			if(index >= 0 && mContainerElement.GetSubElements().Count > index )
			{
				returnVal = mContainerElement.GetSubElements()[index];	
			}
			
			return returnVal;
		}
		/// <summary>
		/// Removes one item, then recomputes the number of columns (horizontal) or rows (vertical)
		/// from the remaining count. For example, 7 items over 3 rows give ceil(7/3)=3 columns. The
		/// cleared selection is followed by a rearrangement without fading.
		/// </summary>
		public void RemoveObjectAtIndex(int inX, int inY, bool shouldRearrangeAnimate = false, float inItemMoveSpeed = 500.0f)
		{
			CRenderElement listItem = GetObjectAtIndex(inX , inY);
			if(null != listItem)
			{
				listItem.RemoveFromParent();
			}
			int count = mContainerElement.GetSubElements().Count;
			if(mListDirection == LISTDIR.eLIST_HORIZONTAL)
			{
				mItemOrder.y = (float)Mathf.Ceil((float)((float)count / mItemOrder.x));
			}
			else if(mListDirection == LISTDIR.eLIST_VERTICAL)
			{
				mItemOrder.x = (float)Mathf.Ceil((float)((float)count / mItemOrder.y));
			}
			
			mCurrentIndex = CGeometry.CPointMake(-1, -1);
			RearrangeItems(shouldRearrangeAnimate, inItemMoveSpeed, false, 0.3f);
		}
		/// <summary>
		/// Clearing the container's parent reference makes OnDestroy skip the container Release;
		/// the items are released over time by the coroutine.
		/// </summary>
		public void RemoveListElements()
		{
			mContainerElement.m_ParentElement = null;
			CCoroutineCreator.Instance().MakeCoroutine(RemoveListItemsGradually());
		}

		/// <summary>
		/// Waits 0.3 s, then releases the container's items 5 ms apart, iterating the list obtained
		/// at the start.
		/// </summary>
		IEnumerator RemoveListItemsGradually()
		{
			List<CRenderElement>  elements = mContainerElement.GetSubElements();
			yield return new WaitForSeconds(0.3f);
			for( int i = 0 ; i < elements.Count ; i++)
			{
				elements[i].Release();
				yield return new WaitForSeconds(0.005f);
			}
			yield return null;
		}
		
		#region touch related
		
		/// <summary>
		/// Claims the touch only when the list is active and visible and the can-handle override
		/// exists and accepts it. It seeds the move, sample and tap points and forwards the begin
		/// to the items. A running scroll stops where it is, but its pan callback is dropped before
		/// EndAnimation runs, so only the scroll-end callback fires.
		/// </summary>
		public bool touchesBegan(List<CTouch> touches, CEvent event1)
		{
			bool ret = false;
			if(controlElement.isActive && renderElement.m_IsVisible && null != renderElement.m_CanHandleTouchBegninOverride && renderElement.m_CanHandleTouchBegninOverride(touches, event1))
			{
				this.mLastPos = this.mPrevPoint = this.mStartPoint =  touches[0].currentPoint;
				
				ret = true;
				this.controlElement.isTouchedDown = true;
				this.mIsTouchMoved = false;
				this.mIsJustMoved = false;
				
				mContainerElement.m_TouchesBeganOverride( touches, event1);
				
				mStartTime = CTimeManager.Instance().GetCurrentTime();
				mPanEndSelector = null;
				//Just Pause animation if is animating
				if(mIsAnimating)
				{
					EndAnimation();
				}
			}
			
			return ret;
		}
		
		/// <summary>
		/// Handles drag steps only while the touch is down and inside the touch rect; moves outside
		/// the rect are ignored and don't update mPrevPoint. Each step is divided by the scale to
		/// get container units. It is also damped when the container has passed an edge or is
		/// narrower than the view, so the drag meets growing resistance.
		/// </summary>
		public bool touchesMoved(List<CTouch> touches, CEvent event1)
		{
			bool ret = false;
			
			if(controlElement.isActive && renderElement.m_IsVisible && this.controlElement.isTouchedDown)
			{
				CRect touchRect = renderElement.GetTouchRect();
				if(CGeometry.CRectContainsPoint( touchRect,  touches[0].currentPoint))
				{
					
					CPoint nextPoint = touches[0].currentPoint;
					
					//if mCanScroll is TRUE, move the container
					if(mCanScroll)
					{
						CRect containerFrame = mContainerElement.GetFrame();
						
						
						if(mListDirection == LISTDIR.eLIST_HORIZONTAL)
						{
							float divBy = 1.0f;
							float distance = (nextPoint.x - mPrevPoint.x) * (1.0f/renderElement.m_FinalScaleValue.x);
							
							// Example of the resistance with scale 1, item width 100 and view
							// width 400: limitAlpha=0.25. With the origin at 40 and a rightward
							// drag, divBy=(1-40/400)*0.25=0.225, so a 10-unit drag moves the
							// container 2.25.
							float limitAlpha =  renderElement.m_FinalScaleValue.x * ((float)mItemSize.width / (float)touchRect.size.width);
							if(distance > 0 && containerFrame.origin.x > 0)
							{
								divBy = (float)(1.0f - containerFrame.origin.x / touchRect.size.width) * limitAlpha;
								
							}
							else if(distance < 0 && ((containerFrame.origin.x + containerFrame.size.width) * renderElement.m_FinalScaleValue.x ) <= touchRect.size.width && containerFrame.size.width * renderElement.m_FinalScaleValue.x >= touchRect.size.width )
							{
								divBy = (float)(1.0f - (touchRect.size.width - (containerFrame.origin.x + containerFrame.size.width)*renderElement.m_FinalScaleValue.x ) / touchRect.size.width) * limitAlpha;
							}
							else if(distance < 0 && containerFrame.size.width * renderElement.m_FinalScaleValue.x < touchRect.size.width )
							{
								divBy = (float)(1.0f - (touchRect.size.width - (containerFrame.size.width - containerFrame.origin.x)*renderElement.m_FinalScaleValue.x ) / touchRect.size.width) * limitAlpha;
							}
							containerFrame.origin.x += distance*divBy;
							// Each drag step recenters the cross axis.
							containerFrame.origin.y = (renderElement.m_Frame.size.height - containerFrame.size.height) / 2;
							
						}
						else
						{
							float divBy = 1.0f;
							float distance = (nextPoint.y - mPrevPoint.y) * (1.0f/renderElement.m_FinalScaleValue.y);
							
							float limitAlpha =  renderElement.m_FinalScaleValue.y * (mItemSize.height / touchRect.size.height);
							
							if(distance > 0 && containerFrame.origin.y > 0)
							{
								divBy = (float)(1.0f - containerFrame.origin.y / touchRect.size.height) * limitAlpha;
								
							}
							else if(distance < 0 && ((containerFrame.origin.y + containerFrame.size.height ) * renderElement.m_FinalScaleValue.y ) <= touchRect.size.height && containerFrame.size.height * renderElement.m_FinalScaleValue.y >= touchRect.size.height )
							{
								divBy = (float)(1.0f - (touchRect.size.height - (containerFrame.origin.y + containerFrame.size.height)*renderElement.m_FinalScaleValue.y ) / touchRect.size.height ) * limitAlpha;
							}
							else if(distance < 0 && containerFrame.size.height * renderElement.m_FinalScaleValue.y < touchRect.size.height )
							{
								divBy = (float)(1.0f - (touchRect.size.height - (containerFrame.size.height - containerFrame.origin.y)*renderElement.m_FinalScaleValue.y) / touchRect.size.height) * limitAlpha;
							}
							
							containerFrame.origin.y += distance*divBy;
							containerFrame.origin.x = (renderElement.m_Frame.size.width - containerFrame.size.width) / 2;
						}
						
						mContainerElement.SetFrame(containerFrame, false);
						CheckVisibility();
					}

					//Set touch status as moving if moved over 3 pixels
					int distancePrevX = (int)Mathf.Abs( nextPoint.x - mPrevPoint.x);
					int distancePrevY = (int)Mathf.Abs( nextPoint.y - mPrevPoint.y);
					
					// Only the first move event over 3 units along the scroll axis marks a real
					// drag, and it cancels the items' touch so no tap fires. Cross-axis jumps over
					// 3 units also cancel the item touches but count only as small moves. Each
					// test uses the delta of this event alone, not the total since touch-down.
					if((mListDirection == LISTDIR.eLIST_HORIZONTAL && distancePrevX > 3 || (mListDirection == LISTDIR.eLIST_VERTICAL && distancePrevY > 3)) && !mIsTouchMoved)
					{
						mIsTouchMoved = true;
						mContainerElement.m_TouchesCancelledOverride(touches, event1);
					}
					else if((mListDirection == LISTDIR.eLIST_HORIZONTAL && distancePrevY > 3 || (mListDirection == LISTDIR.eLIST_VERTICAL && distancePrevX > 3)) && !mIsTouchMoved)
					{
						mContainerElement.m_TouchesCancelledOverride(touches, event1);
						mIsJustMoved = true;
					}
					else
					{
						mIsJustMoved = true;
					}
					
					mPrevPoint = nextPoint;
					
					//if touch status is moving, update last position after 0.2 sec
					if(mIsTouchMoved)
					{
						double currentTime = CTimeManager.Instance().GetCurrentTime();
						if(currentTime -  mStartTime > 0.2f)
						{
							mStartTime = currentTime;
							mLastPos = nextPoint;
						}
					}
			
					
					ret = true;
				}
			}
			
			return ret;
		}
		
		/// <summary>
		/// A release without a drag is a tap when it lands inside the touch rect. The tap cell
		/// comes from the first visible item containing the start point, the ended event goes to
		/// the items, and mOnTouchEnded fires. A release outside the rect cancels the items' touch
		/// instead. A release after a drag starts the settle or fling.
		/// </summary>
		public bool touchesEnded(List<CTouch> touches, CEvent event1)
		{
			bool ret = false;
			if(controlElement.isActive && renderElement.m_IsVisible)
			{
				if(this.controlElement.isTouchedDown)
				{
					mPrevPoint = new CPoint(0,0);
					CPoint endPoint = touches[0].currentPoint;
					
					
					if(!mIsTouchMoved)
					{
						CRect touchRect = renderElement.GetTouchRect();
						if(CGeometry.CRectContainsPoint( touchRect, endPoint ))
						{
							int startIndex = -1;
							List<CRenderElement> elements = mContainerElement.GetSubElements();
							for(int index = 0; index < elements.Count; index++)
							{
								CRenderElement element = elements[index];
								
								if(element.IsVisible())
								{
									CRect elementTouchRect = element.GetTouchRect();
									if(CGeometry.CRectContainsPoint( elementTouchRect, mStartPoint ) ) 
									{
										startIndex = index;
										break;
									}
									
								}
							}
							int xChangedMod = 0;
							int yChangedMod = 0;
							CPoint changedPoint = CGeometry.CPointMake(-1, -1);
							if(startIndex >= 0)
							{
								if(mListDirection == LISTDIR.eLIST_HORIZONTAL)
								{
									// Turns the flat index back into a cell; with 3 rows, index 7
									// gives column floor(7/3)=2 and row 1, so the cell is (1,2)
									// and GetObjectAtIndex maps it back to 7.
									yChangedMod = Mathf.FloorToInt(startIndex / mItemOrder.x);
									xChangedMod = (int)(startIndex % mItemOrder.x);				
									if( xChangedMod < mItemOrder.x && startIndex >= 0 && mContainerElement.GetSubElements().Count > startIndex)
									{
										changedPoint = CGeometry.CPointMake(xChangedMod, yChangedMod);
									}
								}
								else if(mListDirection == LISTDIR.eLIST_VERTICAL)
								{
									xChangedMod = Mathf.FloorToInt(startIndex / mItemOrder.y);
									yChangedMod = (int)(startIndex % mItemOrder.y);
									if( yChangedMod < mItemOrder.y && startIndex >= 0 && mContainerElement.GetSubElements().Count > startIndex)
									{
										changedPoint = CGeometry.CPointMake(xChangedMod, yChangedMod);
									}
								}
							}
							
							mCurrentIndex = changedPoint;

							mContainerElement.m_TouchesEndedOverride(touches, event1);
							if(controlElement.mOnTouchEnded != null)
							{
								controlElement.mOnTouchEnded(controlElement);
							}
						}
						else
						{
							mContainerElement.m_TouchesCancelledOverride(touches, event1);
						}
						
						if(mIsJustMoved)
						{
							mIsJustMoved = false;
							if(mScrollEndSelector != null)
							{
								mScrollEndSelector(this);
							}
						}
					}
					else
					{
						//call deceration :
						CheckContainerVisibility(endPoint);
						StartAnimation();
					}
					
					ret = true;
				}
				// Reset whenever the list is active and visible, including the case where no touch
				// was down.
				this.controlElement.isTouchedDown = false;
				this.mIsTouchMoved = false;
			}
			
			return ret;
		}
		
		/// <summary>
		/// A cancelled drag settles exactly like a release. The cancel always reaches the items,
		/// and their result is returned.
		/// </summary>
		public bool touchesCancelled(List<CTouch> touches, CEvent event1)
		{
			if(this.mIsTouchMoved)
			{
				CPoint endPoint = touches[0].currentPoint;
				
				CheckContainerVisibility(endPoint);
				StartAnimation();					
				this.controlElement.isTouchedDown = false;
				this.mIsTouchMoved = false;
			}
			return this.mContainerElement.m_TouchesCancelledOverride(touches, event1);
		}
		
		/// <summary>
		/// Sets mDistance to the offset that brings the container back in bounds. A container past
		/// the start edge, or narrower than the view, returns to origin 0. A far edge inside the
		/// view aligns with the view's edge. Otherwise a release within 0.2 s of the last sample
		/// flings twice the sampled motion, clamped to the same bounds. An older release leaves
		/// mDistance at zero.
		/// </summary>
		public void CheckContainerVisibility(CPoint inTouchPoint)
		{
			CRect touchRect = renderElement.GetTouchRect();
			CPoint endPoint = inTouchPoint;
			CRect containerFrame = mContainerElement.GetFrame();
			
			mDistance = CGeometry.CPointMake(0,0);
			
			if(mListDirection == LISTDIR.eLIST_HORIZONTAL)
			{
				if(containerFrame.origin.x > 0 )
				{
					mDistance.x = -containerFrame.origin.x;
				}
				
				else if( ((containerFrame.origin.x + containerFrame.size.width) * renderElement.m_FinalScaleValue.x) <= touchRect.size.width && containerFrame.size.width * renderElement.m_FinalScaleValue.x >= touchRect.size.width )
				{
					mDistance.x = (touchRect.size.width - (containerFrame.origin.x + containerFrame.size.width)*renderElement.m_FinalScaleValue.x) * (1.0f/renderElement.m_FinalScaleValue.x);
					
				}
				else if( containerFrame.size.width * renderElement.m_FinalScaleValue.x < touchRect.size.width)
				{
					mDistance.x = -containerFrame.origin.x;
					
				}
				else
				{
					double currentTime = CTimeManager.Instance().GetCurrentTime();
					
					double elapsed = currentTime - mStartTime;
					
					if( elapsed < 0.2 )
					{
						//Do deceration
						float distance = mLastPos.x - endPoint.x;
						
						// Fling example: sample at x=300 and release at 220 give mDistance +160,
						// so the content keeps moving the way the finger went.
						mDistance.x = -(distance * 2);
						
						// check boundary case
						if(containerFrame.origin.x + mDistance.x > 0)
						{
							mDistance.x += -(containerFrame.origin.x + mDistance.x);
						}
						else if( ((containerFrame.origin.x + containerFrame.size.width) * renderElement.m_FinalScaleValue.x)+ mDistance.x <= touchRect.size.width)
						{
							mDistance.x +=  (touchRect.size.width - (containerFrame.origin.x + containerFrame.size.width + mDistance.x)*renderElement.m_FinalScaleValue.x) * (1.0f/renderElement.m_FinalScaleValue.x);
						}
						else 
						{
							//Start moving animation
							mIsMoving = true;
						}
					}
					
				}
			}
			else
			{

				if(containerFrame.origin.y > 0 )
				{
					mDistance.y = -containerFrame.origin.y;
					
				}
				else if( ((containerFrame.origin.y + containerFrame.size.height ) * renderElement.m_FinalScaleValue.y )<= touchRect.size.height && containerFrame.size.height * renderElement.m_FinalScaleValue.y >= touchRect.size.height )
				{
					mDistance.y = (touchRect.size.height - (containerFrame.origin.y + containerFrame.size.height)*renderElement.m_FinalScaleValue.y ) * (1.0f/renderElement.m_FinalScaleValue.y);
					
				}
				else if( containerFrame.size.height * renderElement.m_FinalScaleValue.y < touchRect.size.height )
				{
					mDistance.y = -containerFrame.origin.y;
					
				}
				else
				{
					
					double currentTime = CTimeManager.Instance().GetCurrentTime();
					
					double elapsed = currentTime - mStartTime;
					
					if( elapsed < 0.2 )
					{
						//Do deceration
						float distance = mLastPos.y - endPoint.y;
						
						mDistance.y = -(distance * 2);
						
						// check boundary case
						if(containerFrame.origin.y + mDistance.y > 0)
						{
							mDistance.y += -(containerFrame.origin.y + mDistance.y);
						}
						else if( ((containerFrame.origin.y + containerFrame.size.height ) * renderElement.m_FinalScaleValue.y) + mDistance.y <= touchRect.size.height)
						{
							mDistance.y +=  (touchRect.size.height - (containerFrame.origin.y + containerFrame.size.height + mDistance.y)*renderElement.m_FinalScaleValue.y ) * (1.0f/renderElement.m_FinalScaleValue.y);
						}
						else 
						{
							//Start moving animation
							mIsMoving = true;
						}
						
					}
					
				}
			}
		}
		
		/// <summary>
		/// Moves the container by the offset at once along the scroll axis, then settles from
		/// there. mLastPos is the touch-rect origin and the end point is that origin plus the
		/// offset, so an in-bounds slide of 50 adds a further fling of 100, subject to clamping.
		/// </summary>
		public void SlideBy(int inX, int inY)
		{
			mStartTime = CTimeManager.Instance().GetCurrentTime();
			mLastPos = renderElement.GetTouchRect().origin;
			CPoint endPoint = CGeometry.CPointMake(mLastPos.x + inX, mLastPos.y +inY);
			CRect containerFrame = mContainerElement.GetFrame();
			
			if(mListDirection == LISTDIR.eLIST_HORIZONTAL)
			{
				containerFrame.origin.x += inX;
				containerFrame.origin.y = (renderElement.m_Frame.size.height -containerFrame.size.height)/2;
			}
			else
			{
				containerFrame.origin.x = (renderElement.m_Frame.size.width - containerFrame.size.width)/2;
				containerFrame.origin.y += inY;
			}
			mContainerElement.SetFrame(containerFrame, false);
			CheckContainerVisibility(endPoint);
			StartAnimation();
		}
		
		/// <summary>
		/// Targets a position as a percentage of the scrollable range. The interpolation includes
		/// the current origin in both bounds, so the final origin is -(content size - frame
		/// size)*percent. Example: content 1000, frame 400, 50% → origin -300. The range uses the
		/// frame, not the touch rect.
		/// </summary>
		public void PanContentsBy( float inPercent , bool shouldAnimate, CSelector inSelector = null)
		{
			mPanEndSelector = inSelector;
			CRect containerRect = mContainerElement.GetFrame();
			CRect touchRect = renderElement.GetFrame();

			if(mListDirection == LISTDIR.eLIST_HORIZONTAL)
			{
				float upperBound = containerRect.origin.x + containerRect.size.width - touchRect.size.width;
				
				float lowerBound = containerRect.origin.x;
				
				float xpos = (upperBound) * (inPercent / 100.0f) + (lowerBound) * ((100.0f-inPercent)/100.0f);
				
				mDistance.x = -xpos;
				mDistance.y = 0;
				
			}
			else
			{
				
				float upperBound = containerRect.origin.y + containerRect.size.height - touchRect.size.height;
				
				float lowerBound = containerRect.origin.y;
				
				float ypos = (upperBound) * (inPercent / 100.0f) + (lowerBound) * ((100.0f-inPercent)/100.0f);
				
				mDistance.x = 0;
				mDistance.y = -ypos;
				
			}
			if(shouldAnimate)
			{
				StartAnimation();
			}
			else
			{
				// The jump is immediate. mIsAnimating is set just so EndAnimation fires the pan
				// and scroll callbacks.
				containerRect.origin.x += mDistance.x;
				containerRect.origin.y += mDistance.y;
				mContainerElement.SetFrame(containerRect, false);
				CheckVisibility();
				mIsAnimating = true;
				EndAnimation();
			}
		}
		public void SetScrollDelegate(CSelectorWithParam inSelector)
		{
			mScrollEndSelector = inSelector;
		}

		/// <summary>
		/// Scheduled by RearrangeItems. It looks the item up by cell when it fires, so whatever
		/// occupies that cell then (or nothing) is faded to alpha 1.
		/// </summary>
		public void DoFadeInElement( object inObj )
		{
			AnimData data = inObj as AnimData;
			if(data != null)
			{
				CRenderElement renderElement = GetObjectAtIndex((int)data.mPoint.x, (int)data.mPoint.y);
				if( null != renderElement )
				{
					CFadeAnimation anim = new CFadeAnimation();
					anim.Init(data.mDuration, 1.0f);
					CEaseBase ease = new CEaseCubicInOut();
					anim.SetEase(ease);
					renderElement.AddAnimation(anim);
					
				}
			}
		}
		#endregion extension
		
		#region animation

		/// <summary>
		/// Rechecks an item's visibility once its move animation reaches the final position.
		/// </summary>
		public void MoveDidEnd(CAnimation inObj)
		{
			CAnimation anim  = inObj as CAnimation;
			CRenderElement container = anim.GetAnimationReceiver();
			CheckVisibility(container);
		}
		
		/// <summary>
		/// Each tick applies the pending step, subtracts it from the remaining distance, and sets
		/// the next step to 30% of what is left (10% while flinging); the elapsed argument is not
		/// used, so the speed follows the tick rate. Example: with 100 to go, the steps are 30, 21,
		/// 14.7 and so on, and the animation ends once a step falls below 0.01.
		/// </summary>
		public void UpdateAnimationAtTime(double elapsed)
		{
			CRect containerFrame = mContainerElement.GetFrame();
			if(mListDirection == LISTDIR.eLIST_HORIZONTAL)
			{
				containerFrame.origin.x += mRunDelta;
				mDistance.x -= mRunDelta;
				mRunDelta = mIsMoving ? mDistance.x - mDistance.x * 0.9f : mDistance.x - mDistance.x * 0.7f;
				
			}
			else
			{
				containerFrame.origin.y += mRunDelta;
				mDistance.y -= mRunDelta;
				mRunDelta = mIsMoving ? mDistance.y - mDistance.y * 0.9f : mDistance.y - mDistance.y * 0.7f;
				
			}
			mContainerElement.SetFrame(containerFrame, false);
			CheckVisibility();
			
			if( Mathf.Abs(mRunDelta) < 0.01f  )
			{
				EndAnimation();
			}
		}
		
		/// <summary>
		/// Acts only while animating. It fires the pan callback once and clears it, and fires the
		/// scroll-end callback every time; any tiny leftover distance is not applied.
		/// </summary>
		public void EndAnimation()
		{
			if(mIsAnimating)
			{
				mIsAnimating = false;
				mIsMoving = false;
				if(mPanEndSelector != null)
				{
					mPanEndSelector();
					mPanEndSelector = null;
				}
				if(mScrollEndSelector != null)
				{
					mScrollEndSelector(this);
				}

			}
		}
		/// <summary>
		/// Sets the first step from mDistance, using 10% when CheckContainerVisibility flagged a
		/// fling and 30% otherwise. A zero distance gives a zero step, so the next tick ends the
		/// animation and fires the callbacks.
		/// </summary>
		public void StartAnimation()
		{
			if(mListDirection == LISTDIR.eLIST_HORIZONTAL)
			{
				mRunDelta = mIsMoving ?mDistance.x - mDistance.x * 0.9f : mDistance.x - mDistance.x * 0.7f;
				
			}
			else
			{
				mRunDelta = mIsMoving ?mDistance.y - mDistance.y * 0.9f : mDistance.y - mDistance.y * 0.7f;
			}
			mIsAnimating = true;
		}
		
		/// <summary>
		/// Registered with the time manager in Awake; it advances the scroll only while an
		/// animation is active.
		/// </summary>
		public void UpdateMove(double inVal)
		{
			if(mIsAnimating)
			{
				UpdateAnimationAtTime(inVal);
			}
		}

		#endregion
		
		/// <summary>
		/// With auto-load off, the begin hook never reloads, so ReloadData must be called
		/// explicitly.
		/// </summary>
		public void SetAutoLoad(bool inVal)
		{
			mAutoLoad = inVal;
		}
		public void SetCanScroll( bool inVal )
		{
			mCanScroll = inVal;
		}

		/// <summary>
		/// Hides or shows the whole list by toggling both the camera object and the container; the
		/// camera created or found in Awake must still exist.
		/// </summary>
		public void SetListEnable(bool enable)
		{
			mListCamera.SetActive(enable);
			mContainerElement.SetActive(enable);
		}
	}
}
