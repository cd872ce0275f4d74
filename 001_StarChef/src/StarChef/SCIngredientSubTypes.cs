/*
 * Ingredient categories run from Fruits (1) to Others (7), with None as 0.
 */
namespace StarChef
{
	public enum SCIngredientSubTypes {
		eSCIngredientTypeNone = 0,
		eSCIngredientTypeFruits = 1,
		eSCIngredientTypeVegies = 2,
		eSCIngredientTypeMilkProducts = 3,
		eSCIngredientTypeMeats = 4,
		eSCIngredientTypeSpices = 5,
		eSCIngredientTypeGrocery = 6,
		eSCIngredientTypeOthers = 7,
	}
}
