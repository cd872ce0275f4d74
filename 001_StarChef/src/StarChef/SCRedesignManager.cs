/*
 * Redesign control positions (up, center, down) and the redesign modes, from None (0) through Farm
 * (6).
 */
namespace StarChef
{
	public enum SCRedesignControlPosition
	{
		eRedesignControlPositionUp = 0,
		eRedesignControlPositionCenter,
		eRedesignControlPositionDown,
	};

	public enum SCRedesignStates
	{
		eRedesignNone = 0,
		eWallRedesign,
		eFloorRedesign,
		eTableRedesign,
		eDecorativeRedesign,
		eCookingStationRedesign,
		eFarmRedesign,
	};
}
