/*
 * Routes taps on map objects and scene-level requests to the current main scene's UI layer and
 * tile map, and gates some of them behind tutorial progress, player level, star rating or order
 * state. Most public methods look up the UI scene or the tile-map scene through the scene manager
 * on every call and forward to it. The friend and user scene methods record whose map to show
 * next, and LoadUnloadScene later rebuilds the map from that record. The class also caches per-UI
 * saved states and the UI screen size, converts map coordinates into UI coordinates, and grants
 * VIP points for past purchases, retrying later while dialogs or a tutorial are showing.
 */
using System;
using System.Collections.Generic;
using Neuron;
using UnityEngine;




namespace StarChef
{
	/// <summary>
	/// A single shared instance, created lazily by Instance(). It holds the pending scene target
	/// and UI caches that the scene-switching and layout methods read back later.
	/// </summary>
	public class SCUserInterfaceManager
	{
		//singleton
		private static SCUserInterfaceManager _instance = null;
		
		//user data for Friends scene
		private string mSceneUserId = string.Empty;
		/// <summary>
		/// True means the next LoadUnloadScene without a config update marks the scene as the
		/// player's own; ShowFriendScene sets it to false and ShowUserScene sets it back to true.
		/// </summary>
		private bool mIsUserScene = true;
		/// <summary>
		/// Player data for the next load. When it is non-empty, the config-update reload of the
		/// player's own scene loads from it instead of from mSceneUserId.
		/// </summary>
		private Dictionary<string, object> mSceneUserData;
		
		//variables
		private Dictionary<string, object> mUILastStates;
		/// <summary>
		/// Zero means not loaded yet; GetUIScreenSize fills it from the main menu schema on first
		/// use.
		/// </summary>
		private CSize mUIScreenSize;
		
		
		/// <summary>
		/// Public mutable timing values shared by callers; nothing in this class reads them.
		/// </summary>
		public static float kUIBottomPanelMoveUpDownSpeed = 0.2f;
		public static float kUIBottomMainMenuOpenSpeed = 0.36f;
		public static float kUIBottomMainMenuCloseSpeed = 0.36f;
		
		public static bool ShouldCheck = true;
		
		/// <summary>
		/// Private so the only way to get an instance is through Instance().
		/// </summary>
		private SCUserInterfaceManager()
		{
			//init variables
			mUILastStates = new Dictionary<string, object>();
			mIsUserScene = true;
			mUIScreenSize = CGeometry.CSizeMake(0,0);
		}
		

		/// <summary>
		/// Creates the instance on first call and returns the same object afterwards, so the
		/// pending scene data and state caches persist across scene loads.
		/// </summary>
		public static SCUserInterfaceManager Instance()
		{
			if (_instance == null)
			{
				_instance = new SCUserInterfaceManager();
			}
			return _instance;
		}
		
		~SCUserInterfaceManager()
		{
			// Removes timers this object scheduled, such as the delayed VIP retry, so none fire on
			// a finalized object.
			CTimeManager.Instance().RemoveAllSelectorsForObject(this);
		}
		
		public void InformGameObjectSelected(SCGameEntity inEntity)
		{
			GetUserInterfaceScene().GameObjectSelected(inEntity);
		}
		
		public void ShowRecipePreparationUIWithID(uint inObjectID)
		{
			// The tutorial is told about the tap before the UI opens, so a tutorial step can react
			// to the same tap.
			SCTutorialManager.Instance().GetTutorialHandler().CookingStationTappedCallback(inObjectID);
			//show the kitchen UI Object
			GetUserInterfaceScene().ObjectSelectedWithID(inObjectID);
		}
		
		public void ShowCropStatusUIWithID(uint inObjectID)
		{
			GetUserInterfaceScene().ObjectSelectedWithID(inObjectID);
		}
		
		public void ShowIngredientStoreUIWithID(uint inObjectID)
		{
			// The tutorial callback runs even when CanTapStore blocks the store UI below.
			SCTutorialManager.Instance().GetTutorialHandler().IngredientsStoreTappedCallback(inObjectID);
			if (CanTapStore() == true)
			{
				GetUserInterfaceScene().ObjectSelectedWithID(inObjectID);
			}
			// The tap event is still sent when CanTapStore returned false. It is skipped only if
			// the object id or its entity cannot be resolved.
			SCGameObject storeGameObject = SCGameObjectManager.Instance.GetGameObjectFromId(inObjectID);
			if (storeGameObject != null)
			{
				SCGameEntity ge = storeGameObject.GetGameEntityRef();
				if (ge != null)
				{
					SCEventManager.Instance.SendIngrediantStoreTappedEvent(ge.GetEntityName());
				}
			}
		}
		
		/// <summary>
		/// Returns false only when all three hold: tutorial schema type 2, player level below 4,
		/// and tutorial step 1702 not completed. In every other case the store may open.
		/// </summary>
		public bool CanTapStore()
		{
			bool showStore = true;
			//don't show the store popup as yet, until the tutorial asks for the same
			uint currentLevel = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			if (SCUtilities.IsTutorialSchemaType2() == true && currentLevel < 4 && SCTutorialManager.Instance().IsTutorialStepCompleted(1702u) == false)
			{
				showStore = false;
			}
			return showStore;
		}
		
		public void ShowApplianceDeliveryStatusUIWithID(uint inObjectID)
		{
			GetUserInterfaceScene().ObjectSelectedWithID(inObjectID);
		}
	
		public void ShowStorageUIWithID(uint inObjectID, bool inShouldAutomaticallyShowAllViews=false)
		{
			GetUserInterfaceScene().ObjectSelectedWithID(inObjectID, inShouldAutomaticallyShowAllViews);
		}
		
		public void ShowSpecialObjectStatusUIWithID(uint inObjectID)
		{
			GetUserInterfaceScene().ObjectSelectedWithID(inObjectID);	
		}
		
		public void ShowPlacementControls()
		{
			GetUserInterfaceScene().ShowObjectPlacementScene();
		}
		
		public void HidePlacementControlAndShowRedesignScene()
		{
			GetUserInterfaceScene().HideRedesignControl();
		}
		
		public void HidePlacementControls()
		{
			GetUserInterfaceScene().HideGameObjectPlacementButton();
		}
		
		public void HideActiveDialog()
		{
			GetUserInterfaceScene().HideActiveUIDialogs();
		}

		public void HideBigUiDialog()
		{
			GetUserInterfaceScene().HideBigUiDialogs();
		}

		public void ShowTerrainConstructionDialog(uint inObjectID)
		{
			GetUserInterfaceScene().ObjectSelectedWithID(inObjectID);
		}
		
		public void ShowTerrainUnderConstructionDialog(uint inObjectID)
		{
			GetUserInterfaceScene().ShowTerrainUnderConstructionDialog(inObjectID);
		}
		
		/// <summary>
		/// Handles taps on special, terrain and certain actor objects. The object id must resolve
		/// to a game object whose entity is a tiled entity, because both are used without a null
		/// check.
		/// </summary>
		public void ShowSpecialObjectOfType(uint inSpecialType, uint inObjectID)
		{
			SCGameObject gameObject = SCGameObjectManager.Instance.GetGameObjectFromId (inObjectID);
			SCTiledGameEntity tiledEntity = (SCTiledGameEntity)gameObject.GetGameEntityRef();
			
			CPoint tilePos = gameObject.GetTilePosition ();
			CSize dimension = tiledEntity.GetDimension ();
			
			// Moves the dialog anchor up and to the left of the object by its size plus one tile.
			// For example, a 3x3 object at tile (10,10) anchors at (6,6).
			tilePos.x -= dimension.width + 1;
			tilePos.y -= dimension.height + 1;
			if (tiledEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeSpecial)
			{
				// Players whose current star rating is below the item's unlock star rating get the
				// locked dialog in cases 2 to 6. Case 1 has no such check.
				int unlockStarRating = SCStarRatingConfigManager.Instance().GetUnlockStarRatingForItem(tiledEntity.GetEntityID());
				int currentStarRating = (int)SCUserDetailsManager.Instance.GetStarRating();
				SCStarRating starRating = SCStarRatingConfigManager.Instance().GetStarRatingDetails((uint)unlockStarRating);
				
				string desc = string.Empty;
				// The text uses the goal level when the unlock star rating has a non-zero one, and
				// the star rating number otherwise.
				if(starRating != null && starRating.GetGoalLevel() != 0)
				{
					string message = CLocalizationManager.Instance().GetLocalizedStringForKey("UNLOCKS_AT_LEVEL", string.Empty);
					desc = CUtilities.CStringWithFormat(message, new object[] { starRating.GetGoalLevel() });
				}
				else
				{
					string message = CLocalizationManager.Instance().GetLocalizedStringForKey("UNLOCKS_AT_STAR_LEVEL", string.Empty);
					desc = CUtilities.CStringWithFormat(message, new object[] { unlockStarRating });
				}
				
				// The special type picks the behaviour. Types not listed here do nothing.
				switch (inSpecialType) {
				case 1:
					//show menu
					SCEventManager.Instance.SendEvent(SCEventNames.MENU_STAND_TAPPED, "");
					SCEventManager.Instance.SendApsalarEvent(SCEventNames.MENU_STAND_TAPPED_APSALAR, "");
					// While the menu stand tutorial is showing, a fixed recipe (7001) opens
					// instead of the appetizer list.
					if(SCTutorialManager.Instance().GetTutorialHandler().IsShowingMenuStandTut() == true)
					{
						GetUserInterfaceScene().ShowRecipeMenu(7001u);
					}
					else
					{
						GetUserInterfaceScene().ShowRecipeMenu(SCRecipeSubTypes.eSCRecipeTypeAppetizer, 0);
					}
					
					SCTutorialManager.Instance().GetTutorialHandler().MenuStandTappedCallback();
					break;
				case 2:
					//show wine counter
					if (currentStarRating < unlockStarRating) {
						GetUserInterfaceScene().ShowLockedDialog((int)tiledEntity.GetEntityID(), tilePos);
						SCEventManager.Instance.SendApsalarEvent(SCEventNames.UTILITIES_LOCKED_WINECOUNTER_APSALAR, "");
					} else {
						SCEventManager.Instance.SendEvent(SCEventNames.UTILITIES_OPENED_WINECOUNTER, "");
						SCEventManager.Instance.SendApsalarEvent(SCEventNames.UTILITIES_OPENED_WINECOUNTER_APSALAR, "");
						
						// A character still training for this counter replaces the counter UI with
						// an information dialog. The same pattern appears in case 4 and in
						// OrderBoothOrGuyTapped with other entity ids.
						if(SCAcademyManager.Instance().IsTraningCharacterWithEntityId(6014) == true)
						{
							string title = CLocalizationManager.Instance().GetLocalizedStringForKey("BARTEN_TRAIN_HEAD", string.Empty);
							desc = CLocalizationManager.Instance().GetLocalizedStringForKey("BARTEN_TRAIN_DESC", string.Empty);							
							GetUserInterfaceScene().ShowUnlockAtDialog(title, desc, tilePos);
						}
						else
						{
							GetUserInterfaceScene().ShowWineCounterUI(inObjectID);
						}
					}
					break;
				case 3:
					if (currentStarRating < unlockStarRating) {
						GetUserInterfaceScene().ShowLockedDialog((int)tiledEntity.GetEntityID(), tilePos);
					} else {
						
					}
					break;
				case 4:
					//show  singer stage
					if (currentStarRating < unlockStarRating) {
						GetUserInterfaceScene().ShowLockedDialog((int)tiledEntity.GetEntityID(), tilePos);
						SCEventManager.Instance.SendApsalarEvent(SCEventNames.UTILITIES_LOCKED_SINGER_STAGE_APSALAR, "");
					} else {
						SCEventManager.Instance.SendEvent(SCEventNames.UTILITIES_OPENED_SINGER_STAGE, "");
						SCEventManager.Instance.SendApsalarEvent(SCEventNames.UTILITIES_OPENED_SINGER_STAGE_APSALAR, "");
						
						if(SCAcademyManager.Instance().IsTraningCharacterWithEntityId(6013) == true)
						{
							string title = CLocalizationManager.Instance().GetLocalizedStringForKey("SING_TRAIN_HEAD", string.Empty);
							desc = CLocalizationManager.Instance().GetLocalizedStringForKey("SING_TRAIN_DESC", string.Empty);							
							GetUserInterfaceScene().ShowUnlockAtDialog(title, desc, tilePos);
						}
						else
						{
							GetUserInterfaceScene().ShowSpecialObjectUI(inObjectID);
						}
						
						SCAudioManager.SC_PLAY_SFX("starchef_sfx_stage_ambience");
					}
					break;
				case 5:
					if (currentStarRating < unlockStarRating) {
						GetUserInterfaceScene().ShowLockedDialog((int)tiledEntity.GetEntityID(), tilePos);
					} else {
						//show velvet roper
					}
					break;
				case 6:
					if (currentStarRating < unlockStarRating) {
						GetUserInterfaceScene().ShowLockedDialog((int)tiledEntity.GetEntityID(), tilePos);
						SCEventManager.Instance.SendApsalarEvent(SCEventNames.UTILITIES_LOCKED_PARKING_LOT_APSALAR, "");
					} else {
						SCEventManager.Instance.SendEvent(SCEventNames.UTILITIES_OPENED_PARKINGLOT, "");
						SCEventManager.Instance.SendApsalarEvent(SCEventNames.UTILITIES_OPENED_PARKING_LOT_APSALAR, "");
						
						GetUserInterfaceScene().ShowSpecialObjectUI(inObjectID);
						
						SCAudioManager.SC_PLAY_SFX("starchef_sfx_parking");
					}
					break;
				default:
					break;
				}
			}
			else if(tiledEntity.GetEntityType () == SCGameEntityTypes.eSCGameEntityTypeTerrain)
			{
				// Terrain dispatch is by entity id. Restaurant boards are checked first, and any
				// id not matched below falls back to the locked dialog.
				if (SCGameEntityManager.Instance.IsEntityIdRestaurantBoard(tiledEntity.GetEntityID()) == true)
				{
					GetUserInterfaceScene().ShowChangeRestaurantNameDialog(true);
				}
				else if (tiledEntity.GetEntityID () == 10095u)
				{
					OrderBoothOrGuyTapped (inObjectID);
				}
				else if (tiledEntity.GetEntityID () == 10102u)
				{
				}
				else if (tiledEntity.GetEntityID () == 10116u)
				{
					//get the group id for the terrain
					CPoint tilePosition = gameObject.GetTilePosition();
					// The catering dialog is keyed by the terrain group at the plot's tile, the
					// same lookup CateringPlotTapped uses in reverse.
					int groupId = SCTerrainUnlockManager.Instance.GetTerrainGroupID(tilePosition);
					
					GetUserInterfaceScene().ShowCateringCoolDownScene(groupId);
				}
				else if (tiledEntity.GetEntityID () == 10179u)
				{
					GetUserInterfaceScene().ShowCommunityEventStatusDialog();
				}
				else
				{
					GetUserInterfaceScene().ShowLockedDialog((int)tiledEntity.GetEntityID(), tilePos);
				}
			}
			else if(tiledEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeActor && tiledEntity.GetEntitySubType()==10)
			{
				OrderBoothOrGuyTapped (inObjectID);
			}
		}
		
		/// <summary>
		/// Finds the entity-10116 object whose tile belongs to the given group. The search stops at
		/// the first match, so an invisible matching plot ends it without opening anything.
		/// </summary>
		public void CateringPlotTapped(int inGroupId)
		{
			//find the catering plot that was tapped based on the group id
			List<SCGameObject> inObjectIds = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10116);
			foreach(SCGameObject gameObject in inObjectIds)
			{
				CPoint tilePosition = gameObject.GetTilePosition();
				int groupId = SCTerrainUnlockManager.Instance.GetTerrainGroupID(tilePosition);
				if(inGroupId == groupId)
				{
					//check if the catering plot is visible
					CRenderElement rElement = gameObject.GetRenderElementRef();
					if(rElement.IsVisible() == true)
					{
						//do not show dialog if plot is not visible
						GetUserInterfaceScene().ShowCateringCoolDownScene(groupId);
					}
					break;	
				}	
			}
		}
		
		/// <summary>
		/// Opens the order flow for the booth or its actor, depending on player level, training
		/// status, connectivity and the stored order state. Like ShowSpecialObjectOfType, it needs
		/// the id to resolve to a tiled entity.
		/// </summary>
		public void OrderBoothOrGuyTapped(uint inObjectID)
		{
			SCGameObject gameObject = SCGameObjectManager.Instance.GetGameObjectFromId (inObjectID);
			SCTiledGameEntity tiledEntity = (SCTiledGameEntity)gameObject.GetGameEntityRef();
			
			
			
			CPoint tilePos = gameObject.GetTilePosition ();
			CSize dimension = tiledEntity.GetDimension ();
			
			// Moves to the object's middle (a 3x3 object shifts by 2 tiles on each axis), converts
			// that to world space, moves up by the actor's first image height, and converts back
			// to a tile coordinate, so dialogs anchor above the figure.
			tilePos.x -= (dimension.width + 1)/2;
			tilePos.y -= (dimension.height + 1)/2;
			
			CTileMap tileMap = this.GetGameScene().GetTileMapInfo();
			CPoint worldPos = tileMap.PositionForTileCoord(tilePos);
			CSize actorSize = tiledEntity.GetImageSize(0);
			worldPos.y -= actorSize.height;
			tilePos = tileMap.TileCoordForPosition(worldPos);
			//check for level requirements
			int currentLevel = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			int unlockLevel = SCGameVariablesConfigManager.Instance ().GetOrderNowUnlockLevel();
			if (currentLevel >= unlockLevel)
			{
				if(SCAcademyManager.Instance().IsTraningCharacterWithEntityId(6022) == true)
				{
					string title = CLocalizationManager.Instance().GetLocalizedStringForKey("DELVRY_TRAIN_HEAD", string.Empty);
					string desc = CLocalizationManager.Instance().GetLocalizedStringForKey("DELVRY_TRAIN_DESC", string.Empty);							
					GetUserInterfaceScene().ShowUnlockAtDialog(title, desc, tilePos);					
				}
				else
				{
					// check for the current state
					int state = SCUserDetailsManager.Instance.GetOrderNowState();
					// Being offline during a local save is checked before the order state. While
					// it holds, only the retry alert shows, whatever the state.
					if (SCGameTimeManager.Instance().IsInLocalSave() == true && SCNetworkInterface.Instance().IsServerReachable() == false){
						SCUtilities.ShowAlertDialogForString(
								tiledEntity.GetEntityName (), //Title
								CLocalizationManager.Instance().GetLocalizedStringForKey("NO_SERVICE_NOW", string.Empty), //Body
								100,
								"RETRY_LATER", //OK
								string.Empty); //Cancel
					}else if (state == 1){
						GetUserInterfaceScene().ShowOrderNowScene();
						if(SCTutorialManager.Instance().GetIsTutorialActive() == true)
						{
							SCTutorialManager.Instance().GetTutorialHandler().OrderNowCallBoothTappedCallback();
						}
					} else if (state == 2) {
						string title = CLocalizationManager.Instance().GetLocalizedStringForKey("ORD_NOW_ORD_PLACED", string.Empty);
						string desc = CLocalizationManager.Instance().GetLocalizedStringForKey("ORD_NOW_DEL_WAIT", string.Empty);							
						GetUserInterfaceScene().ShowUnlockAtDialog(title, desc, tilePos);						
					} else if (state == 3) {
						GetUserInterfaceScene().ShowOrderDeliveredScene();
						if(SCTutorialManager.Instance().GetIsTutorialActive() == true)
						{
							SCTutorialManager.Instance().GetTutorialHandler().OrderNowCallBoothTappedCallback();
							// During the tutorial the delivered order is saved right away, so
							// tutorial progress is stored together with it.
							SCUserStateManager.Instance.SaveUserStateForPlayer(true, false);
							
						}
					} else if (state == 5 || state == 4) {	
						GetUserInterfaceScene().ShowOrderDeliveryBreakScene();
					}
				}


			} else {
				string message = CLocalizationManager.Instance().GetLocalizedStringForKey("UNLOCKS_AT_LEVEL", string.Empty);
				string desc = CUtilities.CStringWithFormat(message, new object[] { unlockLevel });
				GetUserInterfaceScene().ShowLockedDialog((int)tiledEntity.GetEntityID(), tilePos);												
			}
		}
		
		// methods to deal with scenes
		public void ShowGameScene()
		{
			GetGameScene().FinishReordering();
		}
		
		public void ShowRedesignScene()
		{
			GetGameScene().StartReordering();
		}
		
		/// <summary>
		/// Returns whether the game scene accepted the placement, along with the placed entity's
		/// type and id. The object id is used only for the tutorial callback.
		/// </summary>
		public bool ObjectPlacementConfirmed(out SCGameEntityTypes outGameEntityType, out uint outEntityId)
		{
			uint outObjectId = 0;
			bool shouldPlaceObject = GetGameScene().ConfirmPlaceObject(out outGameEntityType, out outEntityId, out outObjectId);
			if (shouldPlaceObject)
			{
				//player created an object, so handle tutorial
				SCTutorialManager.Instance().GetTutorialHandler().ObjectPlacementDoneCallback(outEntityId, outObjectId);
			}
			
			if(SCUtilities.IsTutorialSchemaType2() == true)
			{
				// Out parameters cannot be captured by a lambda in C#, so the id is copied into a
				// local first.
				uint entityId = outEntityId;
				// Runs one second later whether or not the placement succeeded, and tells the
				// tutorial only if the entity is a restaurant board.
				LeanTween.delayedCall(1.0f, ()=>{
					if(SCGameEntityManager.Instance.IsEntityIdRestaurantBoard(entityId) == true)
					{
						SCTutorialManager.Instance().GetTutorialHandler().RestaurantBoardPlaced();
					}	
				});
			}
			return shouldPlaceObject;
		}
		
		public void ObjectPlacementCancelled()
		{
			GetGameScene().CancelPlaceObject();
		}
		
		public void ReplaceAllModifiedWalls()
		{
			GetGameScene().UpdateModifiedWalls();
		}

		public void ConfirmAllUpdatedSpecialWalls()
		{
			GetGameScene().UpdateModifiedSpecialWalls();
		}

		public void ConfirmAllUpdatedSpecialFloors()
		{
			GetGameScene().UpdateModifiedSpecialFloors();
		}
		
		public void ReplaceAllModifiedFloors()
		{
			GetGameScene().UpdateModifiedFloors();
		}
		
		public void ConfirmWallReplacement()
		{
			GetGameScene().ConfirmWallPlacement();
		}
		
		public void CancelWallReplacement()
		{
			GetGameScene().CancelWallPlacement();
		}
		
		public void ConfirmFloorReplacement()
		{
			GetGameScene().ConfirmFloorPlacement();
		}
		
		public void CancelFloorReplacement()
		{
			GetGameScene().CancelFloorPlacement();
		}
		
		public void ConfirmSeedPlacement()
		{
			GetGameScene().ConfirmSeedPlacement();
		}
		
		public void ConfirmRearrangedWall()
		{
			GetGameScene().UpdateAllRearrangedWalls();
		}
		
		public void ConfirmRearrangedFloor()
		{
			GetGameScene().UpdateAllRearrangedFloors();
		}
		
		public void CancelRearrangedWall()
		{
			GetGameScene().CancelWallRedesign();
		}
		
		public void CancelRearrangedFloor()
		{
			GetGameScene().CancelFloorRearrangement();
		}
		
		public void FlipObject()
		{
			GetGameScene().FlipGameObject();		
		}
		
		public void StoreObject()
		{
			GetGameScene().StoreGameObject();		
		}
		
		public bool CanCreateDuplicate(SCGameEntity inGameEntity)
		{
			return GetGameScene().CanDuplicateAndAddObjectOfEntity(inGameEntity);
		}
		
		/// <summary>
		/// Leaves the player's own map for a friend's. The player's state is saved and the UI is
		/// hidden before the load screen appears, and only then is the friend id recorded, for the
		/// load that follows.
		/// </summary>
		public void ShowFriendScene(string inPlayerID)
		{
			//save fb data and Unload current user from the memory
			SCUserStateManager.Instance.FetchCollectibleToShowInFriend();
			
			SCGardenerManager.Instance.SetIsPaused(true);

			SCUserStateManager.Instance.SaveUserStateForPlayer(true, false);
			
			SCUserInterfaceScene uiScene = Instance().GetUserInterfaceScene();
			uiScene.mInterfaceScene.gameObject.SetActive (false);
			SceneHandler.Instance().mTopMenu.gameObject.SetActive (false);
			CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>().ShowLoadScene();

			//save the id of the friend,
			//at the next sync, load the friend data and populate it on the map
			this.mSceneUserId = inPlayerID;
			// Replaced with an empty dictionary so a later load falls back to loading by id rather
			// than reusing earlier data.
			mSceneUserData = new Dictionary<string, object>();
			
			this.mIsUserScene = false;
			
			//load the ad in friends scene only.
			SCAdManager.Instance.LoadInterstiaialAd(SCInterstitialAdConfigId.eSCInterstitialAdConfigIdRestaurantReturn);
		}
		
		/// <summary>
		/// Switches back to a user scene. A non-empty id or non-empty data triggers a server time
		/// sync; otherwise only the load screen is shown.
		/// </summary>
		public void ShowUserScene(string inGCID = "", Dictionary<string, object> inUserData = null)
		{
			//sync data for the next scene,
			//auto sync will only occur when user moves from friends scene to home scene
			if(string.IsNullOrEmpty(inGCID) == false || (inUserData != null && inUserData.Count > 0))
			{
				CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>().SyncToServerTime(false, false);
			}
			else
			{
				CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>().ShowLoadScene();
			}
			
			//save the id of the current user and move to his scene
			this.mSceneUserId = inGCID;
			if(inUserData != null)
			{
				mSceneUserData = inUserData;
			}
			this.mIsUserScene = true;
		}
		
		/// <summary>
		/// Rebuilds the map from the state that ShowFriendScene or ShowUserScene recorded. Without
		/// a config update, it sets the scene tag from mIsUserScene, reloads the scene, clears the
		/// map and loads by id only.
		/// </summary>
		public void LoadUnloadScene(bool isWithConfigUpdate = false)
		{
			if (isWithConfigUpdate)
			{
				// With a config update, only the player's own scene reloads. Otherwise the config
				// check is cleared and nothing is reloaded.
				if(SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
				{
					// Managers are removed and dialogs closed before the scene unloads and
					// reloads, and the tile map is cleared before new state loads, so objects from
					// the previous map are not kept.
					SCUserStateManager.Instance.RemoveAllManagers();
					
					SceneHandler.Instance().CloseAllDialogs();
					CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>().UnloadScene();
					CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>().LoadScene();

					//delete all the existing objects on the map
					this.GetGameScene().GetTileMapInfo().ClearLayerMapToRenderElement();
					
					// An empty or missing dictionary loads the player by id. A non-empty one loads
					// from that data directly.
					if(mSceneUserData == null || (mSceneUserData != null && mSceneUserData.Count == 0))
					{
						SCUserStateManager.Instance.LoadUserStateForPlayer(mSceneUserId);
					}
					else if(mSceneUserData != null && mSceneUserData.Count > 0)
					{
						SCUserStateManager.Instance.LoadUserState(mSceneUserData);
					}
				}
				else
				{
					//reinitilize the game entities to cater to new updates
					SCGameConfigManager.Instance().ClearConfigCheck();
				}
			}
			else
			{
				SCUserStateManager.Instance.RemoveAllManagers();
				if(mIsUserScene == true)
				{
					//update to self scene
					SCUserSceneManager.Instance().SetCurrentUserScene(SCUserSceneTag.eSCUserSceneSelf);
				}
				else
				{
					//update to friend gettyn played scene
					SCUserSceneManager.Instance().SetCurrentUserScene(SCUserSceneTag.eSCUserSceneFriend);
				}
				 
				SceneHandler.Instance().CloseAllDialogs();
				CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>().UnloadScene();
				CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>().LoadScene();

				//delete all the existing objects on the map
				this.GetGameScene().GetTileMapInfo().ClearLayerMapToRenderElement();

				SCUserStateManager.Instance.LoadUserStateForPlayer(mSceneUserId);
			}
		}
		
		public void AddNewGameObject(SCGameEntityTypes inGameEntityType, uint inEntityId, bool inShouldPanToArea=false)
		{
			//this is invoked only when a new item is to be placed, when an existing one is being moved,
			//we can not know at the time when it should change mode
			GetUserInterfaceScene().ChangeUIModeForAddNew(inGameEntityType, inEntityId, false);
			GetGameScene().AddObjectToTileMap(inGameEntityType, inEntityId, inShouldPanToArea);
		}
		
		public void SetRedesignControlPosition(CPoint inPos, SCRedesignControlPosition inPosition =SCRedesignControlPosition.eRedesignControlPositionDown)
		{
			GetUserInterfaceScene().SetRedesignControlPosition(inPos, inPosition);
		}
		
		public void SetRedesignControlOrder(bool showOk, bool showCancel, bool showFlip, bool showStore)
		{
			GetUserInterfaceScene().SetRedesignControlOrder(showOk, showCancel, showFlip, showStore);
		}
		
		public void SetupUpgradeControlUIForGameObjectId(uint inGameObjectId)
		{
			GetUserInterfaceScene().SetupUpgradeControlForGameObjectId ((int)inGameObjectId);
		}
		
		public void SetUpgradeControlUIPosition(uint inGameObjectId, CPoint inPos, SCRedesignControlPosition inPosition)
		{
			GetUserInterfaceScene().SetUpgradeControlPosition((int)inGameObjectId, inPos, inPosition);
		}
		
		public void HideUpgradeControlUIOfGameObjectId(uint inGameObjectId)
		{
			GetUserInterfaceScene().HideUpgradeControlOfGameObjectId((int)inGameObjectId);
		}
		
		public void HideAllUpgradeControlUIs()
		{
			GetUserInterfaceScene().HideAllUpgradeControls();
		}
		
		/// <summary>
		/// Returns null when there is no current scene, no main scene component, or no UI scene.
		/// The forwarding methods above call on the result directly, so they need a loaded main
		/// scene.
		/// </summary>
		public SCUserInterfaceScene GetUserInterfaceScene()
		{
			SCUserInterfaceScene outScene = null;
			if (CSceneManager.Instance().CurrentScene() != null)
			{
				SCMainScene mainScene = CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>();
				if(mainScene != null && mainScene.GetUIScene() != null)
				{
					outScene = mainScene.GetUIScene().gameObject.GetComponent<SCUserInterfaceScene>();
				}
			}
			return outScene;
		}
		
		/// <summary>
		/// Same lookup as GetUserInterfaceScene but for the tile map scene, with the same null
		/// cases.
		/// </summary>
		public SCTileMapScene GetGameScene()
		{
			SCTileMapScene outScene = null;
			if (CSceneManager.Instance().CurrentScene() != null)
			{
				SCMainScene mainScene = CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>();
				if(mainScene != null && mainScene.GetTileMapScene() != null)
				{
					outScene = mainScene.GetTileMapScene().gameObject.GetComponent<SCTileMapScene>();
				}
			}
			return outScene;
		}
		
		/// <summary>
		/// Returns null when no state was saved under the name or when the stored value is not a
		/// string-to-object dictionary.
		/// </summary>
		public Dictionary<string, object> GetSaveState(string inUIName)
		{
			if (mUILastStates.ContainsKey(inUIName))
			{
				return (mUILastStates[inUIName] as Dictionary<string, object>);
			}
			return null;
		}
		
		/// <summary>
		/// Only the first state saved under a name is kept. Later calls with the same name are
		/// ignored, so callers cannot overwrite an entry here.
		/// </summary>
		public void SaveState(string inUIName, Dictionary<string, object> inStates)
		{
			if (!mUILastStates.ContainsKey(inUIName))
			{
				mUILastStates.Add(inUIName, inStates);
			}
		}
		
		public CSize GetUIScreenSize()
		{
			// Lazy load. If the schema returns a zero size, it is looked up again on every call.
			if (CGeometry.CSizeEqualToSize(mUIScreenSize, CGeometry.CSizeZero))
			{
				mUIScreenSize = SCSchemaManager.Instance.GetSizeForSceneSchema("main_ui/main_menu");
			}
			return mUIScreenSize;
		}
		
		/// <summary>
		/// Turns a map position into a UI position: the camera position is subtracted and the
		/// result is divided by the UI scale. For example, (300,200) with the camera at (100,50)
		/// and scale (2,2) gives (100,75).
		/// </summary>
		public CPoint GetUIPoint(CPoint inPoint)
		{	
			CPoint mapPos = GetGameScene().GetCameraPos();
			
			inPoint.x -= mapPos.x;
			inPoint.y -= mapPos.y;
			
			return CGeometry.CPointMake(inPoint.x/GetUserInterfaceScene().GetFinalScaleValue().x, inPoint.y/GetUserInterfaceScene().GetFinalScaleValue().y);
		}
		
		/// <summary>
		/// Only scaling applies here, because a size has no position to shift by the camera.
		/// </summary>
		public CSize GetUISize(CSize inSize)
		{
			return CGeometry.CSizeMake(inSize.width/GetUserInterfaceScene().GetFinalScaleValue().x, inSize.height/GetUserInterfaceScene().GetFinalScaleValue().y);
		}
		
		/// <summary>
		/// The origin is shifted by the camera and scaled, while the size is only scaled, matching
		/// GetUIPoint and GetUISize.
		/// </summary>
		public CRect GetUIRect(CRect inRect)
		{
			CPoint scale = GetUserInterfaceScene().GetFinalScaleValue();
			CPoint mapPos = GetGameScene().GetCameraPos();
			
			inRect.origin.x -= mapPos.x;
			inRect.origin.y -= mapPos.y;
			
			return CGeometry.CRectMake(inRect.origin.x/scale.x, inRect.origin.y/scale.y, inRect.size.width/scale.x, inRect.size.height/scale.y);
		}
		
		public void CenterAlignTheUI(CRenderElement inElement)
		{	
			if(inElement != null)
			{	
				//get screen dimensions
				CSize screen = GetUIScreenSize();
				
				//get frame
				CRect rect = inElement.GetFrame();
				// Centres the frame on the cached UI screen size. For example, a 200x100 element
				// on a 1024x768 screen gets origin (412,334).
				rect.origin = CGeometry.CPointMake((screen.width - rect.size.width) / 2, (screen.height - rect.size.height) / 2);
				
				//set frame
				inElement.SetFrame(rect, false);
			}
		}
		
		/// <summary>
		/// Grants VIP points once for purchases made before, using the stored flag as a guard.
		/// </summary>
		public void CalculateVIPPointsForTotalIAP()
		{
			if(SCUserDetailsManager.Instance.GetHasCalculatedAllIAPForVIP() == false)
			{
				// The flag is set before any work, so a repeated call does nothing unless the
				// retry branch clears it again.
				SCUserDetailsManager.Instance.SetHasCalculatedAllIAPForVIP(true);
				double totalIAP = SCStarChefDelegate.Instance().GetUserTotalIAPCost();
				///total iap will be 0 if the user is returning player. 
				///in such cases try to fetch the iap from server
				if(totalIAP == 0)
				{
					// A zero total from the local source falls back to the total stored in the
					// user details. If both are zero, the flag stays set and nothing is granted.
					totalIAP = SCUserDetailsManager.Instance.GetTotalCostOfAllInApp();
				}
				if(totalIAP > 0)
				{
					///because these calculations happen at startup
					///there is a possibility that we try to show the vip popup when scene transitions are happening
					///if that is the case then repeat the call again
					bool isShowingCloseRow = SCDialogManager.Instance.IsShowingAnyDialog() || SCDialogManager.Instance.IsAnyDialogShowing() 
						|| SCDialogManager.Instance.IsShowingOrQueuedAnyDialog() || SCTutorialManager.Instance().GetIsTutorialActive();
					// While any dialog is showing or queued, or a tutorial is active, the flag is
					// cleared and the method reschedules itself after a delay of 10, so the popup
					// does not appear mid transition.
					if(isShowingCloseRow == true)
					{
						SCUserDetailsManager.Instance.SetHasCalculatedAllIAPForVIP(false);
						CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(CalculateVIPPointsForTotalIAP, this, 10);
					}
					else
					{
						int vipPointsMultiplier = SCVIPConfigManager.Instance().GetVIPPointsForIAPPrice(1);
						// Points are the per-unit value times the rounded total; Math.Round rounds
						// halves to even by default. For example, a value of 5 and a total of 9.6
						// give 50 points, while the duration lookup gets the total truncated to 9.
						int vipPoints = vipPointsMultiplier *((int)System.Math.Round(totalIAP));
						SCVIPManager.Instance.AddVIPInfos(vipPoints, SCVIPConfigManager.Instance().GetVIPDurationForIAPPrice((int)totalIAP));
						
						if(SCTutorialManager.Instance().GetTutorialHandler().HasShownVIPExistingPayerTutorial() == false)
						{
							// The preference is set before the tutorial is shown.
							PlayerPrefs.SetInt("shd_vip_tut", 1);
							SCTutorialManager.Instance().GetTutorialHandler().ShowVIPExisitngPayerTutorial();
						}
					}
				}
			}
		}
	}

}
