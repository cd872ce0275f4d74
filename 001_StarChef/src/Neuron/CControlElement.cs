/*
 * Turns a CRenderElement into a touchable control. Awake installs this component's touch methods
 * as the render element's touch overrides, and Init reads the active flag after the render
 * element's own data and wires the scene's begin and end handlers. Each touch phase is offered
 * first to sub-elements, walked from last to first, and this control's own callbacks fire only
 * when none of them handles it. The pressed and active flags choose the graphic the render element
 * shows. An optional alpha check limits touch-begin to opaque pixels, using a bitmap sampled
 * lazily from a rendered copy of the element.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;

namespace Neuron
{	
	[ExecuteInEditMode]
	[RequireComponent(typeof(CRenderElement))]
	public class CControlElement : MonoBehaviour
	{	
		/// <summary>
		/// The index of the graphic for each state, as ChangeGraphicsIndex picks it.
		/// </summary>
		public enum eControlType
		{
			normal = 0,
			pressed = 1,
			disable = 2
		}

		/// <summary>
		/// Handlers receive the control itself, not the touches.
		/// </summary>
		public delegate void TouchHandler(CControlElement inElement);
		
		public CRenderElement renderElement;
		[SerializeField]
		protected internal bool isActive = true;
		protected internal bool isTouchedDown;
		protected internal bool isPressedState;
		protected internal bool mNeedsAlphaCheck;
		protected internal bool[] mOpaqueValues;
		/// <summary>
		/// Divisor for the resolution of the sampled touch bitmap; Awake sets it to 20.
		/// </summary>
		protected internal int mAlphaCheckScale;
		protected internal CSize mOpaqueTextureSize;
		
		protected internal TouchHandler mOnTouchBegin;
		protected internal TouchHandler mOnTouchMoved;
		protected internal TouchHandler mOnTouchEnded;
		protected internal TouchHandler mOnTouchCanceled;
		
		/// <summary>
		/// Awake points this at SetPressedState, and every touch method changes the pressed state
		/// through it, so replacing it changes how pressing is shown.
		/// </summary>
		protected internal PressedStateOverride m_PressedStateOverride;
		
		public CControlElement()
		{
		}
		
		private void Awake()
		{
			renderElement = GetComponent<CRenderElement>();
			isTouchedDown = false;
			isPressedState = false;
			mNeedsAlphaCheck = false;
			mOpaqueValues = null;
			mAlphaCheckScale = 20;
			mOpaqueTextureSize = CGeometry.CSizeMake(0, 0);
			
			mOnTouchBegin = null;
			mOnTouchEnded = null;
			mOnTouchMoved = null;
			mOnTouchCanceled = null;
			
			renderElement.SetName( "CControlElement" );
			
			renderElement.m_TouchesBeganOverride = touchesBegan;
			renderElement.m_TouchesEndedOverride = touchesEnded;
			renderElement.m_TouchesMovedOverride = touchesMoved;
			renderElement.m_TouchesCancelledOverride = touchesCancelled;
			
			m_PressedStateOverride = SetPressedState;
		}
		
		/// <summary>
		/// The boolean must be read after the render element's data, in the stream's order. A
		/// non-null scene replaces any begin or end handler set earlier, since AddTarget keeps one
		/// handler per type.
		/// </summary>
		public void Init(BinaryReader reader, CRenderScene inScene, ElementType elementType = ElementType.RenderElement, bool shouldReadClass = true)
		{
			renderElement.Init(reader, inScene, elementType, shouldReadClass);
			isActive = reader.ReadBoolean();
			
			if (inScene != null) {
				AddTarget(inScene.HandleTouchBeginEvent, CTouchEventType.CTouchBegin);
				AddTarget(inScene.HandleTouchEndEvent, CTouchEventType.CTouchEnd);
			}
		}
		
		public void Start()
		{
			enabled = false;
		}
		
		/// <summary>
		/// Inactive outranks pressed. Inactive picks index 2 only with at least three graphics, and
		/// pressed picks 1 only with at least two; otherwise the current index stays, so an
		/// inactive control with two graphics keeps showing whatever it showed.
		/// </summary>
		public void ChangeGraphicsIndex()
		{
			int newIndex = renderElement.m_CurrentGraphicsIndex;
			if (!isActive) {
				if (renderElement.m_Graphics.Count > 2) {
					newIndex = 2;
				}
			} else if (isPressedState) {
				if (renderElement.m_Graphics.Count > 1) {
					newIndex = 1;
				}
			} else {
				newIndex = 0;
			}
			renderElement.SetCurrentGraphicsIndex(newIndex);
		}
		
		public void SetTouchedDown(bool inVal)
		{
			isTouchedDown = inVal;
		}
		
		public void SetIsActive(bool inIsActive)
		{
			// Covers calls made while renderElement is still unset, such as before Awake has run.
			if (renderElement == null) {renderElement = GetComponent<CRenderElement>();}
			
			renderElement.SetIsDirty(true);
			isActive = inIsActive;
			ChangeGraphicsIndex();
		}
		
		public bool GetIsActive()
		{
			return isActive;
		}
		
		public bool IsTouchedDown()
		{
			return isTouchedDown;
		}
		
		/// <summary>
		/// The graphic is re-picked only on a real change, but the element is marked dirty on every
		/// call.
		/// </summary>
		public void SetPressedState(bool inVal)
		{
			if (isPressedState != inVal) {
				isPressedState = inVal;
				ChangeGraphicsIndex();
			}
			
			renderElement.SetIsDirty(true);
		}
		
		public bool IsPressedState()
		{
			return isPressedState;
		}
		
		/// <summary>
		/// Assignment replaces any earlier handler of that type rather than adding to it; unknown
		/// types are ignored.
		/// </summary>
		public void AddTarget(TouchHandler inTouchHandler, CTouchEventType inType)
		{
			switch (inType)
			{
				case CTouchEventType.CTouchBegin:
				{
					mOnTouchBegin = inTouchHandler;
					break;
				}
				case CTouchEventType.CTouchDrag:
				{
					mOnTouchMoved = inTouchHandler;
					break;
				}
				case CTouchEventType.CTouchEnd:
				{
					mOnTouchEnded = inTouchHandler;
					break;
				}
				case CTouchEventType.CTouchCancelled:
				{
					mOnTouchCanceled = inTouchHandler;
					break;
				}
				default:
					break;
			}
		}

		public void RemoveEvent(CTouchEventType inType)
		{
			switch (inType)
			{
				case CTouchEventType.CTouchBegin:
				{
					mOnTouchBegin = null;
					break;
				}
				case CTouchEventType.CTouchDrag:
				{
					mOnTouchMoved = null;
					break;
				}
				case CTouchEventType.CTouchEnd:
				{
					mOnTouchEnded = null;
					break;
				}
				case CTouchEventType.CTouchCancelled:
				{
					mOnTouchCanceled = null;
					break;
				}
				default:
					break;
			}
		}

		public void RemoveAllEvents()
		{
			mOnTouchBegin = null;
			mOnTouchEnded = null;
			mOnTouchMoved = null;
			mOnTouchCanceled = null;
		}
		
		public bool touchesBegan(List<CTouch> inTouches, CEvent inEvent)
		{
			// Cleared first so the return value reflects only this touch.
			renderElement.m_IsTouchBeginHandled = false;
			
			// IsOpaqueAt comes last, so the bitmap is built only after the cheaper checks pass.
			if( isActive && renderElement.m_IsVisible && renderElement.m_CanHandleTouchBegninOverride(inTouches, inEvent) && IsOpaqueAt(inTouches))
			{
				SetTouchedDown(true);
				m_PressedStateOverride(true);
				
				// The control goes pressed before sub-elements are asked, so it stays pressed even
				// when one of them takes the touch. The first sub-element that returns true stops
				// the walk.
				List<CRenderElement> subElements = renderElement.GetSubElements();
				for (int i = subElements.Count - 1; i >= 0; i--)
				{
					CRenderElement element = subElements[i];
					if (element != null && element.m_CanHandleTouchBegninOverride != null && element.m_CanHandleTouchBegninOverride(inTouches, inEvent) && 
						element.m_TouchesBeganOverride != null) {
						renderElement.m_IsTouchBeginHandled = element.m_TouchesBeganOverride(inTouches, inEvent);
						if (renderElement.m_IsTouchBeginHandled) {
							break;
						}
					}
				}
				
				// Begin touch not handled by a sub element -- so let's handle it!
				if( !renderElement.m_IsTouchBeginHandled ) {
					// The control claims the touch even when no begin handler is set.
					renderElement.m_IsTouchBeginHandled = true;
				 	
					if (mOnTouchBegin != null) { 
						mOnTouchBegin(this);
					}
				}
			}
			
			return renderElement.m_IsTouchBeginHandled;
		}
		
		public bool touchesEnded(List<CTouch> inTouches, CEvent inEvent)
		{
			bool didEnd = false;
			// Only a touch that began on this control ends it; the pressed state is cleared before
			// sub-elements are offered the end.
			if( isActive && renderElement.m_IsVisible && IsTouchedDown())
			{
				SetTouchedDown(false);
				m_PressedStateOverride(false);
				
				List<CRenderElement> subElements = renderElement.GetSubElements();
				for (int i = subElements.Count - 1; i >= 0; i--)
				{
					CRenderElement element = subElements[i];
					if (element.m_TouchesEndedOverride != null) {
						didEnd = element.m_TouchesEndedOverride(inTouches, inEvent);
						if (didEnd) {
							break;
						}
					}
				}
				
				if (didEnd == false) {
					// Only the first touch is tested; releasing outside the touch rect leaves the
					// end unhandled and skips the handler.
					if (CGeometry.CRectContainsPoint(renderElement.GetTouchRect(), inTouches[0].currentPoint) && mOnTouchEnded != null) {
						mOnTouchEnded(this);
						didEnd = true;
					}
				}
			} 
			else if(IsTouchedDown())
			{
				SetTouchedDown(false);
				m_PressedStateOverride(false);
			}
			return didEnd;
		}
		
		public bool touchesMoved(List<CTouch> inTouches, CEvent inEvent)
		{
			bool didMove = false;
			if( isActive && renderElement.m_IsVisible && IsTouchedDown())
			{
				List<CRenderElement> subElements = renderElement.GetSubElements();
				for (int i = subElements.Count - 1; i >= 0; i--)
				{
					CRenderElement element = subElements[i];
					if (element.m_TouchesMovedOverride != null) {
						didMove = element.m_TouchesMovedOverride(inTouches, inEvent);
						if (didMove) {
							break;
						}
					}		
				}

				// When no sub-element takes the move, the pressed state is reasserted; the move
				// counts as handled only if a move handler exists.
				if (!didMove) {
					if (mOnTouchMoved != null) {
						mOnTouchMoved(this);
						didMove = true;
					}
					m_PressedStateOverride(true);
				}
			}
			
			return didMove;
		}
		
		public bool touchesCancelled(List<CTouch> inTouches, CEvent inEvent)
		{
			if( isActive && renderElement.m_IsVisible && IsTouchedDown())
			{
				// The cancel handler runs before the state is cleared, so it can still see the
				// control as touched down.
				if (mOnTouchCanceled != null) { 
					mOnTouchCanceled(this);
				}
				SetTouchedDown(false);
				m_PressedStateOverride(false);
			}
			else if(IsTouchedDown())
			{
				SetTouchedDown(false);
				m_PressedStateOverride(false);
				}
			// The render element's own cancel result is returned in every branch.
			return renderElement.touchesCancelled(inTouches, inEvent);
		}

		public void SetCheckForAlpha(bool inVal)
		{
			mNeedsAlphaCheck = inVal;
		}
		
		public bool IsCheckingAlpha()
		{
			return mNeedsAlphaCheck;
		}
		
		public void SetAlphaCheckScale(int inVal)
		{
			mAlphaCheckScale = inVal;
		}
		
		private void GenerateOpaqueValues()
		{
			CRect touchRect = renderElement.GetTouchRect();
			CRect frame = renderElement.GetFrame();
			CPoint param_result = renderElement.GetScaleValue();
			CRenderElement parentElement = renderElement.m_ParentElement;
			
			// Detaching from the parent, resetting scale to 1 and moving the frame to the origin
			// renders the element alone at its own size; all three are restored afterwards and
			// UpdateElement reapplies them.
			renderElement.m_ParentElement = null;
			renderElement.SetScaleValue(CGeometry.CPointMake(1.0f, 1.0f));
			renderElement.SetFrame(CGeometry.CRectMake(0.0f, 0.0f, frame.size.width, frame.size.height), false);
			
			// Example: mAlphaCheckScale 20, touch rect 200 wide, frame 100 wide gives touchScale 2
			// and textureScale 1/20 × 1/2 = 0.025.
			float touchScale = touchRect.size.width / frame.size.width;
			float textureScale = 1.0f / mAlphaCheckScale;
			textureScale *= 1.0f / touchScale;
			
			Texture2D touchTexture = CRenderElement.GetTextureForRenderElement(renderElement, CGeometry.CRectMake(0.0f, 0.0f, 1.0f, 1.0f), "touch" + Random.Range(1, 1000).ToString(), touchScale, false, textureScale);
			
			renderElement.m_ParentElement = parentElement;
			renderElement.SetFrame(frame, false);
			renderElement.SetScaleValue(param_result);
			CRenderElement.UpdateElement(renderElement);
							
			if (touchTexture != null)
			{
			
				mOpaqueValues = new bool[touchTexture.width * touchTexture.height];
				mOpaqueTextureSize.width = touchTexture.width;
				mOpaqueTextureSize.height = touchTexture.height;
				
				int count = 0;
				bool bEmpty = true;
				// GetPixel counts y from the bottom, so reading rows from the top down stores row
				// 0 of the array as the top row, matching how IsOpaqueAt measures y from the touch
				// rect origin.
				for (int y = touchTexture.height - 1; y >= 0; y--)
				for (int x = 0; x < touchTexture.width; x++)
				{
					// A pixel counts as opaque when its alpha exceeds 0.05.
					mOpaqueValues[count] = touchTexture.GetPixel(x, y).a > 0.05f ? true : false;
					if (mOpaqueValues[count] && bEmpty)
						{
							bEmpty = false;
						}
					count++;
				}
				// A render with no opaque pixel turns the check off entirely, so later touches are
				// no longer filtered.
				if (bEmpty)
					{
					mOpaqueValues = null;
					mOpaqueTextureSize = CGeometry.CSizeZero;
					mNeedsAlphaCheck = false;
					}
				CTextureManager.Instance().UnloadTexture (touchTexture);
			}
		}
		
		public bool IsOpaqueAt(List<CTouch> inTouches)
		{
			bool retVal = true;
			// With the check off, every touch counts as opaque.
			if (mNeedsAlphaCheck) {
				retVal = false;
				
				CRect touchableRect = renderElement.GetTouchRect();
				if (mOpaqueValues == null && renderElement.IsVisible() && renderElement.GetAlpha() > 0.0f && isActive) {
					CRect inFrame = renderElement.GetFrame();
					// Elements smaller than 100 by 100 never build a bitmap and, through the else
					// branch, accept every touch.
					if (inFrame.size.width >= 100.0f && inFrame.size.height >= 100.0f) {
						GenerateOpaqueValues();
					}
				}
				if (mOpaqueValues != null) {
					CPoint touchPoint = inTouches[0].currentPoint;

					touchPoint.x -= touchableRect.origin.x;
					touchPoint.y -= touchableRect.origin.y;
					
					// Example: touch rect at (50, 50) sized 200 by 200, bitmap 10 by 10, touch at
					// (150, 70): offset (100, 20) scales to (5, 1), giving index 1 × 10 + 5 = 15.
					touchPoint.x = Mathf.Round(touchPoint.x * mOpaqueTextureSize.width / touchableRect.size.width);
					touchPoint.y = Mathf.Round(touchPoint.y * mOpaqueTextureSize.height / touchableRect.size.height);
					
					int checkIndex = (int)Mathf.Round((touchPoint.y * mOpaqueTextureSize.width) + touchPoint.x);
					
					// An index outside the bitmap leaves the result false, rejecting the touch.
					if (0 <= checkIndex && checkIndex < mOpaqueValues.Length) {
						retVal = mOpaqueValues[checkIndex];
					}
				} else {
					retVal = true;
				}
			}
			return retVal;
		}
		
		/// <summary>
		/// Drops the bitmap so the next IsOpaqueAt rebuilds it, for example after the graphic
		/// changes; it does not turn the check back on if an empty render switched it off.
		/// </summary>
		public void ResetAlphaCheck()
		{
			if (mOpaqueValues != null) {
				mOpaqueValues = null;
				mOpaqueTextureSize = CGeometry.CSizeMake(0, 0);
			}
		}
	}
}
