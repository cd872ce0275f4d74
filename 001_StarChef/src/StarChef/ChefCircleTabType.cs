/*
 * Enumerates chef circle tabs: None at 0, then Friends 1, Admirers 2, and Helpers 3.
 */
namespace StarChef
{
    public enum ChefCircleTabType
	{
		eChefCircleSceneTabTypeNone=0,
		eChefCircleSceneTabTypeFriends,
	 	eChefCircleSceneTabTypeAdmirers,
		eChefCircleSceneTabTypeHelpers,
    }
}
