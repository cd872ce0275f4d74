/*
 * Keeps the tile map scene in step with game progress and with the placing or cancelling of wall
 * and floor patterns. Entering a new level fans out into terrain sale banners, plot unlocking, bot
 * info, Game Center, special objects, the food truck, delayed checks and a level-up request to the
 * server. Construction-finished callbacks read the SCGameObject stored as info on the animated
 * render element, run an extra action for some terrain groups, then open the terrain, unlock
 * objects and save user state. Placement confirmation works out a coin price that may be
 * discounted, then either uses stock or charges coins and awards decor points, and finally hides
 * the placement controls and resets the selected object. The order wheel refresh shows one paper
 * for each pending order on each wheel appliance.
 */
using System.Collections.Generic;
using UnityEngine;
using Neuron;

namespace StarChef
{
    public partial class SCTileMapScene : MonoBehaviour
	{
		/// <summary>
		/// Shows or hides a bouncing highlight child, tagged 12313, on the first object with entity
		/// id 10040, depending on whether an achievement reward exists. The child is built the
		/// first time it is needed and found by its tag on later calls. If no object with that
		/// entity id exists, nothing happens.
		/// </summary>
		public void UpdateAchievements()
		{
			List<SCGameObject> mainCharacters = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10040u);
			
			if (mainCharacters.Count > 0)
			{
				CRenderElement renderElementForLady = mainCharacters[0].GetRenderElementRef();

				// The tag lookup is how later calls find the highlight built earlier. Without the
				// SetTag below, a new highlight would be built on every call while a reward
				// exists.
				CRenderElement newHighlightElement = renderElementForLady.ChildWithTag(12313);
				
				if (SCUserDetailsManager.Instance.DoesAchievementRewardExist())
				{
					if (newHighlightElement == null)
					{
                        // The render scene passed to the schema loader comes from the tile map
                        // scene reached through the current scene's SCMainScene, not from this
                        // instance.
                        SCTileMapScene tileMapScene = CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>().GetTileMapScene().gameObject.GetComponent<SCTileMapScene>();
						
						newHighlightElement = SCUnityAnimationController.Instance().GetClonedRenderElement(false);
                        SCSchemaManager.Instance.LoadSceneSchemaForElement(newHighlightElement, tileMapScene.renderScene, "terrain/achievement_collection");

                        CRect highlightRect = newHighlightElement.GetFrame();

                        // This centres the highlight horizontally, scaled by 0.98, and lifts it
                        // above the parent by 27% of the parent's height. For example, a parent
                        // 200 wide and 300 high with a highlight 100 wide gives x = (200 - 100) /
                        // 2 * 0.98 = 49 and y = -81.
                        highlightRect.origin.x = (renderElementForLady.GetFrame().size.width - highlightRect.size.width) / 2 * 0.98f;
                        highlightRect.origin.y = -renderElementForLady.GetFrame().size.height * 0.27f;

                        newHighlightElement.SetFrame(highlightRect, false);

						newHighlightElement.SetTag(12313);

						// A new highlight starts hidden. The block below then shows it and resumes
						// its animations, so new and existing highlights both go through the same
						// show step.
						newHighlightElement.SetIsVisible(false);
						newHighlightElement.SetColor(SCDefaults.SC_CLEAR_COLOR);
						newHighlightElement.ClearGraphics();
						newHighlightElement.SetZOrder(100f);
						newHighlightElement.SetIsVisible(false);                        

						renderElementForLady.AddChild(newHighlightElement, false);
						
						newHighlightElement.Release();
						
						SCSchemaManager.Instance.LoadGuideAnimationForElement(newHighlightElement, "guide/attribute_tutorial_bounce", true);
					}
					
					// After the creation branch this is never null. Showing it only when it is
					// hidden keeps repeated calls from resuming the animations again and again.
					if (newHighlightElement != null)
					{
						if (!(newHighlightElement.IsVisible()))
						{
							newHighlightElement.SetIsVisible(true);
							newHighlightElement.ResumeAnimations();
						}
					}
				}
				else// No achievements
				{
					// A highlight that was never built is left alone. A visible one is hidden and
					// its animations are paused so they do not run while unseen.
					if (newHighlightElement != null && newHighlightElement.IsVisible())
					{
						newHighlightElement.SetIsVisible(false);
						newHighlightElement.PauseAnimations();
					}
				}
			}
		}
		
		/// <summary>
		/// Runs the per-level refresh when the player enters a new level. Sale banners and plot
		/// unlocking come first, then bot info, login, achievements and object unlocks, then the UI
		/// and goals, and last the deferred checks and the server notification.
		/// </summary>
		public void UpdateGameSceneOnEnteringNewLevel()
		{
			ShowTerrainForSale();
			
			CheckAndUnlockCommunityTruckPlot();
			
			uint level = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			
			// Bot info is set up on every level at or above the configured threshold, not just
			// once.
			if (level >= SCDefaults.SC_LEVEL_TO_SETUP_BOT_INFO)
			{
				SCBotInfoManager.Instance.SetInitialBotInfo();
			}
			
			
			// Game Center login is tried only when the user is viewing their own scene.
			if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
			{
				SCGameCenterManager.Instance.LogInToGameCenter();
			}
			
			// The check is for equality, so the achievement is posted only on the exact login
			// level.
			if (level == SCDefaults.SC_GAME_CENTER_LOGIN_LEVEL)
			{
				SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCChefInitiate, 1, true);
			}
			
			SCGameObjectManager.Instance.CheckAndUnlockSpecialObjects();
			SCGameObjectManager.Instance.CheckAndUnlockFortuneHut();
			
			SCUserInterfaceManager.Instance().GetUserInterfaceScene().UpdateUserInterfaceSceneOnEnteringNewLevel();
			
			SCGameStateManager.Instance.UpdateGardenItemsForLevel((int)level);			
						
			SCUserDetailsManager.Instance.UpdatedStarUpGoals();
			SCGameReminderManager.Instance.CheckForReminder();
				
			// A food truck is created from level 9 onward, and only when the tutorial handler
			// allows it.
			if (level >= 9u)
			{
                if (SCTutorialManager.Instance().GetTutorialHandler().CanShowFoodTruck())
                {
                    SCFoodTruckManager.Instance.CreateAFoodTruckInTerrain();
                }
			}
			
			CheckAndShowCateringBoard();
			
			// The delivery guy check is deferred by 3 seconds through the time manager, so it runs
			// after this method has returned.
			CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(new CSelector(CheckAndCreateDeliveryGuy), this, 3f);		
			
			// A pending cuisine intro takes priority and is deferred by 0.1 s. Otherwise the
			// Facebook share dialog is tried, and the chef store tutorial appears only when that
			// dialog was not shown, which is when the call returns false.
			if (SCGameStateManager.Instance.GetNewCuisineIntroConfig() != null)
			{
				CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(new CSelectorWithParam(SCUserInterfaceManager.Instance().GetUserInterfaceScene().CheckAnyCuisineIntroForNewLevel), SCUserInterfaceManager.Instance().GetUserInterfaceScene(), 0.1f);
			}
			else
			{
				if (!(SCUserInterfaceManager.Instance().GetUserInterfaceScene().CheckAndShowFBLeveUpShareDialog()))
				{
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowChefStoreTutorial();
				}
			}
			
			// From level 6 onward, the server is sent a level-up message whose payload is just {
			// "level": level }. No callbacks are passed, so nothing here handles the response.
			if (level >= 6u)
			{
				Dictionary<string, object> requestDataDic = new Dictionary<string, object>();
				
				requestDataDic.Add("level", level);
				
				SCNetworkInterface.Instance().PostRequest(requestDataDic, SC_MESSAGE_TYPE.SCM_SEND_LEVEL_UP, null, null, null, null, false);
			}
		}
		
		/// <summary>
		/// Shows "for sale" banners for terrain groups that are offered at the current level and
		/// star rating and are still locked. Group 35 is never bannered. Group 34 is bannered only
		/// once group 33 is unlocked and enough catering orders are complete. For example, with
		/// none unlocked, the list [33, 34, 35, 40] yields banners for 33 and 40.
		/// </summary>
		public void ShowTerrainForSale()
		{			
			int level = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			int grade = (int)SCUserDetailsManager.Instance.GetStarRating();
			
			List<int> saleArray = SCTerrainPlotConfigManager.Instance().GetTerrainPlotToUnlockForCurrentState(level, grade);
			List<int> finalArray = new List<int>();
			
			foreach(int groupID in saleArray)
			{
				if (!(SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(groupID)))
				{
					if (groupID == 34)
					{
						if (SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(33) && SCUserDetailsManager.Instance.GetCompletedCateringOrderCount() >= SCGameVariablesConfigManager.Instance().GetCateringCountToUnlockExtendedArea())
						{
							finalArray.Add(groupID);
						}
					}
					else if (groupID == 35)
					{
						// Group 35 is not sold. It is unlocked by level in
						// CheckAndUnlockCommunityTruckPlot.
						continue;
					}
					else
					{
						finalArray.Add(groupID);
					}
				}
			}
			
			if (finalArray.Count > 0)
			{
				foreach(int group in finalArray)
				{
					SCTerrainUnlockManager.Instance.ShowForSaleBannerForPlotID(group);
				}
			}
		}		
		
		/// <summary>
		/// Does the same filtering as ShowTerrainForSale, but over every plot offered up to now
		/// instead of only the current state. It then registers, with the unlock manager, each
		/// construction object of entity 10049 whose construction time has run out.
		/// </summary>
		public void ShowAllLockedTerrainForSale()
		{			
			int level = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			int grade = (int)SCUserDetailsManager.Instance.GetStarRating();
			
			List<int> saleArray = SCTerrainPlotConfigManager.Instance().GetTerrainPlotToUnlockTillNow(level, grade);
			List<int> finalArray = new List<int>();
			
			foreach(int groupID in saleArray)
			{
				if (!(SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(groupID)))
				{
					if (groupID == 34)
					{
						if (SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(33) && SCUserDetailsManager.Instance.GetCompletedCateringOrderCount() >= SCGameVariablesConfigManager.Instance().GetCateringCountToUnlockExtendedArea())
						{
							finalArray.Add(groupID);
						}
					}
					else if (groupID == 35)
					{
						continue;
					}
					else
					{
						finalArray.Add(groupID);
					}					
						
				}
			}
			
			if (finalArray.Count > 0)
			{
				foreach(int group in finalArray)
				{
					SCTerrainUnlockManager.Instance.ShowForSaleBannerForPlotID(group);
				}
			}
			
			// Check for under contruction terrains			
			List<SCGameObject> underConstructionObjs = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10049u);
									
			if (underConstructionObjs != null)
			{
				for (int index = 0; index < underConstructionObjs.Count; index++)
				{
					SCGameObject objRef = underConstructionObjs[index];
					
					if (objRef != null)
					{
						// Only objects in state one with a recorded start time above zero are
						// timed. Any other state is skipped.
						if (objRef.GetObjectState() == SCGameObjectStates.eSCGameObjectStateOne && objRef.GetObjectStateStartTime() > 0.0f)
						{
							int totalTimeForUnlock = SCTerrainPlotConfigManager.Instance().GetUnlockConstructionTimeForTerrainPlot(objRef.GetTerrainGroupID());
							// The time left is the total construction time minus the elapsed time,
							// and the elapsed time is cut to an int. For example, a total of 3600
							// with current time 10000 and start time 6000.5 gives an elapsed time
							// of 3999 and a time left of -399, so the object is registered.
							int remainingTime = totalTimeForUnlock - (int)(SCGameTimeManager.Instance().GetCurrentTime() - objRef.GetObjectStateStartTime());
							
							if (remainingTime <= 0)
							{
								SCTerrainUnlockManager.Instance.AddUnderConstructionTerrainObjectID(objRef.GetObjectID());
							}						
						}						
					}
				}
			}
		}
		
		/// <summary>
		/// Unlocks terrain group 35 once the user level reaches the level configured for that plot.
		/// If the group is already unlocked, this does nothing.
		/// </summary>
		public void CheckAndUnlockCommunityTruckPlot()
		{
			if (SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(35) == false)
			{
				int userLevel = (int)SCUserDetailsManager.Instance.GetCurrentUserLevelNumber();
				
				int levelToUnlock = SCTerrainPlotConfigManager.Instance().GetUnlockLevelNumberForTerrainPlot(35);
				
				if (userLevel >= levelToUnlock)
				{
					SCTerrainUnlockManager.Instance.UnlockTerrainWithGroupID(35);				
				}
			}
		}
		
		/// <summary>
		/// Animation callback for the end of terrain construction. The animation's receiver must be
		/// a CRenderElement whose info is the terrain's SCGameObject, or the casts throw. The
		/// terrain group is found from the tile position and picks one extra action: dialogs for
		/// groups 20 and 33, a catering truck for group 34, a tutorial for group 21, and building
		/// reveals with an achievement and a tutorial step for groups 24 and 25.
		/// </summary>
		public void CompletedTerrainConstruction(object inAnimation)
		{
			CAnimation theAnimation = (CAnimation)inAnimation;
			
			object target = theAnimation.GetAnimationReceiver();

			CRenderElement terrainElement = (CRenderElement)target;
			
			// If the element has no info, the cast yields null and the whole method does nothing.
			SCGameObject terrainGameObject = (SCGameObject)terrainElement.GetInfo();
			
			if (terrainGameObject != null)
			{
				CPoint terrainPos = terrainGameObject.GetTilePosition();
				
				int groupID = SCTerrainUnlockManager.Instance.GetTerrainGroupID(terrainPos);
				
				if (groupID == 20)
				{
					SCGameStateManager.Instance.SetGardenRestaurantContructedLevel((int)SCUserDetailsManager.Instance.GetCurrentLevelNumber());
					
					// Show increased garden land goods dialog
                    SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowIncreasedMaxGoodiesDialog((int)SCDefaults.SCMaxGoodsIncreaseDialog.DialogCUH);
				}
				else if (groupID == 33)
				{
                    SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowIncreasedMaxGoodiesDialog((int)SCDefaults.SCMaxGoodsIncreaseDialog.DialogStarAcademy);
				}
				else if (groupID == 34)
				{
					CheckAndCreateCateringTruck();
				}
				else if (groupID == 21)
				{
					SCTutorialManager.Instance().GetTutorialHandler().ShowPoolPartyTutorial();
				}
				else if (groupID == 24)
				{
					ShowBuildingWithEntityId(10187u);
				
					SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kAcademyContructionCompleted, 1, true);
					
					// Each tutorial step is shown only if it was not completed before, so
					// replaying the construction does not repeat it.
					if (!(SCTutorialManager.Instance().IsTutorialStepCompleted(352u)))
					{
						SCTutorialManager.Instance().ShowTutorialStep(352u);
					}
				}
				else if (groupID == 25)
				{
					ShowBuildingWithEntityId(10190u);
				
					SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kWorkshopConstruct, 1, true);
					
					if (!(SCTutorialManager.Instance().IsTutorialStepCompleted(362u)))
					{
						SCTutorialManager.Instance().ShowTutorialStep(362u);
					}
				}
				
				// Every group, including those with no extra action above, goes through this
				// common tail.
				SCEventManager.Instance.SendTerrainConstructionEvent(groupID);
				
				SCTerrainUnlockManager.Instance.OpenConstructedTerrainForUse(terrainGameObject.GetObjectID());
				SCGameObjectManager.Instance.UnlockObjectsFromDefaultList();
				SCGameObjectManager.Instance.CheckAndUnlockSpecialObjects();
				
				SCUserDetailsManager.Instance.UpdatedStarUpGoals();
				
				SCGameObjectManager.Instance.CheckAndSpownWaiters();
				SCGameObjectManager.Instance.CheckAndSpownGardener();
				
				// The save comes last so that the stored state includes the opened terrain and all
				// the unlocks made above.
				SCUserStateManager.Instance.SaveUserStateForPlayer(true, false);
			}
		}

        /// <summary>
        /// Makes the first object with the given entity id visible and turns on a particle object.
        /// The particle is expected at the first child of the first child of the element's parent
        /// GameObject transform.
        /// </summary>
        void ShowBuildingWithEntityId(uint inEntityId)
        {
            List<SCGameObject> gameObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(inEntityId);

            if (gameObjects.Count > 0)
            {
                SCGameObject gameObject = gameObjects[0];

                if (gameObject != null)
                {
                    CRenderElement element = gameObject.GetRenderElementRef();
                    element.SetIsVisible(true);

                    if (element.mParGameObject.transform.GetChild(0) != null)
                    {
                        if (element.mParGameObject.transform.GetChild(0).GetChild(0) != null)
                        {
                            GameObject particle = element.mParGameObject.transform.GetChild(0).GetChild(0).gameObject;

                            if (particle != null)
                            {
                                particle.SetActive(true);
                            }
                        }
                    }
                }
            }
        }
		
		/// <summary>
		/// The callback receives the render element itself rather than a CAnimation, and passes its
		/// object id on to the unlock manager.
		/// </summary>
		public void CompletedBaloonAnimation(object inEle)
		{
			CRenderElement targetRef = (CRenderElement)inEle;
			
			SCGameObject terrainGameObject = (SCGameObject)targetRef.GetInfo();
			
			if (terrainGameObject != null)
			{
				SCTerrainUnlockManager.Instance.CompletedBaloonAnimation(terrainGameObject.GetObjectID());
			}
		}
		
		public void CompletedRibbonCutting(object inEle)
		{
			CRenderElement targetRef = (CRenderElement)inEle;
			
			SCGameObject terrainGameObject = (SCGameObject)targetRef.GetInfo();
			
			if (terrainGameObject != null)
			{
				SCTerrainUnlockManager.Instance.CompletedRibbonCuttingAnimation(terrainGameObject.GetObjectID());
			}			
		}
		
		/// <summary>
		/// Picks gardener 0 or 1 for a tile. Group 11 gives 1, and every other group, including 0
		/// and 10, gives 0. The index is then swapped away from a character in training: 0 becomes
		/// 1 if entity 6007 is training, and 1 becomes 0 if 6019 is training. For example, group 11
		/// with 6019 training returns 0. The other character is not checked after the swap.
		/// </summary>
		public int GetGardenerIndexForTilePosition(CPoint inPosition)
		{
			int index = 0;
			
			int groupID = SCTerrainUnlockManager.Instance.GetTerrainGroupID(inPosition);
			
			if (groupID == 0 || groupID == 10)
			{
				index = 0;
			}
			else if (groupID == 11)
			{
				index = 1;
			}
			
			// We need to change character, if, training is in process
			if (index == 0 && SCAcademyManager.Instance().IsTraningCharacterWithEntityId(6007))
			{
				index = 1;
			}
			else if (index == 1 && SCAcademyManager.Instance().IsTraningCharacterWithEntityId(6019))
			{
				index = 0;
			}
			
			return index;
		}
		
		/// <summary>
		/// Like the three methods below, this returns the tile map to gameplay mode and re-enables
		/// all objects before the manager applies the changed patterns.
		/// </summary>
		public void UpdateModifiedWalls()
		{
			ChangeTMMode(SCTileMapMode.eTMModeGamePlay, SCTMModeAddNewType.eTMAddNone, SCTMModeRearrangeType.eTMRearrangeNone);
			
			SCGameObjectManager.Instance.EnableAllObjects();
			
			SCWallManager.Instance.CheckAndUpdateModifiedWalls();
		}
		
		public void UpdateModifiedSpecialWalls()
		{
			ChangeTMMode(SCTileMapMode.eTMModeGamePlay, SCTMModeAddNewType.eTMAddNone, SCTMModeRearrangeType.eTMRearrangeNone);
			
			SCGameObjectManager.Instance.EnableAllObjects();
			
			SCWallManager.Instance.CheckAndUpdateModifiedSpecialWalls();
		}
		
		public void UpdateModifiedFloors()
		{
			ChangeTMMode(SCTileMapMode.eTMModeGamePlay, SCTMModeAddNewType.eTMAddNone, SCTMModeRearrangeType.eTMRearrangeNone);
			
			SCGameObjectManager.Instance.EnableAllObjects();			
			
			SCFloorManager.Instance.CheckAndUpdateModifiedFloors();
		}
		
		public void UpdateModifiedSpecialFloors()
		{
			ChangeTMMode(SCTileMapMode.eTMModeGamePlay, SCTMModeAddNewType.eTMAddNone, SCTMModeRearrangeType.eTMRearrangeNone);
			
			SCGameObjectManager.Instance.EnableAllObjects();			
			
			SCFloorManager.Instance.CheckAndUpdateModifiedSpecialFloors();
		}
		
		/// <summary>
		/// Charges the full coin price of the currently selected object. No sale discount or stock
		/// is considered here. It also adds the object's decor points and plays the collect
		/// animation at the centre of its touch area.
		/// </summary>
		public void SpendOnEntity()
		{
			SCGameObject currentObject = SCGameObjectManager.Instance.GetCurrentSelectedGameObject();
			
			int coins = currentObject.GetGameEntityRef().GetPriceCoins();
			int decorPoint = currentObject.GetGameEntityRef().GetDecorPoint();
			
			CRect rectToCollectAt =  SCUserInterfaceManager.Instance().GetUIRect(currentObject.GetRenderElementRef().GetTouchRect());
			
			// Moves the origin to the rect centre. For example, origin (100, 200) with size (40,
			// 60) becomes (120, 230).
			rectToCollectAt.origin.x = rectToCollectAt.origin.x + rectToCollectAt.size.width/2.0f;
			rectToCollectAt.origin.y = rectToCollectAt.origin.y + rectToCollectAt.size.height/2.0f;
			
			SCUserDetailsManager.Instance.AddToDecorPoints(decorPoint);			
			
			SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowDecorPointsCollectingAnimation(rectToCollectAt.origin, decorPoint);
			
			SCUserDetailsManager.Instance.SpendCoins(coins);
		
		}
		
		/// <summary>
		/// Confirms a wall pattern placement. The price may be discounted by a sale. Placement goes
		/// ahead if the player has enough coins or has the item in stock, and when stock exists it
		/// is used instead of coins. Base patterns (subtypes 2, 16 and 27) and special patterns (4,
		/// 17 and 28) take separate manager paths.
		/// </summary>
		public void ConfirmWallPlacement()
		{
			SCGameEntity gameEntity = GetSelectedGameEntity();
			
			// Type and subtype come from the field mSelectedGameEntity, while price and stock come
			// from GetSelectedGameEntity().
			SCGameEntityTypes inGameEntityType = mSelectedGameEntity.GetEntityType();
			uint inGameEntitySubType = mSelectedGameEntity.GetEntitySubType();
							
			int priceOfEntity = gameEntity.GetPriceCoins();
			
			if (gameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative && SCSalesManager.Instance.HasAnyOffersForDecorativeWithId((int)gameEntity.GetEntityID()))
			{
				int offerPercent = SCSalesManager.Instance.GetOfferPercentForDecorativeWithId((int)gameEntity.GetEntityID());
				
				// Integer arithmetic rounds the discounted price down. For example, price 250 at
				// 20% off gives 200, and price 99 at 15% off gives 8415 / 100 = 84.
				priceOfEntity = ((100 - offerPercent) * priceOfEntity)/100;
			}
			
			int countInStock = SCGameStateManager.Instance.GetCountInStock((int)gameEntity.GetEntityID());
			
			
			if (SCUserDetailsManager.Instance.GetCoinsCount() >= priceOfEntity || countInStock > 0)
			{
				SCGameObject currentObject = SCGameObjectManager.Instance.GetCurrentSelectedGameObject();
				int decorPoint = currentObject.GetGameEntityRef().GetDecorPoint();
				
				if (inGameEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && (inGameEntitySubType == 2u || inGameEntitySubType == 16u || inGameEntitySubType == 27u))
				{					
					SCWallObject wallObject = currentObject as SCWallObject;
					
					if (wallObject != null)
					{
						// The base pattern being replaced goes back into stock as one unit before
						// the new one is confirmed.
						SCGameStateManager.Instance.AddToStock((int)wallObject.GetPreviousBasePatternID(), 1);
					}
					
					SCWallManager.Instance.ConfirmPlacementOfBasePattern();					
					
					// Using stock takes one unit and skips the purchase events, the decor points
					// and the coin charge.
					if (countInStock > 0)
					{
						SCGameStateManager.Instance.RestoreFromStock((int)gameEntity.GetEntityID());
					}
					else
					{
						string itemID = currentObject.GetGameEntityRef().GetEntityName();

						SCEventManager.Instance.SendVirtualItemPurchaseEvent(itemID, SCEventNames.VIRTUAL_CURRENCY_COINS, priceOfEntity, 1);
												
						// Subtype 27 gets the virtual item event but no simple purchase event.
						if (inGameEntitySubType == 2u)
						{
							SCEventManager.Instance.SendSimplePurchaseEvent(5, itemID, -1);
						}
						else if (inGameEntitySubType == 16u)
						{
							SCEventManager.Instance.SendSimplePurchaseEvent(7, itemID, -1);
						}
				
						// Play animation for increament of decor point and decrease of coins
						CRect rectToCollectAt =  SCUserInterfaceManager.Instance().GetUIRect(currentObject.GetRenderElementRef().GetTouchRect());
						
						rectToCollectAt.origin.x = rectToCollectAt.origin.x + rectToCollectAt.size.width/2.0f;
						rectToCollectAt.origin.y = rectToCollectAt.origin.y + rectToCollectAt.size.height/2.0f;
						
						SCUserDetailsManager.Instance.AddToDecorPoints(decorPoint);
						
						SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowDecorPointsCollectingAnimation(rectToCollectAt.origin, decorPoint);
		
						SCUserDetailsManager.Instance.SpendCoins(priceOfEntity);	
					}							
				}
				else if (inGameEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && (inGameEntitySubType == 4u || inGameEntitySubType == 17u || inGameEntitySubType == 28u))
				{
					SCWallManager.Instance.ConfirmPlacementOfSpecialPattern();
					
					SCWallObject wallObject = currentObject as SCWallObject;
					
					// A special pattern is charged only when the object is an SCWallObject whose
					// pattern is not already modified in its new state. Otherwise it is confirmed
					// with no cost.
					if (wallObject != null && wallObject.GetIsPatternModifiedInNewState() == false)
					{
						if (countInStock > 0)
						{
							SCGameStateManager.Instance.RestoreFromStock((int)gameEntity.GetEntityID());
						}
						else
						{
							string itemID = currentObject.GetGameEntityRef().GetEntityName();
							
							SCEventManager.Instance.SendVirtualItemPurchaseEvent(itemID, SCEventNames.VIRTUAL_CURRENCY_COINS, priceOfEntity, 1);
													
							if (inGameEntitySubType == 4u)
							{
								SCEventManager.Instance.SendSimplePurchaseEvent(5, itemID, -1);
							}
							else if (inGameEntitySubType == 17u)
							{
								SCEventManager.Instance.SendSimplePurchaseEvent(7, itemID, -1);
							}
					
							// Play animation for increament of decor point and decrease of coins
							CRect rectToCollectAt =  SCUserInterfaceManager.Instance().GetUIRect(currentObject.GetRenderElementRef().GetTouchRect());
							
							rectToCollectAt.origin.x = rectToCollectAt.origin.x + rectToCollectAt.size.width/2.0f;
							rectToCollectAt.origin.y = rectToCollectAt.origin.y + rectToCollectAt.size.height/2.0f;
							
							// Decor points here come from the selected entity, while the base
							// branch reads them from the current object's entity.
							SCUserDetailsManager.Instance.AddToDecorPoints(gameEntity.GetDecorPoint());
									
							SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowDecorPointsCollectingAnimation(rectToCollectAt.origin, gameEntity.GetDecorPoint());
			
							SCUserDetailsManager.Instance.SpendCoins(priceOfEntity);
						}
					}
				}
				
				// This runs after either branch, and also for decorative subtypes that match
				// neither branch.
				SCUserInterfaceManager.Instance().HidePlacementControls();

				SCGameObjectManager.Instance.ResetCurrentObject();
				
				// Special patterns go straight back into add mode for the same entity, so another
				// one can be placed at once.
				if (inGameEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && (inGameEntitySubType == 4u || inGameEntitySubType == 17u || inGameEntitySubType == 28u))
				{
					SCUserInterfaceManager.Instance().AddNewGameObject(inGameEntityType, mSelectedGameEntity.GetEntityID(), false);
				}
			}
			else
			{
				// Too few coins and no stock: the out-of-currency dialog shows the discounted
				// price, and its buy button calls BuyButtonTappedForConfirmingPlacement.
				SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();

				userInterfaceScene.ShowOutOfCurrencyDialog(SCCurrencyType.eSCCurrencyCoins, (uint)priceOfEntity, new CSelectorWithParam(userInterfaceScene.BuyButtonTappedForConfirmingPlacement), null);
			}			
		}
		
		/// <summary>
		/// Follows the same flow as ConfirmWallPlacement for floors. Base subtypes are 3, 14 and
		/// 25, and special subtypes are 5, 15 and 26. The simple purchase event codes are 6 and 8.
		/// Before showing the out-of-currency dialog, it also sets the pantry bypass variable.
		/// </summary>
		public void ConfirmFloorPlacement()
		{
			SCGameEntity gameEntity = GetSelectedGameEntity();
			
			int countInStock = SCGameStateManager.Instance.GetCountInStock((int)gameEntity.GetEntityID());
			
			int priceOfEntity = gameEntity.GetPriceCoins();
			
			if (gameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeDecorative && SCSalesManager.Instance.HasAnyOffersForDecorativeWithId((int)gameEntity.GetEntityID()))
			{
				int offerPercent = SCSalesManager.Instance.GetOfferPercentForDecorativeWithId((int)gameEntity.GetEntityID());
				
				priceOfEntity = ((100 - offerPercent) * priceOfEntity)/100;
			}
			
			if (SCUserDetailsManager.Instance.GetCoinsCount() >= priceOfEntity || countInStock > 0)
			{
				SCGameObject currentObject = SCGameObjectManager.Instance.GetCurrentSelectedGameObject();
				
				SCGameEntityTypes inGameEntityType = mSelectedGameEntity.GetEntityType();
				uint inGameEntitySubType = mSelectedGameEntity.GetEntitySubType();
				
				if (inGameEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && (inGameEntitySubType == 3u || inGameEntitySubType == 14u || inGameEntitySubType == 25u))
				{					
					SCFloorObject floorObject = currentObject as SCFloorObject;
					
					if (floorObject != null)
					{
						// The floor base pattern being replaced is returned to stock before the
						// new one is confirmed.
						SCGameStateManager.Instance.AddToStock((int)floorObject.GetPreviousBasePatternID(), 1);
					}
					
					SCFloorManager.Instance.ConfirmPlacementOfBasePattern();
					
					if (countInStock > 0)
					{
						SCGameStateManager.Instance.RestoreFromStock((int)gameEntity.GetEntityID());
					}
					else
					{
						string itemID = currentObject.GetGameEntityRef().GetEntityName();
						
						SCEventManager.Instance.SendVirtualItemPurchaseEvent(itemID, SCEventNames.VIRTUAL_CURRENCY_COINS, priceOfEntity, 1);
												
						if (inGameEntitySubType == 3u)
						{
							SCEventManager.Instance.SendSimplePurchaseEvent(6, itemID, -1);
						}
						else if (inGameEntitySubType == 14u)
						{
							SCEventManager.Instance.SendSimplePurchaseEvent(8, itemID, -1);
						}
						// Play animation for increament of decor point and decrease of coins

						CRect rectToCollectAt =  SCUserInterfaceManager.Instance().GetUIRect(currentObject.GetRenderElementRef().GetTouchRect());
						
						rectToCollectAt.origin.x = rectToCollectAt.origin.x + rectToCollectAt.size.width/2.0f;
						rectToCollectAt.origin.y = rectToCollectAt.origin.y + rectToCollectAt.size.height/2.0f;
						
						SCUserDetailsManager.Instance.AddToDecorPoints(gameEntity.GetDecorPoint());
								
						SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowDecorPointsCollectingAnimation(rectToCollectAt.origin, gameEntity.GetDecorPoint());
		
						SCUserDetailsManager.Instance.SpendCoins(priceOfEntity);	
					}				
				}
				else if (inGameEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && (inGameEntitySubType == 5u || inGameEntitySubType == 15u || inGameEntitySubType == 26u))
				{	
					SCFloorManager.Instance.ConfirmPlacementOfSpecialPattern();
					
					SCFloorObject floorObject = currentObject as SCFloorObject;
					
					// As with walls, a special floor pattern is charged only when it is not
					// already modified in its new state.
					if (floorObject != null && floorObject.GetIsPatternModifiedInNewState() == false)
					{
						if (countInStock > 0)
						{
							SCGameStateManager.Instance.RestoreFromStock((int)gameEntity.GetEntityID());
						}
						else
						{
							string itemID = currentObject.GetGameEntityRef().GetEntityName();
							
							SCEventManager.Instance.SendVirtualItemPurchaseEvent(itemID, SCEventNames.VIRTUAL_CURRENCY_COINS, priceOfEntity, 1);
													
							if (inGameEntitySubType == 5u)
							{
								SCEventManager.Instance.SendSimplePurchaseEvent(6, itemID, -1);
							}
							else if (inGameEntitySubType == 15u)
							{
								SCEventManager.Instance.SendSimplePurchaseEvent(8, itemID, -1);
							}
							// Play animation for increament of decor point and decrease of coins
	
							CRect rectToCollectAt =  SCUserInterfaceManager.Instance().GetUIRect(currentObject.GetRenderElementRef().GetTouchRect());
							
							rectToCollectAt.origin.x = rectToCollectAt.origin.x + rectToCollectAt.size.width/2.0f;
							rectToCollectAt.origin.y = rectToCollectAt.origin.y + rectToCollectAt.size.height/2.0f;
							
							SCUserDetailsManager.Instance.AddToDecorPoints(gameEntity.GetDecorPoint());
									
							SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowDecorPointsCollectingAnimation(rectToCollectAt.origin, gameEntity.GetDecorPoint());
			
							SCUserDetailsManager.Instance.SpendCoins(priceOfEntity);	
						}								
					}
				}
				
				SCUserInterfaceManager.Instance().HidePlacementControls();

				SCGameObjectManager.Instance.ResetCurrentObject();
				
				if (inGameEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && (inGameEntitySubType == 5u || inGameEntitySubType == 15u || inGameEntitySubType == 26u))
				{
					SCUserInterfaceManager.Instance().AddNewGameObject(inGameEntityType, mSelectedGameEntity.GetEntityID(), false);
				}
			}
			else
			{
				// The bypass variable is set from the entity name before the dialog opens, which
				// the wall path does not do.
				SCEventManager.Instance.SetBypassGlobalVariables(gameEntity.GetEntityName(), (int)SCDefaults.SCMyPantryBypassUsage.BypassForBuyExpensiveAmenity);

				SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();

				userInterfaceScene.ShowOutOfCurrencyDialog(SCCurrencyType.eSCCurrencyCoins, (uint)priceOfEntity, new CSelectorWithParam(userInterfaceScene.BuyButtonTappedForConfirmingPlacement), null);
			}
		}
		
		/// <summary>
		/// Cancels the pending wall pattern through the base or special path chosen by subtype.
		/// Other subtypes only reset the current object.
		/// </summary>
		public void CancelWallPlacement()
		{
			SCGameEntityTypes inGameEntityType = mSelectedGameEntity.GetEntityType();
			uint inGameEntitySubType = mSelectedGameEntity.GetEntitySubType();
			
			if (inGameEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && (inGameEntitySubType == 2u || inGameEntitySubType == 16u || inGameEntitySubType == 27u))
			{				
				SCWallManager.Instance.CancelPlacementOfBasePattern();
			}
			else if (inGameEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && (inGameEntitySubType == 4u || inGameEntitySubType == 17u || inGameEntitySubType == 28u))
			{
				SCWallManager.Instance.CancelPlacementOfSpecialPattern();
			}
			
			SCGameObjectManager.Instance.ResetCurrentObject();
		}

		/// <summary>
		/// Cancels the pending floor pattern through the base or special path chosen by subtype.
		/// Other subtypes only reset the current object.
		/// </summary>
		public void CancelFloorPlacement()
		{
			SCGameEntityTypes inGameEntityType = mSelectedGameEntity.GetEntityType();
			uint inGameEntitySubType = mSelectedGameEntity.GetEntitySubType();
			
			if (inGameEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && (inGameEntitySubType == 3u || inGameEntitySubType == 14u || inGameEntitySubType == 25u))
			{				
				SCFloorManager.Instance.CancelPlacementOfBasePattern();
			}
			else if (inGameEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative && (inGameEntitySubType == 5u || inGameEntitySubType == 15u || inGameEntitySubType == 26u))
			{	
				SCFloorManager.Instance.CancelPlacementOfSpecialPattern();
			}
			
			SCGameObjectManager.Instance.ResetCurrentObject();
		}
		
		public void UpdateAllRearrangedWalls()
		{
			SCWallManager.Instance.RearrangeModePlaceSpecialWall();
		}
		
		public void UpdateAllRearrangedFloors()
		{
			SCFloorManager.Instance.RearrangeModePlaceSpecialFloor();
		}
		
		public void CancelWallRedesign()
		{
			SCWallManager.Instance.RearrangeModeCancelSpecialWall();
		}
		
		public void CancelFloorRearrangement()
		{
			SCFloorManager.Instance.RearrangeModeCancelSpecialFloor();
		}
		
		/// <summary>
		/// The tile map goes back to gameplay mode before the backyard manager finishes placing
		/// objects.
		/// </summary>
		public void ConfirmSeedPlacement()
		{
			ChangeTMMode(SCTileMapMode.eTMModeGamePlay, SCTMModeAddNewType.eTMAddNone, SCTMModeRearrangeType.eTMRearrangeNone);
			
			SCBackYardManager.Instance.DonePlacingObjects();
		}
		
		/// <summary>
		/// Refreshes the paper slips on the first order wheel appliance (subtype 2) and on the
		/// first garden order wheel (subtype 6). For each tag in the wheel's "order_places" list,
		/// positions below the pending order count are shown with a ready or a normal image, and
		/// the rest are hidden. For example, four tags with two pending orders, where order 0 is
		/// ready, show the ready image on tag 0, the normal image on tag 1, and hide tags 2 and 3.
		/// </summary>
		public void UpdateOrderWheelOnTerrain()
		{
			List<SCGameObject> objects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeAppliance, 2u, false);
			
			SCGameObject gameObject = null;
			
			if (objects.Count > 0)
			{
				gameObject = objects[0];
			}
			
			if (gameObject != null)
			{
				uint pageCountOnTerrain = (uint)SCOrderManager.Instance.GetPendingOrders(SCApplianceSubTypes.eSCApplianceOrderWheel).Count;
				
				SCUtilityItem wheelEntity = (SCUtilityItem)gameObject.GetGameEntityRef();
				
				Dictionary<string, List<int>> outputPlaces = wheelEntity.GetOutputPlaces();
				
				foreach(KeyValuePair<string, List<int>> item in outputPlaces)
				{
					if (item.Key == "order_places")
					{
						List<int> tags = item.Value;
						
						for (int index = 0; index < tags.Count; index++)
						{
							CRenderElement paper = gameObject.GetRenderElementRef().ChildWithTag(tags[index]);
							
							if (paper != null)
							{
								// The i-th tag stands for the i-th pending order, and readiness is
								// asked for that same index.
								if (index < pageCountOnTerrain)
								{
									paper.SetIsVisible(true);
									
									paper.ClearGraphics();
									List<string> appearance = new List<string>();
									
									if (SCOrderManager.Instance.IsOrderReady((uint)index, SCApplianceSubTypes.eSCApplianceOrderWheel))
									{
										appearance.Add("assets/images/appliances/order_wheel_paper_p.png");
									}
									else
									{
										appearance.Add("assets/images/appliances/order_wheel_paper_n.png");
									}
									
									paper.SetGraphics(appearance);
								}
								else
								{
									paper.SetIsVisible(false);
								}
							}
						}
					}
				}
			}
			
			// Repeats the same refresh for the garden order wheel, using its own pending orders.
			objects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeAppliance, 6u, false);
			
			gameObject = null;
			
			if (objects.Count > 0)
			{
				gameObject = objects[0];
			}
			
			if (gameObject != null)
			{
				uint pageCountOnTerrain = (uint)SCOrderManager.Instance.GetPendingOrders(SCApplianceSubTypes.eSCApplianceGardenOrderWheel).Count;
				
				SCUtilityItem wheelEntity = (SCUtilityItem)gameObject.GetGameEntityRef();
				
				Dictionary<string, List<int>> outputPlaces = wheelEntity.GetOutputPlaces();
				
				foreach(KeyValuePair<string, List<int>> item in outputPlaces)
				{
					if (item.Key == "order_places")
					{
						List<int> tags = item.Value;
						
						for (int index = 0; index < tags.Count; index++)
						{
							CRenderElement paper = gameObject.GetRenderElementRef().ChildWithTag(tags[index]);
							
							if (paper != null)
							{
								if (index < pageCountOnTerrain)
								{
									paper.SetIsVisible(true);
									
									paper.ClearGraphics();
									List<string> appearance = new List<string>();
									
									if (SCOrderManager.Instance.IsOrderReady((uint)index, SCApplianceSubTypes.eSCApplianceGardenOrderWheel))
									{
										appearance.Add("assets/images/appliances/order_wheel_paper_p.png");
									}
									else
									{
										appearance.Add("assets/images/appliances/order_wheel_paper_n.png");
									}
									
									paper.SetGraphics(appearance);
								}
								else
								{
									paper.SetIsVisible(false);
								}
							}
						}
					}
				}
			}
		}
	}
}
