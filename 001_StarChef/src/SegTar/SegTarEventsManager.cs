/*
 * Collects game analytics events, in-app purchases, user identifiers and campaign interactions,
 * and sends them to a remote service through STEServerInterface from a Unity singleton that
 * survives scene loads. InitManager must run first: it sets defaults and restores saved batches,
 * event-name lists, flush settings, session counters and A/B test mappings from local files. Init
 * only posts the keys, and the SDK counts as initialized once a successful reply carrying a token
 * arrives. Every request passes through PostEvent, and every reply passes through
 * HandleResponseData, which branches on status and message type to update state, clear or requeue
 * lists and raise the static callbacks. Pause and quit save the batches and user data.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using MiniJSON;

namespace SegTar {
	public class SegTarEventsManager : STEAutoSingletonManager<SegTarEventsManager> 
	{
		//event count to flush the batch event , if event queue size is greater than this number it will sent to server
		private int mSendEventFlushCount = 0;
		//server log count to flush the server log , if server log queue size is greater than this number it will sent to server
		private int mServerLogFlushCount = 0;

		//this is needed for server post requests , fetched from server after initialzatting SDK.
		private int mDeviceToken = 0;

		///track the current session count by saving in local file
		private int mSessionCount = 0;

		///track the total user session length by saving in local file
		private int mSessionLength = 0;

		///current campain ID , fetched from server after checking campain for device
		private long mCampainID = 0;

		///flag to inidentify the SDK is initialized and usable or not.
		private bool mIsSDKInitialzed = false;

		///flag to inidentify is logsing enabled or not , initially this will be false , if this is true then logs will enable in console only
		private bool mEnableLogging = false; //SDk logging enable or disable

		///flag to inidentify is console logging enabled or not 
		private bool mIsEnableConsoleLogs 			= 	false; //SDk logging enable or disable 


		///flag to inidentify is server logging enabled or not , server logging is for helping clients to debug the clients's SDK development and integration
		private bool mIsEnableServerLogs 			= false; // this flag will enable the logging SDK events in SegTer server

		///flag to inidentify is debug logging enabled or not , only used during development
		private bool mIsEnableDebugLogs 			= false; //SDk logging enable or disable 


		//variables to client session information start
		private int mSessionStartSeconds 			= 0;
		/// <summary>
		/// Both values are whole seconds since the Unix epoch, so a pause at 1090 after a start at
		/// 1000 adds 90 to mSessionLength.
		/// </summary>
		private int mSessionEndSeconds 			= 0;


		// max retry attempt to send segtar event , if event is failed 
		private int mMaxResendTries;
		//optional
		private string mIDFA;
		private string mCustomUserID;

		/// <summary>
		/// Triggered events wait here only between AddEventToList and FlushEvents, which empties
		/// the list right after posting.
		/// </summary>
		private List<object> mTriggeredEvents;
		/// <summary>
		/// Events that could not go out at once; restored from and saved to batchedEvents.dat, and
		/// posted together once FlushBatchedEvents finds the SDK ready and the threshold reached.
		/// </summary>
		private List<object> mBatchedEvents ;

		/// <summary>
		/// IAP events posted at once; unlike the event lists, they stay here until a reply arrives,
		/// then are either cleared or moved into the batch on failure.
		/// </summary>
		private List<object> mIAPEvents;
		/// <summary>
		/// IAP events waiting for a batch send; restored from and saved to batchedIAPEvents.dat and
		/// cleared only when a successful reply of type 213 arrives.
		/// </summary>
		private List<object> mIAPBatchedEvents;

		/// <summary>
		/// Pending log lines for the server, filled by AddToServerLogs once server logging is on
		/// and the SDK is initialized.
		/// </summary>
		private List<object> mServerLogs;
		///store the triggered event names , fetched from server after checking campain for device
		private List<object> mTriggeredEventNames;
		///store the blocked event names , fetched from server after checking campain for device
		private List<object> mBlockedEventNames;

		/// <summary>
		/// Stored user identifiers plus the "session" and "length" counters, persisted as
		/// sessionuserdata.dat; SendUserEvent compares new ids against it to send only changed
		/// values.
		/// </summary>
		private Dictionary<string,object> mUserdataDict;

		/// <summary>
		/// One scratch dictionary shared by almost every request builder, so each one clears it
		/// before filling it; a builder that skips the clear would leak keys from the previous
		/// request.
		/// </summary>
		private Dictionary<string, object> mTempMessageDict;

		/// <summary>
		/// Per campaign id, how many times each kind of campaign notice has been attempted;
		/// SendSegTarServiceEvent increments the count and successful replies remove the entry.
		/// </summary>
		private Dictionary<int , int > mReachedCampainIdsDict;
		private Dictionary<int , int > mViewedCampainIdsDict ;
		private Dictionary<int , int > mConvertedCampainIdsDict;
		private Dictionary<int , int > mPushedCampainIdsDict;

		/// <summary>
		/// Maps a campaign id, stored as a string key, to its A/B test id; persisted as
		/// abtestdata.dat and attached as "ab_test" to campaign notices.
		/// </summary>
		private Dictionary<string, object> mSegTarABTestIDDict;

		/// <summary>
		/// Unix epoch in UTC, the base for every session timestamp in seconds.
		/// </summary>
		private DateTime mEpochTime;
		/// <summary>
		/// Static callbacks raised from HandleResponseData and GetCampainInfo; each is checked for
		/// null before invoking, so having no subscriber is allowed.
		/// </summary>
		public static Action<bool> OnSDKInitalizationComplete;
		public static Action<Dictionary<string,object>> OnDidRecieveSegTarData;
		public static Action<Dictionary<string,object>> OnDidRecieveChurnDetails;
		public static Action<bool> DeviceRegisteredForPushNotification;


		public SegTarEventsManager()
		{		
		}

		/// <summary>
		/// Must run before any other member, since it creates every list and dictionary the rest of
		/// the class dereferences.
		/// </summary>
		public override void InitManager()
		{
			// Defaults used only when settings.dat is absent or lacks the keys; GetSettingsInfo
			// below runs after these assignments and overrides them.
			mSendEventFlushCount = 4;
			mServerLogFlushCount = 10;

			// -1 means "none" for both the campaign id and the device token; PostEvent and
			// SendSegTarServiceEvent test against it.
			mCampainID = -1;
			mDeviceToken = -1;
			// With a limit of 3 a campaign notice can be attempted four times before
			// SendSegTarServiceEvent drops it, as traced there.
			mMaxResendTries = 3;

			mSessionCount = 0;

			mTriggeredEvents = new List<object>();
			/// only used if event is triggered and sent to server
			mIAPEvents = new List<object>();
			mServerLogs = new List<object>();

			mIsEnableServerLogs = false;

			// A missing or unreadable file yields null, which is replaced by an empty list so
			// later Add and Count calls always have a list.
			mBatchedEvents = STEUtilities.ReadObjectListFromFile ("batchedEvents.dat");
			if (null == mBatchedEvents) {
				mBatchedEvents = new List<object> ();
			}
			mIAPBatchedEvents = STEUtilities.ReadObjectListFromFile ("batchedIAPEvents.dat");
			if (null == mIAPBatchedEvents) {
				mIAPBatchedEvents = new List<object> ();
			}

			// Restores the triggered and blocked event names saved by GetGameConfigs, so blocking
			// and immediate sending work before the server answers.
			Dictionary<string,object> l_eventsDictionary = STEUtilities.ReadDictionaryFromFile ("eventlist.dat");
			GetEventsListInfo (l_eventsDictionary);

			Dictionary<string,object> l_settingsDictionary = STEUtilities.ReadDictionaryFromFile ("settings.dat");
			GetSettingsInfo (l_settingsDictionary);

			mReachedCampainIdsDict = new Dictionary<int, int>();
			mViewedCampainIdsDict = new Dictionary<int, int>();
			mConvertedCampainIdsDict = new Dictionary<int, int>();
			mPushedCampainIdsDict = new Dictionary<int, int>();

		

			// LoadSessionInfo handles a null dictionary itself, so it can run before the null
			// check below; with no file the session counters keep their values.
			mUserdataDict  = STEUtilities.ReadDictionaryFromFile("sessionuserdata.dat");
			LoadSessionInfo ();

			if (null == mUserdataDict) {
				mUserdataDict  = new Dictionary<string,object>();
			}
			mSegTarABTestIDDict = STEUtilities.ReadDictionaryFromFile("abtestdata.dat");
			if (null == mSegTarABTestIDDict) {
				mSegTarABTestIDDict = new Dictionary<string,object>();
			}
			mTempMessageDict = new Dictionary<string,object>();


			mEpochTime   = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
			// Starts the first session clock here; AppDidFinishLaunch and resuming from pause
			// restart it later.
			mSessionStartSeconds = (int)((DateTime.UtcNow - mEpochTime).TotalSeconds);

			// Keeps the manager alive across scene loads so pause, quit and pending replies still
			// reach it.
			DontDestroyOnLoad(this.gameObject);
			STEAutoSingletonManager<GameLearningDataManager>.Instance.InitManager();
		}


		//Initialize SDK 
		public STEResult Init(string inApiKey , string inSecretKey)
		{
			// A Success result means only that the init request was posted;
			// OnSDKInitalizationComplete reports the real outcome once the reply is handled.
			if (mIsEnableConsoleLogs) {
				Debug.Log (String.Format ("init : networkstate {0} sdkSate {1}", Application.internetReachability.ToString (), mIsSDKInitialzed));
			}

			if (Application.internetReachability == NetworkReachability.NotReachable) {
				if (mIsEnableConsoleLogs) {
					Debug.Log ("SegTar init failed: No Network Connection");
				}
				return STEResult.NoNetwork;
			}
			if (String.IsNullOrEmpty (inApiKey) || String.IsNullOrEmpty (inSecretKey)) {
				if (mIsEnableConsoleLogs) {
					Debug.Log ("SegTar init failed: InValid Parameters");
				}
				return STEResult.InvalidParameters;
			}

			mTempMessageDict.Clear ();
			mTempMessageDict["api_key"] = inApiKey;
			mTempMessageDict["api_secret"] = inSecretKey;
			PostEvent (eSTEMessageType.eReq_InitSDK , mTempMessageDict);

			return STEResult.Success;
		}


		///function to be called after device registerForRemoteNotification with deviceToken if push notification is enabled
		public void RegisterRemoteNotificationsWithDeviceToken(string pushToken)
		{
			LogEventData (string.Format ("registerRemoteNotificationsWithDeviceToken : networkstate {0} sdkSate {1}  deviceToken {2}", Application.internetReachability, mIsSDKInitialzed, pushToken), true);
		

			// Sent only after initialization, since the request needs the device token that the
			// init reply provides.
			if (mIsSDKInitialzed && Application.internetReachability != NetworkReachability.NotReachable) {

				mTempMessageDict.Clear ();
				mTempMessageDict["token"] = mDeviceToken;
				mTempMessageDict["push_token"] = pushToken;
				PostEvent (eSTEMessageType.eReq_Reg_PushToken, mTempMessageDict);

			}
		}

		///funtion to send event , client should populate Event Object and pass for tracking , this method handles all types of events
		public STEResult SendEvent(STEvent inEvent)
		{
			if (inEvent == null || string.IsNullOrEmpty (inEvent.eventName)) {
				return STEResult.InvalidParameters;
			}
			// Blocked names come from the saved or fetched "blocked" list; such events are dropped
			// and never stored.
			if (IsBlockedEvent (inEvent.eventName)) {
				return STEResult.InvalidEvent;
			}
			// Triggered events go out at once only when online after init. Otherwise they join the
			// batch, which is saved on pause or quit and sent once the batch reaches the flush count.
			if (mIsSDKInitialzed && IsTriggeredEvent (inEvent.eventName) && Application.internetReachability != NetworkReachability.NotReachable) {
				AddEventToList (inEvent, true);
				FlushEvents (true);
			} else {
				AddEventToList (inEvent, false);
				// The unforced flush sends the whole batch only once the SDK is ready and the
				// batched plus IAP batched count reaches the flush count.
				FlushBatchedEvents (false);
			}
			return STEResult.Success;
		}

		///funtion to send IAP event , client should populate STEInAppEvent Object and pass for tracking 
		public STEResult SendInAppEvent(STEInAppEvent inIapEvent)
		{
			if (inIapEvent == null || string.IsNullOrEmpty (inIapEvent.productID)) {
				return STEResult.InvalidParameters;
			}

			// Unlike SendEvent, this does not require initialization: when online the purchase is
			// posted at once, and before init PostEvent leaves out the token.
			if (Application.internetReachability != NetworkReachability.NotReachable) {
				AddIAPEventToList (inIapEvent, true);
				FlushIAPEvents (true);
			} else {
				// Offline purchases join mIAPBatchedEvents and count toward the shared threshold
				// in FlushBatchedEvents.
				AddIAPEventToList (inIapEvent, false);
				FlushBatchedEvents (false);
			}
			return STEResult.Success;
		}

		///funtion to send user attributes to server , client should populate STEUserEvent Object and pass for tracking 
		public STEResult SendUserEvent(STEUserEvent inUserEvent)
		{
			if(!mIsSDKInitialzed)
				return STEResult.SDKNotInitialized;

			if (Application.internetReachability == NetworkReachability.NotReachable) {
				return STEResult.NoNetwork;
			}
			// Only identifiers that differ from the stored values go into the request, but every
			// given identifier is stored at once and saved to file when the reply of type 207
			// succeeds or on pause or quit.
			mTempMessageDict.Clear ();
			if (!string.IsNullOrEmpty (inUserEvent.gcID)) {
				string l_gcID = null;
				if (mUserdataDict.ContainsKey ("gcid")) {
					l_gcID = mUserdataDict ["gcid"].ToString ();
				}
				// Example: stored gcid "A" and new gcid "A" sends nothing for this field; a new
				// gcid "B" or no stored value sends "B".
				if (String.IsNullOrEmpty (l_gcID) || !l_gcID.Equals (inUserEvent.gcID)) {
					mTempMessageDict ["gcid"] = inUserEvent.gcID;
				}
				mUserdataDict["gcid"] = inUserEvent.gcID;
			}

			if (!string.IsNullOrEmpty (inUserEvent.fbID)) {
				string l_fbId = null;
				if (mUserdataDict.ContainsKey ("fbid")) {
					l_fbId = mUserdataDict ["fbid"].ToString ();
				}
				if (String.IsNullOrEmpty (l_fbId) || !l_fbId.Equals (inUserEvent.fbID)) {
					mTempMessageDict ["fbid"] = inUserEvent.fbID;
				}
				mUserdataDict["fbid"] = inUserEvent.fbID;
			}

			if (!string.IsNullOrEmpty (inUserEvent.idfa)) {
				string l_idfa = null;
				if (mUserdataDict.ContainsKey ("idfa")) {
					l_idfa = mUserdataDict ["idfa"].ToString ();
				}
				if (String.IsNullOrEmpty (l_idfa) || !l_idfa.Equals (inUserEvent.idfa)) {
					mTempMessageDict ["idfa"] = inUserEvent.idfa;
				}
				mUserdataDict["idfa"] = inUserEvent.idfa;
			}
			if (!string.IsNullOrEmpty (inUserEvent.idfv)) {
				string l_idfv = null;
				if (mUserdataDict.ContainsKey ("idfv")) {
					l_idfv = mUserdataDict ["idfv"].ToString ();
				}
				if (String.IsNullOrEmpty (l_idfv) || !l_idfv.Equals (inUserEvent.idfv)) {
					mTempMessageDict ["idfv"] = inUserEvent.idfv;
				}
				mUserdataDict["idfv"] = inUserEvent.idfv;
			}
			if (!string.IsNullOrEmpty (inUserEvent.mongoID)) {
				string l_mid = null;
				if (mUserdataDict.ContainsKey ("mid")) {
					l_mid = mUserdataDict ["mid"].ToString ();
				}
				if (String.IsNullOrEmpty (l_mid) || !l_mid.Equals (inUserEvent.mongoID)) {
					mTempMessageDict ["mid"] = inUserEvent.mongoID;
				}
				mUserdataDict["mid"] = inUserEvent.mongoID;
			}
				
			if (inUserEvent.details != null && inUserEvent.details.Keys.Count > 0) {
				mTempMessageDict ["details"] = inUserEvent.details;
			}

			if (mIsEnableServerLogs || mIsEnableDebugLogs) {
				LogEventData (string.Format ("sendUserEvent {0}", Json.Serialize (mTempMessageDict)));
			}
			// With no changed identifiers and no details, no request is posted and the result is
			// still Success.
			if (mTempMessageDict.Keys.Count > 0) {
				PostEvent (eSTEMessageType.eReq_Set_UserDetails, mTempMessageDict);
			}

			return STEResult.Success;
		}
		///function to be called when dunffrent types of service  is reached ,viewed ,converted
		public STEResult SegtarReached(int inCampainID)
		{
			// Each campaign notice method logs, then leaves the initialization, id and retry
			// checks and the posting to SendSegTarServiceEvent.
			LogEventData (string.Format("segtarReached : campainID {0} networkstate {1} sdkSate {2}",inCampainID,Application.internetReachability ,mIsSDKInitialzed), true);
			return SendSegTarServiceEvent(eSTEMessageType.eReq_Campain_Reached , inCampainID);
		}

		///function to be called when dunffrent types of service  is reached ,viewed ,converted
		public STEResult SegtarViewed(int inCampainID)
		{
			LogEventData (string.Format("segtarViewed : campainID {0} networkstate {1} sdkSate {2}",inCampainID,Application.internetReachability ,mIsSDKInitialzed), true);
			return SendSegTarServiceEvent (eSTEMessageType.eReq_Campain_Viewed, inCampainID);
		}

		///function to be called when dunffrent types of service  is reached ,viewed ,converted
		public STEResult SegtarConverted(int inCampainID)
		{
			LogEventData (string.Format("segtarConverted : campainID {0} networkstate {1} sdkSate {2}",inCampainID,Application.internetReachability ,mIsSDKInitialzed), true);
			return SendSegTarServiceEvent (eSTEMessageType.eReq_Campain_Converted, inCampainID);
		}

		/// <summary>
		/// Same flow as the other notice methods, tracked in its own retry dictionary through the
		/// push-received message type.
		/// </summary>
		public STEResult segtarPushReceived(int inCampainID)
		{
			LogEventData (string.Format("segtarConverted : campainID {0} networkstate {1} sdkSate {2}",inCampainID,Application.internetReachability ,mIsSDKInitialzed), true);
			return SendSegTarServiceEvent (eSTEMessageType.eReq_Campain_Push_Recieved, inCampainID);
		}

		public string GetSDKVersion()
		{
			LogEventData (string.Format("getSDKVersion : version {0}","2.01"), false);
			return "2.01";
		}
		/// function to set the custom user id ,currentyl this function is calling server directly with custom id.
		public void SetCustomUserID (string inCustomUserID) {
			// The id is handed straight to STEServerInterface rather than sent as a request from
			// this class.
			mCustomUserID = inCustomUserID;
			STEAutoSingletonManager<STEServerInterface>.Instance.UseCustomID (mCustomUserID);
			LogEventData (string.Format("setCustomUserID : id {0}",inCustomUserID), true);
		}


		/// <summary>
		/// Only stored in mIDFA; identifiers reach the server through SendUserEvent.
		/// </summary>
		public void SetIDFA (string inIdfa) {
			mIDFA = inIdfa;
			LogEventData(string.Format("setIDFA : idfa {0}",inIdfa),true);
		}
		 
		public void SetGameLanguage (string inGameLanguage) {
			STEAutoSingletonManager<STEServerInterface>.Instance.GameLanguage = inGameLanguage;
			LogEventData(string.Format("SetGameLanguage :  {0}",inGameLanguage));
		}

		/// function to check the push registration status in SegTar , will get response in event OnDidRecieveSegTarData
		public void CheckPushRegistrationStatus()
		{
			// Returns quietly before initialization, since the request needs the device token; the
			// answer to a registered check arrives through the reply of type 239.
			if(!mIsSDKInitialzed)
				return;
			mTempMessageDict.Clear ();
			mTempMessageDict["token"] = mDeviceToken;
			PostEvent (eSTEMessageType.eReq_Is_Push_Registered , mTempMessageDict);
		}

		/// function to trigger the post request when game sync completed 
		//we can give old id in params if it is there , new id will be fetched from STEServerinterface 
		public void GameSyncCompleted(string inOldSyncID)
		{
			// The new sync id is not added here; only the optional old id and the token go into
			// the request.
			if(!mIsSDKInitialzed)
				return;
			mTempMessageDict.Clear ();
			mTempMessageDict ["token"] = mDeviceToken;
			if (!String.IsNullOrEmpty (inOldSyncID)) {
				mTempMessageDict ["old_id"] = inOldSyncID;
			}
			PostEvent (eSTEMessageType.eReq_Game_Sync , mTempMessageDict);
		}

		///function to enable or disable console logging only. all the logs will enable in console.
	public void EnableLogging(bool inEnableLog)
		{
			mIsEnableConsoleLogs 		= inEnableLog;
			LogEventData (string.Format("enableLogging : {0}",inEnableLog), true);
		}

		///function to enable or disable the SegTar event logging in SegTar Dash Board , for Debug purpose
		//if this is enabled , clients events will track in SegTar server
		public void EnableServerLogs (bool enableLogs) {
			// The fingerprint reply can overwrite this flag through its "should_log" field.
			mIsEnableServerLogs = enableLogs;

		}
		///function to enable or disable the SegTar event logging for development purpose
		public void EnableDebugLogs (bool enableLogs) {
			// Also forwarded so STEServerInterface logs at the same level.
			mIsEnableDebugLogs = enableLogs;
			STEAutoSingletonManager<STEServerInterface>.Instance.EnableDebugLogs(enableLogs);

		}
		///function to notify the SDK that app is initally launched , should be called from OnApplicationPause if pause is false.
		public void AppDidFinishLaunch()
		{
			// Restarts the session clock; the next pause measures the session length from this
			// moment.
			mSessionStartSeconds = (int)((DateTime.UtcNow - mEpochTime).TotalSeconds);
			LogEventData (string.Format("AppDidFinishLaunch"), false);
		}

		/// function to notify SDK that the game is reached to main menu page after completing the initial loading
		public void GameLaunchComplete()
		{
			// Posts an empty message; PostEvent adds the campaign id and token when they are
			// known.
			if(mIsSDKInitialzed && Application.internetReachability != NetworkReachability.NotReachable)
			{
				mTempMessageDict.Clear ();
				PostEvent (eSTEMessageType.eReq_Game_Launch_Complete , mTempMessageDict);
			}
		}

		/// function to get churn details , will get response in event OnDidRecieveChurnDetails
		public void GetChurnDetails()
		{
			// No initialization check: before init the request goes out without a token, and churn
			// data comes back through OnDidRecieveChurnDetails only on a successful reply.
			mTempMessageDict.Clear ();

			PostEvent (eSTEMessageType.eReq_ChurnDetails, mTempMessageDict);

		}

		public void EnableServer(eSTEServerType isServerType)
		{
			STEAutoSingletonManager<STEServerInterface>.Instance.SetServerType (isServerType);
		}
		public int GetDeviceToken()
		{
			return mDeviceToken;
		}
		public bool IsInitialized()
		{
			return mIsSDKInitialzed;
		}

		/// <summary>
		/// Pausing closes the session: it adds the elapsed seconds to mSessionLength, increments
		/// mSessionCount, saves, and posts both totals when it can. Resuming restarts the clock and
		/// asks again for the settings fingerprint.
		/// </summary>
		void OnApplicationPause(bool isPaused)
		{
			LogEventData (string.Format("application paused : {0}",isPaused) , false);
			if (isPaused) {
				mSessionEndSeconds = (int)((DateTime.UtcNow - mEpochTime).TotalSeconds);
				// Example: start 1000, pause at 1090, stored length 300 gives 390; the totals keep
				// growing across sessions until a reply of type 240 resets them.
				mSessionLength += mSessionEndSeconds - mSessionStartSeconds;
				mSessionCount++;

				if(null != mUserdataDict)
				{
					mUserdataDict["session"] = mSessionCount;
					mUserdataDict["length"] =  mSessionLength;
				}

				LogEventData (string.Format("onApplicationPause : networkstate {0} sdkSate {1}  sessioncount {2} sessionlength {3}",Application.internetReachability ,mIsSDKInitialzed, mSessionCount, mSessionLength), false);

				// Saving happens before the network check, so the batches and counters are on disk
				// even when offline or not initialized.
				SaveBackedData ();

				if (mIsSDKInitialzed && Application.internetReachability != NetworkReachability.NotReachable) {
									
					if (null != mTempMessageDict) {
						mTempMessageDict.Clear ();
						mTempMessageDict["session"] = mSessionCount;
						mTempMessageDict["length"] = mSessionLength;
						PostEvent (eSTEMessageType.eReq_Analytics, mTempMessageDict);
					}
				} 
			} else {
				// Resuming opens a new session window for the next pause.
				mSessionStartSeconds = (int)((DateTime.UtcNow - mEpochTime).TotalSeconds);
				if(mIsSDKInitialzed)
				{
					FetchSettingsFingerprint(true , null);
				}
			}

		}

		/// <summary>
		/// Quitting saves the same data as pausing but does not touch the session counters or post
		/// anything.
		/// </summary>
		void OnApplicationQuit()
		{
			LogEventData("application quit", false);
			SaveBackedData ();

		}


		/// <summary>
		/// Writes the two batch lists and the user data; the in-memory triggered lists and server
		/// logs are not saved.
		/// </summary>
		void SaveBackedData()
		{
			//also save userData
			LogEventData ("SaveBackedData", false);
			STEUtilities.SaveListToFile (mBatchedEvents, "batchedEvents.dat");
			STEUtilities.SaveListToFile(mIAPBatchedEvents, "batchedIAPEvents.dat");
			STEUtilities.SaveDictionaryToFile(mUserdataDict, "sessionuserdata.dat");
		}

		/// <summary>
		/// Returns SDKNotInitialized, InvalidParameters for id -1, Failure once retries run out,
		/// NoNetwork when offline, otherwise posts the notice with the campaign id and any A/B test
		/// id.
		/// </summary>
		private STEResult SendSegTarServiceEvent(eSTEMessageType messageType , int campainID)
		{
			if(!mIsSDKInitialzed)
				return STEResult.SDKNotInitialized;

			if (campainID == -1) {
				return STEResult.InvalidParameters;
			}

			// A successful reply removes the entry through RemoveCampainID, so a count stays only
			// while replies fail or do not arrive.
			int l_tries = 0;

			Dictionary<int , int > l_IdsDictionary = GetCampainIDsDictForMessageType (messageType);

			if (null != l_IdsDictionary) {
				if (l_IdsDictionary.ContainsKey (campainID)) {
					l_tries = l_IdsDictionary [campainID];
				}
				// Example with mMaxResendTries 3: stored counts go 0→1, 1→2, 2→3, 3→4, each
				// followed by a send; the next call sees 4, drops the entry and returns Failure.
				if (l_tries <= mMaxResendTries) {
					l_IdsDictionary [campainID] = l_tries + 1;
				} else {
					l_IdsDictionary.Remove (campainID);
					return STEResult.Failure;
				}
			}
	

			// The count was already raised above, so offline attempts also use up retries.
			if (Application.internetReachability == NetworkReachability.NotReachable) {
				return STEResult.NoNetwork;
			}

			mTempMessageDict.Clear ();
			// Set here so PostEvent does not replace it with the current mCampainID.
			mTempMessageDict["c_id"] = campainID;

			// Keys are stored as strings, so the int id is converted before lookup.
			if (null != mSegTarABTestIDDict && mSegTarABTestIDDict.ContainsKey (campainID.ToString())) {
				int abTestID = Convert.ToInt32 (mSegTarABTestIDDict [campainID.ToString ()]);
				mTempMessageDict["ab_test"] = abTestID;
				LogEventData ("sendSegtarServiceEvent abtest added for campinID : " + campainID +" abtestid :  " + abTestID );
			}

			PostEvent (messageType , mTempMessageDict);

			return STEResult.Success;

		}

		///if the SegTar SDK already initialzed , this function will be used to post event to server  
		private void PostEvent(eSTEMessageType messageType , Dictionary<string,object> messageDataDictionary)
		{
			// Adds the current campaign id and, once initialized, the device token, but never
			// overwrites keys the caller already set.
			if (mCampainID != -1  && !messageDataDictionary.ContainsKey("c_id")) {
				messageDataDictionary ["c_id"] = mCampainID;
			}

			if (mIsSDKInitialzed && mDeviceToken != -1 && !messageDataDictionary.ContainsKey("token")) {
				messageDataDictionary ["token"] = mDeviceToken;
			}
			LogEventData (String.Format( "PostEvent {0} with data : {1}", messageType , Json.Serialize(messageDataDictionary)));
			// The reply callback runs later; it reads only the response, so clearing the shared
			// scratch dictionary after this call does not affect how the reply is handled.
			STEAutoSingletonManager<STEServerInterface>.Instance.PostReqest(messageType ,messageDataDictionary, delegate(STEServerResponse response) {
				
				// Failed transport or status is logged, yet any data that came back is still
				// passed on for handling.
				if (response.m_status == eSTEResponseStatus.FailedToConnect || response.m_status == eSTEResponseStatus.Failure) {
					LogEventData (String.Format ("PostEvent response {0}", response.m_data), true);
				} 
				if (response.m_data != null) {
					HandleResponseData(response.m_data as Dictionary<string,object>);
				}				
			}, false, false);
		}

		///if the SegTar SDK already initialzed , this function will be used to hadle event response from server  
		private void HandleResponseData(Dictionary<string,object> responseDict)
		{
			// The reply must hold "message_data" and "message_type"; the status inside
			// message_data chooses the branch, 301 for success and 302 for failure, and the
			// message type chooses the action.
			if (null != responseDict) {
				Dictionary<string,object> l_messageDataDictionary = responseDict["message_data"] as Dictionary<string,object>;
				int l_messageType = Convert.ToInt32 (responseDict ["message_type"]);

				if (null != l_messageDataDictionary && l_messageDataDictionary.ContainsKey("status")) {
					int status = Convert.ToInt32 (l_messageDataDictionary["status"]);
					if (status == 301) {//sucess
						// A successful reply of type 200 with a token is the only place the SDK
						// becomes initialized; it then requests the fingerprint, forces out the
						// saved batches and reports true.
						if (l_messageType == 200) {
							if (l_messageDataDictionary.ContainsKey ("token")) {
								mDeviceToken = Convert.ToInt32 (l_messageDataDictionary ["token"]);
								mIsSDKInitialzed = true;
								FetchSettingsFingerprint(true , null);
								FlushBatchedEvents (true);
								if (null != OnSDKInitalizationComplete) {
									OnSDKInitalizationComplete (true);
								}
							}
						} else if (l_messageType == 212) {
							if (l_messageDataDictionary.ContainsKey ("fingerprint")) {

								// The server decides here whether log lines are queued for it.
								if(l_messageDataDictionary.ContainsKey ("should_log"))
								{
									int isServerLogsEnabled = Convert.ToInt32 (l_messageDataDictionary["should_log"]);
									if (isServerLogsEnabled == 1) {
										mIsEnableServerLogs = true;
									} else {
										mIsEnableServerLogs = false;
									}
								}

								Dictionary<string,object> l_fingerPrintDictionary = l_messageDataDictionary ["fingerprint"] as Dictionary<string,object>;

								// GetUpdatedConfigs compares against the fingerprint saved
								// earlier, so it must run before the new fingerprint overwrites
								// fingerprint.dat below.
								List<object> l_configs = GetUpdatedConfigs (l_fingerPrintDictionary);

								// Only configs whose fingerprint changed are requested, as a
								// second request of the same type whose reply carries
								// "game_config".
								if (null != l_configs && l_configs.Count > 0) {
									FetchSettingsFingerprint (false, l_configs);
								} 
								STEUtilities.SaveDictionaryToFile(l_fingerPrintDictionary, "fingerprint.dat");

								// A campaign in the fingerprint reply is used directly; otherwise
								// a separate campaign check is posted.
								if (l_messageDataDictionary.ContainsKey ("campaign")) {
									GetCampainInfo (l_messageDataDictionary ["campaign"] as Dictionary<string,object>);
								} else {
									CheckForCampain ();
								}

							} else if (l_messageDataDictionary.ContainsKey ("game_config")) {
								GetGameConfigs (l_messageDataDictionary ["game_config"] as Dictionary<string,object>);
							}
						} else if (l_messageType == 203) {
							if (l_messageDataDictionary.ContainsKey ("campaign")) {
								GetCampainInfo (l_messageDataDictionary ["campaign"] as Dictionary<string,object>);
							}
						} else if (l_messageType == 204) {
							if (l_messageDataDictionary.ContainsKey ("c_id")) {
								int campainID = Convert.ToInt32 (l_messageDataDictionary ["c_id"]);
								RemoveCampainID (campainID , eSTEMessageType.eReq_Campain_Reached);
							}
							// Any successful reply of type 204 also clears the current campaign,
							// so later requests stop carrying its id.
							mCampainID = -1;
						} else if (l_messageType == 205) {
							if (l_messageDataDictionary.ContainsKey ("c_id")) {
								int campainID = Convert.ToInt32 (l_messageDataDictionary ["c_id"]);
								RemoveCampainID(campainID , eSTEMessageType.eReq_Campain_Viewed);
							}
						} else if (l_messageType == 206) {
							if (l_messageDataDictionary.ContainsKey ("c_id")) {
								int campainID = Convert.ToInt32 (l_messageDataDictionary ["c_id"]);
								RemoveCampainID(campainID , eSTEMessageType.eReq_Campain_Converted);
							}
						}else if (l_messageType == 215) {
							if (l_messageDataDictionary.ContainsKey ("c_id")) {
								int campainID = Convert.ToInt32 (l_messageDataDictionary ["c_id"]);
								RemoveCampainID(campainID , eSTEMessageType.eReq_Campain_Push_Recieved);
							}
						}
						else if (l_messageType == 202) {
							if (l_messageDataDictionary.ContainsKey ("campaign")) {
								GetCampainInfo (l_messageDataDictionary ["campaign"] as Dictionary<string,object>);
							}
						} else if (l_messageType == 201) {//trackIAPEvent
							if (l_messageDataDictionary.ContainsKey ("campaign")) {
								GetCampainInfo (l_messageDataDictionary ["campaign"] as Dictionary<string,object>);
							}
							// The purchases posted at once were accepted, so they are dropped from
							// memory.
							mIAPEvents.Clear ();
						} else if (l_messageType == 207) {//setdetails
							// Confirmed user identifiers are persisted only at this point, or on
							// pause or quit.
							STEUtilities.SaveDictionaryToFile(mUserdataDict, "sessionuserdata.dat");
						}  else if (l_messageType == 214) {//game launch complete
							if (l_messageDataDictionary.ContainsKey ("campaign")) {
								GetCampainInfo (l_messageDataDictionary ["campaign"] as Dictionary<string,object>);
							}
						} else if (l_messageType == 213) {//iap
							mIAPBatchedEvents.Clear ();
						} 
						else if (l_messageType == 239) {//push registration
							if (null != DeviceRegisteredForPushNotification) {
								DeviceRegisteredForPushNotification(true);
							}
						} 
						else if (l_messageType == 240) {//game Loaded
							// Sets both session totals back to zero and saves them.
							ResetSessionInfo ();
						} 
						else if (l_messageType == 243) {//GetChurnDetails
							if (l_messageDataDictionary.ContainsKey ("churn_details")) {
								Dictionary<string,object> churnDetails = l_messageDataDictionary["churn_details"] as Dictionary<string,object>;
								if (null != OnDidRecieveChurnDetails) {
									OnDidRecieveChurnDetails (churnDetails);
									// The churn data is logged only when a subscriber exists.
									LogEventData(string.Format("getChurnDetails : churn data dictionary {0}",Json.Serialize(churnDetails)), false);
								}
							}
						} 
						else if (l_messageType == 244) {//PostMLDetails
							LogEventData (string.Format("PostMLDetails : SUCCESS"), false);
						} 

					} else if (status == 302) {//failure
						LogEventData(string.Format("Failed Response {0}",Json.Serialize(responseDict).ToString()), true);
						if (l_messageType == 200) {
							if (mIsEnableConsoleLogs) {
								Debug.Log ("SegTar couldn't initialize SDK");
							}
							if (null != OnSDKInitalizationComplete) {
								OnSDKInitalizationComplete (false);
							}

						} else if (l_messageType == 204) {
							mCampainID = -1;
						} else if (l_messageType == 201) {//event
							// On failure of type 201 the purchases that were sent at once move
							// into the batch so a later batch flush tries them again.
							for (int i = 0; i < mIAPEvents.Count; i++) {
								mIAPBatchedEvents.Add (mIAPEvents [i]);
							}
							mIAPEvents.Clear ();
						} 
						else if (l_messageType == 205) {//view
							// On failure every pending campaign id of that kind is sent again,
							// each use counting against its retry limit.
							ResendFailedSegTarServiceEvents(eSTEMessageType.eReq_Campain_Viewed);
						} else if (l_messageType == 206) {//converted
							ResendFailedSegTarServiceEvents(eSTEMessageType.eReq_Campain_Converted);
						} else if (l_messageType == 215) {
							ResendFailedSegTarServiceEvents(eSTEMessageType.eReq_Campain_Push_Recieved);
						}
						else if (l_messageType == 239) {
							if (null != DeviceRegisteredForPushNotification) {
								DeviceRegisteredForPushNotification(false);
							}
						} 
						else if (l_messageType == 244) {//PostMLDetails
							LogEventData (string.Format("PostMLDetails : FAILED"), false);
						} 
					}
				}
			}

		}

		/// <summary>
		/// Converts an STEvent into the dictionary shape sent to the server: "name", "type" as an
		/// int, "val_i" always, and "val_s" and "attr" only when present.
		/// </summary>
		private void AddEventToList(STEvent inEvent , bool isTriggered)
		{
			List<object> l_eventsList = null;
			if (isTriggered) {
				l_eventsList = mTriggeredEvents;
			} else {
				l_eventsList = mBatchedEvents;
			}

			Dictionary<string,object> l_eventDic = new Dictionary<string,object> ();

			l_eventDic ["name"] = inEvent.eventName;
			l_eventDic ["type"] = (int)inEvent.evenType;
			if (!String.IsNullOrEmpty (inEvent.textValue)) {
				l_eventDic ["val_s"] = inEvent.textValue;
			}
			l_eventDic ["val_i"] = inEvent.numericValue;
			if (null != inEvent.attributes) {
				l_eventDic ["attr"] = inEvent.attributes;
			}

			LogEventData (String.Format ("AdAddEventToList isTriggered {0} with dictionary {1}", isTriggered, Json.Serialize (l_eventDic)));
			l_eventsList.Add (l_eventDic);
		}

		/// <summary>
		/// Converts a purchase into the dictionary shape sent to the server; "pack_id", "cur",
		/// "cost" and "quant" are always set, and "name" and "pack_name" only when non-empty.
		/// </summary>
		private void AddIAPEventToList(STEInAppEvent inEvent , bool isTriggered)
		{
			List<object> l_eventsList = null;
			if (isTriggered) {
				l_eventsList = mIAPEvents;
			} else {
				l_eventsList = mIAPBatchedEvents;
			}

			Dictionary<string,object> l_eventDic = new Dictionary<string,object> ();

			l_eventDic ["pack_id"] = inEvent.productID;
			if (!String.IsNullOrEmpty (inEvent.eventName)) {
				l_eventDic ["name"] = inEvent.eventName;
			}
			l_eventDic ["cur"] = inEvent.currencyCode;
			l_eventDic ["cost"] = inEvent.productCost;
			if (!String.IsNullOrEmpty (inEvent.productName)) {
				l_eventDic ["pack_name"] = inEvent.productName;
			}
			l_eventDic ["quant"] = inEvent.productQuanity;
			LogEventData (String.Format ("AddIAPEventToList isTriggered {0} with dictionary {1}", isTriggered, Json.Serialize (l_eventDic)));
			l_eventsList.Add (l_eventDic);
		}

		/// <summary>
		/// With a log_count of zero nothing is queued; otherwise the queue is sent once it reaches
		/// the count and the device is online.
		/// </summary>
		private void AddToServerLogs(string log)
		{
			if (!String.IsNullOrEmpty (log)) {
				if (mServerLogFlushCount > 0) {
					mServerLogs.Add (log);
				}
				if (Application.internetReachability != NetworkReachability.NotReachable && mServerLogs.Count >= mServerLogFlushCount) {
					FlushServerLogs ();
				}
			}
		}
		/// <summary>
		/// Linear scan of the trigger names from the saved or fetched config; with no list every
		/// event counts as not triggered.
		/// </summary>
		private bool IsTriggeredEvent(string inEventName)
		{
			bool l_istrigger = false;
			if (null != mTriggeredEventNames) {
				foreach (string eventName in mTriggeredEventNames) {
					if (eventName.Equals (inEventName)) {
						l_istrigger = true;
						break;
					}
				}
			}
			LogEventData (String.Format ("isTriggeredEvent :  eventname {0} istriggered {1}", inEventName , l_istrigger));
			return l_istrigger;
			
		}
		/// <summary>
		/// Same scan over the blocked names; with no list nothing is blocked.
		/// </summary>
		private bool IsBlockedEvent(string inEventName)
		{
			bool l_isBlocked = false;
			if (null != mBlockedEventNames) {
				foreach (string eventName in mBlockedEventNames) {
					if (eventName.Equals (inEventName)) {
						l_isBlocked = true;
						break;
					}
				}
			}
			LogEventData (String.Format ("isBlockedEvent :  eventname {0} isblocked {1}", inEventName , l_isBlocked));
			return l_isBlocked;
		}

		/// <summary>
		/// Posts the chosen list under "events" and then empties it; the list is cleared even when
		/// it was already empty, and nothing here requeues events if the reply fails.
		/// </summary>
		private void FlushEvents(bool inIsTriggered)
		{
			List<object> l_eventsList = null;
			if (inIsTriggered) {
				l_eventsList = mTriggeredEvents;
			} else {
				l_eventsList = mBatchedEvents;
			}

			if (l_eventsList.Count > 0) {
				mTempMessageDict.Clear ();
				mTempMessageDict["events"] = l_eventsList;
				eSTEMessageType l_messageType;
				if (inIsTriggered) {
					l_messageType = eSTEMessageType.eReq_TrackEvent;
				} else {
					l_messageType = eSTEMessageType.eReq_Track_BatchEvent;
				}
				PostEvent (l_messageType, mTempMessageDict);
				mTempMessageDict.Clear ();
			}
			l_eventsList.Clear ();
		}

		/// <summary>
		/// Unlike FlushEvents, this leaves the list alone; HandleResponseData clears or moves it
		/// when the reply arrives.
		/// </summary>
		private void FlushIAPEvents(bool inIsTriggered)
		{
			List<object> l_eventsList = null;
			if (inIsTriggered) {
				l_eventsList = mIAPEvents;
			} else {
				l_eventsList = mIAPBatchedEvents;
			}
			LogEventData (string.Format("flushIAPEvents : istriggered {0} eventcount {1}", inIsTriggered, l_eventsList.Count), false);
			if (l_eventsList.Count > 0) {
				mTempMessageDict.Clear ();
				mTempMessageDict["purchases"] = l_eventsList;
				eSTEMessageType l_messageType;
				if (inIsTriggered) {
					l_messageType = eSTEMessageType.eReq_TrackIAPEvent;
				} else {
					l_messageType = eSTEMessageType.eReq_Track_Batch_IAPEvent;
				}
				PostEvent (l_messageType, mTempMessageDict);
				mTempMessageDict.Clear ();
			}
		}

		/// <summary>
		/// Example with flush count 4: three batched events and one batched purchase make 4 and
		/// both lists are sent; forcing skips the count but still needs initialization and network.
		/// </summary>
		private void FlushBatchedEvents(bool inIsForced)
		{
			int l_eventCount = mBatchedEvents.Count + mIAPBatchedEvents.Count ;

			if (mIsSDKInitialzed && Application.internetReachability != NetworkReachability.NotReachable) {
				if (l_eventCount >= mSendEventFlushCount || inIsForced) {
					FlushEvents (false);
					FlushIAPEvents (false);
				}
			}
		}


		/// <summary>
		/// Sends the queued lines under "logs" and empties the queue right after posting.
		/// </summary>
		private void FlushServerLogs()
		{
			mTempMessageDict.Clear ();
			mTempMessageDict["logs"] = mServerLogs;
			PostEvent(eSTEMessageType.eReq_Console_Log , mTempMessageDict);
			mServerLogs.Clear ();
		}

		/// <summary>
		/// With needfingerprint true only the fingerprint is asked for; with false the listed
		/// config names go under "required_configs".
		/// </summary>
		private void FetchSettingsFingerprint(bool needfingerprint , List<object> requiredConfigs )
		{
			LogEventData (string.Format("fetchSettingsFingerprint : {0} configs {1}", needfingerprint, Json.Serialize(requiredConfigs)), false);
			if (null != mTempMessageDict) {
				mTempMessageDict.Clear ();
				mTempMessageDict["token"] = mDeviceToken;
				if (needfingerprint) {
					mTempMessageDict["need_fingerprint"] = needfingerprint;
				} else {
					mTempMessageDict["required_configs"] = requiredConfigs;
				}
				PostEvent (eSTEMessageType.eReq_Settings, mTempMessageDict);
				mServerLogs.Clear ();
			}
		}

		/// <summary>
		/// Returns the fingerprint keys that are new or whose value changed; with no saved
		/// fingerprint every key is returned. Example: new {a:1, b:2}, saved {a:1, b:3} gives [b].
		/// </summary>
		private List<object> GetUpdatedConfigs(Dictionary<string,object> fingerPrintDict)
		{
			List<object> l_configs = new List<object>();
			foreach  (string key in fingerPrintDict.Keys) {
				l_configs.Add (key);
			}
			Dictionary<string,object> l_dictfromfile = STEUtilities.ReadDictionaryFromFile ("fingerprint.dat");
			if (null == l_dictfromfile) {
				return l_configs;
			}
			List<object> l_updateConfig = new List<object> ();
			for (int i = 0; i < l_configs.Count; i++) {
				string l_key = l_configs [i].ToString ();
				string l_valueInDict = null;
				if (l_dictfromfile.ContainsKey (l_key)) {
					l_valueInDict = l_dictfromfile [l_key].ToString();
				}
				if (l_valueInDict == null) {
					l_updateConfig.Add (l_key);
				} else {
					string l_valueInFingerPrint = fingerPrintDict [l_key].ToString();
					if (!l_valueInFingerPrint.Equals (l_valueInDict)) {
						l_updateConfig.Add (l_key);
					}
				}
			}
			return l_updateConfig;
		}

		/// <summary>
		/// Sets the current campaign id and records its A/B test id only on first sight; existing
		/// mappings are kept until a converted notice succeeds.
		/// </summary>
		private void GetCampainInfo(Dictionary<string,object> campainDict)
		{
			if (null != campainDict && campainDict.ContainsKey ("id")) {
				mCampainID = Convert.ToInt64 (campainDict ["id"]);
				if (campainDict.ContainsKey ("what")) {
					Dictionary<string,object> l_whatDict = campainDict ["what"] as Dictionary<string,object>;
					if (l_whatDict.ContainsKey ("ab_test")) {
						int abTestID = Convert.ToInt32 (l_whatDict ["ab_test"]);
						if (null != mSegTarABTestIDDict && !mSegTarABTestIDDict.ContainsKey (mCampainID.ToString ())) {
							mSegTarABTestIDDict [mCampainID.ToString ()] = abTestID;
							STEUtilities.SaveDictionaryToFile (mSegTarABTestIDDict, "abtestdata.dat");
							LogEventData (string.Format ("abtest maped {0} abtestid : {1}", mCampainID, abTestID), false);
						}
					}
				}
			}
			// Subscribers get the dictionary even when it is null or has no "id".
			if (null != OnDidRecieveSegTarData) {
				OnDidRecieveSegTarData (campainDict);
				LogEventData(string.Format("getCampainInfo : campain dict dictionary {0}",Json.Serialize(campainDict)), false);
			}
		}

		/// <summary>
		/// Applies and persists the "events" and "settings" parts of a config reply; empty or null
		/// parts are applied but not written to file.
		/// </summary>
		private void GetGameConfigs(Dictionary<string,object> configDict)
		{
			if (null != configDict) {
				if (configDict.ContainsKey ("events")) {
					Dictionary<string,object> l_eventsDictionary = configDict ["events"] as Dictionary<string,object>;
					GetEventsListInfo (l_eventsDictionary);
					if (null != l_eventsDictionary && l_eventsDictionary.Count > 0) {
						STEUtilities.SaveDictionaryToFile (l_eventsDictionary, "eventlist.dat");
					}
				}
				if (configDict.ContainsKey ("settings")) {
					Dictionary<string,object> l_settingsDictionary = configDict ["settings"] as Dictionary<string,object>;
					GetSettingsInfo (l_settingsDictionary);
					if (null != l_settingsDictionary && l_settingsDictionary.Count > 0) {
						STEUtilities.SaveDictionaryToFile (l_settingsDictionary, "settings.dat");
					}
				}
			}
		}

		/// <summary>
		/// "cache_count" sets the batch flush threshold and "log_count" the server log threshold;
		/// missing keys keep the current values.
		/// </summary>
		private void GetSettingsInfo(Dictionary<string,object> settingsDict)
		{
			if (null != settingsDict) {
				if (settingsDict.ContainsKey ("cache_count")) {
					mSendEventFlushCount = Convert.ToInt32 (settingsDict ["cache_count"]);
					LogEventData (string.Format ("getSettingsInfo flushCachecount :  {0}", mSendEventFlushCount), false);
				}
				if (settingsDict.ContainsKey ("log_count")) {
					mServerLogFlushCount = Convert.ToInt32 (settingsDict ["log_count"]);
					LogEventData (string.Format ("getSettingsInfo serverLogCount :  {0}", mServerLogFlushCount), false);
				}
			}
		}

		/// <summary>
		/// Restores the session totals saved by OnApplicationPause so counting continues across
		/// launches.
		/// </summary>
		private void LoadSessionInfo()
		{
			if (null != mUserdataDict) {
				if (mUserdataDict.ContainsKey ("session")) {
					mSessionCount = Convert.ToInt32 (mUserdataDict ["session"]);
				} 
				if (mUserdataDict.ContainsKey ("length")) {
					mSessionLength = Convert.ToInt32 (mUserdataDict ["length"]);
				} 
			}
		}

		/// <summary>
		/// Each present key replaces its whole list; a value that is not a List&lt;object&gt; sets
		/// it to null, which disables triggering or blocking.
		/// </summary>
		private void GetEventsListInfo(Dictionary<string,object> configEventsDict)
		{
			if (null != configEventsDict) {
				if (configEventsDict.ContainsKey ("triggers")) {
					mTriggeredEventNames = configEventsDict ["triggers"] as List<object>;
					LogEventData (string.Format ("getConfigEventsInfo triggeredEventNames:  {0}", Json.Serialize (mTriggeredEventNames)), false);
				}
				if (configEventsDict.ContainsKey ("blocked")) {
					mBlockedEventNames = configEventsDict ["blocked"] as List<object>;
					LogEventData (string.Format ("getConfigEventsInfo blockedEventNames :  {0}", Json.Serialize (mBlockedEventNames)), false);
				} 
			}
		}
		/// check for fetching the campain if its available
		private void CheckForCampain()
		{
			// Does nothing before initialization; the campaign arrives in the reply of type 203.
			if (mIsSDKInitialzed) {
				LogEventData ("checkForCampain", false);
				mTempMessageDict.Clear ();
				mTempMessageDict["token"] = mDeviceToken;

				PostEvent (eSTEMessageType.eReq_HasCampain, mTempMessageDict);

				mServerLogs.Clear ();
			}
		}

		private void ResendFailedSegTarServiceEvents(eSTEMessageType messageType)
		{
			Dictionary<int , int > l_IdsDictionary = GetCampainIDsDictForMessageType (messageType);

			// Keys are copied first because SendSegTarServiceEvent changes the dictionary, by
			// raising counts or removing ids, and changing a Dictionary while enumerating its Keys
			// throws.
			List<int> l_keysForRemove = new List<int> ();
			if (null != l_IdsDictionary) {
				foreach (int key in l_IdsDictionary.Keys	) {
					l_keysForRemove.Add (key);
				}
				foreach (int key in l_keysForRemove) {
					SendSegTarServiceEvent (messageType, key);
				}
			}
		}

		private void ResendAllFailedSegtarServiceEvents()
		{
			ResendFailedSegTarServiceEvents (eSTEMessageType.eReq_Campain_Reached);
			ResendFailedSegTarServiceEvents (eSTEMessageType.eReq_Campain_Viewed);
			ResendFailedSegTarServiceEvents (eSTEMessageType.eReq_Campain_Converted);
			ResendFailedSegTarServiceEvents (eSTEMessageType.eReq_Campain_Push_Recieved);
		}

		/// <summary>
		/// Called on successful replies; a converted notice also drops and saves the campaign's A/B
		/// test mapping, so later notices for that id go out without "ab_test".
		/// </summary>
		private void RemoveCampainID(int campainId , eSTEMessageType messageType)
		{
			Dictionary<int , int > l_IdsDictionary = GetCampainIDsDictForMessageType (messageType);

			if (l_IdsDictionary.ContainsKey (campainId)) {
				l_IdsDictionary.Remove (campainId);

				if (messageType == eSTEMessageType.eReq_Campain_Converted) {
					if (null != mSegTarABTestIDDict && mSegTarABTestIDDict.ContainsKey (campainId.ToString ())) {
						mSegTarABTestIDDict.Remove (campainId.ToString ());
						STEUtilities.SaveDictionaryToFile (mSegTarABTestIDDict, "abtestdata.dat");
					}
				}
			}

		}

		///forclient debuggind
		private void LogEventData(string logData , bool isServerLog = false)
		{
			// Debug logs go only to the Unity console.
			if (mIsEnableDebugLogs) {
				Debug.Log (logData);
			}
			// Server lines are queued only when the caller marks them, the server turned logging
			// on and the SDK is initialized.
			if (mIsEnableServerLogs && mIsSDKInitialzed && isServerLog) {
				AddToServerLogs (logData);
			}
		}

		///rest the session info if game is launched complete
		private void ResetSessionInfo()
		{
			mSessionLength = 0;
			mSessionCount = 0;
			if (null != mUserdataDict) {
				mUserdataDict ["session"] = mSessionCount;
				mUserdataDict ["length"] = mSessionLength;
			}
			// Saved at once, so a restart does not bring the old totals back.
			STEUtilities.SaveDictionaryToFile (mUserdataDict, "sessionuserdata.dat");
		}

		///get campains ids dictionary for differrent types of events 
		private Dictionary<int , int > GetCampainIDsDictForMessageType(eSTEMessageType messageType)
		{
			// Only the four campaign notice types have a retry dictionary; any other type returns
			// null, which SendSegTarServiceEvent and ResendFailedSegTarServiceEvents skip.
			Dictionary<int , int > l_idsDictionary = null;

			if (messageType == eSTEMessageType.eReq_Campain_Reached) {
				l_idsDictionary = mReachedCampainIdsDict;
			} else if (messageType == eSTEMessageType.eReq_Campain_Viewed) {
				l_idsDictionary = mViewedCampainIdsDict;
			} else if (messageType == eSTEMessageType.eReq_Campain_Converted) {
				l_idsDictionary = mConvertedCampainIdsDict;
			} else if (messageType == eSTEMessageType.eReq_Campain_Push_Recieved) {
				l_idsDictionary = mPushedCampainIdsDict;
			}

			return l_idsDictionary;
		}
	}
}
