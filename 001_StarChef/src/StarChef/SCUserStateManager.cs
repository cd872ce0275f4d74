/*
 * Keeps one shared copy of the player's saved restaurant and of any friend, random-chef or bot
 * restaurant being visited, and moves that state between the game's managers, the local profile
 * file and the server. Saving asks each subsystem manager to write its keys into one
 * "profile_data" dictionary, checks the object counts, writes the encrypted text to disk and, when
 * a trigger holds, posts a gzip-compressed copy to the server. Loading picks the local file, a
 * server fetch, a friend fetch or a bundled bot profile, and stores the JSON in mUserGameState or
 * mFriendGameState; the fetch-complete callbacks then notify the tile map scene.
 * SetupGameObjectsFromGameState runs a coroutine that builds the tile map layers, places objects
 * and hands "profile_data" to each manager in a fixed order. Flags such as mIsUserStateFetched,
 * mIsUserStateLoaded, mIsUserStateSaved and mIsParallelLoadingStarted decide when saving and
 * reloading may run, and UpdateUserState drives the timed autosave and goodies refill.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using System.Linq;
using Neuron;
using System.Collections;


namespace StarChef
{

	public class SCUserStateManager {
		private static SCUserStateManager mInstance = null;
		/// <summary>
		/// Each path is appended to the application documents directory. Saving writes the main
		/// profile file and loading reads it. The failure handlers move the .tmp copy over the main
		/// file when the .tmp copy exists. Saving creates the directory before writing when the
		/// main file is missing.
		/// </summary>
		public const string SC_PROFILE_PATH = "/assets/game/mygame_1.json";
		public const string SC_PROFILE_PATH_TEMP = "/assets/game/mygame_1.tmp";
		public const string PROFILE_PATH_F = "/assets/game/mygame_1_f.json";
		public const string SC_PROFILE_DIR = "/assets/game/";
		public const string SC_STORE_KEY = "**1__";

		/// <summary>
		/// Creates the instance on first access and returns the same object afterwards, so network
		/// callbacks, delayed selectors and coroutines all read and write the fields of this one
		/// object.
		/// </summary>
		public static SCUserStateManager Instance {
			get {
				if (mInstance == null) {
					mInstance = new SCUserStateManager ();
				}
				
				return mInstance;
			}
		}
		
		/// <summary>
		/// Set when no profile file exists, when the server reports "new_user", or when loading
		/// falls back to the bundled default profile. While it is true the coroutine places extra
		/// appliance, storage, special and decorative tiles from the map, and at the end of loading
		/// it triggers the initial values and the shortened autosave timers.
		/// </summary>
		protected bool mIsFreshGamePlay;
		/// <summary>
		/// Becomes true only at the end of a successful coroutine run, after every manager has read
		/// the profile. Saving refuses to run while it is false, and several request methods reset
		/// it before fetching.
		/// </summary>
		protected bool mIsUserStateLoaded;
		protected bool mAskedForProfile;
		/// <summary>
		/// Set by UserStateFetchComplete and FriendStateFetchComplete and cleared by
		/// RequestForUserState; saving also requires it.
		/// </summary>
		protected bool mIsUserStateFetched;
		protected bool mIsVisitingOthersRestaurent;
		protected bool mIsFromOthersRestaurent;
		/// <summary>
		/// Read by callers through IsUserStateSaved. Paths that finish without a server post set it
		/// true, and a posted save sets it false until its result arrives.
		/// </summary>
		protected bool mIsUserStateSaved;
		
		/// <summary>
		/// Raised at the end of a load that had no issue; another part of the game reads it and
		/// clears it through DonePerformingUserStatePostLoadingOperation.
		/// </summary>
		protected bool mNeedsToPerformUserStatePostLoadingOperation;
		
		/// <summary>
		/// Collects failures while objects are built and while the profile is applied; if still set
		/// at the end of the coroutine, the profile file is deleted and the load scene is shown
		/// again.
		/// </summary>
		protected bool mHasLoadIssue;

		protected bool mIsFirstVisitToBot;
		protected bool mRandomChefAlreadyFriend;
		
		/// <summary>
		/// Seconds since the last local autosave, compared in UpdateUserState with the local save
		/// interval.
		/// </summary>
		protected float mAutoSaveTime;
		/// <summary>
		/// Seconds since the last server save, compared in SaveUserStateForPlayer with the game
		/// save interval; reset only when a server post is sent, and advanced by
		/// UserStateSaveDidFail.
		/// </summary>
		protected float mAutoSaveToServerTime;

		/// <summary>
		/// Forces a save on the next UpdateUserState tick and, when instant saving is enabled,
		/// makes that save go to the server.
		/// </summary>
		protected bool mNeedImmediateSave;
		
		/// <summary>
		/// Serialized JSON of the form {"profile_data": {...}} for the player's own restaurant; an
		/// empty string means nothing is cached and a fetch is needed.
		/// </summary>
		protected string mUserGameState;
		/// <summary>
		/// Same shape as mUserGameState but for the restaurant being visited; filled from a friend
		/// response, a random chef record or the bundled bot file.
		/// </summary>
		protected string mFriendGameState;
		
		/// <summary>
		/// Set from the "unique_id" of a random chef record; a non-empty value marks the visit as a
		/// random chef and lets LoadUserStateForPlayer skip the network when the same id is
		/// requested.
		/// </summary>
		protected string mRandomChefId;
		protected string mFriendGameId;
		protected string mChefId;
		protected string mFriendName;
		
		/// <summary>
		/// Local copy of the social friend ids, refilled by GetAllSocialFriendList and edited by
		/// the follow and unfollow calls, so friendship checks need no server round trip.
		/// </summary>
		protected List<string> mSocialFriendIdList;
		
		protected int mFriendType;
		
		/// <summary>
		/// Serialized {"items": ...} taken from a fetch response; emptied when a load reuses cached
		/// state so the coroutine asks the chef store to fetch items instead.
		/// </summary>
		protected string mChefStoreItems;
		protected string mDefaultFoodTruckItems;
		/// <summary>
		/// Number of food truck items to show; set to 16 when the response carries no
		/// "foodtruck_items_count".
		/// </summary>
		protected int mFoodTruckItemDispalyCount;
		
		/// <summary>
		/// Id of the last friend or gc_id request; kept when a retry passes no id so the same user
		/// is asked again, and cleared by any fetch response.
		/// </summary>
		protected string mRequestUserID;

		/// <summary>
		/// Serialized {"server_u_details": ...} from the last response; applied once near the end
		/// of loading and then emptied.
		/// </summary>
		protected string mServerUserDetails;
		
		protected double mLastUpdateTime;

		protected int mCollectibleToShowWhileFriendVisit; 

		/// <summary>
		/// Support credits reported by the server; all are zeroed before each credit request and
		/// filled from its response, with any missing key read as zero.
		/// </summary>
		protected int mServerCreditCash;
		protected int mServerCreditCoins;
		protected int mServerCreditGoodies;
		protected int mServerCreditStandardChefHats;
		protected int mServerCreditPremiumChefHats;
		protected int mServerCreditVIPPoints;
		protected int mServerCreditVIPTime;
		protected int mServerCreditChefChallengeKey;

		protected bool mIsServerCreditDialogDisplayed;
		protected bool mIsServerValuesCredited;
		
		/// <summary>
		/// Counts keyed by entity subtype, not by entity id, so different items with one subtype
		/// share a single total.
		/// </summary>
		protected Dictionary<uint, int> mCollectibleCollectedFromFriendSceneMap;

		protected SCFriendVisitSource mVisitSource;
		protected Int32 			  mVisitSourceSubValue;
		/// <summary>
		/// Failure counter shared by CheckAndShowAlert and UserStateSaveDidFail; reset to zero each
		/// time an alert is shown.
		/// </summary>
		protected int mNumTries;
		/// <summary>
		/// Counts calls to HandleProfileLoadException over the life of this instance; only the
		/// first call shows the first alert variant.
		/// </summary>
		private int mProfileReloadCount;

		/// <summary>
		/// Guards against starting a second load coroutine; set at coroutine start and cleared on
		/// every path that ends or abandons a load.
		/// </summary>
		protected bool mIsParallelLoadingStarted;

		protected bool mIsPlayerHacker;
		
		/// <summary>
		/// Handles of the running load coroutine and of the delayed detail coroutine, kept so
		/// StopLoading and a restart can stop them.
		/// </summary>
		IEnumerator mUserStateLoadingRoutine;
		IEnumerator mUserStateDleayedLoadingRoutine;
		
		/// <summary>
		/// Incremented for each coroutine start and passed in only for the log line, which tells
		/// successive loads apart.
		/// </summary>
		private static int loadIndex;

		/// <summary>
		/// Puts every flag into the "nothing fetched, nothing loaded" state. mFriendGameId,
		/// mFriendName, mChefStoreItems, mDefaultFoodTruckItems and mVisitSourceSubValue are not
		/// set here and keep their defaults (null or zero) until a load or setter assigns them.
		/// </summary>
		public SCUserStateManager () {
			mIsFreshGamePlay = false;

			mAskedForProfile = false;
			mIsUserStateLoaded = false;

			mAutoSaveTime = 0f;
			mAutoSaveToServerTime = 0f;
			
			mIsUserStateFetched = false;
			mIsFromOthersRestaurent = false;

			mLastUpdateTime = 0;

			mRandomChefId = string.Empty;
			mChefId = string.Empty;
			
			mSocialFriendIdList = new List<string>();
			
			mFriendType = 0;
			
			mIsVisitingOthersRestaurent = false;
			

			mIsFirstVisitToBot = false;
			mRandomChefAlreadyFriend = false;
			
			mCollectibleCollectedFromFriendSceneMap = new Dictionary<uint, int>();

			mCollectibleToShowWhileFriendVisit = 0;

			mIsUserStateSaved = false;
			mHasLoadIssue = false;
			mVisitSource = SCFriendVisitSource.eSCFriendVisitSourceNone;
			
			mNumTries = 0;
			
			mNeedImmediateSave = false;

			mUserGameState = string.Empty;
			mRequestUserID = string.Empty;
			mServerCreditCash = 0;
			mServerCreditCoins = 0;
			mServerCreditGoodies = 0;
			mServerCreditStandardChefHats = 0;
			mServerCreditPremiumChefHats = 0;
			mServerCreditVIPPoints = 0;
			mServerCreditVIPTime = 0;
			mServerCreditChefChallengeKey = 0;
			mIsServerValuesCredited = false;
			mIsServerCreditDialogDisplayed = false;

			mServerUserDetails = string.Empty;
			
			mIsPlayerHacker = false;

			mIsParallelLoadingStarted = false;

			mUserStateLoadingRoutine = null;
			mUserStateDleayedLoadingRoutine = null;
		}
		
		//--------
		#region "Public Methods"
		#region "GetFunctions"
		public bool IsFreshGamePlay() {
			// Read after loading to decide first-time behaviour; cleared by
			// SetProfileAlreadyExists and by each request method.
			return mIsFreshGamePlay;
		}
		public void SetProfileAlreadyExists() {
			mIsFreshGamePlay = false;
		}
		public int GetCollectibleToShowWhileFriendVisit() {
			return mCollectibleToShowWhileFriendVisit;
		}
		public void SetCollectibleToShowWhileFriendVisit(int inCollectible) {
			mCollectibleToShowWhileFriendVisit = inCollectible;
		}
		public bool IsUserStateLoaded() {
			return mIsUserStateLoaded;
		}
		public bool IsUserStateSaved() {
			return mIsUserStateSaved;
		}
		public double GetLastUpdateTime() {
			return mLastUpdateTime;
		}
		public void DoImmediateSave() {
			// UpdateUserState sees the flag on its next tick and saves even before the local
			// interval has passed; the flag is cleared after that save.
			mNeedImmediateSave = true;
		}
		public bool IsVisitingOthersRestaurent() {
			return mIsVisitingOthersRestaurent;
		}
		
		public void SetIsVisitingOthersRestaurent(bool inState) {
			mIsVisitingOthersRestaurent = inState;
		}
		
		public bool IsReturningFromOthersRestaurent() {
			return mIsFromOthersRestaurent;
		}
		
		public bool NeedsToPerformUserStatePostLoadingOperation() {
			// Set true only when the coroutine finishes without a load issue; callers run their
			// post-load work and then call DonePerformingUserStatePostLoadingOperation.
			return mNeedsToPerformUserStatePostLoadingOperation;
		}
		
		public void DonePerformingUserStatePostLoadingOperation() {
			mNeedsToPerformUserStatePostLoadingOperation = false;
		}

		public SCFriendVisitSource GetVisitSource() {
			return mVisitSource;
		}

		public void SetVisitSource(SCFriendVisitSource inSource) {
			mVisitSource = inSource;
		}
		
		
		public Int32 GetVisitSourceSubValue() {
			return mVisitSourceSubValue;
		}
		
		public void SetVisitSourceSubValue(Int32 inSource) {
			mVisitSourceSubValue = inSource;
		}

		public string GetChefId() {
			return mChefId;
		}
		
		public void SetChefId(string inId) {
			mChefId = inId;
		}
		
		public void SetFriendType(int inFriendType) {
			mFriendType = inFriendType;
		}
		
		public int GetFriendType() {
			return mFriendType;
		}
		
		public void SetFriendName(string inName) {
			mFriendName = inName;
		}
		
		public string GetFriendName() {
			return mFriendName;
		}

		public int GetServerCreditCash(){
			return mServerCreditCash;
		}

		public int GetServerCreditCoins(){
			return mServerCreditCoins;
		}

		public int GetServerCreditGoodies(){
			return mServerCreditGoodies;
		}

		public int GetServerCreditStandardChefHats(){
			return mServerCreditStandardChefHats;
		}

		public int GetServerCreditPremiumChefHats(){
			return mServerCreditPremiumChefHats;
		}

		public int GetServerCreditVIPPoints(){
			return mServerCreditVIPPoints;
		}

		public int GetServerCreditVIPTime(){
			return mServerCreditVIPTime;
		}

		public int GetServerCreditChefChallengeKey(){
			return mServerCreditChefChallengeKey;
		}

		public void SetServerValuesCredited(bool inVal){
			mIsServerValuesCredited = inVal;
		}

		public bool IsServerCreditDialogDisplayed(){
			return mIsServerCreditDialogDisplayed;
		}

		public void SetServerCreditDialogDisplayed(bool inVal){
			mIsServerCreditDialogDisplayed = inVal;
		}

		public Dictionary<uint, int> GetCollectiblesCollectedFromFriendMap () {
			// Returns the live dictionary, so changes made by callers change the counts kept here.
			return mCollectibleCollectedFromFriendSceneMap;
		}

		public bool CheckIsFirstVisitToBot() {
			return mIsFirstVisitToBot;
		}
		
		public bool IsPlayerHacker() {
			return mIsPlayerHacker;
		}

		#endregion "GetFunctions"
		
		/// <summary>
		/// Marks the session as a fresh game when the profile file is absent. The PlayerPrefs step
		/// writes 0 when the read gives 0; because GetInt returns 0 for a missing key, this also
		/// creates the key with 0 when it was missing.
		/// </summary>
		public void CheckForGameExists() {
			
			string lResDocumentPath  = CPathUtilities.GetApplicationDocumentsDirectory() + SC_PROFILE_PATH;
			
			if (CPathUtilities.IsFileExistsAtPath (lResDocumentPath) == false)
			{
				mIsFreshGamePlay = true;
				
				if(PlayerPrefs.GetInt("is_played_ftue", 0) == 0){
					PlayerPrefs.SetInt("is_played_ftue", 0);
				}
			}
		}
		
		public bool IsParallelLoadingStarted() {
			return mIsParallelLoadingStarted;
		}
		
		/// <summary>
		/// Wrapper with no arguments so the save can be scheduled through
		/// PerformSelectorOnObjectAfterDelay, as UserStateSaveDidFail does.
		/// </summary>
		public void SaveUserStateForPlayerDelegate () {
			SaveUserStateForPlayer (false, false);
		}
		
		public void SaveUserStateForPlayer (bool isInstant = false, bool forceServerSave = false) {

			// Saving happens only in the player's own scene and only when the UID store allows it;
			// otherwise the call returns without touching any flag.
			if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf && SCUIDManager.Instance.CanSaveToUID()) {
				
				int lInterval = 1;

				bool shouldMakeServerCall = false;
				bool hasServerCredit = SCGameTimeManager.Instance().HasServerCredit();
				bool shouldSaveInstantly = SCGameVariablesConfigManager.Instance().ShouldSaveDataInstantly();
				// For example, with an interval of 300 and mAutoSaveToServerTime at 310 this is
				// true, so even a routine autosave goes to the server; at 120 it is false and the
				// save stays local unless another trigger holds.
				bool shouldSaveToServer = (mAutoSaveToServerTime >= SCGameVariablesConfigManager.Instance().GetGameSaveInterval()*lInterval);
				shouldSaveInstantly = shouldSaveInstantly || SCGameTimeManager.Instance().ShouldUseServerGame();
				bool oldData = PlayerPrefs.HasKey("old_schema");
				// Because && binds tighter than ||, isInstant and mNeedImmediateSave only lead to
				// a server call when instant saving is enabled; server credit, an elapsed
				// interval, forceServerSave or the "old_schema" key each force the call alone.
				if ((isInstant || mNeedImmediateSave) && shouldSaveInstantly || 
				    hasServerCredit || shouldSaveToServer || forceServerSave|| oldData)
					shouldMakeServerCall = true;

				bool hasTimeDiff = SCGameTimeManager.Instance().HasTimeDifference();
				bool timeFetchState = SCGameTimeManager.Instance().IsServerTimeFetchingInBackground();
				// Saving waits until the time manager reports no time difference and no background
				// server time fetch, so the token and timestamps below use the settled current
				// time.
				bool isTimeFetchingCompleted = !hasTimeDiff && !timeFetchState;

				// State must have been fetched and fully loaded and mUserGameState must be
				// non-empty; otherwise nothing is written and mIsUserStateSaved is left unchanged.
				if((mUserGameState.Length > 0) && (mIsUserStateFetched == true) && mIsUserStateLoaded && isTimeFetchingCompleted)
				{
					bool lIsSentToServer = false;
					// One timestamp is shared by every writer and becomes the "token", so a later
					// success response can mark all of them as sent for the same save.
					double lCurTime = SCGameTimeManager.Instance().GetCurrentTime();

					Dictionary<string, object> lNewDataObject = new Dictionary<string, object>();

					// Each manager adds its own keys to the shared dictionary. The "objects",
					// "object_ids", "appl_cnt" and "tables_cnt" keys checked below are read from
					// whatever these writers produced.
					SCTutorialManager.Instance().SaveTutorialInfoToJSONWriter (lNewDataObject, lIsSentToServer, lCurTime);
					SCTerrainUnlockManager.Instance.SaveTerrainUnlockInfoToJSONWriter (lNewDataObject, lIsSentToServer, lCurTime);
					SCGameObjectManager.Instance.SaveGameObjectsToJSONWriter (lNewDataObject);
					SCRestaurentManager.Instance.SaveTablesInfoToJSONWriter (lNewDataObject, lIsSentToServer, lCurTime);
					SCOrderManager.Instance.SaveOrdersInfoToJSONWriter (lNewDataObject, lIsSentToServer, lCurTime);
					SCGameStateManager.Instance.SaveStates(lNewDataObject, lIsSentToServer, lCurTime);
					SCUserDetailsManager.Instance.SaveScoreInfoToJSONWriter (lNewDataObject, lIsSentToServer, lCurTime);
					SCBotInfoManager.Instance.SaveBotInfoToJSONWriter (lNewDataObject, lIsSentToServer, lCurTime);
					SCLocalNotificationManager.Instance.SaveLocalNotificationsStateToJSONWriter (lNewDataObject, lIsSentToServer, lCurTime);
					SCChefStoreManager.Instance.SaveChefStoreInfo (lNewDataObject, lIsSentToServer, lCurTime);
					SCOrderNowManager.Instance.SaveOrderNowDetailsToJSONWriter(lNewDataObject, lIsSentToServer, lCurTime);
					SCHelpRequestManager.Instance.SaveHelpRequestInfo(lNewDataObject, lIsSentToServer, lCurTime);
					SCCateringOrderManager.Instance.SaveCateringOrderDetailsToJSONWriter(lNewDataObject, lIsSentToServer, lCurTime);
					SCSpecialEventGoalManager.Instance.SaveSpecialEventGoalDetailsToJSONWriter(lNewDataObject, lIsSentToServer, lCurTime);
					SCDailyCalendarEventManager.Instance.SaveDailyCalendarEventDetailsToJSONWriter(lNewDataObject, lIsSentToServer, lCurTime);
					SCRevChefChallengeEventManager.Instance().SaveChefChallengeEventDetailsToJSONWriter(lNewDataObject, lIsSentToServer,lCurTime);
					SCCommunityEventManager.Instance().SaveToJSONWriter(lNewDataObject);
					SCAcademyManager.Instance().SaveToJsonWriter(lNewDataObject);
					SCAcademyOfferManager.Instance.SaveToJsonWriter(lNewDataObject);
					SCWorkshopManager.Instance().SaveToJsonWriter(lNewDataObject);
					SCWorkshopOfferManager.Instance.SaveToJsonWriter(lNewDataObject);
					SCTelraRaManager.Instance().SaveToJsonWriter(lNewDataObject);
					SCDailyChallengeGoalManager.Instance.SaveDailyChallengeGoalDetailsToJSONWriter(lNewDataObject, lIsSentToServer, lCurTime);
					SCNewsLetterManager.Instance.SaveNewsLetterInfo (lNewDataObject, lIsSentToServer, lCurTime);
					SCInappPurchaseManager.Instance.SavePurchaseLog(lNewDataObject);
					// The same token goes into the profile and into the request; the save response
					// handler reads "token" back and hands it to each manager's UpdatedToServer.
					lNewDataObject.Add ("token", lCurTime);
				    Dictionary<string, object> lTempDict = new Dictionary<string, object> ();
					lTempDict.Add("profile_data", lNewDataObject);
                    // This one string is written to disk, compressed for the server and finally
                    // cached as mUserGameState, so all three hold the same data.
                    string lSaveDataStr = SCUtilities.Serialize(lTempDict);
					
					// Cross check for objects list ... if there are any issues with save data then we will delete the file
					List<SCGameObject> appliances = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeAppliance, (uint)SCApplianceSubTypes.eSCApplianceCookingStation, true);
					// Live counts of cooking stations and tables, including every instance the
					// manager returns for those subtypes, compared with the counts the writers put
					// into the profile.
					List<SCGameObject> decoObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeDecorative, (uint)SCDecorativeSubTypes.eSCDecorativeTypeTable , true);
					int lPlacedTileObjectsCnt = 0;
					int lIDListCnt = 0;
					int lApplCnt = 0;
					int lTablesCnt = 0;
					if (lNewDataObject.ContainsKey ("objects")) {
						// The "as" casts need these exact list types; a value of any other type
						// leaves its count at zero, which the check below treats as broken data.
						List<Dictionary<string, object>> lObjectList = lNewDataObject ["objects"] as List<Dictionary<string,object>>;
						if (lObjectList != null)
							lPlacedTileObjectsCnt = lObjectList.Count;
					}
					
					if (lNewDataObject.ContainsKey ("object_ids")) {
						List<int> lObjectList = lNewDataObject ["object_ids"] as List<int>;
						if (lObjectList != null)
							lIDListCnt = lObjectList.Count;
					}
					
					if(lNewDataObject.ContainsKey ("appl_cnt"))
						lApplCnt = Convert.ToInt32 (lNewDataObject ["appl_cnt"]);

					if(lNewDataObject.ContainsKey ("tables_cnt"))
						lTablesCnt = Convert.ToInt32 (lNewDataObject ["tables_cnt"]);

					// Any zero count, or a mismatch between live cooking stations and "appl_cnt"
					// or live tables and "tables_cnt", deletes the profile file and ends the save.
					// For example, 3 live stations against "appl_cnt" 2 deletes the file, writes
					// nothing, makes no server call and leaves mUserGameState as it was.
					if(appliances.Count == 0 || decoObjects.Count == 0 || lPlacedTileObjectsCnt == 0 || lIDListCnt == 0 || lApplCnt == 0 || lTablesCnt == 0||
					   appliances.Count != lApplCnt || decoObjects.Count != lTablesCnt)
					{
						try{
						string lResDocumentPath  = CPathUtilities.GetApplicationDocumentsDirectory() + SC_PROFILE_PATH;
						
						if (CPathUtilities.IsFileExistsAtPath (lResDocumentPath) == true)
						File.Delete (lResDocumentPath);
						}
						catch(Exception){
						}

						// Marked saved so callers waiting on IsUserStateSaved are not held up
						// after this early exit.
						mIsUserStateSaved = true;
						return;
					}

					bool writeSuccess = false;
					//Write to disk
					try{
						string lResDocumentPath  = CPathUtilities.GetApplicationDocumentsDirectory() + SC_PROFILE_PATH;
						
						if (CPathUtilities.IsFileExistsAtPath (lResDocumentPath) == false)
							CPathUtilities.CreateDirectory (CPathUtilities.GetApplicationDocumentsDirectory() + SC_PROFILE_DIR);
						
						File.WriteAllBytes (lResDocumentPath, D3Encoding.Encrypt(Encoding.UTF8.GetBytes (lSaveDataStr)));
						writeSuccess = true;
					}      
					catch(Exception){
						// A failed disk write forces a server call below whenever a UID is
						// available, so the data still leaves the device.
						writeSuccess = false;
					}

					if(oldData){
						// The "old_schema" key is removed after the first save attempt, whether or
						// not the disk write worked.
						PlayerPrefs.DeleteKey("old_schema");
					}
					
					string lUIDFromStore =  SCUIDManager.Instance.GetUIDFromStore();	
					// Without a UID longer than one character nothing is sent to the server and
					// the save counts as complete; mUserGameState is then not refreshed.
					if(lUIDFromStore.Length > 1)
					{
						if(shouldMakeServerCall || !writeSuccess)
						{
							Dictionary< string, object > lRequestData = new Dictionary<string, object>();
							
							string lHexDataStr = string.Empty;
							
							// Gzip at level 9, then URL encoding; LoadUserState takes server data
							// apart in the other direction by URL-decoding, padding to a multiple
							// of four, Base64-decoding and inflating.
							SCUtilities.GzipCompress_For_Server (lSaveDataStr, out lHexDataStr, 9);
							
							string lUrlEncoded = SCUtilities.GetURLEncode (lHexDataStr);
							
							//Store Game Profile data to server
							lRequestData.Add ("game_data", lUrlEncoded);
							
							// Store Auxiliary data to server
							Dictionary<string, object> lRequestAuxData = new Dictionary<string, object> ();
							// Score details go in a separate "aux_data" dictionary next to the
							// compressed game data.
							SCUserDetailsManager.Instance.SaveScoreInfoToAuxJSONWriter (lRequestAuxData);
							lRequestData.Add ("aux_data", lRequestAuxData);
							lRequestData.Add ("token", lCurTime);

							// Stays false until UserStateRequestDidComplete sees SC_STATUS_SUCCESS or
							// UserStateSaveDidFail gives up.
							mIsUserStateSaved = false;
							//Send data to Server
							SCNetworkInterface.Instance ().PostRequest (lRequestData,
						                                            SC_MESSAGE_TYPE.SCM_COMPRESSED_SAVE_GAME,
						                                            this,
						                                            UserStateRequestDidStart,
						                                            UserStateRequestDidComplete,
						                                            UserStateSaveDidFail, true);
							
							// The server timer restarts only when a post is actually sent, so a
							// local-only save leaves the interval running.
							mAutoSaveToServerTime = 0f;
						}
						else
						{
							mIsUserStateSaved = true;
						}
							
						mUserGameState = lSaveDataStr;
					}
					else
					{
						mIsUserStateSaved = true;
					}
					
					// Forces a collection after each save because the dictionaries and strings
					// built above can be large.
					GC.Collect();
				}
			}
		}
		
		/// <summary>
		/// An empty inODIN in the own scene loads the player's profile, a non-empty one in the own
		/// scene loads by gc_id, and in any other scene inODIN names the restaurant to visit.
		/// </summary>
		public void LoadUserStateForPlayer (string inODIN = "") {

			if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf) 
			{
				
				if (inODIN==string.Empty) 
				{
					string savePath  = CPathUtilities.GetApplicationDocumentsDirectory()+ SC_PROFILE_PATH;
					// The local file is used when the time manager is in local-save mode or the
					// file exists; otherwise the state comes from the server.
					if (SCGameTimeManager.Instance ().IsInLocalSave () || CPathUtilities.IsFileExistsAtPath (savePath))
					{
						// A forced server game, or a UID store that does not allow saving, sends
						// the request to the server even though local data exists.
						if (!SCGameTimeManager.Instance ().ShouldUseServerGame () && SCUIDManager.Instance.CanSaveToUID())
						{
							string lUIDFromStore =  SCUIDManager.Instance.GetUIDFromStore();
							// With no local file and no usable UID, the bundled default profile
							// under the "assets" resource path is read and the session is marked
							// as a fresh game.
							if (!CPathUtilities.IsFileExistsAtPath (savePath) && lUIDFromStore.Length <= 1) {
								mIsFreshGamePlay = true;
								savePath = CPathUtilities.GetPathForBundleResource ("assets") + SC_PROFILE_PATH;
							}
							byte[] rawBin = File.ReadAllBytes(savePath);
							if (rawBin != null) {
								bool legacySave = false;
								byte[] allBytes = null;
								try {
									// A decryption failure is only logged; allBytes stays null,
									// the local data is not used and the server request below runs
									// instead.
									allBytes = D3Encoding.Decrypt(rawBin);
								}
								catch (Exception e){
									DebugLog.Log("Exception :: " + e.Message);
								}

								if (allBytes != null) {
									string profileData = Encoding.UTF8.GetString (allBytes);
									allBytes = null;

									if (profileData != null) {
										mUserGameState = profileData;
										Dictionary <string, object> dataDict = (Dictionary<string, object>)SCUtilities.Deserialize (profileData);
										// legacySave becomes true only when
										// "profile_data"."objects" is a non-empty dictionary.
										// Otherwise RequestForUserState(0) runs; if mUserGameState
										// still holds the local text it completes at once from
										// that text, and only when it was emptied here does it
										// post a network request.
										if ((dataDict != null) && dataDict.ContainsKey ("profile_data")) {
											Dictionary <string, object> valueData = dataDict ["profile_data"] as Dictionary <string, object>;
											
											if ((valueData != null) && valueData.ContainsKey ("objects")) {
												Dictionary <string, object> objectInfoData = valueData ["objects"] as Dictionary <string, object>;
												if ((objectInfoData != null) && (objectInfoData.Count > 0)) {
													legacySave = true;
												}
											}
										} else {
											mUserGameState = "";
										}
									}
								}
								
								if (!legacySave) {
									RequestForUserState (0);
									return;
								}
							}
							// Clearing the cached chef store items makes the load coroutine fetch
							// items for sale instead of reusing an older list.
							mChefStoreItems = string.Empty;
							UserStateFetchComplete ();
						}
						else
						{
							RequestForUserState(0);
						}
					}
					else
					{
						RequestForUserState(0);
					}
				}
				else {
					// A non-empty id in the own scene asks the server for the profile linked to
					// that gc_id.
					RequestForUserGameCenterState(inODIN);
				}
				
			}
			else {
				// Any id containing "bot" is served from the bundled gzip config. The language's
				// bot key is used when it exists in that file, else "bot1_profile"; the chosen
				// entry is wrapped in "profile_data" as mFriendGameState, and mFriendGameId
				// becomes "bot".
				if (inODIN.IndexOf ("bot") != -1) {
					string lJsonDecodedData;
					bool lDecompresSuccess = false;
					
					Dictionary<string, object> lBotProfileData = new Dictionary<string, object>();

					string lFilePath = CPathUtilities.GetEffectivePathForPath("assets/config/example1.gz", false);
					byte[] rawData = CFileManager.GetFileContentAsByteArray (lFilePath);
					
					lDecompresSuccess = SCUtilities.GzipInflate (rawData, out lJsonDecodedData);

					if(lDecompresSuccess == false){
						DebugLog.Log (string.Format ("Uncompress error occured for {0}", lFilePath));
					}

					if( lJsonDecodedData.Length > 0 ){
						lBotProfileData = (Dictionary <string, object>) SCUtilities.Deserialize (lJsonDecodedData);
					}
					
					
					string lBotProfileKeyName = "bot1_profile";
					
					SCLanguageInfo lLangInfo = SCLanguageConfigManager.Instance().GetLanguageInfo( SCUtilities.GetSelectedLanguage() );
					if(lLangInfo != null && lLangInfo.mBotProfileKey.Length > 0  && lBotProfileData.ContainsKey(lLangInfo.mBotProfileKey))
					{
						lBotProfileKeyName = lLangInfo.mBotProfileKey;
					}
					if (lBotProfileData.ContainsKey (lBotProfileKeyName)) {
						Dictionary<string, object> lJSONObject = lBotProfileData [lBotProfileKeyName] as Dictionary<string, object>;
						Dictionary<string, object> lRequeatData = new Dictionary<string, object> ();
						lRequeatData.Add ("profile_data", lJSONObject);	
						
						mFriendGameId = "bot";
						
						string lProfileData = SCUtilities.Serialize (lRequeatData);
						mFriendGameState = lProfileData;
					} else {
						DebugLog.Log (string.Format ("\nError : ...Loading Virtual item details from JSON....\n %s \n"));
					}
					lBotProfileData.Clear ();
					
					// FriendStateFetchComplete is scheduled after 0.01 seconds instead of being
					// called directly, so it runs after this call has returned.
					CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(FriendStateFetchComplete, this, 0.01f);
				}
				else {
					// SaveRandomUserProfileDetails has already stored this random chef's state, so
					// the visit completes without a request.
					if( mRandomChefId == inODIN ){
						FriendStateFetchComplete();
					}
					else{
						RequestForFriendState(inODIN);
					}
				}
			}
		}
		
		/// <summary>
		/// Stops both coroutines and leaves the state as "not loaded, nothing pending to save".
		/// mIsParallelLoadingStarted is cleared by RemoveAllManagers, HandleProfileLoadException or
		/// the coroutine itself, not here.
		/// </summary>
		public void StopLoading(){
			DebugLog.Log ("StopLoading ()");
			
			if (mUserStateLoadingRoutine!=null) {
				CCoroutineCreator.Instance().StopMyCoroutine (mUserStateLoadingRoutine);
				mUserStateLoadingRoutine = null;
			}
			
			if (mUserStateDleayedLoadingRoutine!=null) {
				CCoroutineCreator.Instance().StopMyCoroutine (mUserStateDleayedLoadingRoutine);
				mUserStateDleayedLoadingRoutine = null;
			}


			mIsUserStateLoaded = false;
			mIsUserStateSaved = true;

		}
		
		public void SetupGameObjectsFromGameState () {
			// A request made while a load runs is only logged; a new run starts once the running
			// one clears mIsParallelLoadingStarted.
			if(!mIsParallelLoadingStarted)
			{
				loadIndex++;
				// Stops the coroutine still held from an earlier run before replacing the handle,
				// so only one of them touches the scene.
				if (mUserStateLoadingRoutine!=null) {
					CCoroutineCreator.Instance().StopMyCoroutine (mUserStateLoadingRoutine);
				}

				mUserStateLoadingRoutine = SetupGameObjectsFromGameState_Parallel (loadIndex);
				CCoroutineCreator.Instance().MakeCoroutine (mUserStateLoadingRoutine);
			}
			else
			{
				Debug.Log("Loading is in progress...");
			}
		}

		/// <summary>
		/// Runs across many frames: it validates the cached JSON, reads floor and wall
		/// replacements, builds the map layers tile by tile, applies "profile_data" to each manager
		/// in order and then decides between success and cleanup. Each yield lets the loading
		/// screen update.
		/// </summary>
		private IEnumerator SetupGameObjectsFromGameState_Parallel (int inIndex) {
		
			mIsParallelLoadingStarted = true;

			bool isDocumentExist = false;
			
			mHasLoadIssue =false;
			
			// A wait this short resumes on a later frame, so each yield just spreads the work over
			// frames.
			float durInSec = 0.0001f;

			Dictionary<string, object> document = new Dictionary<string, object>();

			// The main scene's loading stage advances as the coroutine goes: read profile, load
			// terrain, then load profile.
			SCMainScene mainScene = Neuron.CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>();
			mainScene.SetLoadingStage(SCGameLoadingStage.eSCGameLoadingStageReadProfile);
			SCUnityAnimationController.Instance().CanCloneNewObjectInUpdate = false;
			
			if(SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
			{
				document = (Dictionary<string, object>)SCUtilities.Deserialize(mUserGameState);
				
				Dictionary<string, object> lUserProfileData = null;
						
				if((document != null) && document.ContainsKey ("profile_data"))
				{
					lUserProfileData = document["profile_data"] as Dictionary<string, object>;
				}

				// Non-empty text whose "profile_data" is a dictionary counts as a valid document;
				// anything else takes the recovery path below.
				if ((mUserGameState.Length > 0) && (lUserProfileData != null))
				{
					isDocumentExist = true;
				}
				else
				{
					DebugLog.Log (string.Format ("\nError : ...Loading User Profile JSON....\n %s \n"));
					
					// Emptying mUserGameState makes RequestForUserState, if reached, post a real
					// fetch instead of reusing bad text. The flag is cleared before
					// LoadUserStateForPlayer so a later SetupGameObjectsFromGameState is accepted.
					mUserGameState = "";
					string lUIDFromStore =  SCUIDManager.Instance.GetUIDFromStore();
					if (lUIDFromStore.Length <= 1) {
						SCGameTimeManager.Instance ().SetShouldTryLocalSave (true);
					}
					else {
						SCGameTimeManager.Instance ().SetUseAndLoadServerGame (true);
					}
					
					mIsParallelLoadingStarted = false;
					
					LoadUserStateForPlayer();
					
					yield break;
				}
				
				
			}
			else
			{
				document = (Dictionary<string, object>)SCUtilities.Deserialize(mFriendGameState);
				
				Dictionary<string, object> lFriendProfileData = null;
						
				if((document != null) && document.ContainsKey ("profile_data"))
				{
					lFriendProfileData = document["profile_data"] as Dictionary<string, object>;
				}
				
				if ((mFriendGameState.Length > 0) && (lFriendProfileData != null))
				{
					isDocumentExist = true;
				}
				else
				{
					DebugLog.Log (string.Format ("\nError : ...Loading Friend Profile JSON....\n %s \n"));

					// Equal ids mean the visit was to a random chef, so a new random chef is
					// requested; otherwise the same friend's state is fetched again by mChefId.
					if(mRandomChefId == mChefId)
					{
						SCFriendInfoManager.Instance.GetRandomChef();
					}
					else
					{
						LoadUserStateForPlayer(mChefId);
					}

					mIsParallelLoadingStarted = false;
					
					yield break;
				}
			}
	
			yield return new WaitForSeconds(durInSec);
			
			Dictionary<string, object> profileData = document["profile_data"] as Dictionary<string, object>;

			// Each map is keyed by TileSpec tile index and holds the saved entity id that replaces
			// the map's default floor, wall or small wall at matching tiles during placement.
			Dictionary<int, int> floorProperties = new Dictionary<int, int> ();
			Dictionary<int, int> wallProperties = new Dictionary<int, int> ();
			Dictionary<int, int> smallWallProperties = new Dictionary<int, int> ();
			
			try{
			// Runs only for a first load of a valid document; any exception is reported, but the
			// coroutine carries on with empty or partial maps.
			if (isDocumentExist && !mIsUserStateLoaded) {
							
				SCTerrainUnlockManager.Instance.LoadSavedTerrainUnlockInfo (profileData);
								
				if (profileData != null)
				{
					if(profileData.ContainsKey("basic_floors")){
						List<object> floorData = profileData["basic_floors"] as List<object>;
						// Each entry needs "tile_index" and "floor_id"; a repeated tile_index
						// makes Dictionary.Add throw, which the catch below reports.
						for(int i = 0; i < floorData.Count; i++){
							Dictionary<string, object> floor = floorData[i] as Dictionary<string, object>;
							floorProperties.Add(Convert.ToInt32(floor["tile_index"]), Convert.ToInt32(floor["floor_id"]));
						}
					}

					// Wall properties setup
					if(profileData.ContainsKey("basic_walls")){
						List<object> wallData = profileData["basic_walls"] as List<object>;
						for(int i = 0; i < wallData.Count; i++){
							Dictionary<string, object> wall = wallData[i] as Dictionary<string, object>;
							wallProperties.Add(Convert.ToInt32(wall["tile_index"]), Convert.ToInt32(wall["wall_id"]));
						}

						// Added small fix for product issue
						if(wallProperties.ContainsKey(14)){
							int idx = wallProperties[14];
							if(idx == 3382){
								wallProperties[14] = 3383;
							}
						}
					}

					// Small wall properties setup
					if(profileData.ContainsKey("basic_small_walls")){
						List<object> smallWallData = profileData["basic_small_walls"] as List<object>;
						for(int i = 0; i < smallWallData.Count; i++){
							Dictionary<string, object> wall = smallWallData[i] as Dictionary<string, object>;
							smallWallProperties.Add(Convert.ToInt32(wall["tile_index"]), Convert.ToInt32(wall["wall_id"]));
						}
					}
				}
			}
			}
			catch(System.Exception e){
				HandleProfileLoadException(e);
			}
		
			yield return new WaitForSeconds(durInSec);		
			DebugLog.Log("Loading ....." + inIndex);
			GC.Collect();
			
			mainScene.SetLoadingStage(SCGameLoadingStage.eSCGameLoadingStageLoadTerrain);
			
			SCTileMapScene tileMapScene = SCGameObjectManager.Instance.GetTileMapScene();
			CTileMap tileMapInfo = tileMapScene.GetTileMapInfo();
			
			List<CTileMapLayer> visibleLayerInfos = new List<CTileMapLayer>();
			
			// Layers are built only when no state is loaded yet, so a second run over a loaded
			// state skips map construction.
			if ((tileMapInfo != null) && !mIsUserStateLoaded)
			{
				List<string>layers = tileMapInfo.GetLayerNames();
	
				// Each visible layer gets a render element sized tiles × tile size, plus one tile
				// object height. For example, a 40×30 layer of 64×32 tiles with object height 100
				// gives 2560 by 1060.
				for(int i = 0; i < layers.Count; i++)
				{
					CTileMapLayer layerInfo = tileMapInfo.GetMapLayerByName(layers[i]);
			
					if(layerInfo.IsVisible())
					{
						CRenderElement ele = (new GameObject()).AddComponent<CRenderElement>();
			
						ele.SetColor(CGeometry.CRectMake(0.0f, 0.0f, 0.0f, 0.0f));
						ele.SetName(layers[i]);
						// Layer names without a matching sorting layer fall back to "Untagged" in
						// GetLayerName.
						ele.SortingLayer = GetLayerName(layers[i]);
							
						CSize size = layerInfo.GetLayerSize();
						CSize unitSize = CGeometry.CSizeMake(size.width*tileMapInfo.GetMapTileWidth(), size.height*tileMapInfo.GetMapTileHeight());
			
						unitSize.height += tileMapInfo.GetTileObjectHeight();
						
						ele.SetFrame(CGeometry.CRectMake(layerInfo.GetLayerOrigin().x, layerInfo.GetLayerOrigin().y, unitSize.width, unitSize.height), false);
			
						ele.SetIsVisible(layerInfo.IsVisible());
			
						// 100 plus the layer index keeps the map's layer order in rendering.
						ele.SetZOrder(100+i);
						tileMapScene.renderElement.AddChild(ele, true);
			
						tileMapInfo.MapRenderElementForLayer(layerInfo, ele);
						
						// The first visible layer only gets a ground quad centred in it; its tiles
						// never reach the per-tile loop, which handles the other visible layers.
						if(i == 0){
							GameObject groundBaseObject = UnityEngine.Object.Instantiate(Resources.Load("Prefab/Quad") as GameObject) as GameObject;
							groundBaseObject.name = "GroundBase";
							groundBaseObject.transform.SetParent(ele.gameObject.transform, false);
							groundBaseObject.transform.localPosition = new Vector3(unitSize.width/2, unitSize.height/2, 0);
						}
						else{
							visibleLayerInfos.Add(layerInfo);
						}
						// The local reference is released after AddChild and the layer mapping,
						// the same pattern used for every placed object below.
						ele.Release();
					}
				}
				
				
				// The TileSpec layer gives each position a tile set index, used both for the floor
				// and wall replacement lookup and for group ids.
				CTileMapLayer tilePropertiesLayer = tileMapInfo.GetMapLayerByName("TileSpec");
				
				for(int lid = 0; lid < visibleLayerInfos.Count; lid++)
				{
					CTileMapLayer layerInfo = visibleLayerInfos[lid];
					CRenderElement layerEle = tileMapInfo.GetTileMapLayerRenderElement (layerInfo.GetLayerName() );
					Dictionary<int, uint> layerData = layerInfo.GetTileData();
					
					// Keys are copied to a list so the loop runs over a fixed set while objects
					// are placed.
					List<int> indexList = layerData.Keys.ToList();
					int indexCount = indexList.Count;
					for (int i = 0; i < indexCount; i++)
					{
						int dataIndex = indexList[i];
						
						CPoint objectPos = layerInfo.GetTileIndexForDataIndex(dataIndex);
						
						uint tileId = layerData[dataIndex];
						
						try{
							// A tile value of zero marks an empty cell and is skipped.
							if(tileId > 0)
							{
								CTileSet lTileSet = tileMapInfo.GetTileSetForGID(tileId);
								int lObjectIDInTileSet = lTileSet.GetTileIndexForGID(tileId);
								
								Dictionary<string, string> lProperties = lTileSet.GetTileProperties(lObjectIDInTileSet);
								
								// Tiles whose tile set properties hold "id" become game objects;
								// all other tiles become touchable render elements.
								if(lProperties.ContainsKey("id"))
								{
									//Load this object into game state.
									int id = Convert.ToInt32 (lProperties["id"]);
									// The entity type is the id divided by 1000 using integer
									// division; for example id 4012 gives type value 4 and keeps
									// 4012 as the entity id.
									SCGameEntityTypes type = (SCGameEntityTypes)(id / 1000);
									if(type == SCGameEntityTypes.eSCGameEntityTypeCount)
										continue;

									SCGameEntity ent = SCGameEntityManager.Instance.GetGameEntity(type, (uint)id);
									if (ent != null) 
									{

										// The top bit of the raw tile value marks a flipped
										// object; it is passed on to placement and to the default
										// and rejected lists.
										bool lIsFlippedObject = (((tileId & 0x80000000) == 0x80000000) ? true : false);
										// rootSubtype stays 0 for non-decorative types, so the
										// decorative checks below never match them.
										uint rootSubtype=0;
										uint subType=ent.GetEntitySubType();
										
										if(type==SCGameEntityTypes.eSCGameEntityTypeDecorative)
											rootSubtype=subType;
										
										bool lCanLoadObject = true;
										
										// With a saved document, only terrain, store and
										// parking-lot parts load from the map by default; the rest
										// stay rejected unless a case below re-enables them. Saved
										// objects are loaded later from profileData by
										// LoadGameObjectsFromJSONObject. Without a document, every
										// entity loads.
										if (isDocumentExist &&
										    type != SCGameEntityTypes.eSCGameEntityTypeTerrain &&
										    type != SCGameEntityTypes.eSCGameEntityTypeStore&&
										    type != SCGameEntityTypes.eSCGameEntityTypeParkingLotPart) {
											lCanLoadObject = false;
											
											if (type == SCGameEntityTypes.eSCGameEntityTypeDecorative
											    && ((rootSubtype == (uint)SCDecorativeSubTypes.eSCDecorativeTypeFloor)
											    	|| (rootSubtype == (uint)SCDecorativeSubTypes.eSCDecorativeTypeSpecialFloor)
											    	|| (rootSubtype==(uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloor)
											    	|| (rootSubtype == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenFloor))) {
												lCanLoadObject = true;
											}
											
											if (type == SCGameEntityTypes.eSCGameEntityTypeDecorative 
											    && ((rootSubtype == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWall)
											    	|| (rootSubtype == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenWall)
											    	|| (rootSubtype == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWall))) {
												lCanLoadObject = true;
											}
											
											if (type == SCGameEntityTypes.eSCGameEntityTypeDecorative 
											    && (rootSubtype == (uint)SCDecorativeSubTypes.eSCDecorativeTypeSmallWall)) {
												lCanLoadObject = true;
											}
											
											if ((type == SCGameEntityTypes.eSCGameEntityTypeDecorative) 
											     && ((rootSubtype == (uint)SCDecorativeSubTypes.eSCDecorativeTypeTable)
											         || (rootSubtype == (uint)SCDecorativeSubTypes.eSCDecorativeTypePoolChair)
											         || (rootSubtype == (uint)SCDecorativeSubTypes.eSCDecorativeTypePoolTable)
											         || (rootSubtype == (uint)SCDecorativeSubTypes.eSCDecorativeTypePoolFence)
											         || (rootSubtype == (uint)SCDecorativeSubTypes.eSCDecorativeTypePoolPillar))) {
												lCanLoadObject = true;
											}
											
											if ((type == SCGameEntityTypes.eSCGameEntityTypeAppliance) 
											    && ((subType == (uint)SCApplianceSubTypes.eSCApplianceOrderWheel)
											    	|| (subType == (uint)SCApplianceSubTypes.eSCApplianceGardenOrderWheel))) {
												lCanLoadObject = true;
											}
											
											// The fresh-game cases let the default appliances,
											// storage, special objects and listed decorations come
											// from the map, since a fresh game has no saved
											// objects for them.
											if ((mIsFreshGamePlay == true) && (type == SCGameEntityTypes.eSCGameEntityTypeAppliance) &&
											    ((subType == (uint)SCApplianceSubTypes.eSCApplianceChoppingTable)
											 || (subType == (uint)SCApplianceSubTypes.eSCApplianceCookingStation)
											 || (subType == (uint)SCApplianceSubTypes.eSCApplianceDishWasher))) {
												lCanLoadObject = true;
											}
											
											if ((mIsFreshGamePlay == true) && (type == SCGameEntityTypes.eSCGameEntityTypeSpecial)) {
												lCanLoadObject = true;
											}
											
											if((mIsFreshGamePlay == true) && (type == SCGameEntityTypes.eSCGameEntityTypeStorage) &&
											    ((subType == (uint)SCStorageSubTypes.eSCStorageTypeRefrigerator)
											 || (subType == (uint)SCStorageSubTypes.eSCStorageTypeSpiceRack)
											 || (subType == (uint)SCStorageSubTypes.eSCStorageTypeFreezer)
											 || (subType == (uint)SCStorageSubTypes.eSCStorageTypeWoodenCabinet)
											 || (subType == (uint)SCStorageSubTypes.eSCStorageTypePantry)))
										   	{
												lCanLoadObject = true;
											}	

											if (mIsFreshGamePlay == true && type == SCGameEntityTypes.eSCGameEntityTypeDecorative) {
												if (rootSubtype == (uint)SCDecorativeSubTypes.eSCDecorativeTypeDoor
												    || rootSubtype == (uint)SCDecorativeSubTypes.eSCDecorativeTypeChair 
												    || rootSubtype == (uint)SCDecorativeSubTypes.eSCDecorativeTypeFloorDecor
												    || rootSubtype == (uint)SCDecorativeSubTypes.eSCDecorativeTypePillar
												    || rootSubtype == (uint)11
												    || rootSubtype == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWallDecorMiddle
												    || rootSubtype == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloorDecor
												    || rootSubtype == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenPillar
												    || rootSubtype == (uint)SCDecorativeSubTypes.eSCDecorativeTypeFarmFloor
												    || rootSubtype == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenFloorDecor
												    || rootSubtype == (uint)32)
												    lCanLoadObject = true;
											}

										}

										// Rejected dishwashers and decorative subtype 34 are
										// recorded in the rejected default list with position and
										// flip; other rejected objects are only logged.
										if (!lCanLoadObject)
										{
											if (((type == SCGameEntityTypes.eSCGameEntityTypeAppliance) && (subType == (uint)SCApplianceSubTypes.eSCApplianceDishWasher))
											    || ((type == SCGameEntityTypes.eSCGameEntityTypeDecorative) && (rootSubtype == (uint)34))) {
												SCGameObjectManager.Instance.AddRejectedObjectToDefaultList ((uint)id, objectPos, lIsFlippedObject);
											}
											DebugLog.Log (string.Format ("Rejected: Object with ID : {0} \n  Name : {1},\n   Point({2}, {3})\n", id, CLocalizationManager.Instance().GetLocalizedStringForKey(ent.GetEntityName()), objectPos.x, objectPos.y));
										}
										else
										{
										CPoint lObjectPos = objectPos;
										// The terrain group at this position is computed before
										// any id swap and written to the created object at the
										// end.
										uint lBasePatternIDAsterrainGroupId = (uint)SCTerrainUnlockManager.Instance.GetTerrainGroupID(lObjectPos);
										
										// For floors, walls and small walls of a saved document,
										// the id is replaced by the saved one for the same
										// TileSpec index. For example, a floor at index 7 with
										// floorProperties[7] = 2105 is placed as 2105. Small walls
										// at indexes 34 and 10 keep the map id, and ent and type
										// still come from the map id.
										if (isDocumentExist && type == SCGameEntityTypes.eSCGameEntityTypeDecorative)
										{
											uint lGID = tilePropertiesLayer.GetGIDAtTileCoord(lObjectPos);
											CTileSet lSpecTileSet = tileMapInfo.GetTileSetForGID(lGID);
											if (lSpecTileSet != null){
												int lSpecIndexInTileSet = lSpecTileSet.GetTileIndexForGID(lGID);
												
												if(rootSubtype==(uint)SCDecorativeSubTypes.eSCDecorativeTypeFloor || rootSubtype == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloor || rootSubtype == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenFloor)	{
													if (floorProperties.ContainsKey (lSpecIndexInTileSet)) {
														id = floorProperties [lSpecIndexInTileSet];
													}
												}
												else if(rootSubtype==(uint)SCDecorativeSubTypes.eSCDecorativeTypeWall || rootSubtype == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenWall || rootSubtype == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenWall) {
													if (wallProperties.ContainsKey (lSpecIndexInTileSet)) {
														id = wallProperties [lSpecIndexInTileSet];
													}
												}
												else if (rootSubtype == (uint)SCDecorativeSubTypes.eSCDecorativeTypeSmallWall) {
													if ((lSpecIndexInTileSet != 34) && (lSpecIndexInTileSet != 10)) {
														if (smallWallProperties.ContainsKey (lSpecIndexInTileSet)) {
															id = smallWallProperties [lSpecIndexInTileSet];
														}
													}
												}
											}		
										}
										
										SCGameObject lObj = null;
										
										// Order wheels skip the flip and group steps; the garden
										// order wheel goes to the rejected list while the garden
										// restaurant plot is locked.
										if (type == SCGameEntityTypes.eSCGameEntityTypeAppliance && 
										    (subType == (uint)SCApplianceSubTypes.eSCApplianceOrderWheel
										    || ent.GetEntitySubType ()== (uint)SCApplianceSubTypes.eSCApplianceGardenOrderWheel)) {
											if (ent.GetEntitySubType () == (uint)SCApplianceSubTypes.eSCApplianceGardenOrderWheel
											    && SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked ((int)ESCTerrainPlotID.eSCTerrainPlotIDGardenRestaurant1) == false) {
												SCGameObjectManager.Instance.AddRejectedObjectToDefaultList ((uint)id, lObjectPos, lIsFlippedObject);
											} else {
												try{
												lObj = SCGameObjectManager.Instance.GetNewTiledGameObject (lObjectPos, type, (uint)id, 0, SCGameObjectStates.eSCGameObjectStateZero);
												}
												catch(System.Exception){
												    lObj = null;
													mHasLoadIssue = true;
												}
												if (lObj != null) {
													SCGameObjectManager.Instance.PlaceGameObject (lObj, true);
													lObj.Release ();
												}

											}
										} 
										else if ((type == SCGameEntityTypes.eSCGameEntityTypeTerrain && 
										         (subType == (uint)SCTerrainSubTypes.eSCTerrainTypePlotGrass 
										 || subType == (uint)SCTerrainSubTypes.eSCTerrainTypePlotEdge 
										 || subType == (uint)SCTerrainSubTypes.eSCTerrainTypePlotRibbonHead))
										         || (type == SCGameEntityTypes.eSCGameEntityTypeTerrain && 
												    (subType == (uint)SCTerrainSubTypes.eSCTerrainTypeRoad
												     || subType == (uint)SCTerrainSubTypes.eSCTerrainTypeActiveBuilding
												     || subType == (uint)SCTerrainSubTypes.eSCTerrainTypeRawGrass)
										 			&& (lBasePatternIDAsterrainGroupId == (uint)ESCTerrainPlotID.eSCTerrainPlotIDCateringArea1
										 			    || lBasePatternIDAsterrainGroupId == (uint)34
										 			    || lBasePatternIDAsterrainGroupId == (uint)35
										 			    || lBasePatternIDAsterrainGroupId == (uint)SCTerrainGroups.eSCTerrainGroupSnackStreet))
										    	|| (type == SCGameEntityTypes.eSCGameEntityTypeTerrain && 
										    subType == (uint)SCTerrainSubTypes.eSCTerrainTypeRawGrass 
										    && lBasePatternIDAsterrainGroupId == (uint)ESCTerrainPlotID.eSCTerrainPlotIDParkingLot)
										 		|| (type == SCGameEntityTypes.eSCGameEntityTypeTerrain && 
										    	(subType == (uint)SCTerrainSubTypes.eSCTerrainTypeBasicBuilding
										    	 || subType == (uint)SCTerrainSubTypes.eSCTerrainTypeActiveBuilding)
										    	&& (lBasePatternIDAsterrainGroupId == (uint)ESCTerrainPlotID.eSCTerrainPlotIDGardenRestaurant1
										    	    || lBasePatternIDAsterrainGroupId == (uint)24
										    	    || lBasePatternIDAsterrainGroupId == (uint)25))
										    	|| (type == SCGameEntityTypes.eSCGameEntityTypeParkingLotPart && subType == (uint)3)) 
										{
											// With a saved document, terrain at a tile that
											// belongs to a terrain group and is already unlocked
											// is not placed from the map.
											bool lNeedToLoadObject = true;
											if (isDocumentExist && SCTerrainUnlockManager.Instance.IsInTerrainGroup (lObjectPos) && SCTerrainUnlockManager.Instance.IsTileCoordUnlocked (lObjectPos)) {
												lNeedToLoadObject = false;
											}
											
											if (lNeedToLoadObject)
											{
												try{
												lObj = SCGameObjectManager.Instance.GetNewTiledGameObject (lObjectPos, type, (uint)id, 0, SCGameObjectStates.eSCGameObjectStateZero);
												}
												catch(System.Exception){
												lObj = null;
												mHasLoadIssue = true;
												}
												if (lObj != null) {
													lObj.SetIsObjectFlipped (lIsFlippedObject);
													
													CheckAndAddGroupIDIfWallAndFloor(lObj);
													AddBasePatternIDIfWallAndFloor(lObj);
												
													SCGameObjectManager.Instance.PlaceGameObject (lObj, true);
													lObj.Release ();
										
												}			
											}
										}

										else if (type == SCGameEntityTypes.eSCGameEntityTypeSpecial ||
										         (type == SCGameEntityTypes.eSCGameEntityTypeDecorative && 
										         (rootSubtype == (uint)SCDecorativeSubTypes.eSCDecorativeTypeDoor 
										     || rootSubtype == (uint)SCDecorativeSubTypes.eSCDecorativeTypeChair 
										     || rootSubtype == (uint)SCDecorativeSubTypes.eSCDecorativeTypeFloorDecor 
										     || rootSubtype == (uint)SCDecorativeSubTypes.eSCDecorativeTypePillar 
										     || rootSubtype == (uint)11 
										     || rootSubtype == (uint)SCDecorativeSubTypes.eSCDecorativeTypeWallDecorMiddle 
										     || rootSubtype == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenFloorDecor
										     || rootSubtype == (uint)SCDecorativeSubTypes.eSCDecorativeTypeKitchenPillar
										     || rootSubtype == (uint)SCDecorativeSubTypes.eSCDecorativeTypeFarmFloor 
										     || rootSubtype == (uint)SCDecorativeSubTypes.eSCDecorativeTypeGardenFloorDecor
										     || rootSubtype == (uint)32))) {
											
											// Special objects and the listed decorations are
											// placed only on unlocked tiles; on locked tiles they
											// are recorded in the default list with position and
											// flip.
											if (SCTerrainUnlockManager.Instance.IsTileCoordUnlocked (lObjectPos)) {
												try{
												lObj = SCGameObjectManager.Instance.GetNewTiledGameObject (lObjectPos, type, (uint)id, 0, SCGameObjectStates.eSCGameObjectStateZero);
												}
												catch(System.Exception){
													lObj = null;
													mHasLoadIssue = true;
												}
												if (lObj != null) {
													lObj.SetIsObjectFlipped (lIsFlippedObject);
													
													CheckAndAddGroupIDIfWallAndFloor(lObj);
													AddBasePatternIDIfWallAndFloor(lObj);
													
													SCGameObjectManager.Instance.PlaceGameObject (lObj, true);
													lObj.Release ();
												}
												
											} else {
												SCGameObjectManager.Instance.AddObjectToDefaultList ((uint)id, lObjectPos, lIsFlippedObject);
											}
										} 
										else {
											// Every other accepted entity is placed without
											// further checks; a creation failure sets
											// mHasLoadIssue instead of stopping the loop.
											try{
											lObj = SCGameObjectManager.Instance.GetNewTiledGameObject (lObjectPos, type, (uint)id, 0, SCGameObjectStates.eSCGameObjectStateZero);
											}
											catch(System.Exception){
												lObj = null;
												mHasLoadIssue = true;
											}
											if (lObj != null) {
												lObj.SetIsObjectFlipped (lIsFlippedObject);
												
												//Check & add Base Pattern ID if wall & floor
												CheckAndAddGroupIDIfWallAndFloor (lObj);
												AddBasePatternIDIfWallAndFloor(lObj);
												
												SCGameObjectManager.Instance.PlaceGameObject (lObj, true);
												lObj.Release ();
											}
										}
										
										// The group id is set on whichever object the branch above
										// created; rejected and skipped tiles leave lObj null.
										if (lObj != null) {

											lObj.SetTerrainGroupID((int)lBasePatternIDAsterrainGroupId);

											lObj=null;
										}
										}
									} 
								}
								else {
									// Non-object tiles get a control element drawn from the tile
									// set and wired to the tile map scene's touch begin and end
									// handlers, then added to the layer's element.
									CControlElement lEle = (new GameObject()).AddComponent<CControlElement>();
									tileMapInfo.PrepareRenderElement (lEle.renderElement, layerInfo, tileId, (int)objectPos.x, (int)objectPos.y, string.Empty);

									lEle.AddTarget(tileMapScene.HandleTouchBeginEvent, CTouchEventType.CTouchBegin);				
									lEle.AddTarget(tileMapScene.HandleTouchEndEvent, CTouchEventType.CTouchEnd);	
									lEle.SetIsActive(true);
									layerEle.AddChild (lEle.renderElement, false);
									lEle.renderElement.Release();
								}
							}
						}
						catch(Exception e){
							// A failure on one tile is reported and the loop moves on to the next
							// tile; each report also counts toward the reload alerts.
							HandleProfileLoadException(e);
						}
						
						// Yields every 60 tiles; for example, 300 tiles yield at indexes 0, 60,
						// 120, 180 and 240.
						if (i% 60 == 0)
							yield return new WaitForSeconds(durInSec);
					}
				}
			}

			GC.Collect ();

			mainScene.SetLoadingStage (SCGameLoadingStage.eSCGameLoadingStageLoadProfile);
			
			yield return new WaitForSeconds(durInSec);

			GC.Collect ();

			// Object creation issues are ignored in a friend scene and when no profile file
			// exists, so the default map still loads.
			if (mHasLoadIssue == true ) {
				if(SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneFriend ){
					mHasLoadIssue = false;
				}
				else{

					// For initial downloads ..... do nothing as of now ...follow new game procedure

					string lResDocumentPath  = CPathUtilities.GetApplicationDocumentsDirectory() + SC_PROFILE_PATH;

					if(!CPathUtilities.IsFileExistsAtPath(lResDocumentPath))
					{
						mHasLoadIssue = false;
					}

				}
			}

			// Managers read "profile_data" in a fixed order, each in its own try block, so one
			// failing manager is reported without skipping the rest; the yields between steps
			// spread the work over frames.
			if (isDocumentExist && !mIsUserStateLoaded && !mHasLoadIssue) {
				
				try{
					SCTutorialManager.Instance ().LoadTutorialsInfoFromJSONObject (profileData);
				}catch(Exception e){
					HandleProfileLoadException(e);
				}
			
				yield return new WaitForSeconds(durInSec);		
				
				try{
					// The return value replaces mHasLoadIssue, so a true result from
					// LoadGameObjectsFromJSONObject sends the coroutine into the cleanup path at
					// the end.
					mHasLoadIssue = SCGameObjectManager.Instance.LoadGameObjectsFromJSONObject (profileData);
				}catch(Exception e){
					HandleProfileLoadException(e);
				}
				
				yield return new WaitForSeconds(durInSec);
				
				GC.Collect ();
				
				try{
					SCRestaurentManager.Instance.LoadSavedTablesInfo (profileData);
				}catch(Exception e){
					HandleProfileLoadException(e);
				}
				
				yield return new WaitForSeconds(durInSec);

				try{
					SCOrderManager.Instance.LoadSavedOrdersInfo (profileData);
				}catch(Exception e){
					HandleProfileLoadException(e);
				}

				yield return new WaitForSeconds(durInSec);
				
				try{
					SCGameStateManager.Instance.LoadStates (profileData);
				}catch(Exception e){
					HandleProfileLoadException(e);
				}
				
				yield return new WaitForSeconds(durInSec);

				try{
					SCUserDetailsManager.Instance.LoadSavedScoreInfo (profileData);
				}catch(Exception e){
					HandleProfileLoadException(e);
				}

				yield return new WaitForSeconds(durInSec);					
								
				try{
					SCBotInfoManager.Instance.LoadSavedBotInfo (profileData);
				}catch(Exception e){
					HandleProfileLoadException(e);
				}
				
				yield return new WaitForSeconds(durInSec);	
				
				try{
					SCLocalNotificationManager.Instance.LoadSavedLocalNotificationsState (profileData);
				}catch(Exception e){
					HandleProfileLoadException(e);
				}		

				yield return new WaitForSeconds(durInSec);

				GC.Collect ();
				
				try{
					SCChefStoreManager.Instance.LoadSavedChefStoreInfo (profileData);
				}catch(Exception e){
					HandleProfileLoadException(e);
				}					

				yield return new WaitForSeconds(durInSec);

				try{
					SCOrderNowManager.Instance.LoadSavedOrderNowDetails (profileData);
				}catch(Exception e){
					HandleProfileLoadException(e);
				}
				
				yield return new WaitForSeconds(durInSec);
				
				try{
					SCHelpRequestManager.Instance.LoadSavedHelpRequestInfo (profileData);
				}catch(Exception e){
					HandleProfileLoadException(e);
				}
				
				yield return new WaitForSeconds(durInSec);
				try{
					SCCateringOrderManager.Instance.LoadSavedCateringOrderDetails (profileData);
				}catch(Exception e){
					HandleProfileLoadException(e);
				}
				
				yield return new WaitForSeconds(durInSec);

				try{
					SCSpecialEventGoalManager.Instance.LoadSavedSpecialEventGoalDetails (profileData);
					SCDailyChallengeGoalManager.Instance.LoadSavedDailyChallengeGoalDetails (profileData);
					SCDailyCalendarEventManager.Instance.LoadSavedDailyCalendarEventDetails (profileData);
					SCRevChefChallengeEventManager.Instance().LoadSavedChefChallengeEvent(profileData);
					// Community events, academy, workshop and the SCTelraRaManager state load only
					// in the own scene; the other managers in this block load in any scene.
					if(SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf){
						SCCommunityEventManager.Instance().LoadFromJson(profileData);
					}

					if(SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf){
						SCAcademyManager.Instance().LoadFromJsonServer(profileData);
						SCAcademyOfferManager.Instance.LoadFromJson(profileData);
						SCWorkshopManager.Instance().LoadFromJsonServer(profileData);
						SCWorkshopOfferManager.Instance.LoadFromJson(profileData);
						SCTelraRaManager.Instance().LoadFromJsonServer(profileData);
					}
                    SCNewsLetterManager.Instance.LoadSavedNewsLetterInfo(profileData); 
				}catch(Exception e){
					HandleProfileLoadException(e);
				}

				yield return new WaitForSeconds(durInSec);
				SCInappPurchaseManager.Instance.LoadPurchseLog(profileData);

				try{
					// Server score details are applied after LoadSavedScoreInfo, and the string is
					// then emptied so the same details are not applied twice.
					if (!string.IsNullOrEmpty(mServerUserDetails)) {
						document = (Dictionary<string, object>)SCUtilities.Deserialize (mServerUserDetails);
						if (document!=null)
							SCUserDetailsManager.Instance.LoadServerScoreInfo (document);
						
						mServerUserDetails = string.Empty;
					}
				}catch(Exception e){
					HandleProfileLoadException(e);
				}
				
				yield return new WaitForSeconds(durInSec);
				
				try{
					// A visited restaurant loads that game's chef store and fetches its items for
					// sale. The own restaurant uses items cached from the fetch when there are
					// any, or else fetches them, and then loads the default food truck items with
					// the display count.
					if (!SCGameVariablesConfigManager.Instance ().IsChefStoreDisabled ()) {
						if (!string.IsNullOrEmpty (mFriendGameId) && mFriendGameId.Length > 0) {
							SCChefStoreManager.Instance.LoadChefStoreInfo (mFriendGameId);
							SCChefStoreManager.Instance.FetchAllItemsKeptForSale (null);
						} else {
							if (!string.IsNullOrEmpty (mChefStoreItems) && mChefStoreItems.Length > 0) {
								SCChefStoreManager.Instance.LoadChefStoreInfoFrom (mChefStoreItems);
							} else {
								SCChefStoreManager.Instance.FetchAllItemsKeptForSale (null);
							}
							
							SCFoodTruckManager.Instance.LoadFoodTruckDefaultItemsFrom (mDefaultFoodTruckItems, mFoodTruckItemDispalyCount);
						}
					}
				}catch(Exception e){
					HandleProfileLoadException(e);
				}

				GC.Collect ();
				
				try{
					SCRestaurentManager.Instance.CheckAndUnlockApplianceSlots ();
				}catch(Exception e){
					HandleProfileLoadException(e);
				}
				
				yield return new WaitForSeconds(durInSec);
				
				try{
					SCGameObjectManager.Instance.GetTileMapScene ().UpdateOrderWheelOnTerrain ();
				}catch(Exception e){
					HandleProfileLoadException(e);
				}
				
				yield return new WaitForSeconds(durInSec);
				
				try{
					if (SCUserSceneManager.Instance ().GetCurrentUserScene () == SCUserSceneTag.eSCUserSceneSelf) {
						SCGameStateManager.Instance.CheckForUnlockedRecipes ();
					} else {
						SCRestaurentManager.Instance.SetAppliancesAsWorking ();
					}
				}catch(Exception e){
					HandleProfileLoadException(e);
				}
				
				yield return new WaitForSeconds(durInSec);
				
				// The update alert needs a stored version that differs from the current one and a
				// positive value under the first of three reward keys that exists. For example,
				// stored "1.2", current "1.3" and a value of 50 show the formatted message with
				// 50.
				int dataVer = 0;
				bool needToAskUpdate = false;

				if(PlayerPrefs.HasKey("f_update_asked_ver")){
					string saveVer = PlayerPrefs.GetString("f_update_asked_ver");
					string currVer = SCUtilities.GetAndroidAPKAppVersion();
					if(!saveVer.Equals(currVer)){
						needToAskUpdate = true;
					}
				}

				if(PlayerPrefs.HasKey("ysthd")){
					dataVer = PlayerPrefs.GetInt("ysthd");
				}
				else if(PlayerPrefs.HasKey("ytsnd")){
					dataVer = PlayerPrefs.GetInt("ytsnd");
				}
				else if(PlayerPrefs.HasKey("jhsdf")){
					dataVer = PlayerPrefs.GetInt("jhsdf");
				}
				
				if(dataVer > 0 && needToAskUpdate == true && !mHasLoadIssue){
					string lAlertTitle = CLocalizationManager.Instance().GetLocalizedStringForKey("SC_UPDATE_MSG");
					
					string errorMsg = lAlertTitle;
					lAlertTitle = CUtilities.CStringWithFormat(errorMsg, dataVer);
					SCUtilities.ShowAlertDialogForString("SC_UPDATE_TITLE", lAlertTitle, 122, "OK");
				}

				// The loaded flag becomes true only here, after every manager step has run.
				mIsParallelLoadingStarted = false;
				mIsUserStateLoaded = true;
				
				GC.Collect ();
			}
			
			// Load delayed render elements
			yield return new WaitForSeconds(durInSec);
			
			if(document != null){
				document.Clear ();
				document = null;
			}
			
			// Delayed object details load only on retina devices and only when loading had no
			// issue.
			if(!mHasLoadIssue && SCDeviceManager.Instance.IsRetina())
			{
				mUserStateDleayedLoadingRoutine = SCGameObjectManager.Instance.DelayedLoadDetails ();
				CCoroutineCreator.Instance().MakeCoroutine (mUserStateDleayedLoadingRoutine);
			}
			
			// For a fresh game the timers start at 5 and 25 seconds, so the first saves come
			// sooner; with a local interval of 30, the first local save follows 25 seconds later.
			if( mIsFreshGamePlay && !mHasLoadIssue)
			{
				SCUserDetailsManager.Instance.SetShowChartboostAds(true);
				
				SaveInitialValues();
				
				mAutoSaveTime = 5.0f;
				mAutoSaveToServerTime = 25.0f;
				
				mNeedImmediateSave = false;
				SCGameTimeManager.Instance().SetUseAndLoadServerGame(true);
			}
			
			// After a failed load the profile file is deleted so the next attempt does not read it
			// again; the flags show "not loaded, nothing pending to save" and the load scene is
			// shown.
			if(mHasLoadIssue)
			{
				mainScene.ShowLoadScene();
				mIsUserStateLoaded = false;
				mIsUserStateSaved = true;
				mHasLoadIssue = false;

				try{
					string lResDocumentPath = CPathUtilities.GetApplicationDocumentsDirectory() + SC_PROFILE_PATH;
					
					if (CPathUtilities.IsFileExistsAtPath (lResDocumentPath) == true)
						File.Delete(lResDocumentPath);		
				}
				catch(System.Exception){					
					
				}
			}
			else
			{
				mNeedsToPerformUserStatePostLoadingOperation = true;
			}
				
			mUserStateLoadingRoutine = null;

			yield return null;
		}
		
		
		/// <summary>
		/// Only the first of the three reward keys found is credited, as cash, coins or goodies,
		/// and its key is deleted. Deleting a reward key or the "f_update_asked_ver" key triggers a
		/// save, which goes through the usual server rules.
		/// </summary>
		public void AddRewardValues()
		{
			bool saveRewardToServer = false;
			
			if(PlayerPrefs.HasKey ("ysthd")){
				int reward = PlayerPrefs.GetInt("ysthd");
				SCUserDetailsManager.Instance.AddToCashCount(reward, true,  false);
				PlayerPrefs.DeleteKey ("ysthd");
				saveRewardToServer = true;
				SCEventManager.Instance.SendCashSourcesByLevel(9, reward);
			}
			else if(PlayerPrefs.HasKey ("ytsnd")){
				int reward = PlayerPrefs.GetInt("ytsnd");
				SCUserDetailsManager.Instance.AddToCoinsCount(reward, true, false);
				PlayerPrefs.DeleteKey ("ytsnd");
				saveRewardToServer = true;
			}
			else if(PlayerPrefs.HasKey ("jhsdf")){
				int reward = PlayerPrefs.GetInt("jhsdf");
				SCUserDetailsManager.Instance.AddToPurchasedGoodies(reward, true);
				PlayerPrefs.DeleteKey ("jhsdf");
				saveRewardToServer = true;
			}
			
			if(PlayerPrefs.HasKey ("f_update_asked_ver")){
				PlayerPrefs.DeleteKey ("f_update_asked_ver");
				saveRewardToServer = true;
			}

			if(saveRewardToServer){
				SaveUserStateForPlayer(false, false);
			}
		}
		
		/// <summary>
		/// Compares the stored version with the running one and stores the running one when they
		/// differ, so only the first call after a change returns true. A missing key reads as an
		/// empty string and counts as a change.
		/// </summary>
		public bool IsJustUpdatedAppAPK(){
			bool retVal = false;

			string currVer = PlayerPrefs.GetString("curr_user_versn");
			string lNewappVer = SCUtilities.GetAndroidAPKAppVersion();
			
			if (currVer.Equals (lNewappVer) == false)
			{
				retVal = true;				
				UpdateAndroidAPKAppVersion(lNewappVer);
			}

			return retVal;
		}

		public void UpdateAndroidAPKAppVersion(string curVer){			
			PlayerPrefs.SetString("curr_user_versn", curVer);
		}
		
		public void SaveInitialValues () {
			SCUserDetailsManager.Instance.SetIsRedesignCoinsCredited(true);
			SCUserDetailsManager.Instance.SetGameStartTime(SCGameTimeManager.Instance().GetCurrentTime());
		}
		
		public void ChooseProfile()
		{
			mAskedForProfile = true;
			UserStateFetchComplete();
		}
		
		/*
		 * Server communication methods
		 */
		public void RequestForUserState(object inObj) {
			int lNeedAskProfile=Convert.ToInt32(inObj);
			mIsUserStateLoaded = false;
			mIsUserStateFetched = false;
			
			mIsFreshGamePlay = false;
			
			mNeedsToPerformUserStatePostLoadingOperation = false;
			
			Dictionary <string, object> searchCriteriaKeys = new Dictionary<string, object> ();
			
			if(lNeedAskProfile>0){
				if(lNeedAskProfile==1 && mUserGameState.Length > 0) {
					mChefStoreItems = string.Empty;
					UserStateFetchComplete();
					return;
				}
				
				searchCriteriaKeys.Add ("need_profile", lNeedAskProfile);
			}
			else if (mUserGameState.Length > 0)
			{
				mChefStoreItems = string.Empty;
				UserStateFetchComplete();
				return;
			}
			
			// Emptied before posting so only the response can fill the state again.
			mUserGameState = string.Empty;
			
			SCNetworkInterface.Instance().PostRequest (searchCriteriaKeys,
			                                           SC_MESSAGE_TYPE.SCM_COMPRESSED_GET_GAME,
			                                           this,
			                                           UserStateRequestDidStart,
			                                           UserStateRequestDidComplete,
			                                           UserStateRequestDidFail, true);
		}
		
		/// <summary>
		/// An empty or non-string argument keeps the previous mRequestUserID, which lets a retry
		/// ask for the same user. Known friends are requested by "friend_id", all others by
		/// "unique_id".
		/// </summary>
		public void RequestForFriendState(object inObj) {
			
			string lUniqueId = inObj as string;
			
			mIsUserStateLoaded = false;

			mIsFreshGamePlay = false;

			mNeedsToPerformUserStatePostLoadingOperation = false;
			
			if (!string.IsNullOrEmpty(lUniqueId)) {
				mRequestUserID = lUniqueId;
			}
			
			Dictionary <string, object> searchCriteriaKeys = new Dictionary<string, object> ();
			
			
			if (SCFriendInfoManager.Instance.CheckIsFriendForId (mRequestUserID) == true) {
				searchCriteriaKeys.Add ("friend_id", mRequestUserID);
			} else {
				searchCriteriaKeys.Add ("unique_id", mRequestUserID);
			}
			
			SCNetworkInterface.Instance ().PostRequest (searchCriteriaKeys,
			                                            SC_MESSAGE_TYPE.SCM_FRIEND_GAME,
			                                            this,
			                                            UserStateRequestDidStart,
			                                            UserStateRequestDidComplete,
			                                            UserStateRequestForFriendDidFail, true);
		}
		
		/// <summary>
		/// Uses the same compressed get message as the own profile, keyed by "gc_id"; failures
		/// retry through UserStateRequestForGCDidFail.
		/// </summary>
		public void RequestForUserGameCenterState(object inObj) {
			string lUniqueId = inObj as string;
			mIsUserStateLoaded = false;
			
			mIsFreshGamePlay = false;
			
			mNeedsToPerformUserStatePostLoadingOperation = false;
			
			if (!string.IsNullOrEmpty(lUniqueId)) {
				mRequestUserID = lUniqueId;
			}
			
			Dictionary <string, object> searchCriteriaKeys = new Dictionary<string, object> ();
			searchCriteriaKeys.Add ("gc_id", mRequestUserID);
			SCNetworkInterface.Instance ().PostRequest (searchCriteriaKeys,
			                                            SC_MESSAGE_TYPE.SCM_COMPRESSED_GET_GAME,
			                                            this,
			                                            UserStateRequestDidStart,
			                                            UserStateRequestDidComplete,
			                                            UserStateRequestForGCDidFail, true);
		}

		
		/// <summary>
		/// The own scene uses the stored UID; otherwise the first non-empty of random chef id,
		/// friend game id and chef id is returned, or an empty string.
		/// </summary>
		public string GetGameId () {
			
			string lGameId = string.Empty;

			if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf) {
				lGameId = SCUIDManager.Instance.GetUIDFromStore();
			}
			else if (mRandomChefId.Length > 0) {
				lGameId = mRandomChefId;
			}
			else if (mFriendGameId.Length > 0) {
				lGameId = mFriendGameId;
			}	
			else if (mChefId.Length > 0) {
				lGameId = mChefId;
			}
			
			return lGameId;
		}
		
		/// <summary>
		/// Credits are zeroed before asking. With isCredited, the request carries credited = 1 and
		/// the time manager's server-credit flag is cleared, which also removes that trigger for a
		/// server save.
		/// </summary>
		public void CommunicateForServerCreditFromSupport(bool isCredited = false) {
			
			Dictionary<string, object> searchCriteriaKeys = new Dictionary<string, object>();
			mServerCreditCash = 0;
			mServerCreditCoins = 0;
			mServerCreditGoodies = 0;
			mServerCreditStandardChefHats = 0;
			mServerCreditPremiumChefHats = 0;
			mServerCreditVIPPoints = 0;
			mServerCreditVIPTime = 0;
			mServerCreditChefChallengeKey = 0;
			
			if(isCredited){
				int lCrFlag = 1;
				searchCriteriaKeys.Add("credited", lCrFlag);

				SCGameTimeManager.Instance ().SetHasServerCredit (false);
			}
			
			SCNetworkInterface.Instance ().PostRequest (searchCriteriaKeys,
			                                            SC_MESSAGE_TYPE.SCM_USER_CREDIT_INFO,
			                                            this,
			                                            null,
			                                            CommunicateForServerCreditFromSupportRequestDidComplete,
			                                            null,
			                                            true);
		}
		
		public void CommunicateForServerServerGameLoaded() {

			Dictionary<string, object> searchCriteriaKeys = new Dictionary<string, object>();

			SCNetworkInterface.Instance ().PostRequest (searchCriteriaKeys,
			                                            SC_MESSAGE_TYPE.SCM_GAME_LAODED_FROM_SERVER,
			                                            this,
			                                            null,
			                                            CommunicateForServerGameLoadRequestDidComplete,
			                                            null,
			                                            true);
		}
		
		
		/// <summary>
		/// Speed-up food truck items are fetched again, the random chef id is cleared and chef
		/// store update selectors are removed before going home; ReturnedFromOthersProfileVisit
		/// clears the flag afterwards.
		/// </summary>
		public void ReturnFromOthersProfileVisit() {
			
			if (SCFoodTruckManager.Instance.IsSpeedUpActivated () == true) {
				SCFoodTruckManager.Instance.FetchAllItemsFromServer ();
			}
			
			mIsFromOthersRestaurent = true;
			ResetRandomChefId ();
			
			SCChefStoreManager.Instance.RemoveAllUpdateSelectors ();
		}
		
		public void ReturnedFromOthersProfileVisit() {
			mIsFromOthersRestaurent = false;
		}
		
		public void ResetRandomChefId () {
			mRandomChefId = string.Empty;
		}
		
		/// <summary>
		/// Clearing mFriendGameId makes the coroutine load the own chef store and food truck items
		/// instead of a friend's.
		/// </summary>
		public void UserStateFetchComplete() {
			mIsUserStateFetched = true;
			mFriendGameId = string.Empty;
			SCGameObjectManager.Instance.GetTileMapScene ().GameUserStateFetchCompleted ();
		}
		
		/// <summary>
		/// The random chef counts as a friend only when its id is in mSocialFriendIdList, so
		/// GetAllSocialFriendList should run first.
		/// </summary>
		public void FriendStateFetchComplete() {
			
			mIsUserStateFetched = true;

			if(mRandomChefId != string.Empty){
				bool lIsFriend = CheckFollowerOrFriendExistForId(mRandomChefId);
				
				if(lIsFriend){
					mRandomChefAlreadyFriend = true;
				}
				else{
					mRandomChefAlreadyFriend = false;
				}
			}
			else{
				mRandomChefAlreadyFriend = false;
			}
			SCGameObjectManager.Instance.GetTileMapScene ().GameUserFriendStateFetchCompleted ();
		}
		
		public void GetAllSocialFriendList() {
			List<string> lSocialFriendIdList = SCFriendInfoManager.Instance.GetAllSocialFriendIdList ();
			mSocialFriendIdList.Clear();
			mSocialFriendIdList.AddRange (lSocialFriendIdList);
		}
		
		public bool CheckFollowerOrFriendExistForId(string inId) {
			bool retVal = false;
			
			foreach (string lId in mSocialFriendIdList) {
				if (lId == inId) {
					retVal = true;
					break;
				}
			}
			
			return retVal;
		}
		
		/// <summary>
		/// Keys are applied in order, so "profile_data" overrides "game_data" when both exist.
		/// Base64 padding adds (4 - length % 4) % 4 '=' signs; for example, length 10 gets two and
		/// length 12 none.
		/// </summary>
		public void LoadUserState (Dictionary<string, object> inUserData) {
			
			if (inUserData.ContainsKey ("game_data")) {
				string encodedData = inUserData ["game_data"] as string;
				
				string lDecodedStr = SCUtilities.GetURLDecode (encodedData);
				lDecodedStr += new string ('=', (4 - lDecodedStr.Length % 4) % 4);
				byte[] rawdata = Convert.FromBase64String (lDecodedStr);
				
				string decodedData;
				SCUtilities.GzipInflate (rawdata, out decodedData);
				mUserGameState = string.Empty;
				mUserGameState = decodedData;
				mFriendGameId = string.Empty;
			}
			
			if (inUserData.ContainsKey ("profile_data")) {
				Dictionary <string, object> lLoadUserData = inUserData ["profile_data"] as Dictionary <string, object>;
				string lSaveDataStr = SCUtilities.Serialize (new Dictionary<string, object> () {{ "profile_data", lLoadUserData }
				});
				mUserGameState = lSaveDataStr;
				mFriendGameId = string.Empty;
			}
			
			if (inUserData.ContainsKey ("chef_store_items")) {
				List<object> lChefStrItems = inUserData ["chef_store_items"] as List<object>;
				string lChefStrItemsStr = SCUtilities.Serialize (new Dictionary<string, object> () {{ "items", lChefStrItems }
				});
				
				mChefStoreItems = lChefStrItemsStr;
			}
			
			if (inUserData.ContainsKey ("foodtruck_items")) {
				Dictionary<string, object> lFoodTruckItems = inUserData ["foodtruck_items"] as Dictionary<string, object>;
				string lFoodTruckItemsStr = SCUtilities.Serialize (new Dictionary<string, object> () {{ "items", lFoodTruckItems }
				});
				
				mDefaultFoodTruckItems = lFoodTruckItemsStr;
			}
			
			// The count defaults to 16 and is replaced only when the response carries
			// "foodtruck_items_count".
			mFoodTruckItemDispalyCount = 16;
			if (inUserData.ContainsKey ("foodtruck_items_count")) {
				mFoodTruckItemDispalyCount = Convert.ToInt32(inUserData ["foodtruck_items_count"]);
			}
			
			mServerUserDetails = string.Empty;
			
			if (inUserData.ContainsKey ("server_u_details")) {
				Dictionary<string, object> lServerUserDetails = inUserData ["server_u_details"] as Dictionary <string, object>;
				string lServerUserDetailsStr = SCUtilities.Serialize (new Dictionary<string, object> () {{ "server_u_details", lServerUserDetails }
				});
				mServerUserDetails = lServerUserDetailsStr;
			}
			
			//New User			
			if (inUserData.ContainsKey ("new_user")) {
				// A new user triggers ChooseProfile the first time and UserStateFetchComplete on
				// later responses; both end in UserStateFetchComplete.
				mIsFreshGamePlay = true;
				
				if (!mAskedForProfile)
					ChooseProfile();
				else
					UserStateFetchComplete();
			}
			else
			{
				UserStateFetchComplete();
			}
		}
		
		/// <summary>
		/// Handles every fetch and save response and dispatches on "message_type": plain and
		/// compressed own-game fetches, friend fetches, and the three save types. Any response
		/// clears mRequestUserID first.
		/// </summary>
		public void UserStateRequestDidComplete (object inObject) {
			
			Dictionary <string, object> responseData = inObject as Dictionary <string, object>;
			
			mRequestUserID = string.Empty;
			if (responseData != null && responseData.ContainsKey ("message_type")) {
				int lMessageType = 0;
				lMessageType = Convert.ToInt32 (responseData ["message_type"]);
				
				if (lMessageType == (int)SC_MESSAGE_TYPE.SCM_GET_GAME) {
					if (responseData.ContainsKey ("message_data")) {
						
						Dictionary <string, object> lLoadData = responseData ["message_data"] as Dictionary <string, object>;
						
						if (lLoadData.ContainsKey ("profile_data")) {
							Dictionary <string, object> lLoadUserData = lLoadData ["profile_data"] as Dictionary <string, object>;
							string lSaveDataStr = SCUtilities.Serialize (new Dictionary<string, object> () {{ "profile_data", lLoadUserData }
							});
							mUserGameState = lSaveDataStr;
							mFriendGameId = string.Empty;
						}

						if (lLoadData.ContainsKey ("chef_store_items")) {
							Dictionary <string, object> lChefStrItems = lLoadData ["chef_store_items"] as Dictionary <string, object>;
							string lChefStrItemsStr = SCUtilities.Serialize (new Dictionary<string, object> () {{ "items", lChefStrItems }
							});
							
							mChefStoreItems = lChefStrItemsStr;
						}
						
						if (lLoadData.ContainsKey ("foodtruck_items")) {
							Dictionary<string, object> lFoodTruckItems = lLoadData ["foodtruck_items"] as Dictionary<string, object>;
							string lFoodTruckItemsStr = SCUtilities.Serialize (new Dictionary<string, object> () {{ "items", lFoodTruckItems }
							});
							
							mDefaultFoodTruckItems = lFoodTruckItemsStr;
						}
						
						if (lLoadData.ContainsKey ("foodtruck_items_count")) {
							mFoodTruckItemDispalyCount = Convert.ToInt32(lLoadData ["foodtruck_items_count"]);
						} else {
							mFoodTruckItemDispalyCount = 16;
						}
						
						
						mServerUserDetails = string.Empty;
						
						if (lLoadData.ContainsKey ("server_u_details")) {
							Dictionary<string, object> lServerUserDetails = lLoadData ["server_u_details"] as Dictionary <string, object>;
							string lServerUserDetailsStr = SCUtilities.Serialize (new Dictionary<string, object> () {{ "server_u_details", lServerUserDetails }
							});
							mServerUserDetails = lServerUserDetailsStr;
						}
						//New User							
						if (lLoadData.ContainsKey ("new_user")) {
							mIsFreshGamePlay = true;
							
							if (!mAskedForProfile)
								ChooseProfile();
							else
								UserStateFetchComplete();
						}
						else
						{
							UserStateFetchComplete();
						}

					}
				}

				else if (lMessageType == (int)SC_MESSAGE_TYPE.SCM_COMPRESSED_GET_GAME) {
					if (responseData.ContainsKey ("message_data")) {
						Dictionary <string, object> lLoadData = responseData ["message_data"] as Dictionary <string, object>;										
						LoadUserState(lLoadData);
					}
				} 
				
				else if (lMessageType == (int)SC_MESSAGE_TYPE.SCM_FRIEND_GAME) {
					if (responseData.ContainsKey ("message_data")) {
						
						Dictionary <string, object> lLoadData = responseData ["message_data"] as Dictionary <string, object>;
						// Status defaults to failed when the response has no "status", so only an
						// explicit success loads the friend.
						int lStatus = (int)SC_MESSAGE_STATUS.SC_STATUS_FAILED;
						
						mFriendGameId = string.Empty;

						if(lLoadData.ContainsKey ("status")){
							lStatus = Convert.ToInt32 (lLoadData["status"]);
						}
						
						if (lLoadData.ContainsKey ("user_id")) {
							mFriendGameId = lLoadData ["user_id"] as string;
						}
						
						
						if (lStatus == (int)SC_MESSAGE_STATUS.SC_STATUS_SUCCESS) {
							
							// FriendStateFetchComplete runs once for each of "profile_data" and
							// "game_data" present; when both are there, the decoded "game_data" is
							// what remains in mFriendGameState.
							if (lLoadData.ContainsKey ("profile_data")) {
								Dictionary <string, object> lLoadUserData = lLoadData ["profile_data"] as Dictionary <string, object>;
								string lSaveDataStr = SCUtilities.Serialize (new Dictionary<string, object> () {{ "profile_data", lLoadUserData }
								});
								mFriendGameState = lSaveDataStr;
								
								FriendStateFetchComplete();
								mChefStoreItems = string.Empty;
							}
							
							mServerUserDetails = string.Empty;
							
							if (lLoadData.ContainsKey ("server_u_details")) {
								Dictionary<string, object> lServerUserDetails = lLoadData ["server_u_details"] as Dictionary <string, object>;
								string lServerUserDetailsStr = SCUtilities.Serialize (new Dictionary<string, object> () {{ "server_u_details", lServerUserDetails }
								});
								mServerUserDetails = lServerUserDetailsStr;
							}
							
							if (lLoadData.ContainsKey ("game_data"))
							{
								string encodedData = lLoadData["game_data"] as string;
								string lDecodedStr = SCUtilities.GetURLDecode (encodedData);
								lDecodedStr += new string ('=', (4 - lDecodedStr.Length % 4) % 4);
								byte[] rawdata = Convert.FromBase64String (lDecodedStr);
																					
								string decodedData;
								SCUtilities.GzipInflate (rawdata, out decodedData);
								mFriendGameState = decodedData;
																						
								FriendStateFetchComplete();
								mChefStoreItems = string.Empty;
							}
														
						}
						else if(lStatus == (int) SC_MESSAGE_STATUS.SC_STATUS_FAILED) {
							// A failed visit only shows an alert; mFriendGameState is left as it
							// was.
							string lErrMsg = CLocalizationManager.Instance().GetLocalizedStringForKey("SC_VISIT_FAIL_MSG");
							SCUtilities.ShowAlertDialogForString ("SC_VISIT_FAIL", lErrMsg, 201, "OK");
							
						}
					}
				}


				else if (lMessageType == (int)SC_MESSAGE_TYPE.SCM_COMPRESSED_SAVE_GAME ||
				         lMessageType == (int)SC_MESSAGE_TYPE.SCM_SAVE_GAME_MERGE ||
				         lMessageType == (int)SC_MESSAGE_TYPE.SCM_SAVE_GAME ) {
					if (responseData.ContainsKey ("message_data")) {
						
						Dictionary <string, object> lLoadData = responseData ["message_data"] as Dictionary <string, object>;
						
						// The last update time comes from the server's "updated_time" when
						// present, else from the local current time.
						double lCurTime = SCGameTimeManager.Instance().GetCurrentTime();
						if(lLoadData.ContainsKey("updated_time")){
							mLastUpdateTime = Convert.ToDouble(lLoadData ["updated_time"]);
						}
						else{
							mLastUpdateTime = lCurTime;
						}
						
						int lStatus = (int)SC_MESSAGE_STATUS.SC_STATUS_FAILED;

						if(lLoadData.ContainsKey ("status")){
							lStatus = Convert.ToInt32 (lLoadData["status"]);
						}
						else{
							lStatus = (int)SC_MESSAGE_STATUS.SC_STATUS_FAILED;
						}

						double lToken = 0;
						
						if (lLoadData.ContainsKey ("token")) {
							lToken = Convert.ToDouble (lLoadData ["token"]);
						}
						else{
							lToken = 0;	
						}

						// On success the save counts as done, the own-scene managers are told
						// which token reached the server and local-save mode is switched off. Any
						// other status leaves mIsUserStateSaved false.
						if (lStatus == (int)SC_MESSAGE_STATUS.SC_STATUS_SUCCESS) {
							mIsUserStateSaved = true;
							if (SCUserSceneManager.Instance().GetCurrentUserScene () == SCUserSceneTag.eSCUserSceneSelf)  {

								SCTutorialManager.Instance().UpdatedToServer (lToken);
								SCTerrainUnlockManager.Instance.UpdatedToServer (lToken);
								SCRestaurentManager.Instance.UpdatedToServer (lToken);
								SCGameStateManager.Instance.UpdatedToServer (lToken);
								SCOrderManager.Instance.UpdatedToServer (lToken);
								SCUserDetailsManager.Instance.UpdatedToServer (lToken);
								SCBotInfoManager.Instance.UpdatedToServer (lToken);
								SCLocalNotificationManager.Instance.UpdatedToServer (lToken);
								SCHelpRequestManager.Instance.UpdatedToServer(lToken);
								SCChefStoreManager.Instance.UpdatedToServer(lToken);								
								
								SCGameTimeManager.Instance ().SetShouldTryLocalSave (false);
							}
							
							// Pending support credits are acknowledged with credited = 1 only
							// after the client has marked them as applied through
							// SetServerValuesCredited.
							if((this.mServerCreditCash > 0 || this.mServerCreditCoins > 0 || this.mServerCreditGoodies > 0 || this.mServerCreditStandardChefHats > 0
							    || this.mServerCreditPremiumChefHats > 0 || this.mServerCreditVIPPoints > 0 || this.mServerCreditVIPTime > 0 || this.mServerCreditChefChallengeKey > 0)) {
								if(mIsServerValuesCredited){
									CommunicateForServerCreditFromSupport(true);
								}
							}
							
							// When this session uses the server game, the server is told the game
							// was loaded, and its reply clears the server-game and local-save
							// modes.
							if (SCGameTimeManager.Instance ().ShouldUseServerGame ()) {
								CommunicateForServerServerGameLoaded ();
							}
						}
					}
				}
			}
		}
		

		
		/// <summary>
		/// Each credit key missing from the response reads as zero. If any credit is positive and
		/// the dialog has not been shown and nothing was credited yet, the dialog is scheduled for
		/// half a second later; the credited flag is then reset.
		/// </summary>
		public void CommunicateForServerCreditFromSupportRequestDidComplete (object obj) {
			Dictionary <string, object> responseData = obj as Dictionary <string, object>;
			
			if (responseData.ContainsKey ("message_type")) {
				int lMessageType = 0;
				lMessageType = Convert.ToInt32 (responseData ["message_type"]);
				
				if (lMessageType == (int)SC_MESSAGE_TYPE.SCM_USER_CREDIT_INFO) {
					if (responseData.ContainsKey ("message_data")) {
						
						Dictionary <string, object> lUserData = responseData ["message_data"] as Dictionary <string, object>;
						
						if (lUserData.ContainsKey ("cash")) {
							mServerCreditCash = Convert.ToInt32(lUserData ["cash"]);
						}
						else
						{
							this.mServerCreditCash = 0;
						}
						
						if (lUserData.ContainsKey ("coins")) {
							this.mServerCreditCoins = Convert.ToInt32(lUserData ["coins"]);
						}
						else
						{
							this.mServerCreditCoins = 0;
						}
						
						if (lUserData.ContainsKey ("goodies")) {
							this.mServerCreditGoodies = Convert.ToInt32(lUserData ["goodies"]);
						}
						else
						{
							this.mServerCreditGoodies = 0;
						}
						
						if (lUserData.ContainsKey ("chef_hat_std")) {
							this.mServerCreditStandardChefHats = Convert.ToInt32(lUserData ["chef_hat_std"]);
						}
						else
						{
							this.mServerCreditStandardChefHats = 0;
						}
						
						if (lUserData.ContainsKey ("chef_hat_pre")) {
							this.mServerCreditPremiumChefHats = Convert.ToInt32(lUserData ["chef_hat_pre"]);
						}
						else
						{
							this.mServerCreditPremiumChefHats = 0;
						}
						
						if (lUserData.ContainsKey ("vip_pts")) {
							this.mServerCreditVIPPoints = Convert.ToInt32(lUserData ["vip_pts"]);
						}
						else
						{
							this.mServerCreditVIPPoints = 0;
						}
						
						if (lUserData.ContainsKey ("vip_tim")) {
							this.mServerCreditVIPTime = Convert.ToInt32(lUserData ["vip_tim"]);
						}
						else
						{
							this.mServerCreditVIPTime = 0;
						}
						
						if (lUserData.ContainsKey ("chf_chal_key")) {
							this.mServerCreditChefChallengeKey = Convert.ToInt32(lUserData ["chf_chal_key"]);
						}
						else
						{
							this.mServerCreditChefChallengeKey = 0;
						}
						
						
						if((this.mServerCreditCash > 0 || this.mServerCreditCoins > 0 || this.mServerCreditGoodies > 0 || this.mServerCreditStandardChefHats > 0
						    || this.mServerCreditPremiumChefHats > 0 || this.mServerCreditVIPPoints > 0 || this.mServerCreditVIPTime > 0 || this.mServerCreditChefChallengeKey > 0)) {
							
							if(!mIsServerCreditDialogDisplayed && !mIsServerValuesCredited)
							{
								CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowSupportCreditDialog, SCUserInterfaceManager.Instance().GetUserInterfaceScene(), 0.5f);
							}
						}
						
						mIsServerValuesCredited = false;
						
					}
				}
			}
			
		}
		
		public void CommunicateForServerGameLoadRequestDidComplete (object obj) {
			Dictionary <string, object> responseData = obj as Dictionary <string, object>;
			
			if (responseData.ContainsKey ("message_type")) {
				int lMessageType = 0;
				lMessageType = Convert.ToInt32 (responseData ["message_type"]);
				
				if (lMessageType == (int)SC_MESSAGE_TYPE.SCM_GAME_LAODED_FROM_SERVER) {
					if (responseData.ContainsKey ("message_data")) {
						SCGameTimeManager.Instance ().SetUseAndLoadServerGame (false);
						SCGameTimeManager.Instance ().SetShouldTryLocalSave (false);
					}
				}
			}
		}
		
		/// <summary>
		/// Returns true when the caller should retry quietly. Offline, every failure shows the
		/// no-internet alert. Online, the first failure returns true and the second shows the
		/// no-response alert; each alert resets the count and returns false.
		/// </summary>
		private bool CheckAndShowAlert()
		{
			bool lRet = true;
			mNumTries ++;
			if( mNumTries > 0 && !SCNetworkInterface.Instance().IsConnectedToNetwork() ){
				SCUtilities.ShowAlertDialogForString ("NO_INTERNET_TITLE", CLocalizationManager.Instance().GetLocalizedStringForKey ("NO_INTERNET_DESC"), 128, "TRY_AGAIN");
				mNumTries = 0;
				lRet = false;
			}
			else if( mNumTries > 1 && SCNetworkInterface.Instance().IsConnectedToNetwork() ){
				SCUtilities.ShowAlertDialogForString ("NO_SERVER_RESP_TITLE", CLocalizationManager.Instance().GetLocalizedStringForKey ("NO_SERVER_RESP_DESC"), 128, "RETRY_LATER");
				mNumTries = 0;
				lRet = false;
			}

			return lRet;
		}

		public void UserStateRequestDidFail (object inObject) {
	
			// When the fetch fails on the way back from another restaurant, the .tmp copy is moved
			// over the profile file. With no file but a UID, nothing more happens; otherwise a
			// local save event is sent and the profile loads from disk in local-save mode.
			if (mIsFromOthersRestaurent) {
				string lResDocumentPathTemp  = CPathUtilities.GetApplicationDocumentsDirectory() + SC_PROFILE_PATH_TEMP;
				string lResDocumentPath = CPathUtilities.GetApplicationDocumentsDirectory() + SC_PROFILE_PATH;
				
				if(CPathUtilities.IsFileExistsAtPath (lResDocumentPathTemp) == true){
					SCUtilities.MoveFileAtPathToPath(lResDocumentPathTemp, lResDocumentPath);
				}

				string lUIDFromStore =  SCUIDManager.Instance.GetUIDFromStore();
				if (!CPathUtilities.IsFileExistsAtPath (lResDocumentPath) && lUIDFromStore.Length > 1) {
					//No Save
					return;
				}
			
				SCEventManager.Instance.SendLocalSaveEvent(2);
				SCGameTimeManager.Instance ().SetShouldTryLocalSave (true);
				LoadUserStateForPlayer();
			}
			else{
				if(CheckAndShowAlert())
					CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(RequestForUserState, this, 0.5f);
			}
		}
		
		public void UserStateRequestForFriendDidFail (object inObject) {
			if(CheckAndShowAlert())
				CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(RequestForFriendState, this, 0.5f);
		}
		public void UserStateRequestForGCDidFail (object inObject) {
			if(CheckAndShowAlert())
				CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(RequestForUserGameCenterState, this, 0.5f);
		}
		
		/// <summary>
		/// Offline shows the no-internet alert. Online moves the .tmp copy over the profile and
		/// enables local-save mode unless already in it. The server timer then moves forward by 0.8
		/// intervals; with an interval of 300 it goes from 0 to 240, so the next server save comes
		/// 60 seconds later.
		/// </summary>
		public void UserStateSaveDidFail (object inObject) {
			mNumTries ++;
			if( mNumTries > 0 && !SCNetworkInterface.Instance().IsConnectedToNetwork() ){
				SCUtilities.ShowAlertDialogForString ("NO_INTERNET_TITLE", CLocalizationManager.Instance().GetLocalizedStringForKey ("NO_INTERNET_DESC"), 127, "TRY_AGAIN");
				mNumTries = 0;
			}
			else if( mNumTries >= 1 && SCNetworkInterface.Instance().IsConnectedToNetwork() ){
				if(!SCGameTimeManager.Instance ().IsInLocalSave ()) {
	   				string lResDocumentPathTemp  = CPathUtilities.GetApplicationDocumentsDirectory() + SC_PROFILE_PATH_TEMP;
					string lResDocumentPath = CPathUtilities.GetApplicationDocumentsDirectory() + SC_PROFILE_PATH;

					if(CPathUtilities.IsFileExistsAtPath (lResDocumentPathTemp) == true){
						SCUtilities.MoveFileAtPathToPath(lResDocumentPathTemp, lResDocumentPath);
					}

					SCGameTimeManager.Instance ().SetShouldTryLocalSave (true);
				}
			
				mAutoSaveToServerTime += SCGameVariablesConfigManager.Instance().GetGameSaveInterval()*0.8f;
				mIsUserStateSaved = true;
				mNumTries = 0;
			}
			else{				
				CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(SaveUserStateForPlayerDelegate, this, 0.5f);
			}
		}
		
		public void UserStateRequestDidStart (object inObject) {
		}
		
		/// <summary>
		/// Stores the random chef record. Its "unique_id" becomes both the random chef id and the
		/// friend game id, and "game_data" is decoded the same way as in LoadUserState. A record
		/// with neither "profile_data" nor "game_data" clears both ids.
		/// </summary>
		public void SaveRandomUserProfileDetails(Dictionary<string, object> inRequestData) {
			if (inRequestData.ContainsKey ("unique_id")) {
				mRandomChefId = inRequestData ["unique_id"] as string;
				mFriendGameId = inRequestData ["unique_id"] as string;
			}
			else {
				mRandomChefId = string.Empty;
				mFriendGameId = string.Empty;
			}
			
			if (inRequestData.ContainsKey ("profile_data")) {
			} else if (inRequestData.ContainsKey ("game_data")) {
				string encodedData = inRequestData ["game_data"] as string;
				
				string lDecodedStr = SCUtilities.GetURLDecode (encodedData);
				lDecodedStr += new string ('=', (4 - lDecodedStr.Length % 4) % 4);
				byte[] rawdata = Convert.FromBase64String (lDecodedStr);
				
				string decodedData;
				SCUtilities.GzipInflate (rawdata, out decodedData);
				mFriendGameState = decodedData;
			} else {
				mRandomChefId = string.Empty;
				mFriendGameId = string.Empty;
			}
			
			mServerUserDetails = string.Empty;
			
			if (inRequestData.ContainsKey ("server_u_details")) {
				Dictionary<string, object> lServerUserDetails = inRequestData ["server_u_details"] as Dictionary <string, object>;
				string lServerUserDetailsStr = SCUtilities.Serialize (new Dictionary<string, object> () {{ "server_u_details", lServerUserDetails }
				});
				mServerUserDetails = lServerUserDetailsStr;
			}
		}
		
		/// <summary>
		/// For walls, floors and replaceable objects, the TileSpec value at the object's tile gives
		/// its index in the tile set, and that index becomes the object's group id. A missing tile
		/// set returns from the whole method, and an index of -1 leaves the group id unchanged.
		/// </summary>
		public void CheckAndAddGroupIDIfWallAndFloor(SCGameObject inObject){
			SCWallObject lWallObject = inObject as SCWallObject;
			if(lWallObject != null){
				SCTileMapScene lTilemapScene = SCGameObjectManager.Instance.GetTileMapScene();
				CTileMap lTileMapInfo = lTilemapScene.GetTileMapInfo();			
				CTileMapLayer lTilePropertiesLayer = lTileMapInfo.GetMapLayerByName("TileSpec");
				CPoint lObjectPos = lWallObject.GetTilePosition();
				uint lGID = lTilePropertiesLayer.GetGIDAtTileCoord(lObjectPos);
				CTileSet lTileSet = lTileMapInfo.GetTileSetForGID(lGID);
				if(lTileSet == null){
					return;
				}
				int lObjectIDInTileSet = lTileSet.GetTileIndexForGID(lGID);
				if(lObjectIDInTileSet != -1){
					lWallObject.SetObjectGroupID(lObjectIDInTileSet);
				}
			}
			
			SCFloorObject lFloorObject = inObject as SCFloorObject;
			if(lFloorObject != null){
				SCTileMapScene lTilemapScene = SCGameObjectManager.Instance.GetTileMapScene();
				CTileMap lTileMapInfo = lTilemapScene.GetTileMapInfo();			
				CTileMapLayer lTilePropertiesLayer = lTileMapInfo.GetMapLayerByName("TileSpec");
				CPoint lObjectPos = lFloorObject.GetTilePosition();
				uint lGID = lTilePropertiesLayer.GetGIDAtTileCoord(lObjectPos);
				CTileSet lTileSet = lTileMapInfo.GetTileSetForGID(lGID);
				if(lTileSet == null){
					return;
				}
				int lObjectIDInTileSet = lTileSet.GetTileIndexForGID(lGID);
				if(lObjectIDInTileSet != -1){
					lFloorObject.SetObjectGroupID(lObjectIDInTileSet);
				}
			}

			SCReplaceableObject lReplaceableObject = inObject as SCReplaceableObject;
			if(lReplaceableObject != null){
				SCTileMapScene lTilemapScene = SCGameObjectManager.Instance.GetTileMapScene();
				CTileMap lTileMapInfo = lTilemapScene.GetTileMapInfo();			
				CTileMapLayer lTilePropertiesLayer = lTileMapInfo.GetMapLayerByName("TileSpec");
				CPoint lObjectPos = lReplaceableObject.GetTilePosition();
				uint lGID = lTilePropertiesLayer.GetGIDAtTileCoord(lObjectPos);
				CTileSet lTileSet = lTileMapInfo.GetTileSetForGID(lGID);
				if(lTileSet == null){
					return;
				}
				int lObjectIDInTileSet = lTileSet.GetTileIndexForGID(lGID);
				if(lObjectIDInTileSet != -1){
					lReplaceableObject.SetObjectGroupID(lObjectIDInTileSet);
				}
			}
		}
		
		public void AddBasePatternIDIfWallAndFloor(SCGameObject inObject){
			SCWallObject lWallObject = inObject as SCWallObject;
			if(lWallObject != null){
				lWallObject.SetBasePatternIDToEntityID();			
			}
			
			SCFloorObject lFloorObject = inObject as SCFloorObject;
			if(lFloorObject != null){
				lFloorObject.SetBasePatternIDToEntityID();			
			}
		}
		
		/// <summary>
		/// inVal is the elapsed time added to both timers. A save runs when the local interval is
		/// reached or an immediate save is pending. lInQuickSave is true only when the server timer
		/// is exactly zero after this tick's increment, and then players above level 4 trigger an
		/// internet check.
		/// </summary>
		public void UpdateUserState (float inVal) {
			
			mAutoSaveTime += inVal;
			mAutoSaveToServerTime += inVal;
			
			if (mAutoSaveTime >= SCGameVariablesConfigManager.Instance().GetGameLocalSaveInterval() || mNeedImmediateSave) {
				bool lInQuickSave = (mAutoSaveToServerTime == 0);
				
				if(lInQuickSave){
					int lCurLevel = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
					if(lCurLevel > 4)
					{
						SCGameTimeManager.Instance().CheckForInet(false);
					}
				}
				//game user state auto saving
				SaveUserStateForPlayer(false,false);
				
				// Reset after each triggered save, so the local interval counts from the last
				// save.
				mAutoSaveTime = 0;
				mNeedImmediateSave = false;
			}
			
			//game state goodies regeneration
			UpdateGoodies();
		}
		
		/// <summary>
		/// Deletes the per-scene singletons. Game state and user details survive while going to or
		/// returning from another restaurant, and load flags are reset so the next load starts
		/// clean.
		/// </summary>
		public void RemoveAllManagers () {
			SCAcademyManager.DeleteInstance ();
			SCWorkshopManager.DeleteInstance ();
			
			CTimeManager.Instance().DeleteInstance();
			CAnimationManager.Instance().DeleteInstance();
			
			SCTerrainUnlockManager.Instance.DeleteInstance ();
			
			SCGameObjectManager.Instance.DeleteInstance ();

			SCRestaurentManager.Instance.DeleteInstance ();

			SCOrderManager.Instance.DeleteInstance ();

			SCChefStoreManager.Instance.RemoveAllUpdateSelectors ();
			SCChefStoreManager.Instance.DeleteInstance ();

			SCHelpRequestManager.Instance.DeleteInstance ();
			
			if (!mIsFromOthersRestaurent && !mIsVisitingOthersRestaurent) {
				SCGameStateManager.Instance.DeleteInstance ();
				SCUserDetailsManager.Instance.DeleteInstance ();
			}
		
			SCWaiterManager.Instance.DeleteInstance ();

			SCBackYardManager.Instance.DeleteInstance ();
			SCGardenerManager.Instance.DeleteInstance ();
			SCObjectLayerManager.Instance.DeleteInstance ();
			
			SCLineCookManager.Instance.DeleteInstance ();
			
			SCCleanerManager.Instance.DeleteInstance ();
			
			SCTrafficManager.Instance.DeleteInstance ();
			
			SCBotInfoManager.Instance.DeleteInstance ();
			
			SCDeliveryGuyManager.Instance.DeleteInstance ();

			SCCateringOrderManager.Instance.DeleteInstance ();
			
			SCUnityCharacterLoader.Instance.DeleteInstance ();
			
			SCDialogManager.Instance.DeleteInstance ();
			
			SCDailyCalendarEventManager.Instance.DeleteInstance ();
			SCRevChefChallengeEventManager.Instance().DeleteInstance();
			
			SCUnityCharacterLoader.Instance.DeleteInstance();
			
			SCHintSystemManager.Instance().DeleteInstance();
			SCAdManager.Instance.HideAllBannerAds();
		    SCCommunityEventManager.DeleteInstance();
			mIsFreshGamePlay = false;
			mIsUserStateLoaded = false;
			
			if(mIsParallelLoadingStarted)
			{
				Debug.Log("Loading is already in progress...");
			}
			mIsParallelLoadingStarted = false;
	
			mAutoSaveTime = 0f;
			
			mNeedsToPerformUserStatePostLoadingOperation = false;
			
			GC.Collect ();
		}
		
		#endregion
		//--------
		
		#region "Private/Protected Methods"
		
		public void UpdateGoodies () {
			
			// Goodies refill only in the own scene; visiting another restaurant does not change
			// the player's counts.
			if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf) {
				
				double lStartTime = SCUserDetailsManager.Instance.GetGoodiesRefillStartTime ();
				
				double lCurTime = SCGameTimeManager.Instance().GetCurrentTime ();
				
				int lRegenTime = (int) SCGameVariablesConfigManager.Instance().GetGoodiesRefillTime((uint)SCUserDetailsManager.Instance.GetGeneratedGoodiesCount());
				
				int lMaxLimit = SCUserDetailsManager.Instance.GetMaxLimitOfGoodies (true);
				
				if (lStartTime == 0) {
					lStartTime = lCurTime;
					SCUserDetailsManager.Instance.SetGoodiesRefillStartTime (lStartTime);
				}
				
				double lTimeDifference = lCurTime - lStartTime;
				
				// A negative elapsed time, such as after a clock change, counts as exactly one
				// refill period.
				if (lTimeDifference < 0) {
					lTimeDifference = lRegenTime;
				}
				
				
				double lSecDiff = lRegenTime-lTimeDifference;
				
				SCUserInterfaceScene lHomeUserInterface = SCUserInterfaceManager.Instance ().GetUserInterfaceScene ();
				
				if (lSecDiff <= 0) {
					int lVal = 0;
					// Counts whole periods, recomputing each period from the generated count plus
					// the goodies counted so far. For example, with 60 s periods, 200 s elapsed, a
					// limit of 10 and 8 generated, the loop counts 3 and the cap allows 2. The
					// start time then resets to now, so the remaining 20 s are not carried over.
					for (; lTimeDifference - lRegenTime > 0 && lVal < lMaxLimit; lTimeDifference-=lRegenTime, lVal++,
					     lRegenTime = (int)SCGameVariablesConfigManager.Instance().GetGoodiesRefillTime((uint)(SCUserDetailsManager.Instance.GetGeneratedGoodiesCount() + lVal))) {
					}
					
					int lMaxValidValue = (lMaxLimit - SCUserDetailsManager.Instance.GetGeneratedGoodiesCount());
					lVal = lVal > lMaxValidValue ? lMaxValidValue : lVal;
					
					if (lVal > 0) {
						SCUserDetailsManager.Instance.AddToGoodiesCount (lVal, true);
					}
					SCUserDetailsManager.Instance.SetGoodiesRefillStartTime (lCurTime);
					
					lHomeUserInterface.UpdateTopMenuGoodiesTime ();
				} else {
					lHomeUserInterface.UpdateTopMenuGoodiesTime ();
				}
				
			}
		}
		
		#endregion
		
		public void UnloadUserState(bool isFromNeighbour = false)
		{
			mIsUserStateLoaded = false;

			
			mNeedsToPerformUserStatePostLoadingOperation = false;
		}
		
		/// <summary>
		/// Totals are kept per subtype of the given entity; for example, two items of one subtype
		/// adding 3 and 2 give 5.
		/// </summary>
		public void AddToCollectibleCollectedFromFriendItemCount(uint inItemType, int inVal) {
			uint lSubtype = SCGameEntityManager.Instance.GetGameEntity(inItemType).GetEntitySubType ();
			
			if(mCollectibleCollectedFromFriendSceneMap.ContainsKey(lSubtype))
				mCollectibleCollectedFromFriendSceneMap[lSubtype] += inVal;
			else
				mCollectibleCollectedFromFriendSceneMap.Add (lSubtype, inVal);
		}
		
		public uint GetCollectedFromFriendCountForCollectibleItem(uint inItemType) {
			uint lSubtype = SCGameEntityManager.Instance.GetGameEntity(inItemType).GetEntitySubType ();
			
			
			if(mCollectibleCollectedFromFriendSceneMap.ContainsKey(lSubtype))
				return (uint) mCollectibleCollectedFromFriendSceneMap[lSubtype];
			
			return 0;
		}
		
		public void ResetCollectiblesCollectedFromFriendScene() {
			mCollectibleCollectedFromFriendSceneMap.Clear ();
		}
		
		/// <summary>
		/// Prefers the random chef id, else the chef id. The local friend flag and list change at
		/// once without waiting for the response; on a successful response the random chef id is
		/// set to mChefId and friend info is fetched again.
		/// </summary>
		public void FollowRandomChef() {
			
			string lChefId = string.Empty;
			
			if(mRandomChefId != string.Empty) {
				lChefId = mRandomChefId;
			}
			else if (mChefId != string.Empty) {
				lChefId = mChefId;
			}
			
			List<string> lList = new List<string>();
			lList.Add (lChefId);
			
			Dictionary<string, object> lRequest = new Dictionary<string, object>();
			
			lRequest.Add ("friends", lList);
			
			SCNetworkInterface.Instance ().PostRequest (lRequest,
			                                            SC_MESSAGE_TYPE.SCM_ADD_FOLLOWERS,
			                                            this,
			                                            null,
			                                            ServerCommunicationDidComplete,
			                                            null,
			                                            true);
			
			SetRandomChefAsFriend(true);
			AddChefIdToList(lChefId);
		}
		
		/// <summary>
		/// Sends the chosen id under "gme_ids"; on a successful response the random chef id is
		/// cleared and friend info and the neighbour menu are refreshed.
		/// </summary>
		public void UnFollowRandomChef() {
			Dictionary<string, object> lRequest = new Dictionary<string, object>();
			string lChefId = string.Empty;
			
			if (mRandomChefId != string.Empty) {
				lChefId = mRandomChefId;
			} else if (mChefId != string.Empty) {
				lChefId = mChefId;
			}
			
			List<string> lGameIdsArray = new List<string>();
			lGameIdsArray.Add (lChefId);
			lRequest.Add ("gme_ids", lGameIdsArray);
			SCNetworkInterface.Instance ().PostRequest (lRequest,
			                                            SC_MESSAGE_TYPE.SCM_REMOVE_FOLLOWEES,
			                                            this,
			                                            null,
			                                            ServerCommunicationDidComplete,
			                                            null,
			                                            true);
			
			SetRandomChefAsFriend(false);
			RemoveChefIdFromList(lChefId);
		}
		
		public void AddChefIdToList(string inChefId)
		{
			// Duplicates are allowed; RemoveChefIdFromList removes only the first matching entry.
			mSocialFriendIdList.Add (inChefId);
		}
		
		public void RemoveChefIdFromList(string inChefId)
		{
			if(mSocialFriendIdList.Contains(inChefId))
				mSocialFriendIdList.Remove (inChefId);
		}

		public void ClearChefIdList()
		{
			mSocialFriendIdList.Clear ();
			mSocialFriendIdList.TrimExcess ();
		}
		
		public bool IsRandomChef() {
			bool lRandomChef = false;

			if(mRandomChefId != string.Empty) {
				lRandomChef = true;
			}
			
			return lRandomChef;
		}
		
		public bool IsRandomChefFriend() {
			return mRandomChefAlreadyFriend;
		}
		
		public void SetRandomChefAsFriend(bool inVal) {
			mRandomChefAlreadyFriend = inVal;
		}

		public void SetIsFirstVisitToBot() {
			int lCurLevelNo = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			// Any visit made at level 5 or below counts as a first visit to the bot.
			if (lCurLevelNo <= 5) {
				mIsFirstVisitToBot = true;
			} else {
				mIsFirstVisitToBot = false;
			}
		}
		
		/// <summary>
		/// Handles follow and unfollow results; only a success status changes anything, and the
		/// message type picks between clearing the random chef and setting it to mChefId.
		/// </summary>
		public void ServerCommunicationDidComplete(object inObject) {
			Dictionary <string, object> lResponse = inObject as Dictionary <string, object>;
			
			if (lResponse.ContainsKey ("message_data")) {
				int lMessageType = 0;
				
				if(lResponse.ContainsKey ("message_type")) {
					lMessageType = Convert.ToInt32 (lResponse ["message_type"]);
				}
				
				Dictionary <string, object> lResult = lResponse ["message_data"] as Dictionary <string, object>;
				
				if (lResult.ContainsKey ("status")) {
					int status = 0;
					if (lResult.ContainsKey ("status")) {
						status = Convert.ToInt32 (lResult ["status"]);
					}
					
					if((SC_MESSAGE_STATUS)status == SC_MESSAGE_STATUS.SC_STATUS_SUCCESS) {
						if(lMessageType == (int)SC_MESSAGE_TYPE.SCM_REMOVE_FOLLOWEES) {
							ResetRandomChefId ();
							SCFriendInfoManager.Instance.GetFriendInfoFromServer ();
							
							SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().UpdateNeighbourTopMenu ();
						} else if (lMessageType == (int)SC_MESSAGE_TYPE.SCM_ADD_FOLLOWERS) {
							mRandomChefId = mChefId;
							SCFriendInfoManager.Instance.GetFriendInfoFromServer ();
							
							SCUserInterfaceManager.Instance ().GetUserInterfaceScene ().UpdateNeighbourTopMenu ();
						}
					} 
				} 
			}
		}
		
		public void FetchCollectibleToShowInFriend()
		{
			uint lShowCollectible = SCCollectiblesConfigManager.Instance ().CanShowCollectible (SCCollectibleTasks.eSCCollectibleFriendVisiting);
			SetCollectibleToShowWhileFriendVisit ((int)lShowCollectible);
		}
		
		private string GetLayerName(string str){
			// Only these four names map to a sorting layer of the same name; any other layer name
			// gets "Untagged".
			string layerName = "Untagged";
			if(str.Equals("Ground")){
				layerName = "Ground";
			}
			else if(str.Equals("GroundBase")){
				layerName = "GroundBase";
			}
			else if(str.Equals("ObjectBase")){
				layerName = "ObjectBase";
			}
			else if(str.Equals("Objects")){
				layerName = "Objects";
			}
			return layerName;
		}
		
		public void CheckPlayerIsHaker(){
			// The flag reads false until the response arrives, and only the "is_master" value in
			// the response can set it true.
			mIsPlayerHacker = false;
			
			Dictionary<string, object> lRequest = new Dictionary<string, object>();
			string lInstallSource = string.Empty;
			string lPackageName = string.Empty;
			
			SCUtilities.GetInstallSourceAndPackageName(ref lInstallSource, ref lPackageName);
			
			lRequest.Add ("ins_source", lInstallSource);
			lRequest.Add ("pkg_name", lPackageName);
			SCNetworkInterface.Instance ().PostRequest (lRequest,
			                                            SC_MESSAGE_TYPE.SCM_CHECK_FOR_PLAYER_TYPE,
			                                            this,
			                                            null,
			                                            HackCheckDidRecieveResponse,
			                                            null,
			                                            true);
		}
		
		public void HackCheckDidRecieveResponse(object obj){
			Dictionary <string, object> lResponseData = obj as Dictionary <string, object>;
			
			if (lResponseData.ContainsKey ("message_type")) {
				int lMessageType = 0;
				lMessageType = Convert.ToInt32 (lResponseData ["message_type"]);
				
				if (lMessageType == (int)SC_MESSAGE_TYPE.SCM_CHECK_FOR_PLAYER_TYPE) {
					if (lResponseData.ContainsKey ("message_data")) {
						
						Dictionary <string, object> lLoadData = lResponseData ["message_data"] as Dictionary <string, object>;
						
						if(lLoadData.ContainsKey("is_master")){
							mIsPlayerHacker = Convert.ToBoolean(lLoadData ["is_master"]);
						}
					}
				}
			}
		}

		/// <summary>
		/// Logs the error, sends a server event and clears mIsParallelLoadingStarted so a new load
		/// can start. The first call in this instance shows alert 223 and every later call shows
		/// 224.
		/// </summary>
		private void HandleProfileLoadException(System.Exception e)
		{
			DebugLog.Log (e.Message);

			System.Diagnostics.StackTrace lStackTrace = new System.Diagnostics.StackTrace ();
			List<string> lParams = new List<string >();
			lParams.Add(lStackTrace.GetFrame (0).GetMethod().Name);
			lParams.Add(e.Message);				
			SCEventManager.Instance.SendServerEvent(lParams);

			mIsParallelLoadingStarted = false;
			mProfileReloadCount ++;
			
			if(mProfileReloadCount == 1)
			{
				SCStarChefDelegate.Instance().ShowLoadingErrorAlert(223);
			}
			else
			{
				SCStarChefDelegate.Instance().ShowLoadingErrorAlert(224);
			}
		}
	}
}
