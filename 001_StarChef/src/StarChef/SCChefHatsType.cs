/*
 * Two hat kinds: standard (1) and premium (2); no member is 0.
 */
namespace StarChef
{
    public enum SCChefHatsType
    {
        eSCChefHatsStandardId   = 1,
        eSCChefHatsPremiumId    = 2
    }
}
