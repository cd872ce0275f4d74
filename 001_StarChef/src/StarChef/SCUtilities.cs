using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Neuron;
using UnityEngine;

namespace StarChef
{
	/// <summary>
	/// The game's own helpers: device checks, time and day arithmetic, time and number strings,
	/// string and list helpers, and the state shared by the alerts. All members are static.
	/// This file holds what needs nothing but the engine; the other parts of the class are in
	/// SCUtilities.DataAndFiles.cs (data and files), SCUtilities.Language.cs (language and localized texts) and
	/// SCUtilities.UI.cs (device type, UI, animations and alerts).
	/// </summary>
	public static partial class SCUtilities
	{
		public const int SC_SECONDS_PER_MINUTE = 60;
		public const int SC_SECONDS_PER_HOUR = 3600;
		public const int SC_SECONDS_PER_DAY = 86400;
		public const int SC_DAYS_PER_MONTH = 30;

		/// <summary>
		/// Set while the game hands the screen to something outside it (ads, store, sign-in), so
		/// that coming back from the background soon after is not taken as a new session.
		/// </summary>
		public static bool mDelayedBackSwitch = false;

		/// <summary>
		/// The alerts on screen, newest last. Each holds "tag", "title", "message", "ok_text" and
		/// "cancel_text", and is taken off when the player answers it.
		/// </summary>
		public static List<Dictionary<string, object>> mAlertInfo = new List<Dictionary<string, object>>();

		// Screen shapes, as the short side divided by the long side: 3:4 tablets give 0.75, 2:3
		// phones 0.67, 16:9 phones 0.56, and the notched 19.5:9 phones 0.46.
		private const float kTabletAspectMin = 0.7f;
		private const float kPhone4AspectMin = 0.6f;
		private const float kPhone16By9AspectMin = 0.53f;
		private const float kNotchedPhoneAspectMax = 0.47f;
		// Long side in pixels of the 16:9 phones: 1136 (iPhone 5), 1334 (iPhone 6), larger is a Plus.
		private const int kPhone5LongSide = 1136;
		private const int kPhone6LongSide = 1334;

		// Memory sizes in megabytes at or below which a device counts as low end.
		private const int kLowEndSystemMemory = 1024;
		private const int kLowQualityGraphicsMemory = 128;
		private const int kLowQualitySystemMemory = 512;

		private const int kFriendNameMaxLength = 12;

		private static readonly DateTime kEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		#region Device

		private static float GetScreenAspect()
		{
			float shortSide = Math.Min(Screen.width, Screen.height);
			float longSide = Math.Max(Screen.width, Screen.height);
			if (longSide <= 0.0f)
			{
				return 0.0f;
			}
			return shortSide / longSide;
		}

		private static int GetScreenLongSide()
		{
			return Math.Max(Screen.width, Screen.height);
		}

		private static bool IsDevice16By9()
		{
			float aspect = GetScreenAspect();
			return aspect >= kPhone16By9AspectMin && aspect < kPhone4AspectMin;
		}

		public static bool IsDeviceIPad()
		{
			if (SCDeviceManager.Instance != null)
			{
				return SCDeviceManager.Instance.IsIpad();
			}
			return GetScreenAspect() >= kTabletAspectMin;
		}

		public static bool IsRetina()
		{
			if (SCDeviceManager.Instance != null)
			{
				return SCDeviceManager.Instance.IsRetina();
			}
			return Screen.dpi >= 240.0f;
		}

		public static bool IsDeviceIPhone4()
		{
			float aspect = GetScreenAspect();
			return !IsDeviceIPad() && aspect >= kPhone4AspectMin && aspect < kTabletAspectMin;
		}

		public static bool IsDeviceIPhone5()
		{
			return !IsDeviceIPad() && IsDevice16By9() && GetScreenLongSide() <= kPhone5LongSide;
		}

		public static bool IsDeviceIPhone6()
		{
			return !IsDeviceIPad() && IsDevice16By9() && GetScreenLongSide() > kPhone5LongSide && GetScreenLongSide() <= kPhone6LongSide;
		}

		public static bool IsDeviceIPhone6Plus()
		{
			return !IsDeviceIPad() && IsDevice16By9() && GetScreenLongSide() > kPhone6LongSide;
		}

		/// <summary>
		/// Any screen longer than 16:9, such as 18:9 phones and the notched phones.
		/// </summary>
		public static bool IsWideScreenDisplay()
		{
			return !IsDeviceIPad() && GetScreenAspect() < kPhone16By9AspectMin;
		}

		/// <summary>
		/// The notched phones (19.5:9 and longer), whose layouts get extra margins.
		/// </summary>
		public static bool IsDeviceIPhoneX()
		{
			return !IsDeviceIPad() && GetScreenAspect() <= kNotchedPhoneAspectMax;
		}

		/// <summary>
		/// One of FamilyType, as an int.
		/// </summary>
		public static int GetDeviceFamilyType()
		{
			if (IsDeviceIPad())
			{
				return (int)FamilyType.eDeviceFamilyTypeiPad;
			}
			return (int)FamilyType.eDeviceFamilyTypeiPhone;
		}

		public static PlatformType GetPlatformType()
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				return PlatformType.ePlatformTypeiOS;
			}
			return PlatformType.ePlatformTypeAndroid;
		}

		/// <summary>
		/// The key under which configs give per-device values: "ipd" for tablets, "ipn5" for 16:9
		/// and longer phones, "ipn" for the others.
		/// </summary>
		public static string GetDeviceKey()
		{
			if (IsDeviceIPad())
			{
				return SCConfigKeys.kiPadKey;
			}
			if (IsDevice16By9() || IsWideScreenDisplay())
			{
				return SCConfigKeys.kiPhone5Key;
			}
			return SCConfigKeys.kiPhoneKey;
		}

		/// <summary>
		/// The screen size in pixels.
		/// </summary>
		public static CSize GetDeviceScreenSize()
		{
			return CGeometry.CSizeMake(Screen.width, Screen.height);
		}

		public static bool IsLowEndDevice()
		{
			return SystemInfo.systemMemorySize <= kLowEndSystemMemory;
		}

		/// <summary>
		/// The devices that SCDeviceManager puts on the lowest quality level.
		/// </summary>
		public static bool IsDeviceConsideredLowEnd()
		{
			return !(SystemInfo.graphicsMemorySize > kLowQualityGraphicsMemory && SystemInfo.systemMemorySize > kLowQualitySystemMemory);
		}

		/// <summary>
		/// The Android API level, read from the system description ("... / API-26 ..."); 0 when
		/// there is none.
		/// </summary>
		public static int GetSDKLevel()
		{
			string system = SystemInfo.operatingSystem;
			int apiIndex = (system != null) ? system.IndexOf("API-") : -1;
			if (apiIndex < 0)
			{
				return 0;
			}
			int start = apiIndex + "API-".Length;
			int end = start;
			while (end < system.Length && char.IsDigit(system[end]))
			{
				end++;
			}
			int level = 0;
			int.TryParse(system.Substring(start, end - start), NumberStyles.Integer, CultureInfo.InvariantCulture, out level);
			return level;
		}

		/// <summary>
		/// True when the disk that holds the game's documents has at least inMegaBytes free, or
		/// when the free space cannot be read.
		/// </summary>
		public static bool IsRequiredDiskSpaceAvailable(int inMegaBytes)
		{
			long required = (long)inMegaBytes * 1024L * 1024L;
			try
			{
				string path = Path.GetFullPath(Application.persistentDataPath);
				DriveInfo bestDrive = null;
				foreach (DriveInfo drive in DriveInfo.GetDrives())
				{
					if (drive.IsReady && path.StartsWith(drive.RootDirectory.FullName, StringComparison.Ordinal) && (bestDrive == null || drive.RootDirectory.FullName.Length > bestDrive.RootDirectory.FullName.Length))
					{
						bestDrive = drive;
					}
				}
				if (bestDrive != null)
				{
					return bestDrive.AvailableFreeSpace >= required;
				}
			}
			catch (Exception exception)
			{
				DebugLog.Log("IsRequiredDiskSpaceAvailable: " + exception.Message);
			}
			return true;
		}

		public static string GetDeviceName()
		{
			return SystemInfo.deviceName;
		}

		public static string GetSystemModel()
		{
			return SystemInfo.deviceModel;
		}

		public static string GetSystemVersion()
		{
			return SystemInfo.operatingSystem;
		}

		public static string GetAppVersion()
		{
			return Application.version;
		}

		/// <summary>
		/// The version of the installed package; the same as the app version.
		/// </summary>
		public static string GetAndroidAPKAppVersion()
		{
			return Application.version;
		}

		public static string GetBundleIdentifier()
		{
			return Application.identifier;
		}

		public static string GetApplicationIdentifier()
		{
			return Application.identifier;
		}

		private static AndroidJavaObject GetCurrentActivity()
		{
			AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			return playerClass.GetStatic<AndroidJavaObject>("currentActivity");
		}

		/// <summary>
		/// The advertising id of the device, or an empty string when the system gives none.
		/// </summary>
		public static string GetAndroidADID()
		{
			string adid = null;
			try
			{
				AndroidJavaObject activity = GetCurrentActivity();
				if (activity != null)
				{
					AndroidJavaClass clientClass = new AndroidJavaClass("com.google.android.gms.ads.identifier.AdvertisingIdClient");
					AndroidJavaObject adInfo = clientClass.CallStatic<AndroidJavaObject>("getAdvertisingIdInfo", activity);
					if (adInfo != null)
					{
						adid = adInfo.Call<string>("getId");
					}
				}
			}
			catch (Exception exception)
			{
				DebugLog.Log("GetAndroidADID: " + exception.Message);
			}
			return adid ?? string.Empty;
		}

		/// <summary>
		/// The ANDROID_ID setting of the device, or an empty string when the system gives none.
		/// </summary>
		public static string GetAndroidID()
		{
			string androidId = null;
			try
			{
				AndroidJavaObject activity = GetCurrentActivity();
				if (activity != null)
				{
					AndroidJavaObject contentResolver = activity.Call<AndroidJavaObject>("getContentResolver");
					AndroidJavaClass secureClass = new AndroidJavaClass("android.provider.Settings$Secure");
					androidId = secureClass.CallStatic<string>("getString", contentResolver, "android_id");
				}
			}
			catch (Exception exception)
			{
				DebugLog.Log("GetAndroidID: " + exception.Message);
			}
			return androidId ?? string.Empty;
		}

		/// <summary>
		/// The advertising id under its iOS name.
		/// </summary>
		public static string GetIDFA()
		{
			return GetAndroidADID();
		}

		/// <summary>
		/// The id of the device for this vendor's apps: the ANDROID_ID.
		/// </summary>
		public static string GetUniqueVenderID()
		{
			return GetAndroidID();
		}

		/// <summary>
		/// Leaves the arguments as they are when the system does not tell.
		/// </summary>
		public static void GetInstallSourceAndPackageName(ref string outInstallSource, ref string outPackageName)
		{
			string packageName = Application.identifier;
			if (!string.IsNullOrEmpty(packageName))
			{
				outPackageName = packageName;
			}
			try
			{
				AndroidJavaObject activity = GetCurrentActivity();
				if (activity != null)
				{
					AndroidJavaObject packageManager = activity.Call<AndroidJavaObject>("getPackageManager");
					if (packageManager != null)
					{
						string installer = packageManager.Call<string>("getInstallerPackageName", packageName);
						if (!string.IsNullOrEmpty(installer))
						{
							outInstallSource = installer;
						}
					}
				}
			}
			catch (Exception exception)
			{
				DebugLog.Log("GetInstallSourceAndPackageName: " + exception.Message);
			}
		}

		/// <summary>
		/// Marking files as not to be backed up is an iOS matter; Android keeps no such mark.
		/// </summary>
		public static void AddSkipBackupAttributeToItemAtPath(string inPath)
		{
		}

		/// <summary>
		/// On Android the notification service registers the device when it starts
		/// (NotificationInterface.SharedInstance); nothing more is asked of the system here.
		/// </summary>
		public static void RegisterPushNotification()
		{
		}

		public static void QuitApplication()
		{
			Application.Quit();
		}

		public static bool CanOpenURL(string inURL)
		{
			Uri uri;
			return !string.IsNullOrEmpty(inURL) && Uri.TryCreate(inURL, UriKind.Absolute, out uri);
		}

		public static void OpenURL(string inURL)
		{
			if (!string.IsNullOrEmpty(inURL))
			{
				Application.OpenURL(inURL);
			}
		}

		/// <summary>
		/// No free speed-up event is announced by the data this game reads, so speed-ups cost
		/// their price.
		/// </summary>
		public static bool IsSpeedUpFree()
		{
			return false;
		}

		#endregion

		#region Time

		private static DateTime GetLocalDateTime(double inTimeStamp)
		{
			return kEpoch.AddSeconds(inTimeStamp).ToLocalTime();
		}

		/// <summary>
		/// Takes a time stamp that the server wrote as a wall-clock time (in UTC) and gives the
		/// moment at which the device's own clock shows that time. For example, an event that
		/// starts on the 25th at 00:00 starts at the player's local midnight.
		/// </summary>
		public static double GetLocalTime(double inTimeStamp)
		{
			DateTime utcTime = kEpoch.AddSeconds(inTimeStamp);
			double offset = TimeZoneInfo.Local.GetUtcOffset(utcTime).TotalSeconds;
			return inTimeStamp - offset;
		}

		/// <summary>
		/// inTime1 minus inTime2, in seconds.
		/// </summary>
		public static double GetTimeDifferenceInSeconds(double inTime1, double inTime2)
		{
			return inTime1 - inTime2;
		}

		/// <summary>
		/// The number of days, on the device's calendar, from the day of inFromTime to the day of
		/// inToTime: 0 for the same day, 1 for the next day, negative when inToTime is earlier.
		/// </summary>
		public static int GetDayDifference(double inFromTime, double inToTime)
		{
			DateTime fromDate = GetLocalDateTime(inFromTime).Date;
			DateTime toDate = GetLocalDateTime(inToTime).Date;
			return (int)Math.Round((toDate - fromDate).TotalDays);
		}

		/// <summary>
		/// The whole days that have passed from inEarlierTime to inLaterTime (a full 24 hours for
		/// each day), whatever the calendar.
		/// </summary>
		public static int GetDayDiff(double inLaterTime, double inEarlierTime)
		{
			return (int)((inLaterTime - inEarlierTime) / SC_SECONDS_PER_DAY);
		}

		/// <summary>
		/// The seconds from the device's midnight before inTime to inTime.
		/// </summary>
		public static int GetDiffToDayStartTime(double inTime)
		{
			return (int)GetLocalDateTime(inTime).TimeOfDay.TotalSeconds;
		}

		/// <summary>
		/// True when both time stamps fall on the same day of the device's calendar.
		/// </summary>
		public static bool IsSameDay(double inTime1, double inTime2)
		{
			return GetLocalDateTime(inTime1).Date == GetLocalDateTime(inTime2).Date;
		}

		/// <summary>
		/// A short form of a duration: the largest unit and the one after it, as in "2d 3h",
		/// "1h 05m", "4m 09s" or "45s"; a second unit that is zero is left out ("1h", "2d").
		/// Minutes and seconds after a larger unit take two digits. When inShowSeconds is false,
		/// seconds are shown only below one minute. Parts of a second are dropped and a negative
		/// time reads as "0s".
		/// </summary>
		public static string GetShortStringForTime(double inSeconds, bool inShowSeconds = true)
		{
			long totalSeconds = (inSeconds > 0.0) ? (long)Math.Floor(inSeconds) : 0;
			long days = totalSeconds / SC_SECONDS_PER_DAY;
			long hours = (totalSeconds % SC_SECONDS_PER_DAY) / SC_SECONDS_PER_HOUR;
			long minutes = (totalSeconds % SC_SECONDS_PER_HOUR) / SC_SECONDS_PER_MINUTE;
			long seconds = totalSeconds % SC_SECONDS_PER_MINUTE;

			string result;
			if (days > 0)
			{
				result = (hours > 0) ? string.Format(CultureInfo.InvariantCulture, "{0}d {1}h", days, hours) : string.Format(CultureInfo.InvariantCulture, "{0}d", days);
			}
			else if (hours > 0)
			{
				result = (minutes > 0) ? string.Format(CultureInfo.InvariantCulture, "{0}h {1:00}m", hours, minutes) : string.Format(CultureInfo.InvariantCulture, "{0}h", hours);
			}
			else if (minutes > 0)
			{
				result = (inShowSeconds && seconds > 0) ? string.Format(CultureInfo.InvariantCulture, "{0}m {1:00}s", minutes, seconds) : string.Format(CultureInfo.InvariantCulture, "{0}m", minutes);
			}
			else
			{
				result = string.Format(CultureInfo.InvariantCulture, "{0}s", seconds);
			}
			return result;
		}

		#endregion

		#region Numbers and strings

		/// <summary>
		/// The number with commas between the thousands, as in "1,234,567".
		/// </summary>
		public static string GetThousandsSeparatedStringFromInt(int inValue)
		{
			return inValue.ToString("#,##0", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The index of the first and of the last digit of the text; -1 for both when it has none.
		/// </summary>
		private static void GetDigitSpan(string inText, out int outFirst, out int outLast)
		{
			outFirst = -1;
			outLast = -1;
			for (int i = 0; i < inText.Length; i++)
			{
				if (char.IsDigit(inText[i]))
				{
					if (outFirst < 0)
					{
						outFirst = i;
					}
					outLast = i;
				}
			}
		}

		/// <summary>
		/// The number in a store price such as "$4.99", "4,99 €" or "1.299,00 kr". The last '.'
		/// or ',' that has one or two digits after it is the decimal point; other separators are
		/// thousands separators. A price with no digits gives 0.
		/// </summary>
		public static double GetDoubleValueFromCurrency(string inCurrencyString)
		{
			if (string.IsNullOrEmpty(inCurrencyString))
			{
				return 0.0;
			}
			int first;
			int last;
			GetDigitSpan(inCurrencyString, out first, out last);
			if (first < 0)
			{
				return 0.0;
			}
			string number = inCurrencyString.Substring(first, last - first + 1);
			int decimalIndex = -1;
			int separatorIndex = Math.Max(number.LastIndexOf('.'), number.LastIndexOf(','));
			if (separatorIndex >= 0)
			{
				int digitsAfter = number.Length - separatorIndex - 1;
				if (digitsAfter == 1 || digitsAfter == 2)
				{
					decimalIndex = separatorIndex;
				}
			}
			StringBuilder digits = new StringBuilder();
			for (int i = 0; i < number.Length; i++)
			{
				if (i == decimalIndex)
				{
					digits.Append('.');
				}
				else if (char.IsDigit(number[i]))
				{
					digits.Append(number[i]);
				}
			}
			double value = 0.0;
			double.TryParse(digits.ToString(), NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out value);
			return value;
		}

		/// <summary>
		/// The currency sign of a store price: what is left when the number is taken out, as "$"
		/// for "$4.99" or "€" for "4,99 €"; empty when the price has none.
		/// </summary>
		public static string GetCurrencyStringFromCurrency(string inCurrencyString)
		{
			if (string.IsNullOrEmpty(inCurrencyString))
			{
				return string.Empty;
			}
			int first;
			int last;
			GetDigitSpan(inCurrencyString, out first, out last);
			if (first < 0)
			{
				return inCurrencyString.Trim();
			}
			string currency = inCurrencyString.Substring(0, first) + inCurrencyString.Substring(last + 1);
			return currency.Trim();
		}

		/// <summary>
		/// The given strings as a list, up to the first null (as in a nil-terminated list).
		/// </summary>
		public static List<string> GetStringArray(params string[] inStrings)
		{
			List<string> list = new List<string>();
			if (inStrings != null)
			{
				for (int i = 0; i < inStrings.Length && inStrings[i] != null; i++)
				{
					list.Add(inStrings[i]);
				}
			}
			return list;
		}

		/// <summary>
		/// The parts of inString between the separators, each trimmed; empty parts are left out.
		/// </summary>
		public static List<string> GetStringListFrom(string inString, string inSeparator)
		{
			List<string> list = new List<string>();
			if (string.IsNullOrEmpty(inString))
			{
				return list;
			}
			string[] parts = string.IsNullOrEmpty(inSeparator) ? new string[] { inString } : inString.Split(new string[] { inSeparator }, StringSplitOptions.None);
			for (int i = 0; i < parts.Length; i++)
			{
				string part = parts[i].Trim();
				if (part.Length > 0)
				{
					list.Add(part);
				}
			}
			return list;
		}

		/// <summary>
		/// A friend's name as shown under a picture: the first name only, cut to 12 characters
		/// with ".." when longer.
		/// </summary>
		public static string MakeFriendNameShort(string inName)
		{
			if (string.IsNullOrEmpty(inName))
			{
				return inName;
			}
			string shortName = inName.Trim();
			int spaceIndex = shortName.IndexOf(' ');
			if (spaceIndex > 0)
			{
				shortName = shortName.Substring(0, spaceIndex);
			}
			if (shortName.Length > kFriendNameMaxLength)
			{
				shortName = shortName.Substring(0, kFriendNameMaxLength - 2) + "..";
			}
			return shortName;
		}

		/// <summary>
		/// True for a path inside the game's assets ("assets/..." or "/assets/..."), false for a
		/// bare file name.
		/// </summary>
		public static bool IsAssetPath(string inPath)
		{
			if (string.IsNullOrEmpty(inPath))
			{
				return false;
			}
			return inPath.StartsWith("assets/", StringComparison.Ordinal) || inPath.StartsWith("/assets/", StringComparison.Ordinal);
		}

		/// <summary>
		/// True when the string is made of digits only.
		/// </summary>
		public static bool IsValidNumber(string inString)
		{
			if (string.IsNullOrEmpty(inString))
			{
				return false;
			}
			for (int i = 0; i < inString.Length; i++)
			{
				if (!char.IsDigit(inString[i]))
				{
					return false;
				}
			}
			return true;
		}

		public static string LastPathComponent(string inPath)
		{
			return CUtilities.LastPathComponent(inPath);
		}

		public static string PathExtension(string inPath)
		{
			return CUtilities.PathExtension(inPath);
		}

		public static string StringByDeletingPathExtenstion(string inPath)
		{
			return CUtilities.StringByDeletingPathExtenstion(inPath);
		}

		/// <summary>
		/// Percent-encodes every character that is not a letter, a digit or one of "-_.~".
		/// </summary>
		public static string GetURLEncode(string inString)
		{
			if (string.IsNullOrEmpty(inString))
			{
				return string.Empty;
			}
			return Uri.EscapeDataString(inString);
		}

		public static string GetURLDecode(string inString)
		{
			if (string.IsNullOrEmpty(inString))
			{
				return string.Empty;
			}
			return Uri.UnescapeDataString(inString);
		}

		#endregion

		#region Lists and points

		/// <summary>
		/// Puts the list in a random order, in place.
		/// </summary>
		public static void random_shuffle<T>(List<T> inList)
		{
			if (inList == null)
			{
				return;
			}
			for (int i = inList.Count - 1; i > 0; i--)
			{
				int j = UnityEngine.Random.Range(0, i + 1);
				T temp = inList[i];
				inList[i] = inList[j];
				inList[j] = temp;
			}
		}

		/// <summary>
		/// Swaps the items at the two indices, in place, and returns the same list.
		/// </summary>
		public static List<T> SwapListItems<T>(List<T> inList, int inIndex1, int inIndex2)
		{
			T temp = inList[inIndex1];
			inList[inIndex1] = inList[inIndex2];
			inList[inIndex2] = temp;
			return inList;
		}

		public static CPoint AddCPoints(CPoint inPoint1, CPoint inPoint2)
		{
			return CGeometry.CPointMake(inPoint1.x + inPoint2.x, inPoint1.y + inPoint2.y);
		}

		#endregion
	}
}
