namespace StarChef
{
/// <summary>
/// Per-level settings for the chef challenge final reward.
/// </summary>
public class SCChefChallengeFinalRewardLevelInfo
{
	public int					mlevelNo;				
	public int					mFinalRewardFrequency;
	public int					mFinalRewardAmtOrDura;
	public int					mFinalRewardPercentOrMultiplier;

	public SCChefChallengeFinalRewardLevelInfo()
	{
	}
}
}
