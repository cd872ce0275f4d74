/*
 * Runs the one-time workshop introduction dialog. SetupScene fills the dialog with localized texts
 * and the workshop pillar image. Tapping OK may start the workshop tutorial step, pans the map to
 * a fixed point, and clears the user flag so the dialog is not shown again before closing.
 */
using UnityEngine;
using UnityEngine.UI;
using Neuron;

namespace StarChef
{
	public class WorkShopIntroDialog : DialogScene 
	{
		private const uint TUTORIAL_WORKSHOP_STEP = 361u;

		public Text mHeaderText;
		public Text mDesc1Text;
		public Text mDesc2Text;
		public Text mCookingBenefitText;
		public Text mHarvestBenefitText;
		public Button mOkButton;
		public Text mOKButtonText;
		
		public Image mPillar;
		
		public override void Awake()
		{
			base.Awake();
			// The listener is added in Awake, so it is registered once when the dialog instance is
			// created.
			mOkButton.onClick.AddListener(() => { OnOKButtonTapped(); });
		}

		public override void SetupScene()
		{
			base.SetupScene();

			// The pillar image keeps its aspect ratio when the loaded texture does not match the
			// image's rectangle.
			mPillar.preserveAspect = true;

			mHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("WRKSP_SCENE_HEADER", string.Empty));
			mDesc1Text.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("WRKSP_INTRO_DESC1", string.Empty));
			mDesc2Text.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("WRKSP_INTRO_DESC2", string.Empty));
			mCookingBenefitText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("FST_COOK", string.Empty));
			mHarvestBenefitText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("FST_HRVT", string.Empty));
			mOKButtonText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("OK", string.Empty));

			if (mPillar != null)
			{
				string imagePath = "assets/images/terrain/workshop_pillar.png";
				UIUtilities.FillImage(mPillar, imagePath, null, "gen_texture/");
			}
		}
		
		public void OnOKButtonTapped()
		{
			SCAudioManager.SC_PLAY_SFX("tap");

			// The tutorial step starts only when no other tutorial is running and this step has
			// not been completed, so an active tutorial is not interrupted.
			if (!SCTutorialManager.Instance().GetIsTutorialActive() && !SCTutorialManager.Instance().IsTutorialStepCompleted(TUTORIAL_WORKSHOP_STEP))
			{
				SCTutorialManager.Instance().ShowTutorialStep(TUTORIAL_WORKSHOP_STEP);
			}

			SCTileMapScene tileMapScene = SCUserInterfaceManager.Instance().GetGameScene();
			// The map is panned to this fixed tile map point before the dialog closes. MoveToPoint
			// is given no completion callback.
			CPoint toPoint = CGeometry.CPointMake(36,121);
			tileMapScene.MoveToPoint(toPoint, null);

			//Do not show the workshop dialog again
			SCUserDetailsManager.Instance.SetCanShowWorkShopIntroDialog(false);
			
			CloseDialog();
		}
	}
}
