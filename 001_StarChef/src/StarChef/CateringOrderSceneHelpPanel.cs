/*
 * Holds the help button, its icons, the tick and the help-count text for a catering order help
 * panel, with no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    public class CateringOrderSceneHelpPanel : MonoBehaviour 
    {
        public Button           mHelpButton;
        public GameObject       mFbIcon;
        public GameObject       mHelpIcon;
        public GameObject       mTick;
        public Text             mHelpCount;
    }
}
