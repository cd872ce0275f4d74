/*
 * Keeps a single registry of open dialogs keyed by integer tag and turns dialog names into prefabs
 * to instantiate. Awake sets up the canvas, hides the HUD pieces, picks a device-specific
 * Resources folder and runs Initialize. Initialize moves the inspector-assigned prefab list and
 * the paired name lists into dictionaries, which LoadDialogScene reads. Callers register dialogs
 * by tag through AddScene and drop them through RemoveFromSceneHandler. The lookups, close helpers
 * and visibility checks all read that same tag map. UpdateDialogSceneZOrders reorders the
 * registered dialogs and the three HUD pieces among their siblings by each one's DialogInfo
 * zOrder.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;


namespace StarChef {
  public class SceneHandler : MonoBehaviour {
    /// <summary>
    /// Dialog tags by scene; the ones also opened by number elsewhere keep that number.
    /// </summary>
    public static class SceneType {
      /// <summary>
      /// Some names share a value, such as ET_RECIPE and RecipeCookScene both being 15018, so
      /// either name reads or writes the same slot in the tag map.
      /// </summary>
      public const int ET_RECIPE = 15018, RecipeCookScene = 15018, ET_INGREDIENT = 15017, IngredientsScene = 15017;
      public const int StaffsScene = 15015, ChefCircleScene = 15029, ChefStoreScene = 15040, CateringOrderScene = 15056;
      public const int CommunityEventDialog = 15098, OrderViewScene = 5202, StoreWineCounter = 17004, StoreWoodenCabinet = 17005;
      public const int InAppPurchaseScene = 28000, SettingsScene = 28006, EntityCollectionDialog = 30008;
      public const int TutorialBigDialog = 25000, TutorialSmallTopDialog = 25001, TutorialSmallBottomDialog = 25002, TutorialSmallMiddleDialog = 25003;
      public const int TutorialIngredientStoreDialog = 25004, TutorialIntroScene = 25005, TutorialCalloutDialog = 25006, TutorialNewBigDialog = 25007;
      public const int TutorialGoalDialog = 25008, TutorialChefHatDialog = 25009, NextLevelScene = 28010, OrderDeliverySpecialOfferScene = 28011;
      public const int RestaurantBoardPlacementScene = 28012, LanguageSelectionDialog = 28013, LocalNotificationSelectionDialog = 28014;
      public const int ChangeRestaurantNameDialog = 28015, FacebookLevelUpDialog = 28016, CuisineIntroDialog = 28017, CateringOrderCompletionDialog = 28018;
      public const int RedesignVIPMemberDialog = 28019, RemyCrossPromotionDialog = 28020, InAppCollectDialog = 28021;
      public const int BackyardItemsScene = 15013, FoodTruckScene = 15041, OrderNowScene = 15048, SpecialObjectUIScene = 17003, StarUpGoalDialog = 17308;
      public const int CollectibleCollectedScene = 28005, AcademyTrainingCompletedDialog = 15194, WorkshopUpgradeCompleteDialog = 15199;
      public const int RecommendedMusicDialog = 40101, RecommendedMusicPopupScene = 40103, StandardAndPremiumChefHatCollection = 41101;
      public const int LevelUpScene = 28022, FBStarUpShareDialog = 28023, AchievementDialog = 28024, GCAcheivementPopupScene = 28025;
      public const int RemoteNotificationPopupScene = 28026, HelperInfoPopupScene = 28027, FeedbackNoteDialog = 28028, GameRemainderDialog = 28029;
      public const int StarUpScene = 28030, StarFiveStatusDialog = 28031, NewRecipeCookedScene = 28032, ChefStoreItemRemoveDialog = 28033;
      public const int OrderDeliveredScene = 28034, AboutScene = 28035, AddWaterScene = 28036, AdvancedSettingScene = 28037;
      public const int GCPlayCurrentAlertDialog = 28038, GCSyncAlertDialog = 28039, GameCenterLoginAlertDialog = 28040, InAppGeneralOfferScene = 28041;
      public const int InAppOfferScene = 28042, IncreasedGoodiesMaxCount = 28043, InviteFriendScene = 28044, MenuViewScene = 28045;
      public const int ServerSelectionDialog = 28046, StorageFullDialog = 28047, StorageUIScene = 28048, StoreItemPickScene = 28049;
      public const int DailyLoginRewardCollectedScene = 28050, VIPMoneyBackDialog = 28051, MysteryGiftCollectScene = 28052, ServingsUpgradeDialog = 28053;
      public const int SpeedyServiceActive = 28054, StorageCollectionScene = 28055, TerrainConstructingScene = 28056, NotificationDropDownScene = 28057;
      public const int FBLikeDialog = 28058, GDPRDialog = 28059, AcademyIntroDialog = 15192, AcademyTrainingProgressDialog = 15193;
      public const int WorkShopIntroDialog = 15197, WorkshopUpgradeProgressDialog = 15198, AppleMusicIntroDialog = 40100, AppleMusicAccessDialog = 40102;
      public const int SpecialOfferDialog = 28060, TelraRaIntroDialog = 28061, TelraRaInAppScene = 28062, TelraRaConfirmationDialog = 28063;
      public const int TelraRaPurchaseSuccessDialog = 28064, TelraRaTermsAndConditionsDialog = 28065, TelraRaActiveDialog = 28066;
      public const int FBNativeAdDialog = 15069;
    }

    /// <summary>
    /// Set at the end of Awake; Instance() returns null before that.
    /// </summary>
    static SceneHandler _instance;

    /// <summary>
    /// Empty holder object created in Awake and kept as the first child of this canvas.
    /// </summary>
    private GameObject mSceneHandlerTopObj;

    public List<GameObject> mScenePrefabsList;
    /// <summary>
    /// Maps a DialogScene subclass name to a prefab assigned in the editor; filled by Initialize
    /// from mScenePrefabsList.
    /// </summary>
    private Dictionary<string, GameObject> mPrefabsRefsMap;
    /// <summary>
    /// Live dialogs by tag; entries can hold null, which AddScene treats as free.
    /// </summary>
    private Dictionary<int, DialogScene> mDialogSceneMap;

    bool mIsInitialized;

    /// <summary>
    /// Set in Awake to the iPad or iPhone folder under Resources; LoadDialogScene and LoadPrefab
    /// both build paths from it.
    /// </summary>
    private string mPrefabBasePath = null;

    /// <summary>
    /// Paired by index with mSceneDialogNameList: entry i is the prefab file for the dialog name at
    /// i. Both lists are cleared once copied into mPrefabsNameMap.
    /// </summary>
    public List<string> mScenePrefabsNameList = null;
    public List<string> mSceneDialogNameList = null;
    private Dictionary<string, string> mPrefabsNameMap;

    public NeighbourMenuHud mNeighbourMenuHud = null;
    public TopMenu mTopMenu = null;
    public UserInterfaceScene mUserInterfaceScene = null;
    
    /// <summary>
    /// Tried first on iPhone 4 devices, with the regular device folder as a fallback.
    /// </summary>
    private const string iPhone4PrefabPath = "Prefab/UIScenePrefabs/iPhone4/"; 

    public static SceneHandler Instance() {
        return _instance;
    }

    void Awake() {
      mSceneHandlerTopObj = new GameObject("SceneHandlerTopObj");
      // The holder is made the first sibling so that later children draw over it.
      gameObject.AddChild(mSceneHandlerTopObj);
      mSceneHandlerTopObj.transform.SetSiblingIndex(0);

      mDialogSceneMap = new Dictionary<int, DialogScene>();
      mPrefabsRefsMap = new Dictionary<string, GameObject>();

      if (mScenePrefabsList == null) {
        mScenePrefabsList = new List<GameObject>();
      }

      Canvas uiCanvas = this.gameObject.GetComponent<Canvas>();
      // The canvas is forced into camera space and, if it has no camera, given the one tagged
      // "UICamera".
      if (uiCanvas.renderMode != RenderMode.ScreenSpaceCamera) {
        uiCanvas.renderMode = RenderMode.ScreenSpaceCamera;
      }
       
      if (uiCanvas.worldCamera == null) {
        uiCanvas.worldCamera = GameObject.FindWithTag("UICamera").GetComponent<Camera>();
      }

      // The three HUD pieces start inactive, whatever their state in the scene.
      if (mNeighbourMenuHud != null) {
        mNeighbourMenuHud.gameObject.SetActive(false);
      }
      if (mTopMenu != null) {
        mTopMenu.gameObject.SetActive(false);
      }
      if (mUserInterfaceScene != null) {
        mUserInterfaceScene.gameObject.SetActive(false);
      }

      // For example, an iPad gives "Prefab/UIScenePrefabs/iPad/", and a prefab named X then loads
      // from "Prefab/UIScenePrefabs/iPad/X".
      mPrefabBasePath = "Prefab/UIScenePrefabs/";
      if (SCUtilities.IsDeviceIPad()) {
        mPrefabBasePath += "iPad/";
      } else {
        mPrefabBasePath += "iPhone/";
      }

      if (mScenePrefabsNameList == null) {
        mScenePrefabsNameList = new List<string>();
      }

      if (mSceneDialogNameList == null) {
        mSceneDialogNameList = new List<string>();
      }

      mPrefabsNameMap = new Dictionary<string, string>();

      // Initialize runs before _instance is assigned, so the maps are ready by the time any caller
      // can reach the instance.
      Initialize();

      _instance = this;      
    }

    public GameObject GetSceneHandlerTopObject() {
      return mSceneHandlerTopObj;
    }

    /// <summary>
    /// Runs once; the mIsInitialized guard makes later calls from LoadDialogScene do nothing.
    /// </summary>
    void Initialize() {
      if (!mIsInitialized) {
        //Loading scenes in the editor itself
        for (int loopIndex = 0; loopIndex < mScenePrefabsList.Count; ++loopIndex) {
          DialogScene dialog = mScenePrefabsList[loopIndex].gameObject.GetComponent<DialogScene>();
          // Each editor prefab is keyed by the type name of its DialogScene component, so
          // LoadDialogScene callers pass a class name such as "AboutScene".
          string dictKey = dialog.GetType().Name;
          if (mPrefabsRefsMap.ContainsKey(dictKey)) {
            DebugLog.Log("Already added scene ****** : " + dictKey);
          }

          mPrefabsRefsMap.Add(dictKey, mScenePrefabsList[loopIndex].gameObject);
        }
        // The source lists are emptied after copying, so the dictionaries become the only record
        // of the prefabs and names.
        mScenePrefabsList.Clear();

        //Adding scene names from the prefabs;

        for (int loopIndex = 0; loopIndex < mScenePrefabsNameList.Count; ++loopIndex) {
          string prefabName = mScenePrefabsNameList[loopIndex];
          string dictKey = mSceneDialogNameList[loopIndex];
          if (mPrefabsNameMap.ContainsKey(dictKey)) {
            DebugLog.Log("Already added scene ****** : " + dictKey);
          }
          mPrefabsNameMap.Add(dictKey, prefabName);
        }
        mSceneDialogNameList.Clear();
        mScenePrefabsNameList.Clear();

        mIsInitialized = true;
      }
    }

    /// <summary>
    /// Looks up editor-assigned prefabs first, then the name map loaded from Resources. It returns
    /// null if the name is in neither map or the file does not load. It returns the prefab asset,
    /// not an instance.
    /// </summary>
    public GameObject LoadDialogScene(string inScenename) {
      if(mIsInitialized == false) {
        Initialize();
      }
      
      GameObject prefabForScene = null;
      if (mPrefabsRefsMap.ContainsKey(inScenename) == true) {
        prefabForScene = mPrefabsRefsMap[inScenename];
      } else if (mPrefabsNameMap.ContainsKey(inScenename)) {
        string prefabName = mPrefabsNameMap[inScenename];
        // On iPhone 4, the iPhone4 folder is tried first; if nothing loads there, the device base
        // folder is used.
        if (SCUtilities.IsDeviceIPhone4()) {
          string prefabPath = iPhone4PrefabPath + prefabName;
          prefabForScene = Resources.Load(prefabPath) as GameObject;
          if (prefabForScene == null) {
            prefabPath = mPrefabBasePath + prefabName;
            prefabForScene = Resources.Load(prefabPath) as GameObject;  
          }
        } else {
          string prefabPath = mPrefabBasePath + prefabName;
          prefabForScene = Resources.Load(prefabPath) as GameObject;  
        }
      }
      return prefabForScene;
    }

    /// <summary>
    /// Same Resources path rules as LoadDialogScene, but the argument is used directly as the
    /// prefab file name, with no map lookup.
    /// </summary>
    public GameObject LoadPrefab(string inScenename) {
      GameObject prefabForScene = null;
      string prefabName = inScenename;
      if (SCUtilities.IsDeviceIPhone4()) {
        string prefabPath = iPhone4PrefabPath + prefabName;
        prefabForScene = Resources.Load(prefabPath) as GameObject;
        if (prefabForScene == null) {
          prefabPath = mPrefabBasePath + prefabName;
          prefabForScene = Resources.Load(prefabPath) as GameObject;  
        }
      } else {
        string prefabPath = mPrefabBasePath + prefabName;
        prefabForScene = Resources.Load(prefabPath) as GameObject;  
      }
      return prefabForScene;
    }

    /// <summary>
    /// The first non-null registration for a tag wins. If tag 28035 already holds a live dialog, a
    /// second AddScene(28035, other) is ignored. If it holds null, the new dialog replaces it.
    /// </summary>
    public void AddScene(int inTag, DialogScene inDialogScene) {
      if(mDialogSceneMap.ContainsKey(inTag) == false || 
        mDialogSceneMap[inTag] == null) {
        mDialogSceneMap[inTag] = inDialogScene;
      } 
    }

    public void RemoveFromSceneHandler(int inTag) {
      if(mDialogSceneMap.ContainsKey(inTag) == true) {
        mDialogSceneMap.Remove(inTag);
      } 
    }

    public void RemoveFromSceneHandler(DialogScene inDialogScene) {
      if (mDialogSceneMap.ContainsValue(inDialogScene) == true) {
        // Only the first tag found holding this dialog is removed; ContainsValue above guarantees
        // a match, so the default key is never used.
        int keytoRemove = mDialogSceneMap.FirstOrDefault(x => x.Value == inDialogScene).Key;
        mDialogSceneMap.Remove(keytoRemove);
      }
    }

    public T GetDialogScene<T>(int inTag) where T:Component {    
      var tag = inTag;
      T sceneRef = null;
      if(mDialogSceneMap.ContainsKey(tag) == true) {
        // The 'as' cast gives null when the stored dialog is not a T, so a wrong type argument
        // looks the same as a missing dialog.
        sceneRef = mDialogSceneMap[tag] as T;
      }
      return sceneRef;
    }

    public DialogScene GetDialogScene(int inTag) {
      DialogScene sceneRef = null;
      if(mDialogSceneMap.ContainsKey(inTag) == true) {
        sceneRef = mDialogSceneMap[inTag];
      }
      return sceneRef;
    }

    /// <summary>
    /// Nothing happens if no dialog is registered under the tag.
    /// </summary>
    public void CloseDialogScene(int inTag) {
      DialogScene closeThisScene = GetDialogScene(inTag);
      if(closeThisScene != null) {
        closeThisScene.CloseDialog();
      }
    }

    public void CloseAllDialogs() {
      // Loops over a copy of the values, so changes to the map while dialogs hide do not affect
      // the loop. Null entries are skipped.
      List<DialogScene> copyDialogSceneMap = new List<DialogScene>(mDialogSceneMap.Values);
      for(var key = 0; key < copyDialogSceneMap.Count; ++key) {
        if(copyDialogSceneMap[key] != null) {
          copyDialogSceneMap[key].DialogHideComplete(null);
        }
      }
    }

    /// <summary>
    /// True only when a non-null dialog is stored under the tag; its active state is not checked.
    /// </summary>
    public bool DoesDialogSceneExists(int inTag) {
      var dScene = GetDialogScene(inTag);
      return dScene == null ? false : true;
    }

    /// <summary>
    /// Collects each registered dialog and HUD piece that has a DialogInfo and orders them by
    /// ascending zOrder. They get sibling indices 0, 1, 2 and so on, so a higher zOrder is drawn
    /// later, on top. For zOrders 5, 2 and 9, the index order is 2 → 0, 5 → 1, 9 → 2.
    /// </summary>
    public void UpdateDialogSceneZOrders() {
      Dictionary<int, DialogScene>.KeyCollection keyColl = mDialogSceneMap.Keys;
      
      Dictionary<Transform, int> tempDict = new Dictionary<Transform, int>();
      
      
      DialogInfo dialogInfoRef = null;
      for (int keyIndex = 0; keyIndex < keyColl.Count; ++keyIndex) {
        int tempKey = keyColl.ElementAt(keyIndex);
        DialogScene dialog = mDialogSceneMap[tempKey];
        if(dialog != null) {
          dialogInfoRef = dialog.GetComponent<DialogInfo>();
          if(dialogInfoRef != null) {
            // Dialogs without a DialogInfo component are left out and keep their current sibling
            // position.
            tempDict.Add(dialog.gameObject.transform, dialogInfoRef.zOrder);
          }
        }
      } 
      
      //UI Scene
      dialogInfoRef = mUserInterfaceScene != null ? mUserInterfaceScene.GetComponent<DialogInfo>() : null;
      if (dialogInfoRef != null) {
        tempDict.Add(mUserInterfaceScene.gameObject.transform, dialogInfoRef.zOrder);
      }
      
      //Top Menubar
      dialogInfoRef = mTopMenu != null ? mTopMenu.GetComponent<DialogInfo>() : null;
      if (dialogInfoRef != null) {
        tempDict.Add(mTopMenu.gameObject.transform, dialogInfoRef.zOrder);
      }
      
      //Neighbour Menu Hud
      dialogInfoRef = mNeighbourMenuHud != null ? mNeighbourMenuHud.GetComponent<DialogInfo>() : null;
      if (dialogInfoRef != null) {
        tempDict.Add(mNeighbourMenuHud.gameObject.transform, dialogInfoRef.zOrder);
      }
      
      //Sort according to Value field
      tempDict = tempDict.OrderBy(dict => dict.Value).ToDictionary(dict => dict.Key, dict => dict.Value);
      
      //Collect the sorted keys only!
      Dictionary<Transform, int>.KeyCollection keyVal = tempDict.Keys;
      
      int siblingIndex = 0;
      for (var keyIndex = 0; keyIndex < keyVal.Count; ++keyIndex) {
        Transform tempKey = keyVal.ElementAt(keyIndex);
        
        // An index is set only when it differs, which avoids needless hierarchy changes.
        if(tempKey.GetSiblingIndex() != siblingIndex) {
          tempKey.SetSiblingIndex(siblingIndex);
        }
        ++siblingIndex;
      }
      
      // After the reordering, the holder object is put back at index 0 so it stays behind every
      // dialog.
      if(mSceneHandlerTopObj.transform.GetSiblingIndex() != 0) {
        mSceneHandlerTopObj.transform.SetSiblingIndex(0);
      }
    }

    /// <summary>
    /// Loads the dialog under the given tag and z-order, shows it at the default position with no
    /// animation delay, then fills it with the id/count pairs. SetupScene runs after
    /// SetupAndShowDialog, so the content is filled in on a dialog that is already shown.
    /// </summary>
    public EntityCollectionDialog ShowEntityCollectionDialog( List<KeyValuePair<int, int>> inEntityInfos, int inTag, int inZOrder )
    {
      EntityCollectionDialog entityCollectionDialog = null;
      entityCollectionDialog = SCDialogManager.Instance.LoadDialogFor<EntityCollectionDialog>( inTag, inZOrder );
      SCDialogManager.Instance.SetupAndShowDialog( entityCollectionDialog, inZOrder, DialogScene.SC_DIALOG_DEFAULT_PT, 0, 0, false );
      entityCollectionDialog.SetupScene( inEntityInfos );

      return entityCollectionDialog;
    }

    /// <summary>
    /// The default tag 30008 equals SceneType.EntityCollectionDialog.
    /// </summary>
    public bool IsEntityCollectionDialogVisible( int inTag = 30008 )
    {
      EntityCollectionDialog entityCollectionDialogRef = GetDialogScene< EntityCollectionDialog >( inTag );
      // Visible means registered and its own active flag set; activeSelf ignores whether a parent
      // is inactive.
      return ( entityCollectionDialogRef != null && 
               entityCollectionDialogRef.gameObject.activeSelf == true );
    }

    public bool IsCommunityEventDialogVisible()
    {
      CommunityEventDialog dialogRef = GetDialogScene< CommunityEventDialog >( SceneHandler.SceneType.CommunityEventDialog );
      return ( dialogRef != null &&
               dialogRef.gameObject.activeSelf == true );
    }

    public bool IsCommunityEventFailureDialogVisible()
    {
      // These community-event checks use literal tags (15100, 15103, 15099, 15101) that have no
      // SceneType names.
      CommunityEventFailureDialog dialogRef = GetDialogScene< CommunityEventFailureDialog >( 15100 );
      return ( dialogRef != null &&
               dialogRef.gameObject.activeSelf == true );
    }

    public bool IsCommunityEventInfoDialogVisible()
    {
      CommunityEventInfoDialog dialogRef = GetDialogScene< CommunityEventInfoDialog >( 15103 );
      return ( dialogRef != null &&
               dialogRef.gameObject.activeSelf == true );
    }

    public bool IsCommunityEventSuccessDialogVisible()
    {
      CommunityEventSuccessDialog dialogRef = GetDialogScene< CommunityEventSuccessDialog >( 15099 );
      return ( dialogRef != null &&
               dialogRef.gameObject.activeSelf == true );
    }

    public bool IsCommunityEventTopContributorDialogVisible()
    {
      CommunityEventTopContributorDialog dialogRef = GetDialogScene< CommunityEventTopContributorDialog >( 15101 );
      return ( dialogRef != null &&
               dialogRef.gameObject.activeSelf == true );
    }

    /// <summary>
    /// Unlike the Is…Visible checks, this and the academy check below only test that a dialog is
    /// registered, not that it is active.
    /// </summary>
    public bool IsShowingWorkshopCompletionDialog()
    {
      bool isShowing = false;
      
      // Goes through Instance() rather than this object; both refer to the same handler once Awake
      // has run.
      WorkshopUpgradeCompleteDialog wucDialog = SceneHandler.Instance().GetDialogScene<WorkshopUpgradeCompleteDialog>(SceneHandler.SceneType.WorkshopUpgradeCompleteDialog);
      if (wucDialog != null) {
        isShowing = true;
      }
      
      return isShowing;
    }
    
    public bool IsShowingAcademyCompletionDialog()
    {
      bool isShowing = false;
      
      // A registered dialog counts as showing even if its GameObject is inactive.
      AcademyTrainingCompletedDialog atcDialog = SceneHandler.Instance().GetDialogScene<AcademyTrainingCompletedDialog>(SceneHandler.SceneType.AcademyTrainingCompletedDialog);
      if (atcDialog != null) {
        isShowing = true;
      }
      
      return isShowing;
    }
	}
}
