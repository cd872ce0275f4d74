/*
 * Holds the inspector-assigned UI pieces of one recipe entry, with separate empty and filled
 * objects, and localizes the new label once when the component loads.
 */
using UnityEngine;
using UnityEngine.UI;
using StarChef;
namespace StarChef
{
    public class MenuViewRecipeListItem : MonoBehaviour
    {
        public GameObject mEmptyItem = null;
        public GameObject mFilledItem = null;
        public Image mRecipeSpiceIconImage;
        public GameObject mRecipeCoinImage;
        public Image mRecipeChefSplImage;
        public Text mRecipeNewText;
        public Text mRecipeNameText;
        public Text mRecipeCostText;
        public Text mRecipeIngreUsedText;
        public int mIndex;

        void Awake()
        {
            // Awake runs before Start, so the label already shows localized text before any other
            // script touches the item.
            mRecipeNewText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("NEW", string.Empty));
        }
    }
}
