/*
 * Explicit integer codes for a special event's goal, goal kind and reward variant; each enum puts
 * its none or default member at 0, the value an unset field holds.
 */
namespace StarChef
{
	public enum SpecialEventGoal
	{
		eSpecialEventGoalNone				=	0,
		eSpecialEventGoalThanksGiving		=	1,
		eSpecialEventGoalChristmas			=	2,
		eSpecialEventGoalValentine			=	3
	};

	public enum SpecialEventGoalType
	{
		eSpecialEventGoalTypeNone			=	0,
		eSpecialEventGoalTypeRecipe			=	1,
		eSpecialEventGoalTypeFarm			=	2
	};

	public enum SpecialEventRewardType
	{
		eSCSpecialRewardDefault				=	0,
		eSCSpecialRewardChristmas			=	1,
		eSCSpecialRewardHalloween			=	2,
		eSCSpecialRewardChineseNewYear		=	3,
		eSCSpecialRewardSummer				=	4
	};
}
