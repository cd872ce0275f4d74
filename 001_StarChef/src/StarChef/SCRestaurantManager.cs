using UnityEngine;

/**
	THE MOST BASIC ENUM DECLARATIONS REQUIRED FOR THE RESTAURANT
	
*/
namespace StarChef
{
	// SCGameSync
	public enum SCGameSync
	{
		/// <summary>
		/// None is zero, so a default value means no sync target.
		/// </summary>
		eSCGameSyncNone = 0,
		eSCGameSyncGameCenter,
		eSCGameSyncFacebook,
	};
	
	// SCSCeneZoomDirection
	public enum SCSCeneZoomDirection
	{
		/// <summary>
		/// None is zero, so a default value means no zoom.
		/// </summary>
		eSCSCeneZoomDirectionNone = 0,
		eSCSCeneZoomDirectionIn,
		eSCSCeneZoomDirectionOut,
	};
}
