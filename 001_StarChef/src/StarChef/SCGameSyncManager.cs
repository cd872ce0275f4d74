/*
 * Decides whether the player's progress should be replaced by a game the server holds for their
 * Game Center or Facebook id, and drives that swap. CheckForGameSyncs posts a check with both ids
 * and the current level and xp. GameInfoRequestDidComplete parses the reply, keeps the other
 * game's data, schema and old id, and GameExists either shows the sync alert or falls back to
 * syncing the Game Center id. When the player accepts, SyncGame saves and tears down the current
 * state and shows the server's game, and the next CheckForGameSyncs while syncing sends the
 * acknowledgement that ends the sync. The flags below gate each step so that requests and alerts
 * do not overlap.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StarChef
{
	public class SCGameSyncManager 
	{
        private static readonly SCGameSyncManager instance = new SCGameSyncManager();

        /// <summary>
        /// Schema of the other game from the last check response, or -1 when the response gave
        /// none; SyncGame hands it to the time manager as the required schema.
        /// </summary>
        private int mGameSchema;
        /// <summary>
        /// Starts true and is only ever cleared, in the Game Center branch of the response handler;
        /// the setter is private and is only called with false here, so once cleared it blocks
        /// later checks and alerts.
        /// </summary>
        private bool mShowGameSyncAlert;
        /// <summary>
        /// True from SyncGame until an acknowledgement is sent with a known old game id; while
        /// true, CheckForGameSyncs acknowledges instead of checking.
        /// </summary>
        private bool mIsSyncingGame;
        /// <summary>
        /// Cleared when a check request is posted and set again when any response or failure
        /// arrives, so only one check is in flight at a time.
        /// </summary>
        private bool mCanCheckForGames;
        /// <summary>
        /// Id of the game being replaced, taken from "old_id" in a check response; the
        /// acknowledgement is only sent when it is non-empty.
        /// </summary>
        private string mOldGameId;
        /// <summary>
        /// Profile data of the other game from a check response; it is cleared at the start of
        /// every response, so it only lives until the next reply arrives.
        /// </summary>
        private Dictionary<string, object> mUserData;

		public SCGameSyncManager()

		{
			mGameSchema = -1;
			mShowGameSyncAlert = true;
			mIsSyncingGame = false;
			mCanCheckForGames = true;
            mOldGameId = string.Empty;
			mUserData = new Dictionary<string, object>();
		}
		
		public static SCGameSyncManager Instance
		{
			get {return instance;}
		}
		
		~SCGameSyncManager()
		{
			if (mUserData != null)
			{
				mUserData.Clear();
			}
		}
		
		private bool CanCheckForGames()
		{
			return mCanCheckForGames;
		}
		
		private void SetCheckForGames(bool inVal)
		{
			mCanCheckForGames = inVal;
		}

        private void SetShowGameSyncAlert( bool inVal )
        {
            mShowGameSyncAlert = inVal;
        }

        private bool CanShowGameSyncAlert()
        {
            return mShowGameSyncAlert;
        }
		
		private void SetSyncingGame(bool inVal)
		{
			mIsSyncingGame = inVal;
		}
		
		public bool IsSyncingGame ()
		{
			return mIsSyncingGame;
		}
		
		private int GetGameSchema () 
		{
			return mGameSchema;
		}
		
		private Dictionary<string,object> GetUserData ()
		{
			return mUserData;
		}
		
		/**
         * This function is called when something about the player changes. If the Game Center id or the
         * Facebook id differs from the one on the profile, the server is asked whether a game exists for them.
         * While a game is syncing, the sync is acknowledged instead.
         */
        public void CheckForGameSyncs()
        {
            // Only acts while the player is viewing their own restaurant.
            if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
            {
                if (CanShowGameSyncAlert() && !IsSyncingGame())
                {
                    string gcId = SCGameCenterManager.Instance.GameCenterID();
                    string fbId = CFacebookHandler.SharedManager().GetUserID();

                    // && binds tighter than ||, so this reads (Game Center id set and different
                    // from the profile's) or (Facebook id set and different from the profile's);
                    // e.g. gc "A" with profile "A" but fb "F" with profile "G" still sends a check
                    // because of the Facebook part.
                    if (string.IsNullOrEmpty(gcId) == false && gcId.Equals(SCGameCenterManager.Instance.GetProfileGameCenterId()) == false ||
                        string.IsNullOrEmpty(fbId) == false && fbId.Equals(SCFacebookHandler.Instance.GetProfileFacebookId()) == false)
                    {
                        CheckForGameWithIds(gcId, fbId);
                    }
                }
                else if (IsSyncingGame())
                {
                    // Reached on the next call after SyncGame: the liked restaurants are reset for
                    // the new game and the sync is acknowledged.
                    SCRestaurantLikeManager.Instance.ClearLikedRestaurantIds();
                    SCRestaurantLikeManager.Instance.SetNeedsToRequestRestaurantLikes();
                    SendSyncCompleteAcknowledgement();
                }
            }
		}

        void CheckForGameWithIds(string inGameCenterId, string inFacebookId)
        {
            // Repeats the caller's gates and adds mCanCheckForGames, so a second check is not
            // posted while one is pending.
            if (CanShowGameSyncAlert() && CanCheckForGames() && !IsSyncingGame() )
            {
                Dictionary<string, object> msg = new Dictionary<string, object>();
                
                // Each id is only sent when non-empty; level and xp always go along so the server
                // can compare the two games.
                if (string.IsNullOrEmpty(inGameCenterId) == false) 
                {
                    string gcId = inGameCenterId;
                    msg.Add("gc_id", gcId);
                }
                
                if (string.IsNullOrEmpty(inFacebookId) == false)
                {
                    string fbId = inFacebookId;
                    msg.Add("fb_id", fbId);
                }
                
                msg.Add("l",SCUserDetailsManager.Instance.GetCurrentLevelNumber());
                msg.Add("xp",SCUserDetailsManager.Instance.GetXpCount());
                
                SCNetworkInterface.Instance().PostRequest(msg, SC_MESSAGE_TYPE.SCM_CHECK_FOR_SYNC_GAMES, this, RequestDidStart, GameInfoRequestDidComplete, GameInfoRequestDidFail, true);
                // Cleared after posting; GameInfoRequestDidComplete or GameInfoRequestDidFail sets
                // it again.
                SetCheckForGames(false);
            }
        }

		public void SendSyncCompleteAcknowledgement ()
		{
            Dictionary<string, object> msg = new Dictionary<string, object>();
            
            // mOldGameId comes from a check response; without it nothing is sent and
            // mIsSyncingGame stays true.
            if (string.IsNullOrEmpty (mOldGameId) == false)
			{
				msg.Add ("old_id", mOldGameId);
				
				SCNetworkInterface.Instance().PostRequest(msg, SC_MESSAGE_TYPE.SCM_GAME_SYNC_ACK, this, RequestDidStart, GameInfoRequestDidComplete, GameInfoRequestDidFail, true);
				
                // Immediately set mIsSyncingGame to false, else we will never be 
                // able to check for remote restaurant when application is quit
                // immediately after syncing a game.
				SetSyncingGame(false);

                // No need to load the remote state, else it will overwrite the
                // game we just synced.
                SCUserStateManager.Instance.SaveUserStateForPlayer(false, true);

                // Update the user id to the new uid after syncing old progress
                // Also update the graph.
                string uid = SCUIDManager.Instance.GetUIDFromStore();
                // Analytics get the new uid only when the store holds a non-empty value other than
                // "0".
                if (uid.Length > 0 && uid != "0")
                {
					SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.SetCustomUserID(uid);
					SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.GameSyncCompleted(mOldGameId);
                }
			}
		}
		
		/**
         * Called when the button to sync the game is clicked.
         * Saves the present game, resets the managers and the tutorial,
         * stores the old schema and shows the synced game.
         */
        public void SyncGame(int inGameSyncType)
        {
            // Order matters: the current game is saved before the managers are removed, and the
            // old config id is kept under "old_schema" in PlayerPrefs before the required schema
            // is switched to the one from the server response.
            SCUserStateManager.Instance.SaveUserStateForPlayer(true, true);
            SCUserStateManager.Instance.RemoveAllManagers();
            SCTutorialManager.Instance().SetIsTutorialActive(false);

            int oldSchema = SCGameConfigManager.Instance().GetConfigId();
            PlayerPrefs.SetInt("old_schema", oldSchema);
            SCGameTimeManager.Instance().SetRequiredSchema(mGameSchema);
            // From here on CheckForGameSyncs acknowledges instead of checking; a sync type
            // matching neither branch below leaves the flag set without showing a scene.
            SetSyncingGame(true);

            if (inGameSyncType == (int)SC_GAME_SYNC_TYPE.GAMECENTER)
            {
                SyncGameCenterGame();
            }
            else if (inGameSyncType == (int)SC_GAME_SYNC_TYPE.FACEBOOK)
            {
                SyncFacebookGame();
            }
        }
        
        /**
         * Shows the game provided by the server, or the game of the current
         * Game Center id if the server provided none.
         */
        void SyncGameCenterGame()
        {
            // mUserData is filled only by a check response with non-empty "profile_data";
            // otherwise the scene is loaded by the current Game Center id.
            if (mUserData != null && mUserData.Count > 0)
            {
                SCUserInterfaceManager.Instance().ShowUserScene(string.Empty, mUserData);//Shows game scene the game provided by the server
            }
            else
            {
                SCUserInterfaceManager.Instance().ShowUserScene(SCGameCenterManager.Instance.GameCenterID(), null);
            }
        }

        void SyncFacebookGame()
        {
            SCUserInterfaceManager.Instance().ShowUserScene(string.Empty, mUserData);//Shows game scene the game provided by the server
        }

        /**
         * Shows the game sync alert if the other game is ahead of the current one in level,
         * or in xp at the same level. Otherwise the current Game Center id is synced.
         */
        void GameExists(int inGameSyncType, string inUserName, int inLevel, int inXP)
        {
            // Ignored outside the player's own scene, so neither the alert nor the id sync happens
            // there.
            if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
            {
                int currentLevel = (int)SCUserDetailsManager.Instance.GetCurrentUserLevelNumber();
                int currentXp = SCUserDetailsManager.Instance.GetXpCount();

                // Level decides first and xp only breaks a tie: current level 10 with 500 xp
                // against another game at level 10 with 600 xp shows the alert, while against
                // level 9 with any xp it falls through to GameDoesNotExist.
                if (currentLevel < inLevel || (currentLevel == inLevel && currentXp < inXP))
                {
                    SCUserInterfaceScene scene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
                    scene.ShowGameSyncAlertDialog(inGameSyncType, inUserName, inLevel.ToString());
                }
                else
                {
                    GameDoesNotExist();
                }
            }
        }
        
        /**
         * Syncs the current Game Center id with our server and loads the friends
         * when no game is to be synced.
         */
        void GameDoesNotExist()
        {
            // Posts a Game Center id sync when the current id differs from the profile's, and
            // loads friends when authenticated.
            SCGameCenterManager.Instance.SyncGameCenterIdAndLoadFriends();
        }
		
		private void RequestDidStart(object inObject)
        {
			
		}
		
		/**
        * Handles the responses of the game sync requests.
        */
        private void GameInfoRequestDidComplete (object inObject)
        {
			Dictionary<string,object> data = inObject as Dictionary<string,object>;
			
			// Cleared for every response, the acknowledgement included, so SyncGame must run
			// before another reply replaces the data.
			mUserData.Clear ();
			if (data.ContainsKey("message_type"))
			{
                int messageType = 0;
                if (data.ContainsKey("message_type"))
                {
				    messageType = Convert.ToInt32(data["message_type"]);
                }
				
                if (data.ContainsKey("message_data"))
                {
                    Dictionary<string, object> info = data["message_data"] as Dictionary<string, object>;

                    if (info.ContainsKey("status"))
                    {
                        int result = 0;
                        if (info.ContainsKey("status"))
                        {
                            result = Convert.ToInt32(info["status"]);
                        }
                        
                        // Status 301 runs the per-type handling below, 302 sends both check types
                        // to GameDoesNotExist, and any other status only re-enables checking.
                        if (result == 301)
                        {
                            switch ((SC_MESSAGE_TYPE)messageType)
                            {
                                case SC_MESSAGE_TYPE.SCR_GC_HAS_GAME:
                                {
                                    if (info.ContainsKey("u_details"))
                                    {
                                        Dictionary<string, object> uDetails = info["u_details"] as Dictionary<string, object>;
                                        
                                        int otherLevel = 0;
                                        int otherXp = 0;
                                        // Level and xp default to 0 and schema to -1 when the
                                        // matching key is missing from "u_details".
                                        mGameSchema = -1;
                                        if (uDetails.ContainsKey("level"))
                                        {
                                            otherLevel = Convert.ToInt32(uDetails["level"]);
                                        }
                                        if (uDetails.ContainsKey("xp"))
                                        {
                                            otherXp = Convert.ToInt32(uDetails["xp"]);
                                        }
                                        if (uDetails.ContainsKey("schema"))
                                        {
                                            mGameSchema = Convert.ToInt32(uDetails["schema"]);
                                        }
                                        
                                        if (CanShowGameSyncAlert())// Make sure we don't set this false when it is already true. Else the alert will never show again.
                                        {
                                            SetShowGameSyncAlert(false);

                                            // Passes 1 as the sync type and the display name of
                                            // the profile's Game Center id; clearing the alert
                                            // flag first keeps this branch from alerting twice.
                                            GameExists (1,SCGameCenterManager.Instance.GetPlayerDisplayNameFromID(SCGameCenterManager.Instance.GetProfileGameCenterId()),otherLevel,otherXp);
                                        }
                                    }
                                } break;
                                case SC_MESSAGE_TYPE.SCR_CHECK_FOR_SYNC_GAMES:
                                {
                                    int otherLevel = 0;
                                    int otherXp = 0;
                                    mGameSchema= -1;
                                    if (info.ContainsKey("profile_data"))
                                    {
                                        Dictionary<string,object> uDetails = info["profile_data"] as Dictionary<string,object>;
                                        // The server's dictionary itself becomes mUserData; level,
                                        // xp and schema below are read from the outer message, not
                                        // from "profile_data".
                                        mUserData = uDetails;
                                        
                                        if (mUserData.Count > 0)
                                        {
                                            
                                            if (info.ContainsKey("level"))
                                            {
                                                otherLevel = Convert.ToInt32(info["level"]);
                                            }

                                            if (info.ContainsKey("xp"))
                                            {
                                                otherXp = Convert.ToInt32(info["xp"]);
                                            }
                                            
                                            if (info.ContainsKey("schema"))
                                            {
                                                mGameSchema = Convert.ToInt32(info["schema"]);
                                            }
                                            
                                            if (CanShowGameSyncAlert())
                                            {
                                                // "fb_id" is checked first, so a response with both
                                                // ids is treated as type 2 with the Facebook name;
                                                // otherwise type 1 is used with the fixed name "My
                                                // Restaurant".
                                                if (info.ContainsKey("fb_id"))
                                                {
                                                    GameExists(2,CFacebookHandler.SharedManager().GetProfileNameFromID(CFacebookHandler.SharedManager().GetUserID()),otherLevel,otherXp);
                                                }
                                                else if (info.ContainsKey("gc_id"))
                                                {
                                                    GameExists(1,"My Restaurant",otherLevel,otherXp);
                                                }
                                            }
                                        }
                                    }
                                    // Stored even when "profile_data" is missing or empty, so a
                                    // later acknowledgement can still be sent.
                                    if (info.ContainsKey("old_id"))
                                    {
                                        mOldGameId = info["old_id"] as string;
                                    }
								
                                }
                                break;
                                case SC_MESSAGE_TYPE.SCR_GAME_SYNC_ACK:
                                {
                                    // Do nothing now. Here if we felt that the acknowledgement was
                                    // not sent.
                                }
                                break;

                                default:
                                break;
                            }
                        }else if (result == 302)
                        {
                            switch ((SC_MESSAGE_TYPE)messageType)
                            {
                                case SC_MESSAGE_TYPE.SCR_GC_HAS_GAME:
                                {
                                    GameDoesNotExist();
                                }
                                break;

                                case SC_MESSAGE_TYPE.SCR_CHECK_FOR_SYNC_GAMES:
                                {
                                    GameDoesNotExist();
                                }
                                break;
                                default:
                                break;
                            }
                        }
                    }
                }
            }
			
			//The request completed.
			SetCheckForGames(true);
		}
		
		/**
         * Responsible to enable the GameCenter Sync chekcing again. It will not sync if an error occurs from
         * the service.
         */
        private void GameInfoRequestDidFail(object inObject)
        {
            // Only re-enables checking; no retry is scheduled, so the next check waits for another
            // CheckForGameSyncs call.
            SetCheckForGames(true);
        }
		
		public void GameCenterAuthenticationDidChanged(object inObject)
        {
            // Called by SCGameCenterManager after a successful authentication, so a newly
            // signed-in Game Center id is checked at once.
            CheckForGameSyncs();
        }
		
		private void FacebookLoginDidComplete(object inObject)
		{
			CheckForGameSyncs ();
		}
		
		private void FacebookLoginDidFail (object inObject)
        {
            CheckForGameSyncs();
        }
	}
}
