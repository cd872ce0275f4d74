/*
 * Editor-assigned visuals for a store item locked behind a level, with sold text and a visit
 * animation. Selection is inherited.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    public class StoreSceneUnlockItem : SelectableView
    {
        public GameObject m_ItemTapArea;
        public GameObject m_UnlockSceneRecipe;
        public Text m_UnlockSceneSoldText;
        public Text m_UnlockSceneUnlockLevel;
        public GameObject m_UnlockSceneVisitAnim;
        public GameObject m_RotatingItem;
    }
}
