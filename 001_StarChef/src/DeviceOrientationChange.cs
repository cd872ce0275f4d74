using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Watches the device's orientation and raises OnOrientationChange once each time it turns to
/// another orientation, so that the interface can move its safe-area controls.
/// </summary>
public class DeviceOrientationChange : MonoBehaviour
{
	public UnityEvent OnOrientationChange = new UnityEvent();

	private DeviceOrientation mLastOrientation;

	void Awake()
	{
		mLastOrientation = Input.deviceOrientation;
	}

	void Update()
	{
		DeviceOrientation orientation = Input.deviceOrientation;
		if (orientation != mLastOrientation)
		{
			mLastOrientation = orientation;
			OnOrientationChange.Invoke();
		}
	}
}
