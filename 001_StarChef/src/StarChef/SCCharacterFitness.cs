/*
 * Body type: None (0), Slim (1), Fat (2).
 */
namespace StarChef
{
    public enum SCCharacterFitness
    {
        None = 0,
        Slim = 1,
        Fat = 2
    }
}
