/*
 * Holds one special event's state: id, start time, duration and reward settings copied from
 * config, completion flags, and its ordered goal items, whose list starts empty.
 */
using System.Collections.Generic;

namespace StarChef
{
	public class SCSpecialEventGoalDetail 
	{
		// Variables
		public int mEventId = 0;
		public double mEventStartTime;
		public int mEventDuration = 0;
		public int mEventCoinRewardPercent = 0;
		public int mEventXpFactor = 0;
		public int mDecorRewardId = 0;
		public bool mEventGoalCompleted = false;
		public bool mCanUpdateEvent;
		public List<SCSpecialEventGoalItem> mEventGoalItemList;

		public SCSpecialEventGoalDetail()
		{
			mEventGoalItemList = new List<SCSpecialEventGoalItem> ();
		}
	}
}
