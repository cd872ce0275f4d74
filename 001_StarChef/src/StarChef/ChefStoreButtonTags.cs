/*
 * Enumerates the chef store control tags for the list and the close button.
 */
namespace StarChef
{
    public enum ChefStoreButtonTags
    {
        eChefStoreList = 9253,
        eChefStoreCloseButton = 10248


	}
}
