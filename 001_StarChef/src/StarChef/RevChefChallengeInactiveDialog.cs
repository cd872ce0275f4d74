/*
 * Shows a localized notice that the chef challenge is inactive, and its OK button simply closes
 * the dialog.
 */
using UnityEngine.UI;

namespace StarChef
{
    public class RevChefChallengeInactiveDialog : DialogScene
    {
        public const int ASSET_BUNDLE_ID = 15170;
        public Text mHeaderText;
        public Text mDescText;
        public Text mOkButtonText;
        public UnityEngine.UI.Button mOkButton;

        public void Start()
        {
            if (mOkButton != null)
            {
                // Existing listeners are removed first so that the OK button runs only the close
                // handler.
                mOkButton.onClick.RemoveAllListeners();
                mOkButton.onClick.AddListener(OnCloseButtonTapped);
            }
        }

        public override void SetupScene()
        {
            base.SetupScene();
            mHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_CHLN_INACTIVE_HDR"));
            mDescText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_CHLN_INACTIVE_DESC"));
            mOkButtonText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("OK"));     
        }

        public void OnCloseButtonTapped()
        {
            base.CloseDialog();
        }
    }
}
