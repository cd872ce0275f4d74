// Stand-in for TouchKit (prime31): TKPinchRecognizer, a two-finger pinch. With no touches, its events are never raised.
using System;

public class TKPinchRecognizer : TKAbstractGestureRecognizer
{
	public float deltaScale;

	public event Action<TKPinchRecognizer> gestureRecognizedEvent;

	public event Action<TKPinchRecognizer> gestureCompleteEvent;
}
