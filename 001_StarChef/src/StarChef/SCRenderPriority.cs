namespace StarChef
{
	/// <summary>
	/// Sort priority of an entity type in the unlocked-item lists (higher comes first):
	/// appliances, then ingredients and recipes, farm items, staff and stores; items of no
	/// priority last. Types not listed by SCGameEntityManager.GetEntityPriority take 50.
	/// </summary>
	public enum SCRenderPriority
	{
		eRenderPriorityNone = 0,
		eRenderPriorityStore = 55,
		eRenderPriorityActor = 60,
		eRenderPriorityFarmItem = 70,
		eRenderPriorityRecipe = 80,
		eRenderPriorityIngredient = 90,
		eRenderPriorityAppliance = 100
	}
}
