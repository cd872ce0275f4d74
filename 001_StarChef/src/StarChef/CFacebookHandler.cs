/*
 * Wraps the Facebook Unity SDK in a lazily created singleton that handles login, permission
 * checks, sharing, app requests and Graph lookups, plus caches of user info, profile pictures and
 * native ads. Each public call starts an asynchronous SDK request and hands its result to the
 * caller's CSelectorWithParam callbacks, mostly through HandleResult's three-way success/failure
 * split. Profile pictures are downloaded in coroutines and kept in an LRU-ordered cache capped by
 * mMaxProfilePictures. Native ads are loaded one placement at a time from a queue, and this class
 * sits as the delegate between each ad and an optional outer delegate.
 */
using System;
using System.Collections.Generic;
using Neuron;
using MiniJSON;
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

namespace StarChef
{
	/// <summary>
	/// Implements the native-ad delegate so that each CFBNativeAd created here reports back to this
	/// object, which then updates the queue and the ad cache before forwarding the event.
	/// </summary>
	public class CFacebookHandler : CFacebookNativeAdDelegate
	{
		/// <summary>
		/// Created on first SharedManager call and dropped by DeleteInstance, after which the next
		/// SharedManager call builds a new instance with empty caches.
		/// </summary>
		private static CFacebookHandler mSharedInstance = null;
		
		public CFacebookHandler()
		{
			// All collections are created here, so every member can assume they are non-null for
			// the life of the instance.
			mUserAppFriendsInfos = new Dictionary<string, object>();
			mUsersRequests = new Dictionary<string, object>();
			mUsers = new Dictionary<string, object>();
			mNativeAds = new Dictionary<string, CFBNativeAd>();
			mNativeAdRequests = new List<string>();
			mProfileSprites = new Dictionary<string, object>();
			mProfilePictures = new Dictionary<string, object>();
			mProfilePictureRequests = new Dictionary<string, object>();
			mRecentProfilePictures = new List<string>();
			mProfilePictureDidCompleteSels = new Dictionary<string, List<CSelectorWithParam>>();
			mProfilePictureDidFailSels = new Dictionary<string, List<CSelectorWithParam>>();
		}
		
		public static CFacebookHandler SharedManager()
		{
			if( mSharedInstance == null )
			{
				mSharedInstance = new CFacebookHandler();
			}
			
			return mSharedInstance;
		}
		
		public static void DeleteInstance()
		{
			mSharedInstance = null;
		}

		/// <summary>
		/// Finalizer empties the native-ad collections when the instance is collected. It does not
		/// call Dispose on the ads.
		/// </summary>
		~CFacebookHandler()
		{
			mNativeAds.Clear();
			mNativeAdRequests.Clear();
		}
		
		public bool IsSessionOpen()
		{
			// mIsLoggedout starts true and is only cleared by a successful login or token refresh,
			// so this reports false after startup even if the SDK still holds a valid login.
			return ((mIsLoggedout == false) && (FB.IsInitialized == true) && FB.IsLoggedIn);
		}

		public void LoadExistingToken()
		{
			// Does nothing until FB.Init has finished. The refreshed token only clears
			// mIsLoggedout, and no caller callback is invoked.
			if( FB.IsInitialized )
				FB.Mobile.RefreshCurrentAccessToken(HandleActivateToken);
		}

		public void LoginWithReadPermissions(List<string> inReadPermissions, object inTarget, CSelectorWithParam inDidCompleteSel, CSelectorWithParam inDidFailSel)
		{
			// Set before the login dialog opens and cleared in HandleResult when the SDK responds.
			SCUtilities.mDelayedBackSwitch = true;
			// mIsLoggingIn brackets the SDK call and is reset inside the callback before the
			// result is routed.
			this.mIsLoggingIn = true;
			FB.LogInWithReadPermissions(inReadPermissions, (result) => {this.mIsLoggingIn = false; HandleResult(result, inDidCompleteSel, inDidFailSel);});
		}

		protected void HandleActivateToken(IResult result)
		{
			SCUtilities.mDelayedBackSwitch = false;
			// Failure, cancel and empty-payload results are ignored here. Only a non-empty raw
			// result marks the session as logged in.
			if (result == null || !string.IsNullOrEmpty(result.Error) || result.Cancelled) {
			}
			else if (!string.IsNullOrEmpty(result.RawResult)) {
				mIsLoggedout = false;
			}
			else {
			}
		}

		protected void HandleResult(IResult result, CSelectorWithParam inDidCompleteSel, CSelectorWithParam inDidFailSel)
		{
			SCUtilities.mDelayedBackSwitch = false;
			// Result routing: a null, errored or cancelled result goes to the fail callback with
			// the IResult itself, a non-empty payload goes to the complete callback with the
			// parsed ResultDictionary, and an empty payload with no error also counts as failure.
			if (result == null || !string.IsNullOrEmpty(result.Error) || result.Cancelled) {
				if( inDidFailSel != null )
					inDidFailSel.Invoke(result);
			}
			else if (!string.IsNullOrEmpty(result.RawResult)) {
				// Any successful result clears the logged-out flag, including share, request and
				// delete results, not only logins.
				mIsLoggedout = false;

				if( inDidCompleteSel != null )
					inDidCompleteSel.Invoke(result.ResultDictionary);
			}
			else {
				if( inDidFailSel != null )
					inDidFailSel.Invoke(result);
			}
		}

		protected void HandleResultInfo(IResult result, CSelectorWithParam inDidCompleteSel, CSelectorWithParam inDidFailSel)
		{
			if (result == null || !string.IsNullOrEmpty(result.Error) || result.Cancelled) {
				if( inDidFailSel != null )
					inDidFailSel.Invoke(result);
			}
			else if (!string.IsNullOrEmpty(result.RawResult)) {
				
				// Caches the returned user dictionary under its "id" field, replacing any earlier
				// entry, so later StartRequestForMe and GetProfileNameFromID calls are served from
				// mUsers.
				string key = System.Convert.ToString(result.ResultDictionary["id"]);
				if( this.mUsers.ContainsKey(key) )
				{
					this.mUsers[key] = result.ResultDictionary;
				}
				else
				{
					this.mUsers.Add(key, result.ResultDictionary);
				}
				
				if( inDidCompleteSel != null )
					inDidCompleteSel.Invoke(result.ResultDictionary);
			}
			else {
				if( inDidFailSel != null )
					inDidFailSel.Invoke(result);
			}
		}

		protected void HandleFriendInfo(IResult result, CSelectorWithParam inDidCompleteSel, CSelectorWithParam inDidFailSel)
		{
			if (result == null || !string.IsNullOrEmpty(result.Error) || result.Cancelled) {
				if( inDidFailSel != null )
					inDidFailSel.Invoke(result);
			}
			else if (!string.IsNullOrEmpty(result.RawResult) && result.ResultDictionary.ContainsKey("data")) {

				// Each page's "data" entry is a list of friend dictionaries.
				List<object> friends = result.ResultDictionary["data"] as List<object>;
				foreach(Dictionary<string, object> friend in friends)
				{
					string friendid = string.Empty;
					if( friend.ContainsKey("id") )
						friendid = friend["id"] as string;
					// Only friends that carry an "installed" key and a non-empty id are kept,
					// mapped from id to their "name" value. Existing ids are not overwritten.
					if( friend.ContainsKey("installed") && !string.IsNullOrEmpty(friendid) )
					{
						if( this.mUserAppFriendsInfos.ContainsKey(friendid) == false )
						{
							this.mUserAppFriendsInfos.Add(friendid, friend["name"]);
						}
					}
				}

				// Follows Graph paging by requesting the "next" URL and re-entering this method,
				// so the complete callback fires once, after the last page, with the accumulated
				// id-to-name dictionary.
				string nextURLString = this.pagingNextURLString(result);
				if( string.IsNullOrEmpty(nextURLString) == false )
				{
					FB.API(nextURLString, HttpMethod.GET, delegate(IGraphResult next) { this.HandleFriendInfo(next, inDidCompleteSel, inDidFailSel); }, null);
				}
				else
				{
					if( inDidCompleteSel != null )
						inDidCompleteSel.Invoke(this.mUserAppFriendsInfos);
				}
			}
		}

		/// <summary>
		/// Returns the "paging.next" URL of a Graph result, or null when there is no further page.
		/// </summary>
		protected string pagingNextURLString(IResult data)
		{
			string outString = null;

			if( data.ResultDictionary.ContainsKey("paging") )
			{
				// The cast assumes "paging" holds a string-keyed dictionary, as the SDK's JSON
				// parse produces.
				Dictionary<string, object> paging = (Dictionary<string, object>)data.ResultDictionary["paging"];
				if( paging != null )
				{
					if( paging.ContainsKey("next") )
					{
						string next = paging["next"] as string;
						if( string.IsNullOrEmpty(next) == false )
						{
							outString = next;
						}
					}
				}
			}

			return (outString);
		}

		public void LoginWithPublishPermissions(List<string> inPublishPermissions, object inTarget, CSelectorWithParam inDidCompleteSel, CSelectorWithParam inDidFailSel)
		{
			SCUtilities.mDelayedBackSwitch = true;
			this.mIsLoggingIn = true;
			FB.LogInWithPublishPermissions(inPublishPermissions, (result) => {this.mIsLoggingIn = false; HandleResult(result, inDidCompleteSel, inDidFailSel);});
		}
		
		public void LogOut()
		{
			// Sets the local flag right after the SDK logout, so IsSessionOpen reports false from
			// then on.
			FB.LogOut();
			mIsLoggedout = true;
		}
		
		public void RequestReadPermissions(List<string> inReadPermissions, object inTarget, CSelectorWithParam inDidCompleteSel, CSelectorWithParam inDidFailSel)
		{
			// Unlike the login methods, this does not set mDelayedBackSwitch, although
			// HandleResult still clears it.
			this.mIsLoggingIn = true;
			FB.LogInWithReadPermissions(inReadPermissions, (result) => {this.mIsLoggingIn = false; HandleResult(result, inDidCompleteSel, inDidFailSel);});
		}
		
		public void RequestPublishPermissions(List<string> inPublishPermissions, object inTarget, CSelectorWithParam inDidCompleteSel, CSelectorWithParam inDidFailSel)
		{
			this.mIsLoggingIn = true;
			FB.LogInWithPublishPermissions(inPublishPermissions, (result) => {this.mIsLoggingIn = false; HandleResult(result, inDidCompleteSel, inDidFailSel);});
		}
		
		/// <summary>
		/// Returns true only when a current access token exists and lists the exact permission
		/// string.
		/// </summary>
		public bool HasGrantedPermission(string inPermission)
		{
			bool hasGrantedPublicProfile = false;
			if( AccessToken.CurrentAccessToken != null && AccessToken.CurrentAccessToken.Permissions != null )
			{
				foreach(string permission in AccessToken.CurrentAccessToken.Permissions)
				{
					if( inPermission == permission )
					{
						hasGrantedPublicProfile = true;
						break;
					}
				}
			}
			
			return (hasGrantedPublicProfile);
		}
		
		public bool HasDeclinedPermission(string inPermission)
		{
			// Starts at true, so a missing token or permission list counts as declined. Only an
			// exact match in the token's permissions returns false.
			bool hasDeclined = true;
			if( AccessToken.CurrentAccessToken != null && AccessToken.CurrentAccessToken.Permissions != null )
			foreach(string permission in AccessToken.CurrentAccessToken.Permissions)
			{
				if( inPermission == permission )
				{
					hasDeclined = false;
					break;
				}
			}
			
			return (hasDeclined);
		}
		
		public bool CanPublishContents()
		{
			// Checks for the "publish_actions" permission in the current token.
			return(HasGrantedPermission(kFBPermissionPublishActions));
		}
		
		public void ShareUsingFeedDialog(Dictionary<string, object> inInfo, object inTarget, CSelectorWithParam inDidCompleteSel, CSelectorWithParam inDidFailSel)
		{
			SCUtilities.mDelayedBackSwitch = true;
			// Reads link, caption, description and image URL from inInfo using the kFBShare* keys.
			// A missing key throws, and a value that is not a valid absolute URI makes the Uri
			// constructor throw before the dialog opens.
			FB.FeedShare(string.Empty,
			             new Uri(Convert.ToString(inInfo[kFBShareLink])),
			             Convert.ToString(inInfo[kFBShareCaption]),
			             string.Empty,
			             Convert.ToString(inInfo[kFBShareDescription]),
			             new Uri(Convert.ToString(inInfo[kFBShareImageURL])),
			             string.Empty,
			             delegate (IShareResult result) {
				HandleResult(result, inDidCompleteSel, inDidFailSel);
			} );
		}
		
		public void PublishOpenGraphStoryUsingAPI(Dictionary<string, object> inInfo, object inTarget, CSelectorWithParam inDidCompleteSel, CSelectorWithParam inDidFailSel)
		{
			SCUtilities.mDelayedBackSwitch = true;
			string fbogStoryObjectLink = SCGameVariablesConfigManager.Instance().GetFBOGStoryObjectLink();
			string shareLink = SCGameVariablesConfigManager.Instance().GetFBShareLink();
			
			string objType = inInfo[kFBGraphStoryObjectType] as string;
			string objTitle = inInfo[kFBGraphStoryObjectTitle] as string;
			string objDesc = inInfo[kFBGraphStoryObjectDescription] as string;
			string objImagePath = inInfo[kFBGraphStoryObjectImagePath] as string;
			
			// Share method type 2 with a configured object link sends a URL whose query string
			// carries the URL-encoded og fields. Otherwise, the og fields are sent as a serialized
			// JSON object.
			if( SCGameVariablesConfigManager.Instance().GetFBOGStoryShareMethodType() == 2 
			   && string.IsNullOrEmpty(fbogStoryObjectLink) == false )
			{
				objType = SCUtilities.GetURLEncode(objType);
				objTitle = SCUtilities.GetURLEncode(objTitle);
				objDesc = SCUtilities.GetURLEncode(objDesc);
				objImagePath = SCUtilities.GetURLEncode(objImagePath);
				
				// For example, with link L and type "dish", title "Cake", description "Sweet" and
				// image path P, the action property is set to
				// L?og_type=dish&og_title=Cake&og_desc=Sweet&og_img= followed by encoded P.
				string objURLPath = string.Format("{0}?og_type={1}&og_title={2}&og_desc={3}&og_img={4}",
				                                  fbogStoryObjectLink,
				                                  objType,
				                                  objTitle,
				                                  objDesc,
				                                  objImagePath);
				
				Dictionary<string, string> data = new Dictionary<string, string>();
				// The Graph parameter name is whatever action property the caller supplies under
				// kFBGraphStoryActionProperty.
				data.Add(inInfo[kFBGraphStoryActionProperty] as string, objURLPath);
				data.Add("fb:explicitly_shared", "true");
				
				string path = inInfo[kFBGraphStoryActionGraphPath] as string;
				FB.API(path, HttpMethod.POST, delegate (IGraphResult result) { HandleResult(result, inDidCompleteSel, inDidFailSel); }, data);
			}
			else
			{
				// The JSON object uses the configured share link as og:url and the unencoded
				// object fields.
				Dictionary<string, string> videoInfoData = new Dictionary<string, string>
				{
					{"fb:app_id", "YOUR_FACEBOOK_APP_ID"},
					{"og:url", shareLink},
					{"og:type", objType },
					{"og:title", objTitle},
					{"og:description", objDesc},
					{"og:image", objImagePath}
				};
				string videoInfo = MiniJSON.Json.Serialize(videoInfoData);
				
				Dictionary<string, string> data = new Dictionary<string, string>();
				data.Add(inInfo[kFBGraphStoryActionProperty] as string, videoInfo);
				data.Add("fb:explicitly_shared", "true");
				
				string path = inInfo[kFBGraphStoryActionGraphPath] as string;
				FB.API(path, HttpMethod.POST, delegate (IGraphResult result) { HandleResult(result, inDidCompleteSel, inDidFailSel); }, data);
			}
		}
		
		public void SendRequest(string inTitle, string inMessage, string inData, object inTarget, CSelectorWithParam inDidCompleteSel, CSelectorWithParam inDidFailSel)
		{
			SCUtilities.mDelayedBackSwitch = true;
			// Opens the app-request dialog with no preset recipients or filters and up to 100
			// recipients. inData travels with the request and inTitle titles the dialog.
			FB.AppRequest(inMessage, null, null, null, new Nullable<int>(100), inData, inTitle, delegate (IAppRequestResult result)
			              {
				HandleResult(result, inDidCompleteSel, inDidFailSel);
			});
			
		}
		
		public void StartRequestForMe(object inTarget, CSelectorWithParam inDidCompleteSel, CSelectorWithParam inDidFailSel)
		{
			// A cached entry for the current user id is returned right away. Otherwise, "/me" is
			// fetched and cached by HandleResultInfo.
			if( this.mUsers.ContainsKey(this.GetUserID()) )
			{
				inDidCompleteSel.Invoke(this.mUsers[this.GetUserID()]);
			}
			else
			{
				FB.API("/me", HttpMethod.GET, delegate (IGraphResult result) { HandleResultInfo(result, inDidCompleteSel, inDidFailSel); });
			}
		}
		
		public void StartRequestForUser(string inID, CSelectorWithParam inDidCompleteSel, CSelectorWithParam inDidFailSel)
		{
			// An empty id is ignored and neither callback runs.
			if( !string.IsNullOrEmpty(inID) )
			{
				if( this.mUsers.ContainsKey(inID) )
				{
					if( inDidCompleteSel != null )
					{
						inDidCompleteSel.Invoke(this.mUsers[inID]);
					}
				}
				else if( this.mUsersRequests.ContainsKey(inID) == false )
				{
					this.mUsersRequests.Add(inID, inID);
					FB.API(string.Format("/{0}", inID), HttpMethod.GET, delegate (IGraphResult result)
					       {
						// Clears the in-flight marker before routing, so a failed id can be
						// requested again.
						if( this.mUsersRequests.ContainsKey(inID) == true )
						{
							this.mUsersRequests.Remove(inID);
						}
						
						if (result == null || !string.IsNullOrEmpty(result.Error) || result.Cancelled) {
							if( inDidFailSel != null )
								inDidFailSel.Invoke(result);
						}
						else if (!string.IsNullOrEmpty(result.RawResult)) {
							
							// Stores the result under the id the server returns, which is what
							// later cache lookups match against.
							string key = System.Convert.ToString(result.ResultDictionary["id"]);
							if( this.mUsers.ContainsKey(key) )
							{
								this.mUsers[key] = result.ResultDictionary;
							}
							else
							{
								this.mUsers.Add(key, result.ResultDictionary);
							}
							
							if( inDidCompleteSel != null )
								inDidCompleteSel.Invoke(result.ResultDictionary);
						}
						else {
							if( inDidFailSel != null )
								inDidFailSel.Invoke(result);
						}
						
					});	
				}
			}
		}
		
		public void StartRequestForData(string inRequestID, object inTarget, CSelectorWithParam inDidCompleteSel, CSelectorWithParam inDidFailSel)
		{
		}
		
		public void StartRequestForProfilePicture(string inID, CSelectorWithParam inDidCompleteSel, CSelectorWithParam inDidFailSel)
		{	
			// Get Profile Picture
			string prefixProfilePictureURL = "https://graph.facebook.com/";
			string postfixProfilePictureURL = "/picture?type=normal";
			// Retina displays ask for the larger picture size.
			if( SCUtilities.IsRetina() )
			{
				postfixProfilePictureURL = "/picture?type=large";
			}
			
			// Start Request for picture
			if( !string.IsNullOrEmpty(inID) )
			{
				// store the selector
				if( inDidCompleteSel != null )
				{
					// Callbacks are collected per id in lists, skipping duplicates, so several
					// callers waiting on one picture are all notified by a single download.
					if( mProfilePictureDidCompleteSels.ContainsKey(inID) == false )
					{
						mProfilePictureDidCompleteSels.Add(inID, new List<CSelectorWithParam>());
					}
					else if( mProfilePictureDidCompleteSels[inID] == null )
					{
						mProfilePictureDidCompleteSels[inID] = new List<CSelectorWithParam>();
					}
					
					if( mProfilePictureDidCompleteSels[inID].Contains(inDidCompleteSel) == false )
					{
						mProfilePictureDidCompleteSels[inID].Add(inDidCompleteSel);
					}
				}
				
				if( inDidFailSel != null )
				{
					if( mProfilePictureDidFailSels.ContainsKey(inID) == false )
					{
						mProfilePictureDidFailSels.Add(inID, new List<CSelectorWithParam>());
					}
					else if( mProfilePictureDidFailSels[inID] == null )
					{
						mProfilePictureDidFailSels[inID] = new List<CSelectorWithParam>();
					}
					
					if( mProfilePictureDidFailSels[inID].Contains(inDidFailSel) == false )
					{
						mProfilePictureDidFailSels[inID].Add(inDidFailSel);
					}
				}
				
				// mProfilePictureRequests holds ids with a download in progress. A repeat call
				// only adds its callbacks to the pending download.
				if( mProfilePictureRequests.ContainsKey(inID) == false )
				{
					string picFetchURL = prefixProfilePictureURL + inID + postfixProfilePictureURL;
					
					mProfilePictureRequests.Add(inID, picFetchURL);
					// The coroutine runs on the CCoroutineCreator instance because this class is
					// not a MonoBehaviour.
					CCoroutineCreator.Instance().MakeCoroutine(FetchProfilePicRoutine(inID, picFetchURL));
				}
			}
		}
		
		private System.Collections.IEnumerator FetchProfilePicRoutine(string key, string url)
		{
			// Download profile photo
			Texture2D fbProfilePic = null;
			WWW imageFetcher = new WWW(url);
			yield return imageFetcher;
			
			// Clears the in-flight marker first, so a later request for this id starts a new
			// download.
			if( mProfilePictureRequests.ContainsKey(key) == true )
			{
				mProfilePictureRequests.Remove(key);
			}
			
			if( string.IsNullOrEmpty(imageFetcher.error) == false )
			{
				// On error, each fail callback for this id receives the error string.
				if( mProfilePictureDidFailSels.ContainsKey(key) && mProfilePictureDidFailSels[key] != null )
				{
					for( int i=0; i<mProfilePictureDidFailSels[key].Count; i++)
					{
						if( mProfilePictureDidFailSels[key][i] != null)
							mProfilePictureDidFailSels[key][i].Invoke(imageFetcher.error);
					}
				}
			}
			else
			{
				fbProfilePic = imageFetcher.texture;
				if( fbProfilePic != null )
				{
					// The texture is named after the user id and stored or replaced in
					// mProfilePictures, then marked most recently used.
					fbProfilePic.name = key;
					
					if( mProfilePictures.ContainsKey(key) == true )
					{
						mProfilePictures[key] = fbProfilePic;
					}
					else
					{
						mProfilePictures.Add(key, fbProfilePic);
					}
					
					AddRecentProfilePictureId(key);
					
					if( mProfilePictureDidCompleteSels.ContainsKey(key) && mProfilePictureDidCompleteSels[key] != null )
					{
						for( int i=0; i<mProfilePictureDidCompleteSels[key].Count; i++)
						{
							if( mProfilePictureDidCompleteSels[key][i] != null)
								mProfilePictureDidCompleteSels[key][i].Invoke(mProfilePictures);
						}
					}
					
					// FIFO
					while( mProfilePictures.Count > mMaxProfilePictures && mRecentProfilePictures.Count > 0 )
					{
						int availableIdx = 0;
						for( availableIdx=0; availableIdx<mRecentProfilePictures.Count; availableIdx++)
						{
							if( key != mRecentProfilePictures[availableIdx]
							   && ((string.IsNullOrEmpty(this.GetUserID()) == false && mRecentProfilePictures[availableIdx] != this.GetUserID()) || (string.IsNullOrEmpty(this.GetUserID()) == true)) )
							{
								break;
							}
							else
							{
								continue;
							}
						}
						
						// When the scan finds no candidate, availableIdx equals the count and the
						// loop stops, so the cache can stay above the cap.
						if( 0 <= availableIdx && availableIdx < mRecentProfilePictures.Count )
						{
							// RemoveUserInfo also drops the id from mRecentProfilePictures, which
							// shrinks the list that each pass scans.
							RemoveUserInfo(mRecentProfilePictures[availableIdx]);
						}
						else
						{
							break;
						}
					}
				}
				
			}
			
			// clear sel dctionary
			if( mProfilePictureDidCompleteSels.ContainsKey(key) == true )
				mProfilePictureDidCompleteSels.Remove(key);
			if( mProfilePictureDidFailSels.ContainsKey(key) == true )
				mProfilePictureDidFailSels.Remove(key);
		}
		
		/// <summary>
		/// Unregisters a callback from every pending id without cancelling any download. Call this
		/// when the receiver goes away before the picture arrives.
		/// </summary>
		public void RemoveProfilePictureDidCompleteSelector(CSelectorWithParam inDidCompleteSel)
		{
			foreach(KeyValuePair<string, List<CSelectorWithParam>> itemPair in mProfilePictureDidCompleteSels )
			{
				if( itemPair.Value != null && itemPair.Value.Contains(inDidCompleteSel) )
				{
					itemPair.Value.Remove(inDidCompleteSel);
				}
			}
		}
		
		public void RemoveProfilePictureDidFaileSelector(CSelectorWithParam inDidFailSel)
		{
			foreach(KeyValuePair<string, List<CSelectorWithParam>> itemPair in mProfilePictureDidFailSels )
			{
				if( itemPair.Value != null && itemPair.Value.Contains(inDidFailSel) )
				{
					itemPair.Value.Remove(inDidFailSel);
				}
			}
		}
		
		
		/// <summary>
		/// Deletes the Graph object whose id is given, which is used as the API path. An empty id
		/// is ignored.
		/// </summary>
		public void DeleteRequest(string inRequestID, object inTarget, CSelectorWithParam inDidCompleteSel, CSelectorWithParam inDidFailSel)
		{
			if( !string.IsNullOrEmpty(inRequestID) )
			{
				FB.API(inRequestID, HttpMethod.DELETE, delegate (IGraphResult result) { HandleResult(result, inDidCompleteSel, inDidFailSel); } );	
			}
		}
		
		public void FetchAppFriendsInfos(object inTarget, CSelectorWithParam inDidCompleteSel, CSelectorWithParam inDidFailSel)
		{
			// Clears results from any earlier fetch before the first page, since HandleFriendInfo
			// only adds entries.
			this.mUserAppFriendsInfos.Clear();
			
			FB.API("/me/friends?fields=name,installed,first_name", HttpMethod.GET, delegate (IGraphResult result){ this.HandleFriendInfo(result, inDidCompleteSel, inDidFailSel); });
		}
		
		public string GetUserID()
		{
			string userID = string.Empty;
			if( AccessToken.CurrentAccessToken != null )
			{
				// Empty string when no access token is held.
				userID = AccessToken.CurrentAccessToken.UserId;
			}
			
			return(userID);
		}

		public string GetProfileNameFromID(string inID)
		{
			string outName = string.Empty;
			
			// Returns an empty string when the user is not cached. The entry is expected to be a
			// dictionary with a "name" field.
			if( this.mUsers.ContainsKey(inID) )
			{
				Dictionary<string, object> userInfo = this.mUsers[inID] as Dictionary<string, object>;
				outName = Convert.ToString(userInfo["name"]);
			}
			
			return(outName);
		}
		
		public Texture2D GetProfilePictureImageRefFromID(string inID)
		{
			Texture2D outImageRef = null;
			
			if( string.IsNullOrEmpty(inID) == false )
			{
				if( mProfilePictures.ContainsKey(inID) )
				{
					// A cache hit also refreshes the id's recency, which protects it from
					// eviction.
					AddRecentProfilePictureId(inID);
					outImageRef = (Texture2D)mProfilePictures[inID];
				}
			}
			return(outImageRef);
		}
		
		
		public Sprite GetProfilePictureSpriteFromID(string inID)
		{
			Sprite outSpriteRef = null;
			
			if( string.IsNullOrEmpty(inID) == false )
			{
				if( mProfileSprites.ContainsKey(inID) == true )
				{
					AddRecentProfilePictureId(inID);
					outSpriteRef = (Sprite)mProfileSprites[inID];
				}
				else
				{
					// Builds the sprite lazily from the cached texture, with a centered pivot and
					// 100 pixels per unit, and caches it. If the texture is not cached, it returns
					// null without starting a download.
					Texture2D imageTexture = GetProfilePictureImageRefFromID(inID);
					if( imageTexture != null )
					{
						Rect spriteRect = new Rect(0.0f, 0.0f, (float)imageTexture.width, (float)imageTexture.height);
						outSpriteRef = Sprite.Create(imageTexture, spriteRect, new Vector2(0.5f, 0.5f), 100);
						outSpriteRef.name = inID;
						mProfileSprites.Add(inID, outSpriteRef);
					}
				}
			}

			return(outSpriteRef);
		}
		
		public void AddRecentProfilePictureId(string inID)
		{
			if( string.IsNullOrEmpty(inID) == false )
			{
				// Moves the id to the end of the list, so index 0 is always the least recently
				// used id.
				if( mRecentProfilePictures.Contains(inID) == true )
				{
					mRecentProfilePictures.Remove(inID);
				}
				
				mRecentProfilePictures.Add(inID);
			}
		}
		
		/// <summary>
		/// Drops every cached item for the id: sprite, texture, recency entry and user info.
		/// Pending callbacks and in-flight downloads are left alone.
		/// </summary>
		public void RemoveUserInfo(string inID)
		{
			if( string.IsNullOrEmpty(inID) == false )
			{
				// delete out data
				if( mProfileSprites.ContainsKey(inID) == true )
				{
					mProfileSprites.Remove(inID);
				}
				
				if( mProfilePictures.ContainsKey(inID) == true )
				{
					mProfilePictures.Remove(inID);
				}
				
				if( mRecentProfilePictures.Contains(inID) == true )
				{
					mRecentProfilePictures.Remove(inID);
				}
				
				if( mUsers.ContainsKey(inID) == true )
				{
					mUsers.Remove(inID);
				}
			}
		}
		
		/// <summary>
		/// mNativeAdRequests is a queue that only loads its head. Loading starts when the queue
		/// goes from empty to one entry, and later entries wait until the head loads or fails.
		/// </summary>
		private void AddNativeAdRequest(string placementID)
		{
			if( mNativeAdRequests.Contains(placementID) == false )
				mNativeAdRequests.Add(placementID);
			
			if( mNativeAdRequests.Count == 1 )
				HandleFirstNativeAdRequest();
		}
		
		private void RemoveNativeAdRequest(string placementID)
		{
			for(int i=0; i<mNativeAdRequests.Count; i++)
			{
				if( mNativeAdRequests[i].Equals(placementID) )
				{
					mNativeAdRequests.RemoveAt(i);
					break;
				}
			}
			
			// Runs after every removal, even when the id was not found, so the new head, if any,
			// starts loading.
			HandleFirstNativeAdRequest();
		}
		
		private void HandleFirstNativeAdRequest()
		{
			// Skips the head when an ad for that placement is already stored. The new ad is given
			// this object as its delegate, so its outcome returns through FBNativeAdDidLoad or
			// FBNativeAdDidFailWithError.
			if( mNativeAdRequests.Count > 0 && mNativeAds.ContainsKey(mNativeAdRequests[0]) == false )
			{
				CFBNativeAd nativeAd = new CFBNativeAd(mNativeAdRequests[0], this);
				nativeAd.LoadAd();
			}
		}
		
		/// <summary>
		/// Returns a new list of the stored ads, in dictionary order.
		/// </summary>
		public List<CFBNativeAd> NativeAds()
		{
			List<CFBNativeAd> outNativeAds = new List<CFBNativeAd>();
			foreach(string placementID in mNativeAds.Keys)
			{
				outNativeAds.Add(mNativeAds[placementID]);
			}
			
			return(outNativeAds);
		}
		
		public void SetNativeAdDelegate(CFacebookNativeAdDelegate nativeDelegate)
		{
			// Outer delegate that receives each native-ad event after this class has updated its
			// own state. It may be null.
			this.mNativeAdDelegate = nativeDelegate;
		}

		public CFacebookNativeAdDelegate GetNativeAdDelegate()
		{
			return(this.mNativeAdDelegate);
		}

		public bool IsLoadingNativeAdWithPlacementID(string placementID)
		{
			bool outBool = false;
			// True while the placement is anywhere in the queue, whether it is loading or waiting.
			for( int i=0; i<mNativeAdRequests.Count; ++i )
			{
				if( mNativeAdRequests[i].Equals(placementID) )
				{
					outBool = true;
					break;
				}
			}
			
			return(outBool);
		}
		
		public void FBNativeAdDidLoad(CFBNativeAd inNativeAd)
		{
			// Handle Request
			RemoveNativeAdRequest(inNativeAd.placementID);
			
			// Store the ad
			mNativeAds[inNativeAd.placementID] = inNativeAd;
			
			// Propage to other selector
			if( mNativeAdDelegate != null )
			{
				mNativeAdDelegate.FBNativeAdDidLoad(inNativeAd);
			}
		}

		public void FBNativeAdWillLogImpression(CFBNativeAd inNativeAd)
		{
			if( mNativeAdDelegate != null )
			{
				mNativeAdDelegate.FBNativeAdWillLogImpression(inNativeAd);
			}
		}

		public void FBNativeAdDidFailWithError(CFBNativeAd inNativeAd, object inError)
		{
			// Handle Request
			RemoveNativeAdRequest(inNativeAd.placementID);
			
			// Propage to other selector
			if( mNativeAdDelegate != null )
			{
				mNativeAdDelegate.FBNativeAdDidFailWithError(inNativeAd, inError);
			}
		}
		
		public void FBNativeAdDidClick(CFBNativeAd inNativeAd)
		{
			if( mNativeAdDelegate != null )
			{
				mNativeAdDelegate.FBNativeAdDidClick(inNativeAd);
			}
		}
		
		public void FBNativeAdDidFinishHandlingClick(CFBNativeAd inNativeAd)
		{
			if( mNativeAdDelegate != null )
			{
				mNativeAdDelegate.FBNativeAdDidFinishHandlingClick(inNativeAd);
			}
		}

		public bool IsAnyNativeAdVisible()
		{
			bool outBool = false;
			// Visibility is judged only by whether the native-ad dialog exists in the dialog
			// manager.
			outBool = SCDialogManager.Instance.DoesDialogExists(SceneHandler.SceneType.FBNativeAdDialog);
			
			return(outBool);
		}

		public void LoadNativeAdWithPlacementID(string inPlacementID)
		{
			if( string.IsNullOrEmpty(inPlacementID) == false )
			{
				// Ignored while the placement is queued or already stored, so each placement has
				// at most one entry in the queue.
				if( this.IsLoadingNativeAdWithPlacementID(inPlacementID) == false && this.mNativeAds.ContainsKey(inPlacementID) == false)
				{
					AddNativeAdRequest(inPlacementID);
				}
			}
		}

		public void UnloadNativeAdWithPlacementID(string inPlacementID)
		{
			CFBNativeAd fbNativeAd = GetNativeAdWithPlacementID(inPlacementID);
			if( fbNativeAd != null )
			{
				// Disposes the stored ad and forgets it, so a later load creates a fresh ad. An id
				// with no stored ad is left untouched, even if it is still queued.
				fbNativeAd.Dispose();
				
				mNativeAds.Remove(inPlacementID);
				mNativeAdRequests.Remove(inPlacementID);
			}
		}

		public CFBNativeAd GetNativeAdWithPlacementID(string inPlacementID)
		{
			if( mNativeAds.Count > 0 && mNativeAds.ContainsKey(inPlacementID) )
			{
				return(mNativeAds[inPlacementID]);
			}
			
			return(null);
		}
		
		public bool IsNativeAdLoaded(string inPlacementID)
		{
			// An ad counts as loaded only once it is stored and its cover texture is available.
			if( mNativeAds.Count > 0 && mNativeAds.ContainsKey(inPlacementID) && (mNativeAds[inPlacementID].GetCoverTexture() != null) )
			{
				return(true);
			}
			
			return(false);
		}
		
		
		// Private ivar
		private CFacebookNativeAdDelegate mNativeAdDelegate = null;
		
		
		// Public ivar
		public int	 mMaxProfilePictures						= 50;

		/// <summary>
		/// Friend id to name map built across pages by HandleFriendInfo.
		/// </summary>
		private Dictionary<string, object>	mUserAppFriendsInfos;
		/// <summary>
		/// Set of user ids with a Graph lookup in flight.
		/// </summary>
		private Dictionary<string, object>	mUsersRequests;
		/// <summary>
		/// Graph user dictionaries, keyed by the "id" field in each response.
		/// </summary>
		private Dictionary<string, object>	mUsers;		// id, data
		
		/// <summary>
		/// Loaded native ads, keyed by placement id.
		/// </summary>
		private Dictionary<string, CFBNativeAd> mNativeAds;
		/// <summary>
		/// Queue of placement ids waiting to load. Index 0 is the one being loaded.
		/// </summary>
		private List<string>					mNativeAdRequests;
		
		private Dictionary<string, object>		mProfileSprites;
		private Dictionary<string, object>		mProfilePictures;
		/// <summary>
		/// User id to picture URL for downloads still in progress.
		/// </summary>
		private Dictionary<string, object>		mProfilePictureRequests;
		/// <summary>
		/// Profile ids from least to most recently used, which drives eviction.
		/// </summary>
		private List<string>					mRecentProfilePictures;	// Q
		/// <summary>
		/// Per-id callbacks waiting on a picture download, removed when it finishes.
		/// </summary>
		private Dictionary<string, List<CSelectorWithParam>>	mProfilePictureDidCompleteSels;
		private Dictionary<string, List<CSelectorWithParam>>	mProfilePictureDidFailSels;

		/// <summary>
		/// Starts true, so IsSessionOpen is false until a login or token refresh succeeds.
		/// </summary>
		private bool mIsLoggedout	= true;
		private bool mIsLoggingIn	= false;
		
		/// <summary>
		/// Permission names passed to the login methods and checked in the access token.
		/// </summary>
		public static string kFBPermissionEmail			 = "email";
		public static string kFBPermissionPublicProfile  = "public_profile";
		public static string kFBPermissionPublishActions = "publish_actions";
		public static string kFBPermissionUserFriends    = "user_friends";
		
		/// <summary>
		/// Keys expected in the inInfo dictionary given to PublishOpenGraphStoryUsingAPI.
		/// </summary>
		public static string kFBGraphStoryObjectTitle    					= "obj_title";
		public static string kFBGraphStoryObjectType    					= "obj_type";
		public static string kFBGraphStoryObjectCaption    					= "obj_caption";
		public static string kFBGraphStoryObjectDescription 				= "obj_desc";
		public static string kFBGraphStoryObjectURL    						= "obj_url";
		public static string kFBGraphStoryObjectImagePath    				= "obj_img_path";
		public static string kFBGraphStoryActionType    					= "act_type";
		public static string kFBGraphStoryActionProperty   					= "act_propty";
		public static string kFBGraphStoryActionGraphPath   				= "act_graph_path";
		
		/// <summary>
		/// Keys expected in the inInfo dictionary given to ShareUsingFeedDialog.
		/// </summary>
		public static string kFBShareLink							= "link";
		public static string kFBShareName							= "name";
		public static string kFBShareCaption						= "cap";
		public static string kFBShareImageURL						= "img_url";
		public static string kFBShareDescription					= "desc";
	}
}
