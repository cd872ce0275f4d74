/*
 * Editor-assigned visuals for a store slot bought with cash, showing its price and icon. Selection
 * comes from SelectableView.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    public class StoreSceneBuyItem : SelectableView
    {
        public GameObject m_ItemTapArea;
        public GameObject m_BuySceneSlot;
        public Text m_BuySceneCashValue;
        public GameObject m_BuySceneCashIcon;
        public GameObject m_RotatingItem;
    }
}
