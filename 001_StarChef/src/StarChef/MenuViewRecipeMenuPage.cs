/*
 * A data-only Unity component holding one menu page's header, images, texts, page type, tag and
 * its recipe list items.
 */
using UnityEngine;
using UnityEngine.UI;
using StarChef;
namespace StarChef
{
    public class MenuViewRecipeMenuPage : MonoBehaviour
    {
        public Image mPageTopImg;
        public MenuViewRecipeListItem[] mPageRecipeItems = null;
        public Text mPageHeaderName;
        public Image mPageBottomImage;
        public eMenuViewPageType mPageType;
        public Text mMenuFrontPageText;
        public Text mMenuText;
        public int mTag;
        public GameObject mMenuViewNativeAd;
    }
}
