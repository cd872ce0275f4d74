/*
 * Runs Facebook login, friend invites and the upload of app friends to the game server as a chain
 * of callbacks. LoginToFacebook and AddFacebookFriend ask for publish permission or a read login,
 * and both use FacebookDidLogin as the success callback; mShouldRequestForFriends decides whether
 * that callback opens an invite request. A successful invite schedules FetchUserAndAppFriendInfos
 * 0.5 seconds later. That call requests the user's profile, then the app friends, then posts the
 * friend list to the server with SCM_ADD_FRIEND. Three busy flags, each cleared by its own success
 * or failure callback, keep a new fetch from starting while a step is pending.
 */
using System.Collections.Generic;
using System;
using Neuron;

namespace StarChef {


    public class SCFacebookFriend
    {
        public SCFacebookFriend()
        {
            mFBFriendList = new List<object>();
            mShouldRequestForFriends = true;
            mIsFetchingUserInfos = false;
            mIsFetchingFriendInfos = false;
            mIsAddingFriendInfos = false;
        }

        public static SCFacebookFriend Instance {
            get {
                return instance;
            }

        }

        /// <summary>
        /// The finalizer removes the network selectors registered with this object as target and
        /// drops the friend list.
        /// </summary>
        ~SCFacebookFriend()
        {
            SCNetworkInterface.Instance().RemoveAllSectorsForTarget(this);
            mFBFriendList.Clear();
            mFBFriendList = null;
        }
        /// <summary>
        /// Clearing mShouldRequestForFriends makes FacebookDidLogin skip the invite and call
        /// FacebookRequestDidLoad(null) directly. With an open session only publish permission is
        /// requested; otherwise the list is cleared and the shared logging-in flag is set, which
        /// both login callbacks reset.
        /// </summary>
        public void LoginToFacebook()
        {
            mShouldRequestForFriends = false;
            if (CFacebookHandler.SharedManager().IsSessionOpen()) {
                List<string> permissions = new List<string>();
                permissions.Add(CFacebookHandler.kFBPermissionPublishActions);
                CFacebookHandler.SharedManager().RequestPublishPermissions(permissions, this, new Neuron.CSelectorWithParam(FacebookDidLogin), new Neuron.CSelectorWithParam(FaceBookDidNotLogin));
            } else {
                mFBFriendList.Clear();
                SCFacebookHandler.mFBLogingIn = true;
                SCFacebookHandler.Instance.LoginWithReadPermissions(true, this, new Neuron.CSelectorWithParam(FacebookDidLogin), new Neuron.CSelectorWithParam(FaceBookDidNotLogin));

            }
        }

        /// <summary>
        /// Sends the invite at once when publishing is allowed. With an open session but no publish
        /// rights it first asks for them, and with no session it logs in; in both of those cases
        /// FacebookDidLogin then sends the invite, because the flag set here is true.
        /// </summary>
        public void AddFacebookFriend()
        {
            mShouldRequestForFriends = true;
            if (CFacebookHandler.SharedManager().CanPublishContents()) {
                string inTitle = CLocalizationManager.Instance().GetLocalizedStringForKey("INVITE_FRIEND_FB_HEADER");
                string inMessage = CLocalizationManager.Instance().GetLocalizedStringForKey("INVITE_FRIEND_FB_SUBJECT");
                
                
                CFacebookHandler.SharedManager().SendRequest(inTitle, inMessage, null, this, new Neuron.CSelectorWithParam(FacebookRequestDidLoad), new Neuron.CSelectorWithParam(FacebookRequestDidFail));
            } else if (CFacebookHandler.SharedManager().IsSessionOpen()) {
                
                List<string> permissions = new List<string>();
                permissions.Add(CFacebookHandler.kFBPermissionPublishActions);
                CFacebookHandler.SharedManager().RequestPublishPermissions(permissions, this, new Neuron.CSelectorWithParam(FacebookDidLogin), new Neuron.CSelectorWithParam(FaceBookDidNotLogin));
            } else {
                SCFacebookHandler.Instance.LoginWithReadPermissions(true, this, new Neuron.CSelectorWithParam(FacebookDidLogin), new Neuron.CSelectorWithParam(FaceBookDidNotLogin));
                
            }
        }
        
        /// <summary>
        /// After the invite step it notifies each of four dialogs that exists and is active or
        /// visible, then saves the user state, sends the login event and clears the shared
        /// logging-in flag.
        /// </summary>
        public void FacebookDidLogin(object inObject)
        {
            if(mShouldRequestForFriends)
            {
                string inTitle = CLocalizationManager.Instance().GetLocalizedStringForKey("INVITE_FRIEND_FB_HEADER");
                string inMessage = CLocalizationManager.Instance().GetLocalizedStringForKey("INVITE_FRIEND_FB_SUBJECT");
                
                CFacebookHandler.SharedManager().SendRequest(inTitle, inMessage, null, this, new Neuron.CSelectorWithParam(FacebookRequestDidLoad), new Neuron.CSelectorWithParam(FacebookRequestDidFail));
            }
            else
            {
                // Passing null skips the delayed friend fetch and the popup in
                // FacebookRequestDidLoad, but its referral events are still sent.
                FacebookRequestDidLoad(null);
            }

            // If load complete callback is from play with friends dialog then send response.           
            PlayWithFriendDialog dialog = SceneHandler.Instance().GetDialogScene<PlayWithFriendDialog>(15031);

            if (dialog != null && dialog.gameObject.activeSelf == true) {
                dialog.FacebookLoginDidComplete();
            }

            ChefCircleScene chefCircleScene = SceneHandler.Instance().GetDialogScene<ChefCircleScene>(SceneHandler.SceneType.ChefCircleScene);
            
            if (chefCircleScene != null &&  GameObject_Ext.IsVisible(chefCircleScene.gameObject)) {
                chefCircleScene.FacebookLoginDidComplete();
            }

            FacebookLoginAlertDialog loginAlert = SceneHandler.Instance().GetDialogScene<FacebookLoginAlertDialog>(15066);
            if (loginAlert != null && GameObject_Ext.IsVisible(loginAlert.gameObject)) {
                loginAlert.FacebookLoginDidComplete();
            }


            // check the settings screen.
            SettingsScene sceneObj = SceneHandler.Instance().GetDialogScene<SettingsScene>(SceneHandler.SceneType.SettingsScene);
            
            if (sceneObj != null && sceneObj.gameObject.activeSelf == true) {

                sceneObj.FacebookLoginDidComplete();
            }
            SCUserStateManager.Instance.SaveUserStateForPlayer(false);
            
            SCEventManager.Instance.SendFacebookLoginEvent(true, 0);

            SCFacebookHandler.mFBLogingIn = false;

        }
        public void FaceBookDidNotLogin(object inObject)
        {
            SCFacebookHandler.mFBLogingIn = false;
        }
        /// <summary>
        /// A non-null result schedules the friend fetch 0.5 seconds later and shows the request
        /// popup; the two referral events are sent in every case. A dictionary result has its
        /// request id saved, and the values under keys that do not contain "to" become the new
        /// friend list.
        /// </summary>
        public void FacebookRequestDidLoad(object inObject)
        {
            if (inObject != null) {
                CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(FetchUserAndAppFriendInfos, this, 0.5f);
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowNotificationPopupUI("frd_rqt", 0, 0.0f);
            }
            SCEventManager.Instance.SendFBReferralsEvent(1, 1);
            SCEventManager.Instance.SendFBReferral_InviteApsalarEvent(2);

            Dictionary<string, object> dict = inObject as Dictionary<string, object>;
            if (dict != null) {

                //load request id to delete later.
                SCUserDetailsManager.Instance.AddFriendRequestIdToList(Convert.ToString(dict["request"]));

                // The "request" key does not contain "to", so without this removal its value would
                // be collected as a friend id.
                dict.Remove("request");
                
                List<string> keys = new List<string>(dict.Keys);
                
                // Iterate one time to cache friend ids.
                List<string> availFriends = new List<string>();
                availFriends.Clear();
                
                foreach (string key in keys) {
                    if (key != string.Empty) {
                        if (key.IndexOf("to") == -1){
                            availFriends.Add(Convert.ToString(dict[key]));
                        }
                    }
                }
                // The collected ids replace the list's earlier contents rather than adding to
                // them.
                mFBFriendList.Clear();
                foreach (string ele in availFriends){
                    mFBFriendList.Add(ele);
                }

                // The invite-count analytics event is sent only when at least one friend id was
                // collected.
                if (mFBFriendList.Count > 0)
                {
                    var data = new System.Collections.Generic.Dictionary<string, object> {{"Friend_invite_count", mFBFriendList.Count}, };
                    SingularSDK.Event(data, "FACEBOOK_ADDFRIEND_SEND_APSALAR");
                }
                SCEventManager.Instance.SendInviteFriendEvents(1);
            }
            
        }
        
        public void FacebookRequestDidFail(object inObject)
        {
            
        }
        
        public void FacebookFriendInfoFetchDidComplete(object inObject)
        {
            
        }
        public void FBUserFriendsReadPermissionRequestComplete(object inObject)
        {
            FetchUserAndAppFriendInfos();
        }
        /// <summary>
        /// Returns an empty string; it does not read mLoggedInUserFacebookID.
        /// </summary>
        public string GetMyFacebookID()
        {
            string inFBFriendId = string.Empty;
            
            return inFBFriendId;
        }
        /// <summary>
        /// It starts nothing while any of the three steps, or a friend-info fetch elsewhere, is
        /// running, or when no session is open. The list is cleared first because
        /// FetchAppFriendInfosDidComplete appends to it.
        /// </summary>
        public void FetchUserAndAppFriendInfos()
        {
            if (!mIsFetchingUserInfos && !mIsFetchingFriendInfos && !mIsAddingFriendInfos && !SCFriendInfoManager.Instance.IsFetchingFriendInfos()) {
                if (CFacebookHandler.SharedManager().IsSessionOpen()) {
                    mFBFriendList.Clear();
                    CFacebookHandler.SharedManager().StartRequestForMe(this, new Neuron.CSelectorWithParam(RequestForMeDidComplete), new Neuron.CSelectorWithParam(RequestForMeDidFail));
                    mIsFetchingUserInfos = true;
                }
            }
        }
        /// <summary>
        /// Stores the user's id and name when present and builds the profile picture link from the
        /// id, which may be left over from an earlier call if "id" is missing. It publishes them as
        /// the user's Facebook info, then starts the app-friend fetch unless one is already
        /// running.
        /// </summary>
        public void RequestForMeDidComplete(object inObject)
        {

            if (inObject != null) {
                
                Dictionary<string, object> user = inObject as Dictionary<string, object>;
                if (user.ContainsKey("id")) {
                    mLoggedInUserFacebookID = Convert.ToString(user["id"]);
                }
                if (user.ContainsKey("name")) {
                    mLoggedInUserFacebookUserName = Convert.ToString(user["name"]);
                }
                
                string profilePicLink = string.Format("https://graph.facebook.com/{0}/picture?type=normal", mLoggedInUserFacebookID);
                List<string> userInfo = new List<string>();
                userInfo.Add(mLoggedInUserFacebookUserName);
                userInfo.Add(profilePicLink);
                mLoggedInUserFacebookProfilePicLink = profilePicLink;
                
                SCUserFaceBookInfo fbInfo ;
                fbInfo = new SCUserFaceBookInfo();

                fbInfo.mFaceBookID = mLoggedInUserFacebookID;
                fbInfo.mFaceBookName = mLoggedInUserFacebookUserName;
                fbInfo.mFaceBookImage = mLoggedInUserFacebookProfilePicLink;

                SCUserDetailsManager.Instance.SetUserFacebookInfo(fbInfo);
                
                if (!mIsFetchingFriendInfos) {
                    CFacebookHandler.SharedManager().FetchAppFriendsInfos(this, new Neuron.CSelectorWithParam(FetchAppFriendInfosDidComplete), new Neuron.CSelectorWithParam(FetchAppFriendInfosDidFail));
                    mIsFetchingFriendInfos = true;
                }

                // Reset user infos.
                mIsFetchingUserInfos = false;
            }
        }
        public void RequestForMeDidFail(object inObject)
        {
            mIsFetchingUserInfos = false;
        }
        /// <summary>
        /// Each key of the result is taken as an app friend id and appended to the list. The server
        /// request carries the user's id, name and picture link, plus every listed id except the
        /// user's own.
        /// </summary>
        public void FetchAppFriendInfosDidComplete(object inObject)
        {
            Dictionary<string, object> dict = inObject as Dictionary<string, object>;
            if (dict != null) {
                List<string> keys = new List<string>(dict.Keys);
                foreach (string key in keys) {
                    mFBFriendList.Add(key);
                }

                var data = new System.Collections.Generic.Dictionary<string, object> {{"Friends_added", mFBFriendList.Count}, };
                SingularSDK.Event(data, "FACEBOOK_ADDFRIEND_SEND_APSALAR");

                Dictionary<string, object> postDict = new Dictionary<string, object>();
                Dictionary<string, object> userInfo = new Dictionary<string, object>();
                userInfo.Add("id", mLoggedInUserFacebookID);
                userInfo.Add("name", mLoggedInUserFacebookUserName);
                userInfo.Add("image_link", mLoggedInUserFacebookProfilePicLink);
                postDict.Add("user_id", userInfo);
                List<string> friendList = new List<string>();
                // For example a list of "A", "B" and the user's own id "me" posts friends ["A",
                // "B"].
                for (Int32 i = 0; i < mFBFriendList.Count; i ++ ) {
                    string friendId = mFBFriendList[i] as string;
                    if (friendId != mLoggedInUserFacebookID) {
                        friendList.Add(Convert.ToString(mFBFriendList[i]));
                    }
                }
                postDict.Add("friends", friendList);

                SCNetworkInterface.Instance().PostRequest(postDict, SC_MESSAGE_TYPE.SCM_ADD_FRIEND, this, new SCNetworkInterface.NetworkActionHandler(GameServerRequestDidStart), new SCNetworkInterface.NetworkActionHandler(GameServerRequestDidComplete), new SCNetworkInterface.NetworkActionHandler(GameServerRequestDidFail), true);
                mIsAddingFriendInfos = true;


            }
            
            // Cleared whether or not the result was a dictionary, so a later
            // FetchUserAndAppFriendInfos can run again.
            mIsFetchingFriendInfos = false;
        }
        public void FetchAppFriendInfosDidFail(object inObject)
        {
            mIsFetchingFriendInfos = false;
        }
        public void GameServerRequestDidStart(object inObject)
        {

        }
        /// <summary>
        /// When message_data carries status 301 and the message type is SCR_ADD_FRIEND, friend info
        /// is refreshed from the server; other statuses are only logged. The adding flag is cleared
        /// whatever the response held.
        /// </summary>
        public void GameServerRequestDidComplete(object inObject)
        {
            
            Dictionary<string, object> respDict = inObject as Dictionary<string, object>;
            
            if (respDict.ContainsKey("message_data")) {
                Int32 responseType = Convert.ToInt32(respDict["message_type"]);
                
                if (respDict.ContainsKey("message_data")) {
                    Dictionary<string, object> resultDict = respDict["message_data"] as Dictionary<string, object>;
                    if (resultDict.ContainsKey("status")) {
                        
                        Int32 resultValue = Convert.ToInt32(resultDict["status"]);
                        
                        if (resultValue == 301) {
                            switch ((SC_MESSAGE_TYPE)responseType) {
                                case SC_MESSAGE_TYPE.SCR_ADD_FRIEND:
                                    {
                                        SCFriendInfoManager.Instance.GetFriendInfoFromServer(false);
                                    }
                                    break;
                            }
                            DebugLog.Log("Successful");
                        } else {
                            DebugLog.Log("Failed");
                        }
                    }

                }

            }
            mIsAddingFriendInfos = false;
        }
        public void GameServerRequestDidFail(object inObject)
        {
            mIsAddingFriendInfos = false;
        }
        /// <summary>
        /// Deletes the request with no target and no callbacks, so its outcome is not observed.
        /// </summary>
        public void RemoveFriendRequestWithId(string inRequerstId)
        {
            CFacebookHandler.SharedManager().DeleteRequest(inRequerstId, null, null, null);
        }
        
        private static readonly SCFacebookFriend instance = new SCFacebookFriend();
        
        /// <summary>
        /// True makes FacebookDidLogin send an invite request; false makes it go straight to
        /// FacebookRequestDidLoad(null).
        /// </summary>
        private bool mShouldRequestForFriends;
        private bool mIsFetchingUserInfos;
        private bool mIsFetchingFriendInfos;
        private bool mIsAddingFriendInfos;
        private string mLoggedInUserFacebookID;
        private string mLoggedInUserFacebookUserName;
        private string mLoggedInUserFacebookProfilePicLink;
        /// <summary>
        /// Holds friend ids as strings in an object list; the login, invite and fetch paths each
        /// clear or replace it.
        /// </summary>
        private List<object> mFBFriendList;
    }
}
