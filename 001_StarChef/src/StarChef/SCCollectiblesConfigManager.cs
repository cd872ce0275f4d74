/*
 * Decides which collectible reward, if any, the player gets for serving, harvesting, unveiling
 * terrain, daily logins and friend visits, and keeps the per-task counters and timestamps those
 * decisions read. InitFromJSON loads level-keyed rule lists. CanShowCollectible scans the list for
 * the player's current level and applies count caps, percentage rolls or time windows. It then
 * picks an entity id through the GetItemToCollect family of helpers, which fall through a fixed
 * order of categories ending with coins, and raises a received event. Callers report what was
 * taken through the Update methods, and that shared state drives the next CanShowCollectible call;
 * the remaining methods work out how much cash, goodies, coins or chef hats to credit.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StarChef
{
    public partial class SCCollectiblesConfigManager
    {
        /// <summary>
        /// The reward rolled for a login gift; a mystery gift rolls from 1 up, so it never gives
        /// the cook reward. 1 to 3 are read as cash, coins and goodies by the reward-type credit.
        /// </summary>
        public enum SCMysteryGiftReward
        {
            /// <summary>
            /// GetItemToCollectForLogin maps a roll of 0 to a login bonus recipe or farm item, a
            /// category that only the daily login task can yield. For other tasks the roll gives 0
            /// and the loop rolls again.
            /// </summary>
            eSCMysteryGiftReward_CookBonus = 0,
            /// <summary>
            /// GetItemToCollectForLogin maps a roll of 1 to cash. GetCreditForRewardType starts
            /// this type at an amount of 1 when the box config has no matching entry.
            /// </summary>
            eSCMysteryGiftReward_EmeraldBonus = 1,
            /// <summary>
            /// GetItemToCollectForLogin has no case for 2, so it falls to the default branch, which
            /// gives coins. GetCreditForRewardType defaults this type to 30.
            /// </summary>
            eSCMysteryGiftReward_CoinsBonus = 2,
            /// <summary>
            /// GetItemToCollectForLogin maps a roll of 3 to goodies. GetCreditForRewardType
            /// defaults this type to 50.
            /// </summary>
            eSCMysteryGiftReward_ChefHatBonus = 3,
        }

        /// <summary>
        /// Minimum coin reward. GetCoinsToCredit raises any smaller share of decor points to this
        /// value.
        /// </summary>
        public static readonly int INITIAL_COINS_CREDITED = 20;
        /// <summary>
        /// Percentage of the player's decor points that GetCoinsToCredit gives as coins, computed
        /// in integer arithmetic.
        /// </summary>
        public static readonly int COINS_CREDIT_PERCENT = 10;

        /// <summary>
        /// Goodies fill percentage at or below which CanCreditGoodies allows goodies. It is also
        /// the inclusive upper edge of the 5% band in GetGoodiesToCredit.
        /// </summary>
        public static readonly int GOODIES_CREDIT_FIRST_TRESHOLD = 50;
        /// <summary>
        /// Below this fill percentage GetGoodiesToCredit gives the larger 10% share instead of 5%.
        /// </summary>
        public static readonly int GOODIES_CREDIT_SECOND_TRESHOLD = 25;
        /// <summary>
        /// Share of the goodies limit credited when the fill level is from 25% up to and including
        /// 50%.
        /// </summary>
        public static readonly int GOODIES_CREDIT_FIRST_PERCENT = 5;
        /// <summary>
        /// Share of the goodies limit credited below 25% fill, and also above 50% fill.
        /// </summary>
        public static readonly int GOODIES_CREDIT_SECOND_PERCENT = 10;

        // note: a Json for initializing this object 

        protected List<SCCollectibleServing> mServingMap;
        /// <summary>
        /// The five rule lists keep JSON order, and every level scan stops at the first entry whose
        /// level_number is above the player's level. Entries must therefore be sorted by ascending
        /// level, or later entries are never reached.
        /// </summary>
        protected List<SCCollectibleHarvesting> mHarvestingMap;
        protected List<SCCollectibleTerrainUnveiling> mTerrainUnveilingMap;
        protected List<SCCollectibleDailyLogin> mDailyLoginMap;
        protected List<SCCollectibleFriendVisiting> mFriendVisitingMap;

        // counters to check how many collectibles have been collected for the task
        protected int mCollectibleServingCount;
        /// <summary>
        /// These counts change only through UpdateCollectibleCount (clamped at 0), the 24-hour
        /// resets in CanShowCollectible and ResetCountersForLevel. CanShowCollectible compares the
        /// harvesting, terrain, login and friend counts with the configured max_count to cap
        /// rewards.
        /// </summary>
        protected int mCollectibleHarvestingCount;
        protected int mCollectibleTerrainUnveilingCount;
        protected int mCollectibleDailyLoginCount;
        protected int mCollectibleFriendVisitCount;

        // mystery gift box
        protected int mMysteryGiftSelectedCount;
        /// <summary>
        /// Compared with the configured maximum to stop further mystery gifts. When the 24-hour
        /// window ends, CanShowCollectible sets each count to that maximum, which blocks mystery
        /// gifts until the next free gift finds a zero collectible count and clears it.
        /// </summary>
        protected int mFriendMysteryGiftSelectedCount;

        // time when the last item was collected for a task
        protected double mLastLoginTime;
        /// <summary>
        /// Each time is compared with SCGameTimeManager's current time plus an hour span converted
        /// by the same manager, so times must be stored in that unit. A first time of 0 makes the
        /// 24-hour window look expired, and a last time of 0 makes the free gift due at once.
        /// </summary>
        protected double mFirstLoginTime;
        protected double mLastCollectibleGiftBoxSelectedTime;
        protected double mLastFriendVisitTime;
        protected double mFirstFriendVisitTime;
        protected double mLastFriendGiftBoxSelectedTime;

        /// <summary>
        /// Chooses which wait CanShowCollectible applies before the next mystery gift:
        /// mstry_gft_skip_time when true, mstry_gft_time when false.
        /// </summary>
        protected bool mLastCollectibleGiftBoxSkipped;
        protected bool mLastFriendCollectibleGiftBoxSkipped;

        // free status
        protected bool mIsGiftFree = true;
        /// <summary>
        /// CanShowCollectible sets true for a free gift and false for a mystery gift.
        /// UpdateCollectibleTime reads the flag to decide which timestamps to move.
        /// </summary>
        protected bool mIsFriendGiftFree = true;

        // item to be collected
        protected uint mCollectibleEntityId;
        /// <summary>
        /// Pending reward set by UpdateCollectibleToBeCollected; this class only stores it and
        /// hands it back through the getters.
        /// </summary>
        protected int mCollectibleAmount;

        /// <summary>
        /// Whether the pending reward came from the daily login; it is read back through
        /// IsCollectibleDailyLoginReward.
        /// </summary>
        protected bool mIsCollectibleDailyLoginReward;

        /// <summary>
        /// Zeroes every counter and time, sets both gift-free flags to true and starts with empty
        /// rule lists. Until InitFromJSON fills the lists, the harvesting, terrain and login caps
        /// read as 0, so those tasks give no reward.
        /// </summary>
        public SCCollectiblesConfigManager()
        {
            mCollectibleServingCount = 0;
            mCollectibleHarvestingCount = 0;
            mCollectibleTerrainUnveilingCount = 0;
            mCollectibleDailyLoginCount = 0;
            mMysteryGiftSelectedCount = 0;
            mFriendMysteryGiftSelectedCount = 0;
            mCollectibleFriendVisitCount = 0;

            mLastLoginTime = 0;
            mFirstLoginTime = 0;
            mFirstFriendVisitTime = 0;
            mLastCollectibleGiftBoxSelectedTime = 00;
            mLastFriendVisitTime = 0;
            mLastFriendGiftBoxSelectedTime = 00;

            mCollectibleEntityId = 0;
            mIsCollectibleDailyLoginReward = false;
            mCollectibleAmount = 0;

            mLastCollectibleGiftBoxSkipped = false;
            mLastFriendCollectibleGiftBoxSkipped = false;

            mIsGiftFree = true;
            mIsFriendGiftFree = true;

            mServingMap = new List<SCCollectibleServing>();
            mHarvestingMap = new List<SCCollectibleHarvesting>();
            mTerrainUnveilingMap = new List<SCCollectibleTerrainUnveiling>();
            mDailyLoginMap = new List<SCCollectibleDailyLogin>();
            mFriendVisitingMap = new List<SCCollectibleFriendVisiting>();

        }

        private static SCCollectiblesConfigManager _instance = null;

        /// <summary>
        /// Creates the shared manager on the first call and returns the same object afterwards. The
        /// constructor is public, so another instance made directly would keep its own separate
        /// counters and times.
        /// </summary>
        public static SCCollectiblesConfigManager Instance()
        {
            if (_instance == null)
            {
                _instance = new SCCollectiblesConfigManager();
            }
            return _instance;
        }

        /// <summary>
        /// Clears only the five rule lists. Counters, times, flags and the shared instance stay as
        /// they are. InitFromJSON calls this first, so a reload replaces the rules instead of
        /// appending to them.
        /// </summary>
        public void DeleteInstance()
        {
            mServingMap.Clear();
            mHarvestingMap.Clear();
            mTerrainUnveilingMap.Clear();
            mDailyLoginMap.Clear();
            mFriendVisitingMap.Clear();

        }

        /// <summary>
        /// A null dictionary leaves the current rules untouched. Otherwise every list is cleared
        /// and rebuilt, and a missing top-level key leaves that task with no rules. Within an
        /// entry, missing fields stay 0 and a missing reward list becomes empty. Convert.ToUInt32
        /// throws on negative or non-numeric values, and an element that is not a dictionary
        /// becomes null through the as-cast. An exception then stops the load partway, with the
        /// lists handled before it already filled.
        /// </summary>
        public void InitFromJSON(Dictionary<string, System.Object> inJsonValue)
        {
            if (inJsonValue != null)
            {
                DeleteInstance();

                if (inJsonValue.ContainsKey("serving_infos"))
                {
                    // The as-cast gives null when the value is not a list, so this key must hold a
                    // JSON array for the loop's Count to be read.
                    List<System.Object> inServingInfos = inJsonValue["serving_infos"] as List<System.Object>;
                    for(int inServingInfo = 0; inServingInfo < inServingInfos.Count; inServingInfo++)
                    {
                       Dictionary<string, System.Object> inServingInfoDict = inServingInfos[inServingInfo] as Dictionary<string, System.Object>;

                        SCCollectibleServing inServing = new SCCollectibleServing();
                        // Zeroed first so that absent keys give a level of 0, which applies from
                        // the start, and a cap of 0.
                        inServing.mLevelNum = 0;
                        inServing.mMaxCount = 0;
                        inServing.mProbablityPercent = 0;
                        if (inServingInfoDict.ContainsKey("level_number"))
                        {
                            inServing.mLevelNum = Convert.ToUInt32(inServingInfoDict["level_number"]);
                        }

                        if (inServingInfoDict.ContainsKey("max_count"))
                        {
                            inServing.mMaxCount = Convert.ToUInt32(inServingInfoDict["max_count"]);
                        }

                        if (inServingInfoDict.ContainsKey("probability"))
                        {
                            inServing.mProbablityPercent = Convert.ToUInt32(inServingInfoDict["probability"]);
                        }

                        if (inServingInfoDict.ContainsKey("reward_collectibles"))
                        {
                            List<System.Object> rewards = inServingInfoDict["reward_collectibles"] as List<System.Object>;
                            inServing.mRewardCollectibles = new List<uint>();
                            for (int inReward = 0; inReward < rewards.Count; inReward++)
                            {
                                inServing.mRewardCollectibles.Add (Convert.ToUInt32(rewards[inReward]));
                            }
                        }
                        else
                        {
                            // An entry without reward ids still gets an empty list rather than
                            // null.
                            inServing.mRewardCollectibles = new List<uint>();
                        }

                        // Appended without sorting; the level scans depend on the JSON already
                        // being in ascending level order.
                        mServingMap.Add(inServing);
                    }
                }

                if (inJsonValue.ContainsKey("harvesting_infos"))
                {
                    List<System.Object> inHarvestingInfos = inJsonValue["harvesting_infos"] as List<System.Object>;
                    for (int inHarvestingInfo = 0; inHarvestingInfo < inHarvestingInfos.Count; inHarvestingInfo++)
                    {
                        Dictionary<string, System.Object> inHarvestingInfoDict = inHarvestingInfos[inHarvestingInfo] as Dictionary<string, System.Object>;

                        SCCollectibleHarvesting inHarvesting = new SCCollectibleHarvesting();
                        inHarvesting.mLevelNum = 0;
                        inHarvesting.mMaxCount = 0;
                        // In CanShowCollectible the probability is checked against a roll of 0 to
                        // 99. A value of 0 never passes, and 100 or more always passes.
                        inHarvesting.mProbablityPercent = 0;
                        if (inHarvestingInfoDict.ContainsKey("level_number"))
                        {
                            inHarvesting.mLevelNum = Convert.ToUInt32(inHarvestingInfoDict["level_number"]);
                        }

                        if (inHarvestingInfoDict.ContainsKey("max_count"))
                        {
                            inHarvesting.mMaxCount = Convert.ToUInt32(inHarvestingInfoDict["max_count"]);
                        }

                        if (inHarvestingInfoDict.ContainsKey("probability"))
                        {
                            inHarvesting.mProbablityPercent = Convert.ToUInt32(inHarvestingInfoDict["probability"]);
                        }

                        if (inHarvestingInfoDict.ContainsKey("reward_collectibles"))
                        {
                            List<System.Object> rewards = inHarvestingInfoDict["reward_collectibles"] as List<System.Object>;
                            inHarvesting.mRewardCollectibles = new List<uint>();
                            for (int inReward = 0; inReward < rewards.Count; inReward++)
                            {
                                inHarvesting.mRewardCollectibles.Add(Convert.ToUInt32(rewards[inReward]));
                            }
                        }
                        else
                        {
                            inHarvesting.mRewardCollectibles = new List<uint>();
                        }

                        mHarvestingMap.Add(inHarvesting);
                    }
                }

                if (inJsonValue.ContainsKey("terrain_unvieled_infos"))
                {
                    // Terrain entries follow the same cap and probability rules as harvesting
                    // entries.
                    List<System.Object> inTerrainUnveilingInfos = inJsonValue["terrain_unvieled_infos"] as List<System.Object>;
                    for (int inTerrainUnveilingInfo = 0; inTerrainUnveilingInfo < inTerrainUnveilingInfos.Count; inTerrainUnveilingInfo++)
                    {
                        Dictionary<string, System.Object> inTerrainUnveilingInfoDict = inTerrainUnveilingInfos[inTerrainUnveilingInfo] as Dictionary<string, System.Object>;

                        SCCollectibleTerrainUnveiling inTerrainUnveiling = new SCCollectibleTerrainUnveiling();
                        inTerrainUnveiling.mLevelNum = 0;
                        inTerrainUnveiling.mMaxCount = 0;
                        inTerrainUnveiling.mProbablityPercent = 0;
                        if (inTerrainUnveilingInfoDict.ContainsKey("level_number"))
                        {
                            inTerrainUnveiling.mLevelNum = Convert.ToUInt32(inTerrainUnveilingInfoDict["level_number"]);
                        }

                        if (inTerrainUnveilingInfoDict.ContainsKey("max_count"))
                        {
                            inTerrainUnveiling.mMaxCount = Convert.ToUInt32(inTerrainUnveilingInfoDict["max_count"]);
                        }

                        if (inTerrainUnveilingInfoDict.ContainsKey("probability"))
                        {
                            inTerrainUnveiling.mProbablityPercent = Convert.ToUInt32(inTerrainUnveilingInfoDict["probability"]);
                        }

                        if (inTerrainUnveilingInfoDict.ContainsKey("reward_collectibles"))
                        {
                            List<System.Object> rewards = inTerrainUnveilingInfoDict["reward_collectibles"] as List<System.Object>;
                            inTerrainUnveiling.mRewardCollectibles = new List<uint>();
                            for (int inReward = 0; inReward < rewards.Count; inReward++)
                            {
                                inTerrainUnveiling.mRewardCollectibles.Add(Convert.ToUInt32(rewards[inReward]));
                            }
                        }
                        else
                        {
                            inTerrainUnveiling.mRewardCollectibles = new List<uint>();
                        }

                        mTerrainUnveilingMap.Add(inTerrainUnveiling);
                    }
                }

                if (inJsonValue.ContainsKey("daily_login_infos"))
                {
                    List<System.Object> inDailyLoginInfos = inJsonValue["daily_login_infos"] as List<System.Object>;
                    for (int inDailyLoginInfo = 0; inDailyLoginInfo < inDailyLoginInfos.Count; inDailyLoginInfo++)
                    {
                        Dictionary<string, System.Object> inDailyLoginInfoDict = inDailyLoginInfos[inDailyLoginInfo] as Dictionary<string, System.Object>;
                        SCCollectibleDailyLogin inDailyLogin = new SCCollectibleDailyLogin();
                        inDailyLogin.mLevelNum = 0;
                        inDailyLogin.mMaxCount = 0;
                        // time_in_hours is the wait between free gifts. mstry_gft_time and
                        // mstry_gft_skip_time are the waits, in hours, before a mystery gift,
                        // counted from when the last box was taken or skipped.
                        inDailyLogin.mTimeInHours = 0;
                        inDailyLogin.mNextMysteryGiftTime = 0;
                        inDailyLogin.mNextMysteryGiftSkipTime = 0;
                        if (inDailyLoginInfoDict.ContainsKey("level_number"))
                        {
                            inDailyLogin.mLevelNum = Convert.ToUInt32(inDailyLoginInfoDict["level_number"]);
                        }

                        if (inDailyLoginInfoDict.ContainsKey("max_count"))
                        {
                            inDailyLogin.mMaxCount = Convert.ToUInt32(inDailyLoginInfoDict["max_count"]);
                        }


                        if (inDailyLoginInfoDict.ContainsKey("time_in_hours"))
                        {
                            inDailyLogin.mTimeInHours = Convert.ToUInt32(inDailyLoginInfoDict["time_in_hours"]);
                        }

                        if (inDailyLoginInfoDict.ContainsKey("mstry_gft_time"))
                        {
                            // A fractional JSON number is rounded to a whole value by
                            // Convert.ToUInt32, so mystery waits are whole hours.
                            inDailyLogin.mNextMysteryGiftTime = Convert.ToUInt32(inDailyLoginInfoDict["mstry_gft_time"]);
                        }

                        if (inDailyLoginInfoDict.ContainsKey("mstry_gft_skip_time"))
                        {
                            inDailyLogin.mNextMysteryGiftSkipTime = Convert.ToUInt32(inDailyLoginInfoDict["mstry_gft_skip_time"]);
                        }

                        if (inDailyLoginInfoDict.ContainsKey("reward_collectibles"))
                        {
                            List<System.Object> rewards = inDailyLoginInfoDict["reward_collectibles"] as List<System.Object>;
                            inDailyLogin.mRewardCollectibles = new List<uint>();
                            for (int inReward = 0; inReward < rewards.Count; inReward++)
                            {
                                inDailyLogin.mRewardCollectibles.Add(Convert.ToUInt32(rewards[inReward]));
                            }
                        }
                        else
                        {
                            inDailyLogin.mRewardCollectibles = new List<uint>();
                        }


                        mDailyLoginMap.Add(inDailyLogin);
                    }
                }

                if (inJsonValue.ContainsKey("friend_visit_infos"))
                {
                    List<System.Object> inFriendVisitInfos = inJsonValue["friend_visit_infos"] as List<System.Object>;
                    for (int inFriendVisitInfo = 0; inFriendVisitInfo < inFriendVisitInfos.Count; inFriendVisitInfo++)
                    {
                        Dictionary<string, System.Object> inFriendVisitInfoDict = inFriendVisitInfos[inFriendVisitInfo] as Dictionary<string, System.Object>;
                        // Friend visit entries use the same fields and defaults as daily login
                        // entries. A separate list lets the two tasks have different waits and
                        // caps.
                        SCCollectibleFriendVisiting inFriendVisit = new SCCollectibleFriendVisiting();
                        inFriendVisit.mLevelNum = 0;
                        inFriendVisit.mMaxCount = 0;
                        inFriendVisit.mTimeInHours = 0;
                        inFriendVisit.mNextMysteryGiftTime = 0;
                        inFriendVisit.mNextMysteryGiftSkipTime = 0;
                        if (inFriendVisitInfoDict.ContainsKey("level_number"))
                        {
                            inFriendVisit.mLevelNum = Convert.ToUInt32(inFriendVisitInfoDict["level_number"]);
                        }

                        if (inFriendVisitInfoDict.ContainsKey("max_count"))
                        {
                            inFriendVisit.mMaxCount = Convert.ToUInt32(inFriendVisitInfoDict["max_count"]);
                        }


                        if (inFriendVisitInfoDict.ContainsKey("time_in_hours"))
                        {
                            inFriendVisit.mTimeInHours = Convert.ToUInt32(inFriendVisitInfoDict["time_in_hours"]);
                        }

                        if (inFriendVisitInfoDict.ContainsKey("mstry_gft_time"))
                        {
                            inFriendVisit.mNextMysteryGiftTime = Convert.ToUInt32(inFriendVisitInfoDict["mstry_gft_time"]);
                        }

                        if (inFriendVisitInfoDict.ContainsKey("mstry_gft_skip_time"))
                        {
                            inFriendVisit.mNextMysteryGiftSkipTime = Convert.ToUInt32(inFriendVisitInfoDict["mstry_gft_skip_time"]);
                        }

                        if (inFriendVisitInfoDict.ContainsKey("reward_collectibles"))
                        {
                            List<System.Object> rewards = inFriendVisitInfoDict["reward_collectibles"] as List<System.Object>;
                            inFriendVisit.mRewardCollectibles = new List<uint>();
                            for (int inReward = 0; inReward < rewards.Count; inReward++)
                            {
                                inFriendVisit.mRewardCollectibles.Add(Convert.ToUInt32(rewards[inReward]));
                            }
                        }
                        else
                        {
                            inFriendVisit.mRewardCollectibles = new List<uint>();
                        }


                        mFriendVisitingMap.Add(inFriendVisit);
                    }
                }
            }
        }

        /// <summary>
        /// Used to check if the mystery gift box is skipped or used for a particular task / reward type
        /// </summary>
        public void SetLastGiftBoxSkipped(SCCollectibleTasks inType, bool inSkipped)
        {
            switch (inType)
            {
                case SCCollectibleTasks.eSCCollectibleDailyLogin:
                    {
                        mLastCollectibleGiftBoxSkipped = inSkipped;
                    }
                    break;
                case SCCollectibleTasks.eSCCollectibleFriendVisiting:
                    {
                        mLastFriendCollectibleGiftBoxSkipped = inSkipped;
                    }
                    break;
                default:
                    break;
            }
        }

        /// Used to check for both login and friend visit
        /// 
        public bool GetLastGiftBoxSkipped(SCCollectibleTasks inType)
        {
            bool isLastGiftBoxSkipped = false;
            switch (inType)
            {
                case SCCollectibleTasks.eSCCollectibleDailyLogin:
                    {
                        isLastGiftBoxSkipped = mLastCollectibleGiftBoxSkipped;
                    }
                    break;
                case SCCollectibleTasks.eSCCollectibleFriendVisiting:
                    {
                        isLastGiftBoxSkipped = mLastFriendCollectibleGiftBoxSkipped;
                    }
                    break;
                default:
                    break;
            }
            return isLastGiftBoxSkipped;
        }

        /// <summary>
        /// Used to check if the reward is free or paid
        /// </summary>
        public bool IsGiftFree(SCCollectibleTasks inType)
        {
            bool isFree = false;
            switch (inType)
            {
                case SCCollectibleTasks.eSCCollectibleDailyLogin:
                    {
                        isFree = mIsGiftFree;
                    }
                    break;
                case SCCollectibleTasks.eSCCollectibleFriendVisiting:
                    {
                        isFree = mIsFriendGiftFree;
                    }
                    break;
                default:
                    break;
            }
            return isFree;
        }

        /// <summary>
        /// Used to set if the reward is free or paid
        /// </summary>
        public void UpdateIsGiftFree(SCCollectibleTasks inType, bool inGiftFree)
        {
            switch (inType)
            {
                case SCCollectibleTasks.eSCCollectibleDailyLogin:
                    {
                        mIsGiftFree = inGiftFree;
                    }
                    break;
                case SCCollectibleTasks.eSCCollectibleFriendVisiting:
                    {
                        mIsFriendGiftFree = inGiftFree;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// returns the number of items rewarded for a collectible type
        /// </summary>
        public int GetCollectibleCount(SCCollectibleTasks inType)
        {
            int countToReturn = 0;

            switch (inType)
            {
                case SCCollectibleTasks.eSCCollectibleServing:
                    {
                        countToReturn = mCollectibleServingCount;
                    }
                    break;
                case SCCollectibleTasks.eSCCollectibleHarvesting:
                    {
                        countToReturn = mCollectibleHarvestingCount;
                    }
                    break;
                case SCCollectibleTasks.eSCCollectibleTerrainUnveiling:
                    {
                        countToReturn = mCollectibleTerrainUnveilingCount;
                    }
                    break;
                case SCCollectibleTasks.eSCCollectibleDailyLogin:
                    {
                        countToReturn = mCollectibleDailyLoginCount;
                    }
                    break;
                case SCCollectibleTasks.eSCCollectibleFriendVisiting:
                    {
                        countToReturn = mCollectibleFriendVisitCount;
                    }
                    break;

                default:
                    break;
            }

            return countToReturn;
        }

        /// Updates the number of items collected for a collectible type
        /// 
        public void UpdateCollectibleCount(SCCollectibleTasks inType, int inAddCount = 1)
        {
            switch (inType)
            {
                case SCCollectibleTasks.eSCCollectibleServing:
                    {
                        mCollectibleServingCount += inAddCount;
                        if (mCollectibleServingCount < 0)
                        {
                            mCollectibleServingCount = 0;
                        }
                    }
                    break;
                case SCCollectibleTasks.eSCCollectibleHarvesting:
                    {
                        mCollectibleHarvestingCount += inAddCount;
                        if (mCollectibleHarvestingCount < 0)
                        {
                            mCollectibleHarvestingCount = 0;
                        }
                    }
                    break;
                case SCCollectibleTasks.eSCCollectibleTerrainUnveiling:
                    {
                        mCollectibleTerrainUnveilingCount += inAddCount;
                        if (mCollectibleTerrainUnveilingCount < 0)
                        {
                            mCollectibleTerrainUnveilingCount = 0;
                        }
                    }
                    break;
                case SCCollectibleTasks.eSCCollectibleDailyLogin:
                    {
                        mCollectibleDailyLoginCount += inAddCount;
                        if (mCollectibleDailyLoginCount < 0)
                        {
                            mCollectibleDailyLoginCount = 0;
                        }
                    }
                    break;
                case SCCollectibleTasks.eSCCollectibleFriendVisiting:
                    {
                        mCollectibleFriendVisitCount += inAddCount;
                        if (mCollectibleFriendVisitCount < 0)
                        {
                            mCollectibleFriendVisitCount = 0;
                        }
                    }
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Mystery gift box
        /// </summary>
        public int GetMysteryGiftSelectedCount(SCCollectibleTasks inType)
        {
            int countToReturn = 0;

            switch (inType)
            {
                case SCCollectibleTasks.eSCCollectibleDailyLogin:
                    {
                        countToReturn = mMysteryGiftSelectedCount;
                    }
                    break;
                case SCCollectibleTasks.eSCCollectibleFriendVisiting:
                    {
                        countToReturn = mFriendMysteryGiftSelectedCount;
                    }
                    break;
                default:
                    break;
            }
            return countToReturn;
        }

        /// <summary>
        /// Clamped at 0 like the collectible counters. Once a count reaches the configured maximum,
        /// CanShowCollectible offers no more mystery gifts until a free gift in a new 24-hour
        /// window resets it.
        /// </summary>
        public void UpdateMysteryGiftSelectedCount(SCCollectibleTasks inType, int inAddCount = 1)
        {
            switch (inType)
            {
                case SCCollectibleTasks.eSCCollectibleDailyLogin:
                    {
                        mMysteryGiftSelectedCount += inAddCount;
                        if (mMysteryGiftSelectedCount < 0)
                        {
                            mMysteryGiftSelectedCount = 0;
                        }
                    }
                    break;
                case SCCollectibleTasks.eSCCollectibleFriendVisiting:
                    {
                        mFriendMysteryGiftSelectedCount += inAddCount;
                        if (mFriendMysteryGiftSelectedCount < 0 )
                        {
                            mFriendMysteryGiftSelectedCount = 0;
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// Returns the time last gift box was selected by for a collectible type
        /// Used for mysterybox
        /// 
        public double GetGiftBoxSelectedTime(SCCollectibleTasks inType)
        {
            double timeToReturn = 0;

            switch (inType)
            {
                case SCCollectibleTasks.eSCCollectibleDailyLogin:
                    {
                        timeToReturn = mLastCollectibleGiftBoxSelectedTime;
                    }
                    break;

                case SCCollectibleTasks.eSCCollectibleFriendVisiting:
                    {
                        timeToReturn = mLastFriendGiftBoxSelectedTime;
                    }
                    break;
                default:
                    break;
            }
            return timeToReturn;
        }

        /// <summary>
        /// Returns the last free login or friend-visit time, from which CanShowCollectible measures
        /// time_in_hours; other task types give 0.
        /// </summary>
        public double GetCollectibibleTime(SCCollectibleTasks inType)
        {
            double timeToReturn = 0;

            switch (inType)
            {
                case SCCollectibleTasks.eSCCollectibleDailyLogin:
                    {
                        timeToReturn = mLastLoginTime;
                    }
                    break;

                case SCCollectibleTasks.eSCCollectibleFriendVisiting:
                    {
                        timeToReturn = mLastFriendVisitTime;
                    }
                    break;
                default:
                    break;
            }
            return timeToReturn;
        }

        /// <summary>
        /// Start of the current 24-hour window. Once the current time passes it by 24 hours, the
        /// next CanShowCollectible call resets that task's counts.
        /// </summary>
        public double GetFirstFreeCollectibleTime(SCCollectibleTasks inType)
        {
            double timeToReturn = 0;

            switch (inType)
            {
                case SCCollectibleTasks.eSCCollectibleDailyLogin:
                    {
                        timeToReturn = mFirstLoginTime;
                    }
                    break;

                case SCCollectibleTasks.eSCCollectibleFriendVisiting:
                    {
                        timeToReturn = mFirstFriendVisitTime;
                    }
                    break;
                default:
                    break;
            }
            return timeToReturn;
        }

        /// <summary>
        /// Updates the time last free collectible was collected for a collectible type
        /// </summary>
        public void UpdateFreeCollectibleCollectedTime(SCCollectibleTasks inType, double inTime = 0)
        {
            switch (inType)
            {
                case SCCollectibleTasks.eSCCollectibleDailyLogin:
                    {
                        if (inTime > 0)
                        {
                            mLastLoginTime = inTime;
                        }
                    }
                    break;

                case SCCollectibleTasks.eSCCollectibleFriendVisiting:
                    {
                        if (inTime > 0)
                        {
                            if (mLastFriendVisitTime < inTime)
                            {
                                mLastFriendVisitTime = inTime;
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Sets the start of the 24-hour window directly and ignores 0 or negative times. Unlike
        /// UpdateCollectibleTime, it stamps the window start without checking whether the count is
        /// still 0.
        /// </summary>
        public void UpdateFirstFreeCollectibleCollectedTime(SCCollectibleTasks inType, double inTime = 0)
        {
            switch (inType)
            {
                case SCCollectibleTasks.eSCCollectibleDailyLogin:
                    {
                        if (inTime > 0)
                        {
                            mFirstLoginTime = inTime;
                        }
                    }
                    break;

                case SCCollectibleTasks.eSCCollectibleFriendVisiting:
                    {
                        if (inTime > 0)
                        {
                            mFirstFriendVisitTime = inTime;
                        }

                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Updates the time last gift box was selected for a collectible type
        /// Used for mysterybox
        /// </summary>
        public void UpdateLastGiftBoxSelectedTime(SCCollectibleTasks inType, double inTime = 0)
        {
            switch (inType)
            {
                case SCCollectibleTasks.eSCCollectibleDailyLogin:
                    {
                        if (inTime > 0)
                        {
                            mLastCollectibleGiftBoxSelectedTime = inTime;
                        }
                    }
                    break;

                case SCCollectibleTasks.eSCCollectibleFriendVisiting:
                    {
                        if (inTime > 0)
                        {
                            mLastFriendGiftBoxSelectedTime = inTime;
                        }
                    }
                    break;
                default:
                    break;
            }
        }


        /// Sets the collectible item that is available for the player to collect
        /// 
        public void UpdateCollectibleToBeCollected(uint inType, int inColledCount = 0, bool isDailyBonusReward = false)
        {
            mCollectibleEntityId = inType;
            mCollectibleAmount = inColledCount;
            mIsCollectibleDailyLoginReward = isDailyBonusReward;
        }

        public uint GetCollectibleToBeCollectedId()
        {
            return mCollectibleEntityId;
        }

        public int GetCollectibleToBeCollectedAmount()
        {
            return mCollectibleAmount;
        }

        /// Used for mystery box when collecting for login
        /// 
        public bool IsCollectibleDailyLoginReward()
        {
            return mIsCollectibleDailyLoginReward;
        }

        /// <summary>
        /// Used internally
        /// </summary>
        public void UpdateCollectibleTime(SCCollectibleTasks inType, double inTime = 0)
        {
            switch (inType)
            {
                case SCCollectibleTasks.eSCCollectibleDailyLogin:
                    {
                        if (inTime > 0)
                        {
                            if (mIsGiftFree == true)
                            {
                                if (mCollectibleDailyLoginCount == 0)
                                {
                                    mFirstLoginTime = inTime;
                                }
                                mLastLoginTime = inTime;
                                mLastCollectibleGiftBoxSelectedTime = inTime;
                            }
                            else
                            {
                                mLastCollectibleGiftBoxSelectedTime = inTime;
                            }
                        }
                    }
                    break;

                case SCCollectibleTasks.eSCCollectibleFriendVisiting:
                    {
                        if (inTime > 0)
                        {
                            if (mIsFriendGiftFree == true)
                            {
                                if (mCollectibleFriendVisitCount == 0)
                                {
                                    mFirstFriendVisitTime = inTime;
                                }
                                mLastFriendVisitTime = inTime;
                                mLastFriendGiftBoxSelectedTime = inTime;
                            }
                            else
                            {
                                mLastFriendGiftBoxSelectedTime = inTime;
                            }
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Checks if x period has passed since the collectible was last showed
        /// </summary>
        /// <returns> Returns the entity id of the collectible item else returns 0 </returns>
        public uint CanShowCollectible(SCCollectibleTasks inType)
        {
            uint itemToCollectEntityID = 0;

            uint maxCount = 0;
            uint probability = 0;
            // The level scans below keep the values of the last entry whose level_number is at or
            // below this level.
            uint levelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber();

            // Read once up front. When mystery gifts are disabled, only free login or friend gifts
            // can be offered.
            bool isMysteryGiftEnabled = SCGameVariablesConfigManager.Instance().IsMysteryGiftEnabled();


            switch (inType)
            {
                case SCCollectibleTasks.eSCCollectibleServing:
                    {
                        // Serving has no cap or probability check here. GetItemToCollect falls
                        // back to coins, so whenever a coin collectible entity exists, every
                        // serving call yields an item and sends the event.
                        itemToCollectEntityID = GetItemToCollect((uint)inType);
                        if (itemToCollectEntityID > 0)
                        {
                            SCEventManager.Instance.SendCollectableReceivedEvent((int)itemToCollectEntityID, (int)inType);
                        }
                    }
                    break;
                case SCCollectibleTasks.eSCCollectibleHarvesting:
                    {
                        int collectibleInterval = -1;
                        // The scan stops at the first entry above the player's level. With entries
                        // at levels 1, 5 and 10, a level 7 player gets the cap and probability of
                        // the level 5 entry. If no entry is at or below the level, both stay 0 and
                        // no reward is given.
                        for (int inHarvesting = 0; inHarvesting < mHarvestingMap.Count; inHarvesting++)
                        {
                            if (mHarvestingMap[inHarvesting].mLevelNum <= levelNumber)
                            {
                                collectibleInterval++;
                                maxCount = mHarvestingMap[inHarvesting].mMaxCount;
                                probability = mHarvestingMap[inHarvesting].mProbablityPercent;
                            }
                            else
                            {
                                break;
                            }
                        }

                        // Random.Range with int bounds excludes the upper bound, so the roll is 0
                        // to 99, and a probability of 30 passes on 30 of the 100 values. Because
                        // && short-circuits, the roll happens only after the cap and probability
                        // checks pass.
                        if (maxCount > 0 && maxCount > mCollectibleHarvestingCount && probability > 0 && UnityEngine.Random.Range(0, 100) < probability)
                        {
                            itemToCollectEntityID = GetItemToCollect((uint)inType);
                        }

                        if (itemToCollectEntityID > 0)
                        {
                            SCEventManager.Instance.SendCollectableReceivedEvent((int)itemToCollectEntityID, (int)inType);
                        }
                    }
                    break;
                case SCCollectibleTasks.eSCCollectibleTerrainUnveiling:
                    {
                        int collectibleInterval = -1;
                        // Same scan and the same cap and probability roll as harvesting, against
                        // the terrain count.
                        for (int inTerrainUnveiling = 0; inTerrainUnveiling < mTerrainUnveilingMap.Count; inTerrainUnveiling++)
                        {
                            if (mTerrainUnveilingMap[inTerrainUnveiling].mLevelNum <= levelNumber)
                            {
                                collectibleInterval++;
                                maxCount = mTerrainUnveilingMap[inTerrainUnveiling].mMaxCount;
                                probability = mTerrainUnveilingMap[inTerrainUnveiling].mProbablityPercent;
                            }
                            else
                            {
                                break;
                            }
                        }
                        if (maxCount > 0 && maxCount > mCollectibleTerrainUnveilingCount && probability > 0 && UnityEngine.Random.Range(0, 100) < probability)
                        {
                            itemToCollectEntityID = GetItemToCollect((uint)inType);
                        }
                        if (itemToCollectEntityID > 0)
                        {
                            SCEventManager.Instance.SendCollectableReceivedEvent((int)itemToCollectEntityID, (int)inType);
                        }
                    }
                    break;
                case SCCollectibleTasks.eSCCollectibleDailyLogin:
                    {
                        // The 24-hour window for resetting the counts is fixed here and does not
                        // depend on the configured time_in_hours.
                        double inLoginTimerInterval = 24;
                        double timeInHours = 0;
                        double nextMysteryGiftTime = 0;
                        double nextMysteryGiftSkipTime = 0;

                        // The login path passes 0 and the friend path passes 1 when fetching the
                        // maximum number of mystery gifts.
                        int mysteryGiftMaxCount = SCMysteryGiftBoxConfigManager.Instance.GetMaximumMysteryGiftCount(0);
                        {
                            int collectibleInterval = -1;
                            for (int inDailyLogin = 0; inDailyLogin < mDailyLoginMap.Count; inDailyLogin++)
                            {
                                if (mDailyLoginMap[inDailyLogin].mLevelNum <= levelNumber)
                                {
                                    collectibleInterval++;
                                    // Each qualifying entry overwrites the wait, cap and both
                                    // mystery waits, so the values of the highest qualifying level
                                    // win.
                                    timeInHours = mDailyLoginMap[inDailyLogin].mTimeInHours;
                                    maxCount = mDailyLoginMap[inDailyLogin].mMaxCount;
                                    nextMysteryGiftTime = mDailyLoginMap[inDailyLogin].mNextMysteryGiftTime;
                                    nextMysteryGiftSkipTime = mDailyLoginMap[inDailyLogin].mNextMysteryGiftSkipTime;

                                    // TelraRa replaces the configured wait with a global
                                    // interval converted from seconds to hours, and multiplies the
                                    // daily cap. For example, a cap of 3 with a multiplier of 2
                                    // allows 6. The interval is divided as an int before it is
                                    // stored as a double, so any partial hour is dropped.
                                    if (SCTelraRaManager.Instance().IsActive())
                                    {
                                        int mPILGenerationMultiplier = SCTelraRaManager.Instance().GetBenifitValueForBenifitType(TelraRaBenifitType.eIncreasedFreqOfRoadSideGift);
                                        {
                                            int pILInterval = SCGameVariablesConfigManager.Instance().GetPILFreeGiftGenerationInterval();

                                            timeInHours = pILInterval / SCUtilities.SC_SECONDS_PER_HOUR;

                                            {
                                                maxCount = maxCount * (uint)mPILGenerationMultiplier;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    break;
                                }
                            }

                            // When 24 hours have passed since the first free login gift, the count
                            // restarts at 0 and the mystery count is set to its maximum. This
                            // blocks mystery gifts until a free gift is handed out below. While
                            // mFirstLoginTime is still 0, this check always passes.
                            if (mFirstLoginTime + SCGameTimeManager.Instance().GetHoursInSeconds(inLoginTimerInterval) < SCGameTimeManager.Instance().GetCurrentTime())
                            {
                                mCollectibleDailyLoginCount = 0;
                                mMysteryGiftSelectedCount = mysteryGiftMaxCount;
                            }
                            // Free gifts are checked first. One is due when time_in_hours has
                            // passed since the last free gift and the count is under the cap. For
                            // example, with time_in_hours 4 and the last gift at hour 10, a gift
                            // is due after hour 14 if fewer than max_count gifts were taken in
                            // this window.
                            if (mLastLoginTime + SCGameTimeManager.Instance().GetHoursInSeconds(timeInHours) < SCGameTimeManager.Instance().GetCurrentTime() && mCollectibleDailyLoginCount < maxCount)
                            {
                                {
                                    // The first free gift of a window reopens mystery gifts by
                                    // clearing the count that the window expiry set to its
                                    // maximum.
                                    if (mCollectibleDailyLoginCount == 0)
                                    {
                                        mMysteryGiftSelectedCount = 0;
                                    }
                                    // Marking the gift free here makes the later
                                    // UpdateCollectibleTime call stamp the free-gift times.
                                    mIsGiftFree = true;
                                    itemToCollectEntityID = GetItemToCollectForLogin((uint)inType, false);   //  isMysteryGiftReward
                                }
                            }
                            else if (isMysteryGiftEnabled && mLastCollectibleGiftBoxSkipped == false && (mLastCollectibleGiftBoxSelectedTime + SCGameTimeManager.Instance().GetHoursInSeconds(nextMysteryGiftTime)) < SCGameTimeManager.Instance().GetCurrentTime()
                                 && (mMysteryGiftSelectedCount < mysteryGiftMaxCount))
                            {
                                // Reached only when no free gift is due. This branch needs mystery
                                // gifts enabled, the last box taken rather than skipped,
                                // mstry_gft_time hours passed since then, and fewer mystery gifts
                                // than the maximum. The flag is set false so IsGiftFree and
                                // UpdateCollectibleTime treat the gift as paid.
                                mIsGiftFree = false;
                                itemToCollectEntityID = GetItemToCollectForLogin((uint)inType, true);
                            }
                            else if (isMysteryGiftEnabled && mLastCollectibleGiftBoxSkipped == true && (mLastCollectibleGiftBoxSelectedTime + SCGameTimeManager.Instance().GetHoursInSeconds(nextMysteryGiftSkipTime)) < SCGameTimeManager.Instance().GetCurrentTime()
                                 && (mMysteryGiftSelectedCount < mysteryGiftMaxCount))
                            {
                                // Same as the branch above, but after a skipped box the wait is
                                // mstry_gft_skip_time instead.
                                mIsGiftFree = false;
                                itemToCollectEntityID = GetItemToCollectForLogin((uint)inType, true);
                            }

                            // The event is sent only for a nonzero id, so an empty result raises
                            // nothing.
                            if (itemToCollectEntityID > 0)
                            {
                                SCEventManager.Instance.SendCollectableReceivedEvent((int)itemToCollectEntityID, (int)inType);
                            }
                        }
                    }
                    break;
                case SCCollectibleTasks.eSCCollectibleFriendVisiting:
                    {
                        // Friend visits use the same fixed 24-hour window for resetting their
                        // counts.
                        double inLoginTimerInterval = 24;
                        double timeInHours = 0;
                        double nextMysteryGiftTime = 0;
                        double nextMysteryGiftSkipTime = 0;

                        {
                            int collectibleInterval = -1;
                            for (int inFriendVisit = 0; inFriendVisit < mFriendVisitingMap.Count; inFriendVisit++)
                            {
                                if (mFriendVisitingMap[inFriendVisit].mLevelNum <= levelNumber)
                                {
                                    collectibleInterval++;
                                    timeInHours = mFriendVisitingMap[inFriendVisit].mTimeInHours;
                                    maxCount = mFriendVisitingMap[inFriendVisit].mMaxCount;
                                    nextMysteryGiftTime = mFriendVisitingMap[inFriendVisit].mNextMysteryGiftTime;
                                    nextMysteryGiftSkipTime = mFriendVisitingMap[inFriendVisit].mNextMysteryGiftSkipTime;

                                    // For friend visits, TelraRa shortens the configured
                                    // wait instead of replacing it. For example, 6 hours with a
                                    // multiplier of 3 becomes 2 hours, and the cap is multiplied
                                    // by the same factor.
                                    if (SCTelraRaManager.Instance().IsActive())
                                    {
                                        int mPILGenerationMultiplier = SCTelraRaManager.Instance().GetBenifitValueForBenifitType(TelraRaBenifitType.eIncreasedFreqOfRoadSideGift);
                                        {
                                            timeInHours = timeInHours / mPILGenerationMultiplier;

                                            {
                                                maxCount = maxCount * (uint)mPILGenerationMultiplier;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    break;
                                }
                            }

                            int mysteryGiftMaxCount = SCMysteryGiftBoxConfigManager.Instance.GetMaximumMysteryGiftCount(1);

                            // Same window rule as login, driven by mFirstFriendVisitTime and the
                            // friend counters.
                            if (mFirstFriendVisitTime + SCGameTimeManager.Instance().GetHoursInSeconds(inLoginTimerInterval) < SCGameTimeManager.Instance().GetCurrentTime())
                            {
                                mCollectibleFriendVisitCount = 0;
                                mFriendMysteryGiftSelectedCount = mysteryGiftMaxCount;
                            }

                            if (mLastFriendVisitTime + SCGameTimeManager.Instance().GetHoursInSeconds(timeInHours) < SCGameTimeManager.Instance().GetCurrentTime() && mCollectibleFriendVisitCount < maxCount)
                            {
                                mIsFriendGiftFree = true;
                                if (mCollectibleFriendVisitCount == 0)
                                {
                                    mFriendMysteryGiftSelectedCount = 0;
                                }

                                // A nonzero id from the tutorial handler takes priority over the
                                // random pick; only 0 falls through to GetItemToCollectForLogin.
                                itemToCollectEntityID = (uint)SCTutorialManager.Instance().GetTutorialHandler().GetCollectibleItemToCollect();

                                if (itemToCollectEntityID == 0)
                                {
                                    // For friend visits, the recipe or farm item category in
                                    // GetItemToCollectForLogin always gives 0, because that
                                    // category is limited to the daily login task.
                                    itemToCollectEntityID = GetItemToCollectForLogin((uint)inType, false); //  isMysteryGiftReward
                                }
                            }
                            else if (isMysteryGiftEnabled && mLastFriendCollectibleGiftBoxSkipped == false && (mLastFriendGiftBoxSelectedTime + SCGameTimeManager.Instance().GetHoursInSeconds(nextMysteryGiftTime)) < SCGameTimeManager.Instance().GetCurrentTime()
                                 && (mFriendMysteryGiftSelectedCount < mysteryGiftMaxCount))
                            {
                                // Mystery friend gift after a taken box, under the same rules as
                                // the login branch but using the friend flag, times and counts.
                                mIsFriendGiftFree = false;
                                itemToCollectEntityID = GetItemToCollectForLogin((uint)inType, true);
                            }
                            else if (isMysteryGiftEnabled && mLastFriendCollectibleGiftBoxSkipped == true && (mLastFriendGiftBoxSelectedTime + SCGameTimeManager.Instance().GetHoursInSeconds(nextMysteryGiftSkipTime)) < SCGameTimeManager.Instance().GetCurrentTime()
                                 && (mFriendMysteryGiftSelectedCount < mysteryGiftMaxCount))
                            {
                                // Friend mystery gift after a skipped box, timed from
                                // mstry_gft_skip_time.
                                mIsFriendGiftFree = false;
                                itemToCollectEntityID = GetItemToCollectForLogin((uint)inType, true);
                            }

                            if (itemToCollectEntityID > 0)
                            {
                                SCEventManager.Instance.SendCollectableReceivedEvent((int)itemToCollectEntityID, (int)inType);
                            }
                        }
                    }
                    break;

                default:
                    break;
            }

            return itemToCollectEntityID;
        }


        /// <summary>
        /// collectible rule for login with mystery gift box
        /// </summary>
        public uint GetItemToCollectForMysteryGiftBox(uint inTaskType)
        {
            uint itemToReturn = 0;

            #region *** Goodies ***
            // Goodies are offered only while the player's goodies are at or below half their
            // limit.
            if (CanCreditGoodies())
            {
                {
                    itemToReturn = (uint)GetCollectibleEntity((int)SCCollectibleSubTypes.eSCCollectibleTypeGoodies);
                }
            }
            #endregion

            if (itemToReturn == 0)
            {
                // Falls back to a storage upgrade item picked for the given task.
                itemToReturn = GetCollectibleItem(inTaskType);
            }

            #region *** Cash ***
            if (itemToReturn == 0)
            {
                if (CanCreditCash())
                {
                    {
                        itemToReturn = (uint)GetCollectibleEntity((int)SCCollectibleSubTypes.eSCCollectibleTypeCash);
                    }
                }
            }
            #endregion
            #region *** Coins ***
            // Coins have no eligibility check, so this returns 0 only when no coin collectible
            // entity exists.
            if (itemToReturn == 0)
            {
                {
                    itemToReturn = (uint)GetCollectibleEntity((int)SCCollectibleSubTypes.eSCCollectibleTypeCoin);
                }
            }
            #endregion

            return itemToReturn;
        }

        /// <summary>
        /// Returns the id of the first entity listed for the given collectible sub-type. It returns
        /// 0 when that list is empty, its first element is null, or the sub-type is not one of the
        /// four handled cases. Only the first entity is ever used, so the entity manager's order
        /// decides which one.
        /// </summary>
        public uint GetCollectibleEntity(int inCollectibleSubTypes)
        {
            uint itemToReturn = 0;
            switch (inCollectibleSubTypes)
            {
                case (int)SCCollectibleSubTypes.eSCCollectibleTypeCash:
                    {
                        List<SCGameEntity> listOfGameEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeCollectible, (int)SCCollectibleSubTypes.eSCCollectibleTypeCash);
                        if (listOfGameEntities.Count > 0)
                        {
                            SCGameEntity gameEntity = listOfGameEntities[0];
                            if (gameEntity != null)
                            {
                                itemToReturn = gameEntity.GetEntityID();
                            }
                        }
                    }
                    break;

                case (int)SCCollectibleSubTypes.eSCCollectibleTypeGoodies:
                    {
                        List<SCGameEntity> listOfGameEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeCollectible, (int)SCCollectibleSubTypes.eSCCollectibleTypeGoodies);
                        if (listOfGameEntities.Count > 0)
                        {
                            SCGameEntity gameEntity = listOfGameEntities[0];
                            if (gameEntity != null)
                            {
                                itemToReturn = gameEntity.GetEntityID();
                            }
                        }
                    }
                    break;

                case (int)SCCollectibleSubTypes.eSCCollectibleTypeChefHats:
                    {
                        List<SCGameEntity> listOfGameEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeCollectible, (int)SCCollectibleSubTypes.eSCCollectibleTypeChefHats);
                        if (listOfGameEntities.Count > 0)
                        {
                            SCGameEntity gameEntity = listOfGameEntities[0];
                            if (gameEntity != null)
                            {
                                {
                                    itemToReturn = gameEntity.GetEntityID();
                                }
                            }
                        }
                    }
                    break;

                case (int)SCCollectibleSubTypes.eSCCollectibleTypeCoin:
                    {
                        List<SCGameEntity> listOfGameEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeCollectible, (int)SCCollectibleSubTypes.eSCCollectibleTypeCoin);
                        if (listOfGameEntities.Count > 0)
                        {
                            SCGameEntity gameEntity = listOfGameEntities[0];
                            if (gameEntity != null)
                            {
                                itemToReturn = gameEntity.GetEntityID();
                            }
                        }
                    }
                    break;
            }
            return itemToReturn;
        }

        /// <summary>
        /// Tries categories in a fixed order, each only while the result is still 0. The order is a
        /// storage upgrade item, cash if CanCreditCash allows, goodies if CanCreditGoodies allows,
        /// a login bonus recipe or farm item for the daily login task only, and finally coins.
        /// </summary>
        public uint GetItemToCollect(uint inTaskType)
        {
            uint itemToReturn = 0;

            {
                itemToReturn = GetCollectibleItem(inTaskType);
            }

            #region *** Cash ***
            if (itemToReturn == 0)
            {
                if (CanCreditCash())
                {
                    // Same first-entity lookup as GetCollectibleEntity for cash, written inline.
                    List<SCGameEntity> listOfGameEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeCollectible, (int)SCCollectibleSubTypes.eSCCollectibleTypeCash);
                    if (listOfGameEntities.Count > 0)
                    {
                        SCGameEntity gameEntity = listOfGameEntities[0];
                        if (gameEntity != null)
                        {
                            itemToReturn = gameEntity.GetEntityID();
                        }
                    }
                }
            }
            #endregion

            #region *** Goodies ***
            if (itemToReturn == 0)
            {
                if (CanCreditGoodies())
                {
                    // Same first-entity lookup for goodies; the entity manager's order decides
                    // which goodies entity is used.
                    List<SCGameEntity> listOfGameEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeCollectible, (int)SCCollectibleSubTypes.eSCCollectibleTypeGoodies);
                    if (listOfGameEntities.Count > 0)
                    {
                        SCGameEntity gameEntity = listOfGameEntities[0];
                        if (gameEntity != null)
                        {
                            itemToReturn = gameEntity.GetEntityID();
                        }
                    }
                }
            }
            #endregion

            #region *** Recipes or Wooden Cabinet ***
            if (itemToReturn == 0)
            {
                // The recipe or farm item category applies only to the daily login task. Other
                // tasks skip straight to coins.
                if (inTaskType == (uint)SCCollectibleTasks.eSCCollectibleDailyLogin)
                {
                    List<int> collectibleRewardList = new List<int>();
                    collectibleRewardList = SCLoginBonusManager.Instance.GetBonusRewardList();

                    int rewardListCount = collectibleRewardList.Count;
                    if (rewardListCount > 0)
                    {
                        // One random pick from the bonus list. If it is rejected below, there is
                        // no second try here and the coin fallback applies.
                        int randomValue = UnityEngine.Random.Range(0, rewardListCount);
                        itemToReturn = (uint)collectibleRewardList[randomValue];
                    }

                    if (itemToReturn > 0)
                    {
                        int currentValue;
                        int totalValue;
                        bool compareStatus = false;
                        // The entity is used without a null check, so every id in the bonus list
                        // must resolve to a game entity.
                        SCGameEntity selectedEntity = SCGameEntityManager.Instance.GetGameEntity(itemToReturn);
                        SCGameEntityTypes gameEntityType = selectedEntity.GetEntityType();
                        // A recipe is accepted only when one more still fits under the maximum.
                        // With 9 of 10 available, 9 + 1 = 10 passes; with 10 of 10 it is rejected.
                        // Farm items use the wooden cabinet ingredient counts the same way, and
                        // any other entity type is rejected because compareStatus stays false.
                        if (gameEntityType == SCGameEntityTypes.eSCGameEntityTypeRecipe)
                        {
                            currentValue = SCGameStateManager.Instance.GetAvailableRecipeCount();
                            totalValue = SCGameStateManager.Instance.GetMaxAvailableRecipeCount();
                            int currentMaxValue = currentValue + 1;
                            compareStatus = currentMaxValue <= totalValue;
                        }
                        else if (gameEntityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
                        {
                            currentValue = SCGameStateManager.Instance.GetAvailableWoodenCabinetIngredientsCount();
                            totalValue = SCGameStateManager.Instance.GetMaxWoodenCabinetIngredientsCount();
                            int currentMaxValue = currentValue + 1;
                            compareStatus = currentMaxValue <= totalValue;
                        }

                        if (!compareStatus)
                        {
                            itemToReturn = 0;
                        }
                    }
                }
            }
            #endregion

            #region *** Coins ***
            // Coins close the chain with no eligibility check, so the result is 0 only if no coin
            // entity exists.
            if (itemToReturn == 0)
            {
                {
                    List<SCGameEntity> listOfGameEntities = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeCollectible, (int)SCCollectibleSubTypes.eSCCollectibleTypeCoin);
                    if (listOfGameEntities.Count > 0)
                    {
                        SCGameEntity gameEntity = listOfGameEntities[0];
                        if (gameEntity != null)
                        {
                            itemToReturn = gameEntity.GetEntityID();
                        }
                    }
                }
            }
            #endregion

            return itemToReturn;
        }

        /// <summary>
        /// Checks if the collectible can be collected, unlocked based on the config and current user details
        /// </summary>
        public uint GetCollectibleItem(uint inTaskType)
        {
            uint itemToReturn = 0;
            switch (inTaskType)
            {
                case (uint)SCCollectibleTasks.eSCCollectibleServing:
                    {
                        List<uint> itemList = new List<uint>();
                        itemList = GetCollectibleToConsiderForStorage((uint)SCStorageSubTypes.eSCStorageTypeRefrigerator);
                        List<uint> igList = GetCollectibleToConsiderForStorage((uint)SCStorageSubTypes.eSCStorageTypePantry);
                        itemList.AddRange(igList);
                        if (itemList.Count > 0)
                        {
                            // Random.Range(0, Count) excludes Count, so every index it returns is
                            // valid.
                            itemToReturn = itemList[UnityEngine.Random.Range(0, itemList.Count)];
                        }
                    }
                    break;
                case (uint)SCCollectibleTasks.eSCCollectibleHarvesting:
                    {
                        List<uint> itemList = new List<uint>();
                        itemList = GetCollectibleToConsiderForStorage((uint)SCStorageSubTypes.eSCStorageTypeWoodenCabinet);
                        List<uint> igList = GetCollectibleToConsiderForStorage((uint)SCStorageSubTypes.eSCStorageTypePantry);
                        itemList.AddRange(igList);
                        if (itemList.Count > 0)
                        {
                            itemToReturn = itemList[UnityEngine.Random.Range(0, itemList.Count)];
                        }
                    }
                    break;
                case (uint)SCCollectibleTasks.eSCCollectibleTerrainUnveiling:
                case (uint)SCCollectibleTasks.eSCCollectibleDailyLogin:
                case (uint)SCCollectibleTasks.eSCCollectibleFriendVisiting:
                    {
                        List<uint> itemList = new List<uint>();
                        itemList = GetCollectibleToConsiderForStorage((uint)SCStorageSubTypes.eSCStorageTypeRefrigerator);
                        List<uint> itemList2 = GetCollectibleToConsiderForStorage((uint)SCStorageSubTypes.eSCStorageTypeWoodenCabinet);
                        itemList.AddRange(itemList2);
                        List<uint> igList = GetCollectibleToConsiderForStorage((uint)SCStorageSubTypes.eSCStorageTypePantry);
                        itemList.AddRange(igList);
                        if (itemList.Count > 0)
                        {
                            itemToReturn = itemList[UnityEngine.Random.Range(0, itemList.Count)];
                        }
                    }
                    break;
                default:
                    break;
            }
            return itemToReturn;
        }

        /// <summary>
        /// Cash is allowed while the player holds less than the configured cash limit. It also
        /// needs either no recorded cash gift time (0) or at least the configured number of days
        /// since the last one. With a 2-day interval, a credit on day 0 allows the next from day 2
        /// on.
        /// </summary>
        public bool CanCreditCash()
        {
            bool canCreditCash = false;

            uint cashCount = (uint)SCUserDetailsManager.Instance.GetCashCount();
            uint cashMaxLimit = SCGameVariablesConfigManager.Instance().GetCashInfoMaxCashLimit();
            if (cashCount < cashMaxLimit)
            {
                double prevCashCreditTime = SCUserDetailsManager.Instance.GetLastCashCreditAsGiftTime();
                double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
                // The 0 check lets a player who never received cash get it at once, without
                // waiting for the interval.
                if (prevCashCreditTime == 0 || (currentTime - prevCashCreditTime) >= SCGameTimeManager.Instance().GetDaysInSeconds(SCGameVariablesConfigManager.Instance().GetCashInfoTimeInterval()))
                {
                    canCreditCash = true;
                }
            }
            return canCreditCash;
        }

        /// <summary>
        /// The goodies limit comes from GetMaxLimitOfGoodies(true), the same call
        /// GetGoodiesToCredit uses, so both read the fill level the same way.
        /// </summary>
        public bool CanCreditGoodies()
        {
            bool canCreditGoodies = false;

            uint maxGoodiesCount = (uint)SCUserDetailsManager.Instance.GetMaxLimitOfGoodies(true);
            uint currentGoodiesCount = (uint)SCUserDetailsManager.Instance.GetGoodiesCount();
            // Floating-point division: 40 of 100 goodies is 40% and passes, while 60 of 100 fails.
            // A limit of 0 gives an infinite or NaN percentage, and either fails the test.
            double currentPercentage = (currentGoodiesCount * 1.0 / maxGoodiesCount) * 100;
            if (currentPercentage <= GOODIES_CREDIT_FIRST_TRESHOLD)
            {
                canCreditGoodies = true;
            }

            return canCreditGoodies;
        }

        /// <summary>
        /// Compares the player's level with the configured chef hats level; reaching that level
        /// exactly counts.
        /// </summary>
        public bool CanCreditChefHats()
        {
            bool canCreditChefHats = false;

            int levelThreshold = SCGameVariablesConfigManager.Instance().GetChefHatsLevel();
            int currentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
            if (currentLevelNumber >= levelThreshold)
            {
                canCreditChefHats = true;
            }

            return canCreditChefHats;
        }

        /// <summary>
        /// Applies the same limit and interval test as CanCreditCash and returns the configured
        /// amount when it passes, otherwise 0. The two methods therefore agree when read at the
        /// same moment. This method does not record a credit time.
        /// </summary>
        public uint GetCashToCredit()
        {
            uint cashToCredit = 0;

            uint cashCount = (uint)SCUserDetailsManager.Instance.GetCashCount();
            uint cashMaxLimit = SCGameVariablesConfigManager.Instance().GetCashInfoMaxCashLimit();
            if (cashCount < cashMaxLimit)
            {
                double prevCashCreditTime = SCUserDetailsManager.Instance.GetLastCashCreditAsGiftTime();
                double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
                if (prevCashCreditTime == 0 || (currentTime - prevCashCreditTime) >= SCGameTimeManager.Instance().GetDaysInSeconds(SCGameVariablesConfigManager.Instance().GetCashInfoTimeInterval()))
                {
                    cashToCredit = (uint)SCGameVariablesConfigManager.Instance().GetCashInfoLevelCashToCredit();
                }
            }

            return cashToCredit;
        }

        /// <summary>
        /// Gives a share of the goodies limit chosen by the current fill level: 10% below 25%, 5%
        /// from 25% through 50%, and 10% above 50%. With a limit of 200, 40 goodies (20%) give 20
        /// and 80 goodies (40%) give 10.
        /// </summary>
        public uint GetGoodiesToCredit()
        {
            uint goodiesToCredit = 0;
            uint maxGoodiesCount = (uint)SCUserDetailsManager.Instance.GetMaxLimitOfGoodies(true);

            uint currentGoodiesCount = (uint)SCUserDetailsManager.Instance.GetGoodiesCount();
            double currentPercentage = (currentGoodiesCount * 1.0 / maxGoodiesCount) * 100;
            if (currentPercentage < GOODIES_CREDIT_SECOND_TRESHOLD)
            {
                // The percent constant times the limit is divided by 100 in integer arithmetic,
                // which truncates. A limit of 150 gives 15 at 10% and 7 at 5%.
                goodiesToCredit = (uint)(GOODIES_CREDIT_SECOND_PERCENT * maxGoodiesCount / 100);
            }
            else if (currentPercentage <= GOODIES_CREDIT_FIRST_TRESHOLD)
            {
                goodiesToCredit = (uint)(GOODIES_CREDIT_FIRST_PERCENT * maxGoodiesCount / 100);
            }
            else
            {
                goodiesToCredit = (uint)(GOODIES_CREDIT_SECOND_PERCENT * maxGoodiesCount / 100);
            }
            return goodiesToCredit;
        }

        /// <summary>
        /// Ten percent of decor points with integer division, raised to at least 20. For example,
        /// 150 points gives 15, which is raised to 20, and 500 points gives 50.
        /// </summary>
        public int GetCoinsToCredit()
        {
            int coinsToCredit = 0;
            int currentDecorPoints = SCUserDetailsManager.Instance.GetDecorPointsCount();
            coinsToCredit = (int)(COINS_CREDIT_PERCENT * currentDecorPoints / 100);
            if (coinsToCredit < INITIAL_COINS_CREDITED)
            {
                coinsToCredit = INITIAL_COINS_CREDITED;
            }
            return coinsToCredit;
        }

        /// <summary>
        /// A fixed configured amount that does not depend on level; CanCreditChefHats is a separate
        /// check.
        /// </summary>
        public int GetChefHatsToCredit()
        {
            int chefHatsToCredit = 0;
            chefHatsToCredit = SCGameVariablesConfigManager.Instance().GetGiftBoxChefHatsCount();
            return chefHatsToCredit;
        }

        /// <summary>
        /// Starts from a fixed default per reward type: 30 for coins, 50 for chef hats and 1
        /// otherwise. That default is replaced by a random amount from the mystery box config when
        /// a matching reward entry exists.
        /// </summary>
        public int GetCreditForRewardType(int inRewardType)
        {
            int currentCountInRange;

            if (inRewardType == (int)SCCollectiblesConfigManager.SCMysteryGiftReward.eSCMysteryGiftReward_CoinsBonus)
            {
                currentCountInRange = 30;
            }
            else if (inRewardType == (int)SCCollectiblesConfigManager.SCMysteryGiftReward.eSCMysteryGiftReward_ChefHatBonus)
            {
                currentCountInRange = 50;
            }
            else if (inRewardType == (int)SCCollectiblesConfigManager.SCMysteryGiftReward.eSCMysteryGiftReward_EmeraldBonus)
            {
                currentCountInRange = 1;
            }
            else
            {
                currentCountInRange = 1;
            }

            // A null box list skips the tier lookup and keeps the default amount.
            List<SCMysteryGiftBoxInfo> inMysteryGiftBoxes = SCMysteryGiftBoxConfigManager.Instance.GetMysteryGiftBoxInfos();
            SCMysteryGiftBoxInfo inInfoToReturn = null;

            // first find the level in the JSON , found the lowest applicable from the list
            if (inMysteryGiftBoxes != null)
            {
                // The scene decides which count picks the tier. The self scene uses the login
                // mystery count, and every other scene uses the friend count; both are passed
                // together with the scene index.
                int inUserSceneIndex = (int)SCUserSceneManager.Instance().GetCurrentUserScene();
                if (inUserSceneIndex == (int)SCUserSceneTag.eSCUserSceneSelf)
                {
                    inInfoToReturn = SCMysteryGiftBoxConfigManager.Instance.GetMysteryGiftBoxInfo(mMysteryGiftSelectedCount, inUserSceneIndex);
                }
                else
                {
                    inInfoToReturn = SCMysteryGiftBoxConfigManager.Instance.GetMysteryGiftBoxInfo(mFriendMysteryGiftSelectedCount, inUserSceneIndex);
                }
            }

            SCMysteryGiftBoxRewardInfo inMysteryGiftBoxRewardInfo = null;
            if (inInfoToReturn != null)
            {
                List<SCMysteryGiftBoxRewardInfo> rewardMysteryGiftBoxes = inInfoToReturn.GetRewardItems();
                // The first reward item with a matching type wins, and later entries of the same
                // type are ignored.
                for (int inReward = 0; inReward < rewardMysteryGiftBoxes.Count; ++inReward)
                {
                    if (inRewardType == rewardMysteryGiftBoxes[inReward].GetRewardType())
                    {
                        inMysteryGiftBoxRewardInfo = rewardMysteryGiftBoxes[inReward];
                        break;
                    }
                }
            }

            if (inMysteryGiftBoxRewardInfo != null)
            {
                // With integer amounts, Unity's Range excludes the upper bound, so adding 1 makes
                // the maximum reachable. A minimum of 5 and maximum of 10 give 5 to 10.
                currentCountInRange = (int)(UnityEngine.Random.Range(inMysteryGiftBoxRewardInfo.GetMinAmount(), inMysteryGiftBoxRewardInfo.GetMaxAmount() + 1));
            }

            return currentCountInRange;
        }

        /// <summary>
        /// Returns the storage's required collectibles that lag behind the player's level progress
        /// toward the storage's next upgrade. Only the first storage object of the sub-type is
        /// examined. No such object, or a storage whose capacity already reaches every upgrade
        /// capacity, gives an empty list.
        /// </summary>
        public List<uint> GetCollectibleToConsiderForStorage(uint inStorage)
        {
            List<uint> itemsForToBeConsidered = new List<uint>();

            List<SCGameObject> inGameObjectList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeStorage, inStorage, false);
            if (inGameObjectList.Count > 0)
            {
                // Both casts require the first storage object to be an SCStorageObject whose
                // entity is an SCUtilityItem; otherwise an InvalidCastException is thrown.
                SCStorageObject inStorageObject = (SCStorageObject)inGameObjectList[0];
                SCUtilityItem inStorageUtility = (SCUtilityItem)inStorageObject.GetGameEntityRef();
                List<SCStorageUpgrade> inUpdateStates = inStorageUtility.GetUpgradeStates();
                uint currentStorageLevel = inStorageObject.GetStorageCapacity();
                uint inUpgradeStatesCount = (uint)inUpdateStates.Count;
                uint index;
                // Finds the first upgrade state whose capacity exceeds the current capacity, which
                // is the next upgrade. If there is none, index ends equal to the count and the
                // list stays empty.
                for (index = 0; index < inUpgradeStatesCount; index++)
                {
                    if (currentStorageLevel < inUpdateStates[(int)index].mCapacity)
                    {
                        break;
                    }
                }

                if (index < inUpgradeStatesCount)
                {
                    uint currentNextLevel;
                    // The span starts at the previous state's threshold level, or at 0 for the
                    // first upgrade, and ends at this state's threshold.
                    if (index == 0)
                    {
                        currentNextLevel = 0;
                    }
                    else
                    {
                        currentNextLevel = inUpdateStates[(int)index - 1].mThresholdLevel;
                    }
                    uint nextUpdate = inUpdateStates[(int)index].mThresholdLevel;

                    uint levelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
                    // If the player's level is below the span's start, the start moves back to the
                    // threshold before the first state the player has not reached. With thresholds
                    // 5, 10 and 20 and a level of 7, the start becomes 5. The end keeps its value
                    // from the capacity lookup.
                    if (currentNextLevel > levelNumber)
                    {
                        for (uint inCheckLevel = 0; inCheckLevel < inUpgradeStatesCount; inCheckLevel++)
                        {
                            if (levelNumber < inUpdateStates[(int)inCheckLevel].mThresholdLevel)
                            {
                                if (inCheckLevel == 0)
                                {
                                    currentNextLevel = 0;
                                }
                                else
                                {
                                    currentNextLevel = inUpdateStates[(int)inCheckLevel - 1].mThresholdLevel;
                                }
                                break;
                            }
                        }
                    }

                    // Level progress through the span as a percentage: a start of 10, an end of 20
                    // and a level of 15 give 50%.
                    double currentPercentage = (levelNumber - currentNextLevel) * 1.0 / (nextUpdate - currentNextLevel) * 100;
                    // collectiblesRequired and requiredCollectibleItems are read by the same
                    // index. They must list the same items in the same order, and the required
                    // list must be at least as long.
                    List<uint> collectiblesRequired = inUpdateStates[(int)index].mCollectiblesRequired;
                    List<uint> requiredCollectibleItems = inStorageUtility.GetRequiredCollectibleItems();
                    for (uint inRequiredCollectible = 0; inRequiredCollectible < requiredCollectibleItems.Count; inRequiredCollectible++)
                    {
                        uint inCollectibleItem = requiredCollectibleItems[(int)inRequiredCollectible];
                        int inCurrentCount = SCUserDetailsManager.Instance.GetCountForCollectibleItem(inCollectibleItem);
                        uint inRequiredCount = collectiblesRequired[(int)inRequiredCollectible];
                        double inPercentage = 0;
                        // A count of 0 or less leaves the item at 0%, so an item not held yet is
                        // kept whenever level progress is 0% or more.
                        if (inCurrentCount > 0)
                        {
                            inPercentage = (inCurrentCount * 1.0 / inRequiredCount) * 100;
                        }
                        // An item is kept when the player's share of its requirement does not
                        // exceed level progress. At 50% progress, 3 of 10 (30%) is kept and 6 of
                        // 10 (60%) is not, so rewards go to the items that are falling behind.
                        if (currentPercentage >= inPercentage)
                        {
                            itemsForToBeConsidered.Add(inCollectibleItem);
                        }
                    }
                }
            }

            return itemsForToBeConsidered;
        }

        /// <summary>
        /// Clears the serving, harvesting and terrain counts only. Login and friend counts are left
        /// to their own 24-hour windows in CanShowCollectible.
        /// </summary>
        public void ResetCountersForLevel()
        {
            mCollectibleHarvestingCount = 0;
            mCollectibleServingCount = 0;
            mCollectibleTerrainUnveilingCount = 0;
        }

        /// <summary>
        /// Returns max_count of the last serving entry at or below the player's level, scanning in
        /// list order and stopping at the first higher entry; it returns 0 when no entry applies.
        /// </summary>
        public int GetServingCountInterval()
        {
            int intervalToReturn = 0;
            uint levelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
            for (int inServing = 0; inServing < mServingMap.Count; inServing++)
            {
                if (mServingMap[inServing].mLevelNum <= levelNumber)
                {
                    intervalToReturn = (int)mServingMap[inServing].mMaxCount;
                }
                else
                {
                    break;
                }
            }
            return intervalToReturn;
        }

        /// <summary>
        /// collectible rule for login with mystery gift box
        /// </summary>
        public uint GetItemToCollectForLogin(uint inTaskType, bool isMysteryGiftReward)
        {
            uint itemToReturn = 0;

            itemToReturn = GetCollectibleItem(inTaskType);

            int counter = 0;
            int rangeMin = 0;
            if (isMysteryGiftReward)
            {
                rangeMin = 1;
            }

            // The loop retries random reward categories until one yields an entity. A mystery
            // reward starts the range at 1, so the value 0 (the cook reward) is never rolled for
            // it. The loop stops after 10 tries, and coins are then used as the final fallback.
            while (itemToReturn == 0)
            {
                // The int Range excludes 4, so the roll is 0 to 3, or 1 to 3 for mystery rewards.
                int randomValue = UnityEngine.Random.Range(rangeMin, 4);

                switch (randomValue)
                {
                    case (int)SCMysteryGiftReward.eSCMysteryGiftReward_EmeraldBonus:
                        {
                            itemToReturn = CheckForCashAsReward();
                        }
                        break;

                    case (int)SCMysteryGiftReward.eSCMysteryGiftReward_ChefHatBonus:
                        {
                            itemToReturn = CheckForGoodiesAsReward();
                        }
                        break;

                    case (int)SCMysteryGiftReward.eSCMysteryGiftReward_CookBonus:
                        {
                            // For any task other than daily login this category gives 0, and the
                            // loop rolls again.
                            itemToReturn = CheckForRecipeOrFarmItemsAsReward(inTaskType);
                        }
                        break;

                    default:
                        {
                            // A roll of 2 lands here, as does any value outside 0, 1 and 3.
                            itemToReturn = CheckForCoinsAsReward();
                        }
                        break;
                }
                counter++;
                if (counter >= 10)
                {
                    // possible infinite loop
                    break;
                }
            }

            {
                // After ten failed rolls, coins get one last try; 0 still comes back only if no
                // coin entity exists.
                if (itemToReturn == 0)
                {
                    itemToReturn = CheckForCoinsAsReward();
                }
            }

            return itemToReturn;
        }

        /// <summary>
        /// Gives cash only when CanCreditCash passes, otherwise 0, so the loop in
        /// GetItemToCollectForLogin rolls again.
        /// </summary>
        public uint CheckForCashAsReward()
        {
            uint itemToReturn = 0;

            if (CanCreditCash())
            {
                itemToReturn = (uint)GetCollectibleEntity((int)SCCollectibleSubTypes.eSCCollectibleTypeCash);
            }
            return itemToReturn;
        }

        /// <summary>
        /// Unlike the goodies branch of GetItemToCollect, this does not call CanCreditGoodies, so
        /// goodies can be offered at any fill level.
        /// </summary>
        public uint CheckForGoodiesAsReward()
        {
            uint itemToReturn = 0;

            itemToReturn = (uint)GetCollectibleEntity((int)SCCollectibleSubTypes.eSCCollectibleTypeGoodies);
            return itemToReturn;
        }

        /// <summary>
        /// Same recipe or farm item pick as in GetItemToCollect. It gives 0 for any task other than
        /// daily login, an empty bonus list, an entity type other than recipe or farm item, or no
        /// room for one more.
        /// </summary>
        public uint CheckForRecipeOrFarmItemsAsReward(uint inTaskType)
        {
            uint itemToReturn = 0;

            if (inTaskType == (uint)SCCollectibleTasks.eSCCollectibleDailyLogin)
            {
                List<int> collectibleRewardList = new List<int>();
                collectibleRewardList = SCLoginBonusManager.Instance.GetBonusRewardList();

                int rewardListCount = collectibleRewardList.Count;
                if (rewardListCount > 0)
                {
                    int randomValue = UnityEngine.Random.Range(0, rewardListCount);
                    itemToReturn = (uint)collectibleRewardList[randomValue];
                }

                if (itemToReturn > 0)
                {
                    int currentValue;
                    int totalValue;
                    bool compareStatus = false;
                    SCGameEntity selectedEntity = SCGameEntityManager.Instance.GetGameEntity(itemToReturn);
                    SCGameEntityTypes gameEntityType = selectedEntity.GetEntityType();
                    if (gameEntityType == SCGameEntityTypes.eSCGameEntityTypeRecipe)
                    {
                        currentValue = SCGameStateManager.Instance.GetAvailableRecipeCount();
                        totalValue = SCGameStateManager.Instance.GetMaxAvailableRecipeCount();
                        int currentMaxValue = currentValue + 1;
                        compareStatus = currentMaxValue <= totalValue;
                    }
                    else if (gameEntityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
                    {
                        currentValue = SCGameStateManager.Instance.GetAvailableWoodenCabinetIngredientsCount();
                        totalValue = SCGameStateManager.Instance.GetMaxWoodenCabinetIngredientsCount();
                        int currentMaxValue = currentValue + 1;
                        compareStatus = currentMaxValue <= totalValue;
                    }

                    if (!compareStatus)
                    {
                        itemToReturn = 0;
                    }
                }
            }

            return itemToReturn;
        }

        /// <summary>
        /// Coins need no eligibility check; the result is 0 only when no coin collectible entity
        /// exists.
        /// </summary>
        public uint CheckForCoinsAsReward()
        {
            uint itemToReturn = 0;
            {
                itemToReturn = (uint)GetCollectibleEntity((int)SCCollectibleSubTypes.eSCCollectibleTypeCoin);
            }
            return itemToReturn;
        }
    }
}
