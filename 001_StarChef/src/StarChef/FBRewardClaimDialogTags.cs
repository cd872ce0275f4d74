/*
 * Gives the reward claim dialog's parts fixed integer IDs; sparkles 1 to 3 are consecutive.
 */
using UnityEngine;
using StarChef;


namespace StarChef
{
    public enum FBRewardClaimDialogTags
    {
        eFBRewardClaimBG = 9350,
        eFBRewardClaimIcon = 9352,
        eFBRewardClaimMascot = 9354,
        eFBRewardClaimSparkle1 = 9365,
        eFBRewardClaimSparkle2 = 9366,
        eFBRewardClaimSparkle3 = 9367,
        eFBRewardClaimCollectButton = 10351,
        /// <summary>
        /// Close is 10350, one below Collect, though it is declared after it, so declaration order
        /// does not follow value.
        /// </summary>
        eFBRewardClaimCloseButton = 10350,
        eFBRewardClaimAmountText = 11350,
        eFBRewardClaimDescriptionText = 11351,
        eFBRewardClaimCollectText = 11352,
        eFBRewardClaimHeaderText = 11353,
    }
}
