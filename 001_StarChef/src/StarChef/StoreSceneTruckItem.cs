/*
 * Editor-assigned visuals for a truck store item with a buy board, a visit animation, a coin price
 * and count, and a red or yellow discount badge. Selection comes from SelectableView.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    public class StoreSceneTruckItem : SelectableView
    {
        public GameObject m_ItemTapArea;
        public GameObject m_ItemBuyBoard;
        public GameObject m_ItemVisitAnim;
        public GameObject m_SaleSceneRecipe;
        public GameObject m_SaleSceneCoinIcon;
        public Text m_SaleSceneCoinValue;
        public Text m_SaleSceneCountValue1;
        public GameObject m_DiscountBadgeRed;
        public GameObject m_DiscountBadgeYellow;
        public Text m_DiscountBadgeText;
        public GameObject m_RotatingItem;
    }
}
