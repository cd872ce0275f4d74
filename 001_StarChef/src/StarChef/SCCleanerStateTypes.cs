/*
 * Cleaner states: idle (0), walking (1), cleaning (2).
 */
namespace StarChef
{
    public enum SCCleanerStateTypes
    {
        eSCCleanerStateIdle = 0,
        eSCCleanerStateWalking = 1,
        eSCCleanerStateCleaning = 2
    }
}
