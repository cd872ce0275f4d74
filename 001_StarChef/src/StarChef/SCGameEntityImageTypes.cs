namespace StarChef
{
    /// <summary>
    /// Which of an entity's images to use; the outer image is the first one.
    /// </summary>
    public enum SCGameEntityImageTypes
    {
        eSCGameEntityImageOuter = 0
    }
}
