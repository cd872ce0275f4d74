/*
 * Editor-assigned visuals for one pickable store item. Selection comes from SelectableView.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    public class StorePickItem : SelectableView
    {
        public GameObject m_ItemBg;
        public Text m_ItemName;
        public Text m_ItemCount;
        public GameObject m_ItemImage;
    }
}
