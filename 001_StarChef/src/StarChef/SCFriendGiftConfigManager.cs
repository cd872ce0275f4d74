/*
 * Loads per-level friend gift limits and gift priorities from an already-parsed JSON dictionary
 * into six lists, and keeps one shared instance to hold them. InitFromJSON checks up to six
 * optional top-level keys, and each key holds an array of entry dictionaries. For each entry it
 * builds a record, seeds every field with a default of 0 or an empty string, and then overwrites
 * the fields whose keys are present. Records are appended in input order, so a second call adds to
 * the existing lists instead of replacing them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StarChef
{
public class SCFriendGiftConfigManager
{
    #region Unity_Inspector_Variables
    #endregion

    #region Private_Variables
    /// <summary>
    /// Each list is created empty in the constructor, so it is never null, and it grows only
    /// through InitFromJSON. Its order follows the order of entries in the matching JSON array.
    /// </summary>
    protected List<SCFriendGiftCashLimitInfo> mCashLimitInfoList;
    protected List<SCFriendGiftCoinLimitInfo> mCoinLimitInfoList;
    protected List<SCFriendGiftGoodiesLimitInfo> mGoodiesLimitInfoList;
    protected List<SCFriendGiftIngredientLimitInfo> mIngredientLimitInfoList;
    protected List<SCFriendGiftRecipeLimitInfo> mRecipeLimitInfoList;
    protected List<SCFriendGiftPriorityInfo> mGiftPriorityInfoList;
    #endregion

    #region Properties
    #endregion

    #region Public_Interface
    public SCFriendGiftConfigManager()
    {
        mCashLimitInfoList = new List<SCFriendGiftCashLimitInfo>();
        mCoinLimitInfoList = new List<SCFriendGiftCoinLimitInfo>();
        mGoodiesLimitInfoList = new List<SCFriendGiftGoodiesLimitInfo>();
        mIngredientLimitInfoList = new List<SCFriendGiftIngredientLimitInfo>();
        mRecipeLimitInfoList = new List<SCFriendGiftRecipeLimitInfo>();
        mGiftPriorityInfoList = new List<SCFriendGiftPriorityInfo>();
    }

    /// <summary>
    /// Returns the instance built by the static readonly field at the end of the class. The
    /// constructor is public, so other instances can still be created, and each one has its own
    /// separate lists.
    /// </summary>
    public static SCFriendGiftConfigManager Instance
    {
        get
        {
            return instance;
        }
    }

    ~SCFriendGiftConfigManager()
    {

    }

    /// <summary>
    /// A null argument leaves every list unchanged. If a key is present but its value is not a List
    /// of objects, the as-cast yields null and reading Count throws. An array element that is not a
    /// dictionary fails the same way at its ContainsKey call.
    /// </summary>
    public void InitFromJSON(Dictionary<string, System.Object> inJsonValue)
    {
        if (null != inJsonValue)
        {
            if (inJsonValue.ContainsKey("cash_gift_info") == true)
            {
                // For example, {"cash_gift_info":[{"level_number":"5","max_count":200}]} yields
                // one record with mLevel 5, mMaxCash 200 and mPerDayLimit 0. Convert.ToInt32
                // accepts numeric strings as well as boxed long or double values, and a double is
                // rounded to the nearest even integer, so 2.5 becomes 2.
                List<System.Object> cashGiftInfos = inJsonValue["cash_gift_info"] as List<System.Object>;
                for(int i = 0; i < cashGiftInfos.Count; i++)
                {
                    Dictionary<string, System.Object> cashGiftInfo = cashGiftInfos[i] as Dictionary<string, System.Object>;
                    SCFriendGiftCashLimitInfo newInfo = new SCFriendGiftCashLimitInfo();
                    // These defaults mean that a missing key reads as 0, so a record is always
                    // added even when its entry has none of the expected keys.
                    newInfo.mLevel = 0;
                    newInfo.mMaxCash = 0;
                    newInfo.mPerDayLimit = 0;
                    if (cashGiftInfo.ContainsKey("level_number") == true)
                    {
                        newInfo.mLevel = Convert.ToInt32(cashGiftInfo["level_number"]);
                    }

                    // The shared JSON key max_count is stored in a field named after the gift
                    // type: mMaxCash here, mMaxCoins for coins and mMaxGoodies for goodies.
                    if (cashGiftInfo.ContainsKey("max_count") == true)
                    {
                        newInfo.mMaxCash = Convert.ToInt32(cashGiftInfo["max_count"]);
                    }

                    if (cashGiftInfo.ContainsKey("per_day_limit") == true)
                    {
                        newInfo.mPerDayLimit = Convert.ToInt32(cashGiftInfo["per_day_limit"]);
                    }

                    mCashLimitInfoList.Add(newInfo);
                }
            }

            if (inJsonValue.ContainsKey("coin_gift_info") == true)
            {
                // Coin entries use the same three keys as cash entries, and they end up in their
                // own list.
                List<System.Object> coinGiftInfos = inJsonValue["coin_gift_info"] as List<System.Object>;
                for (int i = 0; i < coinGiftInfos.Count; i++)
                {
                    Dictionary<string, System.Object> coinGiftInfo = coinGiftInfos[i] as Dictionary<string, System.Object>;
                    SCFriendGiftCoinLimitInfo newInfo = new SCFriendGiftCoinLimitInfo();
                    newInfo.mLevel = 0;
                    newInfo.mMaxCoins = 0;
                    newInfo.mPerDayLimit = 0;
                    if (coinGiftInfo.ContainsKey("level_number") == true)
                    {
                        newInfo.mLevel = Convert.ToInt32(coinGiftInfo["level_number"]);
                    }

                    if (coinGiftInfo.ContainsKey("max_count") == true)
                    {
                        newInfo.mMaxCoins = Convert.ToInt32(coinGiftInfo["max_count"]);
                    }

                    if (coinGiftInfo.ContainsKey("per_day_limit") == true)
                    {
                        newInfo.mPerDayLimit = Convert.ToInt32(coinGiftInfo["per_day_limit"]);
                    }

                    mCoinLimitInfoList.Add(newInfo);
                }
            }

            if (inJsonValue.ContainsKey("goodies_gift_info") == true)
            {
                // Goodies entries are parsed exactly like the cash and coin entries, with the same
                // keys and the same defaults.
                List<System.Object> goodiesGiftInfos = inJsonValue["goodies_gift_info"] as List<System.Object>;
                for (int i = 0; i < goodiesGiftInfos.Count; i++)
                {
                    Dictionary<string, System.Object> goodiesGiftInfo = goodiesGiftInfos[i] as Dictionary<string, System.Object>;
                    SCFriendGiftGoodiesLimitInfo newInfo = new SCFriendGiftGoodiesLimitInfo();
                    newInfo.mLevel = 0;
                    newInfo.mMaxGoodies = 0;
                    newInfo.mPerDayLimit = 0;
                    if (goodiesGiftInfo.ContainsKey("level_number") == true)
                    {
                        newInfo.mLevel = Convert.ToInt32(goodiesGiftInfo["level_number"]);
                    }

                    if (goodiesGiftInfo.ContainsKey("max_count") == true)
                    {
                        newInfo.mMaxGoodies = Convert.ToInt32(goodiesGiftInfo["max_count"]);
                    }

                    if (goodiesGiftInfo.ContainsKey("per_day_limit") == true)
                    {
                        newInfo.mPerDayLimit = Convert.ToInt32(goodiesGiftInfo["per_day_limit"]);
                    }

                    mGoodiesLimitInfoList.Add(newInfo);
                }
            }

            if (inJsonValue.ContainsKey("ingredient_gift_info") == true)
            {
                List<System.Object> ingredientsGiftInfos = inJsonValue["ingredient_gift_info"] as List<System.Object>;
                for (int i = 0; i < ingredientsGiftInfos.Count; i++)
                {
                    Dictionary<string, System.Object> ingredientGiftInfo = ingredientsGiftInfos[i] as Dictionary<string, System.Object>;
                    // Ingredient records have no maximum-count field, so only level_number and
                    // per_day_limit are read and any max_count in the entry is ignored.
                    SCFriendGiftIngredientLimitInfo newInfo = new SCFriendGiftIngredientLimitInfo();
                    newInfo.mLevel = 0;
                    newInfo.mPerDayLimit = 0;
                    if (ingredientGiftInfo.ContainsKey("level_number") == true)
                    {
                        newInfo.mLevel = Convert.ToInt32(ingredientGiftInfo["level_number"]);
                    }

                    if (ingredientGiftInfo.ContainsKey("per_day_limit") == true)
                    {
                        newInfo.mPerDayLimit = Convert.ToInt32(ingredientGiftInfo["per_day_limit"]);
                    }

                    mIngredientLimitInfoList.Add(newInfo);
                }
            }

            if (inJsonValue.ContainsKey("recipe_gift_info") == true)
            {
                List<System.Object> recipeGiftInfos = inJsonValue["recipe_gift_info"] as List<System.Object>;
                for (int i = 0; i < recipeGiftInfos.Count; i++)
                {
                    Dictionary<string, System.Object> recipeGiftInfo = recipeGiftInfos[i] as Dictionary<string, System.Object>;
                    // Recipe records follow the ingredient layout, with only a level number and a
                    // per-day limit.
                    SCFriendGiftRecipeLimitInfo newInfo = new SCFriendGiftRecipeLimitInfo();
                    newInfo.mLevel = 0;
                    newInfo.mPerDayLimit = 0;
                    if (recipeGiftInfo.ContainsKey("level_number") == true)
                    {
                        newInfo.mLevel = Convert.ToInt32(recipeGiftInfo["level_number"]);
                    }
                    
                    if (recipeGiftInfo.ContainsKey("per_day_limit") == true)
                    {
                        newInfo.mPerDayLimit = Convert.ToInt32(recipeGiftInfo["per_day_limit"]);
                    }

                    mRecipeLimitInfoList.Add(newInfo);
                }
            }

            if (inJsonValue.ContainsKey("gift_priority_info") == true)
            {
                List<System.Object> giftPriorityInfos = inJsonValue["gift_priority_info"] as List<System.Object>;
                for (int i = 0; i < giftPriorityInfos.Count; i++)
                {
                    Dictionary<string, System.Object> giftPriority = giftPriorityInfos[i] as Dictionary<string, System.Object>;
                    SCFriendGiftPriorityInfo newInfo = new SCFriendGiftPriorityInfo();
                    newInfo.mLevel = 0;
                    // Unlike the numeric fields, a present priority value is not converted. The
                    // as-cast below returns null for a non-string value, so a present but
                    // non-string priority ends up null instead of the empty-string default.
                    newInfo.mPriority = string.Empty;
                    if (giftPriority.ContainsKey("level_number") == true)
                    {
                        newInfo.mLevel = Convert.ToInt32(giftPriority["level_number"]);
                    }

                    if (giftPriority.ContainsKey("priority") == true)
                    {
                        newInfo.mPriority = giftPriority["priority"] as string;
                    }

                    // Entries that share a level number are all kept as separate records, and
                    // nothing in this class sorts the lists or removes duplicates.
                    mGiftPriorityInfoList.Add(newInfo);
                }
            }
        }
    }
    #endregion

    #region Private_Methods
    
    /// <summary>
    /// The runtime runs this initializer once, before the type is first used, so Instance never
    /// returns null and every caller sees the same object.
    /// </summary>
    private static readonly SCFriendGiftConfigManager instance = new SCFriendGiftConfigManager();
    #endregion
}

} // namespace StarChef
