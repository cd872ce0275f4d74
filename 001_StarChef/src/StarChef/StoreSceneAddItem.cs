/*
 * Editor-assigned visuals for the add-scene store slot. Selection behaviour is inherited from
 * SelectableView.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    public class StoreSceneAddItem : SelectableView
    {
        public GameObject m_ItemTapArea;
        public GameObject m_AddScenePlate;
        public Text m_AddSceneAddText;
        public GameObject m_RotatingItem;
    }
}
