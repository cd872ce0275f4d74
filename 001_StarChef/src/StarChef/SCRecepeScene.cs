/*
 * UI tag ids for the recipe screens, grouped by screen part.
 */
namespace StarChef
{
	// SCRecipeIngrediantTags
	public enum SCRecipeIngrediantTags
	{
		eSCRecipeIngrediantKartImage = 4172,
		eSCRecipeIngrediantAddButton = 5172,
		eSCRecipeIngrediantHaveValueText = 6171,
	}
	
	// SCRecipeCookDetailsTags
	public enum SCRecipeCookDetailsTags
	{
		/// <summary>
		/// 4172 is also the value of eSCRecipeIngrediantKartImage. The two enums are separate
		/// types, so the shared number causes no clash, but as plain integers the two tags are
		/// equal and cannot be told apart.
		/// </summary>
		eSCRecipeCookDetailsIngrediant1 = 4172,
		eSCRecipeCookButton = 5151,
		eSCRecipeCookText = 6151,
		eSCRecipeCookButtonImage = 9450,
		eSCRecipeCookDetailsServingsBg = 4456,
	}
	
	// SCRecipeCookSceneTags
	public enum SCRecipeCookSceneTags
	{
		eSCRecipeCookSceneTopItem = 4140,
		eSCRecipeCookSceneApplianceRecipe = 4144,
		eSCRecipeCookSceneBottomMenu = 4450,
		eSCRecipeCookSceneCartBg = 4623,
		eSCRecipeCookSceneCartControl = 5623,
		eSCRecipeCookSceneCartBgControl = 10347,
		eSCRecipeCookSceneCloseButton = 5140,
		eSCRecipeCookSceneHelpRequest = 9495, //ID_HELP_REQUEST
	}
	
	// SCRecipeCookTags
	public enum SCRecipeCookTags
	{
		eSCRecipeCookSpeedupButton = 5401,
		eSCRecipeCookSpeedupButtonText = 6401,
		eSCRecipeCookSpeedupButtonHolder = 6030,
	}
}
