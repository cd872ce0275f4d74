/*
 * Stores video-reward limits read from two lists and answers lookups on them. InitFromJSON fills
 * per-segment maxima for coins, goodies, recipe time, chef hats and ingredients, plus a chef-hat
 * frequency. InitStoreVidRwdFromJSON fills per-level goody ranges for store rewards. The segment
 * getters return the first entry whose segment matches and fall back to fixed defaults when none
 * does. The store getter draws a random goody count from the range of the last entry, in list
 * order, whose level does not exceed the given level.
 */
using UnityEngine;
using System.Collections.Generic;

namespace StarChef
{
  public class SCVideoRewardConfigManager
  {
    private List<SCVideoRewardMaxLimitInfo>	mVideoRewardMaxLmtInfo = null;
    private List<SCStoreVideoRewardInfo>	mStoreVideoRewardInfo = null;

    public SCVideoRewardConfigManager()
    {
      mVideoRewardMaxLmtInfo = new List<SCVideoRewardMaxLimitInfo>();
      mStoreVideoRewardInfo = new List<SCStoreVideoRewardInfo>();
    }

    //  SINGLETON IMPLEMENTATION
    private static SCVideoRewardConfigManager _instance;

    public static SCVideoRewardConfigManager Instance()
    {
      if (_instance == null)
      {
        _instance = new SCVideoRewardConfigManager();
      }

      return _instance;
    }

    /// <summary>
    /// Runs when the garbage collector finalizes the instance and only empties both lists.
    /// </summary>
    ~SCVideoRewardConfigManager()
    {
      mVideoRewardMaxLmtInfo.Clear();
      mStoreVideoRewardInfo.Clear();
    }

    /// <summary>
    /// Appends one entry per element and never clears the list, so calling it again adds more
    /// entries. Because lookups stop at the first matching segment, the earliest entry for a
    /// segment wins. A null list adds nothing.
    /// </summary>
    public void InitFromJSON(List<System.Object> inJsonValue)
    {
      if (inJsonValue != null)
      {
        for (int i = 0; i < inJsonValue.Count; i++)
        {
          Dictionary<string, System.Object> videoConfigJsonObj = inJsonValue[i] as Dictionary<string, System.Object>;

          SCVideoRewardMaxLimitInfo newVideoResource;
          newVideoResource = new SCVideoRewardMaxLimitInfo();

          // Every field starts at 0 except the chef-hat frequency, so a present segment entry
          // without "coin" yields a coin limit of 0, not the getter's fallback of 50.
          newVideoResource.mRewardSeg = 0;
          newVideoResource.mRewardMaxCoins = 0;
          newVideoResource.mRewardMaxGoodies = 0;
          newVideoResource.mRewardMaxRecipe = 0;
          newVideoResource.mRewardMaxChefhats = 0;
          newVideoResource.mRewardMaxIngredient = 0;
          newVideoResource.mRewardChefhatsFreq = 3600; //  Every hour.

          if (videoConfigJsonObj.ContainsKey("seg"))
            newVideoResource.mRewardSeg = System.Convert.ToInt32(videoConfigJsonObj["seg"]);

          if (videoConfigJsonObj.ContainsKey("coin"))
            newVideoResource.mRewardMaxCoins = System.Convert.ToInt32(videoConfigJsonObj["coin"]);

          if (videoConfigJsonObj.ContainsKey("goody"))
            newVideoResource.mRewardMaxGoodies = System.Convert.ToInt32(videoConfigJsonObj["goody"]);

          if (videoConfigJsonObj.ContainsKey("recipe"))
            newVideoResource.mRewardMaxRecipe = System.Convert.ToInt32(videoConfigJsonObj["recipe"]);

          if (videoConfigJsonObj.ContainsKey("chf_hat"))
            newVideoResource.mRewardMaxChefhats = System.Convert.ToInt32(videoConfigJsonObj["chf_hat"]);

          if (videoConfigJsonObj.ContainsKey("ingre"))
            newVideoResource.mRewardMaxIngredient = System.Convert.ToInt32(videoConfigJsonObj["ingre"]);

		  if (videoConfigJsonObj.ContainsKey("chf_hat_freq"))
		    newVideoResource.mRewardChefhatsFreq = System.Convert.ToInt32(videoConfigJsonObj["chf_hat_freq"]);

          mVideoRewardMaxLmtInfo.Add(newVideoResource);
        }
      }
    }

    /// <summary>
    /// Also appends without clearing; when keys are missing, an element defaults to level 1 with a
    /// goody range of 10 to 20.
    /// </summary>
    public void InitStoreVidRwdFromJSON(List<System.Object> inJsonValue)
    {
      if (inJsonValue != null)
      {
        for (int i = 0; i < inJsonValue.Count; i++)
        {
          Dictionary<string, System.Object> videoConfigJsonObj = inJsonValue[i] as Dictionary<string, System.Object>;

          SCStoreVideoRewardInfo newVideoResource;
          newVideoResource = new SCStoreVideoRewardInfo();

          newVideoResource.mRewardLvl = 1;
          newVideoResource.mRewardMinGoodies = 10;
          newVideoResource.mRewardMaxGoodies = 20;

          if (videoConfigJsonObj.ContainsKey("lvl"))
            newVideoResource.mRewardLvl = System.Convert.ToInt32(videoConfigJsonObj["lvl"]);

		  if (videoConfigJsonObj.ContainsKey("gdy_min_lmt"))
            newVideoResource.mRewardMinGoodies = System.Convert.ToInt32(videoConfigJsonObj["gdy_min_lmt"]);

          if (videoConfigJsonObj.ContainsKey("gdy_max_lmt"))
            newVideoResource.mRewardMaxGoodies = System.Convert.ToInt32(videoConfigJsonObj["gdy_max_lmt"]);

          mStoreVideoRewardInfo.Add(newVideoResource);
        }
      }
    }

    /// <summary>
    /// The fallback of 50 applies only when no entry has the segment; a matching entry returns its
    /// own stored value, even 0.
    /// </summary>
    public int GetCoinsMaxLimitForSegment(int inSegment)
    {
      int coinMaxLimit = 50;

      for (int videoIndex = 0; videoIndex < mVideoRewardMaxLmtInfo.Count; videoIndex++)
      {
        if (mVideoRewardMaxLmtInfo[videoIndex].mRewardSeg == inSegment)
        {
          coinMaxLimit = mVideoRewardMaxLmtInfo[videoIndex].mRewardMaxCoins;
          break;
        }
      }

      return coinMaxLimit;
    }

    /// <summary>
    /// Returns 20 when no entry has the segment, otherwise the first match's goody maximum.
    /// </summary>
    public int GetGoodiesMaxLimitForSegment(int inSegment)
    {
      int goodiesMaxLimit = 20;

      for (int videoIndex = 0; videoIndex < mVideoRewardMaxLmtInfo.Count; videoIndex++)
      {
        if (mVideoRewardMaxLmtInfo[videoIndex].mRewardSeg == inSegment)
        {
          goodiesMaxLimit = mVideoRewardMaxLmtInfo[videoIndex].mRewardMaxGoodies;
          break;
        }
      }

      return goodiesMaxLimit;
    }

    /// <summary>
    /// Returns 7200 when the segment is not found, otherwise the stored recipe maximum as read,
    /// with no unit conversion.
    /// </summary>
    public int GetRecipeMaxLimitForSegment(int inSegment)
    {
      int recipeMaxLimit = 7200;

      for (int videoIndex = 0; videoIndex < mVideoRewardMaxLmtInfo.Count; videoIndex++)
      {
        if (mVideoRewardMaxLmtInfo[videoIndex].mRewardSeg == inSegment)
        {
          recipeMaxLimit = mVideoRewardMaxLmtInfo[videoIndex].mRewardMaxRecipe;
          break;
        }
      }

      return recipeMaxLimit;
    }

    /// <summary>
    /// Returns 1 when the segment is not found; the ingredient getter below uses the same fallback.
    /// </summary>
    public int GetChefHatMaxLimitForSegment(int inSegment)
    {
      int chefHatMaxLimit = 1;

      for (int videoIndex = 0; videoIndex < mVideoRewardMaxLmtInfo.Count; videoIndex++)
      {
        if (mVideoRewardMaxLmtInfo[videoIndex].mRewardSeg == inSegment)
        {
          chefHatMaxLimit = mVideoRewardMaxLmtInfo[videoIndex].mRewardMaxChefhats;
          break;
        }
      }

      return chefHatMaxLimit;
    }

    public int GetIngredientMaxLimitForSegment(int inSegment)
    {
      int ingredientMaxLimit = 1;

      for (int videoIndex = 0; videoIndex < mVideoRewardMaxLmtInfo.Count; videoIndex++)
      {
        if (mVideoRewardMaxLmtInfo[videoIndex].mRewardSeg == inSegment)
        {
          ingredientMaxLimit = mVideoRewardMaxLmtInfo[videoIndex].mRewardMaxIngredient;
          break;
        }
      }

      return ingredientMaxLimit;
    }

	/// <summary>
	/// The fallback of 3600 matches the default given to entries without "chf_hat_freq", so a
	/// missing key and a missing segment give the same result.
	/// </summary>
	public int GetChefHatFreqForSegment(int inSegment)
	{
		int chefHatFreqLimit = 3600;

		for (int videoIndex = 0; videoIndex < mVideoRewardMaxLmtInfo.Count; videoIndex++)
		{
			if (mVideoRewardMaxLmtInfo[videoIndex].mRewardSeg == inSegment)
			{
				chefHatFreqLimit = mVideoRewardMaxLmtInfo[videoIndex].mRewardChefhatsFreq;
				break;
			}
		}

		return chefHatFreqLimit;
	}

    /// <summary>
    /// Walks entries in list order and recomputes the count while an entry's level is at most
    /// inLvl, stopping at the first entry above it, so the result comes from the last qualifying
    /// entry before that point. This picks the highest level reached only when entries are sorted
    /// by ascending level. Returns 10 when the list is empty or its first entry's level exceeds
    /// inLvl.
    /// </summary>
    public int GetStoreGoodyRwdCntForLvl(int inLvl)
    {
      int goodyCnt = 10;

      for (int videoIndex = 0; videoIndex < mStoreVideoRewardInfo.Count; videoIndex++)
      {
        if (mStoreVideoRewardInfo[videoIndex].mRewardLvl <= inLvl)
        {
          int minGoodyCnt = mStoreVideoRewardInfo[videoIndex].mRewardMinGoodies;
          int maxGoodyCnt = mStoreVideoRewardInfo[videoIndex].mRewardMaxGoodies;
          int delta = maxGoodyCnt - minGoodyCnt;

          if (delta > 0)
          {
            // UnityEngine.Random.Range with int arguments excludes the upper bound, so a range of
            // 10 to 20 gives delta 10 and counts from 10 to 19; the maximum itself is never
            // returned.
            int randomVal = UnityEngine.Random.Range(0, delta);
            goodyCnt = minGoodyCnt + randomVal;
          }
          else
          {
            // When the maximum is not above the minimum, as with 15 and 15 or 20 and 10, the count
            // is exactly the minimum.
            goodyCnt = minGoodyCnt;
          }
        }
        else
        {
          break;
        }
      }

      return goodyCnt;
    }
	
  }
}
