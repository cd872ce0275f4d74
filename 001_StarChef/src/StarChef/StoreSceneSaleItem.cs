/*
 * Editor-assigned visuals for a store item on sale: recipe, coin price and count, a purple or red
 * discount badge with text, a price board and a rotating item. Selection comes from
 * SelectableView.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    public class StoreSceneSaleItem : SelectableView
    {
        public GameObject m_ItemTapArea;
        public GameObject m_SaleSceneRecipe;
        public GameObject m_SaleSceneCoinIcon;
        public Text m_SaleSceneCoinValue;
        public Text m_SaleSceneCountValue1;
        public GameObject m_DiscountBadgePurple;
        public GameObject m_DiscountBadgeRed;
        public Text m_DiscountBadgeText;
        public GameObject m_PriceBoard;
        public GameObject m_RotatingItem;
    }
}
