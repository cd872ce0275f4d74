/*
 * Holds one day's mystery reward setup: the day number, booster pack IDs, and three maps from a
 * player level threshold to a config row ID. LoadFromJson fills everything from a parsed JSON
 * dictionary. Each ForLevel lookup then scans a map from its last loaded entry back to its first
 * and takes the first entry whose level is at or below the given level. Two of the lookups resolve
 * the chosen ID through the daily login or chef hats config managers. The scan relies on the
 * entries having been loaded in ascending level order.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace StarChef
{
    public class SCMysteryRewardInfo
    {
        protected int mDay;
        /// <summary>
        /// Null until LoadFromJson or SetBoosterPackIDs runs; the constructor does not create it.
        /// </summary>
        protected List<int> mBoosterPackIDs;
        /// <summary>
        /// Like the booster list, this stays null until loaded or set, so
        /// GetMysteryRewardItemInfoForLevel needs one of those calls first.
        /// </summary>
        protected Dictionary<int, int> mCashRewardIDs; //lvl vs ID
        protected Dictionary<int, int> mChefHatsRewardProbabilityIds; //level vs rowID.

        protected Dictionary<int, int> mRewardItemsProbabilityDistributionIds; //level vs rowID.
        
        /// <summary>
        /// Only the two probability maps are created here. Each load clears and refills them in
        /// place rather than replacing them.
        /// </summary>
        public SCMysteryRewardInfo()
        {
            mDay = 0;
            mChefHatsRewardProbabilityIds = new Dictionary<int, int>();
            mRewardItemsProbabilityDistributionIds = new Dictionary<int, int>();
        }

        #region Setters and Getters
        public void    SetDay(int inDay)
        {
            mDay = inDay;
        }

        public int GetDay()
        {
            return mDay;
        }

        /// <summary>
        /// Stores the caller's list reference itself, so later changes the caller makes to that
        /// list show up here.
        /// </summary>
        public void    SetBoosterPackIDs(List<int> inIDs)
        {
            mBoosterPackIDs = inIDs;
        }

        public List<int>   GetBoosterPackIDs()
        {
            return mBoosterPackIDs;
        }  

        public void    SetCashRewardIDs(Dictionary<int, int> inIDs)
        {
            mCashRewardIDs = inIDs;
        }

        public Dictionary<int, int>   GetCashRewardIDs()
        {
            return mCashRewardIDs;
        }      
        #endregion

        /// <summary>
        /// A null input changes nothing. Otherwise the day is kept when its key is absent, the
        /// booster and cash collections are replaced with new ones, and the two probability maps
        /// are emptied. So a missing key leaves that collection empty rather than holding data from
        /// an earlier load.
        /// </summary>
        public virtual void LoadFromJson(Dictionary<string, object> inJsonValue)
        {
            if (inJsonValue != null)
            {
                if (inJsonValue.ContainsKey("day"))
                {
                    mDay =  Convert.ToInt32(inJsonValue["day"]);
                }

                // mBoosterPackIDs
                mBoosterPackIDs = new List<int>();
                
                if (inJsonValue.ContainsKey("b_ps"))
                {
                    List<System.Object> BoosterPackIDsList = inJsonValue["b_ps"] as List<System.Object>;

                    // Each entry goes through Convert.ToInt32, so any numeric JSON value is
                    // accepted; a floating value such as 3.6 is rounded to 4.
                    for (int i = 0; i < BoosterPackIDsList.Count; ++i)
                    {
                        mBoosterPackIDs.Add(System.Convert.ToInt32(BoosterPackIDsList[i]));
                    }
                }

                // mCashRewardIDs
                mCashRewardIDs = new Dictionary<int, int>();
                if (inJsonValue.ContainsKey("rwds"))
                {                    
                    List<System.Object> cashRewardObjectList = inJsonValue["rwds"] as List<System.Object>;
                    for (int i = 0; i < cashRewardObjectList.Count; i++)
                    {
                        Dictionary<string, object> cashRewardDict = cashRewardObjectList[i] as Dictionary<string, object>;

                        // An entry missing lvl or id uses 0 for it. Dictionary.Add throws
                        // ArgumentException when two entries share a level, so each level must
                        // appear once.
                        int level = 0;
                        int index = 0;
                        if (cashRewardDict.ContainsKey("lvl"))
                            level = System.Convert.ToInt32(cashRewardDict["lvl"]);

                        if (cashRewardDict.ContainsKey("id"))
                            index = System.Convert.ToInt32(cashRewardDict["id"]);
                        mCashRewardIDs.Add(level, index);
                    }
                }

                // chefHats Levels and rewardId
                mChefHatsRewardProbabilityIds.Clear();
                if (inJsonValue.ContainsKey("chf_hats"))
                {
                    List<System.Object> chefHatRewardObjectList = inJsonValue["chf_hats"] as List<System.Object>;
                    // A chf_hats value that is not a list leaves this map empty.
                    if (chefHatRewardObjectList != null)
                    {
                        for (int i = 0; i < chefHatRewardObjectList.Count; i++)
                        {
                            Dictionary<string, object> chefHatsRewardDict = chefHatRewardObjectList[i] as Dictionary<string, object>;

                            int level = 0;
                            int index = 0;
                            if (chefHatsRewardDict.ContainsKey("lvl"))
                                level = System.Convert.ToInt32(chefHatsRewardDict["lvl"]);
                            if (chefHatsRewardDict.ContainsKey("id"))
                                index = System.Convert.ToInt32(chefHatsRewardDict["id"]);
                            mChefHatsRewardProbabilityIds.Add(level, index);
                        }
                    }
                }

                // Reward Items Levels And RewardId
                mRewardItemsProbabilityDistributionIds.Clear();
                if (inJsonValue.ContainsKey("rwd_pd_ids"))
                {
                    List<System.Object> rewardItemJsonList = inJsonValue["rwd_pd_ids"] as List<System.Object>;

                    for (int i = 0; i < rewardItemJsonList.Count; ++i)
                    {
                        Dictionary<string, object> rewardItemsDict = rewardItemJsonList[i] as Dictionary<string, object>;
                        // Entries that are not JSON objects are skipped. The 0 defaults and the
                        // one-entry-per-level rule are the same as for the cash rewards.
                        if (rewardItemsDict != null)
                        {
                            int level = 0;
                            int rewardID = 0;

                            if (rewardItemsDict.ContainsKey("lvl"))
                                level = System.Convert.ToInt32(rewardItemsDict["lvl"]);
                            if (rewardItemsDict.ContainsKey("id"))
                                rewardID = System.Convert.ToInt32(rewardItemsDict["id"]);

                            mRewardItemsProbabilityDistributionIds.Add(level, rewardID);
                        }
                    }
                }   

            }
        }        

        // Get the closest id way lte to currentLevel
        public int GetRewardItemsProbabilityDistributionIdForLevel(int inLevel)
        {
            // Example: with entries loaded as 1:10, 5:20, 10:30 and inLevel 7, the scan rejects
            // level 10, stops at level 5 and returns 20. An inLevel of 0 matches nothing and
            // returns 0, which looks the same as a stored ID of 0.
            int retLevel = 0;
            // Positions come from the dictionary's enumeration order, not from sorting the levels.
            // The nearest-lower-level result therefore holds only when entries were loaded in
            // ascending level order.
            for (int i = mRewardItemsProbabilityDistributionIds.Count - 1; i >= 0; --i)
            {
                KeyValuePair<int, int> kvp = mRewardItemsProbabilityDistributionIds.ElementAt(i);
                if (kvp.Key <= inLevel)
                {
                    retLevel = kvp.Value; //kvp.Value is the index
                    break;
                }
            }
            return retLevel;
        }
               
        
        // Get the closest cash Reward way lte to currentLevel
        public SCRewardItemInfo GetMysteryRewardItemInfoForLevel(int inLevel)
        {
            // Returns null when no loaded level is at or below inLevel, for example when every
            // entry's level exceeds it.
            SCRewardItemInfo mysteryRewardItemInfo = null;

            for (int i = mCashRewardIDs.Count - 1; i >= 0; --i)
            {
                KeyValuePair<int, int> kvp = mCashRewardIDs.ElementAt(i);
                if (kvp.Key <= inLevel)
                {                    
                    // Only the ID of the matched entry is looked up, and whatever the daily login
                    // manager returns for it is passed back unchanged.
                    mysteryRewardItemInfo = SCDailyLoginConfigManager.Instance.GetMysteryRewardItemInfoWithID(kvp.Value);
                    break;
                }
            }            
            return mysteryRewardItemInfo;
        }

        public SCRewardProbabilityInfo GetChefHatsRewardProbabilityInfoForLevel(int inLevel)
        {
            // Same backward scan as the other lookups; null when no entry's level is at or below
            // inLevel.
            SCRewardProbabilityInfo rewardInfo = null;

            for (int i = mChefHatsRewardProbabilityIds.Count - 1; i >= 0; --i)
            {
                KeyValuePair<int, int> kvp = mChefHatsRewardProbabilityIds.ElementAt(i);
                if (kvp.Key <= inLevel)
                {
                    int index = kvp.Value;
                    rewardInfo = SCChefHatsConfigManager.Instance.GetChefHatsRewardProbabilityInfoWithId(index);

                    mChefHatsRewardProbabilityIds[kvp.Key] = index;
                    break;
                }
            }
            return rewardInfo;
        }    
    }
}
