using UnityEngine;
using Neuron;
using UnityEngine.UI;

#if ENABLE_ANDROID_MARKET
using UnityEngine.Purchasing;
#endif
using UnityEngine.Events;
using TapjoyUnity;
#if ENABLE_REVIEW_PLUG_IN
using CrossPlatformInput;
using VoxelBusters.NativePlugins;
#endif



namespace StarChef
{
	public partial class UserInterfaceScene : MonoBehaviour
	{


		public delegate void UICallBackHandler( CRenderElement inElement );
		
		
		public static readonly float
			SC_BOTTOM_UI_SHOW_ANIM_DURATION = SCUtilities.IsDeviceIPad() ? 0.48f : 0.32f;
		public static readonly float
			SC_BOTTOM_UI_HIDE_ANIM_DURATION = SCUtilities.IsDeviceIPad() ? 0.54f : 0.29f;
		public static readonly float
			SC_COLLECT_ANIMATION_DURATION_MULTIPLIER = SCUtilities.IsDeviceIPad() ? 0.14f : 0.11f;

		public static int topMenuZOrder = 0;

		public void ShowGDPRDialog()
		{
			if (SCGameVariablesConfigManager.Instance().ShouldShowGDPRDialogToPlayer() && !SCUserDetailsManager.Instance.HasPlayerAcceptedPrivaryPolicy())
			{
				GDPRDialog gdprDialogScene = (GDPRDialog)SceneHandler.Instance().GetDialogScene((int)SceneHandler.SceneType.GDPRDialog);
				if (gdprDialogScene == null)
				{
					gdprDialogScene = SCDialogManager.Instance.LoadDialogFor<GDPRDialog>((int)SceneHandler.SceneType.GDPRDialog, (int)SCDialogManager.SC_DIALOG_GDPR_PRIORITY);
					SCDialogManager.Instance.SetupAndShowDialog(gdprDialogScene, (int)SCDialogManager.SC_DIALOG_GDPR_PRIORITY, DialogScene.SC_DIALOG_DEFAULT_PT);
				}
			}
		}

		public void CheckForAnyIntroDialogs()
		{
			CheckAndShowVIPIntroDlgControl();
			ShowAcademyIntroDialog();
			ShowWorkShopIntroDialog();
			ShowTelraRaIntroDialog();
			if (SCUserDetailsManager.Instance.GetCurrentLevelNumber() == SCMusicConfigManager.Instance.GetAppleMusicLevel() || SCUserDetailsManager.Instance.GetCurrentLevelNumber() == SCMusicConfigManager.Instance.GetAppleMusicDailyRecommendationsLevel())
			{
				CheckAndShowAppleMusic(false);
			}

		}

		public void AssignBtnActionListeners()
		{
			mCaterTruckButton.onClick.AddListener(() =>
			{
				OnClickCaterTruckButton();
			});

			mSettingButton.onClick.AddListener(() =>
			{
				OnClickSettingButton();
			});

			mSocialButton.onClick.AddListener(() =>
			{
				OnClickSocialButton();
			});	

			mBottomMenuStoreButton.onClick.AddListener(() =>
			{
				OnClickBottomMenuStoreButton();
			});
			
			mBottomMenuCloseButton.onClick.AddListener(() =>
			{
				OnClickBottomMenuCloseButton();
			});
			
			mMailToUsButton.onClick.AddListener(() =>
			{
				OnClickMailToUsButton();
			});

			mHelpButton.onClick.AddListener(() =>
			{
				OnClickHelpButton();
			});

			mFBShareButton.onClick.AddListener(() =>
			{
				OnClickFBShareButton();
			});

			mReferFriendButton.onClick.AddListener(() =>
			{
				OnClickReferFriendButton();
			});			

			mStoreAppliancesButton.onClick.AddListener(() =>
			{
				OnClickStoreAppliancesButton();
			});

			mStoreFarmItemButton.onClick.AddListener(() =>
			{
				OnClickStoreFarmItemButton();
			});

			mStoreTableSetButton.onClick.AddListener(() =>
			{
				OnClickStoreTableSetButton();
			});

			mStoreStaffsButton.onClick.AddListener(() =>
			{
				OnClickStoreStaffsButton();
			});

			mStoreDecorativesButton.onClick.AddListener(() =>
			{
				OnClickStoreDecorativesButton();
			});

			mDailyCalendarControl.GetComponent<Button>().onClick.AddListener(() =>
			{
				OnClickDailyCalendarControl();
			});

			mSplEventGoalControl.GetComponent<Button>().onClick.AddListener(() =>
			{
				OnClickSplEventGoalControl();
			});

			mDailyCalendarComingSoonCntrl.GetComponent<Button>().onClick.AddListener(() =>
			{
				OnClickDailyCalendarComingSoonCntrl();
			});

			mCommunityEventTruckButton.onClick.AddListener(() =>
			{
				OnClickCommunityEventTruckButton();
			});

			mOfferPackControl.GetComponent<Button>().onClick.AddListener(() => 
			{
				OnClickOfferPackControl();
			});

			mBoosterPackPanel.GetComponent<Button>().onClick.AddListener(() =>
			{
				OnClickBoosterPackPanel();
			});

			mHintAlertControl.GetComponent<Button>().onClick.AddListener(() => 
			{
				OnClickHintAlertControl();
			});

            mSCChefHatsButton.onClick.AddListener(() =>
			{
				OnClickSCChefHatsButton();
			});

			mRedesignControlOk.onClick.AddListener(() => 
			{
				OnClickRedesignControlOk();
			});


			mRedesignControlCancel.onClick.AddListener(() => 
			{
				OnClickRedesignControlCancel();
			});

			mRedesignControlFlip.onClick.AddListener(() => 
			{
				OnClickRedesignControlFlip();
			});


			mRedesignControlStore.onClick.AddListener(() => 
			{
				OnClickRedesignControlStore();
			});


			mUpgradeCancelControlElement.onClick.AddListener(() => 
			{
				OnClickUpgradeCancelControlElement();
			});

			mRedesignBtn.onClick.AddListener( () =>
			{
				OnClickRedesignBtn();
			});


			mRedesignDone.onClick.AddListener( () => 
			{
				OnClickRedesignDone();
			});

			mChefHatsPanel.m_HatsPanel.m_Button.GetComponent<Button>().onClick.AddListener(() =>
			{
				OnClickChefHatsPanelButton();
			});	

			mNewsLetterButton.GetComponent<Button>().onClick.AddListener(() =>
			{
				OnClickMailBoxButton();
			});

		
			mVIPStatusButton.onClick.AddListener(() =>
			{
				OnClickVIPStatusButton();
			});


			mVIPIntroDlgBtn.onClick.AddListener(() =>
			{
				CheckAndShowVIPSystemIntroDialog();
			});

            mRemyCrossPromoBtn.onClick.AddListener(() =>
			{
				ShowRemyCrossPromoDialog();
			});


			mPILStausBtn.onClick.AddListener(() =>
			{
				ShowTelraRaDialog();
			});
		

		}
	}
}
