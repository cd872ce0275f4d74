// Stand-in for NotificationInterface, the native bridge to the device's push notification service. There is no push
// service here: the device gets no registration id and no push ever arrives, so no campaign id is ever set.
public class NotificationInterface
{
	private static NotificationInterface sInstance;

	public string regDeviceID = string.Empty;
	public int segtarPushCampainID = -1;

	public static NotificationInterface SharedInstance()
	{
		if (sInstance == null)
		{
			sInstance = new NotificationInterface();
		}
		return sInstance;
	}

	public void checkForNotifications()
	{
	}
}
