/*
 * Holds three lookup tables loaded from one JSON dictionary: chef hat items, reward infos and
 * reward probability infos, with each element parsed by its own type's LoadFromJson. A single
 * shared instance serves all callers, and the catering order config resolves reward probability
 * IDs through it. Each lookup does a linear scan and returns the first match or null. The lists
 * exist only after LoadFromJson has run with non-null input, so LoadFromJson must be called before
 * any getter.
 */
using System;
using System.Collections.Generic;

namespace StarChef
{
    /// <summary> Star Chef Chef Hats configuration manager. </summary>
    public class SCChefHatsConfigManager
    {
        #region Members
        //POD
        private static readonly SCChefHatsConfigManager instance = new SCChefHatsConfigManager();
        public static SCChefHatsConfigManager Instance
        {
            get { return instance; }
        }
        /// <summary>
        /// All three lists stay null until LoadFromJson runs, because the constructor does not
        /// create them.
        /// </summary>
        private List<SCChefHatsInfo> mChefHatsInfos;
        private List<SCRewardInfo> mChefHatsRewardInfos;
        private List<SCRewardProbabilityInfo> mChefHatsRewardProbabilityInfos;
        #endregion Members
        /// <summary>Initializes a new instance of the <see cref="StarChef.SCChefHatsConfigManager"/> class.</summary>
        public SCChefHatsConfigManager()
        {
        }

        #region Main_methods
        ~SCChefHatsConfigManager()
        {
        }

        /// <summary>Loads the SCChefHatsConfigManager data from specified JSON value.</summary>
        /// <param name="inJsonValue"> Json value. </param>
        public virtual void LoadFromJson(Dictionary<string, System.Object> inJsonValue)
        {
            // Null input leaves the previous tables untouched. Otherwise all three lists are
            // replaced with new ones, so a missing section empties its table instead of keeping
            // old data. Elements are appended in JSON order, so when IDs repeat, the getters
            // return the earliest one.
            if (inJsonValue != null)
            {
                mChefHatsInfos = new List< SCChefHatsInfo >();
                if (inJsonValue.ContainsKey("chf_hat_itms"))
                {
                    List<System.Object> lstChefHatsInfos = inJsonValue ["chf_hat_itms"] as List<System.Object>;
                    for (int i = 0; i < lstChefHatsInfos.Count; ++i)
                    {
                        SCChefHatsInfo lTempInfo = new SCChefHatsInfo ();
                        lTempInfo.LoadFromJson( lstChefHatsInfos[i] as Dictionary<string, System.Object> );
                        mChefHatsInfos.Add(lTempInfo);
                    }
                }
                mChefHatsRewardInfos = new List<SCRewardInfo>();
                if (inJsonValue.ContainsKey("chf_hat_rwd_infs"))
                {
                    List<System.Object> lstChefHatsRewardInfos = inJsonValue ["chf_hat_rwd_infs"] as List<System.Object>;
                    for (int i = 0; i < lstChefHatsRewardInfos.Count; ++i)
                    {
                        SCRewardInfo lTempInfo = new SCRewardInfo ();
                        lTempInfo.LoadFromJson(lstChefHatsRewardInfos[i] as Dictionary<string, System.Object> );
                        mChefHatsRewardInfos.Add(lTempInfo);
                    }
                }
                mChefHatsRewardProbabilityInfos = new List<SCRewardProbabilityInfo>();
                if (inJsonValue.ContainsKey("chf_hat_rwd_prb_infs"))
                {
                    List<System.Object> lstChefHatsRewardProbabilityInfos = inJsonValue ["chf_hat_rwd_prb_infs"] as List<System.Object>;
                    for (int i = 0; i < lstChefHatsRewardProbabilityInfos.Count; ++i)
                    {
                        SCRewardProbabilityInfo lTempInfo = new SCRewardProbabilityInfo ();
                        lTempInfo.LoadFromJson(lstChefHatsRewardProbabilityInfos[i] as Dictionary<string, System.Object> );
                        mChefHatsRewardProbabilityInfos.Add(lTempInfo);
                    }
                }
            }
        }

        #endregion Main_methods
        #region get_methods
        /// <summary> Gets the chef hats info with identifier. </summary>
        /// <param name="inId"> In identifier. </param>
        public SCChefHatsInfo GetChefHatsInfoWithId(Int32 inId)
        {
            // Stays null when no item has this ID, and the same holds for the collectible and
            // entity lookups below, so callers must check for null.
            SCChefHatsInfo lChefHatsInfo = null;
            for (int i = 0; i < mChefHatsInfos.Count; ++i)
            {
                if (mChefHatsInfos [i].GetId () == inId)
                {
                    lChefHatsInfo = mChefHatsInfos [i];
                    break;
                }
            }
            return lChefHatsInfo;
        }

        /// <summary> Gets the chef hats info with collectible entity identifier. </summary>
        /// <param name="inId"> In identifier. </param>
        public SCChefHatsInfo GetChefHatsInfoWithCollectibleEntityId(Int32 inId)
        {
            SCChefHatsInfo lChefHatsInfo = null;
            for (int i = 0; i < mChefHatsInfos.Count; ++i)
            {
                if (mChefHatsInfos [i].GetCollectibleEntityId () == inId)
                {
                    lChefHatsInfo = mChefHatsInfos [i];
                    break;
                }
            }
            return lChefHatsInfo;
        }

        /// <summary> Gets the chef hats info with entity identifier. </summary>
        /// <param name="inId"> In identifier. </param>
        public SCChefHatsInfo GetChefHatsInfoWithEntityId(Int32 inId)
        {
            SCChefHatsInfo lChefHatsInfo = null;
            for (int i = 0; i < mChefHatsInfos.Count; ++i)
            {
                if( mChefHatsInfos [i].GetEntityId () == inId)
                {
                    lChefHatsInfo = mChefHatsInfos [i];
                    break;
                }
            }
            return lChefHatsInfo;
        }

        /// <summary> Gets the chef hats reward info with identifier. </summary>
        /// <param name="inId"> In identifier. </param>
        public SCRewardInfo GetChefHatsRewardInfoWithId(Int32 inId)
        {
            // Returns null when no reward info carries this ID.
            SCRewardInfo lChefHatsRewardInfo = null;
            for (int i = 0; i < mChefHatsRewardInfos.Count; ++i)
            {
                if (mChefHatsRewardInfos [i].GetId () == inId)
                {
                    lChefHatsRewardInfo = mChefHatsRewardInfos [i];
                    break;
                }
            }
            return lChefHatsRewardInfo;
        }

        /// <summary> Gets the chef hats reward probability info with identifier. </summary>
        /// <param name="inId"> In identifier. </param>
        public SCRewardProbabilityInfo GetChefHatsRewardProbabilityInfoWithId(Int32 inId)
        {
            // SCCateringOrderConfigManager.GetRewardProbabilityInfo passes its per-level ID here.
            // A miss returns null, and that null reaches its caller.
            SCRewardProbabilityInfo lChefHatsRewardProbabilityInfo = null;
            for (int i = 0; i < mChefHatsRewardProbabilityInfos.Count; ++i)
            {
                if (mChefHatsRewardProbabilityInfos [i].GetId () == inId)
                {
                    lChefHatsRewardProbabilityInfo = mChefHatsRewardProbabilityInfos [i];
                    break;
                }
            }
            return lChefHatsRewardProbabilityInfo;
        }

        /// <summary> Gets the chef hats infos. </summary>
        /// <returns>The chef hats infos.</returns>
        public List<SCChefHatsInfo> GetChefHatsInfos()
        {
            // Returns the live list rather than a copy, so adding or removing items changes the
            // manager's table. The next LoadFromJson replaces this reference with a new list.
            return mChefHatsInfos;
        }
        #endregion
    }
}
