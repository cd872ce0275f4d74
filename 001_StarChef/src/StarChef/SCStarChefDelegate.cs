using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;
using Neuron;
using Facebook.Unity;

namespace StarChef
{
	public class SCStarChefDelegate : MonoBehaviour
	{
		private GameObject mLoadedCanvas;
		private GameObject mLoadingErrorCanvas;

		private bool        mIsFromBackground;
		private bool		mPinchStarted;
		private double      mBGEnterTime;
		private Reachability mNetworkReachable;

		private bool mCanShowCachedInterstitialAd;

		private Dictionary<string, object> mSegTarMsgDict;

		private int mMultitaskCount;

		private bool mApplicationHasToQuit;

		//Append Analytics
		private bool mIsSegTarInitCalled;
		private bool mSegTarInitialized;
		private bool mHasSentDeviceRegToken;

		private int mSTECashCredit;
		private int mSTECoinCredit;
		private int mSTEGoodiesCredit;
		private int mSTEStandardChefHatCredit;
		private int mSTEPremiumChefHatCredit;

		private int mUserChurnPercentage;
		private int mUserAgeInSeconds;
		private int mUserTransactions;
		private double mUserTotalIAPCost;

		private static SCStarChefDelegate _instance;
		private string mDeviceTokenStr;

		public bool hasSentDeviceRegToken
		{
			get { return mHasSentDeviceRegToken; }
			set { mHasSentDeviceRegToken = value; }
		}

		public bool segTarInitialized
		{
			get { return mSegTarInitialized; }
		}

		public int GetUserChurnPercentage()
		{
			return mUserChurnPercentage;
		}

		public int GetUserAgeInSeconds()
		{
			return mUserAgeInSeconds;
		}

		public int GetUserTransactions()
		{
			return mUserTransactions;
		}

		public double GetUserTotalIAPCost()
		{
			return mUserTotalIAPCost;
		}

		public bool ApplicationHasToQuit
		{
			get { return mApplicationHasToQuit; }
			set { mApplicationHasToQuit = value; }
		}

		public static SCStarChefDelegate Instance()
		{
			return _instance;
		}

		public void SetupCamera()
		{
			GameObject mainCameraObject = GameObject.FindWithTag("MainCamera");
			Camera mainCamera = mainCameraObject.GetComponent<Camera>();
			float mainCamWidth = 1024;
			float mainCamHeight = 768;
			if(SCUtilities.IsWideScreenDisplay()){
				mainCamWidth = 692;
				mainCamHeight = 320;
			}else if(SCUtilities.IsDeviceIPhone5() || SCUtilities.IsDeviceIPhone6() || SCUtilities.IsDeviceIPhone6Plus())
			{
				mainCamWidth = 568;
				mainCamHeight = 320;
			}else if(SCUtilities.IsDeviceIPhone4())
			{
				mainCamWidth = 480;
				mainCamHeight = 320;
			}

			mainCamera.projectionMatrix = Matrix4x4.Ortho(0.0f, mainCamWidth, mainCamHeight, 0.0f,
			                                              0.3f, 10000000.0f);

			mainCamera.orthographicSize = mainCamHeight / 2;
			mainCamera.orthographic = true;
			mainCamera.backgroundColor = Color.gray;
			mainCamera.depth = 0.0f;
			mainCamera.enabled = true;
			mainCamera.cullingMask = 1;
			UnityEngine.Canvas mainCanvasComponent = mainCameraObject.AddComponent<UnityEngine.Canvas>();
			mainCanvasComponent.sortingLayerName = "Hud";
		}


		// Update is called once per frame
		void Update()
		{
			if (mIsFromBackground == false)
			{
				float passedTime = Time.deltaTime;

				if(SCUserInterfaceManager.Instance().GetGameScene() != null && SCUserInterfaceManager.Instance().GetGameScene().IsGameLoadingCompleted())
				{
					if(Input.touchCount > 0 && !UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
					{
	                	CEventManager.Instance().UpdateInputEvents();
					}
				}

                SCTileMapScene tileMapScene = SCGameObjectManager.Instance.GetTileMapScene();
				if (tileMapScene != null && tileMapScene.NeedsUpdatePaning())
				{
					tileMapScene.UpdatePaning(passedTime);
				}

				bool isDialogVisible = false;
				if (CAnimationManager.mTotalOutOfBoxAnims > 0 || SCDialogManager.mDialogList.Count > 0)
				{
					isDialogVisible = true;
				}

				CTimeManager.Instance().Update(passedTime, isDialogVisible);
				CAnimationManager.Instance().PerformAnimations(passedTime, isDialogVisible);

			}
		}

		public GameObject LoadedCanvas
		{
			get { return mLoadedCanvas; }
		}
		
		private IEnumerator LoadInitialScene()
		{
			string prefabPath = "Prefab/UIScenePrefabs/Canvas_";

			if(SCUtilities.IsDeviceIPad())
			{
				prefabPath += "iPad";
			}
			else if(SCUtilities.IsDeviceIPhone4())
			{	
				prefabPath += "iPhone4";
			}
			else
			{
				prefabPath += "iPhone";
			}

			mLoadedCanvas = GameObject.Instantiate(Resources.Load(prefabPath) as GameObject) as GameObject;
			if(mLoadedCanvas != null) {
				mLoadedCanvas.SetActive(true);
				DebugLog.Log("Loaded Canvas Prefab : " + mLoadedCanvas.name);
			}


			LeanTween.init (1000);

			if (SCUtilities.IsDeviceIPad()) {
				SCSchemaManager.SetSchemaType (SCSchemaType.eSCSchemaTypeIPad);
			}else if(SCUtilities.IsWideScreenDisplay())
			{
				SCSchemaManager.SetSchemaType (SCSchemaType.eSCSchemaTypeIPhon5);
			}else if(SCUtilities.IsDeviceIPhone5() || SCUtilities.IsDeviceIPhone6() || SCUtilities.IsDeviceIPhone6Plus())
			{
				SCSchemaManager.SetSchemaType (SCSchemaType.eSCSchemaTypeIPhon5);
			}else {
				SCSchemaManager.SetSchemaType (SCSchemaType.eSCSchemaTypeIPhone);
			}
			SCSchemaManager.SetAnimationSchemaPath("assets/animations");

			CSceneManager.Instance().RegisterNameSpace("StarChef");

			SCMainScene mainScene = new GameObject().AddComponent<SCMainScene>();
			mainScene.BuildUIFromSchema(string.Empty);


			CSceneManager.Instance().NavigateToScreen(mainScene.renderScene);

			this.gameObject.name = "StarChef";

			SCMainScene curScene = CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>();
			if (null != curScene) {
				if (curScene.renderElement.mParGONeeded) {
					curScene.renderElement.GetPivotGameObject().transform.SetParent(this.gameObject.transform);
				} else {
					curScene.gameObject.transform.SetParent(this.gameObject.transform);
				}

				curScene.SetLaunch (true);
			}
			
			yield return null;
		}

		private IEnumerator CheckConnection()
		{
			bool internetPossiblyAvailable = false;
			switch (Application.internetReachability)
			{  
				case NetworkReachability.ReachableViaLocalAreaNetwork:
					internetPossiblyAvailable = true;  
					break; 
				case NetworkReachability.ReachableViaCarrierDataNetwork: 
					internetPossiblyAvailable = true;
					break;  
				default:
					internetPossiblyAvailable = false; 
					break;
			}
			if(internetPossiblyAvailable)
			{
				Ping pingServer = new Ping("8.8.8.8");
				float startTime = Time.time;
				while(!pingServer.isDone && Time.time < startTime + 5.0f)
				{
					yield return new WaitForSeconds(0.1f);
				}
				
				if(pingServer.isDone)
				{
					ConnectedToNetwork();
				}
				else
				{
					Disconnected(true);
				}
				
			}
			else
			{
				Disconnected(false);
			}
		}
		
		private void ConnectedToNetwork()
		{
			SCNetworkInterface.Instance().NetworkReachable(true, true);
		}
		
		private void Disconnected(bool hasConnection)
		{
			SCNetworkInterface.Instance().NetworkReachable(false, hasConnection);
			
			int level = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			
			if (level > 4) {
				SCGameTimeManager.Instance().CheckForInet(false);
			}
		}
		
		public void CheckNetwork()
		{
			StartCoroutine(CheckConnection());
		}
		
		void Awake ()
		{
		}
		
		void Start () 
		{
			_instance = this;
			mLoadingErrorCanvas = null;
			InvokeRepeating("CheckNetwork", 0, 5f);
			SCHelpshiftHandler.Instance();
			SCBackKeyController.SharedInstance();
			SCAudioManager.Instance.Initialize();
			SCAdMobManager.Instance.Initialize();

			SCNetworkInterface.Instance().InitNetworkInteface(SCDefaults.SC_SERVER_URL);
			
			CLocalizationManager locManager = CLocalizationManager.Instance();
			locManager.ShouldLocalize(true);
			locManager.ShouldCheckBaseDictionary(true);
			if(SCUtilities.IsSelectedLanguage())
			{
				locManager.SetSelectedLanguage(SCUtilities.GetSelectedLanguage());
			}else
			{
				string langKey = locManager.GetSystemLanguage();
				SCUtilities.SetSelectedLanguage(langKey);
			}
			float mainCamWidth = 1024;
			float mainCamHeight = 768;
			if(SCUtilities.IsWideScreenDisplay()){
				mainCamWidth = 692;
				mainCamHeight = 320;
			}else if(SCUtilities.IsDeviceIPhone5() || SCUtilities.IsDeviceIPhone6() || SCUtilities.IsDeviceIPhone6Plus())
			{
				mainCamWidth = 568;
				mainCamHeight = 320;
			}else if(SCUtilities.IsDeviceIPhone4())
			{
				mainCamWidth = 480;
				mainCamHeight = 320;
			}
			
			CGameManagerWrapper.SetScreenSize(CGeometry.CSizeMake(mainCamWidth, mainCamHeight));
			
			SetupCamera();

			StartCoroutine (LoadInitialScene ());


			mIsFromBackground = true;
			mBGEnterTime = 1.0;

			SCGameTimeManager.Instance().CheckForPreviosGame();

			StartCoroutine (Init ());
			TKPinchRecognizer recognizer = new TKPinchRecognizer();
			recognizer.gestureRecognizedEvent += (r) => {
				if(mPinchStarted == false)
				{
					List<CTouch> touchSet = CEventManager.Instance().GetTouchSet();
					CEvent evnt = CEventManager.Instance().GetTouchEvent();
					CEventManager.Instance().touchesCancelled(touchSet, evnt);
					CEventManager.Instance().PinchGestureDetected(CGestureState.CGestureStateBegan, CEventManager.Instance().GetTouchPoint(), recognizer.deltaScale + 1.0f, 0.0f);
				}else
				{
					CEventManager.Instance().PinchGestureDetected(CGestureState.CGestureStateChanged, CEventManager.Instance().GetTouchPoint(), recognizer.deltaScale + 1.0f, 0.0f);
				}
				mPinchStarted = true;
			};
			recognizer.gestureCompleteEvent += (r) => {
				CEventManager.Instance().PinchGestureDetected(CGestureState.CGestureStateEnded, CEventManager.Instance().GetTouchPoint(), recognizer.deltaScale + 1.0f, 0.0f);
				mPinchStarted = false;
			};
			
			TouchKit.addGestureRecognizer(recognizer);
			mIsSegTarInitCalled = false;
			mSegTarInitialized = false;
			mHasSentDeviceRegToken = false;
			mDeviceTokenStr = string.Empty;

			mUserChurnPercentage = -1;
			mUserAgeInSeconds = -1;
			mUserTransactions = -1;
			mUserTotalIAPCost = 0;

			SegTar.SegTarEventsManager.OnDidRecieveSegTarData += OnDidRecieveSegTarData;
			SegTar.SegTarEventsManager.OnSDKInitalizationComplete += OnSDKInitalizationComplete;
			SegTar.SegTarEventsManager.DeviceRegisteredForPushNotification += DeviceRegisteredForPushNotification;

			SegTar.SegTarEventsManager.OnDidRecieveChurnDetails += OnDidRecieveChurnDetails;

			SegTar.SegTarEventsManager.Instance.AppDidFinishLaunch();
			SegTar.SegTarEventsManager.Instance.SetGameLanguage(locManager.GetSelectedLanguage());
		}
		
		IEnumerator Init ()
		{
			CRenderScene scene = CSceneManager.Instance().CurrentScene();
			if (null != scene) {
				SCMainScene mScene = scene.gameObject.GetComponent<SCMainScene>();

				mScene.SetFromBackground (mIsFromBackground);
				mScene.ResumeGame ();

				mIsFromBackground = false;
			}
			
			yield return null;
		}

		#region appleevents
		
		void OnApplicationPause(bool pauseStatus)
		{
			CSuperSonicManager.Instance().onApplicationPause(pauseStatus);

			if(SCFTUEPlayScene.Instance().IsFinishedFTUE())
			{
				
				if(!pauseStatus)
				{
					applicationWillEnterForeground();
					applicationDidBecomeActive();

					//Resolve notifications after game entered foreground
					NotificationInterface.SharedInstance().checkForNotifications();
				}
				else
				{
					applicationWillResignActive();
					applicationDidEnterBackground();

				}
			}
			
			//Handle Schedule Notifications to be clicked
			LocalNotifications.SharedInstance();
			if(!pauseStatus)
			{
				LocalNotifications.ClearAllNotification();
			}
			else
			{
				LocalNotifications.CreateAllNotification();
			}
			
		}
		
		private void cacheInterstitial()
		{
			if(SCUserInterfaceManager.Instance().GetGameScene() != null && SCUserInterfaceManager.Instance().GetGameScene().IsGameLoadingCompleted())
			{
				if (SCUserDetailsManager.Instance.CanShowChartboostAds())
				{
				}

				SCAdManager.Instance.CacheNativeAds();
			}else
			{
				Invoke("cacheInterstitial", 1.0f);
			}
		}
		
		public void sendCustomGameDataforAnalysis()
		{
		}
		
		public void updateUnreadNotesCount()
		{
			int lUnreadCount = PlayerPrefs.GetInt("unread_msg_cnt");
			if (lUnreadCount > 0) {
				SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance ().GetUserInterfaceScene ();
				if (userInterfaceScene != null) {
					userInterfaceScene.ShowTalkTousUnreadCountOverIcon (lUnreadCount);
				}
			}
		}
		
		public int getSTECashValue()
		{
			return mSTECashCredit;
		}
		
		public int getSTECoinValue()
		{
			return mSTECoinCredit;
		}
		
		public int getSTEGoodiesValue()
		{
			return mSTEGoodiesCredit;
		}

		public int getSTEStandardChefHatValue()
		{
			return mSTEStandardChefHatCredit;
		}

		public int getSTEPremiumChefHatValue()
		{
			return mSTEPremiumChefHatCredit;
		}

		public void resetSTECreditValue()
		{
			mSTECashCredit = 0;
			mSTECoinCredit  = 0;
			mSTEGoodiesCredit = 0;
			mSTEStandardChefHatCredit = 0;
			mSTEPremiumChefHatCredit = 0;
		}
		
		public void showInterstitial(SCAdTierPlacementIds inAddType)
		{
			if(SCUserInterfaceManager.Instance().GetGameScene() != null && SCUserInterfaceManager.Instance().GetGameScene().IsGameLoadingCompleted())
			{
			}else {
				SCMainScene mainScene = CSceneManager.Instance().SceneNamed("SCMainScene").gameObject.GetComponent<SCMainScene>();
				if (mainScene != null) {
					mainScene.SetShowAd(true);
				}
			}
		}

		#endregion

		// Event Triggers

		private void applicationWillResignActive ()
		{
			CRenderScene renderScene = CSceneManager.Instance().CurrentScene ();
			
			renderScene.PauseScreen ();
			
			SCTileMapScene tileMapScene = SCGameObjectManager.Instance.GetTileMapScene();
			if(tileMapScene != null)
			{
				tileMapScene.PauseScreen();
			}
			if (SCUserInterfaceManager.Instance().GetUserInterfaceScene() != null) {
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().HideActiveUIDialogs();
			}

			SCLoadingTipManager.Instance().GenerateAndSaveLoadingTips();
			
			if(SCGameTimeManager.Instance().IsServerTimeFetchComplete()){
				SCGameTimeManager.Instance().SetServerTimeFetchComplete(false);
				SCGameTimeManager.Instance().SetHasAlteredServerTimeFetchCompleteIndicator(true);
			}
		}
		
		private void applicationDidEnterBackground ()
		{
			mBGEnterTime = CTimeManager.Instance().GetCurrentTime();

			Time.timeScale = 0.0f;
		}	
		
		private void applicationWillEnterForeground ()
		{
			mIsFromBackground = true;

			Time.timeScale = 1.0f;
		}
		
		
		public void ApplicationDidReceiveMemoryWarning (string message)
		{
			Resources.UnloadUnusedAssets();
		}
		
		public void deepLinkActions()
		{
			FB.GetAppLink(DeepLinkCallback);
		}
		
		private void DeepLinkCallback(IAppLinkResult result) 
		{
			if (!String.IsNullOrEmpty(result.Url))
			{
				string query = new System.Uri(result.Url).Query;

				int fbReceiveIndex = query.IndexOf("fb_reward");

				if (fbReceiveIndex != -1)
				{
					string receiveId = String.Empty;
					string fbReceiveStr = "fb_reward";
					int fbReceiveRewardIndex = result.TargetUrl.IndexOf(fbReceiveStr);
					if (fbReceiveRewardIndex != -1) {
						receiveId = result.TargetUrl.Substring(fbReceiveRewardIndex + fbReceiveStr.Length + 4, 2);
					}

					if (!string.IsNullOrEmpty(receiveId) && receiveId != "0") {
						SCFacebookHandler.Instance.ClaimFBReward(receiveId);
					}
				}
			}
		}
		
		private void applicationDidBecomeActive() 
		{
			cacheInterstitial();
			bool hasUserId = PlayerPrefs.HasKey("registered_user_id");
			if (!hasUserId) {
				
				var uid = SCUIDManager.Instance.GetUIDFromStore();
				if (uid.Length > 0 && uid != "0") {
					SingularSDK.Event("registration",  "registered_user_id", uid);
				}
				PlayerPrefs.SetInt("registered_user_id", 1);

			}

			if (FB.IsInitialized) {
				FB.ActivateApp();

				deepLinkActions();
			}

			CRenderScene renderScene = CSceneManager.Instance().CurrentScene();

			if (renderScene != null) {
				renderScene.ResumeScreen();
			}
			
			SCTileMapScene tileMapScene = SCGameObjectManager.Instance.GetTileMapScene();
			if(tileMapScene != null)
			{
				tileMapScene.ResumeScreen();
			}
			
			SCMainScene scene = renderScene.gameObject.GetComponent<SCMainScene>();

			if ( null != scene ) {

				bool start = false;
				bool isRewardsTime = false;

				scene.SetShowAd(true);
				scene.SetFromBackground (mIsFromBackground);
				
				if (mBGEnterTime > 0.0) {
					double lCurrentTime = CTimeManager.Instance().GetCurrentTime();
					double lTimeDiff = lCurrentTime - mBGEnterTime;
					
					if (lTimeDiff < 0 || lTimeDiff > 3.0) {
						//If we lose time away from the game, we start as a sudo Login
						start = true;
					}

					if (lTimeDiff > 7200) {
						isRewardsTime = true;
					}
					
					if (SCUtilities.mDelayedBackSwitch == true && lTimeDiff < SCDefaults.DELAYED_BACK_SWITCH_LIMIT ) {
						start = false;
					}
					
					if (lTimeDiff > 120) {
					}
					
					if (SCNetworkInterface.Instance().IsConnectedToNetwork()) {
						if (SCGameTimeManager.Instance().HasAlteredServerTimeFetchCompleteIndicator())
						{
							SCGameTimeManager.Instance().SetServerTimeFetchComplete(true);
							SCGameTimeManager.Instance().SetHasAlteredServerTimeFetchCompleteIndicator(false);
						}
					}
				}
				
				bool isGameSyncInProgress = SCGameSyncManager.Instance.IsSyncingGame();
				
				if (mIsFromBackground && start && !isGameSyncInProgress) {
					scene.SyncToServerTime(false, isRewardsTime);
				}else {
					scene.ResumeGameWithCurrentTime();
				}
				
				mIsFromBackground = false;
				mBGEnterTime = 0.0;
			}
			SCUtilities.mDelayedBackSwitch = false;
			
			Prime31.Localytics.startSession();
			int canLike = PlayerPrefs.GetInt("can_like_rest_by_bot");
			
			if(canLike == 1)
			{
				++mMultitaskCount;
				if(mMultitaskCount % 3 == 0)
					SCRestaurantLikeManager.Instance.CheckAndLikeRestaurantByBot();
			}
			
			if(mApplicationHasToQuit)
				SCUtilities.QuitApplication();
		}	

		public void initSegTar()
		{
			if(SCGameVariablesConfigManager.Instance().IsSetTarEventsEnabled())
			{
				if(!mIsSegTarInitCalled)
				{
					string uid = SCUIDManager.Instance.GetUIDFromStore();
					
					if(uid.Length > 0 && uid != "0")
					{
						SegTar.SegTarEventsManager.Instance.SetCustomUserID(uid);
#if UNITY_ANDROID
						SegTar.SegTarEventsManager.Instance.Init("SEGTAR_APP_ID", "SEGTAR_APP_KEY");
#endif	
					}
					
					mIsSegTarInitCalled = true;
				}
			}
		}

		private Dictionary<string, object> getSegTarMsgDict()
		{
			return mSegTarMsgDict;
		}

		public int getCurrentSegTarMsgID()
		{
			if(mSegTarMsgDict != null && mSegTarMsgDict.Count > 0 && mSegTarMsgDict.ContainsKey("id"))
			{
				int msgId = 0 ;
				msgId = Convert.ToInt32(mSegTarMsgDict["id"]);
				
				return msgId;
			}
			return -1;
		}
		
		public bool isSegTarInitialized()
		{
			return mSegTarInitialized;
		}

		public void DeviceRegisteredForPushNotification( bool isRegisterd ) {
			if (isRegisterd) {
				SCDeviceProfileManager.Instance.SetIsRegisteredForRobinhoodPushNotifications (true);
			} else {

			}
		}

		public void OnDidRecieveSegTarData(Dictionary<string, object> segtarDataDict)
		{
			bool isValidSegTarForOfferPack = false;
			bool isValidSegTarForBooster = false;
			bool isValidSegTarForSpecialRewards = false;
			bool isValidSegTarForOrderTray = false;
			
			mSegTarMsgDict = segtarDataDict;

			if(mSegTarMsgDict == null)
				return;
			
			int msgId = getCurrentSegTarMsgID();
			
			SegTar.SegTarEventsManager.Instance.SegtarReached(msgId);
			
			if(mSegTarMsgDict.Count > 0)
			{
				bool canLoadOfferPack = true;

				if (SCGameVariablesConfigManager.Instance().CanCheckAndDisableGrowOffers())
				{
					string lLanguageKey = CLocalizationManager.Instance().GetSelectedLanguage();
					List<SCOfferStore> offerInfo = SCInAppOfferConfigManager.Instance.GetOfferStoresWithLanguageKey(lLanguageKey);
					if (offerInfo != null && offerInfo.Count > 0)
					{
						canLoadOfferPack = false;
					}
				}

				if (mSegTarMsgDict.ContainsKey("what"))
				{
					Dictionary<string, object> value = mSegTarMsgDict["what"] as Dictionary<string, object>;
					
					if (value.ContainsKey("message"))
					{
						Dictionary<string, object> message = value["message"] as Dictionary<string, object>;
						
						if (message.ContainsKey("type"))
						{
							int lMsgCode = Convert.ToInt32(message["type"]);
							
							if (message.ContainsKey("text"))
							{
								if (lMsgCode == 0 && canLoadOfferPack)
								{
									Dictionary<string, object> dictValue = message["text"] as Dictionary<string, object>;
									//USED for SegTar to Adv in case u need to overwrite
									SCInAppOfferConfigManager.Instance.LoadOfferPacksFromJson(dictValue, (int)SCOfferStoreSource.eFTUE, msgId);
								}
								if (lMsgCode == 1)
								{
									Dictionary<string, object> dictValue = message["text"] as Dictionary<string, object>;
									//USED for SegTar to Adv in case u need to overwrite
									SCInAppOfferConfigManager.Instance.LoadBoosterPacksFromJson(dictValue, (int)SCOfferStoreSource.eFTUE, msgId);
								}
								if (lMsgCode == 2)
								{
									bool isValidSegTarData = false;
									
									List<object> dictValue = message["text"] as List<object>;
									
									for (int i = 0; i < dictValue.Count; i++)
									{
										if (i == 0)
										{
											string lData = dictValue[i].ToString();
											mSTECashCredit = Convert.ToInt32(lData);
											
											isValidSegTarData = true;
										}
										if (i == 1)
										{
											string lData = dictValue[i].ToString();
											mSTECoinCredit = Convert.ToInt32(lData);
											
											isValidSegTarData = true;
										}
										if (i == 2)
										{
											string lData = dictValue[i].ToString();
											mSTEGoodiesCredit = Convert.ToInt32(lData);
											
											isValidSegTarData = true;
										}
										if( i == 3)
										{
											string lData = dictValue[i].ToString();
											mSTEStandardChefHatCredit = Convert.ToInt32(lData);
											
											isValidSegTarData = true;
										}
										if( i == 4)
										{
											string lData = dictValue[i].ToString();
											mSTEPremiumChefHatCredit = Convert.ToInt32(lData);
											
											isValidSegTarData = true;
										}
									}
									
									if (isValidSegTarData) {
										if (SCUserInterfaceManager.Instance().GetGameScene () != null && SCUserInterfaceManager.Instance().GetGameScene ().IsGameLoadingCompleted () && SCUserInterfaceManager.Instance().GetUserInterfaceScene () != null) {
											SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowGMESupportCreditDialog ();
										}
									}
								}
								
								if (lMsgCode == 3)
								{
									Dictionary<string, object> dictValue = message["text"] as Dictionary<string, object>;
									if (dictValue.ContainsKey("type"))
									{
										int lType = Convert.ToInt32(dictValue["type"]);
										if(lType == 1){   // Community Event
											SCCommunityEventManager.Instance().SetAsTargetedUser();
										}
										else if(lType == 2) //Chef Challenge
										{
											if (dictValue.ContainsKey("chef_chlnge"))
											{
												Dictionary<string, object> lDict = message["text"] as Dictionary<string, object>;
												SCDailyCalendarEventManager.Instance.LoadEasyPercentageFromJson(lDict);
												SCDailyCalendarEventManager.Instance.SetUpChefChallengeInfo(lDict);

												SCRevChefChallengeEventManager.Instance().SetUpChefChallengeRobinHoodInfo(lDict);
											}
										}
										else if(lType == 3) // Booster Pack Info
										{
											if(dictValue.ContainsKey("booster_p_info")){
												Dictionary<string, object> lBoosterPackInfo = message["text"] as Dictionary<string, object>;

												SCOfferManager.Instance.LoadSegmentTargetGoodyBoosterPack(lBoosterPackInfo);
											}
										}
										else if (lType == 4) //  Order AI Setting. Sales Setting and Joe Setting
										{
											string urlOrderAIInfo = CPathUtilities.GetApplicationDocumentsDirectory() + "/order_ai_info";
											string urlJoeServiceInfo = CPathUtilities.GetApplicationDocumentsDirectory() + "/joe_service_info";
											string urlSalesInfo = CPathUtilities.GetApplicationDocumentsDirectory() + "/sales_info";
											
											if (dictValue.ContainsKey("order_ai_info"))
											{
												Dictionary<string, object> lOrderAISettingsDict = dictValue["order_ai_info"] as Dictionary<string, object>;

												if (lOrderAISettingsDict != null)
												{
													string lJsonString = SCUtilities.Serialize(lOrderAISettingsDict);
													File.WriteAllBytes(urlOrderAIInfo, Encoding.UTF8.GetBytes(lJsonString));
												}

												SCGameVariablesConfigManager.Instance().LoadSegTarOverrideForOrderLogic(lOrderAISettingsDict);
											}
											
											if (dictValue.ContainsKey("joe_service_info"))
											{
												Dictionary<string, object> lJoeServiceSettingsDict = dictValue["joe_service_info"] as Dictionary<string, object>;

												if (lJoeServiceSettingsDict != null)
												{
													string lJsonString = SCUtilities.Serialize(lJoeServiceSettingsDict);
													File.WriteAllBytes(urlJoeServiceInfo, Encoding.UTF8.GetBytes(lJsonString));
												}

												SCOrderNowConfigManager.Instance.LoadSegTarOverrideForOrderNow(lJoeServiceSettingsDict);

												SCGameVariablesConfigManager.Instance().LoadSegTarOverrideForOrderNow(lJoeServiceSettingsDict);
											}
											
											if (dictValue.ContainsKey("sales_info"))
											{
												Dictionary<string, object> lSalesInfoDict = dictValue["sales_info"] as Dictionary<string, object>;
												
												if (lSalesInfoDict != null)
												{
													string lJsonString = SCUtilities.Serialize(lSalesInfoDict);
													File.WriteAllBytes(urlSalesInfo, Encoding.UTF8.GetBytes(lJsonString));
												}

												SCGameVariablesConfigManager.Instance().LoadSegTarOverrideForSales(lSalesInfoDict);
											}
										}
										else if(lType == 5) //Order Deliver Setting
										{
											Dictionary<string, object> orderDeliveryDict = message["text"] as Dictionary<string, object>;
											SCGameObjectManager.Instance.SetInitialOrderDeliverOfferSetting();
											SCInAppOfferConfigManager.Instance.LoadOrderDeliveryOfferFromJson(orderDeliveryDict, 0, -1);
										}
										else if(lType == 6) //Remy Cross Promotion
										{
											Dictionary<string, object> remyInfoDict = message["text"] as Dictionary<string, object>;
											
											SCGameVariablesConfigManager.Instance().SetUpRemyCrossPromoInfo(remyInfoDict);
											SCUserDetailsManager.Instance.SetRemyCrossPromoSegMsgId(msgId);
										}
										else if(lType == 7) //Academy Offers
										{
											if(SCTutorialManager.Instance().HasCompletedAllAcademyTutorials()) {
												if (dictValue.ContainsKey("acdmy_ofrs")) {
													SCAcademyOfferManager.Instance.LoadFromJson(dictValue);

													SCAcademyOfferManager.Instance.SetOfferStartTime(SCGameTimeManager.Instance().GetCurrentTime());
													SCAcademyOfferManager.Instance.SetSegTarOfferCampainID(msgId);
													SCAcademyOfferManager.Instance.SetIsOfferViewed(false);

													SCAcademyManager.Instance().InitSlotsAvailableThroughOffer();

													if(SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked((int)ESCTerrainPlotID.eSCTerrainPlotIDAcademyBuilding)){
														SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowSpecialOfferDialog(true);
													}
												}
											}
										}
										else if(lType == 8) //Workshop Offers
										{
											if(SCTutorialManager.Instance().HasCompletedAllWorkshopTutorials()) {
												if (dictValue.ContainsKey("wrksp_ofrs")) {
													SCWorkshopOfferManager.Instance.LoadFromJson(dictValue);

													SCWorkshopOfferManager.Instance.SetOfferStartTime(SCGameTimeManager.Instance().GetCurrentTime());
													SCWorkshopOfferManager.Instance.SetSegTarOfferCampainID(msgId);
													SCWorkshopOfferManager.Instance.SetIsOfferViewed(false);

													SCWorkshopManager.Instance().InitSlotsAvailableThroughOffer();
													if(SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked((int)ESCTerrainPlotID.eSCTerrainPlotIDWorkshopBuilding)){
														SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowSpecialOfferDialog(false);
													}
												}
											}
										}
										else if(lType == 9) //TelraRa
										{
											if(SCTutorialManager.Instance().HasCompletedAllWorkshopTutorials()) 
											{
												if(dictValue.ContainsKey("pil_ofrs"))
												{
													SCTelraRaManager.Instance().LoadSegTarOverridePackIdFroJson(dictValue);
													SCTelraRaManager.Instance().SetSegTarOfferCampainID(msgId);
													SCTelraRaManager.Instance().SetIsOfferViewed(false);


												}
											}
										}
									}
								}
								if(lMsgCode == 4)
								{
									Dictionary<string, object> lDict = message["text"] as Dictionary<string, object>;

									if(lDict != null)
									{
										SCFestiveRewardConfigManager.Instance.LoadRewardInfos(lDict);
										isValidSegTarForSpecialRewards = true;
									}
								}
							}
						}
					}
				}
			}

			if (isValidSegTarForOfferPack)
			{
				if (SCUserInterfaceManager.Instance().GetGameScene() != null && SCUserInterfaceManager.Instance().GetGameScene().IsGameLoadingCompleted() && SCUserInterfaceManager.Instance().GetUserInterfaceScene() != null)
				{
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().CheckAndShowOfferPack();
				}
			}
			
			if (isValidSegTarForBooster)
			{
				if (SCUserInterfaceManager.Instance().GetGameScene() != null && SCUserInterfaceManager.Instance().GetGameScene().IsGameLoadingCompleted() && SCUserInterfaceManager.Instance().GetUserInterfaceScene() != null)
				{
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().CheckAndShowBoosterPack();
				}
			}

			if (isValidSegTarForSpecialRewards)
			{
				SCMainScene lMainScene = CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>();

				if (null != lMainScene) {
					lMainScene.ClaimSpecialRewards();
				}
			}
		}

		private void OnSDKInitalizationComplete(bool success)
		{
			if (success)
			{
				mSegTarInitialized = true;
				
				if(SCGameVariablesConfigManager.Instance().IsSetTarEventsEnabled())
				{
					SegTar.STEUserEvent userEvent = new SegTar.STEUserEvent();

					string uid = SCUIDManager.Instance.GetUIDFromStore();
					if(uid.Length > 0 && uid != "0")
					{
						userEvent.mongoID = uid;
					}
					
					string idfa = SCUtilities.GetIDFA();
					if(!string.IsNullOrEmpty(idfa) && idfa.Length > 0 && idfa != "0")
					{
						userEvent.idfa = idfa;
					}
					
					uint levelNum = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
					Dictionary<string, object> levelInfo = SCEventManager.Instance.GetLevelInfoDict(levelNum);
					
					int configId = SCGameConfigManager.Instance().GetConfigId();
					levelInfo.Add("schema", configId);
					
					userEvent.details = levelInfo;
					
					SegTar.SegTarEventsManager.Instance.SendUserEvent(userEvent);
					
					// Send Device Reg Token if not already sent
					if(!mHasSentDeviceRegToken && !string.IsNullOrEmpty(NotificationInterface.SharedInstance().regDeviceID))
					{
						SegTar.SegTarEventsManager.Instance.RegisterRemoteNotificationsWithDeviceToken(NotificationInterface.SharedInstance().regDeviceID);
						
						mHasSentDeviceRegToken = true;
					}
					
					SendPushCampainId();
					
					int currentScene = (int)SCUserSceneManager.Instance().GetCurrentUserScene();
					
					if(currentScene == 0)
					{
						// Streaming Game Launched Event to Server
						SCEventManager.Instance.SendGameLaunchedEvent();
						// Send Get Churn Details to Server
						SCEventManager.Instance.SendGetChurnDetails();
					}
				}
			}
		}
		
		private void OnDidRecieveChurnDetails(Dictionary<string, object> chrnDetailsDataDict)
		{
			if (chrnDetailsDataDict.ContainsKey("churn"))
			{
				mUserChurnPercentage = Convert.ToInt32(chrnDetailsDataDict["churn"]);
				
			}
			
			if (chrnDetailsDataDict.ContainsKey("age"))
			{
				mUserAgeInSeconds = Convert.ToInt32(chrnDetailsDataDict["age"]);
			}
			
			if (chrnDetailsDataDict.ContainsKey("p_num"))
			{
				mUserTransactions = Convert.ToInt32(chrnDetailsDataDict["p_num"]);
			}
			
			if (chrnDetailsDataDict.ContainsKey("t_cost"))
			{
				mUserTotalIAPCost = Convert.ToDouble(chrnDetailsDataDict["t_cost"]);
			}
			
			if (chrnDetailsDataDict.ContainsKey("cn"))
			{
				string countryCodeStr = chrnDetailsDataDict["cn"].ToString();
				PlayerPrefsManager.Instance().SetCountryCode(countryCodeStr);
				SCNetworkInterface.Instance().SetCountryCode(countryCodeStr);
			}
			if(SCUserDetailsManager.Instance.GetCurrentLevelNumber() > 5)
			{
				SCUserInterfaceManager.Instance().CalculateVIPPointsForTotalIAP();
			}
		}
		
		public void SendPushCampainId()
		{
			if(NotificationInterface.SharedInstance()!= null && NotificationInterface.SharedInstance().segtarPushCampainID != -1 && mSegTarInitialized)
			{
				SegTar.SegTarEventsManager.Instance.segtarPushReceived (NotificationInterface.SharedInstance().segtarPushCampainID);
				NotificationInterface.SharedInstance().segtarPushCampainID = -1;
			}
		}

		public void ShowLoadingErrorAlert(int inButtonTag)
		{
			if (null == mLoadingErrorCanvas) {
				string prefabPath = "Prefab/UIScenePrefabs/Canvas_Loading_Error_";

				if(SCUtilities.IsDeviceIPad())
				{
					prefabPath += "iPad";
				}
				else
				{	
					prefabPath += "iPhone";
				}
				
				mLoadingErrorCanvas = GameObject.Instantiate(Resources.Load(prefabPath) as GameObject) as GameObject;
				
				if(mLoadingErrorCanvas != null)
				{
					mLoadingErrorCanvas.tag = "LoadingError";
					mLoadingErrorCanvas.SetActive(true);
					DebugLog.Log("Loaded Canvas Prefab : " + mLoadingErrorCanvas.name);
				}

				Time.timeScale = 0.0f;
				LoadingErrorDialog lLoadingErrorDialog = mLoadingErrorCanvas.GetComponentInChildren<LoadingErrorDialog>();
				if (null != lLoadingErrorDialog) {
					lLoadingErrorDialog.SetButtonTag(inButtonTag);
				}
			}
		}

		public void HideLoadingErrorAlert()
		{
			if (mLoadingErrorCanvas != null) {
				mLoadingErrorCanvas.SetActive (false);
				Destroy (mLoadingErrorCanvas);
				mLoadingErrorCanvas = null;
			}


			Time.timeScale = 1.0f;
		}
	}
}
