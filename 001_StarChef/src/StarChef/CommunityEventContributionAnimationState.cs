/*
 * Internal states of a contribution animation, numbered in order: None 0, Begin 1, Wait 2, End 3.
 */
namespace StarChef
{
    internal enum CommunityEventContributionAnimationState
    {
        CommunityEventContributionAnimationStateNone = 0,
        CommunityEventContributionAnimationStateBegin,
        CommunityEventContributionAnimationStateWait,
        CommunityEventContributionAnimationStateEnd,
    }
}
