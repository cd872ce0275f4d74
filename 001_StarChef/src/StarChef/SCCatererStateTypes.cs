/*
 * Caterer states: idle (0), taking order (1), walking (2).
 */
namespace StarChef
{
    public enum SCCatererStateTypes
    {
        eSCCatererStateIdle = 0,
        eSCCatererStateTakingOrder = 1,
        eSCCatererStateWalking = 2
    }
}
