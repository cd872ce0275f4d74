/*
 * Tutorial callbacks that scenes call when they open, when a button is tapped, or when a dish is
 * cooked. Each method reads the active flag and current step number from the SCTutorialManager
 * singleton. Depending on the step, it completes the step, shows or records another step, or
 * returns a bool that tells the calling scene whether to handle or cancel the tap. Steps often
 * chain across methods: the same step numbers show up in a scene's setup, its tap check and its
 * tap completion. The class fields tutNum53Counter, tutNum54Counter, tutNum55Counter and
 * mIdleTapCount carry tap counts between calls, and mGardnerID names the gardener object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StarChef
{
	public partial class SCStarChefTutorials
	{		
		/// <summary>
		/// Returns false unless a case below opts in, so any tag or step not listed is refused.
		/// When no tutorial is active, the result is true only for tag 6 at level 4 or lower while
		/// neither step 49 nor step 93 is completed.
		/// </summary>
		public bool BackyardItemsStoreButtonTappedCallback(uint inButtonTag)
		{
			bool lShouldHandleInput = false;
			if (SCTutorialManager.Instance ().GetIsTutorialActive ()) {
				uint lCurrentTutorialStepNumber = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				switch(inButtonTag) {
				case 1:
					// Both checks below can fire in the same call. With 0 seeded objects and
					// exactly 1 free selected soil object, the gardener is paused, then unpaused
					// again, and step 51 completes.
					if (lCurrentTutorialStepNumber == 51) {
						int lSoilItemCount = SCBackYardManager.Instance.GetFreeSelectedSoilObjectCount();
						if(SCBackYardManager.Instance.GetSeededObjectCount() == 0) {						
							// The object found by mGardnerID must be an SCCharacterObject whose
							// current state is an SCGardenerState; otherwise the casts throw
							// InvalidCastException.
							SCCharacterObject gardner= (SCCharacterObject) SCGameObjectManager.Instance.GetGameObjectFromId(mGardnerID);
							((SCGardenerState)gardner.GetStateMachine().GetCurrentState()).SetIsGradnerPaused(true);
						}
						if(lSoilItemCount == 1) {							
							SCCharacterObject gardner = (SCCharacterObject) SCGameObjectManager.Instance.GetGameObjectFromId(mGardnerID);
							((SCGardenerState)gardner.GetStateMachine().GetCurrentState()).SetIsGradnerPaused(false);
							SCTutorialManager.Instance().TutorialStepCompleted();
						}
					}
					break;
				case 2:
					//If Gardner has already placed a seed,hide tutorial
					if (lCurrentTutorialStepNumber == 52 && SCBackYardManager.Instance.GetSeededObjectCount () == 1) {
						SCTutorialManager.Instance().TutorialStepCompleted();
					}
					break;
				case 3:
					if (lCurrentTutorialStepNumber == 53) {						
						List<SCGameObject> lFrameObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType (SCGameEntityTypes.eSCGameEntityTypeFarmItems, 1);
						// Starts true and is cleared as soon as any frame's first sub-object is in
						// a state below its entity's harvest state. Frames with no sub-objects are
						// skipped, and an empty list leaves it true, so the step completes.
						bool isAtLeastOneCropReadyToHarvest = true;
						for (int i=0; i<lFrameObjects.Count; i++) {
							// After the flag is cleared, the && check short-circuits and the
							// remaining frames are not inspected.
							if (isAtLeastOneCropReadyToHarvest && lFrameObjects [i].GetSubObjects ().Count > 0) {
								SCGameObject lQuadObjectRef = SCGameObjectManager.Instance.GetGameObjectFromId (lFrameObjects [i].GetSubObjects () [0]);
								if (lQuadObjectRef != null) {
									SCGameEntity lQuadEntityRef = lQuadObjectRef.GetGameEntityRef ();
									if (lQuadEntityRef != null && (int)lQuadObjectRef.GetObjectState () < lQuadEntityRef.GetHarvestState ()) {
										isAtLeastOneCropReadyToHarvest = false;
									}
								}
							}
						}
                        // The step completes on the third tap at the latest: the counter goes 0,
                        // then 1, then 2, and the tap that finds it at 2 completes the step and
                        // resets it.
                        if (tutNum53Counter == 2 || isAtLeastOneCropReadyToHarvest)
						{
							SCTutorialManager.Instance().TutorialStepCompleted();
                            tutNum53Counter = 0;
                        }
						else{							
							List<SCGameObject> lSortedFrameObjects = new List<SCGameObject>();
							// A do-while body always runs at least once, so without this guard an
							// empty list would index element 0 and throw.
							if (lFrameObjects.Count > 0){
								int i = 0;
								do
								{
									int smallestX = (int)lFrameObjects[i].GetTilePosition().x;
									int targetID = i;
									for (int j = i + 1; j < lFrameObjects.Count; j++)
									{
										if (smallestX > lFrameObjects[j].GetTilePosition().x)
										{
											smallestX = (int)lFrameObjects[j].GetTilePosition().x;
											targetID = j;
										}
									}
									lSortedFrameObjects.Add(lFrameObjects[targetID]);
									
									i++;
								}
								while(i<lFrameObjects.Count);
							}
                            // Counts this failed attempt before highlighting a crop. This is the
                            // count the completion check above compares with 2.
                            tutNum53Counter++;
							// ActivateObject runs on each frame in turn until the first frame
							// whose crop is still below harvest state and not in the
							// collect-product design state. That frame gets camera focus, follow
							// and the crop status UI, and the break stops activation of any later
							// frames.
							for(int i=0; i<lSortedFrameObjects.Count; i++) {
								ActivateObject(lSortedFrameObjects[i].GetObjectID());
								if (lSortedFrameObjects [i].GetSubObjects ().Count > 0) {
									SCGameObject lQuadObjectRef = SCGameObjectManager.Instance.GetGameObjectFromId (lSortedFrameObjects [i].GetSubObjects () [0]);
									if (lQuadObjectRef != null) {
										SCGameEntity lQuadEntityRef = lQuadObjectRef.GetGameEntityRef ();
										if (lQuadEntityRef != null && (int)lQuadObjectRef.GetObjectState () < lQuadEntityRef.GetHarvestState () && lQuadObjectRef.GetObjectDesignState() != SCGameObjectDesignStates.eSCGameObjectStateCollectProduct) {
											FocusCameraOnObject (lSortedFrameObjects [i].GetObjectID ());
											SCUserInterfaceManager.Instance ().GetGameScene ().SetFollowObjectWithID (lSortedFrameObjects [i].GetObjectID ());
											SCUserInterfaceManager.Instance().ShowCropStatusUIWithID (lSortedFrameObjects [i].GetSubObjects () [0]);
											// The status dialog is looked up under the id 15019.
											// It is moved only when it exists and its GameObject
											// is active.
											CropStatusScene lDialogScene = SceneHandler.Instance().GetDialogScene<CropStatusScene>(15019);
											if(lDialogScene != null && lDialogScene.gameObject.activeSelf) {
												SCGameEntity lCrop = lSortedFrameObjects [i].GetGameEntityRef();
												Neuron.CSize lSize = ((SCTiledGameEntity)lCrop).GetDimension();
												// The dialog is shifted by ten times the entity's
												// tiled width and three times its height. For a 2 by
												// 3 entity that adds 20 to x and 9 to y of its local
												// position. The entity must be an SCTiledGameEntity
												// for the cast to succeed.
												Neuron.CPoint offset = Neuron.CGeometry.CPointMake(lSize.width * 10.0f, lSize.height * 3.0f);
												Vector3 pos = lDialogScene.gameObject.transform.localPosition; 
												pos.x += offset.x;
												pos.y += offset.y;
												lDialogScene.gameObject.transform.localPosition = pos;
											}
											break;
										}
									}
								}							
							}
						}
					}
					break;
				case 4:	
					// Ends the weeds hint when the tap counter reaches 2, at least 4 of ingredient
					// 4003 are held, or at most one object of entity 4003 remains. This case calls
					// HideTutorial rather than completing a step, and it also removes the swipe
					// animation.
					if (lCurrentTutorialStepNumber == 54 || lCurrentTutorialStepNumber == 53) {						
						int lWeedsCount = SCGameStateManager.Instance.GetAvailableIngredientCountForIngredient (4003);
						int lWeedsObjectCount = SCGameObjectManager.Instance.GetGameObjectsOfEntityId (4003).Count;
                        if (tutNum54Counter == 2 || lWeedsCount >= 4 || lWeedsObjectCount <= 1)
                        {
							SCTutorialManager.Instance().HideTutorial();
							SCUserInterfaceManager.Instance().GetGameScene ().RemoveSoilPlotSwipeAnimation ();
                            tutNum54Counter = 0;
                        }
						else{
							// Each tap that doesn't meet the exit test moves tutNum54Counter one
							// step toward the forced exit at 2.
							tutNum54Counter++;
						}
					}
					else if (lCurrentTutorialStepNumber == 49 || lCurrentTutorialStepNumber == 52 || lCurrentTutorialStepNumber == 51 || (lCurrentTutorialStepNumber > 54 && lCurrentTutorialStepNumber <= 60))
					{
						// Tag 4 is let through at steps 49, 51, 52 and 55 to 60. At any other step
						// it returns false.
						lShouldHandleInput = true;
					}
					break;
				case 5:					
					// Uses the same ingredient and entity id, 4003, and the same counter rule as
					// tag 4, but completes the step instead of hiding it.
					if (lCurrentTutorialStepNumber == 54 || lCurrentTutorialStepNumber == 53) {						
						int lFertilizerCount = SCGameStateManager.Instance.GetAvailableIngredientCountForIngredient (4003);
						int lFertilizerObjectCount = SCGameObjectManager.Instance.GetGameObjectsOfEntityId (4003).Count;
                        if (tutNum55Counter == 2 || lFertilizerCount >= 4 || lFertilizerObjectCount < 0)
                        {
							SCTutorialManager.Instance().TutorialStepCompleted();
							if(lCurrentTutorialStepNumber == 53)
							{
								// At step 53, completion is called a second time for this one tap.
								SCTutorialManager.Instance().TutorialStepCompleted();
							}
                            tutNum55Counter = 0;
                        }
						else{
							tutNum55Counter++;
						}
					}
					else if (lCurrentTutorialStepNumber > 54 && lCurrentTutorialStepNumber <= 60)
					{
						lShouldHandleInput = true;
					}
					break;
				case 6:
					// Tag 6 passes before step 49, at steps 280 to 287, and at steps 53 to 60.
					// Steps 49 to 52 and every other range are refused.
					if (lCurrentTutorialStepNumber < 49  || ((lCurrentTutorialStepNumber >= 280 && lCurrentTutorialStepNumber <= 287) ||
						(lCurrentTutorialStepNumber >= 53 && lCurrentTutorialStepNumber <= 60)))
					{
						lShouldHandleInput = true;
					}
					break;
				case 7:
					// Tag 7 is refused only at step 53. The break inside the if leaves the switch
					// with the result still false.
					if (lCurrentTutorialStepNumber == 53)
					{
						break;						
					}
					else
					{
						lShouldHandleInput = true;			
					}
					break;
				default:
					break;
				}
			} else {
				int lCurrentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber ();
				// The level is read only on this branch, and only tag 6 is checked here.
				if (inButtonTag == 6 &&  lCurrentLevelNumber <= 4 && !SCTutorialManager.Instance ().IsTutorialStepCompleted (49) && 
					!SCTutorialManager.Instance ().IsTutorialStepCompleted (93)) {
					lShouldHandleInput = true;	
				}
			}
			return lShouldHandleInput;
		}

		/// <summary>
		/// Returns false only when the current step is 53. The active flag is not consulted, so a
		/// stored step number of 53 blocks hiding even while no tutorial is running.
		/// </summary>
		public bool CanHideCropStatusScene()
		{
			bool lFlag = true;
			uint lCurrentTutorialStepNumber = SCTutorialManager.Instance().GetCurrentTutorialNumber();
			lFlag = !(lCurrentTutorialStepNumber == 53);
			return lFlag;
		}

        /// <summary>
        /// At step 1101 (only under schema type 2) or at step 34, highlights the buy button of the
        /// table-set dialog 15014. Nothing happens if that dialog isn't found.
        /// </summary>
        public void TableSetSceneSetupCallback(object inScene)
		{
			if(SCTutorialManager.Instance().GetIsTutorialActive()) {				
				switch(SCTutorialManager.Instance().GetCurrentTutorialNumber()) {
				case 1101:
					if(SCUtilities.IsTutorialSchemaType2()) {
						TableSetScene lScene = SceneHandler.Instance().GetDialogScene<TableSetScene>(15014);
						if(lScene != null) {
							// Both cases pass the same highlight arguments, so steps 1101 and 34
							// show the same highlight.
							HighlightUIElement(lScene.mSceneBuyButton.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, true, 15014, 4988, 5221, 0); 
						}
					}
					break;
				case 34:
					TableSetScene lScene1 = SceneHandler.Instance().GetDialogScene<TableSetScene>(15014);
					if(lScene1 != null) {
						HighlightUIElement(lScene1.mSceneBuyButton.gameObject, SCTutHighlightTypes.eSCTutUIElementAnimationHighlight, true, 15014, 4988, 5221, 0); 
					}
					break;
				default:
					break;
				}
			}
		}

		/// <summary>
		/// Completes step 1101 only under schema type 2. Other steps, and step 1101 under another
		/// schema, are ignored.
		/// </summary>
		public void TableSetSceneBuyTableCallback()
		{
			if(SCTutorialManager.Instance().GetIsTutorialActive()) {
				switch(SCTutorialManager.Instance().GetCurrentTutorialNumber()) {
				case 1101:
					if(SCUtilities.IsTutorialSchemaType2()) {
						SCTutorialManager.Instance().TutorialStepCompleted();
					}
					break;
				default:
					break;
				}
			}
		}


		/// <summary>
		/// Always returns false. The active branch is empty, so menu step 65 is shown only when no
		/// tutorial is active, step 60 is done and step 65 isn't.
		/// </summary>
		public bool MenuSceneInitializedCallback()
		{
			bool result = false; 
			if(SCTutorialManager.Instance().GetIsTutorialActive()) 
			{
				
			} 
			else if(SCTutorialManager.Instance().IsTutorialStepCompleted(60) && !SCTutorialManager.Instance().IsTutorialStepCompleted(65)) 
			{
				SCTutorialManager.Instance().ShowTutorialStep(65);
			}
			return result;
		}
		
		/// <summary>
		/// Uses the same condition as MenuSceneInitializedCallback and also shows step 65, but
		/// returns true when it does, so the caller can tell that a tutorial was started.
		/// </summary>
		public bool WillShowMenuSceneTutorial()
		{
			bool result = false; 
			if(SCTutorialManager.Instance().GetIsTutorialActive()) {
				
			} 
			else if (SCTutorialManager.Instance().IsTutorialStepCompleted(60) && !SCTutorialManager.Instance().IsTutorialStepCompleted(65)) {
				result = true;
				SCTutorialManager.Instance().ShowTutorialStep(65);
			}
			return result;
		}
		
		/// <summary>
		/// Under config 4, step 201 is shown unless step 134 is already done; in that case 201 is
		/// recorded as completed without being shown. Other configs show step 192 unless recipe
		/// 7019 is already in the cooked-once list, in which case both 192 and 191 are recorded as
		/// completed.
		/// </summary>
		public void ShowFrenchOnionSoupCookedTutorial()
		{
			if(SCGameConfigManager.Instance().GetConfigId() == 4) {
				if(!SCTutorialManager.Instance().IsTutorialStepCompleted(201)) {
					if(!SCTutorialManager.Instance().IsTutorialStepCompleted(134)) {
						SCTutorialManager.Instance().ShowTutorialStep(201);
						} else {
						SCTutorialManager.Instance().AddToCompletedTutorialsList(201); 
					}			
				}
			} else {
				if(!SCTutorialManager.Instance().IsTutorialStepCompleted(192)) {
					List<int> lCookedOnceList = SCGameStateManager.Instance.GetCookedOnceRecipes();
					if(!lCookedOnceList.Contains(7019)) {
						SCTutorialManager.Instance().ShowTutorialStep(192);
					} else {
						SCTutorialManager.Instance().AddToCompletedTutorialsList(192);
						SCTutorialManager.Instance().AddToCompletedTutorialsList(191);
					}
				}	
			}
		}

		/// <summary>
		/// Under config 4, step 302 is shown whenever it is not completed. Other configs use the
		/// same 201 and 134 rule that ShowFrenchOnionSoupCookedTutorial uses under config 4.
		/// </summary>
		public void ShowBBQChickenCookedTutorial()
		{
			if(SCGameConfigManager.Instance().GetConfigId() == 4) {
				if(!SCTutorialManager.Instance().IsTutorialStepCompleted(302)) {
						SCTutorialManager.Instance().ShowTutorialStep(302);
				}
			} else {
				if(!SCTutorialManager.Instance().IsTutorialStepCompleted(201)) {
					if(!SCTutorialManager.Instance().IsTutorialStepCompleted(134)) {
						SCTutorialManager.Instance().ShowTutorialStep(201); 
						} else {
						SCTutorialManager.Instance().AddToCompletedTutorialsList(201); 	
					} 
				}
			}
		}

		/// <summary>
		/// Acts only under config 4, where it shows step 192 if that step isn't completed. Every
		/// other config does nothing.
		/// </summary>
		public void ShowSaladStationPotatoSaladCookedTutorial()
		{
			if(SCGameConfigManager.Instance().GetConfigId() == 4) {
				if(!SCTutorialManager.Instance().IsTutorialStepCompleted(192)) {
					SCTutorialManager.Instance().ShowTutorialStep(192);
				}
			}
        }

		/// <summary>
		/// True at steps 65 and 66, the same steps IsShowingMenuStandTut reports.
		/// </summary>
		public bool MenuSceneShouldHideCloseButton()
		{
			bool shouldHide = false;
			if(SCTutorialManager.Instance().GetIsTutorialActive()) {				
				switch(SCTutorialManager.Instance().GetCurrentTutorialNumber()) {
				case 65:
				case 66:
					shouldHide = true;
					break;
				default:
					break;
				}
			}
			return shouldHide;
		}

		/// <summary>
		/// Always returns false, so the tap is never cancelled. At steps 65 and 66, only tag 2
		/// completes the step.
		/// </summary>
		public bool HandleMenuButtonTappedCallback(uint inButtonTag)
		{
			bool shouldCancel = false;
			if(SCTutorialManager.Instance().GetIsTutorialActive()) {		
				switch(SCTutorialManager.Instance().GetCurrentTutorialNumber()) {
				case 65:
				case 66:
					if(inButtonTag == 2) {
						SCTutorialManager.Instance().TutorialStepCompleted();
					}
					break;
				default:
					break;
				}
			}
			return shouldCancel;
		}

		public void MenuStandTappedCallback()
		{
			if(SCTutorialManager.Instance().GetIsTutorialActive()) {				
				switch(SCTutorialManager.Instance().GetCurrentTutorialNumber()) {
				case 65:
					// Restores the active state before completing step 65, so the restore happens
					// while step 65 is still current.
					RestoreActiveState(true);
					SCTutorialManager.Instance().TutorialStepCompleted();
					break;
				default:
					break;
				}
			}
		}

		public bool IsShowingMenuStandTut()
		{
			bool result = false;
			if(SCTutorialManager.Instance().GetIsTutorialActive()) {				
				switch(SCTutorialManager.Instance().GetCurrentTutorialNumber()) {
					case 65:
					case 66:
					// Steps 65 and 66 fall through to the same result.
					result = true;
					break;
				default:
					break;
				}
			}
			return result;
		}

		public void VideoAdTVTappedCallback()
		{
			if(SCTutorialManager.Instance().GetIsTutorialActive()) {				
				switch(SCTutorialManager.Instance().GetCurrentTutorialNumber()) {
				case 232:
				case 233:
					// Either of steps 232 and 233 completes on a TV tap.
					SCTutorialManager.Instance().TutorialStepCompleted();
					break;
				default:
					break;
				}
			}
		}
		
		public void OfferWallTappedCallback()
		{
			if(SCTutorialManager.Instance().GetIsTutorialActive()) {				
				switch(SCTutorialManager.Instance().GetCurrentTutorialNumber()) {
					case 242:
					// Only step 242 completes on this tap.
					SCTutorialManager.Instance().TutorialStepCompleted();
					break;
				default:
					break;
				}
			}
		}
		
		public void LevelUpShowDialogCallback()
		{
		}
		
		/// <summary>
		/// Steps 9700 to 9702 each complete on a tap. At step 9703 the completion is followed by
		/// storing 0 under the PlayerPrefs key shd_vip_tut.
		/// </summary>
		public void VIPLoungeCallBack()
		{
			if(SCTutorialManager.Instance().GetIsTutorialActive()) {				
				switch(SCTutorialManager.Instance().GetCurrentTutorialNumber()) {
				case 9700:
				case 9701:
				case 9702:
					SCTutorialManager.Instance().TutorialStepCompleted();
					break;
				case 9703:
					SCTutorialManager.Instance().TutorialStepCompleted();
					PlayerPrefs.SetInt("shd_vip_tut", 0);
					break;
				default:
					break;
				}
			}
		}

		public void AcademyBuildingTapCallback()
		{
			if(SCTutorialManager.Instance().GetIsTutorialActive()) {				
				switch(SCTutorialManager.Instance().GetCurrentTutorialNumber()) {
				case 352:
					// Only step 352 completes on a building tap.
					SCTutorialManager.Instance().TutorialStepCompleted();
					break;
				default:
					break;
				}
			}
		}

		/// <summary>
		/// Defaults to allowing the tap. Ids 1 and 2 are blocked at steps 353 to 355. Id 3 is
		/// blocked at steps 353 and 354 only when inIndex is above 0, so index 0 still works, and
		/// at step 355 it is blocked for every index.
		/// </summary>
		public bool AcademyUICanHandleTap(int inId, int inIndex = 0)
		{
			bool lResult = true;
			if(SCTutorialManager.Instance().GetIsTutorialActive()) {
				uint lCurrentTutorialStepNumber = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				switch(inId) {
				case 1:
				case 2:
					if(lCurrentTutorialStepNumber == 353 ||  lCurrentTutorialStepNumber == 354 ||  lCurrentTutorialStepNumber == 355) {
						lResult = false;
					}
					break;
				case 3:
					if(lCurrentTutorialStepNumber == 354 || lCurrentTutorialStepNumber == 353) {
						if(inIndex > 0) {
							lResult = false;
						}
					}
					if(lCurrentTutorialStepNumber == 355) {
						lResult = false;
					}
					break;
				default:
					break;
				}
			}
			return lResult;
		}
		
		/// <summary>
		/// Each step waits for one id: 353 for id 4, 354 for id 5, 355 for id 6. Any other id at
		/// those steps leaves the step unchanged.
		/// </summary>
		public void AcademyUITapCallback(int inId)
		{
			if(SCTutorialManager.Instance().GetIsTutorialActive()) {				
				switch(SCTutorialManager.Instance().GetCurrentTutorialNumber()) {
				case 353:
					if(inId == 4) {
						SCTutorialManager.Instance().TutorialStepCompleted();
					}
					break;
				case 354:
					if(inId == 5) {
						SCTutorialManager.Instance().TutorialStepCompleted();
					}
					break;
				case 355:
					if(inId == 6) {
						SCTutorialManager.Instance().TutorialStepCompleted();
					}
					break;
				default:
					break;
				}
			}
		}

		/// <summary>
		/// Covers step 352, which is completed by AcademyBuildingTapCallback, and steps 353 to 355,
		/// which AcademyUITapCallback advances.
		/// </summary>
		public bool IsAcademyUITutorialActive()
		{
			bool isActive = false;
			if(SCTutorialManager.Instance().GetIsTutorialActive()) {			
				switch(SCTutorialManager.Instance().GetCurrentTutorialNumber()) {
				case 352:
				case 353:
				case 354:
				case 355:
					isActive = true;
					break;
				default:
					break;
				}
			}
			return isActive;
		}
		
		public void WorkshopBuildingTapCallback()
		{
			if(SCTutorialManager.Instance().GetIsTutorialActive()) {				
				switch(SCTutorialManager.Instance().GetCurrentTutorialNumber()) {
				case 362:
					// Only step 362 completes on a workshop building tap.
					SCTutorialManager.Instance().TutorialStepCompleted();
					break;
				default:
					break;
				}
			}
		}
		
		/// <summary>
		/// Same rules as AcademyUICanHandleTap with every step number raised by 10, so ids 1 and 2
		/// are blocked at steps 363 to 365 and id 3 follows the same index rule.
		/// </summary>
		public bool WorkshopUICanHandleTap(int inId, int inIndex = 0)
		{
			bool lResult = true;
			if(SCTutorialManager.Instance().GetIsTutorialActive()) {
				uint lCurrentTutorialStepNumber = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				switch(inId) {
				case 1:
				case 2:
					if(lCurrentTutorialStepNumber == 363 ||  lCurrentTutorialStepNumber == 364 ||  lCurrentTutorialStepNumber == 365) {
						lResult = false;
					}
					break;
				case 3:
					if(lCurrentTutorialStepNumber == 364 || lCurrentTutorialStepNumber == 363) {
						if(inIndex > 0) {
							lResult = false;
						}
					}
					if(lCurrentTutorialStepNumber == 365) {
						lResult = false;
					}
					break;
				default:
					break;
				}
			}
			return lResult;
		}
		
		/// <summary>
		/// Step 363 waits for id 4, 364 for id 5 and 365 for id 6, following the academy pattern
		/// ten steps higher.
		/// </summary>
		public void WorkshopUITapCallback(int inId)
		{
			if(SCTutorialManager.Instance().GetIsTutorialActive()) {				
				switch(SCTutorialManager.Instance().GetCurrentTutorialNumber()) {
				case 363:
					if(inId == 4) {
						SCTutorialManager.Instance().TutorialStepCompleted();
					}
					break;
				case 364:
					if(inId == 5) {
						SCTutorialManager.Instance().TutorialStepCompleted();
					}
					break;
				case 365:
					if(inId == 6) {
						SCTutorialManager.Instance().TutorialStepCompleted();
					}
					break;
				default:
					break;
				}
			}
		}
		
		/// <summary>
		/// True for steps 362 to 365, the range the two workshop callbacks above handle.
		/// </summary>
		public bool IsWorkshopUITutorialActive()
		{
			bool isActive = false;
			if(SCTutorialManager.Instance().GetIsTutorialActive()) {			
				switch(SCTutorialManager.Instance().GetCurrentTutorialNumber()) {
				case 362:
				case 363:
				case 364:
				case 365:
					isActive = true;
					break;
				default:
					break;
				}
			}
			return isActive;
		}		
		
		/// <summary>
		/// Always returns false. While a tutorial is active, steps 10, 30, 39, 279 and 286 complete
		/// when the dialog is closed.
		/// </summary>
		public bool LevelUpCloseTappedCallback() {
			bool lShouldCancel = false;
			if(SCTutorialManager.Instance().GetIsTutorialActive()) {				
				switch(SCTutorialManager.Instance().GetCurrentTutorialNumber()) {
				case 10:
				case 30:
				case 39:
				case 279:
				case 286:
					SCTutorialManager.Instance().TutorialStepCompleted();
					break;
				default:
					break;
				}
			}
			else {
				// The two level checks are independent. At level 5 with neither step done,
				// ShowTutorialStep is called for 35 and then for 93 in the same call.
				if(!SCTutorialManager.Instance().IsTutorialStepCompleted(35) && SCUserDetailsManager.Instance.GetCurrentLevelNumber() >= 3)
				{
					SCTutorialManager.Instance ().ShowTutorialStep (35);
				}
				if(!SCTutorialManager.Instance().IsTutorialStepCompleted(93) && SCUserDetailsManager.Instance.GetCurrentLevelNumber() >= 5)
				{
					SCTutorialManager.Instance ().ShowTutorialStep (93);
				}				
			}
			// Runs whether or not a tutorial is active. At level 5 it adds one of ingredient 5014
			// only when none is held, so a count of 0 becomes 1 and a count of 2 stays 2.
			uint lCurrentLevelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			if(lCurrentLevelNumber == 5) {
				if(SCGameStateManager.Instance.GetAvailableIngredientCountForIngredient(5014) == 0) {
					SCGameStateManager.Instance.AddAvailableIngredient(5014, 1);
				}
			}
			return lShouldCancel;
		}
		
		/// <summary>
		/// Returns true to cancel the tap. Tags not listed below, and every tag while no tutorial
		/// is active except the check at the end, return false.
		/// </summary>
		public bool UserInterfaceSceneButtonTappedCallback(uint inButtonTag)
		{
			bool lShouldCancelOperation = false;
			if(SCTutorialManager.Instance().GetIsTutorialActive()) 
			{
				uint lCurrentTutorialStepNumber = SCTutorialManager.Instance().GetCurrentTutorialNumber();
				switch(inButtonTag) 
				{
				case 5010: 
					// Tag 5010 is cancelled at every step except 32, where it completes the step
					// instead. The else-if test is always true whenever it is reached.
					if(lCurrentTutorialStepNumber != 32)
					{
						lShouldCancelOperation = true;
					}
					else if (lCurrentTutorialStepNumber == 32) 
					{
						SCTutorialManager.Instance().TutorialStepCompleted();
					}
					break;
				case 5011:
				case 5012:
				case 5015:
				case 5016:
				case 2003:
				case 13012:
					// These tags are cancelled at every step while a tutorial is active.
					lShouldCancelOperation = true;
					break;
				case 5066:
					// Tag 5066 unlocks from step 53 on, and tag 5013 below unlocks from step 49
					// on.
					if(lCurrentTutorialStepNumber < 53)
					{
						lShouldCancelOperation = true;
					}
					break;
				case 5013:
					if(lCurrentTutorialStepNumber < 49)
					{
						lShouldCancelOperation = true;
					}
					break;
				case 5014:
					if(lCurrentTutorialStepNumber == 33) 
					{
						SCTutorialManager.Instance().TutorialStepCompleted();
					}
					break;
				case 5068:
				case 5069:
					lShouldCancelOperation = true;
					break;
				case 5151:
					// Tag 5151 is cancelled only at steps 16, 17, 45 and 46.
					if(lCurrentTutorialStepNumber == 16 || lCurrentTutorialStepNumber == 17 || lCurrentTutorialStepNumber == 45 || lCurrentTutorialStepNumber == 46) 
					{
						lShouldCancelOperation = true;
					}
					break;
				case 5222:
					// These are the steps where TableSetSceneSetupCallback highlights the buy
					// button, so tag 5222 is blocked while that highlight is up.
					if(lCurrentTutorialStepNumber == 34 || (SCUtilities.IsTutorialSchemaType2() && lCurrentTutorialStepNumber == 1101)) 
					{
						lShouldCancelOperation = true;
					}
					break;
				case 5649:
					// Only steps 81, 89 and 251 let tag 5649 through, and they complete it. At
					// every other step the tap is cancelled.
					if(lCurrentTutorialStepNumber == 81 || lCurrentTutorialStepNumber == 89 || lCurrentTutorialStepNumber == 251)
					{
						SCTutorialManager.Instance().TutorialStepCompleted();
					}
					else
					{
						lShouldCancelOperation = true;
					}
					break;
				case 2005:
					// Step 183 completes. Otherwise, at level 5 the tap is cancelled below step 93
					// and at steps 1002 to 1005. At any level it is cancelled at steps 367 and
					// 368.
					int lCurrentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
					if(lCurrentTutorialStepNumber == 183)
					{
						SCTutorialManager.Instance().TutorialStepCompleted();
					}
					else
					{
						if(lCurrentLevelNumber == 5)
						{
							if(lCurrentTutorialStepNumber < 93 || (lCurrentTutorialStepNumber >= 1002 && lCurrentTutorialStepNumber <= 1005))
							{
								lShouldCancelOperation = true;
							}
						}
						if(lCurrentTutorialStepNumber == 367 || lCurrentTutorialStepNumber == 368)
						{
							lShouldCancelOperation = true;
						}
					}
					break;
				case 2004:
					// At step 367, completion is called twice for one tap. At step 368 it is
					// called once.
					if(lCurrentTutorialStepNumber == 367) {
						SCTutorialManager.Instance().TutorialStepCompleted();
						SCTutorialManager.Instance().TutorialStepCompleted();
					}
					else if(lCurrentTutorialStepNumber == 368) {
						SCTutorialManager.Instance().TutorialStepCompleted();
					}
					break;
				case 2077:
					// Steps 256 to 258 cancel and step 87 completes. Any other step below 87
					// cancels, and higher steps pass.
					if(lCurrentTutorialStepNumber == 256 || lCurrentTutorialStepNumber == 257 || lCurrentTutorialStepNumber == 258)
					{
						lShouldCancelOperation = true;
					}
					else if(lCurrentTutorialStepNumber == 87)
					{
						SCTutorialManager.Instance().TutorialStepCompleted();
					}
					else if(lCurrentTutorialStepNumber < 87)
					{
						lShouldCancelOperation = true;
					}
					break;
				case 10530:
				case 10630:
					// These two tags are blocked only during steps 256 to 258, the same range tag
					// 2077 blocks.
					if(lCurrentTutorialStepNumber == 256 || lCurrentTutorialStepNumber == 257 || lCurrentTutorialStepNumber == 258)
					{
						lShouldCancelOperation = true;
					}
					break;
				case 5686:
				case 5687:
				case 5694:
					// The allowed pairs are step 112 with 5687, step 113 with 5686, and step 114
					// with either 5694 or 5687; they pass without completing. Step 119 with 5687
					// completes. Everything else cancels, for example tag 5686 at step 114.
					if((lCurrentTutorialStepNumber == 112 && inButtonTag == 5687) || (lCurrentTutorialStepNumber == 113 && inButtonTag == 5686) ||
						(lCurrentTutorialStepNumber == 114 && inButtonTag == 5694) || (lCurrentTutorialStepNumber == 114 && inButtonTag == 5687))
					{
						lShouldCancelOperation = false;
					}
					else if(lCurrentTutorialStepNumber == 119 && inButtonTag == 5687)
					{
						SCTutorialManager.Instance().TutorialStepCompleted();
					}
					else
					{
						lShouldCancelOperation = true;
					}
					break;
				case 5918:
				case 5919:
					// Either tag completes step 1002. At other steps it passes unchanged.
					if(lCurrentTutorialStepNumber == 1002) {
						SCTutorialManager.Instance().TutorialStepCompleted();
					}
					break;
				case 5498:
					// Tag 5498 is blocked at steps 25, 26 and 283, and, under schema type 2 only,
					// at steps 1122 and 1123.
					if(lCurrentTutorialStepNumber == 25 || lCurrentTutorialStepNumber == 26 || lCurrentTutorialStepNumber == 283 ||
						(SCUtilities.IsTutorialSchemaType2() && (lCurrentTutorialStepNumber == 1122 || lCurrentTutorialStepNumber == 1123))) 
					{
						lShouldCancelOperation = true;
					}
					break;
				case 10047:
					// Cancelled at steps 82 to 85, 88 to 92, 251 to 253 and 9202 to 9203. Tags
					// 10990 and 10049 below use the same ranges.
					if((lCurrentTutorialStepNumber >= 82 && lCurrentTutorialStepNumber <= 85) || (lCurrentTutorialStepNumber >= 88 && lCurrentTutorialStepNumber <= 92) ||
						(lCurrentTutorialStepNumber >= 251 && lCurrentTutorialStepNumber <= 253))
					{
						lShouldCancelOperation = true;
					}
					else if(lCurrentTutorialStepNumber == 9202 || lCurrentTutorialStepNumber == 9203)
					{
						lShouldCancelOperation = true;
					}
					break;
				case 10990:
					if((lCurrentTutorialStepNumber >= 82 && lCurrentTutorialStepNumber <= 85) || (lCurrentTutorialStepNumber >= 88 && lCurrentTutorialStepNumber <= 92) ||
						(lCurrentTutorialStepNumber >= 251 && lCurrentTutorialStepNumber <= 253))
					{
						lShouldCancelOperation = true;
					}
					else if(lCurrentTutorialStepNumber == 9202 || lCurrentTutorialStepNumber == 9203)
					{
						lShouldCancelOperation = true;
					}
					break;
				case 10049:
					if((lCurrentTutorialStepNumber >= 82 && lCurrentTutorialStepNumber <= 85) || (lCurrentTutorialStepNumber >= 88 && lCurrentTutorialStepNumber <= 92) ||
						(lCurrentTutorialStepNumber >= 251 && lCurrentTutorialStepNumber <= 253))
					{
						lShouldCancelOperation = true;
					}
					else if(lCurrentTutorialStepNumber == 9202 || lCurrentTutorialStepNumber == 9203)
					{
						lShouldCancelOperation = true;
					}
					break;
				case 10043:
					// Steps 84, 91 and 93 pass, and steps 92 and 253 complete. Steps 82, 83 and
					// 90, and any other unlisted step such as 85, are cancelled.
					if(lCurrentTutorialStepNumber == 82 || lCurrentTutorialStepNumber == 83 || lCurrentTutorialStepNumber == 90)
					{
						lShouldCancelOperation = true;
					}
					else if(lCurrentTutorialStepNumber == 84 || lCurrentTutorialStepNumber == 91 || lCurrentTutorialStepNumber == 93)
					{
						lShouldCancelOperation = false;
					}
					else if(lCurrentTutorialStepNumber == 92)
					{
						SCTutorialManager.Instance().TutorialStepCompleted();
					}
					else if(lCurrentTutorialStepNumber == 253)
					{
						SCTutorialManager.Instance().TutorialStepCompleted();
					}
					else
					{
						lShouldCancelOperation = true;
					}
					break;
				case 10042:
					// Tag 10042 is cancelled at steps 82, 84, 90 and 91 and at steps 251 to 253.
					// Steps 83 and 85 pass.
					if(lCurrentTutorialStepNumber == 84 || lCurrentTutorialStepNumber == 82 || lCurrentTutorialStepNumber == 90 || lCurrentTutorialStepNumber == 91)
					{
						lShouldCancelOperation = true;
					}
					else if(lCurrentTutorialStepNumber >= 251 && lCurrentTutorialStepNumber <= 253)
					{
						lShouldCancelOperation = true;
					}
					break;
				case 10033:
					// Cancelled at steps 82 to 85, 88 to 92, 9201 to 9202 and 251 to 253. At step
					// 93 it passes and completes the step.
					if((lCurrentTutorialStepNumber >= 82 && lCurrentTutorialStepNumber <= 85) || (lCurrentTutorialStepNumber >= 88 && lCurrentTutorialStepNumber <= 92) ||
						(lCurrentTutorialStepNumber >= 9201 && lCurrentTutorialStepNumber <= 9202))
					{
						lShouldCancelOperation = true;
					}
					else if(lCurrentTutorialStepNumber >= 251 && lCurrentTutorialStepNumber <= 253)
					{
						lShouldCancelOperation = true;
					}
					else if(lCurrentTutorialStepNumber == 93)
					{
						lShouldCancelOperation = false;
						SCTutorialManager.Instance().TutorialStepCompleted();
					}
					break;
				case 10034:
					// Unlike 10033 and 10035, step 9201 isn't blocked for this tag; it completes
					// the step.
					if((lCurrentTutorialStepNumber >= 82 && lCurrentTutorialStepNumber <= 85) || (lCurrentTutorialStepNumber >= 88 && lCurrentTutorialStepNumber <= 92))
					{
						lShouldCancelOperation = true;
					}
					else if(lCurrentTutorialStepNumber >= 251 && lCurrentTutorialStepNumber <= 253)
					{
						lShouldCancelOperation = true;
					}
					else if(lCurrentTutorialStepNumber == 9201)
					{
						SCTutorialManager.Instance().TutorialStepCompleted();
					}
					break;
				case 10035:
					// The same ranges as tag 10033 are cancelled, without the step 93 completion.
					if((lCurrentTutorialStepNumber >= 82 && lCurrentTutorialStepNumber <= 85) || (lCurrentTutorialStepNumber >= 88 && lCurrentTutorialStepNumber <= 92) ||
						(lCurrentTutorialStepNumber >= 9201 && lCurrentTutorialStepNumber <= 9202))
					{
						lShouldCancelOperation = true;
					}
					else if(lCurrentTutorialStepNumber >= 251 && lCurrentTutorialStepNumber <= 253)
					{
						lShouldCancelOperation = true;
					}
					break;
				case 10975:
					// Blocked only during steps 251 to 253.
					if(lCurrentTutorialStepNumber >= 251 && lCurrentTutorialStepNumber <= 253)
					{
						lShouldCancelOperation = true;
					}
					break;
				case 9032:
				case 60402:
					// Blocked at steps 82 to 85 and 88 to 92.
					if((lCurrentTutorialStepNumber >= 82 && lCurrentTutorialStepNumber <= 85) || (lCurrentTutorialStepNumber >= 88 && lCurrentTutorialStepNumber <= 92))
					{
						lShouldCancelOperation = true;
					}
					break;
				case 5002:
				case 5582:
					// Either tag completes step 116 and never cancels.
					if(lCurrentTutorialStepNumber == 116) {
						SCTutorialManager.Instance().TutorialStepCompleted();
					}
					break;
				case 10076:
					// Step 117 completes. Steps 162, 31, 40, 1005 and 181 cancel.
					if(lCurrentTutorialStepNumber == 117)
					{
						SCTutorialManager.Instance().TutorialStepCompleted();
					}
					else if(lCurrentTutorialStepNumber == 162 || lCurrentTutorialStepNumber == 31 || lCurrentTutorialStepNumber == 40 || lCurrentTutorialStepNumber == 1005 || lCurrentTutorialStepNumber == 181)
					{
						lShouldCancelOperation = true;
					}
					break;
				case 5186:
					// Cancelled only at step 213.
					if(lCurrentTutorialStepNumber == 213)
					{
						lShouldCancelOperation = true;
					}
					break;
				case 12245:
				case 12246:
				case 12247:
				case 12248:
				case 12240:
					// These five tags are blocked at steps 273, 274 and 278. Step 274 waits for
					// tag 12346 below.
					if(lCurrentTutorialStepNumber == 273 || lCurrentTutorialStepNumber == 274 || lCurrentTutorialStepNumber == 278)
					{
						lShouldCancelOperation = true;
					}
					break;
				case 12346:
					// Tag 12346 completes step 274, and tag 12310 below completes step 277.
					if(lCurrentTutorialStepNumber == 274) {
						SCTutorialManager.Instance().TutorialStepCompleted();
					}
					break;
				case 12310:
					if(lCurrentTutorialStepNumber == 277) {
						SCTutorialManager.Instance().TutorialStepCompleted();
					}
					break;
				case 50010:
					// At step 369, completion is called twice for one tap. At step 370 it is
					// called once.
					if(lCurrentTutorialStepNumber == 369) {
						SCTutorialManager.Instance().TutorialStepCompleted();
						SCTutorialManager.Instance().TutorialStepCompleted();
					}
					else if(lCurrentTutorialStepNumber == 370) {
						SCTutorialManager.Instance().TutorialStepCompleted();
					}
					break;
				case 50006:
				case 50007:
				case 50008:
				case 50009:
				case 50011:
				case 50012:
				case 50013:
				case 50014:
				case 50015:
				case 50016:
				case 50017:
				case 50018:
				case 50019:
					// While step 369 or 370 is current, every other tag in the 50006 to 50019
					// group is cancelled.
					if(lCurrentTutorialStepNumber == 369 || lCurrentTutorialStepNumber == 370)
					{
						lShouldCancelOperation = true;
					}
					break;
				default:
					break;
				}
			} else {
				// Without an active tutorial, only tag 5013 is checked: it is cancelled at level 4
				// or below until step 49 is completed.
				int lCurrentLevelNumber = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber ();
				if((inButtonTag == 5013  && lCurrentLevelNumber <= 4 && !SCTutorialManager.Instance().IsTutorialStepCompleted(49)))
				{
					lShouldCancelOperation = true;
				}
			}
			return lShouldCancelOperation;
		}
		
		/// <summary>
		/// At step 40 or 171, each tap increments mIdleTapCount, and dialog 76 is shown only on the
		/// tap where the count equals 3. The count isn't reset here, so later taps don't show the
		/// dialog again.
		/// </summary>
		public void CountOnObjectTap ()
		{
			if (SCTutorialManager.Instance ().GetIsTutorialActive ()) {
				switch (SCTutorialManager.Instance ().GetCurrentTutorialNumber ()) {
				case 40:
				case 171:
					mIdleTapCount ++;
					if(mIdleTapCount == 3) {
						SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().ShowTutorialDialogFor (76);
					}
					break;
				}
			} else {
				// Shows step 67 only when step 66 is done, step 67 isn't, and the player is below
				// level 5.
				if(!SCTutorialManager.Instance().IsTutorialStepCompleted(67) && SCTutorialManager.Instance().IsTutorialStepCompleted(66) && SCUserDetailsManager.Instance.GetCurrentLevelNumber() < 5)
				{
					SCTutorialManager.Instance ().ShowTutorialStep (67);
				}				
			}
		}
	}
}
