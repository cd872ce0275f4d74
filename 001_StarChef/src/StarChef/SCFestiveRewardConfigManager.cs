/*
 * Holds reward configuration read from a JSON-style dictionary in one shared instance: festive
 * reward time windows, level-tiered video ad rewards, level-tiered FB cash rewards and special
 * reward definitions. InitFromJSON first empties all four lists. It then passes the special-reward
 * section to LoadRewardInfos and fills the other three lists in the order their entries appear in
 * the input. Festive checks compare the current time with the start and end of the first entry
 * matching a type. Level lookups pick the last tier whose level is at or below a given level, so
 * they rely on tiers arriving in ascending level order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StarChef
{
	public class SCFestiveRewardConfigManager
	{
		private List<SCRewardInfo> mSpecialRewardInfos;
		private List<SCFestiveRewardInfo> mFestiveRewardInfoList;
		private List<SCVideoAdInfo> mVideoAdInfoList;
		private List<SCFBCashRewardInfo> mFBCashRewardInfoList;
		/// <summary>
		/// Built once when the type is first used; Instance always returns this object, so every
		/// caller of Instance shares the lists above.
		/// </summary>
		private static readonly	SCFestiveRewardConfigManager instance = new SCFestiveRewardConfigManager();

		public SCFestiveRewardConfigManager ()
		{
			mFestiveRewardInfoList = new List<SCFestiveRewardInfo>();
			mVideoAdInfoList = new List<SCVideoAdInfo>();
			mFBCashRewardInfoList = new List<SCFBCashRewardInfo>();
			mSpecialRewardInfos = new List<SCRewardInfo>();
		}
		~SCFestiveRewardConfigManager()
		{
			mFestiveRewardInfoList.Clear ();
			mVideoAdInfoList.Clear ();
			mSpecialRewardInfos.Clear ();
			mFBCashRewardInfoList.Clear ();
		}

		public static SCFestiveRewardConfigManager Instance
		{
			get
			{
				return instance;
			}
		}

		/// <summary>
		/// Returns the stored list itself, not a copy. A reload clears that list first, so a list
		/// fetched before a reload is left empty even when LoadRewardInfos then swaps in a new one.
		/// </summary>
		public List<SCRewardInfo> GetSpecialRewardInfos()
		{
			return mSpecialRewardInfos;
		}
		/// <summary>
		/// Empties the lists in place rather than replacing them, so entries from an earlier load
		/// never mix with a new one.
		/// </summary>
		private void DeleteInstance ()
		{
			mFestiveRewardInfoList.Clear ();
			mVideoAdInfoList.Clear ();
			mSpecialRewardInfos.Clear ();
			mFBCashRewardInfoList.Clear ();
		}

		/// <summary>
		/// A null dictionary leaves every list as it was. Otherwise all four lists are rebuilt, and
		/// a section whose key is absent ends up empty.
		/// </summary>
		public void InitFromJSON (Dictionary<string, System.Object> inJsonValue)
		{
			if (null != inJsonValue) 
			{
				DeleteInstance ();
				LoadRewardInfos(inJsonValue);
				if (inJsonValue.ContainsKey ("fest_rwd_info"))
				{	
					// Each element is read as a string-keyed dictionary. Any key it lacks keeps
					// the zero or empty default set just below.
					List<System.Object> lRewardInfos = inJsonValue ["fest_rwd_info"] as List<System.Object>;
					for (int li = 0; li < lRewardInfos.Count; li++)
					{
						Dictionary<string, System.Object> lRewardInfo = lRewardInfos [li] as Dictionary<string, System.Object>;
						SCFestiveRewardInfo lFestiveRewardInfo;
						lFestiveRewardInfo = new SCFestiveRewardInfo ();
						lFestiveRewardInfo.mRewardType = 0;
						lFestiveRewardInfo.mRewardName = string.Empty;
						lFestiveRewardInfo.mRewardStartTime = 0;
						lFestiveRewardInfo.mRewardEndTime = 0;
						if (lRewardInfo.ContainsKey ("id")) {
							// Convert.ToInt32 accepts whichever numeric type the parser produced;
							// a double such as 3.6 is rounded to 4.
							lFestiveRewardInfo.mRewardType = Convert.ToInt32(lRewardInfo [ "id" ]);
						}
						if (lRewardInfo.ContainsKey ("name")) {
							lFestiveRewardInfo.mRewardName = lRewardInfo [ "name" ] as string;
						}
						if (lRewardInfo.ContainsKey ("srt_tim")) {
							lFestiveRewardInfo.mRewardStartTime = Convert.ToInt32(lRewardInfo [ "srt_tim" ]);
						}
						if (lRewardInfo.ContainsKey ("end_tim")) {
							lFestiveRewardInfo.mRewardEndTime = Convert.ToInt32(lRewardInfo [ "end_tim" ]);
						}
						mFestiveRewardInfoList.Add (lFestiveRewardInfo);
					}
				}

				if (inJsonValue.ContainsKey ("video_rew"))
				{	
					List<System.Object> lRewards = inJsonValue ["video_rew"] as List<System.Object>;
					for (int li = 0; li < lRewards.Count; li++)
					{
						Dictionary<string, System.Object> lRewardInfo = lRewards [li] as Dictionary<string, System.Object>;
						// Only the four reward amounts are reset here. The two probability ids
						// keep whatever the SCVideoAdInfo constructor gives when their keys are
						// missing.
						SCVideoAdInfo lVideoInfo = new SCVideoAdInfo ();
						lVideoInfo.mLevel = 0;
						lVideoInfo.mCash = 0;
						lVideoInfo.mCoins = 0;
						lVideoInfo.mGoodies = 0;
						if (lRewardInfo.ContainsKey ("lvl_num")) {
							lVideoInfo.mLevel = Convert.ToInt32(lRewardInfo [ "lvl_num" ]);
						}
						if (lRewardInfo.ContainsKey ("cash")) {
							lVideoInfo.mCash = Convert.ToInt32(lRewardInfo [ "cash" ]);
						}
						if (lRewardInfo.ContainsKey ("coins")) {
							lVideoInfo.mCoins = Convert.ToInt32(lRewardInfo [ "coins" ]);
						}
						if (lRewardInfo.ContainsKey ("goodies")) {
							lVideoInfo.mGoodies = Convert.ToInt32(lRewardInfo [ "goodies" ]);
						}
						if (lRewardInfo.ContainsKey ("rwd_pd_id")) {
							lVideoInfo.mRewardProbabilityDistributionId = Convert.ToInt32(lRewardInfo [ "rwd_pd_id" ]);
						}
						if (lRewardInfo.ContainsKey ("chf_hats")) {
							lVideoInfo.mChefHatsRewardProbabilityId = Convert.ToInt32(lRewardInfo [ "chf_hats" ]);
						}
						mVideoAdInfoList.Add (lVideoInfo);
					}
				}

				if (inJsonValue.ContainsKey ("fb_cash_rwd"))
				{	
					List<System.Object> lRewards = inJsonValue ["fb_cash_rwd"] as List<System.Object>;
					for (int li = 0; li < lRewards.Count; li++)
					{
						Dictionary<string, System.Object> lRewardInfo = lRewards [li] as Dictionary<string, System.Object>;
						// Fields whose keys are missing keep the values set by the
						// SCFBCashRewardInfo constructor.
						SCFBCashRewardInfo lRewardObj = new SCFBCashRewardInfo ();
						if (lRewardInfo.ContainsKey ("lvl_num")) {
							lRewardObj.mLevel = Convert.ToInt32(lRewardInfo [ "lvl_num" ]);
						}
						if (lRewardInfo.ContainsKey ("cash")) {
							lRewardObj.mCash = Convert.ToInt32(lRewardInfo [ "cash" ]);
						}
						mFBCashRewardInfoList.Add (lRewardObj);
					}
				}
			}
		}

		/// <summary>
		/// Touches the special rewards only when spl_rwd_infs is present; otherwise the current
		/// list is kept. Each element is parsed by SCRewardInfo.LoadFromJson, in input order.
		/// </summary>
		public void LoadRewardInfos(Dictionary<string, System.Object> inJsonValue)
		{
			//special reward info
			if(inJsonValue.ContainsKey("spl_rwd_infs"))
			{
				mSpecialRewardInfos.Clear();
				mSpecialRewardInfos = new List<SCRewardInfo>();
				List<System.Object> lRewardInfos = inJsonValue["spl_rwd_infs"] as List<System.Object>;
				for (int li = 0; li < lRewardInfos.Count; li++)
				{
					Dictionary<string, System.Object> lRewardInfoDefn = lRewardInfos[li] as Dictionary<string, System.Object>;
					SCRewardInfo lRewardInfo = new SCRewardInfo();
					lRewardInfo.LoadFromJson(lRewardInfoDefn);
					mSpecialRewardInfos.Add(lRewardInfo);
				}
			}
		}


		/// <summary>
		/// Uses the first entry whose type matches, and returns 0 when none does; GetEndTimeForType
		/// follows the same rule.
		/// </summary>
		public double GetStartTimeForType(int inType)
		{
			double returnVal = 0;
			foreach (SCFestiveRewardInfo info in mFestiveRewardInfoList) {
				if (info.mRewardType == inType) {
					returnVal = info.mRewardStartTime;
					break;
				}
			}

			return returnVal;
		}

		public double GetEndTimeForType(int inType)
		{
			double returnVal = 0;
			foreach (SCFestiveRewardInfo info in mFestiveRewardInfoList) {
				if (info.mRewardType == inType) {
					returnVal = info.mRewardEndTime;
					break;
				}
			}
				

			return returnVal;
		}

		/// <summary>
		/// Compares the two clocks by absolute difference, so either one may be ahead. For example,
		/// times 1000 and 400 give 600 in either order, and the result is true while that gap is at
		/// most SC_SECONDS_PER_DAY.
		/// </summary>
		public bool CanProvideFestiveReward()
		{
			bool lCheckVal = false;
			double lCurrent = Neuron.CTimeManager.Instance ().GetCurrentTime ();
			double lCurTime = SCGameTimeManager.Instance ().GetCurrentTime ();
			double lTimeDiff = 0;
			if (lCurTime >= lCurrent) 
			{
				lTimeDiff = lCurTime - lCurrent;
			}
			else {
				lTimeDiff = lCurrent - lCurTime;
			}
			if (lTimeDiff <= SCUtilities.SC_SECONDS_PER_DAY)
			{
				lCheckVal = true;
			}

			return lCheckVal;
		}

		/// <summary>
		/// Both stored bounds go through SCUtilities.GetLocalTime before the inclusive comparison.
		/// An unknown type gives the same converted 0 for both bounds, so the check then passes
		/// only when the current time equals that value.
		/// </summary>
		public bool IsFestiveTimeForType(int inType)
		{
			bool returnVal = false;
			double curTime = Neuron.CTimeManager.Instance ().GetCurrentTime ();

			double rTimeStart = SCUtilities.GetLocalTime (GetStartTimeForType(inType));
			double rTimeEnd = SCUtilities.GetLocalTime (GetEndTimeForType(inType));
			if (curTime >= rTimeStart && curTime <= rTimeEnd) {
				returnVal = true;
			}

			return returnVal;
		}

		/// <summary>
		/// Scans from the end and returns the last tier whose level is at or below inLevel. With
		/// tiers at levels 1, 10 and 20, level 15 yields the level-10 tier. Returns null when
		/// inLevel is below every tier.
		/// </summary>
		public SCVideoAdInfo GetVideoAdInfoForLevel(int inLevel)
		{
			SCVideoAdInfo outVal = null;
			for (int counter = mVideoAdInfoList.Count - 1; counter >= 0; counter--)
			{
				SCVideoAdInfo curLevelReward = mVideoAdInfoList[counter];

				if (curLevelReward.mLevel <= inLevel)
				{
					outVal = curLevelReward;
					break;
				}
			}

			return outVal;
		}
		/// <summary>
		/// Scans forward and keeps the cash of each tier reached, stopping at the first tier above
		/// the player's level. With tiers at levels 1, 10 and 20 paying 5, 8 and 12, level 15 gives
		/// 8. When no tier is reached the result is 1; the coins and goodies methods below follow
		/// the same pattern.
		/// </summary>
		public uint GetVideoRewardCashCount()
		{
			uint reward = 1;
			
			uint level = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			
			foreach(SCVideoAdInfo info in mVideoAdInfoList)
			{
				if(info.mLevel <= level)
				{
					reward = (uint)info.mCash;
				}
				else
				{
					break;
				}
			}
			
			return reward;
		}
		
		public uint GetVideoRewardCoinsCount()
		{
			uint reward = 1;
			
			uint level = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			
			foreach(SCVideoAdInfo info in mVideoAdInfoList)
			{
				if(info.mLevel <= level)
				{
					reward = (uint)info.mCoins;
				}
				else
				{
					break;
				}
			}
			
			return reward;
		}

		public uint GetVideoRewardGoodiesCount()
		{
			uint reward = 1;
			
			uint level = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			
			foreach(SCVideoAdInfo info in mVideoAdInfoList)
			{
				if(info.mLevel <= level)
				{
					reward = (uint)info.mGoodies;
				}
				else
				{
					break;
				}
			}
			
			return reward;
		}

		/// <summary>
		/// Same forward tier scan as the video rewards, except that it returns 0 when no tier is at
		/// or below the player's level.
		/// </summary>
		public uint GetFBLoginCashRewardCount()
		{
			uint returnVal = 0;
			uint level = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			foreach(SCFBCashRewardInfo info in mFBCashRewardInfoList)
			{
				if(info.mLevel <= level)
				{
					returnVal = (uint)info.mCash;
				}
				else
				{
					break;
				}
			}
			
			return returnVal;
		}
	}
}
