using System;
using System.Collections.Generic;

namespace StarChef
{
	public class SCSocialConfigManager
	{
		private static readonly SCSocialConfigManager instance = new SCSocialConfigManager ();
		
		//activities and their timer duration for facebook friends

		protected SCSocialFriendInfo mSocialFriendInfo;

		//activities and their timer duration for bots

		protected List<SCSocialBotInfo> mSocialBotInfo;
		protected List<SCSocialGiftInfo>	mRandomGiftInfos;

		public SCSocialConfigManager()
		{
			mSocialFriendInfo.mReloadTimeForGiftSentByUser = 0;
			mSocialFriendInfo.mReloadTimeForRequestSentByUser = 0;
			mSocialBotInfo = new List<SCSocialBotInfo>();
			mSocialFriendInfo = new SCSocialFriendInfo();
			mRandomGiftInfos = new List<SCSocialGiftInfo>();
		}
		
		~SCSocialConfigManager()
		{
			mSocialBotInfo.Clear();
			mRandomGiftInfos.Clear();
		}
		
		public static SCSocialConfigManager Instance
		{
			get
			{
				return instance;
			}
		}

		public List<SCSocialGiftInfo> GetRandomGiftInfos()
		{
			return( mRandomGiftInfos );
		}

		public void DeleteInstance()
		{
			mSocialBotInfo.Clear();
			mRandomGiftInfos.Clear();
		}

		//Social config information Loaded from config service
		public void InitFromJSON(Dictionary<string,object> inJsonValue)
		{
			if( inJsonValue != null )
			{
				// Clears the bot and random-gift lists so a reload replaces them. A null argument
				// leaves the current config untouched.
				DeleteInstance();

				if( inJsonValue.ContainsKey( "friend_info" ) )
				{
					Dictionary<string, object> lFriendInfo = inJsonValue[ "friend_info" ] as Dictionary<string, object>;

					// Defaults that apply when "friend_info" exists but lacks a key: no reload
					// delay, 4 gifts per day, gift value 1 and login bonus 1. If "friend_info" is
					// absent, the previous values are kept.
					mSocialFriendInfo.mReloadTimeForGiftSentByUser = 0;
					mSocialFriendInfo.mReloadTimeForRequestSentByUser = 0;
					mSocialFriendInfo.mMaxGiftToFriendsPerDay = 4;
					mSocialFriendInfo.mGiftAmountValue = 1;
					mSocialFriendInfo.mFacebookLoginBonus = 1;
					if( lFriendInfo.ContainsKey( "reload_time_to_send_gift" ) )
					{
						mSocialFriendInfo.mReloadTimeForGiftSentByUser = Convert.ToDouble( lFriendInfo[ "reload_time_to_send_gift" ] );
					}
					if( lFriendInfo.ContainsKey( "reload_time_to_request_gift" ) )
					{
						mSocialFriendInfo.mReloadTimeForRequestSentByUser = Convert.ToDouble( lFriendInfo[ "reload_time_to_request_gift" ] );
					}
					if( lFriendInfo.ContainsKey( "max_gift_to_friends_per_day" ) )
					{
						mSocialFriendInfo.mMaxGiftToFriendsPerDay = Convert.ToInt32( lFriendInfo[ "max_gift_to_friends_per_day" ] );
					}
					if( lFriendInfo.ContainsKey( "gift_value" ) )
					{
						mSocialFriendInfo.mGiftAmountValue = Convert.ToInt32( lFriendInfo[ "gift_value" ] );
					}
					if( lFriendInfo.ContainsKey( "facebook_login_bonus" ) )
					{
						mSocialFriendInfo.mFacebookLoginBonus = Convert.ToInt32( lFriendInfo[ "facebook_login_bonus" ] );
					}
				}

				if( inJsonValue.ContainsKey( "bot_info" ) )
				{
					List<object> lBotInfos = inJsonValue[ "bot_info" ] as List<object>;
					for( int i = 0; i < lBotInfos.Count; ++i )
					{
						SCSocialBotInfo lBotInfo;
						lBotInfo = new SCSocialBotInfo();
						Dictionary<string, object> lNewBot = lBotInfos[ i ] as Dictionary<string, object>;
						lBotInfo.mLevelNumber = 0;
						lBotInfo.mReloadTimeForGiftSentByBot = 0;
						lBotInfo.mReloadTimeForRequestSentByBot = 0;
						lBotInfo.mTimestampToRemoveRequestAcceptedByBot = 0;
						lBotInfo.mTimestampToRemoveGiftSentByBot = 0;
						lBotInfo.mTimestampToRemoveRequestSentByBot = 0;
						lBotInfo.mResponseTimeForUserRequest = 0;

						// The level is read as a signed int and then cast, so a negative value
						// wraps to a very large unsigned level.
						if( lNewBot.ContainsKey( "level_number" ) ) lBotInfo.mLevelNumber = (UInt32)Convert.ToInt32( lNewBot[ "level_number" ] );
						if( lNewBot.ContainsKey( "reload_time_to_send_gift" ) ) lBotInfo.mReloadTimeForGiftSentByBot = Convert.ToDouble( lNewBot[ "reload_time_to_send_gift" ] );
						if( lNewBot.ContainsKey( "reload_time_to_request_gift" ) ) lBotInfo.mReloadTimeForRequestSentByBot = Convert.ToDouble( lNewBot[ "reload_time_to_request_gift" ] );
						if( lNewBot.ContainsKey( "time_stamp_to_remove_accepted_request" ) ) lBotInfo.mTimestampToRemoveRequestAcceptedByBot = Convert.ToDouble( lNewBot[ "time_stamp_to_remove_accepted_request" ] );
						if( lNewBot.ContainsKey( "time_stamp_to_remove_sent_gift" ) ) lBotInfo.mTimestampToRemoveGiftSentByBot = Convert.ToDouble( lNewBot[ "time_stamp_to_remove_sent_gift" ] );
						if( lNewBot.ContainsKey( "time_stamp_to_remove_sent_request" ) ) lBotInfo.mTimestampToRemoveRequestSentByBot = Convert.ToDouble( lNewBot[ "time_stamp_to_remove_sent_request" ] );
						if( lNewBot.ContainsKey( "response_time_for_user_request" ) ) lBotInfo.mResponseTimeForUserRequest = Convert.ToDouble( lNewBot[ "response_time_for_user_request" ] );

						mSocialBotInfo.Add( lBotInfo );
					}
				}
				mRandomGiftInfos = new List<SCSocialGiftInfo>();
				if( inJsonValue.ContainsKey( "rand_gft_infs" ) )
				{
					List<object> lRandGftInfos = inJsonValue[ "rand_gft_infs" ] as List<object>;
					for( int i = 0; i < lRandGftInfos.Count; ++i )
					{
						SCSocialGiftInfo lRandGftInfo = new SCSocialGiftInfo();
						lRandGftInfo.LoadFromJson( lRandGftInfos[ i ] as Dictionary<string, object> );
						mRandomGiftInfos.Add( lRandGftInfo );
					}
				}
			}
		}

		//Returns the reload time for the user to send a gift to a friend
		public double GetReloadTimeForGiftSentByUser()
		{
			double lSeconds = 0;

			//reload time in seconds
			lSeconds = mSocialFriendInfo.mReloadTimeForGiftSentByUser;

			return lSeconds;
		}

		//Returns the reload time for the user to send a request to a friend
		public double GetReloadTimeForRequestSentByUser()
		{
			//reload time in seconds
			double lSeconds = 0;

			lSeconds = mSocialFriendInfo.mReloadTimeForRequestSentByUser;

			return lSeconds;
		}

		//Returns the reload time for a bot to send a gift to the user
		public double GetReloadTimeForGiftSentByBot()
		{
			//reload time in seconds
			double lSeconds = 0;

			//iterating backwards to get the max level bot info
			for( int i = mSocialBotInfo.Count-1; i >= 0; i-- )
			{
				uint lUserLevelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
				if( lUserLevelNumber >= mSocialBotInfo[i].mLevelNumber )
				{
					lSeconds = mSocialBotInfo[i].mReloadTimeForGiftSentByBot;
					break;
				}
			}
			return lSeconds;
		}

		// Returns the max number of gifts the user can send in a day to friends.
		public int GetMaxGiftToFriendsPerDay()
		{
			return( mSocialFriendInfo.mMaxGiftToFriendsPerDay );
		}

		// Returns the amount of gift that is given to a friend when the user sends gift.
		public int GetGiftAmountValue()
		{
			return( mSocialFriendInfo.mGiftAmountValue );
		}

		// Returns the amount of gift given to user when he logs in for the first time in a day after authorising
		// facebook permissions.
		public int GetFacebookLoginBonus()
		{
			return( mSocialFriendInfo.mFacebookLoginBonus );
		}
		//Returns the reload time for a bot to send a request to the user
		public double GetReloadTimeForRequestSentByBot()
		{
			//reload time in seconds
			double lSeconds = 0;

			// Same level-band selection as GetReloadTimeForGiftSentByBot: the last qualifying
			// entry wins, 0 if none.
			for( int i = mSocialBotInfo.Count-1; i >= 0; i-- )
			{
				uint lUserLevelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
				if( lUserLevelNumber >= mSocialBotInfo[i].mLevelNumber )
				{
					lSeconds = mSocialBotInfo[i].mReloadTimeForRequestSentByBot;
					break;
				}
			}

			return lSeconds;
		}

		//Returns the expiry time for a request accepted by the bot
		public double GetTimestampToRemoveRequestAcceptedByBot()
		{
			//reload time in seconds
			double lSeconds = 0;

			// Same level-band selection: the last qualifying entry wins, 0 if none.
			for( int i = mSocialBotInfo.Count-1; i >= 0; i-- )
			{
				uint lUserLevelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
				if( lUserLevelNumber >= mSocialBotInfo[i].mLevelNumber )
				{
					lSeconds = mSocialBotInfo[i].mTimestampToRemoveRequestAcceptedByBot;
					break;
				}
			}

			return lSeconds;
		}

		//Returns the expiry time for a gift sent by the bot
		public double GetTimestampToRemoveGiftSentByBot()
		{
			//reload time in seconds
			double lSeconds = 0;

			// Same level-band selection: the last qualifying entry wins, 0 if none.
			for( int i = mSocialBotInfo.Count-1; i >= 0; i-- )
			{
				uint lUserLevelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
				if( lUserLevelNumber >= mSocialBotInfo[i].mLevelNumber )
				{
					lSeconds = mSocialBotInfo[i].mTimestampToRemoveGiftSentByBot;
					break;
				}
			}

			return lSeconds;
		}

		//Returns the expiry time for a request sent by the bot
		public double GetTimestampToRemoveRequestSentByBot()
		{
			//reload time in seconds
			double lSeconds = 0;

			// Same level-band selection: the last qualifying entry wins, 0 if none.
			for( int i = mSocialBotInfo.Count-1; i >= 0; i-- )
			{
				uint lUserLevelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
				if( lUserLevelNumber >= mSocialBotInfo[i].mLevelNumber )
				{
					lSeconds = mSocialBotInfo[i].mTimestampToRemoveRequestSentByBot;
					break;
				}
			}

			return lSeconds;
		}

		//Returns the time used to determine if a user sent request has been accepted
		public double GetResponseTimeForUserRequest()
		{
			//reload time in seconds
			double lSeconds = 0;

			// Same level-band selection: the last qualifying entry wins, 0 if none.
			for( int i = mSocialBotInfo.Count-1; i >= 0; i-- )
			{
				uint lUserLevelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
				if( lUserLevelNumber >= mSocialBotInfo[i].mLevelNumber )
				{
					lSeconds = mSocialBotInfo[i].mResponseTimeForUserRequest;
					break;
				}
			}


			return lSeconds;
		}
	}

	/// <summary>
	/// One random gift kind, with its amount range [min_val, max_val]; a missing bound stays at 0.
	/// </summary>
	public class SCSocialGiftItemInfo
	{
		protected int mType;
		protected int mMinAmount;
		protected int mMaxAmount;

		public SCSocialGiftItemInfo()
		{
			mType = 0;
			mMinAmount = 0;
			mMaxAmount = 0;
		}

		public int GetGiftType()
		{
			return mType;
		}
		public int GetMinAmount()
		{
			return mMinAmount;
		}
		public int GetMaxAmount()
		{
			return mMaxAmount;
		}

		public virtual void LoadFromJson( Dictionary<string, object> inJsonValue )
		{
			if (inJsonValue != null)
			{
				if (inJsonValue.ContainsKey("type"))
				{
					mType = Convert.ToInt32( inJsonValue["type"] );
				}
				if (inJsonValue.ContainsKey("min_val"))
				{
					mMinAmount = Convert.ToInt32( inJsonValue["min_val"] );
				}
				if (inJsonValue.ContainsKey("max_val"))
				{
					mMaxAmount = Convert.ToInt32( inJsonValue["max_val"] );
				}
			}
		}
	}

	/// <summary>
	/// A random gift set that applies to players between min_lvl and max_lvl.
	/// </summary>
	public class SCSocialGiftInfo
	{
		protected int mMinLevel;
		protected int mMaxLevel;
		protected List<SCSocialGiftItemInfo> mGiftItems;

		public SCSocialGiftInfo()
		{
			mMinLevel = 0;
			mMaxLevel = 0;
			mGiftItems = new List<SCSocialGiftItemInfo>();
		}
		~SCSocialGiftInfo()
		{

		}

		public int GetMinLevel()
		{
			return( mMinLevel );
		}

		public int GetMaxLevel()
		{
			return( mMaxLevel );
		}

		public List<SCSocialGiftItemInfo> GetGiftItems()
		{
			return( mGiftItems );
		}

		public virtual void LoadFromJson( Dictionary<string, object> inJsonValue )
		{
			if (inJsonValue != null)
			{
				if (inJsonValue.ContainsKey("min_lvl"))
				{
					mMinLevel = Convert.ToInt32( inJsonValue["min_lvl"] );
				}
				if (inJsonValue.ContainsKey("max_lvl"))
				{
					mMaxLevel = Convert.ToInt32( inJsonValue["max_lvl"] );
				}

				// Items are cleared before loading, so reloading the same object does not
				// accumulate gift items.
				mGiftItems.Clear();
				if (inJsonValue.ContainsKey("gft_itms"))
				{
					List<object> lItems = inJsonValue["gft_itms"] as List<object>;

					for (int i = 0; i < lItems.Count; i++)
					{
						SCSocialGiftItemInfo lInfo = new SCSocialGiftItemInfo();
						lInfo.LoadFromJson( lItems[i] as Dictionary<string, object> );
						mGiftItems.Add( lInfo );
					}
				}
			}
		}
	}
}// end namespace
