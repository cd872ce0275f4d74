/*
 * Three referral reward kinds; eNone is 0, so an unassigned field holds it.
 */
namespace StarChef
{
    public enum ReferRewardType
    {
        eNone = 0,
        eWelcome = 1,
        eCongrats = 2
    }
}
