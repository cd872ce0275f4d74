// Stand-in for LocalNotifications, the native bridge that schedules the device's local notifications. The
// notifications sent are kept in a list (Scheduled) until cleared; CreateAllNotification marks them as handed to the
// device (Posted). Nothing is shown.
using System.Collections.Generic;

public class LocalNotifications
{
	public struct Notification
	{
		public int id;
		public int delaySeconds;
		public string title;
		public string message;
		public int repeatInterval;
	}

	private static LocalNotifications sInstance;

	public static readonly List<Notification> Scheduled = new List<Notification>();
	public static bool Posted;

	public static LocalNotifications SharedInstance()
	{
		if (sInstance == null)
		{
			sInstance = new LocalNotifications();
		}
		return sInstance;
	}

	public static void SendNotification(int inId, int inDelaySeconds, string inTitle, string inMessage, int inRepeatInterval)
	{
		Notification notification = new Notification();
		notification.id = inId;
		notification.delaySeconds = inDelaySeconds;
		notification.title = inTitle;
		notification.message = inMessage;
		notification.repeatInterval = inRepeatInterval;
		Scheduled.Add(notification);
		Posted = false;
	}

	public static void ClearAllNotification()
	{
		Scheduled.Clear();
		Posted = false;
	}

	public static void CreateAllNotification()
	{
		Posted = true;
	}
}
