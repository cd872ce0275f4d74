/*
 * Enumerates chef circle scene tag ids and the states of a chef circle entry.
 */
namespace StarChef
{
    /// <summary>
    /// Control and scene ids are explicit and listed out of numeric order; each value is distinct.
    /// </summary>
    public enum ChefCircleSceneTags
    {
        eSCChefCircleCloseControl = 10033,
        eSCChefCircleBottomSceneInviteFriendCtl= 10047,
        eSCChefCircleBottomSceneVisitRandomCtl= 10049,
        eSCChefCircleFriendListSceneVisitControl = 10043,
        eSCChefCircleFriendListSceneGiftControl = 10042,
        eSCChefCircleFriendTab = 10034,
        eSCChefCircleAdmirerTab =10035,
        eSCChefCircleHelperTab = 10975,
        eSCChefCircleFriendListScene = 9032,
        eSCChefCircleAdmirerListScene=60402,
        eSCChefCircleSendMoreGiftInfoControl = 10990,
        eSCChefCircleBottomScene = 9037,
        eSCChefCircleFriendListSceneCollectCashIcon = 9485,
        eSCChefCircleFriendListSceneVisitText = 11041,
        eSCChefCircleGiftListScene = 60403,
        eSCChefCircleFriendReqsListScene = 60404
    }

    /// <summary>
    /// Starts at 1, so Request = 1, GiftFromFriend = 2, RequestAccepted = 3 and GiftClear = 4; the
    /// default value 0 matches no member.
    /// </summary>
    public enum ChefCircleStateTags
    {
        eChefCircleStateRequest = 1,
        eChefCircleStateGiftFromFriend ,
        eChefCircleStateRequestAccepted,
        eChefCircleStateGiftClear,
    }
}
