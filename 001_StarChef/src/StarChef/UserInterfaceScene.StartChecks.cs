/*
 * Decides which popups, offers, tutorial steps and buttons the main user interface shows, mostly
 * by reading the player's level, tutorial progress, purchase history and visit state from
 * singleton managers. Each check method is independent and can be called on its own. Several
 * tutorial checks wait until no dialog is showing or queued, re-scheduling themselves every second
 * through LeanTween until the dialog manager is clear. Offer and booster checks record which packs
 * were shown or viewed in the user details manager, and later calls depend on those records.
 * ShowBottomRightButtons slides the corner button group in or out with staggered LeanTween moves.
 */
using System.Collections.Generic;
using UnityEngine;
using Neuron;
using UnityEngine.Purchasing.Security;
using SegTar;

namespace StarChef
{
    public partial class UserInterfaceScene : MonoBehaviour
    {
        /// <summary>
        /// Slides the bottom-right button group to its resting layout (inState true) or pushes
        /// every button off the right edge of the canvas (inState false), with tweens or instantly.
        /// Running tweens on every button, and on the social request icon, are cancelled first so a
        /// new call never fights a half-finished move from an earlier call.
        /// </summary>
        public void ShowBottomRightButtons(bool inState, bool canAnimate)
        {

            // Cancelling before starting new moves matters because a later tween could otherwise
            // finish after this one and leave the button at a stale x.
            if(LeanTween.isTweening(mNewsLetterButton.gameObject))
            {
                LeanTween.cancel(mNewsLetterButton.gameObject);
            }
            
            if(LeanTween.isTweening(mMailToUsButton.gameObject))
            {
                LeanTween.cancel(mMailToUsButton.gameObject);
            }

            if( LeanTween.isTweening(mRedesignBtn.gameObject) )
            {
                LeanTween.cancel(mRedesignBtn.gameObject);
            }
            
            if( LeanTween.isTweening(mSettingButton.gameObject) )
            {
                LeanTween.cancel(mSettingButton.gameObject);
            }
            
            if( LeanTween.isTweening(mSocialButton.gameObject) )
            {
                LeanTween.cancel(mSocialButton.gameObject);
            }
            
            if(LeanTween.isTweening(mSocialRequestIcon))
            {
                LeanTween.cancel(mSocialRequestIcon);
            }

            if(LeanTween.isTweening(mReferFriendButton.gameObject))
            {
                LeanTween.cancel(mReferFriendButton.gameObject);
            }

            // The show path starts from the stored initial local positions, so a layout shifted on
            // an earlier call is rebuilt from scratch each time.
            if(inState == true)
            {   
                Vector3 aos_pos = mNewsLetterButtonInitPos;
                Vector3 itune_pos = mMailToUsButtonInitPos;
                Vector3 redesignbtn_pos = mRedesignBtnInitPos;
                Vector3 settings_pos = mSettingButtonInitPos;
                Vector3 social_Pos = mSocialButtonInitPos;
                Vector3 refer_friend_pos = mReferFriendButtonInitPos;

                uint currentLvl = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
                // Below the social unlock level the social button is not part of the layout, so
                // the row shifts right by one slot. The gap between the settings and redesign
                // buttons is the slot width. Example: settings x 500, redesign x 400, social x 600
                // gives diff 100, so settings moves to 600, redesign 500, mail 400, newsletter 300
                // and refer-friend 300.
                if (currentLvl < SCDefaults.SC_LEVEL_TO_UNLOCK_SOCIAL)
                {
                    float diffInPos = Mathf.Abs(mSettingButtonInitPos.x - mRedesignBtnInitPos.x);

                    settings_pos = new Vector3(mSocialButtonInitPos.x, mSettingButtonInitPos.y, mSettingButtonInitPos.z);
                    redesignbtn_pos = new Vector3(settings_pos.x - diffInPos, mSettingButtonInitPos.y, mSettingButtonInitPos.z);
                    itune_pos = new Vector3(redesignbtn_pos.x - diffInPos, mSettingButtonInitPos.y, mSettingButtonInitPos.z);
                    // The newsletter button takes the same x as refer-friend but is raised by one
                    // slot width on y, so the two stack instead of overlapping.
                    aos_pos = new Vector3(itune_pos.x - diffInPos, mSettingButtonInitPos.y + diffInPos, mNewsLetterButtonInitPos.z);

                    refer_friend_pos = new Vector3(itune_pos.x - diffInPos, mSettingButtonInitPos.y, mSettingButtonInitPos.z);
                }

                // Animated moves only start for buttons whose x differs from the target, so a
                // button already in place gets no tween. Only x is tweened; y and z keep their
                // current values.
                if ( canAnimate == true )
                {
                    float delay = 0.0f;
                    float amtInc = 0.175f;

                    // Each increment of delay staggers the next group by 0.175 seconds.
                    // Refer-friend bumps the delay first, the newsletter and mail buttons then
                    // share that same delay, and redesign, settings and social each add one more
                    // step.
                    if(mReferFriendButton.transform.localPosition.x != refer_friend_pos.x)
                    {
                        delay += amtInc;
                        LeanTween.moveLocalX(mReferFriendButton.gameObject, refer_friend_pos.x, SC_BOTTOM_UI_SHOW_ANIM_DURATION).setEase(LeanTweenType.easeOutCubic).setDelay(delay);
                    }   

                    if( mNewsLetterButton.transform.localPosition.x != aos_pos.x )
                    {
                        LeanTween.moveLocalX(mNewsLetterButton.gameObject, aos_pos.x, SC_BOTTOM_UI_SHOW_ANIM_DURATION).setEase(LeanTweenType.easeOutCubic).setDelay(delay);
                    }

                    if( mMailToUsButton.transform.localPosition.x != itune_pos.x )
                    {
                        LeanTween.moveLocalX(mMailToUsButton.gameObject, itune_pos.x, SC_BOTTOM_UI_SHOW_ANIM_DURATION).setEase(LeanTweenType.easeOutCubic).setDelay(delay);
                    }

                     if( mRedesignBtn.transform.localPosition.x != redesignbtn_pos.x )
                    {
                        delay += amtInc;
                        LeanTween.moveLocalX(mRedesignBtn.gameObject, redesignbtn_pos.x, SC_BOTTOM_UI_SHOW_ANIM_DURATION).setEase(LeanTweenType.easeOutCubic).setDelay(delay);
                    }

                    if( mSettingButton.transform.localPosition.x != settings_pos.x )
                    {
                        delay += amtInc;
                        LeanTween.moveLocalX(mSettingButton.gameObject, settings_pos.x, SC_BOTTOM_UI_SHOW_ANIM_DURATION).setEase(LeanTweenType.easeOutCubic).setDelay(delay);
                    }

                    if( mSocialButton.transform.localPosition.x != social_Pos.x )
                    {
                        delay += amtInc;
                        LeanTween.moveLocalX(mSocialButton.gameObject, social_Pos.x, SC_BOTTOM_UI_SHOW_ANIM_DURATION).setEase(LeanTweenType.easeOutCubic).setDelay(delay);
                    }

                }
                else
                {
                    // The instant path sets full positions, so y and z are also reset to the
                    // computed layout, unlike the animated path.
                    mNewsLetterButton.transform.localPosition = aos_pos;
                    mMailToUsButton.transform.localPosition = itune_pos;
                    mRedesignBtn.transform.localPosition = redesignbtn_pos; 
                    mSettingButton.transform.localPosition = settings_pos;
                    mSocialButton.transform.localPosition = social_Pos;
                    mReferFriendButton.transform.localPosition = refer_friend_pos;
                }

            }
            else
            {
                // The hidden x is half the canvas width plus a 10-unit margin plus the mail
                // button's width, which places buttons just past the right edge. Example: canvas
                // 1080 wide, button 120 wide gives 540 + 10 + 120 = 670.
                RectTransform _canvasRectTransform = SCUtilities.GetCurrentUICanvasObject().GetComponent<RectTransform>();
                
                float targetX = _canvasRectTransform.rect.width / 2 + 10 + mMailToUsButton.GetComponent<RectTransform>().rect.width;
                
                if(canAnimate == true)
                {
                    // Hide delays are fixed small offsets per button rather than accumulated, so
                    // all hide moves begin within 0.06 seconds of each other.
                    if( mReferFriendButton.transform.localPosition.x != targetX )
                    {
                        LeanTween.moveLocalX(mReferFriendButton.gameObject, (float)targetX, SC_BOTTOM_UI_HIDE_ANIM_DURATION ).setEase(LeanTweenType.easeInCubic).setDelay(0.015f);
                    }

                    if( mNewsLetterButton.transform.localPosition.x != targetX )
                    {
                        LeanTween.moveLocalX(mNewsLetterButton.gameObject, (float)targetX, SC_BOTTOM_UI_HIDE_ANIM_DURATION ).setEase(LeanTweenType.easeInCubic).setDelay(0.06f);
                    }

                    if( mMailToUsButton.transform.localPosition.x != targetX )
                    {
                        LeanTween.moveLocalX(mMailToUsButton.gameObject, (float) targetX, SC_BOTTOM_UI_HIDE_ANIM_DURATION ).setEase(LeanTweenType.easeInCubic).setDelay(0.06f);
                    }       

                    if(mRedesignBtn.transform.localPosition.x != targetX)
                    {
                        LeanTween.moveLocalX(mRedesignBtn.gameObject, (float) targetX, SC_BOTTOM_UI_HIDE_ANIM_DURATION ).setEase(LeanTweenType.easeInCubic).setDelay(0.045f);
                    }

                    if( mSettingButton.transform.localPosition.x != targetX )
                    {
                        LeanTween.moveLocalX(mSettingButton.gameObject, (float) targetX, SC_BOTTOM_UI_HIDE_ANIM_DURATION ).setEase(LeanTweenType.easeInCubic).setDelay(0.03f);
                    }

                    if( mSocialButton.transform.localPosition.x != targetX )
                    {
                        LeanTween.moveLocalX(mSocialButton.gameObject, (float) targetX, SC_BOTTOM_UI_HIDE_ANIM_DURATION ).setEase(LeanTweenType.easeInCubic).setDelay(0.015f);
                    }
                }
                else
                {
                    // Each button keeps the y and z of its own initial position and only x is set
                    // to the off-screen value.
                    Vector3 pos = mNewsLetterButtonInitPos;
                    pos.x = targetX;
                    mNewsLetterButton.transform.localPosition = pos;

                    pos = mMailToUsButtonInitPos;
                    pos.x = targetX;
                    mMailToUsButton.transform.localPosition = pos;

                    pos = mRedesignBtnInitPos;
                    pos.x = targetX;
                    mRedesignBtn.transform.localPosition = pos;

                    pos = mSettingButtonInitPos;
                    pos.x = targetX;
                    mSettingButton.transform.localPosition = pos;

                    pos = mSocialButtonInitPos;
                    pos.x = targetX;
                    mSocialButton.transform.localPosition = pos;

                    pos = mReferFriendButtonInitPos;
                    pos.x = targetX;
                    mReferFriendButton.transform.localPosition = pos;


                }
            }
        }

        /// <summary>
        /// Requests friend info from the server; when the player is currently visiting another
        /// restaurant, false is passed instead of the default argument.
        /// </summary>
        public void CheckAndUpdateGiftFromFriends()
        {
            if (SCUserStateManager.Instance.IsVisitingOthersRestaurent())
            {
                SCFriendInfoManager.Instance.GetFriendInfoFromServer(false) ; 
            }else
            SCFriendInfoManager.Instance.GetFriendInfoFromServer();
        }

        /// <summary>
        /// Shows at most one offer pack per call: a starter pack (or a combo override) when the
        /// starter rules match, otherwise the first eligible general pack. Nothing is shown while
        /// another offer pack is showing or when the offer tab setting is not 0. Completed offers
        /// are refreshed first so the shown and purchase checks below read current data.
        /// </summary>
        public void CheckAndShowOfferPack()
        {           
            SCUserDetailsManager.Instance.UpdateCompletedOffers();
                        
            if(!SCUserDetailsManager.Instance.IsShowingAnyOfferPack() &&
               SCGameVariablesConfigManager.Instance().GetShouldShowOfferPacksTab() == 0)
            {
                uint level = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
                string starterPack = SCInAppOfferConfigManager.Instance.GetStarterPackIdForLevel(level);
                string langKey = CLocalizationManager.Instance().GetSelectedLanguage();
                // An empty starter pack id means no starter pack is configured for this level, so
                // the starter rules are skipped and only general packs are considered.
                if(starterPack.Length > 0)
                {
                    // Two ways qualify a non-paying player: the starter pack has never been shown,
                    // or the current level equals the configured starter pack 2 level, which
                    // allows it again even if it was shown before.
                    if((SCInAppOfferConfigManager.Instance.IsOfferExistForLevel(level) &&
                        SCInAppOfferConfigManager.Instance.IsStarterPack(starterPack) && 
                        !SCUserDetailsManager.Instance.HasShownOfferPackWithId(starterPack) &&
                        !SCUserDetailsManager.Instance.HasMadeInApp())
                        ||
                        (SCInAppOfferConfigManager.Instance.IsOfferExistForLevel(level) &&
                        SCInAppOfferConfigManager.Instance.IsStarterPack(starterPack) && 
                        level == SCGameVariablesConfigManager.Instance().GetStarterPack2Level() &&
                        !SCUserDetailsManager.Instance.HasMadeInApp()))
                    {
                        SCOfferStore starterOffer = SCInAppOfferConfigManager.Instance.GetOfferStoreDetailsForID(starterPack);
                        
                        //------ Testing code to show combo pack, overrides starter pack -----
                        if(SCGameVariablesConfigManager.Instance().CanOverrideStarterPack())
                        {
                            // Picks combo offers at random and removes each rejected entry from
                            // the list, so every candidate is tried at most once and the loop ends
                            // when a match is found or the list is empty. When nothing matches,
                            // the starter offer found above is kept.
                            List<SCOfferStore> comboOffers = SCInAppOfferConfigManager.Instance.GetOfferStoresWithLanguageKey(langKey);
                            if(comboOffers != null)
                            {
                                while(comboOffers.Count > 0)
                                {
                                    int randomIndex = UnityEngine.Random.Range(0, comboOffers.Count);
                                    if(comboOffers[randomIndex].IsActive() &&
                                        comboOffers[randomIndex].IsComboOffer() && 
                                        comboOffers[randomIndex].DoesOfferExistsForFamilyType(SCUtilities.GetDeviceFamilyType()) &&
                                        comboOffers[randomIndex].GetOfferPackUnlockAtLevel() <= SCUserDetailsManager.Instance.GetCurrentLevelNumber())
                                    {
                                        // A matching combo offer replaces both the offer object
                                        // and the id, so the scene and control below show the
                                        // combo pack instead.
                                        starterOffer = comboOffers[randomIndex];
                                        starterPack = starterOffer.GetOfferStoreID();
                                        break;
                                    }
                                    else
                                    {
                                        comboOffers.RemoveAt(randomIndex);
                                    }
                                }
                            }
                        }
                        //----------------------------------------------------------------
                        
                        if(starterOffer != null)
                        {
                            ShowGeneralOfferPackScene(starterPack, starterOffer.GetOfferSource(), starterOffer.GetOfferSourceId(), true);
                            ShowOfferPackControl(starterPack);
                        }
                        
                        // Returns even when the offer lookup gave null, so a qualifying starter
                        // level never falls through to general packs on the same call.
                        return;
                    }
                }
                
                bool hasShownAnyExistingViewedOffer = false;
                List<string> generalpackIds = SCInAppOfferConfigManager.Instance.GetAllGeneralOfferPackIds();
                // The first pack that is active, not yet shown, unlocked at or below the current
                // level, and either has no language keys or includes the selected language is
                // shown; the loop stops there, so list order decides priority.
                foreach(string localPack in generalpackIds)
                {
                    SCOfferStore offer = SCInAppOfferConfigManager.Instance.GetOfferStoreDetailsForID(localPack);
                    if(offer != null && 
                        offer.IsActive() && 
                        !SCUserDetailsManager.Instance.HasShownOfferPackWithId(localPack) && 
                        offer.GetOfferPackUnlockAtLevel() <= SCUserDetailsManager.Instance.GetCurrentLevelNumber())
                    {
                        if(offer.GetOfferLanguageKeys().Count == 0 || offer.DoesLanguageKeyExist(langKey))
                        {
                            ShowGeneralOfferPackScene(localPack, offer.GetOfferSource(), offer.GetOfferSourceId(), true);
                            ShowOfferPackControl(localPack);
                            
                            //-----------------------------------------------------
                            //Initial check whether is viewed from server
                            bool hasShownViewLocalInAppOfferInfo = SCUserDetailsManager.Instance.IsViewdOfferPackWithId(localPack);
                            
                            //Send Viewed analytics if not shown
                            if ( !hasShownViewLocalInAppOfferInfo )
                            {
                                // The view is posted to the server only when it is not already
                                // recorded, then recorded locally, so each pack reports its first
                                // view once.
                                SCInAppOfferConfigManager.Instance.PostOfferInfoToServerOfId(localPack, 0);
                                
                                SCUserDetailsManager.Instance.AddViewedOfferPackWithId(localPack);
                            }
                            //-----------------------------------------------------
                            
                            hasShownAnyExistingViewedOffer = true;
                            break;
                        }
                    }
                }
                
                // When no general pack qualified, the looping rule can reset them. If looping is
                // on, an idle start time is set, and start plus idle duration is already in the
                // past, every general pack's completed record is removed so those packs can
                // qualify on later calls. Example: start 1000, duration 3600, now 5000 gives 4600
                // < 5000, so the reset happens.
                if(!hasShownAnyExistingViewedOffer && generalpackIds.Count > 0 && SCUserDetailsManager.Instance.GetInAppOfferInfo() != null)
                {
                    SCCompletedIAPOfferInfo offerInfo = SCUserDetailsManager.Instance.GetCompletedIAPOfferInfo();
                    if(offerInfo.GetOfferShouldLoop() && 
                        offerInfo.GetOfferIdleStartTime() > 0 &&
                        (offerInfo.GetOfferIdleStartTime() + offerInfo.GetOfferIdleDuration()) < SCGameTimeManager.Instance().GetCurrentTime())
                    {
                        foreach(string localPack in generalpackIds)
                        {
                            SCUserDetailsManager.Instance.RemoveCompletedOfferPackWithId(localPack);
                        }
                    }
                }                                
            }
        }

        /// <summary>
        /// Either starts a new booster pack or decides whether to show the extension dialog for the
        /// current one, then refreshes the booster panel. A null current booster info skips
        /// everything, including the panel update.
        /// </summary>
        public void CheckAndShowBoosterPack()
        {
            SCUserBoosterPackInfo userBoosterPackInfo = SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo();
            SCUserDetailsManager.Instance.UpdateShownBoosterPacks();
            
            if(userBoosterPackInfo != null)
            {
                double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
                double dailyBonusLoginTime = SCUserDetailsManager.Instance.GetDailyBonusLoginTime();
                var currentDayStatus = SCLoginBonusManager.Instance.CheckLoginDayStatus(dailyBonusLoginTime, currentTime);
                // A new pack is chosen only when the current one can neither be displayed nor is
                // active, and at least one of the three login bonus conditions holds, so the
                // booster dialog does not compete with the daily reward on a reward day.
                if ( false == userBoosterPackInfo.CanDisplay() && 
                    false == userBoosterPackInfo.IsActive() &&
                    (
                    currentDayStatus != 1 ||                                                       // Check and allow it if today is not reward day
                    SCUserDetailsManager.Instance.GetMysteryRewardType() != 2 ||                    // Check and allow it if the reward is not MagicHat.
                    SCUserDetailsManager.Instance.IsDailyBonusCredited()                                // Check and allow it if the daily bonus already credited.
                    ))
                {
                    List<SCBoosterPackInfo> boosterPacks = SCInAppOfferConfigManager.Instance.GetBoosterPackInfos();
                    
                    SCBoosterPackInfo boosterPackInfo = null;
                    
                    
                    // Takes the first non-null pack that has not been shown before; list order
                    // decides which pack comes next.
                    for(int i=0; i<boosterPacks.Count; i++)
                    {
                        if (boosterPacks[i] != null &&
                            false == SCUserDetailsManager.Instance.HasShownBoosterPack(boosterPacks[i].GetId()))
                        {
                            boosterPackInfo = boosterPacks[i];
                            break;                                
                        }
                    }
                    
                    if(boosterPackInfo != null)
                    {
                        // The chosen pack is marked shown before loading, then its data is copied
                        // into the user's booster record and the display start time is set to now,
                        // so the next call sees it as displayable.
                        SCUserBoosterPackInfo userBoosterPack = SCUserDetailsManager.Instance.GetBoosterPackInfo();
                        
                        SCUserDetailsManager.Instance.AddShownBoosterPack(boosterPackInfo.GetId());
                        userBoosterPack.LoadFromInfo(boosterPackInfo);
                        userBoosterPack.SetDisplayStartTime(SCGameTimeManager.Instance().GetCurrentTime());
                        ShowBoosterPackDialog(true);

                        //------------------
                        if( SCGameVariablesConfigManager.Instance().IsSetTarEventsEnabled() 
                            && boosterPackInfo.GetOfferSource() == SEGTAR_OFFER_SOURCE
                        )
                        {
                            // Only positive source ids are reported to the SegTar events manager;
                            // zero or negative ids are skipped.
                            int offerId = boosterPackInfo.GetOfferSourceId();
                            if ( offerId > 0 )
                            {
                                SegTarEventsManager.Instance.SegtarViewed( offerId );
                            }
                        }
                        //------------------

                        //Initial check whether is viewed from server
                        bool hasShownViewLocalInAppOfferInfo = SCUserDetailsManager.Instance.IsViewedBoosterPack(boosterPackInfo.GetId());
                        
                        //Send Viewed analytics if not shown
                        if ( !hasShownViewLocalInAppOfferInfo )
                        {
                            // As with offer packs, the server view post is sent once per pack id
                            // and then recorded locally.
                            SCInAppOfferConfigManager.Instance.PostBoosterInfoToServerOfId(boosterPackInfo.GetId(), 0);
                            
                            SCUserDetailsManager.Instance.AddViewedBoosterPack(boosterPackInfo.GetId());
                        }
                              
                        // The user state is saved after the shown and viewed records change, so a
                        // restart does not pick the same pack again.
                        SCUserStateManager.Instance.SaveUserStateForPlayer();
                    }

                    // Returning here skips UpdateBoosterPackPanel whenever this branch was taken,
                    // whether or not a pack was found.
                    return;
                }
                else
                {
                    // timeDiff is the seconds left on an active booster. Example: purchased at
                    // 1000 with duration 86400 and now 80000 gives 7400; the dialog shows if that
                    // is within the extension display window and the extension dialog has not been
                    // shown yet.
                    double timeDiff = userBoosterPackInfo.GetPurchasedTime() + 
                                      userBoosterPackInfo.GetActiveDuration() - 
                                      SCGameTimeManager.Instance().GetCurrentTime();
                    
                    if(userBoosterPackInfo.IsActive() && 
                       !userBoosterPackInfo.IsShownExtentendDialog() && 
                       timeDiff <= userBoosterPackInfo.GetDisplayDurationExt())
                    {                        
                        ShowBoosterPackDialog(true);
                    }
                }

                UpdateBoosterPackPanel();
            }
        }

        /// <summary>
        /// The rate scene opens only when both the user flag and the game variable allow it.
        /// </summary>
        public void CheckCanRateApp()
        {
            if(SCUserDetailsManager.Instance.GetCanRateThisApp())
            {
                if(SCGameVariablesConfigManager.Instance().GetCanShowRateNow())
                {
                    ShowRateNowScene();
                }
            }
        }

        ///<summary>
        ///Shows the play with friend popup at the configured Facebook login reminder level when not logged in to Facebook.
        ///</summary>
        public void CheckAndShowPlayWithFriendDialog()
        {
            uint level = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
            if(level == SCGameVariablesConfigManager.Instance().GetFBLoginRemindLevel() &&
               SCGameStateManager.Instance.IsFacebookEnabled() &&
               !SCUserDetailsManager.Instance.GetIsLoggedInToFB())
            {
                ShowPlayWithFriendScene();
            }
        }
        
        /// <summary>
        /// The gift popup needs no chef circle scene open, a level above the gift dialog level, no
        /// daily calendar brief showing, a level of at least 9, tutorial step 129 completed, and
        /// more gifts received than the count already registered.
        /// </summary>
        public void CheckAndShowCollectGiftDialog()
        {
            uint level = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
            if( IsShowingChefCircleScene() == false &&
                  level > SCDefaults.SC_LEVEL_TO_SHOW_GIFT_DIALOG &&
                CanShowCollectGiftDialog() == true )
            {
                int savedGiftCount = SCUserDetailsManager.Instance.GetRegisteredGiftReceivedCount();
                int giftCount = SCFriendInfoManager.Instance.GetGiftReceivedCount();
                if(giftCount > savedGiftCount && level >= 9 && SCTutorialManager.Instance().IsTutorialStepCompleted(129))
                {
                    ShowYouHaveAGiftScene();
                }
            }
        }
        
        /// <summary>
        /// Returns false only while the daily calendar brief scene is showing.
        /// </summary>
        public bool CanShowCollectGiftDialog()
        {
            bool showDialog = true;
            if(IsShowingDailyCalendarBriefScene() == true)
            {
                showDialog = false;
            }
            return showDialog;
        }

        /// <summary>
        /// Triggers at two levels: the default push level and that level plus the configured
        /// reminder offset. Example: default 5 and offset 10 trigger at levels 5 and 15. The device
        /// profile must still allow registration.
        /// </summary>
        public void CheckAndShowRegisterPushNotification()
        {
            uint level = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
            int customPushNotifLevel = SCGameVariablesConfigManager.Instance().GetPushNotifRemindLevel();
            if(level == SCDefaults.SC_LEVEL_TO_SHOW_REMOTE_NOTIF ||
               level == SCDefaults.SC_LEVEL_TO_SHOW_REMOTE_NOTIF + customPushNotifLevel)
            {
                if(SCDeviceProfileManager.Instance.GetCanRegisterPushNotification())
                {
                    ShowPushNotificationDialog();
                }
            }
        }

        /// <summary>
        /// Returns false until tutorial step 221 is completed, and also while the star up goal
        /// dialog is visible.
        /// </summary>
        public bool CanShowRegisterPushNotificationDialog()
        {
            bool canShow = true;
            if(SCTutorialManager.Instance().IsTutorialStepCompleted(221) == false)
            {
                canShow = false;
            }
            else if(IsShowingStarUpGoalDialog() == true)
            {
                canShow = false;
            }
            
            return canShow;
        }
        
        /// <summary>
        /// A dialog that exists but is inactive counts as not showing, as does a null lookup.
        /// </summary>
        public bool IsShowingStarUpGoalDialog()
        {
            bool isShowingDialog = false;
            
            StarUpGoalDialog dialog = SceneHandler.Instance().GetDialogScene<StarUpGoalDialog>(SceneHandler.SceneType.StarUpGoalDialog);
            if ((dialog != null) && (dialog.gameObject.activeSelf == true))
            {
                isShowingDialog = true;
            }
            
            return isShowingDialog;
        }
        
        /// <summary>
        /// The fetch runs on every call; the stored fetch day is only moved to now when some
        /// product ids are still unfetched or the stored day is not today.
        /// </summary>
        public void CheckAndFetchAllInappProducts()
        {           
            double productFetchDay = SCUserDetailsManager.Instance.GetInAppPurchaseProductFetchDay();
            double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
             if (!SCInappPurchaseManager.Instance.IsAllProductIdFetched() || !SCUtilities.IsSameDay(productFetchDay, currentTime))
             {
                 SCInappPurchaseManager.Instance.FetchAllInappPurchaseProducts();
                 SCUserDetailsManager.Instance.SetInAppPurchaseProductFetchDay(currentTime);
             }
             else
             {
                 SCInappPurchaseManager.Instance.FetchAllInappPurchaseProducts();
             }
         }

        /// <summary>
        /// After returning from a friend's restaurant, reopens the scene the visit was started
        /// from, then may show an interstitial ad. The visit state is reset at the end on every
        /// call, so the scene is reopened only once per visit.
        /// </summary>
        public void CheckAndShowFriendVisitSource()
        {
            if(SCUserStateManager.Instance.IsVisitingOthersRestaurent())
            {
                SCFriendVisitSource visitSource = SCUserStateManager.Instance.GetVisitSource();
                int visitSourceSubValue = SCUserStateManager.Instance.GetVisitSourceSubValue();
                // The sub value read here must be taken before the reset at the end of this
                // method, which sets it back to 1.
                if(visitSource == SCFriendVisitSource.eSCFriendVisitSourceChefCircle)
                {
                    ShowChefCircleScene(visitSourceSubValue, 1);
                }
                else if(visitSource == SCFriendVisitSource.eSCFriendVisitSourceChefStore)
                {                    
                    ShowChefStoreScene(CGeometry.CPointMake(-1f, -1f));
                }
                else if(visitSource == SCFriendVisitSource.eSCFriendVisitSourceFoodTruck)
                {
                    ShowFoodTruckScene(CGeometry.CPointMake(-1f, -1f));
                }
                else if ( visitSource == SCFriendVisitSource.eSCFriendVisitSourceOrderNow )
                {
                    ShowOrderDeliveredScene();
                }

                // The Facebook interstitial is tried first; the restaurant return interstitial is
                // shown only if it reports that nothing was shown.
                if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
                {
                    bool bFBInterShown = false ;
                    bFBInterShown = SCAdManager.Instance.ShowFBInterstitialWithPlacement(12);
                    if (!bFBInterShown)
                    {
                        SCAdManager.Instance.ShowInterstiaialAd(SCInterstitialAdConfigId.eSCInterstitialAdConfigIdRestaurantReturn);
                    }
                }
            }
            
            // The reset runs even when no visit was in progress, leaving the source none, the
            // visiting flag false and the sub value 1.
            SCUserStateManager.Instance.SetVisitSource(SCFriendVisitSource.eSCFriendVisitSourceNone);
            SCUserStateManager.Instance.SetIsVisitingOthersRestaurent(false);
            SCUserStateManager.Instance.SetVisitSourceSubValue(1);
        }
        
        /// <summary>
        /// Reopens the chef circle with the stored sub value, passing 0 where the visit source path
        /// passes 1.
        /// </summary>
        public void ShowChefCircleOnReturning()
        {
            int visitSourceSubValue = SCUserStateManager.Instance.GetVisitSourceSubValue();
            ShowChefCircleScene(visitSourceSubValue, 0);
        }

        /// <summary>
        /// Retries every second while any dialog is showing or queued, so star up goals update only
        /// once the screen is free. There is no retry limit.
        /// </summary>
        public void CheckAndUpdateStarUpGoals()
        {
            if(SCDialogManager.Instance.IsShowingOrQueuedAnyDialog())
            {
                LeanTween.delayedCall(1.0f, ()=>
                {
                    CheckAndUpdateStarUpGoals();
                });
            }
            else
            {
                SCUserDetailsManager.Instance.UpdatedStarUpGoals();
            }            
        }

        /// <summary>
        /// Tutorial step 130 is shown from level 9 onward in the player's own restaurant, only if
        /// it is not completed, no tutorial is active and it is not already the current tutorial,
        /// which stops a second start while it runs.
        /// </summary>
        public void CheckAndShowChefStoreTutorial()
        {
            if(SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
            {
                if(SCDialogManager.Instance.IsShowingOrQueuedAnyDialog())
                {
                    LeanTween.delayedCall(1.0f, ()=>
                    {
                        CheckAndShowChefStoreTutorial();
                    });
                }
                else
                {                    
                    uint level = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
                    
                    if(level >= 9 && !SCTutorialManager.Instance().IsTutorialStepCompleted(130) &&
                       !SCTutorialManager.Instance().GetIsTutorialActive() &&
                       SCTutorialManager.Instance().GetCurrentTutorialNumber() != 130)
                    {
                        SCTutorialManager.Instance().ShowTutorialStep(130);
                    }
                }
            }
        }        
        
        /// <summary>
        /// Unlike the check above, this shows the chef store tutorial through the tutorial handler
        /// with no level or completion checks, only the own-scene and dialog wait.
        /// </summary>
        public void ShowChefStoreTutorial()
        {
            if(SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
            {
                if(SCDialogManager.Instance.IsShowingOrQueuedAnyDialog())
                {
                    LeanTween.delayedCall(1.0f, ()=>
                    {
                        ShowChefStoreTutorial();
                    });
                }
                else
                {                    
                    SCTutorialManager.Instance().GetTutorialHandler().ShowChefStoreTutorial();
                }
            }
        }
        
        /// <summary>
        /// From the chef hats level, step 211 is shown first; once it is done and step 213 is not,
        /// the player gets hats before step 213 runs.
        /// </summary>
        public void CheckAndShowChefHatTutorial()
        {
            if(SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
            {
                if(SCDialogManager.Instance.IsShowingOrQueuedAnyDialog())
                {
                    LeanTween.delayedCall(1.0f, ()=>
                    {
                        CheckAndShowChefHatTutorial();
                    });
                }
                else
                {
                    uint level = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
                
                    if(level >= SCGameVariablesConfigManager.Instance().GetChefHatsLevel())
                    {
                        if(!SCTutorialManager.Instance().IsTutorialStepCompleted(211))
                        {
                            SCTutorialManager.Instance().ShowTutorialStep(211);
                        }
                        else if(SCTutorialManager.Instance().IsTutorialStepCompleted(211) && 
                           !SCTutorialManager.Instance().IsTutorialStepCompleted(213))
                        {
                            //  code added to provide chefhats to users if they didn't get due to non-saving of state
                            if(SCUserDetailsManager.Instance.GetChefHats((int)SCChefHatsType.eSCChefHatsStandardId) <= 0 ||
                               SCUserDetailsManager.Instance.GetChefHats((int)SCChefHatsType.eSCChefHatsPremiumId) <= 0)
                            {
                                SCUserDetailsManager.Instance.AddChefHats((int)SCChefHatsType.eSCChefHatsStandardId, 4);
                                SCUserDetailsManager.Instance.AddChefHats((int)SCChefHatsType.eSCChefHatsPremiumId, 2);
                                
                                SCEventManager.Instance.SendChefHatSourcesByLevelEvent((int)SCChefHatsType.eSCChefHatsStandardId,
                                                                                       4
                                                                                       );
                                
                                mChefHatsPanel.SetDefaultChefHats();
                            }
                            
                            SCTutorialManager.Instance().ShowTutorialStep(213);
                        }
                    }
                }
            }
        }
		
		/// <summary>
		/// At level 6 exactly, in the player's own restaurant with no dialog pending, VIP points
		/// are calculated from total purchases.
		/// </summary>
		public void CheckAndShowExistingPayerVIPTutorial()
        {
            if(SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
            {
                if(SCDialogManager.Instance.IsShowingOrQueuedAnyDialog())
                {
                    LeanTween.delayedCall(1.0f, ()=>
                    {
                        CheckAndShowExistingPayerVIPTutorial();
                    });
                }
                else
                {
                    uint level = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
                    if(level == 6)
                    {
						SCUserInterfaceManager.Instance().CalculateVIPPointsForTotalIAP();
                    }
                }
            }
        }

        public void CheckAndShowFortuneHutTutorial()
        {
            if(SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
            {
                if(SCDialogManager.Instance.IsShowingOrQueuedAnyDialog())
                {
                    LeanTween.delayedCall(1.0f, ()=>
                    {
                        CheckAndShowFortuneHutTutorial();
                    });
                }
                else
                {                    
                    // Level 20 is used as the unlock level when game entity 10118 is not found;
                    // otherwise the entity's own unlock level applies.
                    int unlockLevel = 20;
                    SCGameEntity FortuneHutEntity = SCGameEntityManager.Instance.GetGameEntity( 10118 );
                    if ( null != FortuneHutEntity )
                    {
                        unlockLevel = FortuneHutEntity.GetUnlockLevel();
                    }

					uint level = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
					uint FortuneHutTutorialId = 212;

					// Step 212 is shown from the unlock level onward, so a player who skips past
					// that level still gets it on a later check.
					if(level >= unlockLevel && !SCTutorialManager.Instance().IsTutorialStepCompleted(FortuneHutTutorialId))
                    {
                        SCTutorialManager.Instance().ShowTutorialStep(FortuneHutTutorialId);
                    }
                }
            }
        }
        
        // Help Request tutorial
        public void CheckAndShowHelpRequestTutorial()
        {
            // Step 251 is shown only at the configured help request level exactly, so a player
            // already past that level when this runs will not see it here.
            if(SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
            {
                if(SCDialogManager.Instance.IsShowingOrQueuedAnyDialog())
                {
                    LeanTween.delayedCall(1.0f, ()=>
                    {
                        CheckAndShowHelpRequestTutorial();
                    });
                }
                else
                {
                    uint level = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
                    if(level == SCGameVariablesConfigManager.Instance().GetHelpReqTutLvl() && 
                       !SCTutorialManager.Instance().IsTutorialStepCompleted(251))
                    {
                        SCTutorialManager.Instance().ShowTutorialStep(251);
                    }
                }
            }
        }
        
        /// <summary>
        /// Runs only while viewing a friend's restaurant and uses the current user level getter.
        /// Step 256 needs step 251 done, a bot Facebook id, the help request flag set and not yet
        /// completed.
        /// </summary>
        public void CheckAndShowBotHelpRequestTutorial()
        {
            if(SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneFriend)
            {
                uint level = SCUserDetailsManager.Instance.GetCurrentUserLevelNumber();
                SCUserFaceBookInfo fbInfo = SCUserDetailsManager.Instance.GetFaceBookInfo();
                
                if(level >= SCGameVariablesConfigManager.Instance().GetHelpReqTutLvl() &&
                    SCBotConfigManager.Instance().CheckIsBotId(fbInfo.mFaceBookID) &&
                    SCUserDetailsManager.Instance.ShouldShowMattHelpReq() && 
                    !SCUserDetailsManager.Instance.HasCompletedMattHelpReq() &&
                    SCTutorialManager.Instance().IsTutorialStepCompleted(251) && 
                    !SCTutorialManager.Instance().IsTutorialStepCompleted(256))
                {
                    SCTutorialManager.Instance().ShowTutorialStep(256);
                }
            }
        }
        
        /// <summary>
        /// Steps 256, 261 and 262 form a chain: each is shown only when the previous one is
        /// completed and it is not.
        /// </summary>
        public void CheckAndShowAskHelpTutorial()
        {
            if(SCTutorialManager.Instance().IsTutorialStepCompleted(256) &&
               !SCTutorialManager.Instance().IsTutorialStepCompleted(261))
            {
                SCTutorialManager.Instance().ShowTutorialStep(261);
            }
        }
        
        public void CheckAndShowAskHelpTutorialPart2()
        {
            if(SCTutorialManager.Instance().IsTutorialStepCompleted(261) &&
               !SCTutorialManager.Instance().IsTutorialStepCompleted(262))
            {
                SCTutorialManager.Instance().ShowTutorialStep(262);
            }
        }
        
        public void CheckAndShowFoodTutorial()
        {
            if(SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
            {
                if(SCDialogManager.Instance.IsShowingOrQueuedAnyDialog())
                {
                    // This retry passes the game object to delayedCall, tying the scheduled call
                    // to this object, unlike the other retry loops here.
                    LeanTween.delayedCall(this.gameObject, 1.0f, ()=>
                    {
                        CheckAndShowFoodTutorial();
                    });
                }
                else
                {
                    uint level = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
                    // Step 133 needs level 9 or higher, step 132 completed, step 133 not
                    // completed, and the chef store scene either missing or not visible.
                    if(level >= 9 && SceneHandler.Instance() != null)
                    {                        
                        ChefStoreScene chefStoreScene = SceneHandler.Instance().GetDialogScene<ChefStoreScene>(SceneHandler.SceneType.ChefStoreScene);                                               
                        if(SCTutorialManager.Instance().IsTutorialStepCompleted(132) && 
                           !SCTutorialManager.Instance().IsTutorialStepCompleted(133))
                        {
                            if((chefStoreScene == null) || (chefStoreScene.gameObject.IsVisible() == false))
                            {    
                                SCTutorialManager.Instance().ShowTutorialStep(133);
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Schedules the placement defect dialog after two seconds when a defect was flagged and
        /// redesign coins were not yet credited. Below level 10 no tutorial may be active; from
        /// level 10 tutorial step 117 must be complete.
        /// </summary>
        public void CheckAndShowObjectPlacementDefect()
        {
            if(this.mHasObjectPlacementDefect == true && 
               SCUserDetailsManager.Instance.IsRedesignCoinsCredited() == false)
            {
                int level = (int)SCUserDetailsManager.Instance.GetCurrentLevelNumber();
                bool show = false;
                if(level < 10 && SCTutorialManager.Instance().GetIsTutorialActive() == false)
                {
                    show = true;
                }
                else if((level >= 10) && SCTutorialManager.Instance().IsTutorialStepCompleted(117) == true)                
                {
                    show = true;
                }
                    
                if(show)
                {
                    CTimeManager.Instance().PerformSelectorOnObjectAfterDelay(new CSelector(ShowPlacementDefectDialog), this, 2.0f);
                    // Clearing the flag right after scheduling means later calls do nothing, so
                    // the dialog is queued at most once per flagged defect.
                    mHasObjectPlacementDefect = false;
                }
            }
        }
        
        /// <summary>
        /// Shows the help button below the hide level when the tutorial handler allows it;
        /// otherwise hides it without animation, whatever withAnim says.
        /// </summary>
        public void CheckAndShowHelpControl(bool withAnim)
        {            
            uint currentLevel = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
            if (currentLevel < SCDefaults.SC_LEVEL_TO_HIDE_HELP_DIALOG && SCTutorialManager.Instance().GetTutorialHandler().CanShowHelpControl()) 
            {   
                ShowHelpButton(true, withAnim);
            }
            else
            {
                ShowHelpButton(false, false);
            }
        }

        /// <summary>
        /// The VIP intro button shows from the configured level for players who have made no
        /// purchase and have not tapped it yet; in every other case it is deactivated, so repeated
        /// calls keep it in sync.
        /// </summary>
        public void CheckAndShowVIPIntroDlgControl()
        {
            uint playerLevel =  SCUserDetailsManager.Instance.GetCurrentLevelNumber();

            if (   (int)playerLevel >= SCGameVariablesConfigManager.Instance().GetVIPIntroDlgBtnDisplayLevel()   // playLevel is max than or equal to config VIPIntroDlg btn Display level.
                && SCUserDetailsManager.Instance.HasMadeInApp() == false                                                      // user is not an existing payer.
                && SCUserDetailsManager.Instance.GetHasTappedVIPIntroButtonOnce() == false)                                    // user is not tapped it once.
            {
                mVIPIntroDlgBtn.gameObject.SetActive(true);
            }
            else
            {
                mVIPIntroDlgBtn.gameObject.SetActive(false);
            }            
        }

    }
}
