/*
 * Enumerates tag ids for backyard scene controls. These cover the container, the crop and tree
 * tabs with their new icons, and per-item parts such as the background, images, buy button, texts
 * and unlock control. Values are explicit and do not follow member order, so no id can be derived
 * from another by arithmetic.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    public enum BackYardSceneTags
    {
        eSCBackYardSceneContainer = 4067,
        eSCBackYardSceneTabCropImage = 4068,
        eSCBackYardSceneTabTreeImage = 4069,
        eSCBackYardSceneCloseButton = 5066,
        eSCBackYardSceneTabCropsButton = 5068,
        eSCBackYardSceneTabTreeButton = 5069,
        eSCBackYardSceneTabCropsNewIcon   = 1156,
        eSCBackYardSceneTabTreeNewIcon   = 1157,
        eSCBackYardSceneItemBg = 4607,
        eSCBackYardSceneItemGoodiesImage = 4608,
        eSCBackYardSceneItemImage = 4609,
        eSCBackYardSceneItemCoinImage = 4610,
        eSCBackYardSceneItemBuy = 5609,
        eSCBackYardSceneItemName = 6605,
        eSCBackYardSceneItemSoilLimit = 6606,
        eSCBackYardSceneItemSoilMaxLimit = 6607,
        eSCBackYardSceneItemGoodiesCount = 6608,
        eSCBackYardSceneItemBuyText = 6609,
        eSCBackYardSceneItemCoinsCount = 6610,
        eSCBackYardSceneItemNewIcon = 1168,
        eSCBackYardSceneItemUnlock = 8041,
        eSCBackYardSceneItemCount = 55002,
        eSCBackYardSceneCountHolder = 53220,
        eSCBackYardSceneItemSteamTable = 53002,
        /// <summary>
        /// The Center variants carry their own ids, which differ from the ids of the item count,
        /// steam table and count holder.
        /// </summary>
        eSCBackYardSceneItemCountCenter = 55312,
        eSCBackYardSceneItemSteamTableCenter = 53310,
        eSCBackYardSceneCountHolderCenter = 53311,

    }

   
}
