using System.Collections.Generic;

namespace StarChef
{
	/// <summary>
	/// The game's side of the device's local reminders. When the game goes to the background,
	/// CreateAllNotification has SCLocalNotificationManager schedule every enabled reminder anew;
	/// when it comes back, ClearAllNotification drops the ones still waiting. The reminders are kept
	/// here in the order they were sent: this machine has no device scheduler to hand them to.
	/// </summary>
	public class LocalNotifications
	{
		/// <summary>
		/// One scheduled reminder: it fires SecondsFromNow seconds after it was sent and then
		/// every RepeatInterval seconds (0: once).
		/// </summary>
		public class ScheduledNotification
		{
			public int Id;
			public int SecondsFromNow;
			public string Title;
			public string Message;
			public int RepeatInterval;
		}

		private static LocalNotifications sInstance;

		private readonly List<ScheduledNotification> mScheduledNotifications = new List<ScheduledNotification>();

		public static LocalNotifications SharedInstance()
		{
			if (sInstance == null)
			{
				sInstance = new LocalNotifications();
			}
			return sInstance;
		}

		/// <summary>
		/// The reminders waiting to fire, oldest first.
		/// </summary>
		public IList<ScheduledNotification> ScheduledNotifications
		{
			get { return mScheduledNotifications.AsReadOnly(); }
		}

		public static void SendNotification(int inId, int inSecondsFromNow, string inTitle, string inMessage, int inRepeatInterval)
		{
			ScheduledNotification notification = new ScheduledNotification();
			notification.Id = inId;
			notification.SecondsFromNow = inSecondsFromNow;
			notification.Title = inTitle;
			notification.Message = inMessage;
			notification.RepeatInterval = inRepeatInterval;
			SharedInstance().mScheduledNotifications.Add(notification);
		}

		public static void ClearAllNotification()
		{
			SharedInstance().mScheduledNotifications.Clear();
		}

		public static void CreateAllNotification()
		{
			SCLocalNotificationManager.Instance.CreateAllLocalNotifications();
		}
	}
}
