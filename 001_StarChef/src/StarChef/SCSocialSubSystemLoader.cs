/*
 * Settings for the social system. Bot settings hold a level number with reload, removal and
 * response times as doubles. Friend settings hold user gift and request reload times, a daily gift
 * limit, a gift amount and a login bonus.
 */
namespace StarChef
{
	public struct SCSocialBotInfo
	{
		public uint mLevelNumber;
		public double mReloadTimeForGiftSentByBot;
		public double mReloadTimeForRequestSentByBot;
		public double mTimestampToRemoveRequestAcceptedByBot;
		public double mTimestampToRemoveGiftSentByBot;
		public double mTimestampToRemoveRequestSentByBot;
		public double mResponseTimeForUserRequest;
	}
	
	public struct SCSocialFriendInfo
	{
		public double mReloadTimeForGiftSentByUser;
		public double mReloadTimeForRequestSentByUser;
		public int mMaxGiftToFriendsPerDay;
		public int mGiftAmountValue;
		public int mFacebookLoginBonus;
	}
}
