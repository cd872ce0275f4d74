/*
 * Holds references to the UI pieces of one catering order container: the package button, have and
 * need counts, XP and coin rewards, a player-name callout, help-request markers, an arrow button
 * with a tick, and a consume-attribute panel. It has no logic of its own, so other code fills and
 * toggles these parts.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    public class CateringOrderSceneContainer : MonoBehaviour 
    {
        public Button mPackage;
        public Text mHaveText;
        public Text mNeedText;

        public GameObject mXpIcon;
        public Text mXpText;

        public GameObject mCoinIcon;
        public Text mCoinText;

        public GameObject mContainerCallout;
        public GameObject mCalloutBg;
        public Image mCalloutImage;
        public Text mPlayerNameText;

        public GameObject mHelpRequestBg;
        public GameObject mHelpRequestIcon;

        public Button mContainerArrow;
        public GameObject mContainerTick;

        public GameObject mConsumeAttributePanel;
        public Text mConsumeAttributeText;
        public Image mConsumeAttributeIcon;
    }
}
