/*
 * Static helpers for the cooking and farming game. They find the cooking station object a
 * character works at, test which terrain plots the player's level and star rating allow but which
 * are not unlocked yet, and compute cook and grow times after workshop, chef, booster and event
 * bonuses. Each method reads the shared managers directly and keeps no state of its own.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


namespace StarChef
{
	public class SCGameUtilities
	{
		public SCGameUtilities ()
		{
		}

		public static SCCookingStationObject GetAssociatedStation(SCGameEntity inEntity)
		{
			SCCookingStationObject result = null;
			
			// Direct cast, so any entity that is not an SCCharacterEntity throws here; only the
			// first associated item is used, and null is returned when there is none or no station
			// object matches its id.
			SCCharacterEntity charEntity = (SCCharacterEntity)inEntity;
			
			if (charEntity.GetAssociatedItems().Count > 0)
			{
				int itemID = charEntity.GetAssociatedItems()[0].mItemID;
				SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)itemID);
				List<SCGameObject> gameObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(gameEntity.GetEntityType(), gameEntity.GetEntitySubType(), false);
				
				for (int i=0; i<gameObjects.Count; i++)
				{
					SCCookingStationObject stationObj = (SCCookingStationObject)gameObjects[i];
					
					if ((int)stationObj.GetGameEntityRef().GetEntityID() == itemID)
					{
						result =stationObj;
						break;
					}
				}//GameObject for loop
			}
			
			return result;
		}

		public static bool HasAnyUnlockedRestaurantOrKitchenPlotToConstruct()
		{
			bool response = false;
			
			int userLevel = (int) SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			int userStarRating = (int)SCUserDetailsManager.Instance.GetStarRating();
			
			List<int> unlockedPlotIds = SCTerrainPlotConfigManager.Instance().GetTerrainPlotToUnlockTillNow(userLevel,userStarRating);
			
			foreach (int plotId in unlockedPlotIds) 
			{
				// A plot counts only if it is reachable at the current level and star rating, not
				// yet unlocked, and one of the ids below; the loop stops at the first such plot.
				if (SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(plotId) == false)
				{
					//Dining
					if(plotId == 1)
					{
						response = true;
						break;
					}
					
					//Bar
					if(plotId == 4)
					{
						response = true;
						break;
					}
					
					//Hotel Level 1
					if(plotId == 5)
					{
						response = true;
						break;
					}
					
					//Hotel
					if(plotId == 7)
					{
						response = true;
						break;
					}
					
					//Garden Level 1
					if(plotId == 9)
					{
						response = true;
						break;
					}
					
					//Garden
					if(plotId == 12)
					{
						response = true;
						break;
					}
					
					//Kitchen part1
					if(plotId == 13)
					{
						response = true;
						break;
					}
					
					//Kitchen part2
					if(plotId == 17)
					{
						response = true;
						break;
					}  
				}
			}//plot for loop
			
			return response;
		}

		/**
         * This functions returns tru if the plot with provided id is unlocked and not constructed.
         */
		public static bool HasUnlockedPlotToConstruct(int inPlotId)
		{
			bool response = false;
			
			int userLevel = (int) SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			int userStarRating = (int)SCUserDetailsManager.Instance.GetStarRating();
			
			List<int> unlockedPlotIds = SCTerrainPlotConfigManager.Instance().GetTerrainPlotToUnlockTillNow(userLevel,userStarRating);
			// True only when the plot is among those the level and star rating allow and its
			// terrain group is not unlocked yet.
			if (unlockedPlotIds.Contains(inPlotId) && SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(inPlotId) == false)
			{
				response = true;
			}
			
			return response;
		}


		/**
         * This function returns the cooktime for the recipe after all the multipliers which affects it
         * are calculated.
         */
		public static int GetResultantCookTimeForRecipe(SCGameEntity inRecipeEntity)
		{
			int resultantCookTime = inRecipeEntity.GetBuildTime();
			
			SCGameEntity stationEntity = null;
			
			// Only the recipe's first station is used; with no station every bonus below is
			// skipped and the raw build time is returned.
			if (inRecipeEntity.GetStations().Count > 0)
			{
				stationEntity = SCGameEntityManager.Instance.GetGameEntity((uint)inRecipeEntity.GetStations()[0]);
			}
			
			if (stationEntity != null)
			{
				int workShopBonus = SCWorkshopManager.Instance().GetBonusPerForEntityWithId((int)stationEntity.GetEntityID());
				
				if (workShopBonus > 0)
				{
					// The workshop cut is rounded but never below one second while a bonus exists:
					// 100 s at 15% removes 15 s, while 5 s at 5% rounds to 0 and removes 1 s.
					int timeToRemove = Mathf.RoundToInt(resultantCookTime * ((float)workShopBonus / 100.0f));
                    timeToRemove = ((workShopBonus > 0) && (timeToRemove == 0)) ? 1 : timeToRemove;
                    resultantCookTime -= timeToRemove;
				}
				
				List<SCGameObject> gameObjectsList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(stationEntity.GetEntityID());
				if (gameObjectsList.Count > 0)
				{
					SCCookingStationObject cookingStation = gameObjectsList[0] as SCCookingStationObject;
					
					if (cookingStation != null)
					{
						if (cookingStation.GetAssociatedChef() != null)
						{
							SCGameEntity chefEntity = cookingStation.GetAssociatedChef().GetGameEntityRef();
							
							if (chefEntity != null && !SCAcademyManager.Instance().IsTraningCharacterWithEntityId((int)chefEntity.GetEntityID()))
							{
								int chefBonus = chefEntity.GetMultiplier();
								// The chef bonus applies to the time already cut by the workshop
								// and truncates: 85 s at 10% removes 8 s, leaving 77 s; it is
								// skipped while the chef is training in the academy.
								resultantCookTime -= (int)((float)resultantCookTime * ((float)chefBonus / 100.0f));
							}
						}
					}
				}
				
				SCUserBoosterPackInfo boosterPackInfo = SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo();
				// Snapshot taken before the booster, so the event reward is computed from the
				// pre-booster time and then subtracted from the boosted result.
				int tempCookTime = resultantCookTime;
				
				if (boosterPackInfo.IsOfType ((int) SCBoosterPackType.eSCBoosterPackTypeCookTime))
				{
					resultantCookTime = boosterPackInfo.GetReducedValue(tempCookTime);
				}

				if(SCRevChefChallengeEventManager.Instance().IsEnabledRewardBoosterFasterCooking())
				{
					resultantCookTime -= SCRevChefChallengeEventManager.Instance().GetRewardPercentValue(tempCookTime); 
				}
			}
			
			return resultantCookTime;
		}


		/**
         * Return the resulting growtime (int seconds) of an ingredient after all the bonuses are applied.
         */
		public static int GetResultantGrowTime(SCGameEntity inEntity)
		{
			int resultantGrowTime = inEntity.GetBuildTime();
			int normalGrowTime = inEntity.GetBuildTime();
			
			int gardenBonus = SCWorkshopManager.Instance().GetBonusPerForEntityWithId((int)SCGameEntityId.eSCGameEntityIdSoilPlot);
			
			// Tree and big crops use the harvest time and the soil layer bonus instead of the
			// build time and the soil plot bonus.
			if (inEntity.GetEntitySubType() == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropTree || inEntity.GetEntitySubType() == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropBig)
			{
				resultantGrowTime = inEntity.GetHarvestTime();
				normalGrowTime = inEntity.GetHarvestTime();
				
				gardenBonus = SCWorkshopManager.Instance().GetBonusPerForEntityWithId((int)SCGameEntityId.eSCGameEntityIdSoilLayer);
			}
			
			if (gardenBonus > 0)
			{
				// Both this cut and the booster below are computed from the unreduced time, so
				// they add rather than compound: 600 s with a 10% garden bonus and a booster
				// multiplier of 20 gives 600 - 60 - 120 = 420 s.
				int timeToRemove = Mathf.RoundToInt(normalGrowTime * ((float)gardenBonus / 100.0f));
                timeToRemove = ((gardenBonus > 0) && (timeToRemove == 0)) ? 1 : timeToRemove;
				resultantGrowTime -= timeToRemove;
			}	
			
			// Apply growth boosters.
			SCUserBoosterPackInfo boosterPackInfo = SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo();
			if (boosterPackInfo.IsActive() && boosterPackInfo.IsOfType (5))
			{
				resultantGrowTime -= Mathf.RoundToInt(normalGrowTime * (boosterPackInfo.GetMultiplier() / 100.0f));
			}
			
			return resultantGrowTime;
		}
		
	}
}
