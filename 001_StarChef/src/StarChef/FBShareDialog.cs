/*
 * Holds the widgets of a Facebook share panel and gives them their default state; it is a plain
 * MonoBehaviour, not a dialog. An owning dialog such as FBStarUpShareDialog wires its buttons,
 * calls SetupScene first, and then shows the pieces it needs and overwrites texts. SetupScene
 * hides the star image, level-up object and icon background, and applies configured styles to
 * every text.
 */
namespace StarChef
{
    using Neuron;
    using UnityEngine;
    using UnityEngine.UI;

    public class FBShareDialog : MonoBehaviour
    {
        public GameObject mBG;
        public LocalizedImage mStarUp;
        public GameObject mLevelUp;
        public GameObject mMascot;
        public GameObject mIconBG;
        public UnityEngine.UI.Button mCloseButton;
        public UnityEngine.UI.Button mShareButton;
        public UnityEngine.UI.Text mDescriptionText1;
        public UnityEngine.UI.Text mAmountText;
        public UnityEngine.UI.Text mDescriptionText2;
        public UnityEngine.UI.Text mShareText;
        public UnityEngine.UI.Text mHeaderText;
        public UnityEngine.UI.Text mGetRewardDesc;

        public void SetupScene()
        {
            GameObject inObject = null;
            UnityEngine.UI.Text inText = null;
            inObject = this.mStarUp.gameObject;
            inObject.SetIsVisible(false);
            inObject = this.mLevelUp;
            inObject.SetIsVisible(false);
            inObject = this.mIconBG;
            inObject.SetIsVisible(false);
            inText = this.mHeaderText;
            SCTextConfigManager.Instance().ApplyTextToTextComponent(inText, "share_hdr", false, false, false);
            inText = this.mDescriptionText1;
            SCTextConfigManager.Instance().ApplyTextToTextComponent(inText, "fb_shr_desc_1", false, false, false);
            inText = this.mAmountText;
            SCTextConfigManager.Instance().ApplyTextToTextComponent(inText, "fb_shr_amt", true, false, false);
            inText = this.mGetRewardDesc;
            SCTextConfigManager.Instance().ApplyTextToTextComponent(inText, "fb_get_reward_desc", false, false, false);
            inText = this.mDescriptionText2;
            SCTextConfigManager.Instance().ApplyTextToTextComponent(inText, "fb_shr_desc_2", false, false, false);
            inText = this.mShareText;
            SCTextConfigManager.Instance().ApplyTextToTextComponent(inText, "fb_shr_btn", false, false, false);
            // After the style is applied, the reward description gets its plain localized text
            // here; FBStarUpShareDialog later replaces it with a version prefixed by the amount.
            this.mGetRewardDesc.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("FB_GET_REWARD_DESC", string.Empty));
        }

        public void SetShareButtonActive(bool inVal)
        {
            // Called after a story is published to turn the share button off.
            this.mShareButton.SetIsActive(inVal);
        }
    }
}
