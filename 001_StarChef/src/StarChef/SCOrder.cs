/*
 * Represents one order bound to a delivery area. It holds a list of deliverable items keyed by
 * recipe ID, along with rewards, cook times, a placement time, hint counters and booster flags.
 * AddToOrderList merges items by recipe ID. ReplaceOrderItemWith and UpdateOrderWithNewRecipe
 * rewrite recipe IDs in place; the latter looks up entities through SCGameEntityManager and raises
 * an event through SCEventManager. Each deliverable's mItemHintInfos keeps a per-item counter that
 * AddToHintInfo fills and GetItemCountFromHintInfo reads.
 */
using System.Collections.Generic;

namespace StarChef
{
    public class SCOrder
    {
        /// <summary>
        /// orders details in this class
        /// </summary>
        private List<SCDeliverableItem> mDeliverables;

        /// <summary>
        /// the areaID that this order will deliver to
        /// </summary>
        private uint mAreaID;

        /// <summary>
        /// the xp reward for this order
        /// </summary>
        private int mXpPoints;

        /// <summary>
        /// the coin reward for this order
        /// </summary>
        private int mCoinPoints;

        private bool mMarkedForTutorail;

        /// <summary>
        /// Starts true and is cleared by SetAsTouched or by SetAsNew(false).
        /// </summary>
        private bool mIsNew;

        private int mMaxCookTime;

        private int mTotalCookTime;

        /// <summary>
        /// Stays 0 until SetOrderPlaceTime is called; the class never reads it itself.
        /// </summary>
        private double mOrderPlaceTime;

        /// <summary>
        /// Changed only by AddToHintOrderWheelCount (plus one per call, no upper bound) or by
        /// SetHintOrderWheelCount.
        /// </summary>
        private int mHintOrderWheelCount;

        /// <summary>
        /// These two flags start false and change only through their setters; nothing in this class
        /// applies the boosters.
        /// </summary>
        private bool mChefChallengeRewardBoosterXpApplied;

        private bool mChefChallengeRewardBoosterCoinApplied;

        /// <summary>
        /// Starts with an empty deliverable list and zeroed rewards, times and counters; only
        /// mIsNew starts true.
        /// </summary>
        public SCOrder(uint inAreaID)
        {
            mAreaID = inAreaID;
            mXpPoints = 0;
            mCoinPoints = 0;
            mDeliverables = new List<SCDeliverableItem>();
            mMarkedForTutorail = false;
            mIsNew = true;
            mMaxCookTime = 0;
            mTotalCookTime = 0;
            mOrderPlaceTime = 0;
            mHintOrderWheelCount = 0;
            mChefChallengeRewardBoosterXpApplied = false;
            mChefChallengeRewardBoosterCoinApplied = false;
        }

        /// <summary>
        /// Scans every entry and adds the incoming count into each one with the same recipe ID, so
        /// existing recipe 5 with count 2 plus an item for recipe 5 with count 3 gives count 5 and
        /// the list length is unchanged. Only when nothing matches is the passed object itself
        /// stored, so later changes to that object change the order.
        /// </summary>
        public void AddToOrderList(SCDeliverableItem inDeliverableItem)
        {
            bool newItem = true;

            for(int idx = 0; idx < mDeliverables.Count; idx++)
            {
                if(mDeliverables[idx].mRecipeID == inDeliverableItem.mRecipeID)
                {
                    mDeliverables[idx].mCount += inDeliverableItem.mCount;
                    newItem = false;
                }
            }

            if (newItem)
            {
                mDeliverables.Add(inDeliverableItem);
            }
        }

        /// <summary>
        /// Rewrites every entry whose ID matches, keeping its count and hint info; it does not
        /// merge into an entry that already has the new ID, so two entries can end up sharing one
        /// ID.
        /// </summary>
        public void ReplaceOrderItemWith(uint inRecipeId, uint inNewRecipeId)
        {
            for (int idx = 0; idx < mDeliverables.Count; idx++)
            {
                if (mDeliverables[idx].mRecipeID == inRecipeId)
                {
                    mDeliverables[idx].mRecipeID = inNewRecipeId;
                }
            }
        }

        /// <summary>
        /// Each matching entry gets its counter for inItem raised by one, starting at 1 on the
        /// first call; if no entry has the recipe, nothing is recorded.
        /// </summary>
        public void AddToHintInfo(uint inRecipeId, int inItem)
        {
            for (int idx = 0; idx < mDeliverables.Count; idx++)
            {
                if (mDeliverables[idx].mRecipeID == inRecipeId)
                {
                    if (mDeliverables[idx].mItemHintInfos.ContainsKey(inItem))
                    {
                        mDeliverables[idx].mItemHintInfos[inItem]++;
                    }
                    else
                    {
                        mDeliverables[idx].mItemHintInfos.Add(inItem, 1);
                    }
                }
            }
        }

        /// <summary>
        /// Returns 0 when no entry has both the recipe and the item key; if several entries match,
        /// the last one's value is returned.
        /// </summary>
        public int GetItemCountFromHintInfo(uint inRecipeId, int inItem)
        {
            int itemCount = 0;
            for (int idx = 0; idx < mDeliverables.Count; idx++)
            {
                if (mDeliverables[idx].mRecipeID == inRecipeId && mDeliverables[idx].mItemHintInfos.ContainsKey(inItem))
                {
                    itemCount = mDeliverables[idx].mItemHintInfos[inItem];
                }
            }

            return itemCount;
        }
        
        /// <summary>
        /// Returns the internal list itself, so callers that edit it edit the order.
        /// </summary>
        public List<SCDeliverableItem> GetOrderDetails()
        {
            return mDeliverables;
        }

        /// <summary>
        /// Fills every zero-count entry whose recipe shares its first station with the new recipe,
        /// setting that entry to the new recipe with count 1; entries with a nonzero count are left
        /// alone.
        /// </summary>
        public void UpdateOrderWithNewRecipe(uint inRecipeId)
        {
            SCGameEntity newRecipe = SCGameEntityManager.Instance.GetGameEntity(inRecipeId);

            for (int i=0; i<mDeliverables.Count; i++)
            {
                if (mDeliverables[i].mCount == 0)
                {
                    SCGameEntity recipe = SCGameEntityManager.Instance.GetGameEntity(mDeliverables[i].mRecipeID);

                    // Both recipes must have at least one station, and only station index 0 is
                    // compared.
                    if (newRecipe.GetStations().Count > 0 && recipe.GetStations().Count > 0 && 
                        newRecipe.GetStations()[0] == recipe.GetStations()[0])
                    {
                        mDeliverables[i].mRecipeID = inRecipeId;
                        mDeliverables[i].mCount = 1;

                        // The entity is fetched again by the new ID only to get the name sent with
                        // the event.
                        SCGameEntity temp = SCGameEntityManager.Instance.GetGameEntity(mDeliverables[i].mRecipeID);

                        if (temp != null)
                        {
                            SCEventManager.Instance.SendWhatsNewRecipeOrderEvent(temp.GetEntityName(), false);
                        }
                    }
                }
            }
        }

        public void ChangeAreaTo(uint inAreaID)
        {
            mAreaID = inAreaID;
        }

        public uint GetAreaID()
        {
            return mAreaID;
        }

        public int GetXpPoints()
        {
            return mXpPoints;
        }

        public int GetCoinPoints()
        {
            return mCoinPoints;
        }

        public int GetMaxCookTime()
        {
            return mMaxCookTime;
        }

        public bool GetIsMarked()
        {
            return mMarkedForTutorail;
        }

        public bool IsNew()
        {
            return mIsNew;
        }

        public int GetTotalCookTime()
        {
            return mTotalCookTime;
        }

        public void SetXpPoints(int inXp)
        {
            mXpPoints = inXp;
        }

        public void SetCoinPoints(int inCoins)
        {
            mCoinPoints = inCoins;
        }

        public void MarkedForTutorail(bool inVal)
        {
            mMarkedForTutorail = inVal;
        }

        public void SetMaxCookTime(int inVal)
        {
            mMaxCookTime = inVal;
        }

        public void SetTotalCookTime(int inVal)
        {
            mTotalCookTime = inVal;
        }

        public void SetAsNew(bool inVal)
        {
            mIsNew = inVal;
        }

        public void SetAsTouched()
        {
            mIsNew = false;
        }

        public double GetOrderPlaceTime()
        {
            return mOrderPlaceTime;
        }

        public void SetOrderPlaceTime(double inPlaceTime)
        {
            mOrderPlaceTime = inPlaceTime;
        }

        public int GetHintOrderWheelCount()
        {
            return mHintOrderWheelCount;
        }

        public void AddToHintOrderWheelCount()
        {
            mHintOrderWheelCount++;
        }

        public void SetHintOrderWheelCount(int inCount)
        {
            mHintOrderWheelCount = inCount;
        }

        public bool GetChefChallengeRewardBoosterXpApplied()
        {
            return mChefChallengeRewardBoosterXpApplied;
        }

        public void SetChefChallengeRewardBoosterXpApplied(bool inState)
        {
            mChefChallengeRewardBoosterXpApplied = inState;
        }

        public bool GetChefChallengeRewardBoosterCoinApplied()
        {
            return mChefChallengeRewardBoosterCoinApplied;
        }

        public void SetChefChallengeRewardBoosterCoinApplied(bool inState)
        {
            mChefChallengeRewardBoosterCoinApplied = inState;
        }
    }
}
