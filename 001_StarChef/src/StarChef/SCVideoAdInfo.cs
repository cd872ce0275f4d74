/*
 * Plain data holder grouping a level number with several integer reward values.
 */
namespace StarChef
{
public class SCVideoAdInfo
{
    public  int     mLevel;
    public  int     mCash;
    public  int     mCoins;
    public  int     mGoodies;
    public  int     mRewardProbabilityDistributionId;
    public  int     mChefHatsRewardProbabilityId;
};
}
