// Stand-in for the Unity engine: QualitySettings.
namespace UnityEngine
{
	/// <summary>
	/// Only stores the level; applyExpensiveChanges is ignored.
	/// </summary>
	public static class QualitySettings
	{
		public static int qualityLevel { get; private set; }

		public static void SetQualityLevel(int index) { qualityLevel = index; }

		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { qualityLevel = index; }
	}
}
