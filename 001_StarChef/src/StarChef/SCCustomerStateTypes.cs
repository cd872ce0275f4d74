/*
 * Customer visit stages numbered in order from 0, none, to 6, exiting.
 */
namespace StarChef
{
    public enum SCCustomerStateTypes
    {
        eSCNone = 0,
        eSCMovingToChair = 1,
        eSCPlacingOrder = 2,
        eSCWaitingForFood = 3,
        eSCEatingFood = 4,
        eSCHappyAfterEating = 5,
        eSCExitting = 6
    }
}
