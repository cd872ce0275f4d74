/*
 * Builds the random gift a friend sends. It starts from a default of one ingredient, unless a
 * festive cash period is active, in which case the default is returned as is. Otherwise the gift
 * is chosen from the level tier of the current scene's user, with a random type and amount from
 * that tier. For recipes and ingredients an item id is then picked from the player's recipes or
 * required ingredients, or from a fixed id when none is available.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StarChef
{
	public class SCFriendGiftManager
	{
		private static SCFriendGiftManager instance;

		private SCFriendGiftManager()
		{
		}

		~SCFriendGiftManager()
		{
		}

		/// <summary>
		/// Created on first access.
		/// </summary>
		public static SCFriendGiftManager Instance
		{
			get
			{
				if(instance == null)
				{
					instance = new SCFriendGiftManager();
				}
				return instance;
			}
		}

		public SCRandomGiftInfo GetRandomGiftInfo()
		{
			SCRandomGiftInfo aSCRandomGiftInfo = new SCRandomGiftInfo();
			aSCRandomGiftInfo.SetID(string.Empty);
			aSCRandomGiftInfo.SetItemID(0);
			aSCRandomGiftInfo.SetAmount(1);
			aSCRandomGiftInfo.SetType((int)SCSocialGiftType.eSCSocialGiftTypeIngredients);
			bool isFestiveTime = false;
			bool canProvideFestiveReward = SCFestiveRewardConfigManager.Instance.CanProvideFestiveReward();
			// During a festive cash period the default gift is returned unchanged.
			if(canProvideFestiveReward && SCFestiveRewardConfigManager.Instance.IsFestiveTimeForType((int)SCSocialGiftType.eSCSocialGiftTypeCash))
			{
				isFestiveTime = true;
			}
			if(!isFestiveTime)
			{
				int aLevel = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
				// When another user's scene is shown, that user's level picks the tier.
				if((int)SCUserSceneManager.Instance().GetCurrentUserScene() != (int)SCUserSceneTag.eSCUserSceneSelf)
				{
					aLevel = (int)SCUserDetailsManager.Instance.GetCurrentUserLevelNumber();
				}
				List<SCSocialGiftInfo> aRandomGiftInfos = SCSocialConfigManager.Instance.GetRandomGiftInfos();
				SCSocialGiftInfo aSCSocialGiftInfo = null;
				for(int i = 0;i < aRandomGiftInfos.Count;i++)
				{
					// The first tier whose max level covers the level is used, and the last tier
					// if none does. Example: max levels 10, 20 and 30 with level 25 give the third
					// tier, and level 40 also gives the third.
					if(aLevel <= aRandomGiftInfos[i].GetMaxLevel() || i == aRandomGiftInfos.Count - 1)
					{
						aSCSocialGiftInfo = aRandomGiftInfos[i];
						break;
					}
				}
				if(aSCSocialGiftInfo != null && aSCSocialGiftInfo.GetGiftItems().Count > 0)
				{
					SCSocialGiftItemInfo aSCSocialGiftItemInfo = aSCSocialGiftInfo.GetGiftItems()[UnityEngine.Random.Range(0,aSCSocialGiftInfo.GetGiftItems().Count)];
					aSCRandomGiftInfo.SetType(aSCSocialGiftItemInfo.GetGiftType());
					// The integer Random.Range excludes its upper bound, so the amount falls from
					// min to max inclusive. Example: min 2 and max 5 give 2 to 5.
					aSCRandomGiftInfo.SetAmount(aSCSocialGiftItemInfo.GetMinAmount() + UnityEngine.Random.Range(0,aSCSocialGiftItemInfo.GetMaxAmount() - aSCSocialGiftItemInfo.GetMinAmount() + 1));
					switch(aSCSocialGiftItemInfo.GetGiftType())
					{
						case (int)SCSocialGiftType.eSCSocialGiftTYpeRecipes:
						{
							int aRecipeId = 0;
							// If cooked-once recipes exist but all are still locked, new recipes
							// are not tried and the fixed id is used.
							if(SCGameStateManager.Instance.GetCookedOnceRecipes().Count > 0)
							{
								List <int> aCookedOnceRecipes = SCGameStateManager.Instance.GetCookedOnceRecipes();
								List<int> aFilteredRecipes = new List<int>();
								aFilteredRecipes.AddRange(aCookedOnceRecipes);
								aFilteredRecipes.RemoveAll(FilterLockedRecipes);
								if(aFilteredRecipes.Count > 0)
								{
									aRecipeId = aFilteredRecipes[UnityEngine.Random.Range(0,aFilteredRecipes.Count)];
								}
							}
							else if(SCGameStateManager.Instance.GetNewRecipes().Count > 0)
							{
								List <int> aNewRecipes = SCGameStateManager.Instance.GetNewRecipes();
								List<int> aFilteredRecipes = new List<int>();
								aFilteredRecipes.AddRange(aNewRecipes);
								aFilteredRecipes.RemoveAll(FilterLockedRecipes);
								if(aFilteredRecipes.Count > 0)
								{
									aRecipeId = aFilteredRecipes[UnityEngine.Random.Range(0,aFilteredRecipes.Count)];
								}
							}
							if(aRecipeId == 0)
							{
								aRecipeId = 7002;
							}
							aSCRandomGiftInfo.SetItemID(aRecipeId);
							break;
						}
						case (int)SCSocialGiftType.eSCSocialGiftTypeIngredients:
						{
							int anIngredientEntityId = 0;
							List<int> aRequiredIngredientIds = SCOrderManager.Instance.GetRequiredIngredientsForSendGift();
							if(aRequiredIngredientIds.Count > 0)
							{
								anIngredientEntityId = aRequiredIngredientIds[UnityEngine.Random.Range(0,aRequiredIngredientIds.Count)];
							}
							else
							{
								anIngredientEntityId = 5014;
							}
							aSCRandomGiftInfo.SetItemID(anIngredientEntityId);
							break;
						}
						// Other gift types keep item id 0.
						default:
						{
							break;
						}
					}
				}
			}
			return aSCRandomGiftInfo;
		}

		/// <summary>
		/// RemoveAll predicate: returns true (remove) when the recipe's unlock level is above the
		/// player's own level, even while another user's scene is shown.
		/// </summary>
		public bool FilterLockedRecipes(int inRecipeId)
		{
			bool isLocked = false;
			SCGameEntity aSCGameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)inRecipeId);
			uint aLevelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			if(aSCGameEntity.GetUnlockLevel() > aLevelNumber)
			{
				isLocked = true;
			}
			return isLocked;
		}
	}
}
