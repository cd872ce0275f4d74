/*
 * Shows a gifts-received notice, with styled texts and sparkle and star glow animations loaded in
 * SetupScene. Tapping OK opens the chef circle scene with arguments 2 and 0 and then closes the
 * dialog.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public class YouHaveAGiftDialog : DialogScene
	{
		public Text mHeaderText;
		public Text mDescriptionText;
		public Text mOkButtonText;
		public GameObject mSparkleAnim;
		public GameObject mStarGlow;
		public Button mOkButton;

		private int mSparkleIndex;

		public YouHaveAGiftDialog ()
		{

		}

		public override void Awake()
		{
			base.Awake();
		}
		private void Start()
		{
			// mOkButton is used here without a null check and without clearing earlier listeners,
			// so it must be assigned before Start runs.
			mOkButton.onClick.AddListener(OnOkButtonTapped);
		}

		private void Initialize()
		{
			mSparkleIndex = 0;
		}

		public override void SetupScene()
		{
			base.SetupScene();
			// Each text first gets its style from the text config and then its localized string.
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mHeaderText, "gifts_received_header");
			mHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("YOU_HAVE_GIFTS_HDR"));

			SCTextConfigManager.Instance().ApplyTextToTextComponent(mDescriptionText, "gifts_received_desc");
			mDescriptionText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("YOU_HAVE_GIFTS_DESC"));

			SCTextConfigManager.Instance().ApplyTextToTextComponent(mOkButtonText, "tut_ingr_str_ok");
			mOkButtonText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("OK"));


			// Both animations come from the level_up graphics folder and are loaded again each
			// time SetupScene runs.
			AnimationManager.Instance().LoadAnimationForElement(mSparkleAnim, "ui/sparkle_anim", string.Empty, "assets/images/ui_graphics/level_up");
			AnimationManager.Instance().LoadAnimationForElement(mStarGlow, "ui/star_glow_anim", string.Empty, "assets/images/ui_graphics/level_up");
		}

		public void UpdateSparkleAnimation(object inObject)
		{

		}

		public void OnOkButtonTapped()
		{
			SCUserInterfaceScene userInterface = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
			userInterface.ShowChefCircleScene(2, 0);
			CloseDialog();
		}
	}
}
