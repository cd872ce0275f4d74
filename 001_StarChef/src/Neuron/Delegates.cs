/*
 * Declares the callback signatures shared by animation, input, schema UI building and per-frame
 * update code. Only the pinch and touch override delegates return a bool; the rest return nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Neuron
{
	public delegate void AniamtionHandler(CAnimation inAnimation);
	public delegate void AniamtionSelector(UnityEngine.Object inObj);
	public delegate void AniamtionSelectorWithIntParam(int param);
	public delegate void BuildUIFromSchemaHandler(string inName);
	public delegate void CSelector();
	public delegate void CSelectorWithParam(object inObject);
	public delegate void ElementUpdateDelegate();
	/// <summary>
	/// Receives the gesture state, touch point, scale and velocity, and hands a bool back to its
	/// caller.
	/// </summary>
	public delegate bool PinchGestureOverride(CGestureState inState, CPoint inTouchPoint, float inScale, float inVelocity);
	public delegate void PressedStateOverride(bool inState);
	public delegate void ScreenForwardTransition();
	public delegate void ScrollWheelRotated(float inDelta);
	/// <summary>
	/// Receives the touch list together with its event, and returns a bool.
	/// </summary>
	public delegate bool TouchHandlerOverride(List<CTouch> inTouches, CEvent inEvent);
	/// <summary>
	/// Receives the time delta as a double.
	/// </summary>
	public delegate void UpdateDelegate(double inDeltaTime);
}
