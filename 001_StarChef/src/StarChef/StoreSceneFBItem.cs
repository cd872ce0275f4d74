/*
 * Editor-assigned visuals for an unlockable free scene slot. Selection comes from SelectableView.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    public class StoreSceneFBItem : SelectableView
    {
        public GameObject m_ItemTapArea;
        public GameObject m_UnlockSceneAnim;
        public Text m_UnlockSceneText;
        public Text m_FreeSlotText;
    }
}
