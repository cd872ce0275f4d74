/*
 * Asset states: actual (0), new (1) and temporary (2).
 */
namespace StarChef
{
	public enum SCPatternState
	{
		eActualAssetState = 0,
		eNewAssetState,
		eTemporaryAssetState,
	};
}
