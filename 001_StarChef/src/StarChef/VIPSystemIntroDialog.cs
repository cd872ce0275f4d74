/*
 * Introduces the VIP system with two layouts, chosen by whether the player has made an in-app
 * purchase. Payers see their VIP points, plus the badge name and badge image from the config for
 * their VIP level; other players see benefit texts. On OK the intro is marked as shown, and the
 * same purchase check decides whether a VIP tutorial step starts or the map camera moves.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public class VIPSystemIntroDialog : DialogScene
	{
		public Text mVIPIntroHeader;

		public GameObject mPayerDescTexts;
		public Text mVIPPayerDescText1;
		public Text mVIPPayerDescText2;
		public Text mVIPPointsHeaderText;
		public Text mVIPBadgeNameText;
		public Image mVIPBadgeImage;


		public GameObject mNonPayerDescTexts;
		public Text mVIPNonPayerDescText1;
		public Text mVIPNonPayerDescText2;

		/// <summary>
		/// Start binds this button to OnOKButtonTapped after clearing any earlier listeners.
		/// </summary>
		public Button mOKButton;
		public Text mOKBtnText;

		public VIPSystemIntroDialog ()
		{

		}

		void Start()
		{
			if(mOKButton != null)
			{
				mOKButton.onClick.RemoveAllListeners();
				mOKButton.onClick.AddListener(OnOKButtonTapped);
			}
		}

		public override void SetupScene()
		{
			base.SetupScene();
			mVIPIntroHeader.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("VIP_INTRO_DLG_HDR"));

			if(SCUserDetailsManager.Instance.HasMadeInApp() == true)
			{
				mPayerDescTexts.SetActive(true);

				mVIPPayerDescText1.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("VIP_INTRO_PAY_DESC_TXT"));
				mVIPPayerDescText2.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("VIP_INTRO_PAY_RWD_TXT"));

				int vipPoints = SCUserDetailsManager.Instance.GetVIPPoints();
				string vipPointsHeaderText = CLocalizationManager.Instance().GetLocalizedStringForKey("VIP_PNTS_HDR");
				// The localized header is a format string that receives the points with thousands
				// separators, so 12345 is shown as 12,345.
				vipPointsHeaderText = Neuron.CUtilities.CStringWithFormat(vipPointsHeaderText, new object[] { SCUtilities.GetThousandsSeparatedStringFromInt(vipPoints) });
				mVIPPointsHeaderText.SetText(vipPointsHeaderText);

				int vipLevel = SCUserDetailsManager.Instance.GetVIPLevel();
				// The level config supplies a localization key for the badge name and an image
				// name under the vip_system folder; both come from the current VIP level.
				string vipLevelName = CLocalizationManager.Instance().GetLocalizedStringForKey(SCVIPManager.Instance.GetVIPLevelConfigForLevel(vipLevel).GetName());
				mVIPBadgeNameText.SetText(vipLevelName);

				mVIPBadgeImage.SetGraphics("assets/images/ui_graphics/vip_system/" + SCVIPManager.Instance.GetVIPLevelConfigForLevel(SCUserDetailsManager.Instance.GetVIPLevel()).GetImageName()); 

				mOKBtnText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("LETS_GO"));

			}
			else
			{
				mNonPayerDescTexts.SetActive(true);

				mVIPNonPayerDescText1.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("VIP_INTRO_BENEFT_TXT"));
				mVIPNonPayerDescText2.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("VIP_INTRO_NPAY_DESC_TXT"));

				mOKBtnText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("OK"));

			}
		}

		/// <summary>
		/// The dialog's should-show flag is set to false on OK.
		/// </summary>
		public void OnOKButtonTapped()
		{ 
			SCUserDetailsManager.Instance.SetShouldShowVIPSystemIntroDialog(false);

			// The purchase check is made again here rather than reused from SetupScene.
			if(SCUserDetailsManager.Instance.HasMadeInApp() == true)
			{
				SCVIPManager.Instance.SetTutorialActive(true);
				// Step 9700 is shown only when neither step 9700 nor step 9701 has been completed.
				if(SCTutorialManager.Instance().IsTutorialStepCompleted(9700) == false && SCTutorialManager.Instance().IsTutorialStepCompleted(9701) == false)
				{ 
					SCTutorialManager.Instance().ShowTutorialStep(9700);
				}
			}
			else
			{
				SCTileMapScene gameScene = SCUserInterfaceManager.Instance().GetGameScene();
				// Players who have not purchased are moved to map point (42, 144) before the
				// dialog closes.
				Neuron.CPoint location = Neuron.CGeometry.CPointMake(42, 144);
				gameScene.MoveToPoint(location); 

			}

			base.CloseDialog();
		}
	}
}
