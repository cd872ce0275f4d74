/*
 * Finishes setting up the tile-map scene once loading is done, and then keeps some of its objects
 * up to date. GameLoadingCompleted sets the loaded flag and then branches on whether the current
 * user scene is the player's own (eSCUserSceneSelf) or a visited one. In the player's own scene it
 * shows reward dialogs, places a collectible on the terrain, and checks orders, crops and server
 * credits. In both scenes it spawns trucks, moves the camera, zooms and syncs night mode. Much of
 * this work is handed to CTimeManager as callbacks that run after a delay of 2 to 40 seconds.
 * Several of those callbacks, such as CheckAndCallTutorialCallback and CheckAndCreateDeliveryGuy,
 * schedule themselves again until their conditions hold. Terrain group ids and entity ids link the
 * helpers: for example, 33 and 34 pick both the catering truck and its wait board, and 10103 is
 * the box that both daily-login helpers look up.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Neuron;
using Spine.Unity;

namespace StarChef{
    public partial class SCTileMapScene : MonoBehaviour
    {

		/// <summary>
		/// Passing isInstant as true skips the locked-recipe check, the friend-visit collectible,
		/// the chef store fetch, the camera move and the zoom-in, but every other step still runs.
		/// </summary>
		public void 				GameLoadingCompleted(bool isInstant = false)
        {
			mIsGameLoadingCompleted = true;
			mDragUpdateAccum = 1.0f;

            //--
            SCStarChefDelegate.Instance().initSegTar();

			// initSegTar is called on the line above, so this check sees the result of that call;
			// the virtual currency data is sent only for the player's own scene.
			if (SCStarChefDelegate.Instance().isSegTarInitialized () 
			    && SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
			{
				SCEventManager.Instance.SendSegTarVirtualCurrencyData();
			}
			
			// Outside traffic is populated 40 seconds later rather than now, and this happens in
			// every scene, not just the player's own.
			CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(
			new CSelector(SCTrafficManager.Instance.PopulateOutsideTraffic),
			SCTrafficManager.Instance,
			40.0f);

			// These calls hide the restaurant name board, the chef store and the like trophy by
			// passing false, and they run before either scene branch below.
			SCGameObjectManager.Instance.GetAllWallDecorativeAreaTiles();
			SCGameObjectManager.Instance.ShowRestaurentNameInBoard(false);
			SCGameObjectManager.Instance.ShowRestaurentChefStore(false);
			SCGameObjectManager.Instance.ShowRestaurantLikeTrophy(false);
			SCHelpRequestManager.Instance.GetAllHelpRequests();

			// This overwrites the static kDefaultMusic whenever theme music is off, and nothing
			// here sets it back, so later reads of the field also get kNormalMusic.
			if (!PlayerPrefsManager.Instance().IsThemeMusicEnabled())
			{
				SCDefaults.kDefaultMusic = SCDefaults.kNormalMusic;
			}

			SCAudioManager.SC_PLAY_MUSIC(SCDefaults.kDefaultMusic);
			
			// The scene tag and level are read once here and reused by both branches and by the
			// camera and zoom logic further down.
			SCUserSceneTag lUserSceneTag = SCUserSceneManager.Instance().GetCurrentUserScene();
			uint lUserLevel = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			
			CheckAndShowCateringBoard();
			if (lUserSceneTag == SCUserSceneTag.eSCUserSceneSelf)
			{
				uint lCollectibleId = SCCollectiblesConfigManager.Instance().GetCollectibleToBeCollectedId();
				int lCollectibleAmount = SCCollectiblesConfigManager.Instance().GetCollectibleToBeCollectedAmount();
				bool lIsCollectibleDailyLoginReward = SCCollectiblesConfigManager.Instance().IsCollectibleDailyLoginReward();
				bool lIsVIPRewardCollected = SCVIPManager.Instance.IsVIPRewardCollected ();

				// At most one of the two dialogs is shown: the VIP money-back dialog while the VIP
				// reward is uncollected, otherwise the collectible dialog; when lCollectibleId is
				// 0, neither is shown.
				if (!lIsVIPRewardCollected && lCollectibleId != 0)
				{
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowVIPMoneyBackDialog(lCollectibleId, lCollectibleAmount);
				}
				else if (lCollectibleId != 0) 
				{
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowCollectibleCollectedDialog(lCollectibleId, lCollectibleAmount, lIsCollectibleDailyLoginReward, false, 3);
				}
				
				// The config value must equal exactly 1 for the multitask help-request check to
				// run; any other value skips it.
				if (SCGameVariablesConfigManager.Instance().GetShouldCheckHelpAndChefStorePurOnMultitask() == 1)
				{
					SCHelpRequestManager.Instance.CheckAllHelpRequestsOnMultitask();
				}
				
				// ShowAndroidGiftDialog returns whether it showed the dialog, and if it did,
				// mShowTutorial is cleared so the tutorial does not also show.
				if(SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowAndroidGiftDialog())
				{
					mShowTutorial = false;
				}
				
				SCUserDetailsManager.Instance.UpdateCollectiblesFromFriendVisit();

                if (SCStarChefDelegate.Instance().isSegTarInitialized())
                {
                    SCEventManager.Instance.SendGameLaunchedEvent();
                    SCEventManager.Instance.SendGetChurnDetails ();
                }

                // The check is strictly greater than 6, so collectibles and reminders start at
                // level 7, while the server-down credit and newsletters start at level 6 and the
                // food truck at level 9.
                if (lUserLevel > 6)
				{
					bool isChalkBoardPieceInTerrain = false;
					// These lists collect any collectible objects already on the terrain in the
					// four subtypes, so a new collectible is placed only when none of them is
					// present.
					List<SCGameObject> lBoardObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeTerrain, (uint)SCTerrainSubTypes.eSCTerrainTypeCollectibleGiftBox, false);
					List<SCGameObject> lBoardObjects2 = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeTerrain, (uint)SCTerrainSubTypes.eSCTerrainTypeCollectibleBottle, false);
					List<SCGameObject> lBoardObjects3 = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeTerrain, (uint)SCTerrainSubTypes.eSCTerrainTypeCollectibleMysteryGiftBox, false);
					List<SCGameObject> lBoardObjects4 = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeTerrain, (uint)SCTerrainSubTypes.eSCTerrainTypeCollectibleMysteryBottle, false);
					// Inserting at Count appends, so after these three calls lBoardObjects holds
					// the objects of all four subtypes.
					lBoardObjects.InsertRange (lBoardObjects.Count, lBoardObjects2);
					lBoardObjects.InsertRange(lBoardObjects.Count, lBoardObjects3);
					lBoardObjects.InsertRange(lBoardObjects.Count, lBoardObjects4);
					if(lBoardObjects.Count > 0)
						isChalkBoardPieceInTerrain = true;
					
					if(!isChalkBoardPieceInTerrain)
					{
						// CanShowCollectible returns a collectible id, and 0 means there is
						// nothing to show for the daily login task.
						uint lDailyLoginCollectibleId = SCCollectiblesConfigManager.Instance().CanShowCollectible(SCCollectibleTasks.eSCCollectibleDailyLogin);
						
						if(SCGameVariablesConfigManager.Instance().GetIsHalloweenThemeActive())
						{
							// When GetIsHalloweenThemeActive is true, a collectible is placed only
							// if GetHalloweeenCoroutuineStarted is still false; otherwise the
							// theme branch places nothing.
							if(lDailyLoginCollectibleId != 0 && !SCUserDetailsManager.Instance.GetHalloweeenCoroutuineStarted())
							{
								// Random.value lies between 0 and 1, so randomVal is usually 0, 1
								// or 2. For example, 0.2 × 3 = 0.6 gives 0 and picks a bottle,
								// while 0.5 × 3 = 1.5 gives 1 and picks a gift box, making a gift
								// box about twice as likely.
								int randomVal = (int)(UnityEngine.Random.value*3);
								if(randomVal>0)
								{
									// IsGiftFree picks the free or the mystery variant of the
									// chosen shape; the value 3 passed here for the player's own
									// scene compares with the 4 that the friend-visit branch
									// passes.
									if(SCCollectiblesConfigManager.Instance().IsGiftFree(SCCollectibleTasks.eSCCollectibleDailyLogin))
									{
										ShowCollectible((int)SCTerrainSubTypes.eSCTerrainTypeCollectibleGiftBox, 3, lDailyLoginCollectibleId);
									}
									else
									{
										ShowCollectible((int)SCTerrainSubTypes.eSCTerrainTypeCollectibleMysteryGiftBox, 3, lDailyLoginCollectibleId);
									}
								}
								else
								{
									if(SCCollectiblesConfigManager.Instance().IsGiftFree(SCCollectibleTasks.eSCCollectibleDailyLogin))
									{
										ShowCollectible((int)SCTerrainSubTypes.eSCTerrainTypeCollectibleBottle, 3, lDailyLoginCollectibleId);
									}
									else
									{
										ShowCollectible((int)SCTerrainSubTypes.eSCTerrainTypeCollectibleMysteryBottle, 3, lDailyLoginCollectibleId);
									}
								}
							}
						}
						else
						{
							// Without the theme, the same random choice of shape and
							// free-or-mystery variant is made, with no coroutine check.
							if(lDailyLoginCollectibleId != 0)
							{
								int randomVal = (int)(UnityEngine.Random.value*3);
								if(randomVal>0)
								{
									if(SCCollectiblesConfigManager.Instance().IsGiftFree(SCCollectibleTasks.eSCCollectibleDailyLogin))
									{
										ShowCollectible((int)SCTerrainSubTypes.eSCTerrainTypeCollectibleGiftBox, 3, lDailyLoginCollectibleId);
									}
									else
									{
										ShowCollectible((int)SCTerrainSubTypes.eSCTerrainTypeCollectibleMysteryGiftBox, 3, lDailyLoginCollectibleId);
									}
								}
								else
								{
									if(SCCollectiblesConfigManager.Instance().IsGiftFree(SCCollectibleTasks.eSCCollectibleDailyLogin))
									{
										ShowCollectible((int)SCTerrainSubTypes.eSCTerrainTypeCollectibleBottle, 3, lDailyLoginCollectibleId);
									}
									else
									{
										ShowCollectible((int)SCTerrainSubTypes.eSCTerrainTypeCollectibleMysteryBottle, 3, lDailyLoginCollectibleId);
									}
								}
							}
						}
					}
					
					// When a reminder is pending, its dialog is shown; only when none is pending
					// does CheckForReminder run to look for one.
					if (SCGameReminderManager.Instance.IsThereAnyReminderToShow())
					{
						SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowGameReminderDialogUI();
					}
					else
					{
						SCGameReminderManager.Instance.CheckForReminder();
					}
				}
				
				// Missing orders and crops are placed in the player's own scene whether or not the
				// load is instant.
				SCRestaurentManager.Instance.PlaceAnyMissingOrders();
				SCBackYardManager.Instance.PlaceAnyMissingCrops();
				if(!isInstant)
				{
					SCRestaurentManager.Instance.CheckForLockedRecipesInOrders();
				}

				// The credit dialog needs level 6 or higher, a credit id above 0, and an id that
				// differs from the last one stored. For example, with id 5 and a last id of 5, the
				// code falls through to the HasServerCredit branch instead.
				SCServerDownCreditInfo lCreditInfo = SCGameTimeManager.Instance().GetCreditInfo();
				if (lUserLevel >= 6 &&
				    lCreditInfo.serverDownCreditId > 0 && 
				    lCreditInfo.serverDownCreditId != SCUserDetailsManager.Instance.GetLastServerDownCreditId())
				{
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowServerDownCreditDialog();
				}
				else if(SCGameTimeManager.Instance().HasServerCredit())
				{
					SCUserStateManager.Instance.CommunicateForServerCreditFromSupport();
				}


				// The food truck needs level 9 or higher and approval from the tutorial handler.
				if (lUserLevel >= 9 && SCTutorialManager.Instance().GetTutorialHandler().CanShowFoodTruck())
				{
					SCFoodTruckManager.Instance.CreateAFoodTruckInTerrain();
				}
				
				// The delivery guy check runs 5 seconds from now; it may then schedule itself
				// again every 2 seconds.
				CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(
				new CSelector(CheckAndCreateDeliveryGuy),
				this,
				5.0f);
				
				// Game objects are refreshed after the orders, crops and collectible above have
				// been placed.
				SCGameObjectManager.Instance.RefreshGameObjects();
				
				CheckAndShowDailyLoginBox();
				if (lUserLevel >= 6)
				{
					SCNewsLetterManager.Instance.LoadNewsLettersFromServer();
				}
				
				// The community truck plot is unlocked now, and creating the truck or its board is
				// deferred by 3 seconds.
				CheckAndUnlockCommunityTruckPlot();
				CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(
				new CSelector(CheckToCreateCommunityTruck),
				this,
				3.0f);

                CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(
                    new CSelector(CheckAndCreateCateringTruck),
                    this,
                    2.0f);

				SCVIPManager.Instance.UpdateVIPLoungeInTerrain();
				
				// The next five callbacks all use the same 2-second delay and pass this scene as
				// the target, including RemoveAllTrainingCharacters, which is a method of the
				// academy manager.
				CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(
				new CSelector(SCAcademyManager.Instance().RemoveAllTrainingCharacters),
				this,
				2.0f);
				
				CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(
				new CSelector(CheckAndShowAcademyTutorial),
				this,
				2.0f);
				
				CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(
				new CSelector(PanToAcademyBuildingIfYetToUnlock),
				this,
				2.0f);
				
				CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(
					new CSelector(CheckAndShowWorkshopTutorial),
					this,
					2.0f);
				CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(
					new CSelector(PanToWorkshopBuildingIfYetToUnlock),
					this,
					2.0f);

                // The TelraRa products are refetched only on a second or later load of this
                // scene, because the flag is set to true right after this check, and only when the
                // player has reached the intro level for that feature.
                if (mDoesPilNeedsDataRefetch &&
					SCUserDetailsManager.Instance.GetCurrentUserLevelNumber() >= SCGameVariablesConfigManager.Instance().GetTelraRaIntroLevel())					
                {
					SCTelraRaManager.Instance().RefetchIAPSubscriptionProducts();
                }

                mDoesPilNeedsDataRefetch = true;

            }
            else
            {
				// This branch handles a visited scene, where the only steps are a friend-visit
				// collectible, the catering truck and the VIP lounge.
				if (lUserLevel > 6)
				{
					bool isChalkBoardPieceInTerrain = false;
					List<SCGameObject> lBoardObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeTerrain, (uint)SCTerrainSubTypes.eSCTerrainTypeCollectibleGiftBox, false);
					List<SCGameObject> lBoardObjects2 = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeTerrain, (uint)SCTerrainSubTypes.eSCTerrainTypeCollectibleBottle, false);
					List<SCGameObject> lBoardObjects3 = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeTerrain, (uint)SCTerrainSubTypes.eSCTerrainTypeCollectibleMysteryGiftBox, false);
					List<SCGameObject> lBoardObjects4 = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeTerrain, (uint)SCTerrainSubTypes.eSCTerrainTypeCollectibleMysteryBottle, false);
					lBoardObjects.InsertRange (lBoardObjects.Count, lBoardObjects2);
					lBoardObjects.InsertRange(lBoardObjects.Count, lBoardObjects3);
					lBoardObjects.InsertRange(lBoardObjects.Count, lBoardObjects4);
					if(lBoardObjects.Count > 0)
						isChalkBoardPieceInTerrain = true;
					
					// Unlike the player's own scene, this branch also requires a non-instant load
					// before it places a collectible.
					if(!isChalkBoardPieceInTerrain && !isInstant)
					{
						// GetCollectibleToShowWhileFriendVisit returns the id to show, and 0 means
						// there is none; the value is cleared to 0 after use further down.
						int collID = SCUserStateManager.Instance.GetCollectibleToShowWhileFriendVisit();
						if(collID != 0)
						{
							if(SCGameVariablesConfigManager.Instance().GetIsHalloweenThemeActive())
							{
								// On a first visit to the bot with the theme active, only a free
								// gift box can appear; if the gift is not free, nothing is placed,
								// but the stored id is still cleared.
								if (SCUserStateManager.Instance.CheckIsFirstVisitToBot())
								{
									if(SCCollectiblesConfigManager.Instance().IsGiftFree(SCCollectibleTasks.eSCCollectibleFriendVisiting))
									{
										ShowCollectible((int)SCTerrainSubTypes.eSCTerrainTypeCollectibleGiftBox, 4, (uint)collID);
									}
								}
								else
								{	
									// The random split is the same as in the player's scene:
									// randomVal above 0 (about two thirds of draws) picks a gift
									// box, and 0 picks a bottle.
									int randomVal = (int)(UnityEngine.Random.value*3);
									if(randomVal>0)
									{				
										if(SCCollectiblesConfigManager.Instance().IsGiftFree(SCCollectibleTasks.eSCCollectibleFriendVisiting))
										{
											ShowCollectible((int)SCTerrainSubTypes.eSCTerrainTypeCollectibleGiftBox, 4, (uint)collID);
										}
										else
										{
											ShowCollectible((int)SCTerrainSubTypes.eSCTerrainTypeCollectibleMysteryGiftBox, 4, (uint)collID);
										}
									}
									else
									{
										if(SCCollectiblesConfigManager.Instance().IsGiftFree(SCCollectibleTasks.eSCCollectibleFriendVisiting))
										{
											ShowCollectible((int)SCTerrainSubTypes.eSCTerrainTypeCollectibleBottle, 4, (uint)collID);
										}
										else
										{
											ShowCollectible((int)SCTerrainSubTypes.eSCTerrainTypeCollectibleMysteryBottle, 4, (uint)collID);
										}
									}
								}
							}
							else
							{
								// Without the theme, a first visit to the bot always places a gift
								// box, without checking IsGiftFree.
								if (SCUserStateManager.Instance.CheckIsFirstVisitToBot())
								{
									ShowCollectible((int)SCTerrainSubTypes.eSCTerrainTypeCollectibleGiftBox, 4, (uint)collID);
								}
								else
								{
									int randomVal = (int)(UnityEngine.Random.value*3);
									if(randomVal>0)
									{
										if(SCCollectiblesConfigManager.Instance().IsGiftFree(SCCollectibleTasks.eSCCollectibleFriendVisiting))
										{
											ShowCollectible((int)SCTerrainSubTypes.eSCTerrainTypeCollectibleGiftBox, 4, (uint)collID);
										}
										else
										{
											
											ShowCollectible((int)SCTerrainSubTypes.eSCTerrainTypeCollectibleMysteryGiftBox, 4, (uint)collID);
										}
									}
									else
									{
										if(SCCollectiblesConfigManager.Instance().IsGiftFree(SCCollectibleTasks.eSCCollectibleFriendVisiting))
										{
											ShowCollectible((int)SCTerrainSubTypes.eSCTerrainTypeCollectibleBottle, 4, (uint)collID);
										}
										else
										{
											
											ShowCollectible((int)SCTerrainSubTypes.eSCTerrainTypeCollectibleMysteryBottle, 4, (uint)collID);
										}
									}
								}
							}
							// The id is reset after every path through the branch above, including
							// the path that places nothing, so the collectible is offered at most
							// once.
							SCUserStateManager.Instance.SetCollectibleToShowWhileFriendVisit(0);
						}
					}
				}

				// Catering trucks are also scheduled in a visited scene, with the same 2-second
				// delay as in the player's own scene.
				CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(
                    new CSelector(CheckAndCreateCateringTruck),
                    this,
                    2.0f);

				SCVIPManager.Instance.UpdateVIPLoungeInTerrain();
            }

			// The camera targets this default terrain point unless the chef store logic below
			// replaces it.
			CPoint centerLocOnTerrain = CGeometry.CPointMake(109.0f, 139.0f);
			// ChefStoreItemsUpdated is called directly with null here, and
			// FetchAllItemsKeptForSale below passes it as the callback for the fetched items.
			ChefStoreItemsUpdated (null);
			// At level 9 and above in the player's own scene, the camera moves only when the load
			// is not instant and the chef store is enabled; a disabled store means no move at all.
			if (lUserLevel >= 9 && lUserSceneTag == SCUserSceneTag.eSCUserSceneSelf)	// for level 9 and onward.
			{
				if (!isInstant && !SCGameVariablesConfigManager.Instance().IsChefStoreDisabled())
				{
					SCChefStoreManager.Instance.FetchAllItemsKeptForSale(new CSelectorWithParam(ChefStoreItemsUpdated));
					// When the data is updated and there are new sold items, the camera targets
					// the first chef store object instead of the default point.
					if (SCChefStoreManager.Instance.IsDataUpdated() && SCChefStoreManager.Instance.AnyNewSoldItems())
					{
						List<SCGameObject> lWorkShopBoard = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeStore, (uint)SCStoreSubTypes.eSCStoreTypeChef, false);
						if (lWorkShopBoard.Count > 0)
						{
							SCGameObject lGameObject = lWorkShopBoard[0];
							if (lGameObject != null)
							{
								SCTiledGameEntity lEntity = (SCTiledGameEntity)lGameObject.GetGameEntityRef();
								CSize lEntitySize = lEntity.GetDimension();
								// The offset is minus half the entity's size. For example, a store
								// at tile (40, 60) with size 4 × 6 gets an offset of (-2, -3),
								// which gives a target of (38, 57).
								CPoint positionOffset = CGeometry.CPointMake(-(lEntitySize.width / 2.0f), (-lEntitySize.height / 2.0f));
								centerLocOnTerrain = SCUtilities.AddCPoints(lGameObject.GetTilePosition(), positionOffset);
							}
						}
						MoveToPoint(centerLocOnTerrain, new CSelectorWithParam(SceneMoveDone));
					}
					else
					{
						MoveToPoint(centerLocOnTerrain, new CSelectorWithParam(SceneMoveDone));
					}
				}
			}
			else
			{
				// Below level 9, or in a visited scene, the camera moves to the default point
				// unless the load is instant.
				if (!isInstant)
				{
					MoveToPoint(centerLocOnTerrain, new CSelectorWithParam(SceneMoveDone));
				}
			}
			
			// This tutorial callback may be deferred until no dialog is showing or queued.
			CheckAndCallTutorialCallback();
			
			// In the player's own scene, the zoom also waits for tutorial step 3 to be completed;
			// a visited scene only needs a non-instant load.
			if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
			{
				if (!isInstant && SCTutorialManager.Instance().IsTutorialStepCompleted(3))
				{
					ZoomInAnimating(true);
				}
			}
			else
			{
				if (!isInstant)
				{
					ZoomInAnimating(true);
				}
			}
			
			ShowAllLockedTerrainForSale();
			
			SCEventManager.Instance.SendVersionNumber ();
			SCEventManager.Instance.SendDeviceTypeEvent ();
			
			// SwitchToNightMode is called only when the terrain state differs from the game mode,
			// and it is always passed the game mode's value.
			bool canSwitchtoNightMode = SCGameObjectManager.Instance.CanSwitchToNightMode();
			bool isGameModeNight = SCGameStateManager.Instance.IsGameModeNightActive();
			if(canSwitchtoNightMode != isGameModeNight)
			{
				SCGameObjectManager.Instance.SwitchToNightMode(isGameModeNight);
			}
			

			SCVideoAdManager.Instance.CheckAndShowVideoAdTVInTerrain();
			
			// Cloning new objects during Update is allowed only from this point on, after setup
			// has finished.
			SCUnityAnimationController.Instance().CanCloneNewObjectInUpdate = true;			


			// The academy and workshop profile pictures are checked in the player's own scene and
			// removed when visiting another scene.
			if(SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
			{
				SCGameObjectManager.Instance.CheckAndShowAcademyProfilePic();
				SCGameObjectManager.Instance.CheckAndShowWorkshopProfilePic();
			}
			else
			{
				SCGameObjectManager.Instance.RemoveAcademyProfilePic();
				SCGameObjectManager.Instance.RemoveWorkshopProfilePic();
			}
        }

        /// <summary>
        /// Stores the flag in mCanContinueWithTutorial; nothing else in this file reads or sets it.
        /// </summary>
        public void SetCanContinueWithTutorial(bool inVal)
        {
            mCanContinueWithTutorial = inVal;
        }

        /// <summary>
        /// While any dialog is showing or queued, this method schedules itself again on
        /// renderElement every 3 seconds. Once dialogs clear, it passes the current scene tag, cast
        /// to uint, to the tutorial handler.
        /// </summary>
        public void CheckAndCallTutorialCallback()
        {
            if (SCDialogManager.Instance.IsShowingOrQueuedAnyDialog())
            {
                renderElement.PerformSelectorAfterDelay(new CSelector(CheckAndCallTutorialCallback), 3.0f);
                return;
            }

            SCUserSceneTag lUserSceneTag = SCUserSceneManager.Instance().GetCurrentUserScene();
            SCTutorialManager.Instance().GetTutorialHandler().RestaurantLoadedCallback((uint)lUserSceneTag);
        }

        /// <summary>
        /// Runs only in the player's own scene. It logs in when login may be asked for, otherwise
        /// syncs profiles if already authenticated and at or above SC_GAME_CENTER_LOGIN_LEVEL. In
        /// the player's own scene it then clears the ask-on-load flag either way.
        /// </summary>
        private void AuthenticateGameCenter()
        {
			if(SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
			{
				if (SCGameCenterManager.Instance.CanAskForLogin())
				{
					SCGameCenterManager.Instance.LogInToGameCenter();
				}
				else if(SCGameCenterManager.Instance.Authenticated && 
				        SCUserDetailsManager.Instance.GetCurrentLevelNumber() >= SCDefaults.SC_GAME_CENTER_LOGIN_LEVEL)
				{
					SCGameCenterManager.Instance.SyncGameCenterProfiles();
				}
				SCGameCenterManager.Instance.SetAskForLoginOnLoad(false);

			}
        }

        /// <summary>
        /// Only the SuperSonic video type leads to a claim and an end dialog. The stored type is
        /// reset to None afterwards for every type, so a reward is handled at most once.
        /// </summary>
        private void ClaimOnSceenRewardVideoIfAny()
        {
            eSCVideo lVideoType = SCUserDetailsManager.Instance.GetClaimVideoRewardType();
            if (lVideoType == eSCVideo.eSCVideoAdSuperSonic)
            {
                CSuperSonicManager.Instance().SetSuperSonicVideAdRewardAlreadyClaimed(true);
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowVideoAdEndDialog(4, true);
            }

            SCUserDetailsManager.Instance.SetClaimVideoRewardType(eSCVideo.eSCVideoAdNone);
        }

        

		/// <summary>
		/// Status 1 changes nothing, 2 and 3 restart the daily bonus with the current time, and any
		/// other status leaves the stored time and flags as they were.
		/// </summary>
		private void CheckAndShowDailyLoginBox()
		{
			if (SCUserDetailsManager.Instance.CanShowDailyLoginBonus())
			{
				double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
				double lastLoginBonusTime = SCUserDetailsManager.Instance.GetDailyBonusLoginTime();

				int loginDayStatus = SCLoginBonusManager.Instance.CheckLoginDayStatus(lastLoginBonusTime, currentTime);
				if(loginDayStatus == 1)
				{
					// already logged in today - do nothing;
				}
				else if(loginDayStatus == 2)
				{
					// login on consecutive day
					SCUserDetailsManager.Instance.SetDailyBonusLoginTime(SCGameTimeManager.Instance().GetCurrentTime());
					SCUserDetailsManager.Instance.SetDailyBonusCredited(false);
					SCUserDetailsManager.Instance.SetCheckForMysteryReward(true);
					// A consecutive-day login increments the streak count, while the missed-day
					// case below resets it to 1.
					SCUserDetailsManager.Instance.AddDailyBonusConsecutiveLoginCount();
				}
				else if(loginDayStatus == 3)
				{
					// logged in after missing one or more days
					SCUserDetailsManager.Instance.SetDailyBonusLoginTime(SCGameTimeManager.Instance().GetCurrentTime());
					SCUserDetailsManager.Instance.SetDailyBonusCredited(false);
					SCUserDetailsManager.Instance.SetCheckForMysteryReward(true);
					SCUserDetailsManager.Instance.SetDailyBonusConsecutiveLoginCount(1);
				}
				
				//check mystery reward only once
				if(!SCUserDetailsManager.Instance.IsDailyBonusCredited() && SCUserDetailsManager.Instance.CanCheckForMysteryReward())
				{
					// Clearing the flag after generating means a later load on the same day, which
					// gets status 1, skips generation again.
					SCLoginBonusManager.Instance.CheckAndGenerateMysteryReward();
					SCUserDetailsManager.Instance.SetCheckForMysteryReward(false);
				}
				
				
				// A new object with entity id 10103 is created at SC_DAILY_LOGIN_BOX_POSITION only
				// when none exists and the bonus is not yet credited; the returned object is
				// released right after it is created.
				List<SCGameObject> lDailyLoginBox = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10103);
				if(lDailyLoginBox.Count == 0 && !SCUserDetailsManager.Instance.IsDailyBonusCredited())
				{
					CPoint lMysteryBoxLocation = SCDefaults.SC_DAILY_LOGIN_BOX_POSITION;
					SCUtilityItem lEntityRef = (SCUtilityItem)SCGameEntityManager.Instance.GetGameEntity(10103);
					if(lEntityRef != null)
					{
						SCGameObject lMysteryBox = SCGameObjectManager.Instance.GetNewTiledGameObject(lMysteryBoxLocation, lEntityRef.GetEntityType(), lEntityRef.GetEntityID(), 0, SCGameObjectStates.eSCGameObjectStateZero, false);
						if(lMysteryBox != null)
						{
							lMysteryBox.Release();
						}
					}
				}

				// UpdateDailyLoginBox runs whether or not a box was just created, so an existing
				// box also gets its skin and effects refreshed.
				UpdateDailyLoginBox();
			}
		}
		
		/// <summary>
		/// Only the first object with entity id 10103 is updated. Its skin is "special_mystery_box"
		/// when a mystery reward type other than None is stored, and "mystery_box" otherwise.
		/// </summary>
		private void UpdateDailyLoginBox()
		{
			List<SCGameObject> lDailyLoginBox = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10103);
			if(lDailyLoginBox.Count > 0)
			{
				CRenderElement lBox = lDailyLoginBox[0].GetRenderElementRef();
				if(lBox != null)
				{

					string skinName = "mystery_box";
					if (SCUserDetailsManager.Instance.GetMysteryRewardType() != (int)SCMysteryRewardType.eSCMysteryRewardTypeNone)
					{
						skinName = "special_mystery_box";
					}

					SkeletonAnimation lMysteryBoxSpineAnimation = null;
					if (lBox.mParGameObject != null)
					{
						// The skeleton is looked up only when the parent object has more than one
						// child, and it is taken from the first child's first child.
						if (lBox.mParGameObject.transform.childCount > 1)
						{
							GameObject lMystryBoxObject = lBox.mParGameObject.transform.GetChild(0).GetChild(0).gameObject;
							lMysteryBoxSpineAnimation = lMystryBoxObject.GetComponent<SkeletonAnimation>();
						}
					}

					if (lMysteryBoxSpineAnimation != null)
					{
						// The skin is applied only if the skeleton data defines it, and
						// SetSlotsToSetupPose then resets the slot attachments to match the new
						// skin.
						if(lMysteryBoxSpineAnimation.skeleton.Data.FindSkin(skinName) != null)
						{
							lMysteryBoxSpineAnimation.skeleton.SetSkin(skinName);
                            lMysteryBoxSpineAnimation.skeleton.SetSlotsToSetupPose();
                        }
						
						// When a "loop" animation exists, it is set on track 0 with looping on.
						if(lMysteryBoxSpineAnimation.skeletonDataAsset.GetSkeletonData(true).FindAnimation("loop") != null)
						{
							lMysteryBoxSpineAnimation.state.SetAnimation(0, "loop", true);
						}
					}
						
                    // show fx.
                    CRenderElement lGiftFx1 = lBox.ChildWithTag((int)SCMysteryBoxFxTags.kGiftFxWithStarsOnVideoAd);
                    CRenderElement lGiftFx2 = lBox.ChildWithTag((int)SCMysteryBoxFxTags.kGiftFxWithMarshmallowsOnVideoAd);
                    // The two effects are mutually exclusive: fx1 shows when the reward type is
                    // None and fx2 when it is not. Hidden effects have their animations paused,
                    // and visible ones are resumed.
                    if(lGiftFx1 != null)
                    {
                        lGiftFx1.SetIsVisible(SCUserDetailsManager.Instance.GetMysteryRewardType() == (int)SCMysteryRewardType.eSCMysteryRewardTypeNone);
                        if(lGiftFx1.IsVisible())
                        {
                            lGiftFx1.ResumeAnimations();
                        }
                        else
                        {
                            lGiftFx1.PauseAnimations();
                        }
                    }
                    if(lGiftFx2 != null)
                    {
                        lGiftFx2.SetIsVisible(SCUserDetailsManager.Instance.GetMysteryRewardType() != (int)SCMysteryRewardType.eSCMysteryRewardTypeNone);
                        if(lGiftFx2.IsVisible())
                        {
                            lGiftFx2.ResumeAnimations();
                        }
                        else
                        {
                            lGiftFx2.PauseAnimations();
                        }
                    }
				}
			}
		}

        /**
         * Used To Create Delivery Guy after the Receptionist Explains the purpose of Delivery Guy
         * */
		private void CheckAndCreateDeliveryGuy()
		{
			// This runs only in the player's own scene, at or above the order-now unlock level,
			// and only when the game is not in local save mode.
			if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
			{
				uint lLevel = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
				int orderUnlockLevel = SCGameVariablesConfigManager.Instance().GetOrderNowUnlockLevel();
				if( lLevel >= orderUnlockLevel && !SCGameTimeManager.Instance().IsInLocalSave())
				{
					// This is done because we don't want to block the user if he has not seen the cut scen in the last happy hour - we need to complete all the cutscene delivery guy tutorial steps silently if the user has either ordered from last happy hour or has free orders left.
                    if (!SCTutorialManager.Instance().IsTutorialStepCompleted(141))
                    {
						if(SCUserDetailsManager.Instance.GetFreeServiceCount() > 0 || SCUserDetailsManager.Instance.GetOrderedItem() != 0)
						{
							// silently complete all the steps related to the delivery order tutorial cut scene.
                            for(int lLimit = 141;  lLimit <= 146; lLimit++)
							{
								// Steps 141 through 146, six steps in all, are recorded as
								// completed without showing them.
								SCTutorialManager.Instance().AddToCompletedTutorialsList((uint)lLimit);
							}
							
							// A delivery guy is spawned only when GetDeliveryGuy returns 0. Each
							// spawn updates its state and then calls UpdateCallBooth with false,
							// and this same sequence appears in three branches.
							if(SCDeliveryGuyManager.Instance.GetDeliveryGuy() == 0)
							{
								SCDeliveryGuyManager.Instance.SpawnNewDeliveryGuy();
								UpdateDeliveryGuyState();
								UpdateCallBooth(false);
							}
						}
                        else if (!SCDialogManager.Instance.IsShowingOrQueuedAnyDialog() && SCTutorialManager.Instance().IsTutorialStepCompleted(135))
                        {
							if(SCDeliveryGuyManager.Instance.GetDeliveryGuy() == 0)
							{
								SCDeliveryGuyManager.Instance.SpawnNewDeliveryGuy();
								UpdateDeliveryGuyState();
								UpdateCallBooth(false);
							}
							// Step 141 is shown only after dialogs have cleared and step 135 is
							// done, and it is shown after any needed spawn.
							SCTutorialManager.Instance().ShowTutorialStep(141);
                        }
						else
						{
							// When neither condition holds, the check reschedules itself every 2
							// seconds and keeps doing so until one of them holds.
							CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(
								new CSelector(CheckAndCreateDeliveryGuy),
								this,
								2.0f);
						}
					}
					else
					{
						if(SCDeliveryGuyManager.Instance.GetDeliveryGuy() == 0)
						{
							SCDeliveryGuyManager.Instance.SpawnNewDeliveryGuy();
							UpdateDeliveryGuyState();
							UpdateCallBooth(false);
						}
					}
				}
			}
		}
		
        /// <summary>
        /// Used preferably for academy levelling.
        /// </summary>
		public void CheckAndShowAcademyTutorial()
		{
			// Tutorial step 354 is shown once terrain group 24 is unlocked, unless that step is
			// already completed.
			if(SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(24) &&
			        !SCTutorialManager.Instance().IsTutorialStepCompleted(354))
			{
                SCTutorialManager.Instance().ShowTutorialStep(354);
			}
		}
		
		/// <summary>
		/// Mirrors the academy check, using terrain group 25 and tutorial step 364.
		/// </summary>
		public void CheckAndShowWorkshopTutorial()
		{
			if(SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(25) &&
			   !SCTutorialManager.Instance().IsTutorialStepCompleted(364))
			{
				SCTutorialManager.Instance().ShowTutorialStep(364);
			}
		}
		
		/// <summary>
		/// Pans only while terrain group 24 is constructed but not yet unlocked, with no completion
		/// callback and with false as the third argument.
		/// </summary>
		public void PanToAcademyBuildingIfYetToUnlock()
		{
			if(SCTerrainUnlockManager.Instance.IsTerrainConstructedAndYetToUnlock(24))
			{
				CPoint lCenterCoord = new CPoint(55.0f, 90.0f);
				MoveToPoint(lCenterCoord, null, false);
			}
		}
		
		public void PanToWorkshopBuildingIfYetToUnlock()
		{
			if(SCTerrainUnlockManager.Instance.IsTerrainConstructedAndYetToUnlock(25))
			{
				CPoint lCenterCoord = new CPoint(36.0f, 121.0f);
				MoveToPoint(lCenterCoord, null, false);
			}
		}
		
		/// <summary>
		/// Pans unconditionally to a fixed terrain point, with no callback.
		/// </summary>
		public void PanToChefChallengeBuilding()
		{

			CPoint lCenterCoord = new CPoint(78.0f, 72.0f);
			MoveToPoint(lCenterCoord, null, false);
		}

        /// <summary>
        /// Terrain group 33 creates truck index 0 and group 34 creates truck index 1; each is
        /// checked on its own. The wait boards are then updated whether or not either truck was
        /// created.
        /// </summary>
        public void CheckAndCreateCateringTruck()
        {
            if (SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(33))
            {
                SCCateringOrderManager.Instance.CreateACateringOrderTruckInTerrain(0);
            }

            if (SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(34))
            {
                SCCateringOrderManager.Instance.CreateACateringOrderTruckInTerrain(1);
            }

            UpdateCateringWaitBoard();
        }

        /// <summary>
        ///  Used to Show Catering sign on the door.
        /// </summary>
        private void CheckAndShowCateringBoard()
        {
            // Only the first object with entity id 10108 is changed. It is visible when the
            // player's level is at least the catering unlock level; for example, level 10 with an
            // unlock level of 12 hides it.
            List<SCGameObject> tCateringBoardList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10108);
            if (tCateringBoardList.Count > 0)
            {
                SCGameObject lBoard = tCateringBoardList[0];
                if(lBoard != null)
                {
                    int lLevel = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
                    int lUnlockLevel = SCGameVariablesConfigManager.Instance().GetCateringAreaUnlockLevel();
                    CRenderElement lRenderer = lBoard.GetRenderElementRef();
                    if (lLevel < lUnlockLevel)
                    {
                        lRenderer.SetIsVisible(false);
                    }
                    else
                    {
                        lRenderer.SetIsVisible(true);
                    }
                }
            }
        }

        public void UpdateCateringWaitBoard()
        {
            // For each board, the terrain group is taken from its tile position. Locked groups
            // hide the board; group 33 looks up trucks with entity id 10107 and group 34 looks up
            // id 10113.
            List<SCGameObject> tCateringWaitBoardList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10116);
            if (tCateringWaitBoardList.Count > 0)
            {
                foreach(SCGameObject lBoard in tCateringWaitBoardList)
                {
                    CPoint lBoardPosition = lBoard.GetTilePosition();
                    int lTerrainGroupId = SCTerrainUnlockManager.Instance.GetTerrainGroupID(lBoardPosition);
                    bool lIsTerrainUnlocked = SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(lTerrainGroupId);
                    CRenderElement lRenderer = lBoard.GetRenderElementRef();
                    List<SCGameObject> tCateringTruckList = new List<SCGameObject>();
                    if(!lIsTerrainUnlocked)
                    {
                        lBoard.HideObject();
                    }
                    else
                    {
                        if (lTerrainGroupId == 33)
                        {
                            tCateringTruckList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10107);
                        }
                        else if (lTerrainGroupId == 34)
                        {
                            tCateringTruckList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10113);
                        }
                        // When no truck is found, including for groups other than 33 and 34, the
                        // board is neither shown nor hidden and keeps its current state.
                        if(tCateringTruckList.Count > 0)
                        {
                            SCVehicle lVehicle = (SCVehicle)tCateringTruckList[0];
                            if(lVehicle != null)
                            {
                                // A board is hidden while its first truck is parked or following a
                                // path, and shown otherwise.
                                if (lVehicle.IsParkOn() || lVehicle.GetState() == (int)SCVehicleState.eSCVehicleStateFollowPath)
                                {
                                    lBoard.HideObject();
                                    continue;
                                }
                            }
                            lBoard.ShowObject();
                        }
                    }
                }
            }
        }
        

        public void CheckToCreateCommunityTruck()
        {
            CreateCommunityTruckOrBoard();
        }

        /// <summary>
        /// With terrain group 35 unlocked, a participant gets a truck and the board is hidden,
        /// while a non-participant gets only the board. With the group locked, the board is hidden.
        /// </summary>
        public void CreateCommunityTruckOrBoard()
        {
            if (SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(35))
            {
                if (SCCommunityEventManager.Instance().IsParticipatingInCommunityEvent())
                {
                    SCCommunityEventManager.Instance().CreateACommunityTruckInTerrain();
                    ShowCommunityBoard(false);
                }
                else
                {
                    ShowCommunityBoard(true);
                }
            }
            else
            {
                ShowCommunityBoard(false);
            }
        }

        /// <summary>
        /// Shows or hides every object with entity id 10179, and does nothing when there are none.
        /// </summary>
        public void ShowCommunityBoard(bool inState)
        {
            List<SCGameObject> tBoards = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10179);
            if(tBoards.Count > 0)
            {
                foreach(SCGameObject lBoard in tBoards)
                {
                    if (inState)
                    {
                        lBoard.ShowObject();
                    }
                    else
                    {
                        lBoard.HideObject();
                    }
                }
            }
        }

		/// <summary>
		/// All three state checks below use the single value read once here, so a state set inside
		/// one block is not seen by the later checks in the same call.
		/// </summary>
		public void UpdateDeliveryGuyState()
		{
			// If there is an Academy student in the Delivery Truck OR if Delivery Guy is in the Truck then remove the Academy Guy from the terrain
			if(SCAcademyManager.Instance().IsTraningCharacterWithEntityId(6022))
			{
				// When a training character with entity id 6022 exists, the academy's delivery guy
				// is hidden from the terrain.
				SCAcademyManager.Instance().ShouldShowDeliveryGuyInTerrain(false);
			}

			int lOrderNowState = SCUserDetailsManager.Instance.GetOrderNowState();

			//if going on break.
			if(lOrderNowState == (int)OrderNowState.eOrderNowStateShortBreak || lOrderNowState == (int)OrderNowState.eOrderNowStateNormalBreak)
			{
				// Both break states are turned into NormalBreak, but only while the delivery guy
				// is not riding; while riding, the state and position are left unchanged.
				if(!SCDeliveryGuyManager.Instance.IsRiding())
				{
					SCUserDetailsManager.Instance.SetOrderNowState ((int)OrderNowState.eOrderNowStateNormalBreak);
					//move the person to desk.
					MoveDeliveryGuyToBoothAfterBreak();
				}
			}
			//if user orders an item.
			if(lOrderNowState == (int)OrderNowState.eOrderNowStateOrderPlaced)
			{
				int orderedItemID = SCUserDetailsManager.Instance.GetOrderedItem();

				bool shouldFetchOrderedItemFromServer = SCGameVariablesConfigManager.Instance().ShouldFetchOrderedItemFromServer();
				// With server fetching on, the ordered item is requested by its id. Otherwise the
				// order info is cleared, empty slots are filled, and the delivery guy is sent to
				// the booth through the game scene.
				if(shouldFetchOrderedItemFromServer)
				{
					SCOrderNowManager.Instance.OrderItemWithId(orderedItemID);
				}
				else
				{
					SCOrderNowManager.Instance.RemoveOrderItemInfo();
					SCOrderNowManager.Instance.FillEmptySlots();
					SCUserInterfaceManager.Instance().GetGameScene().MoveDeliveryGuyToBoothForDelivery();
				}
			}
			// Once the delivery guy has picked up items and walking back. User should opt out of this mode by now.
			if(lOrderNowState == (int)OrderNowState.eOrderNowStateOrderDelivered)
			{
				// The delivered state is processed only once the delivery guy is no longer riding,
				// and it then moves him to the booth.
				if(!SCDeliveryGuyManager.Instance.IsRiding())
				{
					SCDeliveryGuyManager.Instance.UpdateForItemDeliveredState();
					MoveDeliveryGuyToBoothForDelivery();
				}
			}
		}
    }
}
