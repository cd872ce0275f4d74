/*
 * Social gift kinds, from None (0) through ChefHat (6), including recipes and ingredients.
 */
namespace StarChef
{
	public enum SCSocialGiftType
	{
		eSCSocialGiftTypeNone = 0,
		eSCSocialGiftTypeCash = 1,
		eSCSocialGiftTypeCoins = 2,
		eSCSocialGiftTypeGoodies = 3,
		eSCSocialGiftTYpeRecipes = 4,
		eSCSocialGiftTypeIngredients = 5,
		eSCSocialGiftTypeChefHat = 6,
	}
}
