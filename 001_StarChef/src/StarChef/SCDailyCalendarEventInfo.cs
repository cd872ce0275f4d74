/*
 * Data holder for one daily calendar event: ids, display text and image path, start, preview and
 * end times as doubles, pricing and XP factors, reward settings, lists of per-day reward and
 * cook-time-reduction info, and per-level info. The constructor assigns nothing, so the list and
 * map fields stay null until other code fills them.
 */
using System.Collections.Generic;
using System.Collections.Specialized;

namespace StarChef
{
	public class SCDailyCalendarEventInfo
    {
		public SCDailyCalendarEventInfo ()
		{

		}

		public int mCalendarEventId;
		public int mCalendarEventTargetUser;
		public string mCalendarEventHeader;
		public string mCalendarEventGoalHeader;
		public string mCalendarEventImagePath; 
		public int mCalendarEventChefHatType;
		public double mCalendarEventStartDate;
		public double mCalendarEventPreviewTime;
		public double mCalendarEventEndDate;
		public int mDailyCalendarEventType;
		public int mNumberOfDays;
		public int mXpDivisionFactor;
		public int mCoinPriceFactor;
		public int mDailyCalendarRewardType;
		public List<string> mDailyCalendarRewardAssetList;
		public int mDailyCalendarDecorRewardEntityId;
		public List<int> mDailyCalendarDecorTagToUnlockList;		
		public List<SCDailyCalendarReduceCookTimeInfo> mSCDailyCalendarReduceCookTimeInfoList;
		public List<SCDailyCalendarRewardDayInfo> mSCDailyCalendarRewardDayInfoList;
		/// <summary>
		/// OrderedDictionary is non-generic, so keys and values come back as object and need a
		/// cast. It keeps insertion order and also allows access by index.
		/// </summary>
		public OrderedDictionary mSCDailyCalendarEventLevelInfoMap;
	}
}
