/*
 * Fixed tag values for two coin icons and an add-supply button.
 */
namespace StarChef
{
    public enum SCAddSupplySceneTags
    {
        eSCAddSupplySceneCoinIcon1 = 4696,
        eSCAddSupplySceneCoinIcon2 = 4697,
        eSCAddSupplySceneAddSupplyBtn = 5694
    }
}
