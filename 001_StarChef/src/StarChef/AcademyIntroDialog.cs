/*
 * Shows the academy introduction dialog with localized header, description, benefit and button
 * texts, and an optional pillar image. The OK button is wired in Awake, so it works before
 * SetupScene runs. When tapped, it may start tutorial step 351 and pans the tile map scene to a
 * fixed point. It then clears the user's academy-intro flag and closes the dialog.
 */
using UnityEngine;
using StarChef;
using UnityEngine.UI;

namespace StarChef
{
    public class AcademyIntroDialog : DialogScene
    {
	    public Text mHeaderText;
        public Text mDesc1Text;
        public Text mDesc2Text;
        public Text mCoinBenefitText;
        public Text mXPBenefitText;
        public Button mOkButton;
        public Text mOKButtonText;
        public Image mPillar;

        public override void Awake() {
          base.Awake();
          // The listener is added once per instance in Awake; adding it again elsewhere would make
          // one tap run OnOKButtonTapped twice.
          mOkButton.onClick.AddListener( () => { OnOKButtonTapped(); } );
        }

				public override void SetupScene() {
					base.SetupScene();
		GameObject_Ext.SetText(mHeaderText, CLocalizationManager.Instance().GetLocalizedStringForKey("ACADEMY_SCENE_HEADER", string.Empty));
		GameObject_Ext.SetText(mDesc1Text, CLocalizationManager.Instance().GetLocalizedStringForKey("ADMY_INTRO_DESC1", string.Empty));
		GameObject_Ext.SetText(mDesc2Text, CLocalizationManager.Instance().GetLocalizedStringForKey("ADMY_INTRO_DESC2", string.Empty));
		GameObject_Ext.SetText(mCoinBenefitText, CLocalizationManager.Instance().GetLocalizedStringForKey("MORE_COINS", string.Empty));
		GameObject_Ext.SetText(mXPBenefitText, CLocalizationManager.Instance().GetLocalizedStringForKey("MORE_XP", string.Empty));
		GameObject_Ext.SetText(mOKButtonText, CLocalizationManager.Instance().GetLocalizedStringForKey("OK", string.Empty));
		// The pillar image is optional; if the reference is unset, only the texts are filled.
		if (mPillar != null) {
		  string path = "assets/images/terrain/academy_piller.png";
		  // Loads the pillar image from this path into the Image component, passing the
		  // "gen_texture/" folder and true to FillImage.
		  UIUtilities.FillImage(mPillar, path, null, "gen_texture/", true);
		}
	}



	public void OnOKButtonTapped() {
	  SCAudioManager.SC_PLAY_SFX("tap");

	  //show first step tutorial here
	  if (SCTutorialManager.Instance().GetIsTutorialActive() == false &&
	      SCTutorialManager.Instance().IsTutorialStepCompleted(351) == false) {
		// Step 351 starts only when no other tutorial is running and that step has not been
		// completed before, so repeat taps or later visits do not restart it.
		SCTutorialManager.Instance().ShowTutorialStep(351);
	  }

	  SCTileMapScene gameScene = SCUserInterfaceManager.Instance().GetGameScene();
	  // The game scene camera is moved to this fixed map point, with no completion callback.
	  Neuron.CPoint adjustedAcademyPoint = Neuron.CGeometry.CPointMake(55.0f, 90.0f);
	  gameScene.MoveToPoint(adjustedAcademyPoint, null);

	  // The flag is cleared before the dialog closes.
	  SCUserDetailsManager.Instance.SetCanShowAcademyIntroDialog(false);
	  CloseDialog();
	}
  }
}
