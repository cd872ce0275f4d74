/*
 * Tells the player that the next reward is still reloading. SetupScene fills the localized texts
 * and loads the reward image named by the event manager. Update shows the time left every frame
 * and closes the dialog when it runs out; tapping OK also closes it.
 */
using UnityEngine;
using UnityEngine.UI;
using Neuron;

namespace StarChef
{
	public class RevChefChallengeRewardReloadingDialog : DialogScene
	{
		public const int ASSET_BUNDLE_ID = 15169;
		public Text mHeaderText;
		public Text mRewardReloadDesc;
		public Text mRewardReloadingTime;
		public Text mOkButtonText;
		public Image mRewardImage;
		public Button mOkButton;

		public void Start()
		{
			mOkButton.onClick.AddListener(OnOkButtonTapped);
		}

		public void Update()
		{
			// Read fresh every frame, so the dialog closes on the first frame the time is not
			// positive, even if it opened at zero.
			double lTimeToReload = SCRevChefChallengeEventManager.Instance().GeRemainingTimeForNextRewardAppearence();
			if(lTimeToReload > 0)
			{
				mRewardReloadingTime.SetText(SCUtilities.GetShortStringForTime(lTimeToReload,false));
			}else{
				CloseDialog();
			}
		}
		
		public override void SetupScene()
		{
			base.SetupScene();

			mHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_CLN_REW_LOAD_HDR",string.Empty));
			mRewardReloadDesc.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_CLN_REW_LOAD_DESC",string.Empty));

			string lRewardImageName = SCRevChefChallengeEventManager.Instance().GetRewardItemName();
			string lImagePath = "assets/images/ui_graphics/chef_challenge/" + lRewardImageName + ".png";
			mRewardImage.gameObject.SetGraphics(SCUtilities.GetStringArray(new string[]{lImagePath, null}));
			mRewardImage.SetColor(SCDefaults.SC_WHITE_COLOR);
		}
		
		public void OnOkButtonTapped()
		{
			CloseDialog();
		}
	}
}
