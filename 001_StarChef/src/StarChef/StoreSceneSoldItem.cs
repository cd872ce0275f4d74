/*
 * Editor-assigned visuals for a store item that is already sold or purchased, including banners,
 * panels, coin value, count and a visit animation. It adds no logic beyond the selection it
 * inherits from SelectableView.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    public class StoreSceneSoldItem : SelectableView
    {
        public GameObject m_SoldSceneRecipe;
        public GameObject m_SoldSceneSoldImg;
        public Image m_PricePanel;
        public Image m_SoldBanner;
        public Image m_SoldPanel;
        public Text m_SoldBannerSoldText;
        public Text m_SoldSceneAlreadyPurchasedText;
        public Text m_SoldSceneCoinValue;
        public GameObject m_SoldSceneCoinIcon;
        public Text m_SoldSceneCountValue;
        public Text m_SoldPanelSoldText;
        public GameObject m_SoldSceneVisitAnim;
        public GameObject m_SoldSceneMark;
        public GameObject m_RotatingItem;
        public GameObject m_BottomPanel;
    }
}
