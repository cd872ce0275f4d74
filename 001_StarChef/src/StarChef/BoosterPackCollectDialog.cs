/*
 * Shows an active booster pack's details and a live countdown, and closes itself once the pack is
 * no longer active. SetupScene stores the pack and styles and fills the texts; Update refreshes
 * the remaining time each frame. CloseDialog asks the UI scene to play a collection animation when
 * the pack is still active, then closes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef 
{
	public class BoosterPackCollectDialog : DialogScene 
	{
		public Image 	mUnlimitedBoostIcon = null;
		public Image 	mBoostIcon = null;
		public GameObject mBoosterAnim = null;

		public Text 	mCollectTimeText= null;
		public Text		mBoostPercentText = null;
		public Text 	mHeaderText = null;
		public Text 	mUnlimitedBoostText = null;
		public Text		mDescriptionText = null;
		public Text		mTimeDescriptionText = null;
		public Text		mPackNameText = null;

		public Button 	mOkButton = null;
		public Text		mOkText = null;

		/// <summary>
		/// Null until SetupScene; while it is null, Update does nothing.
		/// </summary>
		private SCUserBoosterPackInfo	mBoosterPackInfo = null;

		private void OnEnable() 
		{
			CanCloseDialogForOutsideTap = true;
		}

		private void Start() 
		{
			mOkButton.onClick.AddListener(CloseDialog);
		}

		private void Update() 
		{
			if (mBoosterPackInfo != null) 
			{
				if (mBoosterPackInfo.IsActive()) 
				{
					// The remaining time is purchase time plus duration minus now; for example
					// 1000 + 3600 - 2000 gives 2600 before formatting. The text is only set when
					// the string changes.
					var aTime = SCUtilities.GetShortStringForTime(mBoosterPackInfo.GetPurchasedTime() + mBoosterPackInfo.GetActiveDuration() - SCGameTimeManager.Instance().GetCurrentTime());
					if (mCollectTimeText.text != aTime) 
					{						
						mCollectTimeText.SetText(aTime);
					}
				}
				else 
				{
					// Once the pack expires the dialog closes; CloseDialog then skips the
					// collection animation because the pack is inactive.
					CloseDialog();
				}
			}
		}

		private void Initialize() 
		{
			mBoosterPackInfo = null;
		}

		public void SetBoosterPackInfo(SCUserBoosterPackInfo inPackInfo) 
		{
			mBoosterPackInfo = inPackInfo; 
		}

		#region SCSceneHandler
		public void SetupScene(SCUserBoosterPackInfo inPackInfo) 
		{
			Initialize();
			SetBoosterPackInfo(inPackInfo);

			if (mBoosterPackInfo != null) 
			{
				// Type 1 shows the unlimited icon and text, and type 2 shows the boost icon and
				// percent.
				mUnlimitedBoostIcon.gameObject.SetActive(mBoosterPackInfo.IsOfType(1));
				mBoostIcon.gameObject.SetActive(mBoosterPackInfo.IsOfType(2));

				SCTextConfigManager.Instance().ApplyTextToTextComponent(mCollectTimeText, "boost_clct_tme", false, false);
				
				SCTextConfigManager.Instance().ApplyTextToTextComponent(mBoostPercentText, "boost_clct_prcnt", false, false);
				mBoostPercentText.SetText(string.Format("{0}%", mBoosterPackInfo.GetMultiplier()));
				mBoostPercentText.gameObject.SetActive(mBoosterPackInfo.IsOfType(2));


				// Each text is cleared before its style is applied and its content set.
				mHeaderText.text = string.Empty;
				SCTextConfigManager.Instance().ApplyTextToTextComponent(mHeaderText, "boost_clct_head", false, false);
				

				mUnlimitedBoostText.text = string.Empty;
				SCTextConfigManager.Instance().ApplyTextToTextComponent(mUnlimitedBoostText, "boost_clct_unlmtd", false, false);
				mUnlimitedBoostText.gameObject.SetActive(mBoosterPackInfo.IsOfType(1));

				SCTextConfigManager.Instance().ApplyTextToTextComponent(mDescriptionText, "boost_clct_desc", false, false);
				mDescriptionText.SetText(mBoosterPackInfo.GetActiveDescription());


				mTimeDescriptionText.text = string.Empty;
				SCTextConfigManager.Instance().ApplyTextToTextComponent(mTimeDescriptionText, "boost_clct_tme_desc", false, false);
				
				if (mPackNameText != null) 
				{
					mPackNameText.text = string.Empty;
					SCTextConfigManager.Instance().ApplyTextToTextComponent(mPackNameText, "boost_clct_nme", false, false);
					mPackNameText.SetText(mBoosterPackInfo.GetStatusHeader());
				}

				AnimationManager.Instance().LoadBoosterAnimation(mBoosterAnim, mBoosterPackInfo.GetIconPath());

				SCTextConfigManager.Instance().ApplyTextToTextComponent(mOkText, "boost_clct_ok", false, false);
				mOkText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("OK"));

				// The countdown gets an extra material when the mystery booster pack reports the
				// added benefit.
				if (SCUserDetailsManager.Instance.GetMysteryBoosterPackInfo().IsPILBenefitAddedToBooster()) 
				{
					SCTelraRaManager.Instance().ApplyPILBenefitTextMaterialTo(mCollectTimeText, TelraRaBenifitType.eEnhancedDailyBonus, SCDefaults.SC_UI_DESC_01_FONT_MATERIAL);
				}
			}

			UpdateSparkleAnimation(null);
		}
		#endregion
		
		#region IBUTTON_METHODS
		public void OnCloseButtonTapped() 
		{
			CloseDialog();
		}
		#endregion

		public override void CloseDialog() 
		{
			// The collection animation is played only for a pack that is still active.
			if (mBoosterPackInfo != null && mBoosterPackInfo.IsActive()) 
			{
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowBoosterPackCollectionAnimation(mBoosterPackInfo, mBoosterAnim);
			}
			base.CloseDialog();
		}

		public void UpdateSparkleAnimation(object inObject) 
		{
		}

	}
}
