/*
 * Describes mystery gift boxes and their rewards as read from parsed JSON. SCMysteryGiftBoxInfo
 * holds a box's level range, gift count, cash cost, scene and free flag, plus a list of
 * SCMysteryGiftBoxRewardInfo objects, each with a reward type and an amount range. The box's
 * LoadFromJson creates the reward objects and lets each one read its own dictionary.
 */
using System;
using System.Collections.Generic;

namespace StarChef
{
	public class SCMysteryGiftBoxRewardInfo
	{
        // * member variable
        protected SCMysteryGiftRewardType mRewardType;
        protected int mMinAmount;
        protected int mMaxAmount;


        /// <summary>
        /// Until loaded, the reward type is the enum's default value and both amounts are 0.
        /// </summary>
        public SCMysteryGiftBoxRewardInfo()
        {
            mRewardType = default(SCMysteryGiftRewardType);
            mMinAmount = 0;
            mMaxAmount = 0;
        }

	    /// <summary>
	    /// The type is handed out as an int, so callers compare it with enum values cast to int.
	    /// </summary>
	    public int GetRewardType() 
        { 
        	return (int)mRewardType; 
        }

        public int GetMinAmount()
        {
           return mMinAmount; 
        }

        public int GetMaxAmount() 
        {
        	return mMaxAmount; 
        }

        public virtual void LoadFromJson(Dictionary<string, object> inJsonValue)
        {
            if(inJsonValue != null)
            {
                if(inJsonValue.ContainsKey("r_type"))
                {
                    // Any integer is cast to the enum, including one with no named member.
                    mRewardType = (SCMysteryGiftRewardType)Convert.ToInt32(inJsonValue["r_type"]);
                }
                if(inJsonValue.ContainsKey("r_min_val"))
                {
                    mMinAmount = Convert.ToInt32(inJsonValue["r_min_val"]);
                }
                if(inJsonValue.ContainsKey("r_max_val"))
                {
                    mMaxAmount = Convert.ToInt32(inJsonValue["r_max_val"]);
                }
           }
        }
    }

	public class SCMysteryGiftBoxInfo
	{
        protected int mMinLevel;
        protected int mMaxLevel;
        protected int mGiftBoxCount;
		protected int mCashPayable;
        protected SCMysteryGiftUserScene mUserScene;
        protected bool mIsGiftBoxFree;
        protected List<SCMysteryGiftBoxRewardInfo> mRewardItems;

        /// <summary>
        /// Before loading, a box is free, costs 1, belongs to the Self scene and has the level
        /// range 0 to 0.
        /// </summary>
        public SCMysteryGiftBoxInfo()
        {
            mMinLevel = 0;
            mMaxLevel = 0;
            mGiftBoxCount = 0;
			mCashPayable = 1;
            mUserScene = SCMysteryGiftUserScene.eSCMysteryGiftUserSceneSelf;
            mIsGiftBoxFree = true;

            mRewardItems = new List<SCMysteryGiftBoxRewardInfo>();
        }

	    public int GetMinLevel() 
        {
         	return mMinLevel; 
         }

	    public int GetMaxLevel() 
        {
        	return mMaxLevel; 
        }
	    
	    public int GetGiftBoxCount() 
        {
         	return mGiftBoxCount; 
        }

		/// <summary>
		/// Returns the cash cost from "gft_cash_pay", or 1 if it was never loaded.
		/// </summary>
		public int GetGiftBoxBuyAmount()
		{
			return mCashPayable;
		}
	    
	    public bool isGiftBoxFree() 
        { 
			return (mIsGiftBoxFree); 
        }
    
	    /// <summary>
	    /// Returned as int so it can be compared with the 1 or 2 that SCMysteryGiftBoxConfigManager
	    /// derives from its scene argument.
	    /// </summary>
	    public int GetUserScene() 
        {
        	return (int)mUserScene; 
        }
        
        public List<SCMysteryGiftBoxRewardInfo> GetRewardItems() 
        { 
	        return (mRewardItems); 
        }

        /// <summary>
        /// The level range, count, cost and scene keep their current values when their keys are
        /// absent; the free flag and rewards are reset on every load.
        /// </summary>
        public virtual void LoadFromJson(Dictionary<string, object> inJsonValue)
        {
            if(inJsonValue != null)
            {
                if(inJsonValue.ContainsKey("gft_min_lvl"))
                {
                    mMinLevel = Convert.ToInt32(inJsonValue["gft_min_lvl"]);
                }
                if(inJsonValue.ContainsKey("gft_max_lvl"))
                {
                    mMaxLevel = Convert.ToInt32(inJsonValue["gft_max_lvl"]);
                }
                if(inJsonValue.ContainsKey("gft_count"))
                {
                    mGiftBoxCount = Convert.ToInt32(inJsonValue["gft_count"]);
                }
				if(inJsonValue.ContainsKey("gft_cash_pay"))
				{
					mCashPayable = Convert.ToInt32(inJsonValue["gft_cash_pay"]);
				}
                if(inJsonValue.ContainsKey("restaurant"))
                {
                    mUserScene = (SCMysteryGiftUserScene)Convert.ToInt32(inJsonValue["restaurant"]);
                }
                // The free flag is reset before the check, so a loaded box is free only when
                // "gft_free" equals exactly 1; 0, 2 or a missing key all give false.
                mIsGiftBoxFree = false;
                if(inJsonValue.ContainsKey("gft_free"))
                {
                    int giftBoxFree = Convert.ToInt32(inJsonValue["gft_free"]);
                    if(giftBoxFree == 1)
                    {
                        mIsGiftBoxFree = true;
                    }
                }
                // Rewards are cleared first so loading twice does not append duplicates; a missing
                // "gft_rewards" leaves the box with no rewards.
                mRewardItems.Clear();
                if(inJsonValue.ContainsKey("gft_rewards"))
                {
                   List<object> rewardItemList =  inJsonValue["gft_rewards"] as List<object>;
                   for(int index = 0;index < rewardItemList.Count; index++)
                   {
                       SCMysteryGiftBoxRewardInfo rewardItem = new SCMysteryGiftBoxRewardInfo();
                       rewardItem.LoadFromJson(rewardItemList[index] as Dictionary<string,object>);

                       mRewardItems.Add(rewardItem);
                   }
                }
            }
        }
	}
}
