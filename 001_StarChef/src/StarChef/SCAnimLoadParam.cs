/*
 * Values are powers of two, so they combine bitwise; Scale | Alpha is 5.
 */
namespace StarChef
{
    public enum SCAnimLoadParam
    {
        eSCAnimLoadParamNone = 0,
        eSCAnimLoadParamScale = 1,
        eSCAnimLoadParamFrame = 2,
        eSCAnimLoadParamAlpha = 4
    }
}
