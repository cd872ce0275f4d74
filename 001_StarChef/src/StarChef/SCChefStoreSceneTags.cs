/*
 * Fixed tag values for a list and a close control.
 */
namespace StarChef
{
    public enum SCChefStoreSceneTags
    {
        eSCChefStoreTopSceneList        = 9253,
        eSCChefStoreTopSceneClose       = 10248,
    }
}
