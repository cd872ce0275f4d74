/*
 * Cooking progress: idle, started, half done, complete, numbered 0 to 3.
 */
namespace StarChef
{
    public enum SCCookStates
    {
        eSCCookStateIdle = 0,
        eSCCookStateStarted = 1,
        eSCCookStateHalfDone = 2,
        eSCCookStateComplete = 3
    }
}
