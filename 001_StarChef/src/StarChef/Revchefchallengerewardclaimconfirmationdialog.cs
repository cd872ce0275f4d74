/*
 * Asks the player whether to claim the chef challenge reward now or later. SetupScene fills in the
 * localized texts, chooses a reward description from the event's final reward frequency, and loads
 * the reward item's image from a path built from its name. Claim credits the reward through the
 * event manager and closes the dialog; the other button only closes it.
 */
using UnityEngine;
using Neuron;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace StarChef
{
    public class RevChefChallengeRewardClaimConfirmationDialog : DialogScene
	{
		public const int ASSET_BUNDLE_ID = 15164;
		public Text mHeaderText;
		public Text mDescription;
		public Text mClaimBtnText;
		public Text mNoBtnText;
		public Text mRewardDescription;

		public Button mClaimButton;
		public Button mNoBtn;

		public Image mRewardItem;
        
        public void Start()
        {
			if (mClaimButton != null)
			{
				mClaimButton.onClick.RemoveAllListeners ();
				mClaimButton.onClick.AddListener (OnClaimButtonTapped);
			}

			if (mNoBtn != null)
			{
				mNoBtn.onClick.RemoveAllListeners ();
				mNoBtn.onClick.AddListener (onNoButtonTapped);
			}
        }

		public override void SetupScene ()
		{
			base.SetupScene ();

			GameObject_Ext.SetText (mHeaderText, CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_CHLLN_CLM_RWD_HDR", string.Empty));
			GameObject_Ext.SetText (mDescription, CLocalizationManager.Instance().GetLocalizedStringForKey("CHF_CHLLN_CLM_RWD_DESC", string.Empty));
			GameObject_Ext.SetText (mClaimBtnText, CLocalizationManager.Instance().GetLocalizedStringForKey("CLAIM", string.Empty));
			GameObject_Ext.SetText (mNoBtnText, CLocalizationManager.Instance().GetLocalizedStringForKey("CLAIM_LATER", string.Empty));

			int eventId = SCRevChefChallengeEventManager.Instance ().GetChefChallengeEventId ();


			// The frequency depends on whether the event uses its secondary reward. A value of 1
			// selects the daily description and any value above 1 the periodic one; 0 or less
			// leaves the text unchanged.
			int mRewardFreq = SCRevChefChallengeConfigManager.Instance ().GetFinalRewardFrequency (eventId, SCRevChefChallengeEventManager.Instance().IsUsingSecondaryReward());

			if (mRewardFreq == 1) 
			{
				GameObject_Ext.SetText (mRewardDescription, SCRevChefChallengeEventManager.Instance().GetRewardDescriptionForDailyRewards());
			} 
			else if (mRewardFreq > 1) 
			{
				GameObject_Ext.SetText (mRewardDescription, SCRevChefChallengeEventManager.Instance().GetRewardDescriptionStringForPeriodlyRewards());
			}

			// For example, a reward item named "x" gives
			// "assets/images/ui_graphics/chef_challenge/x.png".
			string mRewardItemPath = "assets/images/ui_graphics/chef_challenge/" + SCRevChefChallengeEventManager.Instance ().GetRewardItemName () + ".png";
			GameObject_Ext.SetGraphics (mRewardItem.gameObject, SCUtilities.GetStringArray (mRewardItemPath, null));
			// A white color leaves the loaded image untinted.
			GameObject_Ext.SetColor (mRewardItem, SCDefaults.SC_WHITE_COLOR);
		}

        public void OnClaimButtonTapped()
        {
			SCRevChefChallengeEventManager.Instance ().CreditChefChallengeReward ();
			CloseDialog ();
        }

		public void onNoButtonTapped()
		{
			CloseDialog ();
		}
	}
}
