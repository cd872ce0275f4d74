using UnityEngine;
using System;
using System.Collections.Generic;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;
using Neuron;


namespace StarChef 
{
	/// <summary>
	/// Singleton that links the device's signed-in Play Games account to the player's profile on
	/// the game server and caches friends and loaded user profiles.
	/// </summary>
	internal class SCGameCenterManager
	{
        private static readonly SCGameCenterManager instance = new SCGameCenterManager();

        private bool mAuthenticating = false;
        /// <summary>
        /// Empty until SetProfileGameCenterId is called; a non-empty value means the server profile
        /// already has an id linked.
        /// </summary>
        private string mProfileGameCenterId;//Represents the id stored on the player's profile on our server.
        /// <summary>
        /// Cleared to empty by GameCenterIdSyncSuccessful once the server accepts it, so a
        /// non-empty value marks an id not yet synced.
        /// </summary>
        private string mCurrentGameCenterId;//This is the id of the user currently logged in on the device.
        private List<string> mFriendsList;
        private bool mAskForLoginOnLoad = true; //For login prompt
        private Dictionary<string, object> mUsersRequests;
        private Dictionary<string, IUserProfile> mUsers;
        /// <summary>
        /// Shared by every StartRequestForUser caller, so each loaded profile is passed to all
        /// registered handlers, not only the requester.
        /// </summary>
        private event CSelectorWithParam mUserProfileLoadDidComplete;


		private SCGameCenterManager()
        {
            mFriendsList = new List<string>();
            mProfileGameCenterId = string.Empty;
            mCurrentGameCenterId = string.Empty;
            mUsersRequests = new Dictionary<string, object>();
            mUsers = new Dictionary<string, IUserProfile>();
        }

        public static SCGameCenterManager Instance
        {
            get {return instance;}
        }
        
        public bool Authenticating
        {
            get {return mAuthenticating;}
        }

        public bool Authenticated
        {
            get { return Social.localUser.authenticated;}
        }

        public string GameCenterID()
		{
            return mCurrentGameCenterId;
		}
		
		public void SetGameCenterID(string gcId)
		{
            mCurrentGameCenterId = gcId;
		}
		
		/// <summary>
		/// True whenever the profile id is non-empty, whatever id is signed in on the device.
		/// </summary>
		public bool IsSavedGameCenterID()
		{
            bool response = false;
			
            if (string.IsNullOrEmpty(mProfileGameCenterId) == false)
			{
                response = true;
			}
			
            return response;
		}

        public string GetProfileGameCenterId()
        {
            return mProfileGameCenterId;
        }

        ~SCGameCenterManager()
		{
            SCNetworkInterface.Instance().RemoveAllSectorsForTarget(this);
		}

        public void UpdateGameCenterInfo()
        {
            // Read again on each call, so a different signed-in account replaces the cached id.
            mCurrentGameCenterId = Social.localUser.id;

            // Friends load here only when the device account already matches the profile; a
            // mismatch waits for the sync flow to decide first.
            if (mCurrentGameCenterId == mProfileGameCenterId && string.IsNullOrEmpty(mCurrentGameCenterId) == false)
            {
                LoadFriends();
            }

            if (string.IsNullOrEmpty(mCurrentGameCenterId) == false)
            {
                SegTar.STEUserEvent uevent = new SegTar.STEUserEvent();
                string fbId = CFacebookHandler.SharedManager().GetUserID();
                uevent.gcID = mCurrentGameCenterId;
                SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.SendUserEvent(uevent);
            }
        }

        public void CheckAndLoadGameCenterAchievements()
        {
            if (Authenticated)
            {
                SCGameCenterAcheivementTracker.Instance.LoadAllAchievements();
            }
        }

        /// <summary>
        /// Refreshes the id whether or not sign-in was needed; only a fresh successful sign-in
        /// notifies the sync manager, which may start the game-exists check.
        /// </summary>
        public void AuthenticateGameCenter()
		{
            if (Authenticated == false)
            {
                Authenticate((bool success) =>
                {

                    if (success)
                    {
                        UpdateGameCenterInfo();
                        SCGameSyncManager.Instance.GameCenterAuthenticationDidChanged(null);
                    }
                });
            }
            else
            {
                UpdateGameCenterInfo();
            }
		}
        
        
        /**
        * Authenticates with Game Center when the player has reached the login level or is already
        * registered, and Game Center is enabled on our server.
        *
        * While a game is being synced, the Game Center id is synced instead, the friends are loaded
        * and the user state is saved.
        */
        public void LogInToGameCenter()
        {
            // During a game sync, authentication is skipped and the id is linked to the restored
            // profile instead.
            if (SCGameSyncManager.Instance.IsSyncingGame() == false)
            {
                int currLevel = (int)(SCUserDetailsManager.Instance.GetCurrentLevelNumber());

                // Registered players are signed in regardless of level; others only from the
                // configured login level up.
                if (currLevel >= SCDefaults.SC_GAME_CENTER_LOGIN_LEVEL || SCDeviceProfileManager.Instance.GetIsRegisteredToGameCenter() == true)
                {
                    if (SCGameCenterConfig.Instance.IsGameCenterEnabledInOurServer()) 
                    {
                        AuthenticateGameCenter();
                    }
                }
            }
            else
            {
                SyncGameCenterIdAndLoadFriends();
                // Saves the state so the newly linked id is stored with the restored game.
                SCUserStateManager.Instance.SaveUserStateForPlayer(true, true);
            }
        }
        
        public void SetProfileGameCenterId(string inProfileGameCenterId)
        {
            mProfileGameCenterId = inProfileGameCenterId;
        }

        public void GCFriendsInfosLoaded(bool isLoadSuccess)
        {
            if (isLoadSuccess)
            {
                List<string> friendsList = new List<string>();
                // The friend list is rebuilt from the platform each time and replaces the cached
                // one, so removed friends drop out.
                for (int i = 0; i < Social.localUser.friends.Length; i++)
                {
                    string friendGCId = Social.localUser.friends[i].id;
                    friendsList.Add(friendGCId);
                }

                mFriendsList = friendsList;

                // With no friends, nothing is posted, but the friend manager and any open likes
                // dialog are still refreshed.
                if (mFriendsList.Count > 0)
                {
                    AddGameCenterFriendListToServer(mFriendsList);
                }
				SCFriendInfoManager.Instance.UpdateGCFriendsList();
				
				RestaurantLikeDialog dialog = SceneHandler.Instance().GetDialogScene<RestaurantLikeDialog>(30006);
				if (dialog != null && dialog.gameObject.activeSelf)
				{
					dialog.SetNeedsToUpdateList(true);
				}
            }
        }
        
        /**
        * If the current Game Center id is set and differs from the one on the profile, it is synced
        * on the server. The friends list is loaded when authenticated.
        */
        public void SyncGameCenterIdAndLoadFriends()
        {
            // Skips the server call when the id is empty or already on the profile, to avoid
            // redundant sync requests.
            if (string.IsNullOrEmpty(mCurrentGameCenterId) == false && mCurrentGameCenterId != mProfileGameCenterId)
            {
                SyncGameCenterId(mCurrentGameCenterId);
            }

            if (Authenticated)
            {
                Instance.LoadFriends();
            }
        }
        
        /**
        * Syncs the current Game Center id on the server and fetches the friends list.
        */
        public void ProfileDoesnotExistForGameCenterId ()
        {
            SyncGameCenterId(mCurrentGameCenterId);
            LoadFriends();
        }

        /**
        * This sends the request to the service for syncing the GameCenterID with the player currently signed-in.
        */
        public void SyncGameCenterId(string inGameCenterId)
        {
            
            Dictionary<string, object> msg = new Dictionary<string, object>();
            msg.Add("gc_id",inGameCenterId);
            
            // The display name is sent with the id so the server can show it without a lookup.
            string gcName = Social.localUser.userName;
            msg.Add("gc_name",gcName);
            
            SCNetworkInterface.Instance().PostRequest(msg, SC_MESSAGE_TYPE.SCM_GC_SYNC, this, GameCenterRequestDidStart, GameCenterRequestDidComplete, GameCenterRequestDidFail,true);
        }
        
        /**
        * Sends the request to API to associate the Game Center friends with the corresponding player entities
        * who are already declared as friends with the current player.
        */
        public void AddGameCenterFriendListToServer(List<string> inFriendList)
        {
            if (inFriendList != null)
            {
                // Sends a copy so later changes to the caller's list do not alter the queued
                // message.
                List<string> friendsList = new List<string>();
                
                for (int i = 0; i < inFriendList.Count; i++)
                {
                    friendsList.Add(inFriendList[i]);
                }
                
                Dictionary<string,object> msg = new Dictionary<string, object> ();
                msg.Add("friends",friendsList);

                string s = SCUtilities.Serialize(msg);

                SCNetworkInterface.Instance().PostRequest(msg, SC_MESSAGE_TYPE.SCM_ADD_GC_FRIENDS, this, GameCenterRequestDidStart, GameCenterRequestDidComplete, GameCenterRequestDidFail,true);
            }
        }
        
        /**
         * This function is called when sync has been completed.
         */
        public void GameCenterIdSyncSuccessful()
		{
            // The profile now holds the synced id; clearing the current id makes later syncs skip
            // it until UpdateGameCenterInfo reads it again.
            mProfileGameCenterId = mCurrentGameCenterId;
			mCurrentGameCenterId = string.Empty;
		}
		
		private void GameCenterRequestDidComplete(object inObject)
		{
			// Assumes a dictionary with message_data; any other payload would throw here.
			Dictionary<string,object> data = inObject as Dictionary<string,object>;
			
            if (data.ContainsKey("message_type"))
			{
				int messageType = Convert.ToInt32(data["message_type"]);
                Dictionary<string, object> info = data["message_data"] as Dictionary<string, object>;
				
				  if (info.ContainsKey("status"))
					{
					  int result = Convert.ToInt32(info["status"]);
					
					  // Status 301 is the only one handled; other statuses leave the state
					  // unchanged.
					  if (result == 301)
					  {
						  switch ((SC_MESSAGE_TYPE)messageType)
						  {
							 case SC_MESSAGE_TYPE.SCR_GC_SYNC:
							    GameCenterIdSyncSuccessful();
							    break;
							 case SC_MESSAGE_TYPE.SCR_ADD_GC_FRIENDS:
							    // After friends are linked on the server, the friend data is
							    // fetched again so it includes them.
							    SCFriendInfoManager.Instance.GetFriendInfoFromServer(false);
							    break;
						  }
						}
			}
			}
		}
		
		private void GameCenterRequestDidFail (object inObject)
		{
			
		}
		
		private void GameCenterRequestDidStart (object inObject)
		{
			
		}
		
		/**
         * Setter and getter for the asking the login prompt when opening the application
         */
        public void SetAskForLoginOnLoad(bool askLogin)
        {
            mAskForLoginOnLoad = askLogin;
        }
        
        public bool CanAskForLogin()
        {
            return mAskForLoginOnLoad;
        }

        /// <summary>
        /// Shows the achievements UI. Needs to be logged in first.
        /// </summary>
        public void ShowAchievementsUI()
        {
            Social.ShowAchievementsUI();
        }

        /// <summary>
        /// Authenticates the Google Play Games profile and reports the authentication state to the callback.
        /// Does nothing if already authenticated, authenticating or offline.
        /// </summary>
        public void Authenticate (Action<bool> OnCompleteCallback = null)
        {
            // Returns without calling the callback in these cases, so callers must not wait on it.
            if (Authenticated || mAuthenticating ||
                (UnityEngine.Application.internetReachability == NetworkReachability.NotReachable))
            {
                return;
            }

            GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = false;

            // Create client configuration
            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
                .EnableSavedGames()
                .Build();
            
            // Initialize and activate the platform
            PlayGamesPlatform.InitializeInstance(config);
            // The platform is configured and made the Social provider before each sign-in, so
            // Social calls below go to Play Games.
            PlayGamesPlatform.Activate();

            mAuthenticating = true;
            // Set for the length of sign-in and cleared in the callback, even when sign-in fails.
            SCUtilities.mDelayedBackSwitch = true; 
            Social.localUser.Authenticate((bool success) => {

                mAuthenticating = false;

                if (OnCompleteCallback != null)
                {
                    // Reports the platform's final state rather than the raw success flag.
                    OnCompleteCallback(Social.localUser.authenticated);
                }

                SCUtilities.mDelayedBackSwitch = false;
            });
        }

        public void SyncGameCenterProfiles()
        {
            LogInToGameCenter();
        }

        /// <summary>
        /// Loads the friends of the local user if they are not loaded yet.
        /// </summary>
        public void LoadFriends ()
        {
            // Loads only when the cache is empty; a player with no friends is asked again on every
            // call.
            if (mFriendsList.Count == 0)
            {
                Social.localUser.LoadFriends((bool success) => {
                    GCFriendsInfosLoaded(success);
                });
            }
        }


        /// <summary>
        /// Starts the request for a user profile unless one is already pending.
        /// The loaded profile is stored and passed to the registered callback.
        /// </summary>
        /// <param name="inGameCenterID">Google Play Games ID.</param>
        /// <param name="inDidCompleteSel">Callback receiving the loaded profile.</param>
        public void StartRequestForUser(string inGameCenterID, CSelectorWithParam inDidCompleteSel)
        {
            // Empty ids and ids already in flight are ignored; a duplicate caller's handler is
            // then not added.
            if ((string.IsNullOrEmpty(inGameCenterID) == false) && 
                (mUsersRequests.ContainsKey(inGameCenterID) == false))
            {
                mUsersRequests.Add(inGameCenterID, inGameCenterID);
                
                mUserProfileLoadDidComplete += inDidCompleteSel;

                string[] GCIDs = {inGameCenterID};
                Social.LoadUsers(GCIDs, (IUserProfile[] userProfiles) => {
                    if (userProfiles != null && userProfiles.Length > 0)
                    {
                        for (int i = 0; i < userProfiles.Length; i++)
                        {
                            if (userProfiles[i] != null)
                            {
                                // Replaces any older cached profile so the newest one wins.
                                if (mUsers.ContainsKey(userProfiles[i].id))
                                {
                                    mUsers.Remove(userProfiles[i].id);
                                }

                                mUsers.Add(userProfiles[i].id, userProfiles[i]);

                                // Skipped if every handler was removed before the response arrived,
                                // since the event is then null.
                                if (mUserProfileLoadDidComplete != null)
                                {
                                    mUserProfileLoadDidComplete(userProfiles[i]);
                                }
                            }
                        }
                    }

                    // Clears the pending mark even when no profiles came back, so the id can be
                    // requested again.
                    mUsersRequests.Remove(inGameCenterID);
                });
            }
        }
        
        /// <summary>
        /// Removes a callback registered for user profile requests.
        /// </summary>
        public void RemoveRequestUserDelegate(CSelectorWithParam inDelegate)
        {
            mUserProfileLoadDidComplete -= inDelegate;
        }

        
        /// <summary>
        /// Gets the user profile with ID from the friends of the local user or from the loaded users.
        /// </summary>
        /// <returns>The user profile, or null if it is not known.</returns>
        /// <param name="inGameCenterID">Google Play Games ID</param>
        public IUserProfile GetUserProfileWithID(string inGameCenterID)
        {
            // Friends take precedence over profiles loaded with StartRequestForUser.
            IUserProfile user = null;
            if (Social.localUser.authenticated)
            {
                for(int i = 0; i < Social.localUser.friends.Length; i++)
                {
                    if (Social.localUser.friends[i].id.Equals(inGameCenterID))
                    {
                        user = Social.localUser.friends[i];
                        break;
                    }
                }
            }

            if (user == null && mUsers.ContainsKey(inGameCenterID))
            {
                user = mUsers[inGameCenterID];
            }

            return user;
        }
        
        public string GetPlayerDisplayNameFromID(string inGameCenterID)
		{
            if (Social.localUser.authenticated)
            {
                for(int i = 0; i < Social.localUser.friends.Length; i++)
                {
                    if (Social.localUser.friends[i].id.Equals(inGameCenterID))
                    {
                        return Social.localUser.friends[i].userName;
                    }
                }
            }

            if (inGameCenterID != null && mUsers.ContainsKey(inGameCenterID))
            {
                return mUsers[inGameCenterID].userName;
            }

            return string.Empty;
		}

        public Texture2D GetPlayerPhotoImageRefFromID(string inGameCenterID)
        {
            if ((string.IsNullOrEmpty(inGameCenterID) == false) && (Social.localUser.authenticated))
            {
                for(int i = 0; i < Social.localUser.friends.Length; i++)
                {
                    if (Social.localUser.friends[i].id.Equals(inGameCenterID))
                    {
                        return Social.localUser.friends[i].image;
                    }
                }
            }

            if (inGameCenterID != null && mUsers.ContainsKey(inGameCenterID))
            {
                return mUsers[inGameCenterID].image;
            }
            
            return null;
        }
		
		public Sprite GetPlayerPhotoSpriteFromID(string inGameCenterID)
        {
            Texture2D image = GetPlayerPhotoImageRefFromID(inGameCenterID);
			
            if (image != null)
            {
                Rect rect = new Rect(0f, 0f, image.width, image.height);
				
                // Pivot at the centre, 100 pixels per unit; a new sprite is created on every call.
                Sprite sprite = Sprite.Create(image, rect, new Vector2(0.5f, 0.5f), 100.0f);
                sprite.name = inGameCenterID;
                return sprite;
            }
			
            return null;
        }

        public string GetPlayerPhotoImageURLForID(string inGameCenterID)
        {
            if (Social.localUser.authenticated)
            {
                for (int i = 0; i < Social.localUser.friends.Length; i++)
                {
                    if (Social.localUser.friends[i].id.Equals(inGameCenterID))
                    {
                        // Only friends are searched, and the cast assumes Play Games is the active
                        // Social platform.
                        return ((PlayGamesUserProfile)Social.localUser.friends[i]).AvatarURL;
                    }
                }
            }

            return null;
        }
    }
}
