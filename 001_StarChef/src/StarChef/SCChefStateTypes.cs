/*
 * Chef states 0 to 4: idle, walking, cutting, cooking, inspect.
 */
namespace StarChef
{
    public enum SCChefStateTypes
    {
        eSCChefStateIdle = 0,
        eSCChefStateWalking = 1,
        eSCChefStateCutting = 2,
        eSCChefStateCooking = 3,
        eSCChefStateInspect = 4
    }
}
