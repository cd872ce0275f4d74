namespace StarChef
{
    /// <summary>
    /// Tutorial numbers that scenes test by name; 21 is the step that buys cream at the store bar.
    /// </summary>
    public enum SCTutorialNumberTypes
    {
        eSCTutorialNumberTypeStoreBarTutorial = 21
    }
}
