/*
 * Runs the user interface start-up work once saved game state is ready, and re-runs part of it
 * when the player reaches a new level. GameLoadingCompleted_parallel is a coroutine that works
 * through UI, tutorial, offer, social, save and analytics checks in a fixed order. Many dialogs
 * and tutorials are not shown inline but scheduled through CTimeManager or LeanTween, so they
 * appear one to twenty seconds after the batch that queued them. CheckReferRewards and
 * RewardLoadComplete form a small callback pair that shows at most one referral reward dialog.
 * ShowBottomUIAnimation packs the bottom buttons into fewer slots until the social level is
 * reached.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;


using Neuron;

namespace StarChef
{

	public partial class UserInterfaceScene : MonoBehaviour
	{
		#region GameState Loading Functions

		/// <summary>
		/// Runs only after player data has loaded. Each yield ends one batch of start-up checks, so
		/// the work is spread over several frames instead of one long stall. On the player's own
		/// restaurant (SCUserSceneTag.eSCUserSceneSelf) the full sequence runs; on any other scene only the
		/// friend-visit branch runs. Banner ads are hidden and the offer wall check runs in both
		/// cases.
		/// </summary>
		public IEnumerator GameLoadingCompleted_parallel()
        {
            // Each WaitForSeconds yield resumes no earlier than the next frame, so with this tiny
            // duration every yield costs about one frame rather than measurable time.
            float durInSec = 0.0001f;
            if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
            {
                //This function checks suerstate and updates completed tutorial step list, in order to ensure sync between player and server. 
                SCTutorialManager.Instance().CheckAndUpdateCompletedTutorialList();

                //localizing topmenu text field
                MakeCaterTruckBtnInvisible();
                UpdateTopMenuFonts();
                ShowBottomUIAnimation();

                // Making VIP related UI invisible
                mVIPStatusButton.gameObject.SetActive(false);
                mVIPIntroDlgBtn.gameObject.SetActive(false);

                //Adding Yeild in between Tasks will help in spreading the overall load througout the unity frames so as to improve the loading performance. 
                yield return new WaitForSeconds(durInSec);


                // VIP time management
                if (!mHasSetVIPCrown)
                {
                    // mHasSetVIPCrown makes the VIP-active state be sampled only once for this
                    // instance, even if the coroutine runs again; the bezier animation flag is
                    // cleared on every run.
                    mShouldShowVIPCrown = SCVIPManager.Instance.IsVIPTimeActive();
                    mHasSetVIPCrown = true;
                }
                mShouldShowVIPCrownBeizerAnimation = false;
                
				// A missing "shd_lvl_up" key reads as 0, so only an explicit 1 triggers the
				// level-up check.
				if (PlayerPrefs.GetInt ("shd_lvl_up", 0) == 1) {
					SCUserDetailsManager.Instance.CheckForLevelUp ();
				}

			    yield return new WaitForSeconds(durInSec);

                // Show VIP Tutorial
                if (PlayerPrefs.GetInt("shd_vip_tut", 0) == 1)
                {
                    // The tutorial step is shown only when the PlayerPrefs flag is 1 and the step
                    // is not yet recorded as completed, so a finished step is never replayed.
                    if (SCTutorialManager.Instance().IsTutorialStepCompleted(9703u) == false)
                    {
						SCTutorialManager.Instance().ShowTutorialStep(9703u);
                    }
                }

                SCFacebookFriend.Instance.FetchUserAndAppFriendInfos();
			    yield return new WaitForSeconds(durInSec);
            
                CheckAndShowThemeIntroDialog();
                yield return new WaitForSeconds(durInSec);

                CheckAndUpdateGiftFromFriends();
                CheckAndShowInAppCollectDialog();
                yield return new WaitForSeconds(durInSec);
            
				// Offers are set up only at or above the configured level, and the config switch
				// picks exactly one of the two initializers; UpdateBottomBarControl runs only
				// after that set-up.
				if (SCUserDetailsManager.Instance.GetCurrentLevelNumber () >= SCGameVariablesConfigManager.Instance ().GetLevelToShowOfferSale ()) {
					if (!SCGameVariablesConfigManager.Instance().IsEnabledSpaclOccOffSale()) {
						SCSalesManager.Instance.InitializeAllOffers ();
					}else{
						SCSalesManager.Instance.InitializeSplOccationOffers ();
					}
					UpdateBottomBarControl ();
				}

				yield return new WaitForSeconds(durInSec);
			
				// These calls fire about 5 seconds later, after the coroutine has moved on, so
				// their order relative to later batches depends on elapsed time, not on their
				// position in this code.
				CTimeManager.Instance ().PerformSelectorOnObjectAfterDelay(new CSelector(CheckAndShowOfferPack), this, 5.0f);
				CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(new CSelector(CheckAndShowBoosterPack), this, 5.0f);
             
                CheckAndShowVIPPanel();
                CheckAnyOfferExist();

			    yield return new WaitForSeconds(durInSec);

                CheckAndShowCollectGiftDialog();

                UpdateSocialNotifIcon(true);
                SCOfferManager.Instance.CheckAndGeneratePersonalOfferPack();

                CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(new CSelector(CheckAndShowFriendVisitSource), this, 1.0f);
                yield return new WaitForSeconds(durInSec);

                CheckAndShowObjectPlacementDefect();
                CheckAndShowHelpControl(false);
                yield return new WaitForSeconds(durInSec);

                // Configs are loaded before events are sent and rewards checked; CheckReferRewards
                // may itself start an asynchronous reward load.
                SCReferralLinkManager.Instance().LoadReferConfigs();
                SCReferralLinkManager.Instance().SendGameReferralEvents();
                CheckReferRewards();
                CheckAndShowReferFriendButton();

                yield return new WaitForSeconds(durInSec);

                CheckAndShowFBShareButton(false);
			
				// The flag is set when the 20-second reminder is scheduled, not when it is shown,
				// so at most one reminder is queued for this instance.
				if(!mFBorGPGSLoginReminderShown)	{
					CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(new CSelector(CheckAndShowGPGSorFacebookReminderDialog), this, 20.0f);
					mFBorGPGSLoginReminderShown = true;
				}

                yield return new WaitForSeconds(durInSec);
                CheckAndUpdateStarUpGoals();
                UpdateTopMenuDecorValues();
				

                SCUserDetailsManager.Instance.CheckifCanShowFBLoginBonus();

                CheckAndShowRegisterPushNotification();

                yield return new WaitForSeconds(durInSec);

                CheckAndFetchAllInappProducts();

                // Show Community Truck BTN
				CheckAndShowCommunityTruckEvent();
			
				
                yield return new WaitForSeconds(durInSec);
                SCVideoAdManager.Instance.CheckAndShowVideoAdTVInTerrain();
                if (SCGameVariablesConfigManager.Instance().ShouldShowFreshDeskSupportPage())
                {
                    // GetInt without a default returns 0 for a missing key, so no unread badge is
                    // shown.
                    int unreadMessagecount = PlayerPrefs.GetInt("unread_msg_cnt");
                    if(unreadMessagecount > 0)
                    {
                        ShowTalkTousUnreadCountOverIcon(unreadMessagecount);
                    }
                }

                CheckAndShowGoodyLimitIncreaseForCaterUnlock();
                CheckAndShowGoodyLimitIncreaseForFBFriendAdd();
                yield return new WaitForSeconds(durInSec);

                if (mAskUserToEnterRestaurantName)
                {
                    ShowChangeRestaurantNameDialog(false);
                }

                // These tutorials start only when the game is not in local-save mode and the
                // server is reachable.
                if (!SCGameTimeManager.Instance().IsInLocalSave() && SCNetworkInterface.Instance().IsServerReachable())
                {
                    CheckAndShowChefStoreTutorial();
                    CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(new CSelector(CheckAndShowFoodTutorial), this, 1.0f);
                }

                //Goody Generation Changes
                if (!SCUserDetailsManager.Instance.GetHasTappedLevelUpDialog())
				{
					// Tops generated goodies up to the limit once. Example: count 3 and limit 10
					// give an extra of 7, which is added and animated; if the count already equals
					// or exceeds the limit nothing is added. The flag is set either way, so this
					// block is skipped while it stays true.
					int currGoodiesCount = 0, currGoodiesMaxlimit = 0 , extraGoodyCount = 0;
					
					currGoodiesCount = SCUserDetailsManager.Instance.GetGeneratedGoodiesCount();
					currGoodiesMaxlimit = SCUserDetailsManager.Instance.GetMaxLimitOfGoodies(true);
					
					extraGoodyCount = currGoodiesMaxlimit - currGoodiesCount;
					
					if(extraGoodyCount > 0)
					{
						SCUserDetailsManager.Instance.AddToGoodiesCount(extraGoodyCount, false);

						// The goodies are already added at this point; a null scene only skips the
						// animation.
						SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene ();
						if (userInterfaceScene != null)
						{
							// Animate
							userInterfaceScene.ShowGoodiesCollectionAnimation (extraGoodyCount);
						}
					}

					SCUserDetailsManager.Instance.SetHasTappedLevelUpDialog(true);
				}
				yield return new WaitForSeconds(durInSec);

                // Saves right after the goody top-up and flag change above.
                SCUserStateManager.Instance.DoImmediateSave();
                yield return new WaitForSeconds(durInSec);

				// GPGS login, if force quit
				if (mIsForceQuitAndLaunch) {
					SCGameCenterManager.Instance.LogInToGameCenter ();
					mIsForceQuitAndLaunch = false;
				}

			    SCGameSyncManager.Instance.CheckForGameSyncs();
                CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(new CSelector(CheckAndShowChefHatTutorial), this, 1.0f);
                CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(new CSelector(CheckAndShowFortuneHutTutorial), this, 1.0f);
                CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(new CSelector(CheckAndShowHelpRequestTutorial), this, 1.0f);

				yield return new WaitForSeconds(durInSec);
				// The user state is saved only when sending pending events reports true.
				if (SCEventManager.Instance.SendAllPendingLocalyticsEvents (false) == true) {
					SCUserStateManager.Instance.SaveUserStateForPlayer (true, false);
				}

                CheckAndShowChefHatsPanel();
                // HasKey keeps "ini_tut_comp" from being written again once present; it is set
                // only above the social unlock level.
                if (!PlayerPrefs.HasKey("ini_tut_comp") && SCUserDetailsManager.Instance.GetCurrentLevelNumber() > SCDefaults.SC_LEVEL_TO_UNLOCK_SOCIAL)
                {
                    PlayerPrefs.SetInt("ini_tut_comp", 1);
                }
                CheckForNewItemOnVersionUpgrade();

                CheckAndShowDailyChallengeEventGoal();
                yield return new WaitForSeconds(durInSec);

                ShowGMESupportCreditDialog();
                yield return new WaitForSeconds(durInSec);

                // The intro dialog appears at once, while the event check is deferred 1 second
                // through LeanTween.
                if (SCUserDetailsManager.Instance.GetCurrentLevelNumber() >= SCGameVariablesConfigManager.Instance().GetChefChallengeBuildingUnlockLevel())
                {
                    ShowRevChefChallenegeIntroDialog();

                    LeanTween.delayedCall(1.0f, () =>
                    {
                        SCRevChefChallengeEventManager.Instance().CheckForRevChefChallengeEvent();
                    });
                }

                if (SCUserDetailsManager.Instance.GetCurrentLevelNumber() >= SCGameVariablesConfigManager.Instance().GetMinimumLevelToShowDailyCalendarEvent())
                {
                    LeanTween.delayedCall(1.0f, () =>
                    {
                        CheckForDailyCalendarEvent();
                    });
                }

			
                // Exactly one of these two runs each time, so the day tick matches whether today's
                // goal is complete.
                if(SCDailyCalendarEventManager.Instance.CheckGoalCompletedForCurrDay())
                {
                    AddTickAfterDayGoalCompletion();
                }
                else
                {
                    RemoveTickOnDayGoalStart();
                }

				yield return new WaitForSeconds(durInSec);
                // Unlike the other delayed calls, this one and the next target their manager
                // instances rather than this scene.
                CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(
                    new CSelector(SCCateringOrderManager.Instance.CheckForCateringEventCompletionAndShowReadyToDeliverIndicatorOnTruck),
                    SCCateringOrderManager.Instance, 5.0f);
                
                CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(
                    new CSelector(SCLoadingTipManager.Instance().GenerateAndSaveLoadingTips),
                     SCLoadingTipManager.Instance(), 2.0f);

                // Clearing the flag afterwards makes these checks run once each time the
                // app-update flag is set.
                if (SCUserDetailsManager.Instance.ShouldUpdatePlayerDataOnAppUpdate())
                {
                    SCAcademyManager.Instance().CheckForAcademyAchievementsOnLoading();
                    SCInappPurchaseManager.Instance.SendPlayerSegregationApsalarEvents();
                    SCUserDetailsManager.Instance.SetUpdatePlayerDataOnAppUpdate(false);
                }
                CheckForAnyIntroDialogs();
                CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(
                    new CSelector(CheckAndShowRemyCrossPromoBtnControl),
                    this, 5.0f);

                CheckAndShowPILStatusBtnControl(true);

                if (SCUserDetailsManager.Instance.GetShouldResetFortuneHutDistribution())
                {
                    SCAcademyManager.Instance().UpdateCharacterSpecificInfo(6031);
                }

				yield return new WaitForSeconds(durInSec);
			}
            else
            {
                // Runs when the current scene is not the player's own restaurant.
                CheckAndShowBotHelpRequestTutorial();
                SCRevChefChallengeEventManager.Instance().ResetChefChallengeBuildingForFriendVisit();
            }

            // Banner hiding and the offer wall check follow either branch.
            SCAdManager.Instance.HideAllBannerAds();

            CheckAndShowOfferWall(null);

            yield return null;
        }


		/// <summary>
		/// Acts only on the player's own scene when not visiting another restaurant. If rewards are
		/// already fetched, RewardLoadComplete runs immediately; otherwise it is passed as the
		/// callback for the load.
		/// </summary>
		public void CheckReferRewards()
		{
			if(SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf && 
                SCUserStateManager.Instance.IsVisitingOthersRestaurent()==false)
			{
				if (!SCReferralLinkManager.Instance().mIsRewardFetched)
				{
					SCReferralLinkManager.Instance().LoadReferralRewards(RewardLoadComplete);
				}
				else
				{
					RewardLoadComplete();
				}
			}
		}
		
		/// <summary>
		/// The install reward takes precedence over the refer reward, so at most one dialog opens;
		/// when neither is above 0 nothing is shown.
		/// </summary>
		public void RewardLoadComplete()
        {
			ReferRewardType refType = ReferRewardType.eNone;

            SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene ();

			if (SCReferralLinkManager.Instance().GetInstallReward()>0)
            {
				refType = ReferRewardType.eWelcome;
				userInterfaceScene.ShowReferFriendRewardDialog(refType);
			}
			else if (SCReferralLinkManager.Instance().GetReferReward()>0)
            {
				refType = ReferRewardType.eCongrats;
				userInterfaceScene.ShowReferFriendRewardDialog(refType);
			}
		}


        /// <summary>
        /// Hides the cater truck button only when it is currently visible.
        /// </summary>
        public void MakeCaterTruckBtnInvisible()
        {
            if (mCaterTruckButton.gameObject.IsVisible())
            {
                mCaterTruckButton.gameObject.SetIsVisible(false);
            }
        }


        /// <summary>
        /// Refreshes the chef hats panel when it exists, and sets the initial analytics custom
        /// dimensions only on the player's own scene.
        /// </summary>
        public void GameUserStateLoadingCompleted()
        {
			// Update ChefHats Panel
			if (mChefHatsPanel != null)
			{
				mChefHatsPanel.ApplyTextConfig();
				mChefHatsPanel.SetDefaultChefHats();
			}

            if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
            {
				SCEventManager.Instance.CheckAndSetInitialPayerStatusCustomDimension ();
				SCEventManager.Instance.CheckAndSetInitialDailyChallengeCustomDimension ();
				SCEventManager.Instance.CheckAndSetInitialDailyCalendarCustomDimension ();
				SCEventManager.Instance.CheckAndSetInitialDailyCalendarEventCompletedCustomDimension ();

            }
        }


		/// <summary>
		/// Re-runs a subset of the start-up checks on reaching a new level; here the offer pack,
		/// cross-promo button and loading tips run directly instead of after a delay, while the
		/// tutorials are still deferred 1 second.
		/// </summary>
		public void UpdateUserInterfaceSceneOnEnteringNewLevel()
		{
			CheckAndShowOfferPack ();
			CheckCanRateApp ();
			CheckAndShowPlayWithFriendDialog ();
            
            UpdateTopMenu ();

            CheckAndShowRegisterPushNotification();

            CheckAndShowHelpControl(true);
            CheckAndShowFBShareButton(true);
            ShowBottomUIAnimation();

            CheckAndShowOfferWall(null);

            CheckAndShowGoodyLimitIncreaseForFBFriendAdd();

            CheckAndShowChefHatsPanel();
            CheckAndShowRemyCrossPromoBtnControl();
            CheckAndShowPILStatusBtnControl(true);
            CheckForAnyIntroDialogs();

            SCLoadingTipManager.Instance().GenerateAndSaveLoadingTips();

            CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(new CSelector(CheckAndShowChefHatTutorial), this, 1.0f);
            CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(new CSelector(CheckAndShowFortuneHutTutorial), this, 1.0f);
            CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(new CSelector(CheckAndShowHelpRequestTutorial), this, 1.0f);							
            CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(new CSelector(CheckAndShowExistingPayerVIPTutorial), this, 1.0f);
		}


        public void UpdateTopMenuFonts()
        {
		
          // Delegates the font refresh to the top menu held by SceneHandler.
          SceneHandler.Instance().mTopMenu.UpdateFonts();
		}


		/// <summary>
		/// Sets visibility and positions directly, without any tween in this method. Below the
		/// social unlock level it hides social and newsletter and shifts the rest left from the
		/// social slot. Example: setting and redesign start 60 apart; if social starts at x 160,
		/// settings go to 160, redesign to 100, mail to 40, and newsletter and refer both to -20.
		/// Positions are not restored in the unlocked branch.
		/// </summary>
		public void ShowBottomUIAnimation()
		{
			GameObject settingBtnGO = mSettingButton.gameObject;
			GameObject socialBtnGO = mSocialButton.gameObject;
			GameObject mailToUsBtnGO = mMailToUsButton.gameObject;
			GameObject redesignBtnGO = mRedesignBtn.gameObject;
			GameObject newsLetterBtnGO = mNewsLetterButton.gameObject;
			GameObject referFriendBtnGO = mReferFriendButton.gameObject;

			uint currLevelNumber = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
			
			if (currLevelNumber < SCDefaults.SC_LEVEL_TO_UNLOCK_SOCIAL)
			{
				socialBtnGO.SetIsVisible(false);
				newsLetterBtnGO.SetIsVisible(false);


				// The gap between the setting and redesign start positions becomes the spacing for
				// every shifted button.
				float distanceBetweenBtns = Mathf.Abs (mSettingButtonInitPos.x - mRedesignBtnInitPos.x);

				settingBtnGO.transform.localPosition = new Vector3(mSocialButtonInitPos.x, settingBtnGO.transform.localPosition.y, settingBtnGO.transform.localPosition.z);
				redesignBtnGO.transform.localPosition = new Vector3((settingBtnGO.transform.localPosition.x - distanceBetweenBtns), redesignBtnGO.transform.localPosition.y, redesignBtnGO.transform.localPosition.z);
				mailToUsBtnGO.transform.localPosition = new Vector3((redesignBtnGO.transform.localPosition.x - distanceBetweenBtns), mailToUsBtnGO.transform.localPosition.y, mailToUsBtnGO.transform.localPosition.z);
				
				// Arrange below/behind buttons accordingly
				newsLetterBtnGO.transform.localPosition = new Vector3((mailToUsBtnGO.transform.localPosition.x - distanceBetweenBtns), newsLetterBtnGO.transform.localPosition.y, newsLetterBtnGO.transform.localPosition.z);
				// Refer friend takes the same x as the newsletter, which is hidden in this branch,
				// so they share one slot.
				referFriendBtnGO.transform.localPosition = new Vector3((mailToUsBtnGO.transform.localPosition.x - distanceBetweenBtns), referFriendBtnGO.transform.localPosition.y, referFriendBtnGO.transform.localPosition.z);

				// The social request icon is hidden together with the social button it belongs to.
				mSocialRequestIcon.SetIsVisible(false);
			}	
			else	
			{
				socialBtnGO.SetIsVisible(true);
				newsLetterBtnGO.SetIsVisible(true);
			}		
			// Redesign, settings and mail-to-us are made visible in both branches.
			redesignBtnGO.SetIsVisible(true);
			
			settingBtnGO.SetIsVisible(true);
			mailToUsBtnGO.SetIsVisible(true);
		}

		#endregion
    }
}
