/*
 * Decorative areas: restaurant, kitchen, backyard and garden, numbered 0 to 3.
 */
namespace StarChef
{
	public enum SCSalesDecorativeAreaNames
	{
		eSCDecorativeAreaRestaurant = 0,
		eSCDecorativeAreaKitchen = 1,
		eSCDecorativeAreaBackyard = 2,
		eSCDecorativeAreaGarden = 3,
	};
}
