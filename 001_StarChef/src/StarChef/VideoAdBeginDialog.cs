/*
 * Runs the dialog shown before a video ad plays. It fills the dialog's texts and glow animation,
 * and shows a cash reward only before the first counted ad of the day. Confirming either starts
 * the terrain TV video ad, or shows an error alert and hides that TV. The dialog closes in both
 * cases.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public class VideoAdBeginDialog : DialogScene
	{
		public Text mVidAdBeginHeader;
		public Text mVidAdBeginDesc;
		public Text mVidAdPlayText;
		public Text mVidAdBeginCash;
		public Image mCashIcon;
		public GameObject mGlowAnimation;
		public GameObject mMysteryGift;

		public Button mOkButton;
		public Button mCloseButton;
		public Image mTvIcon;

		/// <summary>
		/// Whenever the dialog is created, the close button and TV icon are forced visible,
		/// whatever state the prefab holds.
		/// </summary>
		public override void Awake()
		{
			base.Awake();

			mCloseButton.gameObject.SetActive(true);
			mTvIcon.gameObject.SetActive(true);
		}

		/// <summary>
		/// Start runs after Awake, so the listeners are added once per instance, after base setup.
		/// </summary>
		void Start()
		{
			mOkButton.onClick.AddListener(OnOkButtonTapped);
			mCloseButton.onClick.AddListener(CloseDialog);
		}

		public override void SetupScene()
		{
			base.SetupScene();

			SCTextConfigManager.Instance().ApplyTextToTextComponent(mVidAdBeginHeader, "vid_ad_bgn_hdr");
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mVidAdBeginDesc, "vid_ad_bgn_dec");
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mVidAdPlayText, "vid_ad_bgn_ply");
			// The cash label gets its configured styling here. The "+N" amount below then replaces
			// its text.
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mVidAdBeginCash, "vid_ad_bgn_csh", true, false, false);

			AnimationManager.Instance().LoadAnimationForElement(mGlowAnimation, "ui/star_glow_anim", string.Empty, "assets/images/ui_graphics/level_up", true, 1, null);

			int rewardCount = 0;
			// The sum of both networks' daily counters is zero only before any ad has been counted
			// today. For example, counts 0 and 0 show the cash pack, while 1 and 0 take the else
			// branch.
			if (SCUserDetailsManager.Instance.GetSuperSonicAdCountPerDay() + SCUserDetailsManager.Instance.GetAdMobRewardedVideoAdCountPerDay() == 0)
			{
				mCashIcon.gameObject.SetActive(true);
				UIUtilities.FillImage(mCashIcon, "assets/images/ui_graphics/gameplay_scene/cash_pack_0003.png", null, "gen_texture/");
				
				rewardCount = (int)SCFestiveRewardConfigManager.Instance.GetVideoRewardCashCount();
				mMysteryGift.SetActive(false);
			}
			else
			{
				// On later ads the cash row is hidden and rewardCount stays 0, so the hidden label
				// is still set to "+0".
				mCashIcon.gameObject.SetActive(false);
				mVidAdBeginCash.gameObject.SetActive(false);
			}
			
			mVidAdBeginCash.SetText("+" + rewardCount.ToString());
		}

		public void OnOkButtonTapped()
		{
			// If the ad can't be shown, a localized error alert appears and the TV is removed from
			// the terrain. CloseDialog runs after either branch.
			if (SCVideoAdManager.Instance.CanShowVideoAdInTerrainTV())
			{
				SCVideoAdManager.Instance.ShowVideoAdInTerrainTV();
			}
			else
			{
				string alertTitle = CLocalizationManager.Instance().GetLocalizedStringForKey("VID_AD_ERR_TIT", string.Empty);
				string alertMsg = CLocalizationManager.Instance().GetLocalizedStringForKey("VID_AD_ERR_DES", string.Empty);
				SCUtilities.ShowAlertDialogForKey(alertTitle, alertMsg);

				SCVideoAdManager.Instance.HideVideoAdTVInTerrain();
			}

			CloseDialog();
		}
	}
}
