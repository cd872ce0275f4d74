/*
 * Shows the status of an already earned final reward: its image, a description chosen by reward
 * frequency, and, by reward type, either a countdown or a remaining count. SetupScene reads the
 * reward type before calling SetTextDetails, which switches on it and sets isRewardBasedOnTime for
 * the timed types. Update then refreshes the countdown each frame and closes the dialog when it
 * runs out. Count-based types and types that match no case never close on their own.
 */
using UnityEngine;
using UnityEngine.UI;
using Neuron;

namespace StarChef
{
	public class RevChefChallengeRewardStatusDialog : DialogScene {
		public const int ASSET_BUNDLE_ID = 15168;
		public Text mHeaderText;
		public Text mBoosterTimeDesc;
		public Text mBoosterRemaingTime;
		public Text mRewardDescription;
		public Text mOkButtonText;
		public Image mRewardImage;
		public Button mOkButton;
		public Text mRemainingRewardDesc;
		public Text mRemainingRewardCount;

		private int mEventId;
		private int mRewardType;
		/// <summary>
		/// False until SetTextDetails picks a timed reward type; while it is false, Update does
		/// nothing.
		/// </summary>
		private bool isRewardBasedOnTime;

		public void Start()
		{
			mOkButton.onClick.AddListener(OnOkButtonTapped);
		}

		public override void SetupScene()
		{
			base.SetupScene();

			// The reward type depends on the event id used for rewards and on whether the
			// secondary reward is in use.
			mEventId = SCRevChefChallengeEventManager.Instance().GetChefChallengeEventIdForReward();
			mRewardType = SCRevChefChallengeConfigManager.Instance().GetFinalRewardType(mEventId,SCRevChefChallengeEventManager.Instance().IsUsingSecondaryReward());

			string lRewardImageName = SCRevChefChallengeEventManager.Instance().GetRewardItemName();
			string lImagePath = "assets/images/ui_graphics/chef_challenge/" + lRewardImageName + ".png";
			mRewardImage.gameObject.SetGraphics(SCUtilities.GetStringArray(new string[]{lImagePath, null}));
			mRewardImage.SetColor(SCDefaults.SC_WHITE_COLOR);

			int lEventId = SCRevChefChallengeEventManager.Instance().GetChefChallengeEventId();
			int lRewardFreqency = SCRevChefChallengeConfigManager.Instance().GetFinalRewardFrequency(lEventId,SCRevChefChallengeEventManager.Instance().IsUsingSecondaryReward());
			// Frequency 1 gives the daily description and above 1 the periodic one; otherwise the
			// text is not changed.
			if(lRewardFreqency == 1)
			{
				mRewardDescription.SetText(SCRevChefChallengeEventManager.Instance().GetRewardDescriptionForDailyRewards());
			}
			else if(lRewardFreqency > 1)
			{
				mRewardDescription.SetText(SCRevChefChallengeEventManager.Instance().GetRewardDescriptionStringForPeriodlyRewards());
			}

			SetTextDetails();
		}

		public void Update()
		{
			if(isRewardBasedOnTime)
			{
				// Closes once the crediting time is no longer positive, so a timed reward with no
				// time left closes on its first frame.
				int lRemainingTime = SCRevChefChallengeEventManager.Instance().GetRewardCreditingRemainingTime();
				if(lRemainingTime > 0)
					mBoosterRemaingTime.SetText(SCUtilities.GetShortStringForTime(lRemainingTime,false));
				else
					CloseDialog();
			}
		}

		public void SetTextDetails()
		{
			// Three groups are timed and show a countdown under their own header: the coin, XP and
			// cooking boosters, faster goodies, and the academy and workshop discounts. Free skips
			// and free upgrades instead show the remaining amount. A type matching no case leaves
			// every text and visibility as the prefab set them.
			switch(mRewardType){
				case (int)SCChefChallengeFinalRewardType.eRewardTypeBoosterPerCoin:
				case (int)SCChefChallengeFinalRewardType.eRewardTypeBoosterPerXP:
				case (int)SCChefChallengeFinalRewardType.eRewardTypeBoosterFasterCooking:
					mBoosterRemaingTime.gameObject.SetActive(true);
					isRewardBasedOnTime = true;
					
					mHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_RWD_STS_BOOST_HDR",string.Empty));
					mBoosterTimeDesc.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_RWD_STS_BOOST_EXP",string.Empty));
					// The countdown is filled here, so a value is already shown before Update
					// first refreshes it.
					mBoosterRemaingTime.SetText(SCUtilities.GetShortStringForTime(SCRevChefChallengeEventManager.Instance().GetRewardCreditingRemainingTime(),false));
				break;

				case (int) SCChefChallengeFinalRewardType.eRewardTypeBoosterFasterGoodies:
					mBoosterRemaingTime.gameObject.SetActive(true);
					isRewardBasedOnTime = true;

					mHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_RWD_STS_FST_GODIE_HDR",string.Empty));
					mBoosterTimeDesc.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_RWD_STS_FST_GODIE_EXP",string.Empty));
					mBoosterRemaingTime.SetText(SCUtilities.GetShortStringForTime(SCRevChefChallengeEventManager.Instance().GetRewardCreditingRemainingTime(),false));
				break;

				case (int) SCChefChallengeFinalRewardType.eRewardTypeFreeSkipOrSpeedup:
					mHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_RWD_STS_FR_SKP_HDR",string.Empty));
					mRemainingRewardDesc.gameObject.SetActive(true);
					mRemainingRewardDesc.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_RWD_STS_FR_SKP_DES",string.Empty));
					// The remaining amount is set once; Update does not refresh it.
					mRemainingRewardCount.SetText(SCRevChefChallengeEventManager.Instance().GetRewardCreditingRemaingAmount().ToString());
				break;

				case (int) SCChefChallengeFinalRewardType.eRewardTypeFreeAcademyUpgrades:
				case (int) SCChefChallengeFinalRewardType.eRewardTypeFreeWorkshopUpgrades:
					mHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_RWD_STS_FR_UPG_HDR",string.Empty));
					mRemainingRewardDesc.gameObject.SetActive(true);
					mRemainingRewardDesc.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_RWD_STS_FR_UPG_DES",string.Empty));
					mRemainingRewardCount.SetText(SCRevChefChallengeEventManager.Instance().GetRewardCreditingRemaingAmount().ToString());
				break;

				case (int)SCChefChallengeFinalRewardType.eRewardTypeAcademyPerDisc:
				case (int)SCChefChallengeFinalRewardType.eRewardTypeWorkshopPerDisc:
					mHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_RWD_STS_DISC_HDR",string.Empty));
					mBoosterRemaingTime.gameObject.SetActive(true);
					isRewardBasedOnTime = true;
					mBoosterTimeDesc.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_RWD_STS_DISC_DES",string.Empty));
					mBoosterRemaingTime.SetText(SCUtilities.GetShortStringForTime(SCRevChefChallengeEventManager.Instance().GetRewardCreditingRemainingTime(),false));
				break;
			}
		}

		public void OnOkButtonTapped()
		{
			CloseDialog();
		}
	}
}
