/*
 * Data holder for one level of a daily calendar event: goal counts, min and max bounds for cook
 * time, fruit and vegetable grow times, and chef hats, plus mystery box rewards and quantity caps.
 * All fields are public ints that stay 0 until set, because the constructor assigns nothing.
 */
namespace StarChef
{
	public class SCDailyCalendarEventLevelInfo
	{
		public SCDailyCalendarEventLevelInfo()
		{

		}

		public int mLevelNumber;
		public int mNumberOfRecipeGoals;
		public int mNumberOfCropGoals;		
		public int mItemSelectionOffset;
		public int mMinCookTime;
		public int mMaxCookTime;
		public int mMinGrowTimeForFruit;
		public int mMaxGrowTimeForFruit;
		public int mMinGrowTimeForVeg;
		public int mMaxGrowTimeForVeg;
		public int mMinChefHat;
		public int mMaxChefHat;
		public int mChefHatAdditionFactor;
		public int mMysteryBoxRewardCash;
        public int mMysteryBoxRewardCoins;
        public int mMysteryBoxRewardGoodies;
        public int mMysteryBoxRewardXp;
		public int mMaxRecipeQuantity;
		public int mMaxCropQuantity;
    }
}
