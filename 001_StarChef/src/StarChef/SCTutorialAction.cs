namespace StarChef
{
    /// <summary>
    /// Actions of the recipe cook scene that are not buttons, passed to the tutorial handler's
    /// RecipeSceneHandleButtonTappedCallback: 1 and 2 change the unit count (step 122), 3 adds all
    /// ingredients (step 121).
    /// </summary>
    public enum SCTutorialAction
    {
        RecipeSceneActionTypeQuantityPlus = 1,
        RecipeSceneActionTypeQuantityMinus = 2,
        RecipeSceneActionTypeAddAllIngredient = 3
    }
}
