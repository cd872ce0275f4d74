using UnityEngine;
using UnityEngine.UI;
using Neuron;
using SegTar;
namespace StarChef
{
    /// <summary>
    /// Refer friend share dialog.
    /// </summary>
    public class ReferFriendShareDialog : DialogScene
    {

        /// <summary>
        /// The refer friend button that used to share thelink.
        /// </summary>
        public Button mReferButton;

        /// <summary>
        /// The background image.
        /// </summary>
        public Image mBG;

        /// <summary>
        /// The Refer dialogs title header.
        /// </summary>
        public Text mHeader;

        /// <summary>
        /// The description of the dialog.
        /// </summary>
        public Text mDescriptionTxt;
        /// <summary>
        /// The m refer text.
        /// </summary>
        public Text mReferText;

        /// <summary>
        /// The glow anim.
        /// </summary>
        public GameObject mRewardGlowAnim;

        /// <summary>
        /// The close button.
        /// </summary>
        public Button mCloseButton;
        /// <summary>
        /// Hooks up the buttons.
        /// </summary>
        public override void Awake()
        {
            base.Awake();
            // Neither button is null-checked, so both must be assigned in the prefab.
            mReferButton.onClick.AddListener(delegate { ShareReferralLink(); });
            mCloseButton.onClick.AddListener(delegate { OnCloseClicked(); });
        }

        /// <summary>
        /// For now we are updating the details as per the referal type details.
        /// </summary>
        public override void SetupScene()
        {
            base.SetupScene();
            if (mRewardGlowAnim != null)
            {
                mRewardGlowAnim.SetIsVisible(true);
                AnimationManager.Instance().LoadAnimationForElement(mRewardGlowAnim, "ui/star_glow_anim", string.Empty, "assets/images/ui_graphics/level_up", true, 1, null);
                // The glow plays through the animation, while the Image on the same object is
                // turned off so its static graphic does not show.
                mRewardGlowAnim.GetComponent<Image>().enabled = false;
            }

            mHeader.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("MORE_MERRIER"));
            mDescriptionTxt.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("RFER_FRND_SHR_DESC"));
            mReferText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("RFER_FRND_SHR_TXT"));
        }

        /// <summary>
        /// Closes the dialog.
        /// </summary>
        public void OnCloseClicked()
        {
            CloseDialog();
        }

        /// <summary>
        /// Links the shared.
        /// </summary>
        public void LinkShared()
        {
            // ShareReferralLink calls this back once the share completes, which closes the dialog.
            CloseDialog();
        }

        /// <summary>
        /// Shares the refer friend link.
        /// </summary>
        public void ShareReferralLink()
        {
            // The dialog stays open until the share callback arrives.
            SCReferralLinkManager.Instance().ShareReferralLink(new SCReferralLinkManager.CallBackComepleteHandler(LinkShared));
        }
    }
}
