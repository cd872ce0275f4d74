/*
 * Opens the game's dialog scenes for storage, recipes, stores, the food truck, friends, watering,
 * game sync, offers and settings, and runs the shared goal control on the main UI for special
 * events and daily challenges. Nearly every Show method follows one pattern: ask SceneHandler for
 * the open dialog of a scene type, and if there is none, load it through SCDialogManager at a
 * priority, show it at a point, then configure it. If one is already open, most only make it
 * visible again and leave its earlier setup as it was. The goal-control methods share
 * mSplEventGoalControl, its reference object and one sparkle index that cycles through three
 * sparkle objects. The Update methods hide the control once the countdown reaches zero.
 */
using System.Collections.Generic;
using System.Timers;
using UnityEngine;
using UnityEngine.UI;
using Neuron;
using SegTar;

namespace StarChef
{
	public partial class UserInterfaceScene : MonoBehaviour
    {
        /// <summary>
        /// When the offer-source argument of ShowOfferPackScene or ShowGeneralOfferPackScene equals
        /// this value, the SegTar events flag is on, and offerSourceId is positive, a view is
        /// reported to SegTarEventsManager.
        /// </summary>
        const int SEGTAR_OFFER_SOURCE = 4;

        /*** public functions ***/
        public void ShowBackyardItemsScene(CPoint inScreenPos)
        {

            // GetDialogScene returns the open instance of this scene type or null. Null means a
            // fresh dialog is loaded and shown at inScreenPos. Otherwise the existing one is only
            // made visible, so inScreenPos has no effect on a reused dialog.
            BackyardItemsScene lBackyardItemScene = (BackyardItemsScene)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.BackyardItemsScene);

            if (lBackyardItemScene == null)
            {
                lBackyardItemScene = SCDialogManager.Instance.LoadDialogFor<BackyardItemsScene>(SceneHandler.SceneType.BackyardItemsScene, SCDialogManager.SC_DIALOG_RECIPEMENU_PRIORITY);
                // The CPoint screen position is converted to a Vector2 because SetupAndShowDialog
                // takes Unity vectors. The same priority constant is used both to load and to
                // show.
                SCDialogManager.Instance.SetupAndShowDialog(lBackyardItemScene, SCDialogManager.SC_DIALOG_RECIPEMENU_PRIORITY, new Vector2(inScreenPos.x, inScreenPos.y), 1, 0);
            }
            else
            {
                lBackyardItemScene.gameObject.SetIsVisible(true);
            }
        }

        /*** public functions ***/
        public void ShowRecipeMenu(uint inNewRecipeId)
        {
            // Looks up the recipe entity only to learn which menu page it belongs to. An id with
            // no entity returns without opening anything.
            SCGameEntity lGameEntity = SCGameEntityManager.Instance.GetGameEntity(SCGameEntityTypes.eSCGameEntityTypeRecipe, inNewRecipeId);
            if (lGameEntity != null)
            {
                // The entity's subtype, a uint, is cast straight to SCRecipeSubTypes. It then
                // selects the page that FlipToPageIndex opens for this recipe.
                ShowRecipeMenu((SCRecipeSubTypes)lGameEntity.GetEntitySubType(), inNewRecipeId);
            }
        }
        /// <summary>
        /// With no arguments, the menu opens on the appetizer page and passes recipe id 0 to
        /// SetNewRecipeID.
        /// </summary>
        public void ShowRecipeMenu(SCRecipeSubTypes inRecipeType = SCRecipeSubTypes.eSCRecipeTypeAppetizer, uint inNewRecipeId = 0)
        {
            MenuViewScene lMenuScene = (MenuViewScene)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.MenuViewScene);

            if (lMenuScene == null)
            {
                lMenuScene = SCDialogManager.Instance.LoadDialogFor<MenuViewScene>(SceneHandler.SceneType.MenuViewScene, SCDialogManager.SC_DIALOG_RECIPEMENU_PRIORITY);
                SCDialogManager.Instance.SetupAndShowDialog(lMenuScene, SCDialogManager.SC_DIALOG_RECIPEMENU_PRIORITY, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0);

                // SetNewRecipeID runs before InitializeMenuScene and FlipToPageIndex, so both of
                // them run with the new id already stored on the scene.
                lMenuScene.SetNewRecipeID(inNewRecipeId);
                lMenuScene.InitializeMenuScene();
                lMenuScene.FlipToPageIndex(inRecipeType, true);
            }
            else
            {
                // Unlike most reuse branches in this file, this one applies the new recipe id and
                // page before showing. An already-open menu therefore jumps to the requested page.
                lMenuScene.SetNewRecipeID(inNewRecipeId);
                lMenuScene.FlipToPageIndex(inRecipeType, true);
                lMenuScene.gameObject.SetIsVisible(true);
            }
        }
        /// <summary>
        /// The steam table, refrigerator and wooden cabinet methods all share the single
        /// StorageUIScene type and differ only in the tab given to SetupScene. If any storage
        /// dialog is already open, it is only made visible again. Its current tab and
        /// StorageGameObjectID stay as they were, so asking for another storage while one is open
        /// does not switch tabs.
        /// </summary>
        public void ShowRecipeStoreScene(uint inGameObjectID, CPoint inScreenPoint
            , bool inShouldAutomaticallyShowAllViews)
        {
            StorageUIScene lStorageScene = (StorageUIScene)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.StorageUIScene);
            if (lStorageScene == null)
            {
                lStorageScene = SCDialogManager.Instance.LoadDialogFor<StorageUIScene>(SceneHandler.SceneType.StorageUIScene, SCDialogManager.SC_DIALOG_STORAGE_PRIORITY);
                // StorageGameObjectID is assigned before SetupAndShowDialog and SetupScene, so the
                // scene already knows its storage object when it is shown and its tab is built.
                lStorageScene.StorageGameObjectID = inGameObjectID;

                SCDialogManager.Instance.SetupAndShowDialog(lStorageScene, SCDialogManager.SC_DIALOG_STORAGE_PRIORITY, new Vector2(inScreenPoint.x, inScreenPoint.y), 1, 0);
                lStorageScene.SetupScene(StorageUITabNames.eStorageUITabSteamTable, inShouldAutomaticallyShowAllViews);
            }
            else
            {
                lStorageScene.gameObject.SetIsVisible(true);
            }
        }
        /// <summary>
        /// Same flow as the steam table version, opening the refrigerator tab. Here
        /// inShouldAutomaticallyShowAllViews defaults to false.
        /// </summary>
        public void ShowStoreRefrigeratorScene(uint inGameObjectID, CPoint inScreenPoint, bool inShouldAutomaticallyShowAllViews = false)
        {
            StorageUIScene lStorageScene = (StorageUIScene)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.StorageUIScene);
            if (lStorageScene == null)
            {
                lStorageScene = SCDialogManager.Instance.LoadDialogFor<StorageUIScene>(SceneHandler.SceneType.StorageUIScene, SCDialogManager.SC_DIALOG_STORAGE_PRIORITY);
                lStorageScene.StorageGameObjectID = inGameObjectID;
                SCDialogManager.Instance.SetupAndShowDialog(lStorageScene, SCDialogManager.SC_DIALOG_STORAGE_PRIORITY, new Vector2(inScreenPoint.x, inScreenPoint.y), 1, 0);
                lStorageScene.SetupScene(StorageUITabNames.eStorageUITabRefrigerator , inShouldAutomaticallyShowAllViews);
            }
            else
            {
                lStorageScene.gameObject.SetIsVisible(true);
            }
        }
        /// <summary>
        /// Same flow again, opening the wooden rack tab of the shared storage dialog.
        /// </summary>
        public void ShowStoreWoodenCabinetScene(uint inGameObjectID, CPoint inScreenPoint
            , bool inShouldAutomaticallyShowAllViews)
        {
            StorageUIScene lStorageScene = (StorageUIScene)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.StorageUIScene);
            if (lStorageScene == null)
            {
                lStorageScene = SCDialogManager.Instance.LoadDialogFor<StorageUIScene>(SceneHandler.SceneType.StorageUIScene, SCDialogManager.SC_DIALOG_STORAGE_PRIORITY);
                lStorageScene.StorageGameObjectID = inGameObjectID;

                SCDialogManager.Instance.SetupAndShowDialog(lStorageScene, SCDialogManager.SC_DIALOG_STORAGE_PRIORITY, new Vector2(inScreenPoint.x, inScreenPoint.y), 1, 0);
                lStorageScene.SetupScene(StorageUITabNames.eStorageUITabWoodenRack, inShouldAutomaticallyShowAllViews);
            }
            else
            {
                lStorageScene.gameObject.SetIsVisible(true);
            }
        }
        /// <summary>
        /// inSlotId reaches the picker only when it is newly loaded. A reused picker keeps the slot
        /// it was first set up with.
        /// </summary>
        public void ShowStoreItemPickScene(uint inSlotId)
        {
            StoreItemPickScene lStoreItemPickScene = (StoreItemPickScene)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.StoreItemPickScene);

            if (lStoreItemPickScene == null)
            {
                lStoreItemPickScene = SCDialogManager.Instance.LoadDialogFor<StoreItemPickScene>(SceneHandler.SceneType.StoreItemPickScene, SCDialogManager.SC_DIALOG_STORE_ITEMPICK_PRIORITY);
                SCDialogManager.Instance.SetupAndShowDialog(lStoreItemPickScene, SCDialogManager.SC_DIALOG_STORE_ITEMPICK_PRIORITY, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0);
                lStoreItemPickScene.SetupScene(inSlotId);
            }
            else
            {
                lStoreItemPickScene.gameObject.SetIsVisible(true);
            }
        }

        /// <summary>
        /// There is no else branch here. If the chef circle dialog is already open, the call does
        /// nothing at all, not even making it visible. inPriority is passed as the last integer to
        /// SetupAndShowDialog, and inTab is applied after showing.
        /// </summary>
        public void ShowChefCircleScene(int inTab = 1, int inPriority = 0)
        {
            ChefCircleScene lChefCircleScene = (ChefCircleScene)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.ChefCircleScene);

            if (lChefCircleScene == null)
            {
                lChefCircleScene = SCDialogManager.Instance.LoadDialogFor<ChefCircleScene>(SceneHandler.SceneType.ChefCircleScene, SCDialogManager.SC_DIALOG_CHEF_CIRCLE_PRIORITY);
                SCDialogManager.Instance.SetupAndShowDialog(lChefCircleScene, SCDialogManager.SC_DIALOG_CHEF_CIRCLE_PRIORITY, DialogScene.SC_DIALOG_DEFAULT_PT, 1, inPriority );
                lChefCircleScene.SetupScene(inTab);
            }

        }
        public void ShowChefStoreScene(CPoint inScreenPoint)
        {
            int lCurrencyBtnToHighlight = 0;
            // The point (-1, -1) is treated as a special input. It switches the value handed to
            // SetupAndShowDialog from 0 to 1, and that same point is still used as the dialog
            // position.
            if (CGeometry.CPointEqualToPoint(inScreenPoint, CGeometry.CPointMake(-1.0f, -1.0f))/** Magic Number */)
            {
                lCurrencyBtnToHighlight = 1;
            }

            ChefStoreScene lChefStoreScene = (ChefStoreScene)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.ChefStoreScene);

            if (lChefStoreScene == null)
            {
                lChefStoreScene = SCDialogManager.Instance.LoadDialogFor<ChefStoreScene>(SceneHandler.SceneType.ChefStoreScene, SCDialogManager.SC_DIALOG_RECIPEMENU_PRIORITY+1);
                SCDialogManager.Instance.SetupAndShowDialog(lChefStoreScene, SCDialogManager.SC_DIALOG_RECIPEMENU_PRIORITY, new UnityEngine.Vector2(inScreenPoint.x, inScreenPoint.y), 1, lCurrencyBtnToHighlight);
            }
            else
            {
                lChefStoreScene.gameObject.SetIsVisible(true);
            }

        }
        /// <summary>
        /// Three branches are checked in this order. If the chef store is disabled by config, an
        /// unlock-at dialog is shown over the food truck. If the game runs on a local save and the
        /// server is unreachable, a no-service alert is shown and the truck is parked. Otherwise
        /// the food truck dialog opens.
        /// </summary>
        public void ShowFoodTruckScene(CPoint inScreenPoint)
        {
            if( SCGameVariablesConfigManager.Instance().IsChefStoreDisabled() )
            {
                // Only the first object of the current truck type is used. An empty list means
                // nothing is shown in this branch.
                int lFoodTruckTypeID = SCFoodTruckManager.Instance.GetCurrentFoodTruckType();
                List<SCGameObject> lFoodTruckList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)lFoodTruckTypeID);
                if (lFoodTruckList.Count > 0)
                {
                    SCGameObject lFoodTruckObject = lFoodTruckList[0];
                    if (lFoodTruckObject != null)
                    {
                        SCGameEntity lFoodTruckEntity = lFoodTruckObject.GetGameEntityRef();
                        CPoint lGridTruckPosition = lFoodTruckObject.GetTilePosition();
                        CSize lGridTruckSize = ((SCTiledGameEntity)lFoodTruckEntity).GetDimension();
                        // Moves the tile position back by half the truck's footprint, rounded up,
                        // to place the dialog. For example, a 3-by-3 truck at tile (10, 12) gives
                        // (10 - 2, 12 - 2) = (8, 10).
                        lGridTruckPosition.x -= (lGridTruckSize.width + 1) / 2;
                        lGridTruckPosition.y -= (lGridTruckSize.height + 1) / 2;

                        int lSeconds = SCGameVariablesConfigManager.Instance().GetDisableChefStoreDuration();

                        string lTempUnavail =CLocalizationManager.Instance().GetLocalizedStringForKey("TEMP_UNAVAIL");;
                        string lDuration = string.Empty;
                        // Seconds are turned into whole minutes by integer division. At 60 minutes
                        // or more, the hours text is used instead. For example, 5400 s gives 90
                        // min, which becomes 1 hour with TEMP_UNAVAIL_HRS. 1800 s gives 30 min
                        // with TEMP_UNAVAIL_MINS. Anything under 60 s shows 0 minutes.
                        int lTimeToShow = lSeconds / 60;
                        if(lTimeToShow >= 60)
                        {
                            int lNumHours = lTimeToShow / 60;
                            lTempUnavail = CLocalizationManager.Instance().GetLocalizedStringForKey("TEMP_UNAVAIL_HRS");
                            lDuration = CUtilities.CStringWithFormat(lTempUnavail, lNumHours);
                        }
                        else
                        {
                            lTempUnavail = CLocalizationManager.Instance().GetLocalizedStringForKey("TEMP_UNAVAIL_MINS");
                            lDuration = CUtilities.CStringWithFormat(lTempUnavail, lTimeToShow);
                        }
                        // The truck's name becomes the dialog title, and the formatted duration is
                        // shown at the adjusted truck tile.
                        ShowUnlockAtDialog(lFoodTruckEntity.GetEntityName(), lDuration, lGridTruckPosition, true);
                    }
                }
            }
			//Check if LocalService for Client
			else if(SCGameTimeManager.Instance().IsInLocalSave() && !SCNetworkInterface.Instance().IsServerReachable())
			{
				// Uses the same first-truck lookup as the branch above. Here the alert is titled
				// with the truck's name, and the truck is then parked.
				int lFoodTruckTypeID = SCFoodTruckManager.Instance.GetCurrentFoodTruckType();
				List<SCGameObject> lFoodTruckList = SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)lFoodTruckTypeID);
				if(lFoodTruckList.Count > 0)
				{
					SCGameObject lFoodTruckObject = lFoodTruckList[0];
					if(lFoodTruckObject != null)
					{
						SCGameEntity lFoodTruckEntity = lFoodTruckObject.GetGameEntityRef();
				     	SCUtilities.ShowAlertDialogForString(lFoodTruckEntity.GetEntityName(),CLocalizationManager.Instance().GetLocalizedStringForKey("NO_SERVICE_NOW"), 100, "RETRY_LATER");
						// The cast requires the truck object to be an SCVehicle. Any other runtime
						// type would throw InvalidCastException after the alert has already been
						// shown.
						SCVehicle lVehicle = (SCVehicle)lFoodTruckObject;
						lVehicle.SetParkOn();
					}
				}
			}
            else
            {
                // The tap sound plays on every call that reaches this branch, including when an
                // open food truck dialog is only being made visible again.
                SCAudioManager.SC_PLAY_SFX("starchef_tap_foodtruck");
                int lCurrencyBtnToHighlight = 0;
                // This is the same (-1, -1) test as in ShowChefStoreScene, and it selects the last
                // argument to SetupAndShowDialog.
                if (CGeometry.CPointEqualToPoint(inScreenPoint, CGeometry.CPointMake(-1.0f, -1.0f))/** Magic Number */)
                {
                    lCurrencyBtnToHighlight = 1;
                }

                FoodTruckScene lFTScene = (FoodTruckScene)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.FoodTruckScene);

                if (lFTScene == null)
                {
                    lFTScene = SCDialogManager.Instance.LoadDialogFor<FoodTruckScene>(SceneHandler.SceneType.FoodTruckScene, SCDialogManager.SC_DIALOG_RECIPEMENU_PRIORITY);
                    SCDialogManager.Instance.SetupAndShowDialog(lFTScene, SCDialogManager.SC_DIALOG_RECIPEMENU_PRIORITY, new UnityEngine.Vector2(inScreenPoint.x, inScreenPoint.y), 1, lCurrencyBtnToHighlight);
                }
                else
                {
                    lFTScene.gameObject.SetIsVisible(true);
                }
            }
        }
        public void ShowInviteFriendsScene()
        {
            InviteFriendScene lInviteFriendScene = (InviteFriendScene)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.InviteFriendScene);
            if (lInviteFriendScene == null)
            {
                lInviteFriendScene = SCDialogManager.Instance.LoadDialogFor<InviteFriendScene>(SceneHandler.SceneType.InviteFriendScene, SCDialogManager.SC_DIALOG_CHANGE_FRIENDS_PRIORITY);
				// Unlike most dialogs here, this one passes 0 instead of 1 as the fourth argument
				// to SetupAndShowDialog.
				SCDialogManager.Instance.SetupAndShowDialog(lInviteFriendScene, SCDialogManager.SC_DIALOG_CHANGE_FRIENDS_PRIORITY, DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0);
            }
            else
            {
                lInviteFriendScene.gameObject.SetIsVisible(true);
            }
        }
        public void ShowAskFriendScene()
        {
        }
        /// <summary>
        /// Only a newly loaded watering dialog also scrolls the tile map to the watered object. The
        /// reuse branch just makes the dialog visible and leaves the map where it is.
        /// </summary>
        public void ShowWateringAddingScene(uint inObjectId)
        {
            AddWaterScene lWaterScene = (AddWaterScene)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.AddWaterScene);

            if (lWaterScene == null)
            {
                lWaterScene = SCDialogManager.Instance.LoadDialogFor<AddWaterScene>(SceneHandler.SceneType.AddWaterScene, SCDialogManager.SC_DIALOG_RECIPEMENU_PRIORITY);
                SCDialogManager.Instance.SetupAndShowDialog(lWaterScene, SCDialogManager.SC_DIALOG_RECIPEMENU_PRIORITY, DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0);
                lWaterScene.SetupScene(inObjectId);
				// Move tile map so the plant is at top location
                SCTileMapScene lTileMap = SCUserInterfaceManager.Instance().GetGameScene();
                // The object and its entity are used without checks. inObjectId must name an
                // existing object, and its entity must be an SCTiledGameEntity because of the cast
                // below.
                SCGameObject lGameObject = SCGameObjectManager.Instance.GetGameObjectFromId(inObjectId);
                SCGameEntity lGameEntity = lGameObject.GetGameEntityRef();
                CPoint lTile = lGameObject.GetTilePosition();

                SCTileMapScene lGameObjectMapScene = SCGameObjectManager.Instance.GetTileMapScene();
                // The target is worked out in map coordinates: the tile is converted to a map
                // position, adjusted by the object's frame height, then converted back to a tile.
                CPoint lObjectMapPosition = lGameObjectMapScene.GetTileMapInfo().PositionForTileCoord(lTile);

                CRenderElement lRenderElement = lGameObject.GetRenderElementRef();
                SCGameEntityTypes lEntityType    = lGameEntity.GetEntityType();
                uint lEntitySubType              = lGameEntity.GetEntitySubType();
                // Only farm items of these two subtypes are raised. On iPad the point moves up by
                // one frame height, and elsewhere by 1.25 frame heights. For example, a frame 80
                // high moves the point by 80 on iPad and by 80 + 20 = 100 otherwise. Every other
                // entity keeps its original map position.
                if (lEntityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems && lEntitySubType == 5/**Magic Number */)
                {
                    if (SCUtilities.IsDeviceIPad())
                    {
                        lObjectMapPosition.y = lObjectMapPosition.y - lRenderElement.GetFrame().size.height;
                    }
                    else
                    {
                        lObjectMapPosition.y = lObjectMapPosition.y - (lRenderElement.GetFrame().size.height + lRenderElement.GetFrame().size.height / 4);
                    }
                }
                else if(lEntityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems && lEntitySubType == 4/**Magic Number */)
                {
                    if (SCUtilities.IsDeviceIPad())
                    {
                        lObjectMapPosition.y = lObjectMapPosition.y - lRenderElement.GetFrame().size.height;
                    }
                    else
                    {
                        lObjectMapPosition.y = lObjectMapPosition.y - (lRenderElement.GetFrame().size.height + lRenderElement.GetFrame().size.height / 4);
                    }
                }

                lTile = lGameObjectMapScene.GetTileMapInfo().TileCoordForPosition(lObjectMapPosition);
                CSize lSize = ((SCTiledGameEntity)lGameEntity).GetDimension();

                // A flipped object has its footprint turned, so width and height swap axes. For
                // example, a 2-wide, 3-high object at tile (10, 10) becomes (8, 7) when not
                // flipped and (7, 8) when flipped.
                if (lGameObject.GetIsObjectFlipped())
                {
                    lTile.x -= lSize.height;
                    lTile.y -= lSize.width;
                }
                else
                {
                    lTile.x -= lSize.width;
                    lTile.y -= lSize.height;
                }
                lTileMap.MoveToPoint(lTile, null, false);
            }
            else
            {
                lWaterScene.gameObject.SetIsVisible(true);
            }
        }
        public void ShowGameSyncAlertDialog(int inGameSyncType,string inUserName , string inUserLevelNumber)
        {
            // This is a one-shot guard. The flag is set before any lookup, so every later call
            // returns at once, even after the dialog has closed. CloseGameCenterLoginAlert does
            // not clear the flag.
            if(mHasShownGameSyncAlertDialog == true)
            {
                return;
            }
            mHasShownGameSyncAlertDialog = true;
            GameCenterLoginAlertDialog lGameSyncScene = (GameCenterLoginAlertDialog)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.GameCenterLoginAlertDialog);
            if (lGameSyncScene == null)
            {
                lGameSyncScene = SCDialogManager.Instance.LoadDialogFor<GameCenterLoginAlertDialog>(SceneHandler.SceneType.GameCenterLoginAlertDialog, SCDialogManager.SC_DIALOG_GAMESYNC_PRIORITY);
                // The extra true argument and the value 4 here differ from the usual 1, 0 call.
                // SetupScene then receives the sync type, user name and level after the dialog is
                // shown.
                SCDialogManager.Instance.SetupAndShowDialog(lGameSyncScene, SCDialogManager.SC_DIALOG_GAMESYNC_PRIORITY, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 4, true);
                lGameSyncScene.SetupScene(inGameSyncType, inUserName, inUserLevelNumber);
            }
            else
            {
                lGameSyncScene.gameObject.SetIsVisible(true);
            }
        }

        public void CloseGameCenterLoginAlert()
        {
            // Closes the login alert only if one is open. With no open dialog the call does
            // nothing.
            GameCenterLoginAlertDialog lGameSyncScene = (GameCenterLoginAlertDialog)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.GameCenterLoginAlertDialog);
            if (lGameSyncScene != null)
            {
                lGameSyncScene.CloseDialog();
            }
        }

        public void ShowGameSyncConfirmDialog(int inGameSyncType,int inLevelNumber)
        {
            GCSyncAlertDialog lGCSyncNotifyScene = (GCSyncAlertDialog)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.GCSyncAlertDialog);
            if(lGCSyncNotifyScene == null)
            {
                lGCSyncNotifyScene = SCDialogManager.Instance.LoadDialogFor<GCSyncAlertDialog>(SceneHandler.SceneType.GCSyncAlertDialog, SCDialogManager.SC_DIALOG_GCSYNC_ALERT_PRIORITY);
                // The sync type and level are stored before SetupAndShowDialog, so they are in
                // place while the dialog is shown. A reused dialog keeps its earlier values.
                lGCSyncNotifyScene.SetGameSyncInfo(inGameSyncType, inLevelNumber);
                SCDialogManager.Instance.SetupAndShowDialog(lGCSyncNotifyScene, SCDialogManager.SC_DIALOG_GCSYNC_ALERT_PRIORITY, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0);
            }
            else
            {
                lGCSyncNotifyScene.gameObject.SetIsVisible(true);
            }
        }

        public void ShowGameCenterPlayCurrentAlert(int inGCLevelNumber)
        {
            GCPlayCurrentAlertDialog lGCPlayCurrentScene = (GCPlayCurrentAlertDialog)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.GCPlayCurrentAlertDialog);
            if(lGCPlayCurrentScene == null)
            {
                lGCPlayCurrentScene = SCDialogManager.Instance.LoadDialogFor<GCPlayCurrentAlertDialog>(SceneHandler.SceneType.GCPlayCurrentAlertDialog, SCDialogManager.SC_DIALOG_GAMESYNC_PRIORITY);
                // The level number is set before the dialog is shown. The reuse branch does not
                // apply a new level.
                lGCPlayCurrentScene.SetGCLevelNumber(inGCLevelNumber);
                SCDialogManager.Instance.SetupAndShowDialog(lGCPlayCurrentScene, SCDialogManager.SC_DIALOG_GAMESYNC_PRIORITY, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0);
            }
            else
            {
                lGCPlayCurrentScene.gameObject.SetIsVisible(true);
            }
        }

        public void ShowIncreasedMaxGoodiesDialog(int inAreaId)
        {
            IncreasedGoodiesMaxCount lIncreaseMaxGoodiesScene = (IncreasedGoodiesMaxCount)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.IncreasedGoodiesMaxCount);
            if(lIncreaseMaxGoodiesScene == null)
            {
                lIncreaseMaxGoodiesScene = SCDialogManager.Instance.LoadDialogFor<IncreasedGoodiesMaxCount>(SceneHandler.SceneType.IncreasedGoodiesMaxCount, SCDialogManager.SC_DIALOG_INGREDIENTS_PRIORITY);
                // The area id is stored before showing. This dialog passes 1 as the last integer
                // to SetupAndShowDialog, where most dialogs pass 0.
                lIncreaseMaxGoodiesScene.SetUnlockAreaId(inAreaId);
                
                SCDialogManager.Instance.SetupAndShowDialog(lIncreaseMaxGoodiesScene, SCDialogManager.SC_DIALOG_INGREDIENTS_PRIORITY, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 1);
            }
            else
            {
                lIncreaseMaxGoodiesScene.gameObject.SetIsVisible(true);
            }
        }

        public void ShowStorageFullDialog(int inStorageSubType)
        {
            StorageFullDialog lStorageFullScene = (StorageFullDialog)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.StorageFullDialog);
            if (lStorageFullScene == null)
            {
                lStorageFullScene = SCDialogManager.Instance.LoadDialogFor<StorageFullDialog>(SceneHandler.SceneType.StorageFullDialog, SCDialogManager.SC_DIALOG_CONSTRUCTOR_PRIORITY);
                SCDialogManager.Instance.SetupAndShowDialog(lStorageFullScene, SCDialogManager.SC_DIALOG_CONSTRUCTOR_PRIORITY, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0);
                // The storage subtype is applied only after the dialog is shown, and only when it
                // is newly loaded.
                lStorageFullScene.SetupStorageFullDialog(inStorageSubType);
            }
            else
            {
                lStorageFullScene.gameObject.SetIsVisible(true);
            }
        }

        public void ShowSpecialObjectUI(uint inSpecialObjectID)
        {
            SpecialObjectUIScene lSpecialObjectScene = (SpecialObjectUIScene)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.SpecialObjectUIScene);

            if (lSpecialObjectScene == null)
            {
                lSpecialObjectScene = SCDialogManager.Instance.LoadDialogFor<SpecialObjectUIScene>(SceneHandler.SceneType.SpecialObjectUIScene, SCDialogManager.SC_DIALOG_RECIPEMENU_PRIORITY);
                SCDialogManager.Instance.SetupAndShowDialog(lSpecialObjectScene, SCDialogManager.SC_DIALOG_RECIPEMENU_PRIORITY, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0);
                // Object details are loaded after showing, on fresh load only. A reused dialog
                // keeps the object it first loaded.
                lSpecialObjectScene.LoadObjectDetailsFor(inSpecialObjectID);
            }
            else
            {
                lSpecialObjectScene.gameObject.SetIsVisible(true);
            }
        }

        public void ShowWineCounterUI(uint inObjectId)
        {
            // Works out where to open the dialog from the object's own position, so the caller
            // gives no screen point. The object must exist and its entity must be an
            // SCTiledGameEntity.
            SCGameObject lGameObject = SCGameObjectManager.Instance.GetGameObjectFromId(inObjectId);
            SCGameEntity lGameEntity = lGameObject.GetGameEntityRef();
            CPoint lTile = lGameObject.GetTilePosition();
            CSize lSize = ((SCTiledGameEntity)lGameEntity).GetDimension();
            // Steps back by half the footprint, converts the tile to a map position, then to a
            // screen point. For example, a 4-by-2 counter at tile (20, 20) uses tile (18, 19).
            lTile.x -= lSize.width / 2;
            lTile.y -= lSize.height / 2;
            SCTileMapScene lGameObjectMapScene = SCGameObjectManager.Instance.GetTileMapScene();
            CPoint lObjectMapPosition = lGameObjectMapScene.GetTileMapInfo().PositionForTileCoord(lTile);
            CPoint lScreenPoint = lGameObjectMapScene.GetScreenPoint(lObjectMapPosition);

            // The ambience sound plays on every call, whether the dialog is new or reused.
            SCAudioManager.SC_PLAY_SFX("starchef_sfx_wine_ambience");

            float lPriority = SCDialogManager.SC_DIALOG_RECIPEMENU_PRIORITY;

            WineCounterUIScene lWineCounterUIScene = (WineCounterUIScene)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.StoreWineCounter);

            if (lWineCounterUIScene == null)
            {
                lWineCounterUIScene = SCDialogManager.Instance.LoadDialogFor<WineCounterUIScene>(SceneHandler.SceneType.StoreWineCounter, (int)lPriority);
                SCDialogManager.Instance.SetupAndShowDialog(lWineCounterUIScene, (int)lPriority, new Vector2(lScreenPoint.x, lScreenPoint.y), 1, 0);
                // The object id is cast from uint to int before the details are loaded.
                lWineCounterUIScene.LoadObjectDetailsFor((int)inObjectId);
            }
            else
            {
                lWineCounterUIScene.gameObject.SetIsVisible(true);
            }
        }

        public void RemoveApplicancesScene()
        {
            // Each Remove method closes a dialog by a fixed numeric id passed straight to
            // CloseDialogScene, not by a SceneHandler.SceneType value.
            SceneHandler.Instance().CloseDialogScene(15012);
        }
        public void RemoveDecorativesScene()
        {
            SceneHandler.Instance().CloseDialogScene(15016);
        }

        public void RemoveIngredientsScene()
        {
            SceneHandler.Instance().CloseDialogScene(15017);
        }

        public void RemoveStaffsScene()
        {
            SceneHandler.Instance().CloseDialogScene(15015);
        }

        public void ShowAdvancedSettingScene()
        {
            AdvancedSettingScene lAdvancedSettingScene = (AdvancedSettingScene)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.AdvancedSettingScene);

            if (lAdvancedSettingScene == null)
            {
                lAdvancedSettingScene = SCDialogManager.Instance.LoadDialogFor<AdvancedSettingScene>(SceneHandler.SceneType.AdvancedSettingScene, SCDialogManager.SC_DIALOG_SETTINGS_PRIORITY);
                SCDialogManager.Instance.SetupAndShowDialog(lAdvancedSettingScene, SCDialogManager.SC_DIALOG_SETTINGS_PRIORITY, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0);
            }
            else
            {
                lAdvancedSettingScene.gameObject.SetIsVisible(true);
            }
        }
        public void ShowAboutScene()
        {
            AboutScene lAboutScene = (AboutScene)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.AboutScene);

            if (lAboutScene == null)
            {
                lAboutScene = SCDialogManager.Instance.LoadDialogFor<AboutScene>(SceneHandler.SceneType.AboutScene, SCDialogManager.SC_DIALOG_SETTINGS_PRIORITY);
                SCDialogManager.Instance.SetupAndShowDialog(lAboutScene, SCDialogManager.SC_DIALOG_SETTINGS_PRIORITY, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0);
            }
            else
            {
                lAboutScene.gameObject.SetIsVisible(true);
            }
        }
        /// <summary>
        /// There is no else branch. If a server selection dialog is already open, the call does
        /// nothing.
        /// </summary>
        public void ShowServerSelectionDialog()
        {
            ServerSelectionDialog lServerScene = (ServerSelectionDialog)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.ServerSelectionDialog);

            if (lServerScene == null)
            {
                lServerScene = SCDialogManager.Instance.LoadDialogFor<ServerSelectionDialog>(SceneHandler.SceneType.ServerSelectionDialog, SCDialogManager.SC_DIALOG_SERVER_CHANGE_PRIORITY);
                SCDialogManager.Instance.SetupAndShowDialog(lServerScene, SCDialogManager.SC_DIALOG_SETTINGS_PRIORITY, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0);
            }
        }
        public void ShowOfferPackScene(string inOfferPackId, int offerSource = 0, int offerSourceId = -1)
        {
            InAppOfferScene lInAppCoinsScene = (InAppOfferScene)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.InAppOfferScene);

            if (lInAppCoinsScene == null)
            {
                lInAppCoinsScene = SCDialogManager.Instance.LoadDialogFor<InAppOfferScene>(SceneHandler.SceneType.InAppOfferScene, SCDialogManager.SC_DIALOG_INAPP_PRIORITY + 1);
                SCDialogManager.Instance.SetupAndShowDialog(lInAppCoinsScene, SCDialogManager.SC_DIALOG_INAPP_PRIORITY + 1, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0);
                // The pack id reaches the dialog only on fresh load. A reused offer dialog keeps
                // showing the pack it was first given.
                lInAppCoinsScene.SetupSceneWithPackId(inOfferPackId);
            }
            else
            {
                lInAppCoinsScene.gameObject.SetIsVisible(true);
            }

			// The view is reported on every call that meets the conditions, even when the dialog
			// is only made visible again. For example, offerSource 4 with offerSourceId 12 reports
			// site 12. The default offerSourceId of -1 reports nothing.
			if (SCGameVariablesConfigManager.Instance().IsSetTarEventsEnabled() && offerSource == SEGTAR_OFFER_SOURCE)
			{
                var siteId = offerSourceId;
                if (siteId > 0)
                {
                    SegTarEventsManager.Instance.SegtarViewed(siteId);
                }
			}
        }

        public void ShowGeneralOfferPackScene(string inOfferPackId, int offerSource = 0, int offerSourceId = -1, bool inDelayIfTutorialActive = false)
        {
            InAppGeneralOfferScene lInAppCoinsScene = (InAppGeneralOfferScene)SceneHandler.Instance().GetDialogScene(SceneHandler.SceneType.InAppGeneralOfferScene);

            if (lInAppCoinsScene == null)
            {
                lInAppCoinsScene = SCDialogManager.Instance.LoadDialogFor<InAppGeneralOfferScene>(SceneHandler.SceneType.InAppGeneralOfferScene, SCDialogManager.SC_DIALOG_INAPP_PRIORITY + 1);
                // When inDelayIfTutorialActive is true, 3 and true are passed as the last two
                // arguments. Otherwise 0 and false are passed, as in the plain offer version.
                if (inDelayIfTutorialActive)
                {
                    SCDialogManager.Instance.SetupAndShowDialog(lInAppCoinsScene, SCDialogManager.SC_DIALOG_INAPP_PRIORITY + 1, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 3, inDelayIfTutorialActive);
                }
                else
                {
                    SCDialogManager.Instance.SetupAndShowDialog(lInAppCoinsScene, SCDialogManager.SC_DIALOG_INAPP_PRIORITY + 1, DialogScene.SC_DIALOG_DEFAULT_PT, 1, 0, false);
                }
                lInAppCoinsScene.SetupSceneWithPackId(inOfferPackId);
            }
            else
            {
                lInAppCoinsScene.gameObject.SetIsVisible(true);
            }

            // Same SegTar reporting rule as in ShowOfferPackScene. It also runs when an open
            // dialog is reused.
            if (SCGameVariablesConfigManager.Instance().IsSetTarEventsEnabled() && offerSource == SEGTAR_OFFER_SOURCE)
            {
                var siteId = offerSourceId;
                if (siteId > 0)
                {
                    SegTarEventsManager.Instance.SegtarViewed(siteId);
                }
            }
        }

        public void ShowSpecialEventGoalControlIfHiddenForEvent(int inEventId)
        {
        }
        public void ShowSpecialEventGoalControlAnimation()
        {
            // Plays the bounce guide animation and then the star blast on the goal control. These
            // are the same element and effects that the daily-challenge version uses.
            AnimationManager.Instance().LoadGuideAnimationForElement(mSplEventGoalControl, "guide/attribute_bounce", false);

            ShowSpecialAnimForElement(mSplEventGoalControl, "ui/star_blast_anim", "assets/images/particles", null);
        }

        public void ShowDailyChallengeGoalControlIfHiddenForEvent(int inEventId)
        {
        }
        public void ShowDailyChallengeGoalControlAnimation()
        {
            // Daily challenges reuse the same goal control as special events. Showing either one
            // sets the icon of that single shared control.
            var DCGoalControl = mSplEventGoalControl ;
            if (DCGoalControl != null)
            {
                AnimationManager.Instance().LoadGuideAnimationForElement(DCGoalControl, "guide/attribute_bounce", false);

                ShowSpecialAnimForElement(DCGoalControl, "ui/star_blast_anim", "assets/images/particles", null);
            }
        }

        public void ShowSpecialEventGoalControlForEvent(int inEventId)
        {
            var lSpecialEventGoalControl = mSplEventGoalControl;
            // Acts only when the control exists and is hidden. Calling again while it is visible
            // does not restart the glow or the sparkle chain, and does not change the icon.
            if (lSpecialEventGoalControl != null && !lSpecialEventGoalControl.IsVisible())
            {
                lSpecialEventGoalControl.SetIsVisible(true);


                var starGlowAnim = mSplEventGoalControlRef.mSplEventGoalStarGlow;
                // The star glow is loaded with true as the last argument, while each sparkle
                // passes false with a count of 1 and a completion callback.
                AnimationManager.Instance().LoadAnimationForElement(starGlowAnim, "ui/star_glow_anim", 
                    string.Empty, "assets/images/ui_graphics/level_up", true);

                // All three sparkle objects are hidden first. The chain that follows then shows
                // them one at a time.
                mSplEventGoalControlRef.mSplEventGoalSparkleAnim[0].SetIsVisible(false);
                mSplEventGoalControlRef.mSplEventGoalSparkleAnim[1].SetIsVisible(false);
                mSplEventGoalControlRef.mSplEventGoalSparkleAnim[2].SetIsVisible(false);
                // Starts the sparkle chain. The null argument has no effect because the sparkle
                // method never reads its parameter.
                ShowSpecialEventGoalSparkleAnimation(null);

                // Only event ids 2 and 3 set an icon. Any other id leaves whatever graphic the
                // icon already had.
                if (inEventId == 2)
                {
                    // Christmas event icon
                    var paths = new List<string> { "assets/images/ui_graphics/common/christmas_icon.png" };
                    mSplEventGoalControlRef.mSplEventGoalIcon.SetGraphics(paths);
                }
                else if (inEventId == 3)
                {
                    // Valentine event icon
                    var paths = new List<string> { "assets/images/ui_graphics/common/valentine_icon.png" };
                    mSplEventGoalControlRef.mSplEventGoalIcon.SetGraphics(paths);
                }

                var lTimeText = mSplEventGoalControlRef.mSplEventGoalTimeText;
                // The time text gets the offer_pack_time text style here. The countdown string
                // itself is written later by the Update methods.
                SCTextConfigManager.Instance().ApplyTextToTextComponent(lTimeText, "offer_pack_time");
            }
        }

        /// <summary>
        /// Same sequence as ShowSpecialEventGoalControlForEvent, but with the daily sparkle chain
        /// and one fixed daily-challenge icon for every event id.
        /// </summary>
        public void ShowDailyChallengeGoalControlForEvent(int inEventId)
        {
            var DCGoalControl = mSplEventGoalControl;
            if (DCGoalControl != null && !DCGoalControl.IsVisible())
            {
                DCGoalControl.SetIsVisible(true);

                var starGlowAnim = mSplEventGoalControlRef.mSplEventGoalStarGlow;
                AnimationManager.Instance().LoadAnimationForElement(starGlowAnim, "ui/star_glow_anim",
                    string.Empty, "assets/images/ui_graphics/level_up", true);
                
                mSplEventGoalControlRef.mSplEventGoalSparkleAnim[0].SetIsVisible(false);
                mSplEventGoalControlRef.mSplEventGoalSparkleAnim[1].SetIsVisible(false);
                ShowDailyEventGoalSparkleAnimation(null);
                mSplEventGoalControlRef.mSplEventGoalSparkleAnim[2].SetIsVisible(false);

                // Daily challenge event icon
                var paths = new List<string> { "assets/images/ui_graphics/common/daliy_challenge_icon.png" };
                mSplEventGoalControlRef.mSplEventGoalIcon.SetGraphics(paths);
                
                var lTimeText = mSplEventGoalControlRef.mSplEventGoalTimeText;
                SCTextConfigManager.Instance().ApplyTextToTextComponent(lTimeText, "offer_pack_time");
            }
        }

        /// <summary>
        /// Each run hides the current sparkle, moves the shared index to the next of three, and
        /// plays that sparkle once. The method passes itself as the completion callback, so the
        /// sparkles keep cycling one after another.
        /// </summary>
        public void ShowSpecialEventGoalSparkleAnimation(object inObject)
        {
            mSplEventGoalControlRef.mSplEventGoalSparkleAnim[mSpecialEventSparkleIndex].SetIsVisible(false);
            // The index wraps through 0, 1 and 2. For example, index 2 becomes (2 + 1) % 3 = 0.
            // The daily chain below uses this same mSpecialEventSparkleIndex.
            mSpecialEventSparkleIndex = (mSpecialEventSparkleIndex + 1) % 3;
            GameObject lSparkles = mSplEventGoalControlRef.mSplEventGoalSparkleAnim[mSpecialEventSparkleIndex];
            AnimationManager.Instance().LoadAnimationForElement(lSparkles,
                "ui/sparkle_anim", 
                string.Empty, "assets/images/ui_graphics/level_up", false, 1 ,ShowSpecialEventGoalSparkleAnimation);
        }

        /// <summary>
        /// This matches the special-event sparkle method step for step, but re-arms itself as the
        /// callback. Both chains move the same index through the same three sparkle objects.
        /// </summary>
        public void ShowDailyEventGoalSparkleAnimation(object inObject)
        {
            mSplEventGoalControlRef.mSplEventGoalSparkleAnim[mSpecialEventSparkleIndex].SetIsVisible(false);
            mSpecialEventSparkleIndex = (mSpecialEventSparkleIndex + 1) % 3;
            GameObject lSparkles = mSplEventGoalControlRef.mSplEventGoalSparkleAnim[mSpecialEventSparkleIndex];
            AnimationManager.Instance().LoadAnimationForElement(lSparkles,
                "ui/sparkle_anim",
                string.Empty, "assets/images/ui_graphics/level_up", false, 1, ShowDailyEventGoalSparkleAnimation);
        }
        /// <summary>
        /// While the control is visible, writes the special-event time left as a short string. The
        /// text is set first, so the final value is shown before the control is removed once the
        /// time reaches zero or below.
        /// </summary>
        public void UpdateSpecialEventGoalControl()
        {
            var lSpecialEventGoalControl = mSplEventGoalControl;
            if (lSpecialEventGoalControl != null && lSpecialEventGoalControl.IsVisible())
            {
                UnityEngine.UI.Text lTimeText = mSplEventGoalControlRef.mSplEventGoalTimeText;

                double lRemainingTime = SCSpecialEventGoalManager.Instance.GetEventRemainingTime();
                string lTimeString = SCUtilities.GetShortStringForTime(lRemainingTime);

                lTimeText.SetText(lTimeString);

                if (lRemainingTime <= 0.0 /** Magic Number */ )
                {
                    RemoveSpecialEventGoalControl();
                }
            }
        }
        /// <summary>
        /// Same countdown as the special-event update, but reading SCDailyChallengeGoalManager. It
        /// also skips the update when the time text is null.
        /// </summary>
        public void UpdateDailyChallengeGoalControl()
        {            
            if (mSplEventGoalControl != null && mSplEventGoalControl.IsVisible())
            {
                UnityEngine.UI.Text lTimeText = mSplEventGoalControlRef.mSplEventGoalTimeText;   
                if (lTimeText != null)
                {
                    double lRemainingTime = SCDailyChallengeGoalManager.Instance.GetEventRemainingTime();
                    string lTimeString = SCUtilities.GetShortStringForTime(lRemainingTime);

                    lTimeText.SetText(lTimeString);

                    if (lRemainingTime <= 0.0 /** Magic Number */ )
                    {
                        RemoveDailyChallengeGoalControl();
                    }
                }
            }
        }        
        /// <summary>
        /// Only hides the shared control and keeps it in place. A later
        /// ShowDailyChallengeGoalControlForEvent or ShowSpecialEventGoalControlForEvent passes its
        /// hidden check and sets it up again.
        /// </summary>
        public void RemoveDailyChallengeGoalControl()
        {
            if (mSplEventGoalControl != null)
            {
                mSplEventGoalControl.SetIsVisible(false);
            }
        }
    }
}
