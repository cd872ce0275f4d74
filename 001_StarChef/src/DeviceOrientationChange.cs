using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Watches the device's orientation and raises OnOrientationChange once each time it turns to
/// the other landscape side, so that the interface can move its safe-area controls. Flat, upright
/// and unknown readings keep the side the interface was last laid out for.
/// </summary>
public class DeviceOrientationChange : MonoBehaviour
{
	public UnityEvent OnOrientationChange = new UnityEvent();

	private DeviceOrientation mLastOrientation;

	void Awake()
	{
		// The first side is worked out as UserInterfaceScene.InitializePositionForIPhoneX does: a
		// flat or unknown reading takes the screen's side.
		DeviceOrientation orientation = Input.deviceOrientation;
		bool isFlat = orientation == DeviceOrientation.FaceUp || orientation == DeviceOrientation.FaceDown || orientation == DeviceOrientation.Unknown;
		mLastOrientation = (orientation == DeviceOrientation.LandscapeRight || (isFlat && Screen.orientation == ScreenOrientation.LandscapeRight)) ? DeviceOrientation.LandscapeRight : DeviceOrientation.LandscapeLeft;
	}

	void Update()
	{
		DeviceOrientation orientation = Input.deviceOrientation;
		if ((orientation == DeviceOrientation.LandscapeLeft || orientation == DeviceOrientation.LandscapeRight) && orientation != mLastOrientation)
		{
			mLastOrientation = orientation;
			OnOrientationChange.Invoke();
		}
	}
}
