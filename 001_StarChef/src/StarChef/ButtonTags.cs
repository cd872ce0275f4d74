/*
 * Enumerates button tags: close at 0 and remove at 1.
 */
namespace StarChef
{
    public enum ButtonTags
    {
        CloseBtn = 0 ,
        RemoveBtn = 1
    }
}
