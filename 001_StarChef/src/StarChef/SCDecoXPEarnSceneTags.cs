/*
 * Fixed tags for a supply pointer, a list, a close button and a collect button.
 */
namespace StarChef
{
    public enum SCDecoXPEarnSceneTags
    {
        eSCDecoXPEarnSceneSupplyPointer = 4695,
        eSCDecoXPEarnSceneList          = 4706,
        eSCDecoXPEarnSceneCloseBtn      = 5687,
        eSCDecoXPEarnSceneCollectBtn    = 5686

    }
}
