/*
 * Supplies daily login bonus data. The reward count getters forward to SCDailyLoginConfigManager
 * for the current level, and CheckLoginDayStatus classifies the gap between two login times.
 * GetBonusRewardList builds the list of entity IDs offered as rewards.
 * CheckAndGenerateMysteryReward picks the day's mystery reward. The lazily created singleton keeps
 * no state of its own besides a -1 invalid-ID marker, so every result comes from the managers it
 * queries. GetBonusRewardList collects recipes and farm items near the player's level and then
 * passes them through CheckAndUpdateGardenRestaurantItemsInMainCource.
 * CheckAndGenerateMysteryReward stores the chosen reward type, and any chosen item, on
 * SCUserDetailsManager.
 */
using System.Collections.Generic;
using UnityEngine;
using Neuron;


namespace StarChef
{
	public class SCLoginBonusManager
	{
		/// <summary>
		/// Created on first access through Instance and reused after that; it is never reset.
		/// </summary>
		static SCLoginBonusManager instance = null;
		/// <summary>
		/// Compared against the reward item ID returned by SCUserDetailsManager.GetRewardItemId,
		/// where -1 means no item could be picked.
		/// </summary>
		protected int kSCInvalidId = -1;

		public SCLoginBonusManager()
		{
		}

		public static SCLoginBonusManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new SCLoginBonusManager();
				}

				return instance;
			}
		}
		
		~SCLoginBonusManager()
		{
		}

		public void UpdateDailyLogin()
		{
		}
		
		public bool CanShowDailyLoginBonus()
		{
			bool retVal = false;
			return retVal;
		}
		
		/// <summary>
		/// The Base getters below return the fixed part of each bonus and the Inc getters return
		/// the per-step increment, all read from SCDailyLoginConfigManager for the player's current
		/// level.
		/// </summary>
		public int GetLoginBonusBaseGoodiesCount()
		{
			int retVal = 1;
			retVal = SCDailyLoginConfigManager.Instance.GetDailyLoginGoodiesBaseCountForCurrentLevel();
			return retVal;
		}
		
		public int GetLoginBonusBaseCoinsCount()
		{
			int retVal = 1;
			retVal = SCDailyLoginConfigManager.Instance.GetDailyLoginCoinsBaseCountForCurrentLevel();
			return retVal;
		}
		
		public int GetLoginBonusBaseCashCount()
		{
			int retVal = 1;
			retVal = SCDailyLoginConfigManager.Instance.GetDailyLoginCashBaseCountForCurrentLevel();
			return retVal;
		}

		public int GetLoginBonusBaseXpCount()
		{
			int retVal = 1;
			retVal = SCDailyLoginConfigManager.Instance.GetDailyLoginXpBaseCountForCurrentLevel();
			return retVal;
		}
		
		public int GetLoginBonusIncGoodiesCount()
		{
			int retVal = 1;
			retVal = SCDailyLoginConfigManager.Instance.GetDailyLoginGoodiesIncCountForCurrentLevel();
            return retVal;
		}
		
		public int GetLoginBonusIncCoinsCount()
		{
			int retVal = 1;
            retVal = SCDailyLoginConfigManager.Instance.GetDailyLoginCoinsIncCountForCurrentLevel();
			return retVal;
		}

		public int GetLoginBonusIncCashCount()
		{
			int retVal = 1;
			retVal = SCDailyLoginConfigManager.Instance.GetDailyLoginCashIncCountForCurrentLevel();
			return retVal;
		}

		public int GetLoginBonusIncXpCount()
		{
			int retVal = 1;
			retVal = SCDailyLoginConfigManager.Instance.GetDailyLoginXpIncCountForCurrentLevel();
			return retVal;
		}
		
		public int GetLoginBonusProductId()
		{
			int retVal = 0;
			return retVal;
		}
		
		public int GetLoginBonusProductRewardCount()
		{
			int retVal = 1;
			retVal = SCDailyLoginConfigManager.Instance.GetDailyLoginRewardCountForCurrentLevel();
			return retVal;
		}

		/// <summary>
		/// Returns a DailyLogin value cast to int, chosen only by the whole-day difference between
		/// the two timestamps.
		/// </summary>
		public int CheckLoginDayStatus(double inPreviousTime, double inCurrentTime)
		{
			int retVal = (int) DailyLogin.NEWDAY;
			double prevTime = inPreviousTime;
			double currTime = inCurrentTime;
			int diffDays = SCUtilities.GetDayDifference(prevTime, currTime);
		
			// A difference of 0 means SAMEDAY and exactly 1 means CONSECUTIVEDAY. Anything else,
			// such as 3 days or a negative difference, falls to NEWDAY and breaks the streak.
			if (diffDays == 0)
			{
				retVal = (int) DailyLogin.SAMEDAY;
			}
			else if (diffDays == 1)
			{
				retVal = (int) DailyLogin.CONSECUTIVEDAY;
			}
			else
			{
				retVal = (int) DailyLogin.NEWDAY;
			}

			return retVal;
		}

		/// <summary>
		/// Collects entity IDs of recipes and farm items unlocked within the last five levels. If
		/// there are none, it widens the search to the 30 levels below the highest unlock level
		/// seen. Garden restaurant tiers the player cannot use yet are then dropped.
		/// </summary>
		public List<int> GetBonusRewardList()
		{
            List<int> retVal = new List<int>();
	        int maxUnlockLevel = 0;
	
	        uint currLevel = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
            
	        // Recipes cooked at least once and new recipes are merged into one list without
	        // removing duplicates, so an ID in both lists is checked twice.
	        List<int>cookedList = SCGameStateManager.Instance.GetCookedOnceRecipes();
	        List<int>newRecipList = SCGameStateManager.Instance.GetNewRecipes();
	        List<int>bothList = new List<int>();
	        bothList.AddRange(cookedList);
	        bothList.AddRange(newRecipList);

            foreach (int recipID in bothList)
            {
                SCGameEntity recipeEntity = SCGameEntityManager.Instance.GetGameEntity((uint)recipID);
                if (recipeEntity != null)
                {
                    /** did not show christmass items in reward dialog, so skipped them for newly added items */
                    bool isChristmassRecipe = SCGameStateManager.Instance.IsChristmasRecipe(recipID);
                    if (!isChristmassRecipe)
                    {
                        int unlockLevel = recipeEntity.GetUnlockLevel();
                        // maxUnlockLevel counts every non-Christmas recipe and farm item, even
                        // ones outside the window, because the fallback below is anchored on it.
                        if (unlockLevel > maxUnlockLevel)
                        {
                            maxUnlockLevel = unlockLevel;
                        }

                        // The window is (currLevel - 5, currLevel]. At level 12 that keeps unlock
                        // levels 8 through 12. currLevel is cast to int before subtracting, so
                        // levels below 5 give a negative lower bound instead of wrapping around.
                        if (unlockLevel > ((int)currLevel - 5) && unlockLevel <= currLevel)
                        {
                            /** As per the new changes in comingsoon process we need entityId (not the entity pos)  */
                            retVal.Add((int)recipeEntity.GetEntityID());
                        }                        
                    }                    
                }
            }

            // Farm items with sub type 1 are skipped here and in the fallback, matching the
            // Christmas exclusion used for recipes.
            Dictionary<uint, SCGameEntity> listMap = SCGameEntityManager.Instance.GetGameEntities(SCGameEntityTypes.eSCGameEntityTypeFarmItems);
            foreach (var pair in listMap)
            {
                if (pair.Value != null && pair.Value.GetEntitySubType() != 1)//1 is for Christmass decoration items
                {
                    uint unlockLevel = (uint)pair.Value.GetUnlockLevel();
                    if (unlockLevel > maxUnlockLevel)
                    {
                        maxUnlockLevel = (int)unlockLevel;
                    }

                    if (unlockLevel > ((int)currLevel - 5) && unlockLevel <= currLevel)
                    {
                        /** As per the new changes in comingsoon process we need entityId (not the entity pos)  */
                        retVal.Add((int)pair.Value.GetEntityID());
                    }
                }
            }

            // This fallback runs only when the five-level window found nothing. It keeps unlock
            // levels in (max - 30, max]. With a highest unlock level of 40, that is levels 11
            // through 40.
            if (retVal.Count == 0)
            {
                foreach (int recipID in bothList)
                {
                    SCGameEntity recipeEntity = SCGameEntityManager.Instance.GetGameEntity((uint)recipID);
                    if (recipeEntity != null)
                    {
                        int unlockLevel = recipeEntity.GetUnlockLevel();
                        // Unlike the first pass, recipes here are filtered only by level, with no
                        // Christmas check.
                        if (unlockLevel > (maxUnlockLevel - 30) && unlockLevel <= maxUnlockLevel)
                        {
                            /** As per the new changes in comingsoon process we need entityId (not the entity pos)  */
                            retVal.Add((int)recipeEntity.GetEntityID());
                        }
                    }
                }

                listMap = SCGameEntityManager.Instance.GetGameEntities(SCGameEntityTypes.eSCGameEntityTypeFarmItems);
                foreach (var pair in listMap)
                {
                    if (pair.Value != null && pair.Value.GetEntitySubType() != 1)//1 is for Christmass decoration items
                    {
                        uint unlockLevel = (uint)pair.Value.GetUnlockLevel();
                        if (unlockLevel > (maxUnlockLevel - 30) && unlockLevel <= maxUnlockLevel)
                        {
                            /** As per the new changes in comingsoon process we need entityId (not the entity pos)  */
                            retVal.Add((int)pair.Value.GetEntityID());
                        }
                    }
                }
            }

            // The filtered list is copied into a new list, which is what callers receive.
            List<int> dailyBonusItemsList = new List<int>();
            /// check and remove if garden restaurant items unlocked in daily bonus
            List<int> listWithContsructedItems = CheckAndUpdateGardenRestaurantItemsInMainCource(retVal);
            dailyBonusItemsList.AddRange(listWithContsructedItems);
            return dailyBonusItemsList;
		}

        /// <summary>
        /// Chooses a mystery reward type for the current consecutive login day and stores it with
        /// SCUserDetailsManager.SetMysteryRewardType. If no mystery reward info exists for the day,
        /// the stored type is the initial 0.
        /// </summary>
        public void CheckAndGenerateMysteryReward()
        {
            int day = SCUserDetailsManager.Instance.GetDailyBonusConsecutiveLoginCount();
            int rewardType = 0; //0 - Default(points), 2 - Booster, 3- Rewards
            int level = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
            SCMysteryRewardInfo mysteryRewardInfo = SCDailyLoginConfigManager.Instance.GetMysteryRewardInfoForDay(day);
            if (mysteryRewardInfo != null)
            {
                SCUserBoosterPackInfo currentBoosterPackInfo = SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo();
                // Booster packs are considered only when the user's current booster pack can't be
                // displayed, isn't active, and no challenge event has a booster reward enabled.
                // Otherwise rewardType stays 0 and only the level reward fallback below can set
                // it.
                if (!currentBoosterPackInfo.CanDisplay() && !currentBoosterPackInfo.IsActive() && !SCRevChefChallengeEventManager.Instance().IsEnabledAnyBoosterReward())
                {
                    int boosterPackId = -1;
                    if (mysteryRewardInfo.GetBoosterPackIDs().Count > 0)
                    {
                        // Before the random gift is tapped, the first configured pack whose offer
                        // type is a daily reward promotion is preferred.
                        if (!SCUserDetailsManager.Instance.IsDailyBonusRandomGiftTapped())
                        {
                            for (int index = 0; index < (int)mysteryRewardInfo.GetBoosterPackIDs().Count; index++)
                            {
                                SCBoosterPackInfo boosterInfo = SCDailyLoginConfigManager.Instance.GetMysteryBoosterPackInfoWithID(mysteryRewardInfo.GetBoosterPackIDs()[index]);
                                if ((boosterInfo != null) && (boosterInfo.GetOfferType() == (int) eSCPromotionTypes.eSCPromotionTypeDailyReward))
                                {
                                    boosterPackId = boosterInfo.GetId();
                                    break;
                                }
                            }
                        }

                        if (boosterPackId == -1)
                        {
                            // If no daily reward pack was chosen, one ID is picked at random. The
                            // integer Random.Range excludes its upper bound, so the index stays
                            // within 0 to Count - 1.
                            boosterPackId = mysteryRewardInfo.GetBoosterPackIDs()[(int)UnityEngine.Random.Range(0, (int)mysteryRewardInfo.GetBoosterPackIDs().Count)];
                        }

                        SCBoosterPackInfo packInfo = SCDailyLoginConfigManager.Instance.GetMysteryBoosterPackInfoWithID(boosterPackId); 
                        SCRewardProbabilityInfo probabilityInfo = mysteryRewardInfo.GetChefHatsRewardProbabilityInfoForLevel(level);
                        SCProbabilityDistributionInfo probabilityDistributionInfo = SCProbabilityConfigManager.Instance.GetProbabilityDistributionInfoWithId(mysteryRewardInfo.GetRewardItemsProbabilityDistributionIdForLevel(level));
                        
                        // When both a pack and chef hats are available, the probability
                        // distribution decides. When only one is available, it is chosen directly
                        // and counted in the user's distribution for that group. When neither is
                        // available, rewardType is left unchanged.
                        if (packInfo != null && probabilityInfo != null)
                        {
                            rewardType = SCUserDetailsManager.Instance.GetRewardItemId(probabilityDistributionInfo);
                            // An invalid pick (-1) becomes None so that the level reward fallback
                            // below can replace it.
                            if (rewardType == kSCInvalidId)
                            {
                                rewardType = (int)SCMysteryRewardType.eSCMysteryRewardTypeNone;
                            }
                        }
                        else if (packInfo != null)
                        {
                            rewardType = (int)SCMysteryRewardType.eSCMysteryRewardTypeBoosterPack;
                            if (probabilityDistributionInfo != null)
                            {
                                SCDistributionInfo distribution = SCUserDetailsManager.Instance.GetDistributionInfoWithGroupId(probabilityDistributionInfo.GetGroupId());
                                distribution.IncrementItemCount((int)SCMysteryRewardType.eSCMysteryRewardTypeBoosterPack);
                            }
                        }
                        else if (probabilityInfo != null)
                        {
                            rewardType = (int)SCMysteryRewardType.eSCMysteryRewardTypeChefHats;
                            if (probabilityDistributionInfo != null)
                            {
                                SCDistributionInfo distribution = SCUserDetailsManager.Instance.GetDistributionInfoWithGroupId(probabilityDistributionInfo.GetGroupId());
                                distribution.IncrementItemCount((int)SCMysteryRewardType.eSCMysteryRewardTypeChefHats);
                            }
                        }

                        // The chosen booster pack or chef hats item is copied into the user's
                        // stored mystery reward slot. Chef hats fall back to None when no item can
                        // be built from the probability info.
                        switch (rewardType)
                        {
                            case (int)SCMysteryRewardType.eSCMysteryRewardTypeBoosterPack:
                                SCUserBoosterPackInfo mysteryBoosterPackInfo = SCUserDetailsManager.Instance.GetMysteryBoosterPackInfo();
                                mysteryBoosterPackInfo.LoadFromInfo(packInfo);
                                break;
                            case (int)SCMysteryRewardType.eSCMysteryRewardTypeChefHats:
                                SCRewardItemInfo chefHatsRewarditemInfo = SCUserDetailsManager.Instance.GetChefHatsRewardItemInfo(probabilityInfo);
                                if (chefHatsRewarditemInfo != null)
                                {
                                    SCRewardItemInfo mysteryRewardItemInfo = SCUserDetailsManager.Instance.GetMysteryRewardItemInfo();
                                    mysteryRewardItemInfo.LoadFromInfo(chefHatsRewarditemInfo);
                                }
                                else
                                {
                                    rewardType = (int) SCMysteryRewardType.eSCMysteryRewardTypeNone;
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
        
                // This fallback also covers the booster-ineligible path. It loads the level's
                // mystery reward item and takes its reward type as the final type.
                if (rewardType == (int)SCMysteryRewardType.eSCMysteryRewardTypeNone)
                {
                    SCRewardItemInfo rewardInfo = mysteryRewardInfo.GetMysteryRewardItemInfoForLevel(level);
                    if (rewardInfo != null)
                    {
                        SCRewardItemInfo mysteryReward = SCUserDetailsManager.Instance.GetMysteryRewardItemInfo();
                        mysteryReward.LoadFromInfo(rewardInfo);
                        rewardType = mysteryReward.GetRewardType();
                    }
                }
            }

            SCUserDetailsManager.Instance.SetMysteryRewardType(rewardType);

        }

		/// <summary>
		/// Returns a copy of inRewardList without the garden restaurant tiers the player can't use
		/// yet. The input list is not modified.
		/// </summary>
		public List<int> CheckAndUpdateGardenRestaurantItemsInMainCource(List<int> inRewardList)
		{
			int currentLevel = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			
			// The constructed level minus one acts both as the unlock flag and as an extra level
			// offset. For example, a constructed level of 3 gives lvl 2, so a tier with unlock
			// level 10 needs player level 12.
			int lvl = SCGameStateManager.Instance.GetGardenRestaurantContructedLevel() - 1;
			
			bool isGardenRestaurantUnlocked = false;
			if(lvl > 0)
			{
				isGardenRestaurantUnlocked = true;
			}
			
			List<int> tempList = new List<int>();
			tempList.AddRange(inRewardList);
			
			List<int> removeList = new List<int>();
			
            foreach (int rewardTempId in inRewardList)
            {
                SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)rewardTempId);
                
                // A harvest state of 2 marks an entity as a garden restaurant tier. Other entities
                // always stay in the list.
                bool isGardenRestaurantTier = (gameEntity.GetHarvestState() == 2)? true : false;
                if (isGardenRestaurantTier)
                {
                    // A tier is removed when the restaurant has a constructed level of 1 or less,
                    // or when the player's level is below lvl plus the tier's unlock level.
                    if (!isGardenRestaurantUnlocked || currentLevel < (lvl + gameEntity.GetUnlockLevel()))
                    {
                        removeList.Add(rewardTempId);
                    }
                }	
            }
			
			// now remove the restaurant tiers from inRewardList	
			foreach(int removeId in removeList)
			{
				// List.Remove deletes only the first match, so an ID that appears twice in
				// removeList removes two copies.
				if(tempList.Contains(removeId))
				{
					tempList.Remove(removeId);
				}
			}
			
			return tempList;
		}
	}
}
