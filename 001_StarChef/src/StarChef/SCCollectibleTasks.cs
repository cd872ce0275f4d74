/*
 * Task kinds 0 to 4; each has a settings struct of the same name.
 */
namespace StarChef
{
    public enum SCCollectibleTasks
    {
        eSCCollectibleServing = 0,
        eSCCollectibleHarvesting = 1,
        eSCCollectibleTerrainUnveiling = 2,
        eSCCollectibleDailyLogin = 3,
        eSCCollectibleFriendVisiting = 4
    }
}
