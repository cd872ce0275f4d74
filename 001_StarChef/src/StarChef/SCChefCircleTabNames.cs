/*
 * Chef circle tabs 1 to 4, friend, gift, help and helper, with None at 0.
 */
namespace StarChef
{
    public enum SCChefCircleTabNames
    {
        eChefCircleSceneTabTypeNone = 0,
        eChefCircleSceneTabTypeFriend = 1,
        eChefCircleSceneTabTypeGift = 2,
        eChefCircleSceneTabTypeHelp = 3,
        eChefCircleSceneTabTypeHelper = 4
    }
}
