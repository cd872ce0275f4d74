/*
 * Turns Unity touch input into touch callbacks for the current scene. UpdateInputEvents reads one
 * active touch and builds a CTouch list with GetTouchSet, whose positions go through
 * ScreenToWorldPoint into game coordinates. It also builds a CEvent with GetTouchEvent, then
 * dispatches on the touch phase to touchesBegan, touchesMoved, touchesEnded or touchesCancelled.
 * Each handler records the last event type and point, which GetTouchEventType and GetTouchPoint
 * return for polling. The handlers forward to the current scene's render element only while that
 * element has no animations running. The lazy singleton from Instance() also sets a dpi-dependent
 * threshold that filters small drags.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Neuron  
{
	/// <summary>
	/// Carries the metadata passed with each touch callback; GetTouchEvent fills eventType and
	/// touchCount and leaves timeStamp at its default of 0.
	/// </summary>
	public class CEvent
	{
		public CEvent()
		{
		}
		
		#region properties
		public CEventType eventType;
		public double timeStamp;
		public int touchCount;
		#endregion
	}
	
	public class CEventManager 
	{
		#region properties
		private CTouchEventType mEventType;
		private CPoint mTouchPoint;
		/// <summary>
		/// Squared screen-pixel distance a moved touch must exceed before a drag is forwarded;
		/// keeping it squared lets UpdateInputEvents compare it with sqrMagnitude without a square
		/// root.
		/// </summary>
		private int mDistanceThreasholdSquare;

		/// <summary>
		/// Raw Unity screen positions in pixels, not converted game coordinates; mPrevPos holds the
		/// position at which the last drag was forwarded.
		/// </summary>
		public Vector3 mPrevPos;
		public Vector3 mCurPos;

		bool mUsePenInput;
		#endregion

		public CEventManager(){}
		
		#region functions
		/// <summary>
		/// Lazy singleton accessor; once applicationIsQuitting is true it returns null instead of
		/// creating or returning the instance.
		/// </summary>
		public static CEventManager Instance()
		{
			if (applicationIsQuitting) {
				return null;
			}
			if(_instance == null)
			{
				_instance = new CEventManager();


				// Example: at 460 dpi, (460-260)/100*4.25 = 8.5, truncated to 8 and squared to 64;
				// below 340 dpi the threshold is 1, so any movement beyond one pixel counts.
				if(Screen.dpi >= 340)
				{
					_instance.mDistanceThreasholdSquare = (int)((Screen.dpi - 260)/100*4.25f);
					_instance.mDistanceThreasholdSquare = _instance.mDistanceThreasholdSquare*_instance.mDistanceThreasholdSquare;
				}
				else
				{
					_instance.mDistanceThreasholdSquare = 1;
				
				}
			}
			return _instance;
		}

		/// <summary>
		/// Builds one CTouch per active Unity touch in index order; with no touches it returns an
		/// empty list.
		/// </summary>
		public List<CTouch> GetTouchSet()
		{
			List<CTouch> resultSet = new List<CTouch>();

			int touchCount = Input.touchCount;
			if(touchCount > 0) {
				for(int i=0; i < touchCount; i++) {
					Touch touch = Input.GetTouch(i);
					
					CTouch cTouch;
					cTouch = new CTouch();
					cTouch.touchPhase = (CTouchPhase)touch.phase;
					cTouch.tapCount = (uint)touch.tapCount;
					cTouch.timeInterval = touch.deltaTime;
					Vector3 curTouchPosition = ScreenToWorldPoint(touch.position);
					cTouch.currentPoint = CGeometry.CPointMake(curTouchPosition.x, curTouchPosition.y);
					// The previous point is the screen position before this frame's movement,
					// converted the same way as the current point.
					Vector3 prevTouchPosition = ScreenToWorldPoint(touch.position - touch.deltaPosition);
					cTouch.previousPoint = CGeometry.CPointMake(prevTouchPosition.x, prevTouchPosition.y);
					resultSet.Add(cTouch);
				}
			}

			return resultSet;
		}

		public Vector3 ScreenToWorldPoint(Vector3 inPoint){
			Vector3 retVal = inPoint;

			// Flips y so the origin is at the top, rescales from device pixels to the game's
			// screen size, then shifts by the main camera position. Example: on a 1080x1920 screen
			// with a 540x960 game size, (540, 480) becomes (270, 720) before the camera offset is
			// added.
			CSize screenSize = CGameManagerWrapper.GetScreenSize();
			retVal.y = Screen.height - retVal.y; 
			retVal.x = retVal.x*screenSize.width/Screen.width;
			retVal.y = retVal.y*screenSize.height/Screen.height;
			retVal.x += Camera.main.transform.localPosition.x;
			retVal.y += Camera.main.transform.localPosition.y;

			return retVal;
		}
		public void UpdateInputEvents()
		{
			int touchCount = Input.touchCount;
			// Only a single touch is handled; with two or more fingers nothing is dispatched, and
			// a Stationary phase matches no case, so no callback fires.
			if(touchCount > 0 && touchCount == 1)
			{
				// We do not support multitouch, discard the others.
				Touch touch = Input.GetTouch(0);
				TouchPhase touchPhase = touch.phase;

				List<CTouch> inTouches = GetTouchSet();
				CEvent inEvent = GetTouchEvent();
				switch(touchPhase) {
					case TouchPhase.Began:
						mPrevPos = touch.position;
						Instance().touchesBegan(inTouches,inEvent);
						break;
					case TouchPhase.Moved:
						mCurPos = touch.position;
						// mPrevPos advances only when a drag is forwarded, so small movements
						// build up until their total distance from the last forwarded point passes
						// the threshold.
						if((mPrevPos - mCurPos).sqrMagnitude > mDistanceThreasholdSquare) // For eliminateing user click/touch problem move event does not occur
						{
							Instance().touchesMoved(inTouches,inEvent);
							mPrevPos = mCurPos;
						}
						break;
					case TouchPhase.Ended:
						Instance().touchesEnded(inTouches,inEvent);
						break;
					case TouchPhase.Canceled:
						Instance().touchesCancelled(inTouches,inEvent);
						break;
				}
			}
		}
		
		#region touch stuff

		/// <summary>
		/// touchCount stays 1 unless multitouch is enabled, in which case it reports Unity's
		/// current touch count.
		/// </summary>
		public CEvent GetTouchEvent()
		{
			CEvent evt = new CEvent();
			evt.eventType = CEventType.CEventTypeTouches;
			evt.touchCount = 1;

			if(Input.multiTouchEnabled)
			{
				evt.touchCount = Input.touchCount;
			}
			return evt;
		}

		public CTouchEventType GetTouchEventType()
		{
			return mEventType;
		}

		/// <summary>
		/// GetTouchEventType and GetTouchPoint return what the last touch handler recorded and keep
		/// it until another touch handler runs.
		/// </summary>
		public CPoint GetTouchPoint()
		{
			return mTouchPoint;
		}

		public void touchesBegan(List<CTouch> inTouches, CEvent inEvent)
		{
			mEventType = CTouchEventType.CTouchBegin;
			// Precondition: inTouches must hold at least one touch; UpdateInputEvents meets this
			// because it dispatches only with exactly one active touch.
			CTouch inTouch = inTouches[0];
			mTouchPoint = inTouch.currentPoint;
			CRenderScene scene = CSceneManager.Instance().CurrentScene().gameObject.GetComponent<CRenderScene>();
			// Input is dropped, not queued, while the scene's render element has animations
			// running; the event type and point are still recorded above.
			if ( null != scene && scene.renderElement.Animations().Count == 0 ) { 
				scene.renderElement.m_TouchesBeganOverride(inTouches,inEvent);
			}
		}
		
		public void touchesMoved(List<CTouch> inTouches, CEvent inEvent)
		{
			mEventType = CTouchEventType.CTouchDrag;
			CTouch inTouch = inTouches[0];
			mTouchPoint = inTouch.currentPoint;
			CRenderScene scene = CSceneManager.Instance().CurrentScene().gameObject.GetComponent<CRenderScene>();
			if ( null != scene  && scene.renderElement.Animations().Count == 0) { 
				scene.renderElement.m_TouchesMovedOverride(inTouches,inEvent);
			}
		}       
	
		public void touchesEnded(List<CTouch> inTouches, CEvent inEvent)
		{
			mEventType = CTouchEventType.CTouchEnd;
			CTouch inTouch = inTouches[0];
			mTouchPoint = inTouch.currentPoint;
			
			// A second tap reports CTouchDoubleTap instead of CTouchEnd, but the scene gets the
			// same ended callback either way.
			if(inTouch.tapCount == 2)
			{
				mEventType = CTouchEventType.CTouchDoubleTap;
			}

			CRenderScene scene = CSceneManager.Instance().CurrentScene().gameObject.GetComponent<CRenderScene>();

			if ( null != scene  && scene.renderElement.Animations().Count == 0) { 
				scene.renderElement.m_TouchesEndedOverride(inTouches,inEvent);
			}
		}
	
		public void touchesCancelled(List<CTouch> inTouches, CEvent inEvent)
		{
			mEventType = CTouchEventType.CTouchCancelled;

			// Unlike the other handlers, this one accepts an empty list and then records only the
			// cancelled type.
			if(inTouches.Count > 0)
			{
				CTouch inTouch = inTouches[0];
				mTouchPoint = inTouch.currentPoint;

				CRenderScene scene = CSceneManager.Instance().CurrentScene().gameObject.GetComponent<CRenderScene>();
				
				if ( null != scene && scene.renderElement.Animations().Count == 0) {
					scene.renderElement.m_TouchesCancelledOverride(inTouches,inEvent);
				}
			}
		}
		public void PinchGestureDetected(CGestureState inState, CPoint inTouchPoint, float inScale, float inVelocity)
		{
			CRenderScene scene = CSceneManager.Instance().CurrentScene().gameObject.GetComponent<CRenderScene>();
			
			if ( null != scene && scene.renderElement.Animations().Count == 0) {
				scene.renderElement.m_PinchGestureOverride(inState, inTouchPoint, inScale, inVelocity);
			}
		}
		
		public void ScrollWheelRotated(float inDelta)
		{
			CRenderScene scene = CSceneManager.Instance().CurrentScene().gameObject.GetComponent<CRenderScene>();
			
			// The scroll callback is optional, so it is invoked only when assigned.
			if ( null != scene && scene.renderElement.Animations().Count == 0 && scene.renderElement.m_ScrollWheelRotated != null) {
				scene.renderElement.m_ScrollWheelRotated(inDelta);
			}
		}
		#endregion
		#endregion
		
		/// <summary>
		/// Created lazily by Instance(); while applicationIsQuitting is true, Instance() returns
		/// null.
		/// </summary>
		private static CEventManager _instance = null;
		private static bool applicationIsQuitting = false;
	}

}
