/*
 * Shows the localized introduction to the chef challenge. Tapping OK plays a tap sound, pans the
 * map, turns off future showings of this intro, checks for the event and then closes the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
    public class RevChefChallengeIntroDialog : DialogScene
    {
        public const int ASSET_BUNDLE_ID = 15159;
        public Text mHeaderText;
        public Text mDescText1;
        public Text mDescText2;
        public Text mDescText3;
        public Text mOkButtonText;
        public UnityEngine.UI.Button mOkButton;
        public UnityEngine.UI.Image mChefChallengeBuildingImage;

        public void Start()
        {
            if (mOkButton != null)
            {
                mOkButton.onClick.RemoveAllListeners();
                // Existing listeners are removed first so that a tap runs only OnOkButtonTapped.
                mOkButton.onClick.AddListener(OnOkButtonTapped);
            }
        }

        public override void SetupScene()
        {
            base.SetupScene();
            mHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_CHLLN_INTRO_HDR"));
            mDescText1.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_CHLLN_INTRO_DESC_PR"));
            mDescText2.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_CHLLN_INTRO_DESC_SR"));
            mDescText3.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_CHLLN_INTRO_DESC_TR"));
            mOkButtonText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("OK"));
        }

        public void OnOkButtonTapped()
        {
            SCAudioManager.SC_PLAY_SFX("tap");

            SCTileMapScene gameScene = SCUserInterfaceManager.Instance().GetGameScene();
            // Pans the game map to the fixed point (78, 72), with no completion callback.
            Neuron.CPoint panToBuildingPoint = Neuron.CGeometry.CPointMake(78f, 72f);
            gameScene.MoveToPoint(panToBuildingPoint, null);

            // The intro flag is cleared before the event check. This keeps the check from offering
            // this intro again.
            SCUserDetailsManager.Instance.SetCanShowRevChefChallengeIntroDialog(false);
            SCRevChefChallengeEventManager.Instance().CheckForRevChefChallengeEvent();
            CloseDialog();
        }
    }
}
