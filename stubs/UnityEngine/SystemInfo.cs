// Stand-in for the Unity engine: SystemInfo, the device's description.
using System;

namespace UnityEngine
{
	public static class SystemInfo
	{
		/// <summary>
		/// A fixed value here, whereas Unity reports the device's model.
		/// </summary>
		public static string deviceModel { get { return "Linux"; } }

		public static string deviceName { get { return Environment.MachineName; } }

		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }

		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }

		public static int graphicsMemorySize { get { return 1024; } }
	}
}
