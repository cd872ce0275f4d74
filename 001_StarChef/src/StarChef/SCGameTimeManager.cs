/*
 * Loads per-level tuning from parsed JSON into a lookup keyed by level number, and keeps the
 * game's clock aligned with a server. SCGameLevelConfigManager builds one SCGameLevel per list
 * entry and replaces its whole map on each load. SCGameTimeManager posts a time request through
 * SCNetworkInterface. Its start, complete and fail callbacks drive the loading stage, server-time
 * parsing, force-update and maintenance dialogs, and a local-save fallback. InitFromJSON stores
 * the offset between server and local clocks, which GetCurrentTime adds to the local clock, and
 * after a background fetch it raises an alert when that offset drifts. Both managers are lazily
 * created singletons reached through Instance().
 */
using System;
using UnityEngine;
using Neuron;
using System.Collections.Generic;

namespace StarChef
{
	/// <summary>
	/// Holds one level's goals and rewards. Any key the JSON lacks leaves its field at the default:
	/// zero, an empty chef level or an empty list. The int fields and mTotalCookTime are not set by
	/// the constructor, so they start at the C# default of zero.
	/// </summary>
	public class SCGameLevel{
		
		protected uint mLevelNumber;
		protected uint mGoalXP;
		protected List<uint> mUnlockedEntities;
		protected string mChefLevel;
		protected uint mCashVal;
		protected uint mCoinsVal;
		protected int mMinOrders;
		protected int mMaxCoins;
		protected int mMinXPPerOrder;
		protected int mMinCoinsPerOrder;
		protected float mTotalCookTime;
		
		public SCGameLevel(){
			mLevelNumber = 0;
			mGoalXP = 0;
			mCashVal = 0;
			mCoinsVal = 0;
			mChefLevel = string.Empty;
			mUnlockedEntities = new List<uint>();
		}
		
		
	    /// <summary>
	    /// Reads each known key only when it is present, converting through Convert so that numeric
	    /// types from the parser, such as long or double, are accepted. A null input leaves every
	    /// field unchanged. A negative value for a uint field makes Convert throw
	    /// OverflowException. unlocked_entities is appended to the existing list rather than
	    /// replacing it, so a second call on the same instance accumulates ids.
	    /// </summary>
	    public void InitFromJSON(Dictionary<string, object> inJsonValue)
		{
			if (null != inJsonValue){
				if (inJsonValue.ContainsKey("level_number")){
					mLevelNumber = Convert.ToUInt32(inJsonValue["level_number"]);
				}
				if (inJsonValue.ContainsKey("goal_xp")){
					mGoalXP = Convert.ToUInt32(inJsonValue["goal_xp"]);
				}
				if (inJsonValue.ContainsKey("chef_level")){
					// The as cast yields null, not an exception, when chef_level is not a string.
					mChefLevel = inJsonValue["chef_level"] as string;
				}
				if (inJsonValue.ContainsKey("cash")){
					mCashVal = Convert.ToUInt32(inJsonValue["cash"]);
				}
				if (inJsonValue.ContainsKey("coins")){
					mCoinsVal = Convert.ToUInt32(inJsonValue["coins"]);
				}
				if (inJsonValue.ContainsKey("min_orders")){
					mMinOrders = Convert.ToInt32(inJsonValue["min_orders"]);
				}
				if (inJsonValue.ContainsKey("min_xp_per_order")){
					mMinXPPerOrder = Convert.ToInt32(inJsonValue["min_xp_per_order"]);
				}
				if (inJsonValue.ContainsKey("max_coins_for_orders")){
					mMaxCoins = Convert.ToInt32(inJsonValue["max_coins_for_orders"]);
				}
				if (inJsonValue.ContainsKey("min_coins_per_order")){
					mMinCoinsPerOrder = Convert.ToInt32(inJsonValue["min_coins_per_order"]);
				}
				if (inJsonValue.ContainsKey("max_cook_time")){
					// max_cook_time passes through Convert.ToInt32, so a fractional value is
					// rounded to a whole number before it is stored in the float.
					mTotalCookTime = Convert.ToInt32(inJsonValue["max_cook_time"]);
				}
				if (inJsonValue.ContainsKey("unlocked_entities")){
					List<object> listOfEntities = inJsonValue["unlocked_entities"] as List<object>;
					for (int i=0; i < listOfEntities.Count; i++){
						mUnlockedEntities.Add(Convert.ToUInt32(listOfEntities[i]));
					}
				}
			}
		}
		
		public uint GetLevelNumber(){
			return mLevelNumber;
		}
		
		public uint GetGoalXP(){
			return mGoalXP;
		}
		public void SetGoalXP(uint inXpVal){
			mGoalXP = inXpVal;
		}
		
		/// <summary>
		/// Returns the internal list itself, so a caller that modifies it changes this level's
		/// data.
		/// </summary>
		public List<uint> GetLevelUnlockedEntities(){
			return mUnlockedEntities;
		}
		
		public string GetChefLevel(){
			return mChefLevel;
		}
		
		public uint GetCashVal(){
			return mCashVal;
		}
		
		public uint GetCoinsVal(){
			return mCoinsVal;
		}
		
		public int GetMinOrders(){
			return mMinOrders;
		}

        public int GetMinXPPerOrder()
        {
            return mMinXPPerOrder;
        }
		
		public int GetMinCoinsPerOrder(){
			return mMinCoinsPerOrder;
		}
		
		public int GetMaxCoins(){
			return mMaxCoins;
		}
		
		public float GetTotalCookTime()
		{
			return mTotalCookTime;
		}
	}
	
	public class SCGameLevelConfigManager{
		
		protected Dictionary <uint, SCGameLevel> mGameLevelMap;
		
		static private SCGameLevelConfigManager _instance = null;

        public SCGameLevelConfigManager()
		{
			mGameLevelMap = new Dictionary<uint, SCGameLevel>();
		}

        static public SCGameLevelConfigManager Instance()
		{
			if (null == _instance)
			{
				_instance = new SCGameLevelConfigManager();
			}
					
			return _instance;	
		}
		
		/// <summary>
		/// Only empties the level map; the singleton instance itself is kept.
		/// </summary>
		private void DeleteInstance()
		{
			mGameLevelMap.Clear();
		}
		
	    /// <summary>
	    /// Clears the map before parsing, so each call replaces every level loaded earlier. Each
	    /// list entry becomes a new SCGameLevel keyed by its level_number. An entry that is not a
	    /// dictionary casts to null, parses to nothing and is stored under level 0. Two entries
	    /// with the same level number make Dictionary.Add throw ArgumentException, and the levels
	    /// added before it stay in the map.
	    /// </summary>
	    public void InitFromJSON(List<object> inJsonValue)
		{
			DeleteInstance();
			
			if (null != inJsonValue){
				for (int i=0; i < inJsonValue.Count; i++){
					Dictionary<string, object> tempObj = inJsonValue[i] as Dictionary<string, object>;
					SCGameLevel newGameLevel = new SCGameLevel();
					newGameLevel.InitFromJSON(tempObj);
					mGameLevelMap.Add(newGameLevel.GetLevelNumber(), newGameLevel);
				}
			}
		}
		
		/// <summary>
		/// Returns null rather than throwing when the level number was not loaded.
		/// </summary>
		public SCGameLevel GetDetailsOfLevel(uint inLevelNumber)
		{
			SCGameLevel tempGameLevel = null;
			
			if (mGameLevelMap.ContainsKey(inLevelNumber)){
				tempGameLevel = mGameLevelMap[inLevelNumber];
			}
			return tempGameLevel;
		}
	}
	

    public class SCGameTimeManager
	{
        /// <summary>
        /// These constants serve as PlayerPrefs keys under which a force-update gift amount is
        /// stored.
        /// </summary>
        public const string SC_REWARD_CASH = "ysthd";
        public const string SC_REWARD_COIN = "ytsnd";
        public const string SC_REWARD_GOODIES = "jhsdf";

        /// <summary>
        /// PlayerPrefs key whose presence marks that the optional force-update alert has been
        /// shown; it holds the app version current at that time.
        /// </summary>
        public const string SC_F_UPDATE_ASKED_VER = "f_update_asked_ver";
		
		/// <summary>
		/// Last server time received, or the adjusted local time when a response had none.
		/// </summary>
		protected double mServerTime;
		protected double mLocalTime;
		/// <summary>
		/// Counts consecutive failed time requests. It is reset by InitFromJSON and at the end of
		/// the dialog and local-save failure branches.
		/// </summary>
		protected int mNumTries;
		
		protected bool mIsServerTimeFetchComplete;
		protected bool mIsRequiredProfileFetch;
		protected bool mIsConnectDlgShown;
		protected bool mHasServerCredit;
		protected bool mUseServerGame;
		protected string mServerGameID = string.Empty;
		protected SCServerDownCreditInfo mCreditInfo;
		
		/// <summary>
		/// Set when the game falls back to local save; while it is set, FetchServerTime omits
		/// save_time. It is cleared by any response that carries a status.
		/// </summary>
		protected bool mTryLocalSave;
	
		protected string mReciptVerifyUrl;
		/// <summary>
		/// Schema to request on the next FetchServerTime. The value -1 means none, and the field is
		/// reset to -1 once it has been sent.
		/// </summary>
		protected int mReqSchema;
		
		/// <summary>
		/// True between a background fetch and the next InitFromJSON, which uses it to decide
		/// whether to check for clock drift.
		/// </summary>
		protected bool mIsServerTimeFetchInBackground;
		protected bool mHasTimeDifference;
		/// <summary>
		/// Server time minus local time at the last InitFromJSON; GetCurrentTime adds it to the
		/// local clock.
		/// </summary>
		protected double mLocalToServerTimeDiff;

        protected bool mHasLocalGame; // local game is present
		protected bool mHasAlteredServerTimeFetchCompleteIndicator;
		static private SCGameTimeManager _instance = null;

        /// <summary>
        /// Server and local time both start at the current local clock with a zero offset, so
        /// GetCurrentTime returns plain local time until the first InitFromJSON. mCreditInfo gets
        /// default values that a response overwrites only when it carries a positive credit_id.
        /// </summary>
        public SCGameTimeManager()
		{
            mServerTime = CTimeManager.Instance().GetCurrentTime();
            mLocalTime = mServerTime;
			mIsServerTimeFetchComplete = false;
			mHasAlteredServerTimeFetchCompleteIndicator = false;
			
			mIsRequiredProfileFetch = false;
			mIsServerTimeFetchInBackground = false;
			mHasTimeDifference = false;
			mLocalToServerTimeDiff = 0.0;
			mNumTries = 0;
			mIsConnectDlgShown = false;
			mHasServerCredit = false;
			mTryLocalSave = false;
			mUseServerGame = false;
			mCreditInfo.serverDownCreditId = 0;
			mCreditInfo.typeNum = 3;
			mCreditInfo.creditVal = 10;
			mCreditInfo.creditMsgMsg = string.Empty;	
			mReciptVerifyUrl = string.Empty;
			mReqSchema = -1;
            mHasLocalGame = false;
		}

        static public SCGameTimeManager Instance()
		{
			if (null == _instance)
			{
				_instance = new SCGameTimeManager();
			}
					
			return _instance;	
		}
		
		
		/// <summary>
		/// Example: a local clock of 1000 and a stored offset of 60 give 1060.
		/// </summary>
		public double GetCurrentTime()
		{
			double tempVal = CTimeManager.Instance().GetCurrentTime();
			return (tempVal + mLocalToServerTimeDiff);
		}
		
		public double GetServerTime()
		{
			return mServerTime;
		}

		public void SetHasAlteredServerTimeFetchCompleteIndicator(bool inState)
		{
			mHasAlteredServerTimeFetchCompleteIndicator = inState;
		}
		
		public bool HasAlteredServerTimeFetchCompleteIndicator()
		{
			return mHasAlteredServerTimeFetchCompleteIndicator;
		}

		public void SetServerTimeFetchComplete( bool inState )
		{
			mIsServerTimeFetchComplete = inState;
		}
		
		public bool IsServerTimeFetchComplete()
		{
			return mIsServerTimeFetchComplete;
		}
		
		public bool IsServerTimeFetchingInBackground()
		{
			return mIsServerTimeFetchInBackground;
		}
		
		public bool HasTimeDifference()
		{
			return mHasTimeDifference;
		}
		
		public bool IsRequiredProfileFetch()
		{
			return mIsRequiredProfileFetch;
		}
		
		/// <summary>
		/// Clears the flag that a download_game response set.
		/// </summary>
		public void RequestedProfileFetch()
		{
			mIsRequiredProfileFetch = false;
		}
		
		public bool IsInLocalSave()
		{
			return mTryLocalSave;
		}
		
		public bool ShouldUseServerGame()
		{
			return mUseServerGame;
		}
		
		public void SetUseAndLoadServerGame(bool inVal)
		{
			mUseServerGame = inVal;
		}
		
		public double GetLocalToServerTimeDiff()
		{
			return mLocalToServerTimeDiff;
		}
		
		public void SetReciptVerifyUrl(string inVal)
		{
			mReciptVerifyUrl = inVal;
		}
		
		public void SetRequiredSchema(int inVal)
		{
			mReqSchema = inVal;
		}
		
		public SCServerDownCreditInfo GetCreditInfo()
		{
			return mCreditInfo;
		}
		
		public bool HasServerCredit()
		{
			return mHasServerCredit;
		}
		public void SetHasServerCredit(bool inVal)
		{
			mHasServerCredit = inVal;
		}
		public string ServerGameID
        {
            get
            {
                return mServerGameID;
            }
        }

        /// <summary>
        /// Applies a time response, or an empty dictionary for the local-save fallback, then
        /// recomputes the clock offset. With null input the dictionary block is skipped.
        /// mServerTime then keeps its previous value and the fetch-complete flag is not set, yet
        /// the offset is still recomputed from that value.
        /// </summary>
        public void InitFromJSON(Dictionary<string, object> inValue)
		{
			// Taken before mServerTime changes, using the old offset; it becomes the server time
			// when the response has none.
			double orgCurTime = GetCurrentTime();
			
			if (null != inValue){
				
				mServerTime = orgCurTime;
				
				//default val
				SCGameConfigManager.Instance().SetInAppSegGroupId(0);
				SCGameConfigManager.Instance().SetConfigId(2);
				
				if (inValue.ContainsKey("server_time")){
					mServerTime = Convert.ToDouble(inValue["server_time"]);
				}
				// Without a server time (the local-save fallback) the local time stands in for it.
				mIsServerTimeFetchComplete = true;
				
				if (inValue.ContainsKey("fingerprint")){
					SCGameConfigManager.Instance().CheckIntegrirty(inValue["fingerprint"] as Dictionary<string, object>);
				}
				
				
				if (inValue.ContainsKey("group")){
					SCGameConfigManager.Instance().SetInAppSegGroupId(Convert.ToInt32(inValue["group"]));
				}
			
				if (inValue.ContainsKey("schema")){
					SCGameConfigManager.Instance().SetConfigId(Convert.ToInt32(inValue["schema"]));
				}

				// The asset updater reads its own keys from the same dictionary.
				SCAssetUpdater.Instance().InitFromJSON(inValue);
			}
			
			mLocalTime = CTimeManager.Instance().GetCurrentTime();
			
			
			// Drift is checked only after a background refetch or while a difference is already
			// flagged. Example: with a stored offset of 20 and a new server-minus-local value of
			// 200, the gap is 180, which exceeds 150, so the flag is set and the alert shown. A
			// response without server_time yields an offset close to the old one, so no alert is
			// shown. The (int) cast drops the fraction before the comparison.
			if (mIsServerTimeFetchInBackground || mHasTimeDifference){
				
				 Double localServerTimeDiff = mServerTime - mLocalTime;
				 int diffVal = (int)Math.Abs(mLocalToServerTimeDiff - localServerTimeDiff);
				
				if (diffVal > 150){
					mHasTimeDifference = true;
					
					 SCUtilities.ShowAlertDialogForString("ALERT_SOMETHING_WRONG", CLocalizationManager.Instance().GetLocalizedStringForKey("ALERT_SOMETHING_WRONG_DESC", string.Empty), (uint)SC_CALLBACK_TYPE.SCC_HAS_TIME_DIFFERENCE, "OK", string.Empty);
				}
				else{
                    mHasTimeDifference = false;
				}
			}
            else
            {
				mHasTimeDifference = false;
            }
			
			// everytime update the temperoy diffence between server and local time - to handle the case of system time sync after we got the time.
			mLocalToServerTimeDiff = mServerTime - mLocalTime;
			// Clearing these ends the background state and resets the retry count and the dialog
			// flag. The next failure therefore counts from zero, and CheckForInet may show its
			// dialog again.
			mIsServerTimeFetchInBackground = false;
			mNumTries = 0;
			mIsConnectDlgShown = false;
		}
		
		/// <summary>
		/// Shows the drift alert again on demand while the flag is set; InitFromJSON clears the
		/// flag once a later response comes back within 150.
		/// </summary>
		public void CheckAndShowHasTimeDiffAlert()
		{
			if (mHasTimeDifference){
				 SCUtilities.ShowAlertDialogForString("ALERT_SOMETHING_WRONG", CLocalizationManager.Instance().GetLocalizedStringForKey("ALERT_SOMETHING_WRONG_DESC", string.Empty), (uint)SC_CALLBACK_TYPE.SCC_HAS_TIME_DIFFERENCE, "OK", string.Empty);
			}
		}
		 

		/// <summary>
		/// Retry entry point for the delayed selector. It fetches in the background, so a success
		/// runs the drift check.
		/// </summary>
		public void FetchAgainServerTime()
		{
			FetchServerTime(false);
		}
		
        /// <summary>
        /// Builds the request dictionary and posts it; the three callbacks below receive the
        /// outcome. Passing true marks a blocking fetch and clears the fetch-complete flag until
        /// InitFromJSON sets it again. Passing false marks a background fetch.
        /// </summary>
        public void FetchServerTime(bool isWaitingForTime)
        {
			
			mIsServerTimeFetchInBackground = !isWaitingForTime;
			if (isWaitingForTime){
				mIsServerTimeFetchComplete = false;
			}

			Dictionary<string, object> dataInf = new Dictionary<string, object>();
			
			int needFingerPrint = 1;
			dataInf.Add("need_fingerprint", needFingerPrint);
			
			int assetVersion = SCAssetUpdater.Instance().GetCurrentAssetNumber();
			dataInf.Add("asset_version", assetVersion);
			
            string venderId = SCUtilities.GetUniqueVenderID();
			dataInf.Add("vender_id", venderId);

            // save_time is sent only when user state is loaded and the game is not in local-save
            // mode.
            if (SCUserStateManager.Instance.IsUserStateLoaded() && !mTryLocalSave)
			{
				double saveTime = SCUserStateManager.Instance.GetLastUpdateTime();
				dataInf.Add("save_time", saveTime);
			}

			bool isSyncingGame = SCGameSyncManager.Instance.IsSyncingGame();
			
			// A schema set by SetRequiredSchema or CheckForPreviosGame is sent once and then reset
			// to -1, and has_local_game goes only with it. Otherwise, unless a game sync is
			// running, a stored old_schema of 0 or more is sent.
			if (mReqSchema >= 0){
				int reqSchemaVal = mReqSchema;
				dataInf.Add("schema",reqSchemaVal);
				mReqSchema = -1;
				
				if (mHasLocalGame){
					dataInf.Add("has_local_game",mHasLocalGame);
					
					mHasLocalGame = false;
				}
			}
			else if (!isSyncingGame){
				int oldSchema = PlayerPrefs.GetInt("old_schema",-1);
				if (oldSchema >= 0)
				{
					dataInf.Add("schema", oldSchema);
				}
			}
			
			bool shouldRequestAsset = true;

			// Asset info is requested unless the current scene's SCMainScene reports its assets
			// already downloaded. With no scene or no such component, it is still requested.
			if (CSceneManager.Instance().CurrentScene() != null && CSceneManager.Instance().CurrentScene().gameObject != null){
				SCMainScene mainScene = CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>();
				if (mainScene != null && mainScene.IsAssetDownloaded()){
					shouldRequestAsset = false;
				}
			}
			
			if (shouldRequestAsset){
				dataInf.Add("need_asset_infs",1);
			}
			
			SCNetworkInterface.Instance().PostRequest(dataInf, SC_MESSAGE_TYPE.SCM_GET_SERVER_TIME_NEW,
				this, GameTimeRequestDidStart, GameTimeRequestDidComplete, GameTimeRequestDidFail, true);
			
        }
		
		/// <summary>
		/// Only status 301 is processed, branching on message type into a server-time reply or a
		/// maintenance check. mTryLocalSave is cleared for any response that carries a status,
		/// whatever its value. A response without a status changes nothing beyond generating the
		/// initial objects.
		/// </summary>
		public void GameTimeRequestDidComplete(object inObject)
		{
			SCUnityObjectController.Instance().GenerateInitialGameObjects(false);
			
			Dictionary<string, object> responseObj = inObject as Dictionary<string, object>;
			int messageType = 0;
			
			if (responseObj.ContainsKey("message_type")){
				messageType = Convert.ToInt32(responseObj["message_type"]);
			}
			
			
			Dictionary<string, object> serverData = responseObj["message_data"] as Dictionary<string, object>;
			
			if (serverData.ContainsKey("status")){
				int requestStatus = 0;
				requestStatus = Convert.ToInt32(serverData["status"]);
				
				if (requestStatus == 301){
					
					if (messageType == (int)SC_MESSAGE_TYPE.SCM_GET_SERVER_TIME_NEW){
						
						// InitFromJSON runs only when server_time is present, so a 301 reply
						// without it leaves the clock offset and the fetch-complete flag as they
						// were.
						if (serverData.ContainsKey("server_time")){
							InitFromJSON(serverData);
						}
						
						string gameId = string.Empty;
						
						if (serverData.ContainsKey("game_id")){
							gameId = serverData["game_id"] as string;
						}
						
						if (gameId.Length >0 && gameId != "0"){ 
							SCUIDManager.Instance.StoreUIDToStore(gameId);
						}
						
						if (serverData.ContainsKey("gc_id")){
							string gcId = serverData["gc_id"] as string;
							SCGameCenterManager.Instance.SetProfileGameCenterId(gcId);
						}
						
						if (serverData.ContainsKey("fb_id")){
							string fbId = serverData["fb_id"] as string;
							SCFacebookHandler.Instance.SetProfileFacebookId(fbId);
						}
						
						// force update check
						int needForceUpdate = 0;
						if (serverData.ContainsKey("force_update")) 
						{
							needForceUpdate = Convert.ToInt32(serverData["force_update"]);
						}
						
						// force_update 2 shows the mandatory update dialog on every response. Any
						// other positive value shows the optional dialog only the first time, when
						// SC_F_UPDATE_ASKED_VER is absent, and then writes that key. A gift amount
						// is saved to PlayerPrefs even when no dialog appears.
						if (needForceUpdate > 0) 
						{
							int gift_type_val, gift_val;
							string upgradeMsg = string.Empty;
							
							gift_type_val = 0;
							gift_val = 0;
							
							if (serverData.ContainsKey("gift_type")){
								gift_type_val = Convert.ToInt32(serverData["gift_type"]);
							}
							if (serverData.ContainsKey("gift_value")){
								gift_val = Convert.ToInt32(serverData["gift_value"]);
							}
							if (serverData.ContainsKey("upgrade_text")) 
							{
								upgradeMsg = serverData["upgrade_text"] as string;
							}
							
							SCForceUpdateGiftType type =  (SCForceUpdateGiftType)gift_type_val;
							string itemType = string.Empty;
							string itemTypeVal = string.Empty;
							bool showAlert = false;
							
							if (!PlayerPrefs.HasKey(SC_F_UPDATE_ASKED_VER))
							{
								PlayerPrefs.SetString(SC_F_UPDATE_ASKED_VER, SCUtilities.GetAndroidAPKAppVersion());
								showAlert = true;
							}
							
							if (type != SCForceUpdateGiftType.eSCForceUpdateGiftTypeNone) 
							{
								string itemTypeDescKey = string.Empty;
								switch(type)
								{
								case SCForceUpdateGiftType.eSCForceUpdateGiftTypeCash:
									itemTypeDescKey = "SC_FORCE_UPDATE_MSG_CASH";
									itemTypeVal = StarChef.SCGameTimeManager.SC_REWARD_CASH;
									break;
								case SCForceUpdateGiftType.eSCForceUpdateGiftTypeCoin:
									itemTypeDescKey = "SC_FORCE_UPDATE_MSG_COIN";
									itemTypeVal = StarChef.SCGameTimeManager.SC_REWARD_COIN;
									break;
								case SCForceUpdateGiftType.eSCForceUpdateGiftTypeGoodies:
									itemTypeDescKey = "SC_FORCE_UPDATE_MSG_GOODIES";
									itemTypeVal = StarChef.SCGameTimeManager.SC_REWARD_GOODIES;
									break;
								default :
									break;
								}
								// upgrade_text arrives Base64 encoded and is appended on a new
								// line after the reward text.
								string note = string.Empty;
								if (upgradeMsg.Length > 0)
								{
									string decodedUpdateMessage = SCUtilities.Base64Decode(upgradeMsg);
									note = "\n " + decodedUpdateMessage;
								}
								
								itemType = CLocalizationManager.Instance().GetLocalizedStringForKey("SC_FORCE_UPDATE_MSG_REWARD", string.Empty);
								string itemDesc = CLocalizationManager.Instance().GetLocalizedStringForKey(itemTypeDescKey, string.Empty);
								string itemValString = string.Empty+gift_val;
								// Example: a cash gift with gift_value 50 gives the reward string,
								// then "50", then the cash description, then any decoded note.
								itemType = itemType + itemValString + itemDesc + note;
								
								PlayerPrefs.SetInt(itemTypeVal, gift_val);
							}else{
								itemType = CLocalizationManager.Instance().GetLocalizedStringForKey("SC_FORCE_UPDATE_MSG", string.Empty);
							}
							
							
							if( needForceUpdate == 2 ) {// force app to get updated
								SCUtilities.ShowAlertDialogForString("SC_FORCE_UPDATE_TITLE", itemType, (uint)SC_CALLBACK_TYPE.SCC_GET_NEW_APP_VERSION, "SC_FORCE_UPDATE_OK1", null);
							}else if(showAlert) {
								SCUtilities.ShowAlertDialogForString("SC_FORCE_UPDATE_TITLE", itemType, (uint)SC_CALLBACK_TYPE.SCC_GET_NEW_APP_VERSION, "SC_FORCE_UPDATE_OK2", "SC_FORCE_UPDATE_LATER");
							}
						}
						
						if (serverData.ContainsKey("download_game")){
							// Read later through IsRequiredProfileFetch and cleared by
							// RequestedProfileFetch.
							mIsRequiredProfileFetch = (Convert.ToInt32(serverData["download_game"]) > 0);
						}
						
						if (serverData.ContainsKey("credit_id")){
							mCreditInfo.serverDownCreditId = Convert.ToInt32(serverData["credit_id"]);
						}
						
						// Credit type, value and message are read only for a positive credit id;
						// otherwise the previous or default values stay.
						if (mCreditInfo.serverDownCreditId > 0){
							if (serverData.ContainsKey("credit_type")){
								mCreditInfo.typeNum = Convert.ToInt32(serverData["credit_type"]);
							}
							if (serverData.ContainsKey("credit_value")){
								mCreditInfo.creditVal = Convert.ToInt32(serverData["credit_value"]);
							}
							if (serverData.ContainsKey("credit_message")){
								mCreditInfo.creditMsgMsg = serverData["credit_message"] as string;
							}
						}
						
						// Reset on each server-time reply, so server credit holds only when the
						// current response grants it.
						mHasServerCredit = false;
						
						if (serverData.ContainsKey("server_credit")){
							mHasServerCredit = (Convert.ToInt32(serverData["server_credit"]) > 0);
						}
						
						if (serverData.ContainsKey("use_server_game")){
							// Convert.ToBoolean accepts a JSON bool or a number, where any nonzero
							// value counts as true.
							mUseServerGame = Convert.ToBoolean(serverData["use_server_game"]);
						}
						
						if (serverData.ContainsKey("svr_m_id")){
							mServerGameID = serverData["svr_m_id"] as string;
						}
					}
					else if (messageType ==  (int)SC_MESSAGE_TYPE.SCM_CHECK_FOR_MAINTENANCE){
						int underMaintenance = 0;
						if (serverData.ContainsKey("under_maintenance")){
							underMaintenance = Convert.ToInt32(serverData["under_maintenance"]);
						}
						
						if (underMaintenance > 0){
							int duration = 0;
							if (serverData.ContainsKey("duration")){
								duration = Convert.ToInt32(serverData["duration"]);
							}
							
							string maintenanceMsg = CLocalizationManager.Instance().GetLocalizedStringForKey("UNDER_MAINTENANCE_DESC", string.Empty);
							string maintenanceMsg1 = CLocalizationManager.Instance().GetLocalizedStringForKey("UNDER_MAINTENANCE_DESC1", string.Empty);
							string maintenanceMsg2 = CLocalizationManager.Instance().GetLocalizedStringForKey("UNDER_MAINTENANCE_DESC2", string.Empty);
							string maintenanceMsg3 = CLocalizationManager.Instance().GetLocalizedStringForKey("UNDER_MAINTENANCE_DESC3", string.Empty);
							
							// A duration of 0 or less picks DESC1, a positive duration under
							// SC_SECONDS_PER_HOUR picks DESC2, and anything longer picks DESC3.
							// Each one is appended to the base description.
							if (duration > 0){
								if (duration < SCUtilities.SC_SECONDS_PER_HOUR){
									maintenanceMsg = maintenanceMsg + maintenanceMsg2;
								}
								else{
									maintenanceMsg = maintenanceMsg + maintenanceMsg3;
								}
							}
							else{
								maintenanceMsg = maintenanceMsg + maintenanceMsg1;
							}
							
							SCUtilities.ShowAlertDialogForString("UNDER_MAINTENANCE_HDR", maintenanceMsg, (uint)SC_CALLBACK_TYPE.SCC_UNDER_SERVER_MAINTENANCE, "RETRY_LATER", string.Empty);						
						}
						else{
							// A maintenance check that reports no maintenance still shows the
							// no-response dialog, with the same callback type.
							SCUtilities.ShowAlertDialogForString("NO_SERVER_RESP_TITLE", CLocalizationManager.Instance().GetLocalizedStringForKey("NO_SERVER_RESP_DESC", string.Empty), (uint)SC_CALLBACK_TYPE.SCC_UNDER_SERVER_MAINTENANCE, "RETRY_LATER", string.Empty);
						}
					}
				}
				
				mTryLocalSave = false;
			}
        }
		
		/// <summary>
		/// Chooses the failure path from the try count and connectivity. Offline, the first failure
		/// retries after a 0.5 delay through FetchAgainServerTime, and the second failure shows the
		/// no-internet dialog and resets the count. Online, the first failure already goes to the
		/// local-save branch.
		/// </summary>
		public void GameTimeRequestDidFail(object inValue)
		{
			mNumTries ++;
			
			if ((mNumTries > 1) && !SCNetworkInterface.Instance().IsConnectedToNetwork()){
				 SCUtilities.ShowAlertDialogForString("NO_INTERNET_TITLE", CLocalizationManager.Instance().GetLocalizedStringForKey("NO_INTERNET_DESC", string.Empty), (uint)SC_CALLBACK_TYPE.SCC_UNDER_SERVER_MAINTENANCE, "TRY_AGAIN", string.Empty);
				 mNumTries = 0;
			}
			else if ( (mNumTries >= 1) && SCNetworkInterface.Instance().IsConnectedToNetwork() ){

				// A pending temp save is moved over the main save file before the existence check.
				string tempFilePath = CPathUtilities.GetApplicationDocumentsDirectory() + "/assets/game/mygame_1.tmp";
				string gameSaveFile = CPathUtilities.GetApplicationDocumentsDirectory() + "/assets/game/mygame_1.json";
				
				if (CPathUtilities.IsFileExistsAtPath(tempFilePath)){
					SCUtilities.MoveFileAtPathToPath(tempFilePath, gameSaveFile);
				}

				string uid = SCUIDManager.Instance.GetUIDFromStore();
				
				// Falls back to local save when a save file exists, or when the stored uid is no
				// longer than one character. When a uid is stored but there is no save file, only
				// the try count is reset and no retry is scheduled.
				if (!(!CPathUtilities.IsFileExistsAtPath(gameSaveFile) && (uid.Length > 1 ))){
					SCEventManager.Instance.SendLocalSaveEvent(1);
					mTryLocalSave = true;
					IAPInterface.SharedInstance().mShouldVerifyReceipt=false;
					// Receipt verification is turned off, then an empty response is applied, so
					// the local clock becomes server time and the fetch is marked complete.
					Instance().InitFromJSON(new Dictionary<string, object>());
				}
				
				mNumTries  = 0;
			}
			else{
				CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(new CSelector(FetchAgainServerTime), this, 0.5f);	
			}
		}
		
		/// <summary>
		/// Keeps local-save mode and receipt verification opposite: entering local save disables
		/// verification, and leaving it enables verification.
		/// </summary>
		public void SetShouldTryLocalSave(bool inVal)
		{
			mTryLocalSave = inVal;	
			IAPInterface.SharedInstance().mShouldVerifyReceipt=!inVal;
		}
		
        /// <summary>
        /// Moves the main scene, when one is present, to the server-time loading stage before the
        /// request runs.
        /// </summary>
        public void GameTimeRequestDidStart(object inValue)
		{
			if (CSceneManager.Instance().CurrentScene() != null && CSceneManager.Instance().CurrentScene().gameObject != null){
				SCMainScene mainScene = CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>();
				if (mainScene != null){
					mainScene.SetLoadingStage(SCGameLoadingStage.eSCGameLoadingStageRequestServerTime);
				}
			}
			SCUnityObjectController.Instance().GenerateInitialGameObjects(true);
		}
		
		 /// <summary>
		 /// These converters multiply by SCUtilities constants; for example, 2 minutes gives 2 *
		 /// SC_SECONDS_PER_MINUTE.
		 /// </summary>
		 public double GetMinutesInSeconds(double inMinutes){
			double tempVal = 0.0;
			tempVal = inMinutes * SCUtilities.SC_SECONDS_PER_MINUTE;
			return tempVal;
		}
		 
        public double GetHoursInSeconds(double inHours)
		{
        	double tempVal = 0.0;
        	tempVal = inHours * SCUtilities.SC_SECONDS_PER_HOUR;
        	return tempVal;
		}
		
		public double GetDaysInSeconds(double inDays)
		{
			double tempVal = 0.0;
			tempVal = inDays * SCUtilities.SC_SECONDS_PER_DAY;
			return tempVal;
		}
		
		/// <summary>
		/// Shows the save-related no-internet dialog at most once while offline, until InitFromJSON
		/// clears mIsConnectDlgShown. showAgain forces the dialog regardless of connectivity.
		/// </summary>
		public void CheckForInet(bool showAgain = false)
		{
			bool showDlg = (!mIsConnectDlgShown && !SCNetworkInterface.Instance().IsConnectedToNetwork());
			
			if (showDlg || showAgain){
			 SCUtilities.ShowAlertDialogForString("NO_INTERNET_TITLE_FOR_SAVE", CLocalizationManager.Instance().GetLocalizedStringForKey("NO_INTERNET_DESC_FOR_SAVE", string.Empty), (uint)SC_CALLBACK_TYPE.SCC_NO_INTERNET_DIALOG_FOR_LOCAL_SAVE, "TRY_AGAIN", string.Empty);
			mIsConnectDlgShown = true;
			}
		}
		
		/// <summary>
		/// Detects a local save left under a different user id. That requires the save file to
		/// exist, both stored ids to be longer than one character and differ, and config_id to be
		/// stored. It then queues that config id as the schema and sets mHasLocalGame, and it must
		/// run before FetchServerTime for the request to carry them.
		/// </summary>
		public void CheckForPreviosGame()
		{
			string gameSaveFile = CPathUtilities.GetApplicationDocumentsDirectory() + "/assets/game/mygame_1.json";
			
			string uid = SCUIDManager.Instance.GetUIDFromStore();
			string oldUID = SCUIDManager.Instance.GetOldUIDFromStore();
			
			if (CPathUtilities.IsFileExistsAtPath(gameSaveFile) && (oldUID.Length > 1)&& (uid.Length > 1) && 
			!String.Equals(oldUID,uid) && 
			PlayerPrefs.HasKey("config_id")){
				int reqSchemaVal = PlayerPrefs.GetInt("config_id");
				SetRequiredSchema(reqSchemaVal);
				mHasLocalGame = true;
			}
		}
	}
}
