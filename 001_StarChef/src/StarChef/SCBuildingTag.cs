namespace StarChef
{
    /// <summary>
    /// Tag of the child of the native ad building that holds its spine art ("terrain/house_...").
    /// </summary>
    public enum SCBuildingTag
    {
        eSCBuildingTagShimmer = 12121
    }
}
