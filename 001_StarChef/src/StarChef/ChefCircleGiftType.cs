/*
 * Enumerates chef circle gift types; Thank is implicitly 2, and no member has the value 3.
 */
namespace StarChef
{
	public enum ChefCircleGiftType 
	{
		eChefCircleGiftTypeGen = 1,
		eChefCircleGiftTypeThank,
		eDailyCalendarSuccessGift = 4,
	}
}
