namespace StarChef
{
    /// <summary>
    /// The step a waiter (SCWaiterState) is on. Zero is none: the waiter is free and idle.
    /// </summary>
    public enum SCWaiterStateTypes
    {
        eSCWaiterStateNone = 0,
        eSCWaiterGoingToIdealPosition = 1,
        eSCWaiterGoingToAttendTable = 2,
        eSCWaiterGoingToOrderWheel = 3,
        eSCWaiterGoingToServeTable = 4,
        eSCWaiterGoingToCollectDishes = 5,
        eSCWaiterGoingToPlaceDishes = 6
    }
}
