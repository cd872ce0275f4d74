/*
 * Character category: None (0), Male (1), Female (2).
 */
namespace StarChef
{
    public enum SCCharacterCategory
    {
        None = 0,
        Male = 1,
        Female = 2
    }
}
