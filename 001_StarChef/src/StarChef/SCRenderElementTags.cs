namespace StarChef
{
    /// <summary>
    /// Tags of child elements that a station looks up on a recipe element. The boost status
    /// follows the recipe base and image tags (17201, 17202) that FillRecipeForElement sets.
    /// </summary>
    public enum SCRenderElementTags
    {
        eRenderElementTagBoostStatus = 17203
    }
}
