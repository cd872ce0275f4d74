/*
 * Holds one currency reward definition read from a JSON dictionary with short keys: ids, amounts,
 * a reward count, a default probability-distribution id, and optional per-level distribution
 * overrides. LoadFromJson overwrites only the fields whose keys are present.
 * GetProbabilityDistributionId prefers a level-specific distribution when one was loaded.
 * IsOfCurrencyType asks SCGameEntityManager for the referenced entity and checks its type and
 * subtype.
 */
using System;
using System.Collections.Generic;

namespace StarChef
{
    public class SCCurrencyInfo
    {
        /// <summary>
        /// Every numeric field starts at 0, so any key missing from the JSON leaves 0.
        /// </summary>
        public SCCurrencyInfo()
        {
            mId                           = 0;
            mEntityId                     = 0;
            mAmount                       = 0;
            mMaxAmount                    = 0;
            mAmountInc                    = 0;
            mProbabilityDistributionId    = 0;
            mRewardCount                  = 0;
            mProbabilityDistributionInfo  = new Dictionary<int, int>();
        }

        ~SCCurrencyInfo()
        {
            mProbabilityDistributionInfo.Clear();
        }
        
        /// <summary>
        /// Virtual, so a subclass can read further keys. Fields whose keys are absent keep their
        /// previous values, so repeated calls layer data onto the same instance.
        /// </summary>
        public virtual void LoadFromJson(Dictionary<string, object> inJsonValue)
        {
            if (inJsonValue != null)
            {
                if (inJsonValue.ContainsKey("id"))
                {
                    mId = Convert.ToInt32 (inJsonValue["id"]);
                }
                if (inJsonValue.ContainsKey("e_id"))
                {
                    mEntityId = Convert.ToInt32 (inJsonValue["e_id"]);
                }
                if (inJsonValue.ContainsKey("amt"))
                {
                    mAmount = Convert.ToInt32 (inJsonValue["amt"]);
                }
                if (inJsonValue.ContainsKey("m_amt"))
                {
                    mMaxAmount = Convert.ToInt32 (inJsonValue["m_amt"]);
                }
                if (inJsonValue.ContainsKey("amt_inc"))
                {
                    mAmountInc = Convert.ToInt32 (inJsonValue["amt_inc"]);
                }
                if (inJsonValue.ContainsKey("p"))
                {
                    mProbabilityDistributionId = Convert.ToInt32 (inJsonValue["p"]);
                }
                if (inJsonValue.ContainsKey("r_c"))
                {
                    mRewardCount = Convert.ToInt32 (inJsonValue["r_c"]);
                }
                if (inJsonValue.ContainsKey("p_up"))
                {
                    // Each list entry maps a level ("lvl") to a distribution id ("p_id"); entries
                    // missing either key are skipped.
                    List<object> listOfObject = inJsonValue["p_up"] as List<object>;
                    for (int i = 0; i < listOfObject.Count; ++i)
                    {
                        Dictionary<string, object> p_up_dict = listOfObject[i] as Dictionary<string, object>;
                        if (p_up_dict.ContainsKey("lvl") && p_up_dict.ContainsKey("p_id"))
                        {
                            // Add throws if the level is already in the map, including one loaded
                            // by an earlier call on the same instance.
                            mProbabilityDistributionInfo.Add(Convert.ToInt32(p_up_dict["lvl"]),Convert.ToInt32 (p_up_dict["p_id"]));
                        }
                    }
                }
            }
        }
        
        public bool IsOfCurrencyType(int inType)
        {
            bool isOfCurrencyType = false;
            
            // Looks up the entity this currency refers to; if no entity is found, the method
            // returns false.
            SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)GetEntityId());
            
            // Matches only when the entity is a currency and its subtype equals inType.
            if (gameEntity != null && gameEntity.GetEntityType () == SCGameEntityTypes.eSCGameEntityTypeCurrency && gameEntity.GetEntitySubType () == inType)
            {
                isOfCurrencyType = true;
            }
            
            return isOfCurrencyType;
        }
        
        public int GetId()
        {
            return mId;
        }
        
        public int GetEntityId()
        {
            return mEntityId;
        }
        
        public int GetAmount()
        {
            return mAmount;
        }
        
        public int GetMaxAmount()
        {
            return mMaxAmount;
        }
        
        public int GetAmountInc()
        {
            return mAmountInc;
        }
        
        /// <summary>
        /// With overrides {3: 7} and default 2, level 3 gives 7 and level 4 gives 2. A level of 0
        /// or less skips the map and returns 2.
        /// </summary>
        public  int GetProbabilityDistributionId( int inLevel = 0 )
        {
            if (inLevel > 0)
            {
                if (mProbabilityDistributionInfo.ContainsKey(inLevel))
                {
                    return mProbabilityDistributionInfo[inLevel];
                }
            }
            return mProbabilityDistributionId;
        }
        
        public int GetRewardCount()
        {
            return mRewardCount;
        }
        
        protected int mId;
        protected int mEntityId;
        protected int mAmount;
        protected int mMaxAmount;
        protected int mAmountInc; 
        protected int mProbabilityDistributionId;
        protected int mRewardCount;
        
        protected Dictionary<int, int> mProbabilityDistributionInfo;

    }
}
