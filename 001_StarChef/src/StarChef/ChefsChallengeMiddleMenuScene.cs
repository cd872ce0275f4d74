namespace StarChef
{
    /// <summary>
    /// The middle menu of the chef challenge calendar, between the calendar and a day's goals;
    /// CloseAllDailyCalendarMainScenes closes it with the other main scenes by its tag.
    /// </summary>
    public class ChefsChallengeMiddleMenuScene : DialogScene
    {
        public const int ASSET_BUNDLE_ID = 15105;
    }
}
