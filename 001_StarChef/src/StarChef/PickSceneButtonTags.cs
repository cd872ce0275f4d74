namespace StarChef
{
	/// <summary>
	/// The buttons of StoreItemPickScene, numbered 0 to 7 as the tutorial handler's
	/// StoreItemPickButtonTappedCallback reads them.
	/// </summary>
	public enum PickSceneButtonTags
	{
		ePST_Close = 0,
		ePST_RecipeTab = 1,
		ePST_VegTab = 2,
		ePST_SellButton = 3,
		ePST_ServingMin1Down = 4,
		ePST_ServingPlus1Down = 5,
		ePST_PriceMin1Down = 6,
		ePST_PricePlus1Down = 7,
	}
}
