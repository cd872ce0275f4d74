/*
 * Holds the limits, window length and file names used by GameLearningDataManager.
 * kMaxTrackableSessionDays is both the cap on stored days and the minimum history GetMLdetails
 * needs.
 */
namespace SegTar
{
	public class STMLConstants
	{
		public const int kMaxHourSlotsPerDay                     = 24;  
		public const int kMaxTrackableSessionDays                = 15;
		public const int kTotalDaysInWeek                        = 7;
		public const int kTotalSecondsPerHour                    = (60 * 60);
		public const int kGameActivityLearningSampleDays 		 = 15;

		/// <summary>
		/// Relative file names, joined to Application.persistentDataPath when saving and loading.
		/// </summary>
		public const string kSessionInfoDetails = "sessioninfolive.dat";
		public const string kGameActivityInfoDetails = "gameactivitylive.dat";

		public const int kTestMinutesInAHour                     = 10;
		public const int kTestDayInHours                         = 4;
		public const int kTestMinutesInADay                      = 240;
		public const int kTotalTestDaysInDay                     = 6;
	}
}
