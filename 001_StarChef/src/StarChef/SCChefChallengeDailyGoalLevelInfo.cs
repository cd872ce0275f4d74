//----------------------------------------------------------------------
namespace StarChef
{
/// <summary>
/// Per-level settings for chef challenge daily goals, filled in directly through public fields.
/// </summary>
public class SCChefChallengeDailyGoalLevelInfo
{
	public int mLevelNumber;
	public int mNumberOfRecipeGoals;
	public int mNumberOfCropGoals;
	public int mItemSelectionOffset;
	public int mDifficultyLevel;
	public int mEasyCookDuration;
	public int mEasyGrowDuration;
	public int mMediumCookDuration;
	public int mMediumGrowDuration;
	public int mHardCookDuration;
	public int mHardGrowDuration;
	public int mMaxRecipeQuantity;
	public int mMaxCropQuantity;
	public int mGoalRewardType;
	public int mGoalRewardDivisionFactor;
	
	public SCChefChallengeDailyGoalLevelInfo()
	{
	}
}
}
