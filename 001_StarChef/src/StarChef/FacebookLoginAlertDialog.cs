/*
 * Prompts the player to log in to Facebook. The login button starts the login through
 * SCFacebookFriend but does not close the dialog. The dialog closes only from the close button or
 * when FacebookLoginDidComplete is called. SetupScene gives each text its configured style first
 * and then sets its localized string.
 */
namespace StarChef
{
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    public class FacebookLoginAlertDialog : DialogScene
    {
        public GameObject mBg;
        public UnityEngine.UI.Text mHeaderText;
        public UnityEngine.UI.Button mLoginControl;
        public GameObject mFbIcon;
        public UnityEngine.UI.Text mLoginText;
        public UnityEngine.UI.Text mDescText;
        public UnityEngine.UI.Button mCloseBtn;

        public override void Awake()
        {
            base.Awake();
            this.mCloseBtn.onClick.AddListener(delegate {
                this.OnClickCloseButton();
            });
            this.mLoginControl.onClick.AddListener(delegate {
                this.OnClickLoginControl();
            });
        }

        public void FacebookLoginDidComplete()
        {
            // The dialog closes on this call, not on the login tap, so the prompt stays up until
            // login completion is reported here or the player closes it.
            base.CloseDialog();
        }

        public void LoginToFacebook()
        {
            SCFacebookFriend.Instance.LoginToFacebook();
        }

        public void OnClickCloseButton()
        {
            base.CloseDialog();
        }

        public void OnClickLoginControl()
        {
            this.LoginToFacebook();
        }

        public override void SetupScene()
        {
            base.SetupScene();
            UnityEngine.UI.Text inText = this.mHeaderText;
            SCTextConfigManager.Instance().ApplyTextToTextComponent(inText, "fb_lgn_alt_head", false, false, false);
            // SetText follows the style step, so the localized string replaces whatever text the
            // config step left.
            inText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("FB_LGN_ALT_HEAD", string.Empty));
            inText = this.mDescText;
            SCTextConfigManager.Instance().ApplyTextToTextComponent(inText, "fb_lgn_alt_desc", false, false, false);
            inText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("FB_LGN_ALT_DESC", string.Empty));
            inText = this.mLoginText;
            SCTextConfigManager.Instance().ApplyTextToTextComponent(inText, "fb_lgn_alt_ok", false, false, false);
            inText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("FB_LGN_ALT_OK", string.Empty));
        }
    }
}
