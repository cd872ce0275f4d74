/*
 * Holds daily-login rewards loaded from one JSON dictionary: level tiers of base and incremental
 * amounts, an ordered list of mystery rewards by day, and maps of mystery reward items and booster
 * packs keyed by id. InitFromJSON clears and rebuilds all of these. The tier getters match the
 * tiers against the player's current level from SCUserDetailsManager. The mystery-day methods
 * combine the reward list with the repeat interval from SCGameVariablesConfigManager.
 * SCDistributionInfo holds a group id with an item-id-to-count map, writes it back into a JSON
 * dictionary, and for group 1 trims its items to those listed by SCProbabilityConfigManager.
 */
using System;
using System.Collections.Generic;

namespace StarChef
{
    public class SCDailyLoginConfigManager
    {
        /// <summary>
        /// Built when the class is first used, so Instance never returns null. The public
        /// constructor still allows other instances with their own collections.
        /// </summary>
        private static readonly SCDailyLoginConfigManager instance = new SCDailyLoginConfigManager();
        public static SCDailyLoginConfigManager Instance
        {
            get
            {
                return instance;
            }
        }
        /// <summary>
        /// Level tiers in JSON order. The getters stop at the first tier above the player's level,
        /// so this order must ascend by mLevel.
        /// </summary>
        protected List<SCDailyLoginLevelInfo> mDailyLoginLevelInfoList;
        /// <summary>
        /// Mystery rewards in JSON order. The day lookups stop at the first fitting entry and treat
        /// the last entry as the one that repeats, so days are expected to ascend.
        /// </summary>
        protected List<SCMysteryRewardInfo> mMysteryRewardInfos;
        protected Dictionary<int, SCRewardItemInfo> mMysteryRewardItemInfos;
        protected Dictionary<int, SCBoosterPackInfo> mMysteryBoosterPackInfos;

        public SCDailyLoginConfigManager()
        {
            mDailyLoginLevelInfoList = new List<SCDailyLoginLevelInfo>();
            mMysteryRewardInfos = new List<SCMysteryRewardInfo>();
            mMysteryBoosterPackInfos = new Dictionary<int, SCBoosterPackInfo>();
            mMysteryRewardItemInfos = new Dictionary<int, SCRewardItemInfo>();
        }

        ~SCDailyLoginConfigManager()
        {
            mMysteryRewardInfos.Clear();
            mMysteryRewardItemInfos.Clear();
            mMysteryBoosterPackInfos.Clear();
        }

        /// <summary>
        /// Returns the live list. InitFromJSON clears this list and then assigns a new one, so a
        /// reference kept from before a reload ends up empty and never sees the new rewards.
        /// </summary>
        public List<SCMysteryRewardInfo> GetMysteryRewardInfos()
        {
            return mMysteryRewardInfos;
        }

        /// <summary>
        /// Empties all four collections. InitFromJSON calls it only for non-null input, after which
        /// the three mystery collections are also replaced by new instances.
        /// </summary>
        private void DeleteInstance()
        {
            mDailyLoginLevelInfoList.Clear();
            mMysteryRewardInfos.Clear();
            mMysteryRewardItemInfos.Clear();
            mMysteryBoosterPackInfos.Clear();
        }

        /// <summary>
        /// The level tiers and the three mystery collections are rebuilt on each call, so a second
        /// load replaces the first. A null inJsonValue leaves every collection unchanged.
        /// </summary>
        public void InitFromJSON(Dictionary<string, object> inJsonValue)
        {
            if (inJsonValue != null)
            {
                DeleteInstance();

                if (inJsonValue.ContainsKey("daily_login_info"))
                {
                    var lJSONDailyLoginInfos = inJsonValue["daily_login_info"] as List<object>;
                    // The value must be a JSON array. If the cast yields null, reading Count
                    // throws, and the rest of the load is lost after the collections were already
                    // emptied. Each element must also be an object, because a null element throws
                    // on ContainsKey.
                    for (int i = 0; i < lJSONDailyLoginInfos.Count; i++)
                    {
                        var lJSONDailyLoginLevel = lJSONDailyLoginInfos[i] as Dictionary<string, object>;
                        SCDailyLoginLevelInfo lDailyLevelInfo;
                        lDailyLevelInfo = new SCDailyLoginLevelInfo();
                        // Every field starts at 0, so a missing key gives 0. A tier without
                        // "level_number" starts at level 0 and so matches every player.
                        lDailyLevelInfo.mLevel = 0;
                        lDailyLevelInfo.mGoodies = 0;
                        lDailyLevelInfo.mGoodiesInc = 0;
                        lDailyLevelInfo.mCoins = 0;
                        lDailyLevelInfo.mCoinsInc = 0;
                        lDailyLevelInfo.mCash = 0;
                        lDailyLevelInfo.mCashInc = 0;
                        lDailyLevelInfo.mXp = 0;
                        lDailyLevelInfo.mXpInc = 0;
                        lDailyLevelInfo.mRewardCount = 0;
                        if (lJSONDailyLoginLevel.ContainsKey("level_number"))
                        {
                            lDailyLevelInfo.mLevel = System.Convert.ToInt32(lJSONDailyLoginLevel["level_number"]);
                        }
                        if (lJSONDailyLoginLevel.ContainsKey("goodies"))
                        {
                            lDailyLevelInfo.mGoodies = System.Convert.ToInt32(lJSONDailyLoginLevel["goodies"]);
                        }
                        if (lJSONDailyLoginLevel.ContainsKey("coins"))
                        {
                            lDailyLevelInfo.mCoins = System.Convert.ToInt32(lJSONDailyLoginLevel["coins"]);
                        }
                        if (lJSONDailyLoginLevel.ContainsKey("cash"))
                        {
                            lDailyLevelInfo.mCash = System.Convert.ToInt32(lJSONDailyLoginLevel["cash"]);
                        }
                        if (lJSONDailyLoginLevel.ContainsKey("xp"))
                        {
                            lDailyLevelInfo.mXp = System.Convert.ToInt32(lJSONDailyLoginLevel["xp"]);
                        }
                        if (lJSONDailyLoginLevel.ContainsKey("inc_goodies"))
                        {
                            lDailyLevelInfo.mGoodiesInc = System.Convert.ToInt32(lJSONDailyLoginLevel["inc_goodies"]);
                        }
                        if (lJSONDailyLoginLevel.ContainsKey("inc_coins"))
                        {
                            lDailyLevelInfo.mCoinsInc = System.Convert.ToInt32(lJSONDailyLoginLevel["inc_coins"]);
                        }
                        if (lJSONDailyLoginLevel.ContainsKey("inc_cash"))
                        {
                            lDailyLevelInfo.mCashInc = System.Convert.ToInt32(lJSONDailyLoginLevel["inc_cash"]);
                        }
                        if (lJSONDailyLoginLevel.ContainsKey("inc_xp"))
                        {
                            lDailyLevelInfo.mXpInc = System.Convert.ToInt32(lJSONDailyLoginLevel["inc_xp"]);
                        }
                        if (lJSONDailyLoginLevel.ContainsKey("reward_count"))
                        {
                            lDailyLevelInfo.mRewardCount = System.Convert.ToInt32(lJSONDailyLoginLevel["reward_count"]);
                        }
                        mDailyLoginLevelInfoList.Add(lDailyLevelInfo);
                    }
                }

                // Each array element is handed to SCMysteryRewardInfo.LoadFromJson, and an element
                // that is not an object reaches it as null.
                mMysteryRewardInfos = new List<SCMysteryRewardInfo>();
                if (inJsonValue.ContainsKey("mystry_rwd_infs"))
                {
                    var lJsonRewardsInfo = inJsonValue["mystry_rwd_infs"] as List<object>;
                    for (int i = 0; i < lJsonRewardsInfo.Count; i++)
                    {
                        SCMysteryRewardInfo lRewardInfo = new SCMysteryRewardInfo();

                        lRewardInfo.LoadFromJson(lJsonRewardsInfo[i] as Dictionary<string, object>);
                        mMysteryRewardInfos.Add(lRewardInfo);
                    }
                }

                mMysteryRewardItemInfos = new Dictionary<int, SCRewardItemInfo>();
                if (inJsonValue.ContainsKey("mystry_rwd_itm_infs"))
                {
                    var lJsonRewardItemsInfo = inJsonValue["mystry_rwd_itm_infs"] as List<object>;
                    for (int i = 0; i < lJsonRewardItemsInfo.Count; i++)
                    {
                        SCRewardItemInfo lRewardItemInfo = new SCRewardItemInfo();

                        lRewardItemInfo.LoadFromJson(lJsonRewardItemsInfo[i] as Dictionary<string, object>);
                        // The type is set to 1 after loading and before the item is stored under
                        // its GetId.
                        lRewardItemInfo.SetType(1);
                        // Dictionary.Add throws on a repeated key, so the ids in
                        // "mystry_rwd_itm_infs" must be unique; the same holds for
                        // "mystry_b_pck_infs" below.
                        mMysteryRewardItemInfos.Add(lRewardItemInfo.GetId(), lRewardItemInfo);
                    }
                }

                mMysteryBoosterPackInfos = new Dictionary<int, SCBoosterPackInfo>();
                if (inJsonValue.ContainsKey("mystry_b_pck_infs"))
                {
                    var lJsonBoosterPackInfo = inJsonValue["mystry_b_pck_infs"] as List<object>;
                    for (int i = 0; i < lJsonBoosterPackInfo.Count; i++)
                    {
                        SCBoosterPackInfo lBoosterPackInfo = new SCBoosterPackInfo();

                        lBoosterPackInfo.LoadFromJson(lJsonBoosterPackInfo[i] as Dictionary<string, object>);
                        mMysteryBoosterPackInfos.Add(lBoosterPackInfo.GetId(), lBoosterPackInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Walks the tiers in order and keeps mGoodies of the last tier whose mLevel is at or below
        /// the player's level, stopping at the first higher tier. Example: tiers at levels 1, 5 and
        /// 10 with goodies 10, 20 and 30 give 20 at player level 7 and 30 at level 12. Returns 0
        /// when there are no tiers or the first tier is above the player's level.
        /// </summary>
        public int GetDailyLoginGoodiesBaseCountForCurrentLevel()
        {
            int lResult = 0;
            // The int mLevel and this uint are compared as long values, so a tier with a negative
            // level always matches.
            uint lCurrentLevelNo = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
            foreach (SCDailyLoginLevelInfo lLevelInfo in mDailyLoginLevelInfoList)
            {
                if (lLevelInfo.mLevel <= lCurrentLevelNo)
                {
                    lResult = lLevelInfo.mGoodies;
                }
                else
                {
                    break;
                }
            }
            return lResult;
        }

        /// <summary>
        /// Same tier walk as the goodies getter, returning mCoins, or 0 when no tier applies.
        /// </summary>
        public int GetDailyLoginCoinsBaseCountForCurrentLevel()
        {
            int lResult = 0;
            uint lCurrentLevelNo = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
            foreach (SCDailyLoginLevelInfo lLevelInfo in mDailyLoginLevelInfoList)
            {
                if (lLevelInfo.mLevel <= lCurrentLevelNo)
                {
                    lResult = lLevelInfo.mCoins;
                }
                else
                {
                    break;
                }
            }
            return lResult;
        }

        /// <summary>
        /// Same tier walk, returning mCash, or 0 when no tier applies.
        /// </summary>
        public int GetDailyLoginCashBaseCountForCurrentLevel()
        {
            int lResult = 0;
            uint lCurrentLevelNo = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
            foreach (SCDailyLoginLevelInfo lLevelInfo in mDailyLoginLevelInfoList)
            {
                if (lLevelInfo.mLevel <= lCurrentLevelNo)
                {
                    lResult = lLevelInfo.mCash;
                }
                else
                {
                    break;
                }
            }
            return lResult;
        }

        /// <summary>
        /// Same tier walk, returning mXp, or 0 when no tier applies.
        /// </summary>
        public int GetDailyLoginXpBaseCountForCurrentLevel()
        {
            int lResult = 0;
            uint lCurrentLevelNo = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
            foreach (SCDailyLoginLevelInfo lLevelInfo in mDailyLoginLevelInfoList)
            {
                if (lLevelInfo.mLevel <= lCurrentLevelNo)
                {
                    lResult = lLevelInfo.mXp;
                }
                else
                {
                    break;
                }
            }
            return lResult;
        }

        /// <summary>
        /// Same tier walk, returning mGoodiesInc, read from "inc_goodies".
        /// </summary>
        public int GetDailyLoginGoodiesIncCountForCurrentLevel()
        {
            int lResult = 0;
            uint lCurrentLevelNo = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
            foreach (SCDailyLoginLevelInfo lLevelInfo in mDailyLoginLevelInfoList)
            {
                if (lLevelInfo.mLevel <= lCurrentLevelNo)
                {
                    lResult = lLevelInfo.mGoodiesInc;
                }
                else
                {
                    break;
                }
            }
            return lResult;
        }

        /// <summary>
        /// Same tier walk, returning mCoinsInc, read from "inc_coins".
        /// </summary>
        public int GetDailyLoginCoinsIncCountForCurrentLevel()
        {
            int lResult = 0;
            uint lCurrentLevelNo = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
            foreach (SCDailyLoginLevelInfo lLevelInfo in mDailyLoginLevelInfoList)
            {
                if (lLevelInfo.mLevel <= lCurrentLevelNo)
                {
                    lResult = lLevelInfo.mCoinsInc;
                }
                else
                {
                    break;
                }
            }
            return lResult;
        }

        /// <summary>
        /// Same tier walk, returning mCashInc, read from "inc_cash".
        /// </summary>
        public int GetDailyLoginCashIncCountForCurrentLevel()
        {
            int lResult = 0;
            uint lCurrentLevelNo = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
            foreach (SCDailyLoginLevelInfo lLevelInfo in mDailyLoginLevelInfoList)
            {
                if (lLevelInfo.mLevel <= lCurrentLevelNo)
                {
                    lResult = lLevelInfo.mCashInc;
                }
                else
                {
                    break;
                }
            }
            return lResult;
        }

        /// <summary>
        /// Same tier walk, returning mXpInc, read from "inc_xp".
        /// </summary>
        public int GetDailyLoginXpIncCountForCurrentLevel()
        {
            int lResult = 0;
            uint lCurrentLevelNo = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
            foreach (SCDailyLoginLevelInfo lLevelInfo in mDailyLoginLevelInfoList)
            {
                if (lLevelInfo.mLevel <= lCurrentLevelNo)
                {
                    lResult = lLevelInfo.mXpInc;
                }
                else
                {
                    break;
                }
            }
            return lResult;
        }

        /// <summary>
        /// Same tier walk, returning mRewardCount, read from "reward_count".
        /// </summary>
        public int GetDailyLoginRewardCountForCurrentLevel()
        {
            int lResult = 0;
            uint lCurrentLevelNo = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
            foreach (SCDailyLoginLevelInfo lLevelInfo in mDailyLoginLevelInfoList)
            {
                if (lLevelInfo.mLevel <= lCurrentLevelNo)
                {
                    lResult = lLevelInfo.mRewardCount;
                }
                else
                {
                    break;
                }
            }
            return lResult;
        }

        /// <summary>
        /// Returns the first reward whose GetDay equals inDay. Without an exact match, a day past
        /// the last entry's day gets that last entry again every interval days, where the interval
        /// comes from GetMysteryRewardInterval. Example: with a last day of 7 and an interval of 3,
        /// days 10 and 13 return it and day 11 returns null. An empty list, an interval of 0 or
        /// less, or an unlisted day before the last entry gives null.
        /// </summary>
        public SCMysteryRewardInfo GetMysteryRewardInfoForDay(int inDay)
        {
            SCMysteryRewardInfo lResult = null;
            if (mMysteryRewardInfos.Count > 0)
            {
                for (int i = 0; i < mMysteryRewardInfos.Count; i++)
                {
                    if (mMysteryRewardInfos[i].GetDay() == inDay)
                    {
                        lResult = mMysteryRewardInfos[i];
                        break;
                    }
                }
                if (lResult == null)
                {
                    // Only the last entry is compared, so the repeat rule works only when that
                    // entry carries the highest day.
                    if (mMysteryRewardInfos[mMysteryRewardInfos.Count - 1].GetDay() < inDay)
                    {
                        if (SCGameVariablesConfigManager.Instance().GetMysteryRewardInterval() > 0
                            && (inDay - mMysteryRewardInfos[mMysteryRewardInfos.Count - 1].GetDay()) % SCGameVariablesConfigManager.Instance().GetMysteryRewardInterval() == 0)
                        {
                            lResult = mMysteryRewardInfos[mMysteryRewardInfos.Count - 1];
                        }
                    }
                }
            }
            return lResult;
        }

        public SCRewardItemInfo GetMysteryRewardItemInfoWithID(int inID)
        {
            SCRewardItemInfo lResult = null;
            if (mMysteryRewardItemInfos.ContainsKey(inID))
            {
                lResult = mMysteryRewardItemInfos[inID];
            }
            return lResult;
        }

        public SCBoosterPackInfo GetMysteryBoosterPackInfoWithID(int inID)
        {
            SCBoosterPackInfo lResult = null;
            if (mMysteryBoosterPackInfos.ContainsKey(inID))
            {
                lResult = mMysteryBoosterPackInfos[inID];
            }
            return lResult;
        }

        /// <summary>
        /// Returns the first listed day greater than inDay. If there is none, it computes the next
        /// repeat of the last entry strictly after inDay. Example: with a last day of 7 and an
        /// interval of 3, inDay 8 gives 3 - 1 + 8 = 10 and inDay 10 gives 3 - 0 + 10 = 13, the same
        /// repeat days that GetMysteryRewardInfoForDay accepts. Returns 0 when there are no rewards
        /// or the interval is 0 or less.
        /// </summary>
        public int GetNextMysteryRewardDay(int inDay)
        {
            int lDay = 0;
            if (mMysteryRewardInfos.Count > 0)
            {
                for (int i = 0; i < mMysteryRewardInfos.Count; i++)
                {
                    if (inDay < mMysteryRewardInfos[i].GetDay())
                    {
                        lDay = mMysteryRewardInfos[i].GetDay();
                        break;
                    }
                }
                // 0 doubles as the not-found marker here, so a matched listed day of 0 also falls
                // through to the interval step.
                if (lDay == 0)
                {
                    int lDayCount = SCGameVariablesConfigManager.Instance().GetMysteryRewardInterval();
                    if (lDayCount > 0)
                    {
                        int p = mMysteryRewardInfos[mMysteryRewardInfos.Count - 1].GetDay();
                        lDay = lDayCount - (inDay - p) % lDayCount + inDay;
                    }
                }
            }
            return lDay;
        }
    }

    /// <summary>
    /// A group id plus a map from item id to count, read from and written to JSON dictionaries
    /// under "g_id" and "itm_infs".
    /// </summary>
    public class SCDistributionInfo
    {
        private int mGroupId;
        private Dictionary<int, int> mItemInfos;

        public SCDistributionInfo()
        {
            mGroupId = 0;
            mItemInfos = new Dictionary<int, int>();

        }

        ~SCDistributionInfo()
        {
        }

        /// <summary>
        /// The group id keeps its old value when "g_id" is absent, while the item map is cleared
        /// and rebuilt for any non-null input. A missing "id" becomes id 0 and a missing "cnt"
        /// becomes count 0. When an id repeats, the first count is kept. A null input leaves the
        /// object unchanged.
        /// </summary>
        public virtual void LoadFromJson(Dictionary<string, object> inJsonValue)
        {
            if (inJsonValue != null)
            {
                if (inJsonValue.ContainsKey("g_id"))
                {
                    mGroupId = System.Convert.ToInt32(inJsonValue["g_id"]);
                }

                mItemInfos.Clear();
                if (inJsonValue.ContainsKey("itm_infs"))
                {
                    var lItemInformations = inJsonValue["itm_infs"] as List<object>;
                    for (int i = 0; i < lItemInformations.Count; i++)
                    {
                        var lItemInformation = lItemInformations[i] as Dictionary<string, object>;
                        int lItemIDTemp = 0;
                        int lItemCountTemp = 0;

                        if (lItemInformation.ContainsKey("id"))
                        {
                            lItemIDTemp = System.Convert.ToInt32(lItemInformation["id"]);
                        }
                        if (lItemInformation.ContainsKey("cnt"))
                        {
                            lItemCountTemp = System.Convert.ToInt32(lItemInformation["cnt"]);
                        }

                        if (!mItemInfos.ContainsKey(lItemIDTemp))
                        {
                            mItemInfos.Add(lItemIDTemp, lItemCountTemp);
                        }
                    }
                }

                // For group 1 only, an item is kept only if its id appears among the item ids of
                // that group's distributions in SCProbabilityConfigManager. If those distributions
                // list no ids, nothing is removed. Example: loaded ids 4, 5 and 6 against
                // distribution ids 4 and 6 leave 4 and 6.
                if (mGroupId == 1)
                {
                    List<int> lRewardItemIds = new List<int>();
                    List<SCProbabilityDistributionInfo> lRewardProbabilityInfos = SCProbabilityConfigManager.Instance.GetProbabilityDistributionInfoWithGroupId(mGroupId);
                    for (int i = 0; i < lRewardProbabilityInfos.Count; i++)
                    {
                        List<int> lItemIds = lRewardProbabilityInfos[i].GetItemIds();
                        lRewardItemIds.AddRange(lItemIds);
                    }

                    if (lRewardItemIds.Count > 0)
                    {
                        // The keys are copied into a list first, because removing from a
                        // Dictionary while enumerating its Keys would throw.
                        List<int> lItemIds = new List<int>(mItemInfos.Keys);
                        for (int i = 0; i < lItemIds.Count; i++)
                        {
                            if (!lRewardItemIds.Contains(lItemIds[i]))
                            {
                                mItemInfos.Remove(lItemIds[i]);
                            }
                        }
                    }
                }
            }
        }

        public virtual void StartSaveToJSONWriter(Dictionary<string, object> inWriter)
        {
        }

        /// <summary>
        /// Writes "g_id" and an "itm_infs" list of id and cnt objects in the map's enumeration
        /// order, the same shape LoadFromJson reads. Dictionary.Add throws if inWriter already
        /// holds either key. The group-1 filtering is not applied on save.
        /// </summary>
        public virtual void SaveToJSONWriter(Dictionary<string, object> inWriter)
        {
            inWriter.Add("g_id", mGroupId);

            List<Dictionary<string, object>> lItemInfos = new List<Dictionary<string, object>>();

            foreach (KeyValuePair<int, int> lItem in mItemInfos)
            {
                var lIteminfo = new Dictionary<string, object>();
                lIteminfo.Add("id", lItem.Key);
                lIteminfo.Add("cnt", lItem.Value);

                lItemInfos.Add(lIteminfo);
            }

            inWriter.Add("itm_infs", lItemInfos);
        }

        public virtual void EndSaveToJSONWriter(Dictionary<string, object> inWriter)
        {
        }

        /// <summary>
        /// Returns 0 for an id not in the map, so an absent item and a zero-count item look the
        /// same.
        /// </summary>
        public int GetItemCount(int inId)
        {
            int lResult = 0;

            if (mItemInfos.ContainsKey(inId))
            {
                lResult = mItemInfos[inId];
            }

            return lResult;
        }

        /// <summary>
        /// The indexer adds the id or overwrites its count, unlike LoadFromJson, which keeps the
        /// first count of a repeated id.
        /// </summary>
        public void SetItemCount(int inId, int inCount)
        {
            mItemInfos[inId] = inCount;
        }

        /// <summary>
        /// An absent id starts from 0, so its count becomes 1.
        /// </summary>
        public void IncrementItemCount(int inId)
        {
            SetItemCount(inId, GetItemCount(inId) + 1);
        }

        public void SetGroupId(int inId)
        {
            mGroupId = inId;
        }

        public int GetGroupId()
        {
            return mGroupId;
        }
    }
}
