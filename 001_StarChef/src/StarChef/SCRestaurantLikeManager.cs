/*
 * Singleton tracking restaurant likes: the like count, visitor counts, a list of likers and the
 * set of restaurant ids already liked. Update counts mDelta down and, once the game scene has
 * loaded and the user is in the friend scene at the vote level or above, posts
 * RequestRestaurantLikes and restarts the countdown. Responses reach
 * ServerCommunicationDidComplete, which routes by message type and status to LoadFromJson,
 * RequestLikeRestaurantDidFinish or UpdateRestaurantBotLikeCount, or to the failure handlers.
 * LoadFromJson pushes the counts into SCUserDetailsManager, and LikeRestaurant adds the like
 * locally before the server confirms it.
 */
using System.Collections.Generic;
using UnityEngine;

//----------------------------------------------------------------------
namespace StarChef
{
public class SCRestaurantLikeManager
{
	/// <summary>
	/// Starts at 1 and falls back to 1 on each load that lacks "rest_lks".
	/// </summary>
	protected int mRestaurantLikes;
	protected int mRestaurantLikesByBot;	
	protected int mVisitorsCountToday;
	protected int mVisitorsCountWeek;
	protected int mVisitorsCountAll;
	
	/// <summary>
	/// Players who liked first, then bots; cleared and rebuilt by each load.
	/// </summary>
	protected List<SCPlayerInfo> mLikersInfos;
	/// <summary>
	/// Kept free of duplicates by AddLikedRestaurantId; LoadFromJson never clears it, so ids build
	/// up until ClearLikedRestaurantIds.
	/// </summary>
	protected List<string> mLikedRestaurantIds;

	/// <summary>
	/// Seconds until the next refresh; zero or less means a request is due.
	/// </summary>
	protected float mDelta;
	
	public SCRestaurantLikeManager()
	{
		mDelta = 0;
		mRestaurantLikes = 1;
		mRestaurantLikesByBot = 0;
		mVisitorsCountToday = 0;
		mVisitorsCountWeek = 0;
		mVisitorsCountAll = 0;
		mLikersInfos = new List<SCPlayerInfo>();
		mLikedRestaurantIds = new List<string>();
	}
	
	~SCRestaurantLikeManager()
	{
	}
	
	//---------------------------------------------------------------
	// Singleton implementation
	static readonly SCRestaurantLikeManager instance = new SCRestaurantLikeManager();
	public static SCRestaurantLikeManager Instance
	{
	    get
	    {
	        return instance;
	    }
	}
	
	//---------------------------------------------------------------	
	public int GetRestaurantLikes() {
		return mRestaurantLikes;
	}

	public int GetRestaurantLikesByBot() {
		return mRestaurantLikesByBot;
	}
	
	public List<SCPlayerInfo> GetLikersInfos() {
		return mLikersInfos;
	}
	
	public int GetCountOfVisitorsToday() {
		return mVisitorsCountToday;
	}
	
	public int GetCountOfVisitorsInAWeek() {
		return mVisitorsCountWeek;
	}
	
	public int GetCountOfVisitorsOverAll() {
		return mVisitorsCountAll;
	}
	
	public void LoadFromJson(Dictionary<string, object> inJsonValue)
	{
		if (inJsonValue != null)
		{
			mRestaurantLikes = 1;
			if (inJsonValue.ContainsKey("rest_lks")) {
				mRestaurantLikes = System.Convert.ToInt32(inJsonValue["rest_lks"]);
			}
			
			mLikersInfos.Clear();
			if (inJsonValue.ContainsKey("lkd_plr_infs"))
			{
				List<object> jsonArray = inJsonValue["lkd_plr_infs"] as List<object>;
				// add players who have liked the restaurant
				for (int aIndex = 0; aIndex < jsonArray.Count; aIndex++)				
				{
					SCPlayerInfo aPlayerInfo = new SCPlayerInfo();
					aPlayerInfo.LoadFromJson( jsonArray[aIndex] as Dictionary<string, object> );
					// Likers without a game id or a restaurant name are dropped.
					if (aPlayerInfo.GetGameID().Length > 0 &&
						aPlayerInfo.GetRestaurantName().Length>0)
					{
						mLikersInfos.Add( aPlayerInfo );
					}
				}
			}
			
			// Bots are added only when real likers are fewer than the maximum, and then every bot
			// is appended: with a maximum of 10, 3 players and 5 bots the list holds 8.
			if (mLikersInfos.Count < SCGameVariablesConfigManager.Instance().GetRestaurantLikeMaximumListSize())
			{
				// add bots info to the player's list
				AddBotInfos();
			}
			
			// already voted restaurants in this day
			if (inJsonValue.ContainsKey("vtd_gme_infs"))
			{
				List<object> jsonArray = inJsonValue["vtd_gme_infs"] as List<object>;
				for (int aIndex = 0; aIndex < jsonArray.Count; aIndex++)				
				{
					Dictionary<string, object> aRestaurantVoteDict = jsonArray[aIndex] as Dictionary<string, object>;
					string aRestaurantID = string.Empty;
					
					if (aRestaurantVoteDict.ContainsKey("id"))
						aRestaurantID = aRestaurantVoteDict["id"] as string;
					
					if (aRestaurantID.Length > 0)
					{
						AddLikedRestaurantId( aRestaurantID );
					}
				}
			}
			
			// number of restaurant likes by bot
			if ( inJsonValue.ContainsKey("rest_lks_by_bot") )
			{
				// Left unchanged when the key is absent.
				mRestaurantLikesByBot = System.Convert.ToInt32( inJsonValue["rest_lks_by_bot"] );
			}
			
			if (inJsonValue.ContainsKey("visitors"))
			{
				Dictionary<string, object> aVisitorDict = inJsonValue["visitors"] as Dictionary<string, object>;
				
				// Reset these values
				mVisitorsCountToday = 0;
				mVisitorsCountWeek = 0;
				mVisitorsCountAll = 0;

				if (aVisitorDict.ContainsKey("today"))
					mVisitorsCountToday = System.Convert.ToInt32(aVisitorDict["today"]);
				
				if (aVisitorDict.ContainsKey("week"))
					mVisitorsCountWeek = System.Convert.ToInt32(aVisitorDict["week"]);
				
				if (aVisitorDict.ContainsKey("tot"))
					mVisitorsCountAll = System.Convert.ToInt32(aVisitorDict["tot"]);
				
				SCUserDetailsManager.Instance.SetVisitorCountForToday(mVisitorsCountToday);
				SCUserDetailsManager.Instance.SetVisitorCountForWeek(mVisitorsCountWeek);
				SCUserDetailsManager.Instance.SetVisitorCountOverAll(mVisitorsCountAll);
			}
			
			// Runs on every load with non-null input, even when the response lacks like data.
			SCUserDetailsManager.Instance.SetRestaurantLikes( GetRestaurantLikes() );
			SCGameObjectManager.Instance.ShowRestaurantLikeTrophy(false);
			
			// post achievement immediately after a refresh
			SCUserDetailsManager.Instance.PostInVogueAchievements();
		}
	}

	/// <summary>
	/// Copies each configured bot into a SCPlayerInfo and appends it without clearing, so calling
	/// it twice lists every bot twice.
	/// </summary>
	public void AddBotInfos()
	{
		// add bots to liked restaurant list
		List<SCBotInfo> aBotInfos = SCBotConfigManager.Instance().GetBotInfoMap();
		foreach( SCBotInfo aInfo in aBotInfos)
		{
			// add bot to player list
			SCBotInfo aBotInfo = aInfo;
			
			SCPlayerInfo aPlayerInfo = new SCPlayerInfo();
			aPlayerInfo.SetGameID( aBotInfo.mId );
			aPlayerInfo.SetRestaurantName( aBotInfo.mName );
			aPlayerInfo.SetPhotoPath( aBotInfo.mImagePath );
			aPlayerInfo.SetLevel( aBotInfo.mLevelNumber );
			aPlayerInfo.SetStar( aBotInfo.mStarNumber );
			
			if (aPlayerInfo.GetPhotoPath().Length == 0)
			{
				// Bots without an image path get this fixed image.
				aPlayerInfo.SetPhotoPath( "assets/images/ui_graphics/social_scene/gusteau.png" );
			}
			
			mLikersInfos.Add( aPlayerInfo );
		}		
	}

	/// <summary>
	/// The countdown does not advance before game loading completes. After a request with a refresh
	/// interval of 30, about 30 seconds of frames pass before the next one.
	/// </summary>
	public void Update(float inDelta)
	{
		if( SCUserInterfaceManager.Instance().GetGameScene() != null && 
			SCUserInterfaceManager.Instance().GetGameScene().IsGameLoadingCompleted() )
		{
			// While mDelta is zero or less nothing is subtracted, so a request goes out on the
			// first frame the scene and level conditions hold.
			if( mDelta <= 0 )
			{
				if( SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneFriend && 
					SCUserDetailsManager.Instance.GetCurrentLevelNumber() >= SCGameVariablesConfigManager.Instance().GetRestaurantVoteLevel() )
				{
					// every X seconds refresh list
					RequestRestaurantLikes();
					mDelta = SCGameVariablesConfigManager.Instance().GetRestaurantLikeRefreshInterval();
				}
			}
			else
			{
				mDelta -= (float)inDelta;
			}
		}
	}
	
	/// <summary>
	/// Null entries are skipped, so the result can be shorter than the liker list.
	/// </summary>
	public List<string> GetLikersGameIDs()
	{
		List<string> aLikersArr = new List<string>();
		
		foreach( SCPlayerInfo aInfo in mLikersInfos )
		{
			if( aInfo != null )
			{
				aLikersArr.Add( aInfo.GetGameID() );
			}
		}
		
		return aLikersArr;
	}
	
	/// <summary>
	/// True if any liker's game id is missing from the user's record of previous likers; the loop
	/// checks every liker without stopping early.
	/// </summary>
	public bool HasAnyPlayerLikedRecently()
	{
		bool aCheckForNotification = false;
		
		foreach( SCPlayerInfo aInfo in mLikersInfos )
		{
			var info = aInfo;
			if( info != null )
			{
				// if the player has been like be before, then don't show
				if( SCUserDetailsManager.Instance.HasPlayerLikedPreviously( info.GetGameID() ) == false )
				{
					aCheckForNotification = true;
				}
			}
		}	
		
		return aCheckForNotification;
	}
	
	// *************************************************************************************
	// Server communication methods
	public void ServerCommunicationDidComplete(object inObject)
	{
		// Any status other than 301 or 302, or a response without "status", does nothing.
		Dictionary<string, object> aJsonValue = inObject as Dictionary<string, object>;
		
		if (aJsonValue.ContainsKey("message_type"))
		{
			int aMessageType = 0;
			aMessageType = System.Convert.ToInt32(aJsonValue["message_type"]);
			Dictionary<string, object> aMessageData = aJsonValue["message_data"] as Dictionary<string, object>;
			if (aMessageData.ContainsKey("status"))
			{
				int aStatusCode = 0;
				aStatusCode = System.Convert.ToInt32(aMessageData["status"]);
				if (aStatusCode == 301)
				{
					// success, check message type
					switch ((SC_MESSAGE_TYPE)aMessageType)
					{
						// restaurant likes call
						case SC_MESSAGE_TYPE.SCR_RESTAURANT_LIKES : 
							LoadFromJson( aMessageData );
							break;
							
						// vote for restaurant
						case SC_MESSAGE_TYPE.SCR_VOTE_RESTAURANT : 
							RequestLikeRestaurantDidFinish( aMessageData );
							break;
							
						case SC_MESSAGE_TYPE.SCR_LIKE_RESTAURANT_BY_BOT : 
							// update the data in restaurant likes
							UpdateRestaurantBotLikeCount();
							break;
							
						default:break;
					}
				}
				else if (aStatusCode == 302)
				{
					switch ((SC_MESSAGE_TYPE)aMessageType)
					{					
						// restaurant likes call
						case SC_MESSAGE_TYPE.SCR_RESTAURANT_LIKES : 
							// The whole response goes to the failure handler, which only sets the
							// 60 second retry delay.
							RestaurantLikesRequestDidFail( inObject );
							break;
							
						// vote for restaurant
						case SC_MESSAGE_TYPE.SCR_VOTE_RESTAURANT : 
							RequestLikeRestaurantDidFail( null );
							break;
						
						default:break;
					}
				}		
			}	
		}
	}
	
	/// <summary>
	/// Makes the next Update request a refresh, provided its scene and level checks pass.
	/// </summary>
	public void SetNeedsToRequestRestaurantLikes()
	{
		mDelta = 0;
	}
	
	public void RequestRestaurantLikes()
	{
		Dictionary<string, object> aPostDict = new Dictionary<string, object>();
		// RestaurantLikesRequestDidFail handles a failed post; a 302 status reaches it too.
		SCNetworkInterface.Instance().PostRequest(aPostDict, SC_MESSAGE_TYPE.SCM_RESTAURANT_LIKES, this, null, ServerCommunicationDidComplete, RestaurantLikesRequestDidFail, false );
	}
	
	/// <summary>
	/// Overrides the configured interval, and Update then counts these 60 seconds down before
	/// retrying.
	/// </summary>
	public void RestaurantLikesRequestDidFail( object inObject )
	{
		// send next request after 60 seconds since last failed
		mDelta = 60f;
	}
	
	/// <summary>
	/// For each liker with a Facebook id, requests the profile name and picture only when the
	/// handler has none cached; the callbacks flag the likes dialog to redraw. Each liker with a GC
	/// id triggers its own LoadFriends call.
	/// </summary>
	public void FetchPlayerExtraInfos()
	{
		for (int aIndex = 0; aIndex < mLikersInfos.Count; aIndex++)		
		{
			SCPlayerInfo aPlayerInfo = mLikersInfos[aIndex];

			if (!string.IsNullOrEmpty(aPlayerInfo.GetFBID()))                        
			{
				/// FB PROFILE NAME

				string mPlayerName = CFacebookHandler.SharedManager().GetProfileNameFromID( aPlayerInfo.GetFBID() );
				if( mPlayerName.Length == 0 )
				{
					CFacebookHandler.SharedManager().StartRequestForUser(aPlayerInfo.GetFBID(),
					new Neuron.CSelectorWithParam( FBProfileInfoDidLoad ), null );
				}


				/// FB PROFILE PHOTO

				UnityEngine.Texture2D mPlayerImage = 
					CFacebookHandler.SharedManager().GetProfilePictureImageRefFromID( 
						aPlayerInfo.GetFBID()
						);

				if( mPlayerImage == null )
				{

					CFacebookHandler.SharedManager().StartRequestForProfilePicture(
						aPlayerInfo.GetFBID(),
						new Neuron.CSelectorWithParam( FBProfilePictureDidLoad ), null
						);
				} 
			}

			if (aPlayerInfo.GetGCID().Length > 0)
			{

				SCGameCenterManager.Instance.LoadFriends();
			}
		}
	}
	
	// *************************************************************************************
	// Facebook image and profile fetch callbacks
	public void FBProfilePictureDidLoad( object inObject )
	{
		// Reload your friendscene scroll view 		
		RestaurantLikeDialog aActiveLikeDialog = SceneHandler.Instance().GetDialogScene<RestaurantLikeDialog>(30006);
		
		// Only an open, active dialog is flagged; otherwise the loaded data waits for the next
		// list build.
		if (aActiveLikeDialog != null && aActiveLikeDialog.gameObject.activeSelf )
		{
			aActiveLikeDialog.SetNeedsToUpdateList(true);
		}
	}
	
	public void FBProfileInfoDidLoad( object inObject )
	{
		// Reload your friendscene scroll view 		
		RestaurantLikeDialog aActiveLikeDialog = SceneHandler.Instance().GetDialogScene<RestaurantLikeDialog>(30006);
		
		if (aActiveLikeDialog != null && aActiveLikeDialog.gameObject.activeSelf)
		{
			aActiveLikeDialog.SetNeedsToUpdateList(true);
		}
	}
	
	// ************************************************************************************
	// PUBLICLY CALLABLE METHODS
	public void ClearLikedRestaurantIds()
	{
		mLikedRestaurantIds.Clear();
	}
	
	/// <summary>
	/// Ignores ids already present, so RemoveLikedRestaurantId's single removal clears the id
	/// completely.
	/// </summary>
	public void AddLikedRestaurantId( string inGameId )
	{
		if( !mLikedRestaurantIds.Contains( inGameId ) )
		{
			mLikedRestaurantIds.Add( inGameId );
		}
	}

	public void RemoveLikedRestaurantId( string inGameId )
	{
		mLikedRestaurantIds.Remove( inGameId );
	}

	public bool HasLikedRestaurant( string inGameId )
	{
		return mLikedRestaurantIds.Contains( inGameId );
	}

	/// <summary>
	/// Adds the id locally before the server answers; RequestLikeRestaurantDidFail removes it if
	/// the vote fails.
	/// </summary>
	public void LikeRestaurant()
	{
		Dictionary<string, object> aPostDict = new Dictionary<string, object>();
		
		// current user id is the restaurant being like
		string aRestaurantGameID = SCUserStateManager.Instance.GetGameId();
		AddLikedRestaurantId( aRestaurantGameID );
		
		List<Dictionary<string, object>> aVoteArray = new List<Dictionary<string, object>>();
		Dictionary<string, object> aLikeDict = new Dictionary<string, object>();
		aLikeDict.Add("id", aRestaurantGameID );
		aLikeDict.Add("vote", 1 );
		aVoteArray.Add( aLikeDict );
		
		// Sent as an array holding one vote with value 1.
		aPostDict.Add("votes", aVoteArray.ToArray() );
		SCNetworkInterface.Instance().PostRequest(aPostDict, SC_MESSAGE_TYPE.SCM_VOTE_RESTAURANT, this, null, ServerCommunicationDidComplete, RequestLikeRestaurantDidFail, true );
	}
	
	/// <summary>
	/// Every returned vote id is marked as liked, and each of the three achievements is posted with
	/// the number of votes as its count; aValidVote is set exactly when the array is not empty.
	/// </summary>
	public void RequestLikeRestaurantDidFinish( Dictionary<string, object> inJsonValue )
	{
		if (inJsonValue != null)
		{
			if (inJsonValue.ContainsKey("votes"))
			{
				int aIndex = 0;
				List<object> jsonArray = inJsonValue["votes"] as List<object>;
				bool aValidVote = false;
				
				for (aIndex = 0; aIndex < jsonArray.Count; aIndex++)				
				{
					Dictionary<string, object> aRestaurantVoteDict = jsonArray[aIndex] as Dictionary<string, object>;
					string aRestaurantID = aRestaurantVoteDict["id"] as string;
					AddLikedRestaurantId (aRestaurantID);
					aValidVote = true;
				}

				if (aValidVote) // post at least 1 valid vote
				{
					SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier( 
						SCGameCenterHeader.kGCThumbsUp_I, jsonArray.Count, true );	                    
					
					SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier( 
						SCGameCenterHeader.kGCThumbsUp_II, jsonArray.Count, true );	                    
					
					SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier( 
						SCGameCenterHeader.kGCThumbsUp_III, jsonArray.Count, true );	
				}
			}
		}		
	}
	
	/// <summary>
	/// Rolls back the optimistic like and lowers the matching bot or friend like counter, but never
	/// below zero. It is rolled back only while the user is still in the neighbour restaurant
	/// scene, whose restaurant the like was for.
	/// </summary>
	public void RequestLikeRestaurantDidFail( object inObject )
	{
		if( SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneFriend )
		{
			// vote failed, remove the ID of the restaurant
			RemoveLikedRestaurantId( SCUserStateManager.Instance.GetGameId() );
			// reload restaurant
			
			SCUserInterfaceManager.Instance().GetUserInterfaceScene().UpdateNeighbourTopMenu();
			
			// The Facebook id from user details decides whether the bot counter or the friend
			// counter is lowered.
			if( SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneFriend &&
				SCBotConfigManager.Instance().CheckIsBotId( SCUserDetailsManager.Instance.GetFaceBookInfo().mFaceBookID ) )
			{
				if( SCUserDetailsManager.Instance.GetBotRestaurantLikes () > 0 )
				{
					SCUserDetailsManager.Instance.SetBotRestaurantLikes( SCUserDetailsManager.Instance.GetBotRestaurantLikes() - 1 );
				}
			}
			else
			{
				if( SCUserDetailsManager.Instance.GetFriendRestaurantLikes () > 0 )
				{
					SCUserDetailsManager.Instance.SetFriendRestaurantLikes( SCUserDetailsManager.Instance.GetFriendRestaurantLikes() - 1 );
				}
			}
			
			SCGameObjectManager.Instance.ShowRestaurantLikeTrophy(false);
		}
	}
	
	public void CheckAndLikeRestaurantByBot()
	{
		// get maximum number of bot likes
		int aNumLikes = SCUserDetailsManager.Instance.GetRestaurantLikesByBot();
		// Below the limit the vote is posted; at or above it, "can_like_rest_by_bot" is stored as
		// 0 in PlayerPrefs.
		if ( aNumLikes < SCGameVariablesConfigManager.Instance().GetMaxRestaurantLikesByBot() )
		{
			// if not reached end of this bot's limit, then send the vote
			Dictionary<string, object> aPostDict = new Dictionary<string, object>();
			// No failure callback is given, so a failed post changes no count and is not retried.
			SCNetworkInterface.Instance().PostRequest(aPostDict, SC_MESSAGE_TYPE.SCM_LIKE_RESTAURANT_BY_BOT, this, null, ServerCommunicationDidComplete, null, true );
		}
		else
		{         
			PlayerPrefs.SetInt("can_like_rest_by_bot", 0);
		}
	}
	
	/// <summary>
	/// Runs only after the server reports success, adds one to the user's bot-like count, then
	/// refreshes the like data.
	/// </summary>
	public void UpdateRestaurantBotLikeCount()
	{
		int aBotLikes = SCUserDetailsManager.Instance.GetRestaurantLikesByBot();
		SCUserDetailsManager.Instance.SetRestaurantLikesByBot( aBotLikes + 1 );
		
		// call the rest likes load call
		RequestRestaurantLikes ();		
	}

}

}
