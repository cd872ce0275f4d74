/*
 * Opens the dialogs and switches the interface modes that follow from a player's tap or a tutorial
 * step. Community event requests go only to a community event dialog that is returned and visible.
 * The add-new and rearrange handlers sort an entity by type and subtype into the shared
 * mUIModeAddNewType or mUIModeRearrangeType fields, then show the matching UI.
 * ObjectSelectedWithID hides open dialogs, opens the status, store or cooking dialog for the
 * tapped object, and often pans the camera to it. Most dialogs are reused when SceneHandler
 * returns one; otherwise they are loaded and shown with the same number passed to both calls.
 */
using System.Collections.Generic;
using System.Runtime;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Neuron;
using SegTar;

namespace StarChef
{
	public partial class UserInterfaceScene : MonoBehaviour
	{
		
		/// <summary>
		/// When the dialog is missing or hidden, nothing happens and no dialog is opened. The same
		/// guard is used by every community event forwarder below, so each one can be called at any
		/// time.
		/// </summary>
		public void ShowCommunityEventPersonalGoalCompleteTutorial()
		{
			CommunityEventDialog dialog = SceneHandler.Instance().GetDialogScene<CommunityEventDialog>(SceneHandler.SceneType.CommunityEventDialog);
			if(dialog != null && dialog.gameObject.IsVisible())
			{
				dialog.SetupCommunityEventPersonalGoalCompleteTutorial();
			}
		}
		
		/// <summary>
		/// Forwards the contribute-tap tutorial step only to a visible community event dialog.
		/// </summary>
		public void ShowCommunityEventContributeTapTutorial()
		{
			CommunityEventDialog dialog = SceneHandler.Instance().GetDialogScene<CommunityEventDialog>(SceneHandler.SceneType.CommunityEventDialog);
			if(dialog != null && dialog.gameObject.IsVisible())
			{
				dialog.SetupCommunityEventContributeTapTutorial();
			}
		}
		
		/// <summary>
		/// Starts the global tutorial on the visible dialog; it calls the dialog's
		/// SetupCommunityEventGobalTutorial method under that exact name.
		/// </summary>
		public void ShowCommunityEventGlobalTutorial()
		{
			CommunityEventDialog dialog = SceneHandler.Instance().GetDialogScene<CommunityEventDialog>(SceneHandler.SceneType.CommunityEventDialog);
			if(dialog != null && dialog.gameObject.IsVisible())
			{
				dialog.SetupCommunityEventGobalTutorial();
			}
		}
		
		/// <summary>
		/// Passes inState through to the dialog's counter button, but only while the dialog is
		/// visible. Otherwise the call is dropped, so the state is not applied later.
		/// </summary>
		public void EnableCommunityEventCounterControl(bool inState)
		{
			CommunityEventDialog dialog = SceneHandler.Instance().GetDialogScene<CommunityEventDialog>(SceneHandler.SceneType.CommunityEventDialog);
			if(dialog != null && dialog.gameObject.IsVisible())
			{
				dialog.EnableCounterButton(inState);
			}
		}
		
		/// <summary>
		/// Despite the animation in its name, this calls GiveItemToContributeForFree on the visible
		/// dialog.
		/// </summary>
		public void ShowCommunityEventContributeButtonBounceAnim()
		{
			CommunityEventDialog dialog = SceneHandler.Instance().GetDialogScene<CommunityEventDialog>(SceneHandler.SceneType.CommunityEventDialog);
			if(dialog != null && dialog.gameObject.IsVisible())
			{
				dialog.GiveItemToContributeForFree();
			}
		}
		
		/// <summary>
		/// Switches a visible community event dialog to its personal tab; it does nothing
		/// otherwise.
		/// </summary>
		public void SelectCommunityEventPersonalTab()
		{
			CommunityEventDialog dialog = SceneHandler.Instance().GetDialogScene<CommunityEventDialog>(SceneHandler.SceneType.CommunityEventDialog);
			if(dialog != null && dialog.gameObject.IsVisible())
			{
				dialog.SelectCommunityEventPersonalTab();
			}
		}
		
		/// <summary>
		/// The dialog itself decides whether the free-contribution tutorial applies; this only
		/// forwards the check when the dialog is visible.
		/// </summary>
		public void CheckCommunityEventEligibleForFreeContribution()
		{
			CommunityEventDialog dialog = SceneHandler.Instance().GetDialogScene<CommunityEventDialog>(SceneHandler.SceneType.CommunityEventDialog);
			if(dialog != null && dialog.gameObject.IsVisible())
			{
				dialog.ShowTutorialIfCommunityEventEligibleForFreeContribution();
			}
		}
		
		/// <summary>
		/// Looks up the config for the current community event's id. When no config is found, no
		/// dialog appears.
		/// </summary>
		public void ShowCommunityEventBufferDurationDialog()
		{
			SCCommunityEventConfig eventConfig = SCCommunityEventConfigManager.Instance.GetCommunityEventConfigWithId(SCCommunityEventManager.Instance().GetCommunityEventInfo().GetId());
			if(eventConfig != null)
			{
				string header = CLocalizationManager.Instance().GetLocalizedStringForKey("CMNTY_BUF_TME_HD", string.Empty);
				string description = CLocalizationManager.Instance().GetLocalizedStringForKey("CMNTY_BUF_TME_DESC", string.Empty);
				// The description is a format string filled with one argument: the localized text
				// for the key that the event config returns for "CMNTY_EVNT_ABR_NAME".
				description = Neuron.CUtilities.CStringWithFormat(description, new object[] { CLocalizationManager.Instance().GetLocalizedStringForKey(eventConfig.GetTextKey("CMNTY_EVNT_ABR_NAME"),string.Empty)});
				ShowCommunityEventInfoDialog(header, description);
			}
		}
		
		public void ShowDailyChallengeFailureWithRewardDialog(int inEventId)
		{	
		}
		
		/// <summary>
		/// Reuses the native ad dialog when one is returned. A new one is loaded and shown first
		/// and then given the ad. An existing one gets the ad first and is then made visible.
		/// </summary>
		public void ShowFBNativeAdDialog( CFBNativeAd nativeAd )
		{
			FBNativeAdDialog fbDialog = (FBNativeAdDialog)SceneHandler.Instance().GetDialogScene( SceneHandler.SceneType.FBNativeAdDialog );
			if(fbDialog == null)
			{
				fbDialog = SCDialogManager.Instance.LoadDialogFor<FBNativeAdDialog>(SceneHandler.SceneType.FBNativeAdDialog, 90);
				SCDialogManager.Instance.SetupAndShowDialog(fbDialog, 90, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
				fbDialog.SetupWithNativeAd(nativeAd);
			}
			else
			{
				fbDialog.SetupWithNativeAd(nativeAd);
				fbDialog.gameObject.SetIsVisible(true);
			}	
			
		}

		/// <summary>
		/// Picks the add-new sub-mode for the entity to be placed, then calls ShowUIMode once with
		/// modeChange, which defaults to eUIModeAddNew. When the entity lookup returns null,
		/// neither the field nor the UI mode changes. Base, kitchen and garden variants of a
		/// subtype always land in the same sub-mode.
		/// </summary>
		public void ChangeUIModeForAddNew(SCGameEntityTypes inGameEntityType, uint inEntityId, bool isForUpgrade = false)
		{
			SCGameEntity entity = SCGameEntityManager.Instance.GetGameEntity(inGameEntityType, inEntityId);
			SCUserInterfaceMode modeChange = SCUserInterfaceMode.eUIModeAddNew;
			if(entity != null)
			{
				uint entitySubType = entity.GetEntitySubType();
				// Each decorative test below checks the base, kitchen and garden variant of one
				// subtype. The first matching branch wins, so these specific groups must stay
				// ahead of the general decorative fallback near the end.
				if((inGameEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative) 
				&& (entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWall || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenWall || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWall))
				{
					mUIModeAddNewType = SCUIModeAddNewType.eUIAddNewBaseWall;
				}
				else if((inGameEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative) 
				&& (entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeFloor || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloor || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenFloor))
				{
					mUIModeAddNewType = SCUIModeAddNewType.eUIAddNewBaseFloor;
				}
				else if((inGameEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative) 
				&& (entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialWall || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeSpecialWall || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialWall))
				{
					mUIModeAddNewType = SCUIModeAddNewType.eUIAddNewSpecialWall;
				}
				else if((inGameEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative) 
				&& (entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialFloor || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeSpecialFloor || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialFloor))
				{
					mUIModeAddNewType = SCUIModeAddNewType.eUIAddNewSpecialFloor;
				}
				else if((inGameEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative) 
				&& (entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWallDecorTop || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenWallDecorTop || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorTop))
				{
					mUIModeAddNewType = SCUIModeAddNewType.eUIAddNewWallDecorative;
				}
				else if((inGameEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative) 
				&& (entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWallDecorMiddle || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenWallDecorMiddle || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorMiddle))
				{
					mUIModeAddNewType = SCUIModeAddNewType.eUIAddNewWallDecorative;
				}
				else if((inGameEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative) 
				&& (entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWallDecorFull || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWallKitchenDecorFull || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorFull))
				{
					mUIModeAddNewType = SCUIModeAddNewType.eUIAddNewWallDecorative;
				}
				else if((inGameEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative) 
				&& (entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWallDecorFull || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWallKitchenDecorFull || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorFull))
				{
					mUIModeAddNewType = SCUIModeAddNewType.eUIAddNewWallDecorative;
				} 	
				else if((inGameEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative) 
				&& (entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypePillar || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenPillar || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenPillar))
				{
					mUIModeAddNewType = SCUIModeAddNewType.eUIAddNewPillar;
				} 
				else if((inGameEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative) 
				&& (entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeTable || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenTable))
				{
					// For a garden table, the level is counted from when the garden restaurant was
					// built. Example: player level 20 and garden built at level 12 give
					// gardenKitchenLevel 11 and levelNum 9. Kitchen tables use the player level as
					// is.
					uint restaurantLevel = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
					int gardenKitchenLevel = SCGameStateManager.Instance.GetGardenRestaurantContructedLevel() - 1;
					int levelNum = (int)restaurantLevel;
					if(entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenTable)
						levelNum = levelNum - gardenKitchenLevel;
					SCGameEntityTypes gameEntityType = entity.GetEntityType();
					entitySubType = entity.GetEntitySubType();
					int maxQuantity = SCGameEntityManager.Instance.GetMaxQuantityOfEntity(gameEntityType, (int)entitySubType, levelNum);
					// The count covers existing objects of the same type and subtype. It is
					// compared with the cap allowed at levelNum.
					List<SCGameObject> gameObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(gameEntityType,entitySubType, false);
					int gameObjectsCount = gameObjects.Count;
					// With a cap of 4: 3 placed tables give add-new; 4 placed give
					// eUIModeUpgradeStart. With isForUpgrade set, the mode is eUIModeUpgrade
					// whatever the count, and the sub-mode becomes decorative.
					if((gameObjectsCount < maxQuantity) || isForUpgrade)
					{
						mUIModeAddNewType = SCUIModeAddNewType.eUIAddNewDecorative;
						if(isForUpgrade)
						{
							modeChange = SCUserInterfaceMode.eUIModeUpgrade;
						}
					}
					else if(gameObjectsCount >= maxQuantity)
					{
						modeChange = SCUserInterfaceMode.eUIModeUpgradeStart;
					}
					else
					{
						modeChange = SCUserInterfaceMode.eUIModeGamePlay;
					}	
				}
				else if((inGameEntityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems) 
				&& (entitySubType == (uint)SCFarmItemSubTypes.eSCFarmItemTypeSoil))
				{
					mUIModeAddNewType = SCUIModeAddNewType.eUIAddNewSoil;
				}
				else if((inGameEntityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems) 
				&& (entitySubType == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropTree || entitySubType == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropBig))
				{
					mUIModeAddNewType = SCUIModeAddNewType.eUIAddNewTree;
				} 
				else if((inGameEntityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems) 
				&& (entitySubType == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropDwarf || entitySubType == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropMedium))
				{
					modeChange = SCUserInterfaceMode.eUIModeGamePlay;
				} 
				else if((inGameEntityType == SCGameEntityTypes.eSCGameEntityTypeActor) 
				&& (entitySubType == (uint)SCActorSubTypes.eSCActorTypeGardener || entitySubType == (uint)SCActorSubTypes.eSCActorTypeCleaner))
				{	
					modeChange = SCUserInterfaceMode.eUIModeGamePlay;
				}
				else if(inGameEntityType == SCGameEntityTypes.eSCGameEntityTypeAppliance)
				{
					mUIModeAddNewType = SCUIModeAddNewType.eUIAddNewStation;
				}
				else if(inGameEntityType == SCGameEntityTypes.eSCGameEntityTypeDecorative)
				{
					mUIModeAddNewType = SCUIModeAddNewType.eUIAddNewDecorative;
				}
				else if(inGameEntityType == SCGameEntityTypes.eSCGameEntityTypeTerrain)
				{
					mUIModeAddNewType = SCUIModeAddNewType.eUIAddNewDecorative;
				}
				// Runs after mUIModeAddNewType has been set, so the mode shown sees the sub-mode
				// chosen above.
				ShowUIMode(modeChange);
			}
		}

		/// <summary>
		/// Acts only while the UI is in rearrange mode; in any other mode a selection is ignored.
		/// inEntity must not be null in rearrange mode. Each matched branch hides the redesign UI,
		/// records the rearrange sub-mode and then shows the placement button, in that order.
		/// </summary>
		public void GameObjectSelected(SCGameEntity inEntity)
		{
			if (mUIMode == SCUserInterfaceMode.eUIModeRearrange)
			{
				uint gameEntityType = (uint)inEntity.GetEntityType();
				uint entitySubType = inEntity.GetEntitySubType();
				if ((gameEntityType == (uint)SCGameEntityTypes.eSCGameEntityTypeDecorative) 
						&& (entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeSpecialWall || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialWall || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialWall))
				{
					// The rearrange type is set between hiding the redesign UI and showing the
					// placement button, the same as in every branch below.
					ShowRedesignSceneUI(false);
					mUIModeRearrangeType = SCUIModeRearrangeType.eUIRearrangeSpecialWall;	
					ShowGameObjectPlacementButton();
				}
				else if ((gameEntityType == (uint)SCGameEntityTypes.eSCGameEntityTypeDecorative) 
						&& (entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeSpecialFloor || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenSpecialFloor || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenSpecialFloor))
				{
					ShowRedesignSceneUI(false);
					mUIModeRearrangeType = SCUIModeRearrangeType.eUIRearrangeSpecialFloor;
					ShowGameObjectPlacementButton();
				}
				else if ((gameEntityType == (uint)SCGameEntityTypes.eSCGameEntityTypeDecorative) 
						&& (entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWallDecorTop || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenWallDecorTop || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorTop))
				{
					ShowRedesignSceneUI(false);
					mUIModeRearrangeType = SCUIModeRearrangeType.eUIRearrangeWallDecorative;
					ShowGameObjectPlacementButton();
				}
				else if ((gameEntityType == (uint)SCGameEntityTypes.eSCGameEntityTypeDecorative) 
						&& (entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWallDecorMiddle || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenWallDecorMiddle || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorMiddle))
				{
					ShowRedesignSceneUI(false);
					mUIModeRearrangeType = SCUIModeRearrangeType.eUIRearrangeWallDecorative;
					ShowGameObjectPlacementButton();
				}
				else if ((gameEntityType == (uint)SCGameEntityTypes.eSCGameEntityTypeDecorative) 
						&& (entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWallDecorFull || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWallKitchenDecorFull || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorFull))
				{
					ShowRedesignSceneUI(false);
					mUIModeRearrangeType = SCUIModeRearrangeType.eUIRearrangeWallDecorative;
					ShowGameObjectPlacementButton();
				}
				else if ((gameEntityType == (uint)SCGameEntityTypes.eSCGameEntityTypeDecorative) 
						&& (entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWallDecorFull || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWallKitchenDecorFull || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWallDecorFull))
				{
					ShowRedesignSceneUI(false);
					mUIModeRearrangeType = SCUIModeRearrangeType.eUIRearrangeWallDecorative;
					ShowGameObjectPlacementButton();
				}
				else if ((gameEntityType == (uint)SCGameEntityTypes.eSCGameEntityTypeDecorative) 
						&& (entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypePillar || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenPillar || entitySubType == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenPillar))
				{
					ShowRedesignSceneUI(false);
					mUIModeRearrangeType = SCUIModeRearrangeType.eUIRearrangePillar;
					ShowGameObjectPlacementButton();
				}
				else if((gameEntityType == (uint)SCGameEntityTypes.eSCGameEntityTypeFarmItems)
						&& (entitySubType == (uint)SCFarmItemSubTypes.eSCFarmItemTypeSoil))
				{
					ShowRedesignSceneUI(false);
					mUIModeRearrangeType = SCUIModeRearrangeType.eUIRearrangeSoil;
					ShowGameObjectPlacementButton();
				}
				else if((gameEntityType == (uint)SCGameEntityTypes.eSCGameEntityTypeFarmItems)
						&& (entitySubType == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropTree || entitySubType == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropBig))
				{
					ShowRedesignSceneUI(false);
					mUIModeRearrangeType = SCUIModeRearrangeType.eUIRearrangeTree;
					ShowGameObjectPlacementButton();
				}
				else if((gameEntityType == (uint)SCGameEntityTypes.eSCGameEntityTypeFarmItems)
						&& (entitySubType == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropDwarf || entitySubType == (uint)SCFarmItemSubTypes.eSCFarmItemTypeCropMedium))
				{
					ShowRedesignSceneUI(false);
					mUIModeRearrangeType = SCUIModeRearrangeType.eUIRearrangeSeed;
					ShowGameObjectPlacementButton();
				}
				else if (gameEntityType == (uint)SCGameEntityTypes.eSCGameEntityTypeAppliance)
				{
					ShowRedesignSceneUI(false);
					mUIModeRearrangeType = SCUIModeRearrangeType.eUIRearrangeStation;
					ShowGameObjectPlacementButton();
				}
				else if (gameEntityType == (uint)SCGameEntityTypes.eSCGameEntityTypeDecorative 
						&& entitySubType != (uint)SCDecorativeSubTypes.eSCDecorativeTypeWall 
						&& entitySubType != (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenWall 
						&& entitySubType != (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWall 
						&& entitySubType != (uint)SCDecorativeSubTypes.eSCDecorativeTypeFloor 
						&& entitySubType != (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloor 
						&& entitySubType != (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenFloor)
				{
					ShowRedesignSceneUI(false);
					mUIModeRearrangeType = SCUIModeRearrangeType.eUIRearrangeDecorative;
					ShowGameObjectPlacementButton();
				}
				else if (gameEntityType == (uint)SCGameEntityTypes.eSCGameEntityTypeStorage)
				{
					ShowRedesignSceneUI(false);
					mUIModeRearrangeType = SCUIModeRearrangeType.eUIRearrangeStorage;
					ShowGameObjectPlacementButton();
				}
			}
		}

		/// <summary>
		/// Single-argument form; it never auto-opens all views of a storage dialog.
		/// </summary>
		public void ObjectSelectedWithID(uint inObjectID)
		{
			ObjectSelectedWithID(inObjectID, false);
		}

		/// <summary>
		/// Hides any active dialogs first. So even a tap on an unknown id, or an object without an
		/// entity, closes what was open. The dialog then chosen depends on the entity type and
		/// subtype, and most branches also pan the camera to the object.
		/// </summary>
		public void ObjectSelectedWithID(uint inObjectID, bool inShouldAutomaticallyShowAllViews)
		{
			HideActiveUIDialogs();
			
			SCGameObject gameObject = SCGameObjectManager.Instance.GetGameObjectFromId(inObjectID);
			SCGameEntity gameEntity = null;
			SCTileMapScene gameScene = default(SCTileMapScene);
			Neuron.CPoint objectPosition = default(Neuron.CPoint);
			if( gameObject != null )
			{
				gameEntity = gameObject.GetGameEntityRef();
			}
			
			if(gameObject != null && gameEntity != null)
			{
				SCGameEntityTypes gameEntityType = gameEntity.GetEntityType();
				uint entitySubType = gameEntity.GetEntitySubType();

				// Appliance objects are cast to SCCookingStationObject, so every appliance object
				// reaching here must be of that type.
				if( gameEntityType == SCGameEntityTypes.eSCGameEntityTypeAppliance )
				{
					if( ((SCCookingStationObject)gameObject).IsAvailableForCooking() )
					{
						// Shifts the tile position back by half the footprint to aim at the
						// station's centre. Example: tile (10,8) with a 2x2 footprint gives (9,7).
						// That point is then turned into a map position and then a screen point
						// where the recipe dialog is anchored.
						objectPosition = gameObject.GetTilePosition();
						Neuron.CSize entityDimension = ((SCTiledGameEntity)gameEntity).GetDimension();
						objectPosition.x -= entityDimension.width/2.0f;
						objectPosition.y -= entityDimension.height/2.0f;
						
						SCTileMapScene gameSceneObject = SCGameObjectManager.Instance.GetTileMapScene();
						Neuron.CPoint p = gameSceneObject.GetTileMapInfo().PositionForTileCoord(objectPosition);
						Neuron.CPoint screenPoint = gameSceneObject.GetScreenPoint(p);
						RecipeCookScene recipeCookScene = (RecipeCookScene)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.RecipeCookScene);
						// The recipe dialog is only created, filled and tracked as core-loop
						// activity when none is returned. An existing one is left as it is.
						if(recipeCookScene == null)
						{
							recipeCookScene = SCDialogManager.Instance.LoadDialogFor<RecipeCookScene>(SceneHandler.SceneType.RecipeCookScene, 45);
							SCDialogManager.Instance.SetupAndShowDialog(recipeCookScene, 45, new Vector2(screenPoint.x, screenPoint.y), 1, 0, false);
							recipeCookScene.LoadRecipeDetailsFor((int)inObjectID);
							SegTar.GameLearningDataManager.Instance.TrackGameActivity(SegTar.eGameActivityType.eCoreLoop);
						}
					}
					else if( ((SCCookingStationObject)gameObject).GetObjectState() == SCGameObjectStates.eSCGameObjectStateZero)
					{
						ApplianceDeliveryStatusScene deliveryStatusScene = (ApplianceDeliveryStatusScene)SceneHandler.Instance().GetDialogScene(15020);
						if(deliveryStatusScene == null)
						{
							deliveryStatusScene = SCDialogManager.Instance.LoadDialogFor<ApplianceDeliveryStatusScene>(15020, 45);
							SCDialogManager.Instance.SetupAndShowDialog(deliveryStatusScene, 45, DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false);
							deliveryStatusScene.SetupScene((int)inObjectID);
							
							gameScene = SCUserInterfaceManager.Instance().GetGameScene();
							objectPosition = gameObject.GetTilePosition();
							Neuron.CSize entityDimension = ((SCTiledGameEntity)gameEntity).GetDimension();
							// The camera target is offset by one and a half footprints. Example:
							// (10,8) with 2x2 gives (7,5).
							objectPosition.x -= entityDimension.width * 1.5f;
							objectPosition.y -= entityDimension.height * 1.5f;
							gameScene.MoveToPoint(objectPosition);
						}
					}
				}
				else if( gameEntityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems )
				{
					// The crop status dialog and the camera pan happen only when no crop dialog is
					// returned.
					CropStatusScene cropStatusScene = (CropStatusScene)SceneHandler.Instance().GetDialogScene(15019);
					if(cropStatusScene == null)
					{
						cropStatusScene = SCDialogManager.Instance.LoadDialogFor<CropStatusScene>(15019, 45);
						SCDialogManager.Instance.SetupAndShowDialog(cropStatusScene, 45, DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false);
						cropStatusScene.SetupScene((int)inObjectID);
						
						gameScene = SCUserInterfaceManager.Instance().GetGameScene();
						objectPosition = gameObject.GetTilePosition();
						Neuron.CSize entityDimension = ((SCTiledGameEntity)gameEntity).GetDimension();
						
						// A flipped object has its footprint rotated, so width and height swap.
						// Example: a 3x1 crop at (10,8) moves to (7,7) unflipped but to (9,5)
						// flipped.
						if(gameObject.GetIsObjectFlipped())
						{
							objectPosition.x -= entityDimension.height;
							objectPosition.y -= entityDimension.width;
						}
						else
						{
							objectPosition.x -= entityDimension.width;
							objectPosition.y -= entityDimension.height;
						}
						gameScene.MoveToPoint(objectPosition);
					}
				}
				else if( gameEntityType == SCGameEntityTypes.eSCGameEntityTypeStore )
				{
					// Subtype 5 and the chef store are excluded here; every other store subtype
					// opens the ingredients dialog anchored at the store's centre on screen.
					if( entitySubType != 5u && entitySubType != (uint)SCStoreSubTypes.eSCStoreTypeChef)
					{
						objectPosition = gameObject.GetTilePosition();
						Neuron.CSize entityDimension = ((SCTiledGameEntity)gameEntity).GetDimension();
						objectPosition.x -= entityDimension.width/2.0f;
						objectPosition.y -= entityDimension.height/2.0f;
						
						SCTileMapScene gameSceneObject = SCGameObjectManager.Instance.GetTileMapScene();
						Neuron.CPoint p = gameSceneObject.GetTileMapInfo().PositionForTileCoord(objectPosition);
						Neuron.CPoint screenPoint = gameSceneObject.GetScreenPoint(p);
						ShowIngredientsScene(entitySubType, screenPoint);
					}
					else if( entitySubType == (uint)SCStoreSubTypes.eSCStoreTypeChef)
					{
						objectPosition = gameObject.GetTilePosition();
						Neuron.CSize entityDimension = ((SCTiledGameEntity)gameEntity).GetDimension();
						// The chef store uses (size+1)/2 rather than size/2. Example: a 2x2 store
						// at (10,8) targets (8.5,6.5).
						objectPosition.x -= (entityDimension.width+1.0f)/2.0f;
						objectPosition.y -= (entityDimension.height+1.0f)/2.0f;
						
						int currLevelNum = (int)SCUserDetailsManager.Instance.GetCurrentUserLevelNumber();
						// Checked in order: level lock, then a temporary disable, then an offline
						// check, and only then is the store opened.
						int requiredLevelToUnlock = 9; 
						
						if( currLevelNum < requiredLevelToUnlock )
						{
							ShowLockedDialog((int)gameEntity.GetEntityID(), objectPosition);
						}
						else if( SCGameVariablesConfigManager.Instance().IsChefStoreDisabled() && !SCTutorialManager.Instance().GetIsTutorialActive() )
						{
							int duration = SCGameVariablesConfigManager.Instance().GetDisableChefStoreDuration();
							string subTitle = CLocalizationManager.Instance().GetLocalizedStringForKey("TEMP_UNAVAIL", string.Empty);
							string formattedSubTitle = string.Empty;
							// The duration is treated as seconds and cut down by integer division.
							// Example: 7200 gives 120 minutes, shown as 2 hours; 5400 gives 90
							// minutes, shown as 1 hour; 1800 gives 30 minutes. Anything under 60
							// seconds shows 0 minutes.
							int durationInMinutes = duration/60;
							if(durationInMinutes >= 60)
							{
								int durationInHours = durationInMinutes/60;
								subTitle = CLocalizationManager.Instance().GetLocalizedStringForKey("TEMP_UNAVAIL_HRS", string.Empty);
								formattedSubTitle = CUtilities.CStringWithFormat(subTitle, new object[]{durationInHours});
							}
							else
							{
								subTitle = CLocalizationManager.Instance().GetLocalizedStringForKey("TEMP_UNAVAIL_MINS", string.Empty);
								formattedSubTitle = CUtilities.CStringWithFormat(subTitle, new object[]{durationInMinutes});
							}
							
							ShowUnlockAtDialog(gameEntity.GetEntityName(),formattedSubTitle, objectPosition, true);
						}
						else  if(SCGameTimeManager.Instance().IsInLocalSave() && !SCNetworkInterface.Instance().IsServerReachable())
						{
							SCUtilities.ShowAlertDialogForString(gameEntity.GetEntityName(), CLocalizationManager.Instance().GetLocalizedStringForKey("NO_SERVICE_NOW", string.Empty),100,"RETRY_LATER","");
						}
						else
						{
							// The tutorial handler is told of the tap before the store dialog
							// opens.
							SCTutorialManager.Instance().GetTutorialHandler().ChefStoreTappedCallback();
							SCTileMapScene gameSceneObject = SCGameObjectManager.Instance.GetTileMapScene();
							Neuron.CPoint p = gameSceneObject.GetTileMapInfo().PositionForTileCoord(objectPosition);
							Neuron.CPoint screenPoint = gameSceneObject.GetScreenPoint(p);
							ShowChefStoreScene(screenPoint);
						}
					}
				}
				else if( gameEntityType == SCGameEntityTypes.eSCGameEntityTypeTerrain )
				{
					// Only the sale board subtype reacts. The construct dialog is set up only when
					// none is returned, but the camera pans in either case.
					if( entitySubType == (uint)SCTerrainSubTypes.eSCTerrainTypeSaleBoard )
					{
						TerrainConstructScene terrainConstruct = (TerrainConstructScene)SceneHandler.Instance().GetDialogScene(22011);
						if(terrainConstruct == null)
						{
							terrainConstruct = SCDialogManager.Instance.LoadDialogFor<TerrainConstructScene>(22011, 45);
							SCDialogManager.Instance.SetupAndShowDialog(terrainConstruct, 45, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
							terrainConstruct.SetupInfo(inObjectID, gameObject.GetTilePosition());
						}
						
						SCTileMapScene gameSceneObject = SCUserInterfaceManager.Instance().GetGameScene();
						objectPosition = gameObject.GetTilePosition();
						
						Neuron.CSize dim = ((SCTiledGameEntity)gameEntity).GetDimension();
						objectPosition.x -= dim.width;
						objectPosition.y -= dim.height;
						
						gameSceneObject.MoveToPoint(objectPosition);
					}
				}
				else if( gameEntityType == SCGameEntityTypes.eSCGameEntityTypeStorage )
				{
					// One centre point is worked out here and shared by every storage subtype.
					objectPosition = gameObject.GetTilePosition();
					Neuron.CSize entityDimension = ((SCTiledGameEntity)gameEntity).GetDimension();
					objectPosition.x -= entityDimension.width/2.0f;
					objectPosition.y -= entityDimension.height/2.0f;
					
					SCTileMapScene gameSceneObject = SCGameObjectManager.Instance.GetTileMapScene();
					Neuron.CPoint p = gameSceneObject.GetTileMapInfo().PositionForTileCoord(objectPosition);
					Neuron.CPoint centerPoint = gameSceneObject.GetScreenPoint(p);
					
					if(entitySubType == (uint)SCStorageSubTypes.eSCStorageTypePantry)
					{
						ShowRecipeStoreScene(inObjectID, centerPoint, inShouldAutomaticallyShowAllViews);
					}
					else if(entitySubType == (uint)SCStorageSubTypes.eSCStorageTypeRefrigerator)
					{
						ShowStoreRefrigeratorScene(inObjectID, centerPoint, inShouldAutomaticallyShowAllViews);
					}
					else if(entitySubType == (uint)SCStorageSubTypes.eSCStorageTypeWoodenCabinet)
					{
						ShowStoreWoodenCabinetScene(inObjectID, centerPoint,inShouldAutomaticallyShowAllViews);
					}
					else if(entitySubType == (uint)SCStorageSubTypes.eSCStorageTypeFreezer)
					{
						ShowStoreRefrigeratorScene(inObjectID, centerPoint, false);
					}
					else if(entitySubType == (uint)SCStorageSubTypes.eSCStorageTypeSpiceRack)
					{
						ShowStoreRefrigeratorScene(inObjectID, centerPoint, false);
					}
				}
			}
		}

		/// <summary>
		/// Shown only when the tutorial handler's TerrainInfoCallback returns true. The plot id
		/// comes from inPosition. Plot 34 is shown while plot 33 is still locked and the player is
		/// below 33's unlock level, and hidden once the player reaches that level. The community
		/// truck plot is hidden from plot 35's unlock level on. The three reserved plots are never
		/// shown, and other plots are shown.
		/// </summary>
		public void ShowTerrainLockedDialog(int inNumber, Neuron.CPoint inPosition, int inState = 0)
		{
			if(SCTutorialManager.Instance().GetTutorialHandler().TerrainInfoCallback())
			{
				int terrainGroupId = SCTerrainPlotConfigManager.Instance().GetTerrainPlotIdForTerrainPosition(inPosition);
				
				bool show = false;
				int currentLevelNum = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
				int unlockLevelNumberTerrainGroup33 = SCTerrainPlotConfigManager.Instance().GetUnlockLevelNumberForTerrainPlot(33);
				int unlockLevelNumberTerrainGroup35 = SCTerrainPlotConfigManager.Instance().GetUnlockLevelNumberForTerrainPlot(35);

				// When plot 33 is already unlocked, both plot-34 checks fail and plot 34 falls
				// through to the remaining checks.
				if(terrainGroupId == 34 && !SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(33) && currentLevelNum < unlockLevelNumberTerrainGroup33)
				{
					show = true;
				}
				else if(terrainGroupId == 34 && !SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(33) && currentLevelNum >= unlockLevelNumberTerrainGroup33)
				{
					show = false;
				}
				else if(terrainGroupId == (int)ESCTerrainPlotID.eSCTerrainPlotIDCommunityTruck && currentLevelNum >= unlockLevelNumberTerrainGroup35)
				{
					show = false;
				}
				else if(terrainGroupId != (int)ESCTerrainPlotID.eSCTerrainPlotIDReservedPlot1 && terrainGroupId != (int)ESCTerrainPlotID.eSCTerrainPlotIDReservedPlot2 && terrainGroupId != (int)ESCTerrainPlotID.eSCTerrainPlotIDReservedPlot3)
				{
					show = true;
				}
				
				if(show)
				{
					TerrainItemInfoScene dialog = (TerrainItemInfoScene)SceneHandler.Instance().GetDialogScene(22001);
					if(dialog == null)
					{
						dialog = SCDialogManager.Instance.LoadDialogFor<TerrainItemInfoScene>(22001, 45);
						SCDialogManager.Instance.SetupAndShowDialog(dialog, 45, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
					}
					
					// inState decides what inNumber means. With inState 0 and inNumber 5, SetInfo
					// gets number 5 and state 0. With any other inState it gets number 0 and state
					// 5. Only whether inState is zero matters; its own value is not passed on.
					int number = inState == 0 ? inNumber : 0;
					int state = inState == 0 ? 0 : inNumber;
					
					dialog.SetInfo(terrainGroupId, 0, number, state);
					
					SCTileMapScene tmpScene = SCUserInterfaceManager.Instance().GetGameScene();
					tmpScene.MoveToPoint(inPosition);
				}
			}
		}

		/// <summary>
		/// Fetches the scene under id 22001 as the big info variant. Unlike the terrain dialogs,
		/// name and description are set on every call, whether the dialog was just loaded or
		/// reused. The camera then pans to inPosition.
		/// </summary>
		public void ShowUnlockAtDialog(string inHeader, string inDescription, Neuron.CPoint inPosition, bool inShouldShowBig = false)
		{
			TerrainItemInfoBigScene dialog = (TerrainItemInfoBigScene)SceneHandler.Instance().GetDialogScene(22001);
			if(dialog == null)
			{
				dialog = SCDialogManager.Instance.LoadDialogFor<TerrainItemInfoBigScene>(22001, 45);
				SCDialogManager.Instance.SetupAndShowDialog(dialog, 45, DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false);
			}
			
			dialog.SetNameAndDescription(inHeader,inDescription);
			
			SCTileMapScene tmpScene = SCUserInterfaceManager.Instance().GetGameScene();
			tmpScene.MoveToPoint(inPosition);
		}

		/// <summary>
		/// Gated by the same tutorial callback as ShowTerrainLockedDialog. It passes the entity id,
		/// with number and state both 0, so the dialog shows the entity's lock info for the plot
		/// found at inPosition.
		/// </summary>
		public void ShowLockedDialog(int inEntityId, Neuron.CPoint inPosition)
		{
			if(SCTutorialManager.Instance().GetTutorialHandler().TerrainInfoCallback())
			{
				TerrainItemInfoScene dialog = (TerrainItemInfoScene)SceneHandler.Instance().GetDialogScene(22001);
				if(dialog == null)
				{
					dialog = SCDialogManager.Instance.LoadDialogFor<TerrainItemInfoScene>(22001, 45);
					SCDialogManager.Instance.SetupAndShowDialog(dialog, 45, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
				}
				
				int terrainGroup = SCTerrainPlotConfigManager.Instance().GetTerrainPlotIdForTerrainPosition(inPosition);
				dialog.SetInfo(terrainGroup, inEntityId, 0, 0);
				
				SCTileMapScene tmpScene = SCUserInterfaceManager.Instance().GetGameScene();
				tmpScene.MoveToPoint(inPosition);
			}
		}

		public void ShowOrderDeliveryBreakScene()
		{
			OrderDeliveryBreakScene dialog = (OrderDeliveryBreakScene)SceneHandler.Instance().GetDialogScene(15050);
			if(dialog == null)
			{
				dialog = SCDialogManager.Instance.LoadDialogFor<OrderDeliveryBreakScene>(15050, 45);
				SCDialogManager.Instance.SetupAndShowDialog(dialog, 45, DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false);
			}Neuron.CSize imageDim;
			
			// The camera targets the first object with entity id 10095. When none exists, only the
			// dialog is shown.
			List<SCGameObject> list = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10095);
			
			if(list.Count > 0)
			{
				SCGameObject obj = list[0];
				Neuron.CPoint point = obj.GetTilePosition();
				
				SCTiledGameEntity entity = (SCTiledGameEntity)obj.GetGameEntityRef();
				Neuron.CSize dim = entity.GetDimension();
				
				// The tile point is centred with (size+1)/2 and converted to a map position. It is
				// raised by the height of the entity's first image, and then converted back to
				// tile coordinates, so the camera aims at the top of the sprite rather than its
				// base.
				point.x -= (dim.width+1.0f)/2.0f;
				point.y -= (dim.height+1.0f)/2.0f;
				
				Neuron.CTileMap map = SCUserInterfaceManager.Instance().GetGameScene().GetTileMapInfo();
				
				Neuron.CPoint p = map.PositionForTileCoord(point);
				imageDim = entity.GetImageSize(0);
				p.y -= imageDim.height;
				point = map.TileCoordForPosition(p);
				
				SCTileMapScene tmpScene = SCUserInterfaceManager.Instance().GetGameScene();
				tmpScene.MoveToPoint(point);
				
			}
		}

		/// <summary>
		/// Set up with inTerrainGroupId only when first loaded. A dialog that is returned is just
		/// made visible and keeps its earlier terrain group.
		/// </summary>
		public void ShowCateringCoolDownScene(int inTerrainGroupId)
		{
			CateringCoolDownScene dialog = (CateringCoolDownScene)SceneHandler.Instance().GetDialogScene(15059);
			if(dialog == null)
			{
				dialog = SCDialogManager.Instance.LoadDialogFor<CateringCoolDownScene>(15059, 75);
				SCDialogManager.Instance.SetupAndShowDialog(dialog, 75, DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false);
				dialog.SetupScene(inTerrainGroupId);
			}
			else
			{
				dialog.gameObject.SetIsVisible(true);
			}
		}

		/// <summary>
		/// All work, including the camera pan, happens only when no such dialog is returned; an
		/// existing one is left untouched.
		/// </summary>
		public void ShowSpecialDecorativeStatusScene(uint inObjectID)
		{
			SplDecorativeStatusScene dialog = (SplDecorativeStatusScene)SceneHandler.Instance().GetDialogScene(15073);
			if(dialog == null)
			{
				dialog = SCDialogManager.Instance.LoadDialogFor<SplDecorativeStatusScene>(15073, 45);
				SCDialogManager.Instance.SetupAndShowDialog(dialog, 45, DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false);
				dialog.SetupScene((int)inObjectID);

				SCGameObject gameObj = SCGameObjectManager.Instance.GetGameObjectFromId(inObjectID);
				SCGameEntity gameEntity = gameObj.GetGameEntityRef();
				SCTileMapScene gameScene = SCUserInterfaceManager.Instance().GetGameScene();
				Neuron.CPoint objectPosition = gameObj.GetTilePosition();

				SCTileMapScene gameSceneObject = SCGameObjectManager.Instance.GetTileMapScene();
				Neuron.CPoint p = gameSceneObject.GetTileMapInfo().PositionForTileCoord(objectPosition);

				Neuron.CRenderElement renderElement = gameObj.GetRenderElementRef();

				// Lifts the map position by the height of the object's render frame before
				// converting back to tile coordinates, so the target sits at the top of the
				// object's image.
				p.y -= renderElement.GetFrame().size.height;

				objectPosition = gameSceneObject.GetTileMapInfo().TileCoordForPosition(p);

				Neuron.CSize entityDimension = ((SCTiledGameEntity)gameEntity).GetDimension();
				// As for crops, a flipped object swaps width and height when the footprint is
				// subtracted.
				if(gameObj.GetIsObjectFlipped())
				{
					objectPosition.x -= entityDimension.height;
					objectPosition.y -= entityDimension.width;
				}
				else
				{
					objectPosition.x -= entityDimension.width;
					objectPosition.y -= entityDimension.height;
				}

				gameScene.MoveToPoint(objectPosition);	
			}
		}
	}
}
