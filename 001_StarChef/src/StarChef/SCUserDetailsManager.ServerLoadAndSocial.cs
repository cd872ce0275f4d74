/*
 * Keeps the player's server-fed, social, achievement, offer and purchase state inside the partial
 * SCUserDetailsManager. Most mutators set mIsDataUpdated to flag the change. Several methods first
 * check whether the current user scene is the player's own (eSCUserSceneSelf), so a friend's scene
 * never changes the player's likes, collectibles or helpers. UpdateUserDetails is the periodic
 * entry point: it runs the gift, request and friend-request expiry sweeps, each only when its list
 * has entries. SyncInAppPurchaseDetails extends the ad-hide window, posts a tracking request, and
 * its completion callback stores the player's total spend.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace StarChef
{
	public partial class SCUserDetailsManager
	{
		/// <summary>
		/// Reads inJsonObject["server_u_details"]["rest_lks"]; a null payload, a missing key or a
		/// non-dictionary value leaves all state unchanged. Convert.ToInt32 accepts whatever
		/// numeric type the JSON parser boxed (long, double, numeric string), so the value need not
		/// already be an int.
		/// </summary>
		public void LoadServerScoreInfo(Dictionary<string, object> inJsonObject)
		{
			if ( inJsonObject != null && inJsonObject.ContainsKey("server_u_details") )
			{
				Dictionary<string, object> usersDetails = inJsonObject["server_u_details"] as Dictionary<string, object>;
				if ( usersDetails != null && usersDetails.ContainsKey("rest_lks") )
				{
					// The same server field holds the player's own likes or the visited friend's
					// likes, depending on the current scene; only the player's own count posts
					// achievements.
					if ( SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
					{
						mRestaurantLikes = Convert.ToInt32(usersDetails["rest_lks"]);
						PostInVogueAchievements();
					}
					else
					{
						mFriendRestaurantLikes = Convert.ToInt32(usersDetails["rest_lks"]);
					}
				}
			}
		}
		
		/// <summary>
		/// Applies what the player collected while visiting a friend, and only when back in the
		/// player's own scene. The keys are copied into a list and each count is then looked up
		/// again; a key that is no longer present counts as 0.
		/// </summary>
		public void UpdateCollectiblesFromFriendVisit()
		{
			if ( SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf )
			{
				Dictionary<uint,int> collectibleMap	= SCUserStateManager.Instance.GetCollectiblesCollectedFromFriendMap( );
				List<uint> keys						= new List<uint>( );

				keys.Clear();
				foreach( KeyValuePair<uint, int> itemPair in collectibleMap )
				{
					keys.Add( itemPair.Key );
				}

				for( int itemIndex = 0; itemIndex < keys.Count; ++itemIndex ) 
				{
					int count = 0;
					if( collectibleMap.ContainsKey( keys[itemIndex] ) )
					{
						count = collectibleMap[ keys[itemIndex] ];
					}

					// Only the six collectible types go into mCollectibleMap, and their counts add
					// to any existing count. Cash, coins and goodies go through their own add
					// methods. Every other type, including Xp, is ignored.
					switch (keys[itemIndex]) 
					{
						case (uint)SCCollectibleSubTypes.eSCCollectibleType1:
						case (uint)SCCollectibleSubTypes.eSCCollectibleType2:
						case (uint)SCCollectibleSubTypes.eSCCollectibleType3:
						case (uint)SCCollectibleSubTypes.eSCCollectibleType4:
						case (uint)SCCollectibleSubTypes.eSCCollectibleType5:
						case (uint)SCCollectibleSubTypes.eSCCollectibleType6:
						{
							if( mCollectibleMap.ContainsKey( keys[itemIndex] ) )
							{
								mCollectibleMap[keys[itemIndex]] = mCollectibleMap[keys[itemIndex]] + count;
							}
							else
							{
								mCollectibleMap.Add( keys[itemIndex], count );
							}
							mIsDataUpdated = true;
							break;
						}
						case (uint)SCCollectibleSubTypes.eSCCollectibleTypeCash:
						{
							AddToCashCount( count, true, false );
							break;
						}
						case (uint)SCCollectibleSubTypes.eSCCollectibleTypeCoin:
						{
							AddToCoinsCount( count, true, false );
							break;
						}
						case (uint)SCCollectibleSubTypes.eSCCollectibleTypeGoodies:
						{
							AddToPurchasedGoodies( count, true );
							break;
						}
                            case (uint)SCCollectibleSubTypes.eSCCollectibleTypeXp:
                            {
                                break;
                            }
						default:
						{
							break;
						}
					}
				}
			
				// The achievement value is the number of distinct types in the map, not the sum of
				// counts. For example {Type1: 3, Coin: 50} posts 2 to all three tiers. Xp and
				// unknown types are still counted here even though the switch skips them.
				if (collectibleMap.Count > 0)
				{
					SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCHelloNeighbor_I, collectibleMap.Count, true);
					SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCHelloNeighbor_II, collectibleMap.Count, true);
					SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCHelloNeighbor_III, collectibleMap.Count, true);
					
				}

				// Comes after both the loop and the achievement posts, because both read
				// collectibleMap.
				SCUserStateManager.Instance.ResetCollectiblesCollectedFromFriendScene(); 
			}
		}
		
		public void SetGoodiesRefillStartTime(double inStartTime)
		{
			mGoodiesRefillStartTime = inStartTime;
			mIsDataUpdated = true;
		}

		public void SetCashCreditAsGiftTime( double inCreditTime )
		{
			mLastCashCreditAsGiftTime	= inCreditTime;
			mIsDataUpdated				= true;
		}

		/// <summary>
		/// Copies the three fields into the existing mUserFacebookInfo rather than keeping the
		/// inUserInfo reference; a null argument throws NullReferenceException.
		/// </summary>
		public void SetUserFacebookInfo(SCUserFaceBookInfo inUserInfo)
		{
			mUserFacebookInfo.mFaceBookID		= inUserInfo.mFaceBookID;
			mUserFacebookInfo.mFaceBookName		= inUserInfo.mFaceBookName;
			mUserFacebookInfo.mFaceBookImage	= inUserInfo.mFaceBookImage;
			
			mIsDataUpdated						= true;
		}
		
		public void SetOrderNowState(int inState)
		{
			mOrderNowState	= inState;
			mIsDataUpdated	= true;
		}
		
		public void SetOrderedItem(int inItem)
		{
			mOrderedItem	= inItem;
			mIsDataUpdated	= true;
		}

		/// <summary>
		/// Ads count from game start until a purchase is made; after that they count from the last
		/// purchase plus the hide duration. Example: last purchase 1000, hide 3600 gives a start of
		/// 4600.
		/// </summary>
		public double GetAdDisplayStartTime()
		{
			double dispStartTime        = Instance.GetGameStartTime();
			var lastInAppTime           = GetLastInAppTime();
			
			if( lastInAppTime > 0 )
			{
				dispStartTime           = lastInAppTime + GetAdHideDuration();
			}
			return dispStartTime;
		}

		/// <summary>
		/// Returns null while the display start is still in the future, so ads stay hidden.
		/// Otherwise the elapsed time, truncated to int, picks the tier: now 5000 with start 4600
		/// asks for the tier covering 400.
		/// </summary>
		SCAdTierInfo GetAdTierInfo()
		{
			SCAdTierInfo pkTierInfo = null;
			var curretTime      = SCGameTimeManager.Instance().GetCurrentTime();
			var dispStartTime   = GetAdDisplayStartTime();
			var dispTime        = curretTime - dispStartTime;
			if( 0 <= dispTime )
			{
				pkTierInfo      = SCGameVariablesConfigManager.Instance().GetAdTierInfoForDuration((int)dispTime);
			}
			return pkTierInfo;
		}
		
		/// <summary>
		/// Returns an empty string, not null, when no tier applies.
		/// </summary>
		public string GetAdPlacementKey(int adPlacementKey)
		{
			string retVal       = string.Empty;
			var tierInfo        = GetAdTierInfo();
			if( null != tierInfo )
			{
				retVal          = tierInfo.GetPlacementKey(adPlacementKey);
			}
			return retVal;
		}
		
		/// <summary>
		/// Unlike GetAdPlacementKey, this returns null rather than an empty list when no tier
		/// applies, so callers must check for null.
		/// </summary>
		public List<string> GetAdPlacementKeys()
		{
			List<string> retVal = null;
			var tierInfo = GetAdTierInfo();
			if( null != tierInfo )
			{
				retVal          = tierInfo.GetPlacementKeys();
			}
			return retVal;
		}
		
		public int GetDaysSinceInstall()
		{
			// Both times are truncated to long before the day difference is taken; a negative
			// result, such as a game start time ahead of the clock, is clamped to 0.
			var daysSinceInstall = SCUtilities.GetDayDifference( (long)Instance.GetGameStartTime(), (long)SCGameTimeManager.Instance().GetCurrentTime() );
			return daysSinceInstall > 0 ? daysSinceInstall : 0;
		}
		
		public int GetDaysSinceLastInappPurchase()
		{
			var curretTime          = SCGameTimeManager.Instance().GetCurrentTime();
			var lastInAppTime       = GetLastInAppTime();
			
			var daysSinceLastInapp  = SCUtilities.GetDayDiff(curretTime, lastInAppTime);
			// Negative day differences are clamped to 0.
			return daysSinceLastInapp > 0 ? daysSinceLastInapp : 0;
		}
		
		public void SetOrderNowBreakStartTime(double inTime)
		{
			mOrderNowBreakStartTime	= inTime;
			mIsDataUpdated			= true;
		}
		
		/// <summary>
		/// Hidden below the unlock level. Shown between the unlock level and the Restaurant Vote
		/// level. At or above the vote level, shown only once tutorial step 135 is done. Example
		/// with unlock 5 and vote 10: level 3 gives false, 7 gives true, 12 before the step gives
		/// false.
		/// </summary>
		public bool CanShowDailyLoginBonus()
		{
			var currentLevel		= GetCurrentLevelNumber();
			bool canShow			= true;
			
			if ((long)currentLevel < SCGameVariablesConfigManager.Instance().GetDailyLoginBonusUnlockLevel())
			{
				canShow = false;
			}
			
			// Restaurant Vote unlock level and tutorial step 135 completed check
			else if ((long)currentLevel >= SCGameVariablesConfigManager.Instance().GetRestaurantVoteLevel() && SCTutorialManager.Instance().IsTutorialStepCompleted(135u) == false)
			{
				canShow = false;
			}
			
			return canShow;
		}
		
		public void SetDailyBonusLoginTime(double inTime)
		{
			mDailyBonusLoginTime				 = inTime;
			mIsDataUpdated						 = true;
		}
		
		public void SetDailyBonusConsecutiveLoginCount(int inCount)
		{
			mConsecutiveLoginCount				 = inCount;
			mIsDataUpdated						 = true;
		}

		public void SetDailyBonusCredited(bool inState)
		{
            mIsDailyBonusCredited				 = inState;
			mIsDataUpdated						 = true;
		}
		
		public void SetIsDailyBonusRandomGiftTapped(bool inState)
		{
			mIsDailyBonusRandomGiftTapped 		 = inState;
			mIsDataUpdated						 = true;
		}
		
		/// <summary>
		/// The first send time is kept for a friend id, so a repeat call does not restart the
		/// expiry timer; the dirty flag is set either way.
		/// </summary>
		public void AddFriendIdToGiftSentList(string inId)
		{
			if (mGiftSentFriendList.ContainsKey(inId) == false)
			{
				mGiftSentFriendList.Add(inId, SCGameTimeManager.Instance().GetCurrentTime());
			}
			
			mIsDataUpdated = true;
		}
		
		/// <summary>
		/// Null and empty ids are refused. An id stays blocked until UpdateSentGiftRefreshTime
		/// removes its entry.
		/// </summary>
		public bool CanSendGiftToFriendId(string inId)
		{
			bool canSend = false;
			
			if ( inId != null && inId != string.Empty && mGiftSentFriendList.ContainsKey(inId) == false)
			{
				canSend = true;
			}
			
			return canSend;
		}
		
		/// <summary>
		/// As with gifts, the first request time is kept and only the expiry sweep frees the id
		/// again.
		/// </summary>
		public void AddRequestToFriendList(string inId)
		{
			if (mRequestedToFriendList.ContainsKey(inId) == false)
			{
				mRequestedToFriendList.Add(inId, SCGameTimeManager.Instance().GetCurrentTime());
			}
			
			mIsDataUpdated = true;
		}
		
		public bool CanRequestToFriendId(string inId)
		{
			bool canRequest = false;
			
			if ( inId != null && inId != string.Empty && mRequestedToFriendList.ContainsKey(inId) == false)
			{
				canRequest = true;
			}
			
			return canRequest;
		}

		/// <summary>
		/// Entries are removed only by UpdateAddFriendRequestTime, one day after being added.
		/// </summary>
		public void AddFriendRequestIdToList(string inRequestId)
		{
			if (mAddFriendRequestIdList.ContainsKey(inRequestId) == false)
			{
				mAddFriendRequestIdList.Add(inRequestId, SCGameTimeManager.Instance().GetCurrentTime());
			}

			mIsDataUpdated = true;
		}

        /// <summary>
        /// Prevents duplicate helper ids. RemoveHelperIdFromGiftSentList clears the mark when a
        /// helper is dropped or replaced.
        /// </summary>
        public void AddHelperIdToGiftSentList(string inId)
        {
            if (!mGiftSentHelperList.Contains(inId))
            {
                mGiftSentHelperList.Add(inId);
            }
            mIsDataUpdated = true;
        }

        public void RemoveHelperIdFromGiftSentList(string inId)
        {
            if (mGiftSentHelperList.Contains(inId))
            {
                mGiftSentHelperList.Remove(inId);
            }
            mIsDataUpdated = true;
        }

        public bool IsHelperIdExistInGiftSentList(string inId)
        {
            bool ret = false;
            if (mGiftSentHelperList.Contains(inId))
            {
                ret = true;
            }
            return ret;
        }
		
		/// <summary>
		/// Each sweep runs only when its list is non-empty, which avoids reading time and config
		/// for nothing.
		/// </summary>
		public void UpdateUserDetails( float inVal)
		{
			if (mGiftSentFriendList.Count > 0)
			{
				UpdateSentGiftRefreshTime();
			}
			if (mRequestedToFriendList.Count > 0)
			{
				UpdateRequestRefreshTime();
			}

			if (mAddFriendRequestIdList.Count > 0)
			{
				UpdateAddFriendRequestTime();
			}

		}
		
		/// <summary>
		/// Ids are gathered first and removed in a second loop, because removing from a Dictionary
		/// while enumerating it throws InvalidOperationException.
		/// </summary>
		public void UpdateSentGiftRefreshTime()
		{
			List<string> sentGiftRefershFriendIdList = new List<string>();
			
			double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
			double reloadTimeInSeconds = SCGameTimeManager.Instance().GetDaysInSeconds(SCSocialConfigManager.Instance.GetReloadTimeForGiftSentByUser());
			
			foreach (KeyValuePair<string, double> keyValuePair in mGiftSentFriendList)
			{
				string inKey	= keyValuePair.Key;  
				double inValue	= keyValuePair.Value;
				
				// An entry frees up once the reload period has fully passed, or when IsSameDay
				// matches now with the moment the period ends (which can free it before the full
				// period), or when its timestamp is ahead of now. With reload R, a gift sent at t
				// is freed by now >= t + R at the latest.
				if ( (currentTime - inValue >= reloadTimeInSeconds) || SCUtilities.IsSameDay(currentTime, inValue + reloadTimeInSeconds) || inValue > currentTime)		// Added date check to sear to operator
				{
					sentGiftRefershFriendIdList.Add(inKey);
				}
			}
			
			// Delete refresh sent gifts. Allow user to send gift again to the same friend after specified time.
			foreach (string key in sentGiftRefershFriendIdList)
			{
				mGiftSentFriendList.Remove(key);
				mIsDataUpdated = true;
			}
			
		}
		
		/// <summary>
		/// Same sweep as for gifts, but without the same-day test, so a request id waits the full
		/// reload period unless its timestamp is ahead of now.
		/// </summary>
		public void UpdateRequestRefreshTime()
		{
			List<string> requestRefershedFriendIdList		= new List<string>();
			
			double currentTime								= SCGameTimeManager.Instance().GetCurrentTime();
			double reloadTimeInSeconds						= SCGameTimeManager.Instance().GetDaysInSeconds(SCSocialConfigManager.Instance.GetReloadTimeForRequestSentByUser() );
			
			foreach (KeyValuePair<string, double> keyValuePair in mRequestedToFriendList)
			{
				string inKey	= keyValuePair.Key;
				double inValue	= keyValuePair.Value;
				if ((currentTime - inValue >= reloadTimeInSeconds) || inValue > currentTime) // Added date check to sear to operator
				{
					requestRefershedFriendIdList.Add(inKey);
				}
			}
			
			// Delete refresh sent gifts. Allow user to send gift again to the same friend after specified time.
			foreach (string key in requestRefershedFriendIdList)
			{
				mRequestedToFriendList.Remove(key);
				mIsDataUpdated = true;
			}
			
		}

		/// <summary>
		/// The period is a fixed one day instead of a config value. Expired ids are also dropped
		/// from SCFacebookFriend's pending requests before the local entry is removed.
		/// </summary>
		public void UpdateAddFriendRequestTime()       // TO NOTE - Time is 1 day
		{
			List<string> requestRefershedFriendIdList		= new List<string>();
			
			double currentTime								= SCGameTimeManager.Instance().GetCurrentTime();
			double reloadTimeInSeconds						= SCGameTimeManager.Instance().GetDaysInSeconds(1d);
			
			foreach (KeyValuePair<string, double> keyValuePair in mAddFriendRequestIdList)
			{
				string inKey	= keyValuePair.Key;
				double inValue	= keyValuePair.Value;
				if ((currentTime - inValue >= reloadTimeInSeconds) || inValue > currentTime) // Added date check to sear to operator
				{
					// Null or empty keys are never collected, so such entries stay in
					// mAddFriendRequestIdList.
					if (!string.IsNullOrEmpty(inKey))
					{
						requestRefershedFriendIdList.Add(inKey);
					}
				}
			}
			
			// Delete refresh sent gifts. Allow user to send gift again to the same friend after specified time.
			foreach (string key in requestRefershedFriendIdList)
			{
				SCFacebookFriend.Instance.RemoveFriendRequestWithId(key);
				mAddFriendRequestIdList.Remove(key);
				mIsDataUpdated = true;
			}
			
		}
		
		/// <summary>
		/// Builds a new list of the non-null infos; the list can be changed freely, but the info
		/// objects are the same ones stored in mAchievementInfos.
		/// </summary>
		public List<SCUserAchievementInfo> GetUserAchievementInfos()
		{
			List<SCUserAchievementInfo> infoList = new List<SCUserAchievementInfo>();
			
			foreach (KeyValuePair<string, SCUserAchievementInfo> keyValuePair in mAchievementInfos)
			{
				string inKey				= keyValuePair.Key;
				SCUserAchievementInfo inInfo= keyValuePair.Value;
				if (inInfo != null)
				{
					infoList.Add(inInfo);
				}
			}
			
			return infoList;
		}
		
		/// <summary>
		/// Never returns null. A missing or null entry is replaced by a stored default (not
		/// rewarded, value 0, not completed), so later calls return that same object.
		/// </summary>
		public SCUserAchievementInfo GetUserAchievementInfoWithId(string inId)
		{
			SCUserAchievementInfo achievementInfo = null;
			
			if (mAchievementInfos.ContainsKey(inId) == false || mAchievementInfos[inId] == null)
			{
				achievementInfo = new SCUserAchievementInfo();
				achievementInfo.SetId(inId);
				achievementInfo.SetRewarded(false);
				achievementInfo.SetValue(0);
				achievementInfo.SetCompleted(false);
				mAchievementInfos[achievementInfo.GetId()] = achievementInfo;
			}
			else if (mAchievementInfos.ContainsKey(inId))
			{
				achievementInfo = mAchievementInfos[inId];
			}
			
			return achievementInfo;
		}
		
		/// <summary>
		/// Stops at the first completed achievement that has not been rewarded.
		/// </summary>
		public bool DoesAchievementRewardExist()
		{
			bool isReward = false;
			
			foreach (KeyValuePair<string, SCUserAchievementInfo> keyValuePair in mAchievementInfos)
			{
				string inKey						= keyValuePair.Key;
				SCUserAchievementInfo info			= keyValuePair.Value;
				
				if ( info != null && info.IsCompleted() && info.HasRewarded() == false )
				{
					isReward = true;
					break;
				}
			}
			
			return isReward;
		}
		
		/// <summary>
		/// ANDs completion over the group's configured achievements and stops at the first
		/// incomplete one; an empty group counts as completed. Looking up an id that is not yet
		/// stored creates its default entry as a side effect.
		/// </summary>
		public bool IsAchievementGroupCompleted(int inGroupID)
		{
			bool isCompleted = true;
			
			List<SCAchievementInfo> achievementInfoList = SCGameCenterConfig.Instance.GetAchievementInfos(inGroupID);
			
			for (int i = 0; i < achievementInfoList.Count && isCompleted ; i++)
			{
				isCompleted = isCompleted && GetUserAchievementInfoWithId(achievementInfoList[i].GetId()).IsCompleted();
			}
			
			return isCompleted;
		}

		/// <summary>
		/// Like GetUserAchievementInfoWithId, a missing or null entry is created and stored,
		/// stamped with Neuron.CTimeManager's current time, so the same object is returned
		/// afterwards.
		/// </summary>
		public SCUserFBRewardInfo GetUserFBRewardInfoWithId(int inId)
		{
			SCUserFBRewardInfo userRewardInfo = new SCUserFBRewardInfo();

			if (mUserFBRewardInfos.ContainsKey(inId) == false || mUserFBRewardInfos[inId] == null)
			{
				userRewardInfo = new SCUserFBRewardInfo();
				userRewardInfo.SetId(inId);
				userRewardInfo.SetTimestamp(Neuron.CTimeManager.Instance().GetCurrentTime());

				mUserFBRewardInfos[inId] = userRewardInfo;
			}
			else
			{
				userRewardInfo = mUserFBRewardInfos[inId];
			}
			return userRewardInfo;
		}

		/// <summary>
		/// Duplicate ids are ignored, so each reward id appears at most once.
		/// </summary>
		public void AddClaimedSpecialRewardId(int inId)
		{
			// if already have not added
			if (HasClaimedSpecialReward(inId) == false)
			{
				mClaimedSpecialRewardIds.Add(inId);
			}
		}

		public bool HasClaimedSpecialReward(int inId)
		{
			return mClaimedSpecialRewardIds.Contains(inId);
		}

		/// <summary>
		/// Any existing entry is removed first, so the same-day check below always finds nothing
		/// and inStartTime is always stored, replacing the earlier time.
		/// </summary>
		public void AddSpecialEventGoalId(int inId, double inStartTime)
		{
			if (mSpecialEventGoalIdList.ContainsKey(inId))
			{
				mSpecialEventGoalIdList.Remove(inId);
			}

			// If not already added
			if (HasShownSpecialEventGoalWithId(inId, inStartTime) == false)
			{
				mSpecialEventGoalIdList.Add(inId, inStartTime);
			}
		}

        /// <summary>
        /// Same flow as AddSpecialEventGoalId: an existing entry is removed first, then the new
        /// start time is stored.
        /// </summary>
        public void AddDailyChallengeGoalId(int inId, double inStartTime)
        {
            if (mDailyChallengeGoalIdList.ContainsKey(inId))
            {
                mDailyChallengeGoalIdList.Remove(inId);
            }

            // If not already added
            if (HasShownDailyChallengeGoalWithId(inId, inStartTime) == false)
            {
                mDailyChallengeGoalIdList.Add(inId, inStartTime);
            }
        }

		/// <summary>
		/// True only when an entry exists and IsSameDay matches its stored time with inStartTime.
		/// </summary>
		public bool HasShownSpecialEventGoalWithId(int inId, double inStartTime)
		{
			bool hasShown = false;

			if (mSpecialEventGoalIdList.ContainsKey(inId) && SCUtilities.IsSameDay(mSpecialEventGoalIdList[inId], inStartTime))
			{
				// Only if same day
				hasShown = true;
			}
			
			return hasShown;
		}

        public bool HasShownDailyChallengeGoalWithId(int inId, double inStartTime)
        {
            bool hasShown = false;

            if (mDailyChallengeGoalIdList.ContainsKey(inId) && SCUtilities.IsSameDay(mDailyChallengeGoalIdList[inId], inStartTime))
            {
                // Only if same day
                hasShown = true;
            }

            return hasShown;
        }

		/// <summary>
		/// Records the level the player was at when the decor was first received; later calls for
		/// the same id keep that first level.
		/// </summary>
		public void AddSpecialEventDecorId(int inId)
		{
			uint currentLevel = GetCurrentLevelNumber();
			// If not already added
			if (HasGotSpecialEventDecorWithId(inId) == false)
			{
				mSpecialEventDecorItemList.Add(inId, (int)currentLevel);
			}
		}

        /// <summary>
        /// Uses the one-argument HasShownDailyChallengeGoalWithId overload, which checks
        /// mDailyChallengeDecorItemList, so the first recorded level is kept.
        /// </summary>
        public void AddDailyChallengeDecorId(int inId)
        {
            uint currentLevel = GetCurrentLevelNumber();
            // If not already added
            if (HasShownDailyChallengeGoalWithId(inId) == false)
            {
                mDailyChallengeDecorItemList.Add(inId, (int)currentLevel);
            }
        }

		public bool HasGotSpecialEventDecorWithId(int inId)
		{
			bool hasShown = false;
			
			if (mSpecialEventDecorItemList.ContainsKey(inId))
			{
				hasShown = true;
			}
			
			return hasShown;
		}

		/// <summary>
		/// Returns 0 for an id that was never recorded.
		/// </summary>
		public int GetSpecialEventDecorLevelForId(int inId)
		{
			int level = 0;

			if (mSpecialEventDecorItemList.ContainsKey(inId))
			{
				level = mSpecialEventDecorItemList[inId];
			}
			
			return level;
		}

        /// <summary>
        /// Despite the shared name, this overload checks the decor dictionary rather than the goal
        /// dictionary.
        /// </summary>
        public bool HasShownDailyChallengeGoalWithId(int inId)
        {
            bool hasShown = false;

            if (mDailyChallengeDecorItemList.ContainsKey(inId))
            {
                hasShown = true;
            }

            return hasShown;
        }

        public int GetDailyChallengeDecorLevelForId(int inId)
        {
            int level = 0;

            if (mDailyChallengeDecorItemList.ContainsKey(inId))
            {
                level = mDailyChallengeDecorItemList[inId];
            }

            return level;
        }

		/// <summary>
		/// Returns null when no info is stored for the id.
		/// </summary>
		public SCRandomGiftInfo GetSocialRandomGiftInfo( string inID )
		{
			SCRandomGiftInfo randomGiftInfo = null;
			if( mSocialRandomGiftInfos.ContainsKey(inID) )
			{
				randomGiftInfo = mSocialRandomGiftInfos[inID];
			}
			return randomGiftInfo;
		}
		
		/// <summary>
		/// Keyed by the info's own ID; an existing entry with that ID is replaced.
		/// </summary>
		public void AddSocialRandomGiftInfo(SCRandomGiftInfo inInfo)
		{
			if ( inInfo != null )
			{
				mSocialRandomGiftInfos[inInfo.GetID()] = inInfo;
			}
		}
		
		public void RemoveSocialRandomGiftInfo(string inID)
		{
			if( mSocialRandomGiftInfos.ContainsKey(inID) && mSocialRandomGiftInfos[inID] != null )
			{
				mSocialRandomGiftInfos.Remove(inID);
			}
		}

        /// <summary>
        /// Only runs in the player's own scene. A helper with an existing entry is kept as is only
        /// for a catering request whose (object, recipe, slot) is already in the thank-you list.
        /// Otherwise the old entry and its gift-sent mark are removed, and a fresh entry goes to
        /// the front, keeping the list newest first.
        /// </summary>
        public void AddToRequestHelperInfo(SCHelpRequest request)
        {
            if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
            {
                bool add = false;
                foreach (SCRequestHelperInfo helperInfo in mReqHelperInfo)
                {
                    if (helperInfo.GetHelperID() == request.mServedFriendId)
                    {
                        if (request.mRequestType == SCHelpRequestType.eSCHelpRequestTypeCatering && IsCateringHelperAddedToThankyouGiftList(((int)request.mGameObjectId), request.mRecipeId, request.mSlotId) == true)
                        {
                            add = true;
                        }
                        else
                        {
                            RemoveHelperIdFromGiftSentList(helperInfo.GetHelperID());
                            SCRequestHelperInfo tempInfo = helperInfo;
                            mReqHelperInfo.Remove(helperInfo);
                            if (null != tempInfo)
                            {
                                tempInfo = null;
                            }
                        }
                        // The break must follow the Remove above: continuing the foreach after the
                        // list has changed would throw InvalidOperationException.
                        break;
                    }
                }
                if (false == add)
                {
                    SCRequestHelperInfo info = new SCRequestHelperInfo();
                    info.SetHelperID(request.mServedFriendId);
                    info.SetHelperName(request.mServedFriendName);
                    info.SetHelperLvl(request.mLvl);
                    info.SetHelperStar(request.mStar);
                    mReqHelperInfo.Insert(0, info);
                    mHasAnyNewHelper = true;

                    // Catering helpers are registered so a later request for the same object,
                    // recipe and slot keeps this entry.
                    if (request.mRequestType == SCHelpRequestType.eSCHelpRequestTypeCatering)
                    {
                        AddCateringHelperToThankyouGiftList(((int)request.mGameObjectId), request.mRecipeId, request.mSlotId);
                    }
                }
            }
        }
        
        /// <summary>
        /// Trims to the configured maximum by removing from the end, which is the oldest entry,
        /// since new helpers are inserted at index 0. Example: a maximum of 3 with 5 entries
        /// removes the entries at indices 4 and then 3. Each removed helper also loses its
        /// gift-sent mark.
        /// </summary>
        public void RemoveExcessHelperInfo()
        {
            if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
            {
                int cnt = SCGameVariablesConfigManager.Instance().GetMaxHelperCnt();
                while (mReqHelperInfo.Count > cnt)
                {
                    int index = mReqHelperInfo.Count;
                    SCRequestHelperInfo info = mReqHelperInfo[index - 1];
                    if (null != info)
                    {
                        RemoveHelperIdFromGiftSentList(info.GetHelperID());
                        mReqHelperInfo.Remove(info);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the live list, not a copy; changes by the caller affect this manager's state.
        /// </summary>
        public List<SCRequestHelperInfo> GetRequestHelperInfo()
        {
            return mReqHelperInfo;
        }

		/// <summary>
		/// On the first completion only, and only when a current offer exists, its store id, idle
		/// duration and loop flag are copied into mCompletedIAPOfferInfo, with the idle time
		/// starting now.
		/// </summary>
		public void AddCompletedOfferPackWithId(string inPackId)
		{
			if(mCompletedOfferPack.Contains(inPackId) == false)
			{
				mCompletedOfferPack.Add(inPackId);
				if(mInAppOfferInfo != null)
				{
					mCompletedIAPOfferInfo.SetOfferStoreID(mInAppOfferInfo.GetOfferStoreID());
					mCompletedIAPOfferInfo.SetOfferIdleStartTime(SCGameTimeManager.Instance().GetCurrentTime());
					mCompletedIAPOfferInfo.SetOfferIdleDuration(mInAppOfferInfo.GetOfferIdleDuration());
					mCompletedIAPOfferInfo.SetOfferShouldLoop(mInAppOfferInfo.GetOfferShouldLoop());
				}
			}
			mIsDataUpdated = true;
		}
		
		public bool HasShownOfferPackWithId(string inPackId)
		{
			bool found = false;
			if(mCompletedOfferPack.Contains(inPackId) == true)
			{
				found = true;
			}
			return found;
		}

		public void AddViewedOfferPackWithId(string inPackId)
		{
			//Add the id when the scroll is completed and stopped
			if(mViewedOfferPack.Contains(inPackId) == false)
			{
				mViewedOfferPack.Add(inPackId);
			}
		}
		
		public bool IsViewdOfferPackWithId(string inPackId)
		{
			bool found = false;
			found = mViewedOfferPack.Contains(inPackId);
			return found;
		}
		
		/// <summary>
		/// Removes the id from both the completed and the viewed lists, then shrinks their
		/// capacity.
		/// </summary>
		public void RemoveCompletedOfferPackWithId(string inPackId)
		{
			mCompletedOfferPack.Remove(inPackId);
			mViewedOfferPack.Remove(inPackId);
			mCompletedOfferPack.TrimExcess();
			mViewedOfferPack.TrimExcess();
		}

		/// <summary>
		/// Drops ids that the offer config no longer has from both the completed and viewed lists.
		/// They are collected first because removing from mCompletedOfferPack while enumerating it
		/// would throw.
		/// </summary>
		public void UpdateCompletedOffers()
		{
			List<string> toRemovePackIdList = new List<string>();
			foreach (string outPackId in mCompletedOfferPack)
			{
				if(!SCInAppOfferConfigManager.Instance.IsOfferExist(outPackId))
				{
					toRemovePackIdList.Add(outPackId);
				}
			}
			foreach (string removeId in toRemovePackIdList)
			{
				if(mCompletedOfferPack.Contains(removeId))
				{
					mCompletedOfferPack.Remove(removeId);
				}
			}
			foreach (string removeId in toRemovePackIdList)
			{
				if (mViewedOfferPack.Contains(removeId))
				{
					mViewedOfferPack.Remove(removeId);
				}
			}
		}

		/// <summary>
		/// Uses the indexer, so an existing start time for the pack is overwritten.
		/// </summary>
		public void AddOfferPackStartTimeWithId(string inPackId, double inStartTime)
		{
			mOfferPackStartTimeList[inPackId] = inStartTime;
			mIsDataUpdated = true;

		}

		public bool HasStartedShowingOfferWithId(string inPackId)
		{
			bool contains = false;
			if (mOfferPackStartTimeList.ContainsKey(inPackId))
			{
				contains = true;
			}
			return contains;
		}

		/// <summary>
		/// Returns 0 for a null or unknown id; the null check comes first because ContainsKey
		/// throws on a null key.
		/// </summary>
		public double GetOfferStartTimeWithId(string inPackId)
		{
			double startTime = 0;
			if (inPackId != null && mOfferPackStartTimeList.ContainsKey(inPackId))
			{
				startTime = Convert.ToDouble(mOfferPackStartTimeList[inPackId]);
			}
			return startTime;
		}

		public void RemoveOfferPackStartTimeWithId(string inPackId)
		{
			mOfferPackStartTimeList.Remove(inPackId);
			mIsDataUpdated = true;
		}

		public bool IsShowingAnyOfferPack()
		{
			bool bShowing = false;
			if(mOfferPackStartTimeList.Count > 0)
			{
				bShowing = true;
			}
			return bShowing;
		}

		/// <summary>
		/// Returns the live dictionary, not a copy.
		/// </summary>
		public Dictionary<string, double> GetOfferPackStartTimeList()
		{
			return mOfferPackStartTimeList;
		}

		/// <summary>
		/// Starts from the larger of the config base and the stored limit, then adds the garden,
		/// catering and Facebook-friend bonuses when their flags (and, for the first two, terrain
		/// groups 20 and 33) allow; inShouldConsiderUnlock false skips all three. The TelraRa
		/// percentage applies to the total so far: base 100 plus garden 10 gives 110, and a 20%
		/// benefit adds 22, for 132.
		/// </summary>
		public int GetMaxLimitOfGoodies( bool inShouldConsiderUnlock = true )
		{
			int maxGoodyLimit		= 0;
			int baseMaxGoodyLimit	= (int)SCGameVariablesConfigManager.Instance().GetGoodiesMaxCount();

			if (baseMaxGoodyLimit >= mMaxLimitOfGoodies)
			{
				maxGoodyLimit		= baseMaxGoodyLimit;
			}
			else
			{
				maxGoodyLimit		= mMaxLimitOfGoodies;
			}


			if (mUseGardenRestGoodiesMaxLimit == true && inShouldConsiderUnlock == true && SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked( 20 ) == true )
			{
				maxGoodyLimit		+= SCGameVariablesConfigManager.Instance().GetGardenRestaurantGoodiesIncreamentLimit();
			}

			if (mUseCaterUnlkGodyMaxLimit == true && inShouldConsiderUnlock == true && SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked( 33 ) == true )
			{
				maxGoodyLimit		+= SCGameVariablesConfigManager.Instance().GetCateringUnlockGoodiesIncreamentLimit();
			}

			if (mUseFBFriendAddGodyMaxLimit == true && inShouldConsiderUnlock == true)
			{
				maxGoodyLimit		+= SCGameVariablesConfigManager.Instance().GetFBFrdAddGoodiesIncreamentLimit();
			}

			if ( SCTelraRaManager.Instance().IsActive() == true)
			{
				int igValue			= SCTelraRaManager.Instance().GetBenifitValueForBenifitType( TelraRaBenifitType.eIncreasedMaxGoodieLimit );
				// maxGoodyLimit * igValue is integer multiplication; only the division by 100.0f
				// is done in float before rounding.
				maxGoodyLimit		+= Mathf.RoundToInt( maxGoodyLimit * igValue / 100.0f );
			}

			return maxGoodyLimit;
		}

		public void SetMaxLimitOfGoodies(int inMaxLImit)
		{
			mMaxLimitOfGoodies = inMaxLImit;
			mIsDataUpdated = true;

		}
		
		/// <summary>
		/// An empty pack id only requests the stored total (need_total = 1). A null inPackID throws
		/// on Length.
		/// </summary>
		public void SyncInAppPurchaseDetails(string inPackID, double inPackCost, bool isOfferPack = false, bool isSubscriptionPack = false)
		{
			Dictionary<string, object> getDataDictionary = new Dictionary<string, object>();
			
			if (inPackID.Length > 0)
			{
				int lastInappDays		= 0;
				double lastInAppTime	= GetLastInAppTime();
				double gameStartTime	= GetGameStartTime();
				double currentTime		= SCGameTimeManager.Instance().GetCurrentTime();

				// State setup
                mCostOfLastInApp = (float)inPackCost;

                SCGameVariablesConfigManager configInstance = SCGameVariablesConfigManager.Instance();
                // The unused part of the current ad-hide window is carried over and the new
                // purchase's hide time is added. Example: last purchase 1000, duration 3600, now
                // 2000 gives 2600 remaining; adding 1800 makes 4400, and since the last purchase
                // time becomes now, ads stay hidden until 6400.
                float remainningHideTime        = (float)(mLastInAppTime + mAdHideDuration - currentTime);
                if(remainningHideTime < 0)
                {
                    remainningHideTime          = 0;
                }
                float totalNewHideTime          = configInstance.GetAdHideTimeForCashVal(mCostOfLastInApp);
                mAdHideDuration                 = remainningHideTime + totalNewHideTime;

                int purchaseDeltaDays      = SCUtilities.GetDayDiff(currentTime, gameStartTime);
				if (lastInAppTime > 0)
				{
					// The day counts must be taken before SetLastInAppTime below overwrites the
					// last purchase time; -1 marks a first purchase.
					lastInappDays       = SCUtilities.GetDayDiff(currentTime, lastInAppTime);
				}
				else
				{
					lastInappDays       = -1;
				}
			
				SetLastInAppTime(currentTime);
				
				AddToDictionary( getDataDictionary, "purchase_id", inPackID );
				AddToDictionary( getDataDictionary, "storeID", 0 );
				AddToDictionary( getDataDictionary, "isOffer", isOfferPack );
				AddToDictionary( getDataDictionary, "is_subscription", isSubscriptionPack );
				
				// Adding free trial param in IAP Tracking api
				if ( isSubscriptionPack == true && SCTelraRaManager.Instance().IsFreeTrailAvailedForPackID(inPackID) 	 == false)
				{
					AddToDictionary( getDataDictionary, "isFreeTrial", true );
				}
				// pack_cost and storeID are sent as 0; the real cost only affects the ad-hide
				// time.
				AddToDictionary( getDataDictionary, "pack_cost", 0 );
				AddToDictionary( getDataDictionary, "days_since_game_launch", purchaseDeltaDays );
				AddToDictionary( getDataDictionary, "days_since_last_inapp", lastInappDays );
			}
			else
			{
				int needTotal = 1;
				getDataDictionary.Add("need_total", needTotal);
			}
			
			// The three callbacks receive the response; only the completion handler acts on it.
			SCNetworkInterface.Instance().PostRequest( getDataDictionary, SC_MESSAGE_TYPE.SCM_IAP_TRACKING, this, InAppTrackRequestDidStart, InAppTrackRequestDidComplete, InAppTrackRequestDidFail, true );
			mIsDataUpdated = true;
		}
		
		public void InAppTrackRequestDidStart(object inObject)
		{
		}
		
		public void InAppTrackRequestDidComplete(object inObject)
		{
			Dictionary<string, object> returnValue = inObject as Dictionary<string, object>;

			if (returnValue.ContainsKey("message_data"))
			{
				Dictionary<string, object> xmldata = returnValue["message_data"] as Dictionary<string, object>;

				if (xmldata.ContainsKey ("status"))
				{
					int value = Convert.ToInt32(xmldata ["status"]);
					// Only status 301 updates the total spend. A missing "total" sets the total to
					// 0, and that value is still posted as the payer custom dimension.
					if (value == 301)
					{
						float totalVal		= 0.0f;
						if (xmldata.ContainsKey("total"))
						{
							totalVal		= (float)Convert.ToDouble(xmldata["total"]);
						}

						mTotalCostOfAllInApp = totalVal;

						// Post CD4
						SCEventManager.Instance.SetPayerStatusCustomDimension( mTotalCostOfAllInApp );
					}
				}
			}
		}
		
		public void InAppTrackRequestDidFail(object inObject)
		{
		}

		/// <summary>
		/// While the loaded player is at star rating 1 (the rating is truncated to int), all
		/// star-up counters are reset to 0. UpdatedStarUpGoals runs in every case.
		/// </summary>
		public void SaveCurrentStateForStarUp()
		{
			int starRating = (int)GetStarRating();	
			if(mIsLoaded && starRating == 1)
			{
				mStarUpState.mInstalledTableCount		= 0;
				mStarUpState.mInstalledRestDecoCount	= 0;
				mStarUpState.mInstalledKitcDecoCount	= 0;
				mStarUpState.mInstalledFarmDecoCount	= 0;
				mStarUpState.mInstalledGardenDecoCount	= 0;
				mStarUpState.mUnlockedTerrainPlotsCount	= 0;
				mStarUpState.mAddedFriendCount			= 0;
				mStarUpState.mHiredCheffCount			= 0;
				mIsDataUpdated = true;
			}
			UpdatedStarUpGoals();
		}

	}
}
