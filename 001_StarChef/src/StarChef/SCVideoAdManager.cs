/*
 * Decides whether rewarded video ads may be shown or loaded, chooses the ad network, and manages
 * the terrain TV object that offers them. Every availability check first runs
 * CheckAndResetVideoAdsInfos, so the per-day counters stored in SCUserDetailsManager are zeroed on
 * a new day before they are compared with the payer or non-payer caps from
 * SCGameVariablesConfigManager. For the terrain TV and the store, SuperSonic is tried first and
 * AdMob is the fallback. FB ads are kept one per placement id in a dictionary, and their callbacks
 * unload the ad and, after a close, reload it. Before an ad plays, the network is recorded as a
 * pending reward, which CheckAndCreditAnyVideoAdReward later shows or clears.
 */
using UnityEngine;
using System.Collections.Generic;
using Neuron;
using AudienceNetwork;

namespace StarChef
{
    public class SCVideoAdManager
    {
        /// <summary>
        /// The same entity id is used to find existing TV objects in the terrain and to fetch the
        /// entity used to create a new one, so creation and removal always refer to the same kind
        /// of object.
        /// </summary>
        private const uint VIDEO_ADS_ENTITY_ID = 10104u;

        /// <summary>
        /// The constructor is private, so the eagerly created static instance is the only manager
        /// and its FB ad map is shared by all callers.
        /// </summary>
        private SCVideoAdManager()
        {
            mFBRewardedVideoAds = new Dictionary<string, RewardedVideoAd>();
        }

        ~SCVideoAdManager()
        {
            mFBRewardedVideoAds.Clear();
        }

        private static readonly SCVideoAdManager instance = new SCVideoAdManager();

        /// <summary>
        /// Keyed by placement id. An entry is added when a load is issued and removed by
        /// UnloadFBRewardedVideoAd, so having a key does not mean the ad is ready;
        /// IsFBRewardedVideoAdLoaded asks the ad's IsValid for that.
        /// </summary>
        private Dictionary<string, AudienceNetwork.RewardedVideoAd> mFBRewardedVideoAds;

        public static SCVideoAdManager Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// The cap depends on whether the user has ever made an in-app purchase; the FB and AdMob
        /// methods below follow the same payer or non-payer pattern.
        /// </summary>
        public int GetSuperSonicAdCountPerday()
        {
            if (SCUserDetailsManager.Instance.HasMadeInApp())
            {
                return SCGameVariablesConfigManager.Instance().GetSuperSonicAdCountPerDayForPayers();
            }
            return SCGameVariablesConfigManager.Instance().GetSuperSonicAdCountPerDayForNonPayers();
        }

        public int GetFBRewardedVideoAdCountPerDay()
        {
            if (SCUserDetailsManager.Instance.HasMadeInApp())
            {
                return SCGameVariablesConfigManager.Instance().GetFBRewardedVideoAdCountPerDayForPayers();
            }
            return SCGameVariablesConfigManager.Instance().GetFBRewardedVideoAdCountPerDayForNonPayers();
        }

        public int GetAdMobRewardedVideoAdCountPerDay()
        {
            if (SCUserDetailsManager.Instance.HasMadeInApp())
            {
                return SCGameVariablesConfigManager.Instance().GetAdMobRewardedVideoAdCountPerDayForPayers();
            }
            return SCGameVariablesConfigManager.Instance().GetAdMobRewardedVideoAdCountPerDayForNonPayers();
        }

        /// <summary>
        /// The SuperSonic timestamp is the single day marker for every network. Any nonzero day
        /// difference, in either direction, restamps it with the current time and zeroes all the
        /// counters. For example, a stored time from the previous day gives a difference of 1 and
        /// resets everything, while a time earlier on the same day gives 0 and changes nothing. The
        /// Tapjoy time is restamped here as well.
        /// </summary>
        public void CheckAndResetVideoAdsInfos()
        {
            double superSonicAdTime = SCUserDetailsManager.Instance.GetSuperSonicAdTime();
            double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
            int dayDifference = SCUtilities.GetDayDifference(superSonicAdTime, currentTime);
            if (dayDifference != 0)
            {
                SCUserDetailsManager.Instance.SetSuperSonicAdTime(currentTime);
                SCUserDetailsManager.Instance.SetSuperSonicAdCountPerDay(0);
                SCUserDetailsManager.Instance.SetSuperSonicStoreAdCountPerDay(0);

                SCUserDetailsManager.Instance.SetFBRewardedVideoAdCountPerDay(0);
                SCUserDetailsManager.Instance.SetAdMobRewardedVideoAdCountPerDay(0);

                SCUserDetailsManager.Instance.SetTapjoyAddTime(currentTime);
                SCUserDetailsManager.Instance.SetTapjoyUserViewedAdCountPerDay(0);

                SCVideoAdItemRewardInfo videoAdItemRewardInfo = SCUserDetailsManager.Instance.GetVideoAdItemRewardInfo();
                // The item reward info may be absent, so it is reset only when it exists.
                if (videoAdItemRewardInfo != null)
                {
                    videoAdItemRewardInfo.ResetVideoAdRewardInfo();
                }
            }
        }

        /// <summary>
        /// Only AdMob is preloaded here. The load is skipped when a video is already loaded, and it
        /// happens only while the AdMob daily cap still allows ads.
        /// </summary>
        public void LoadVideoAds()
        {
            if (CanLoadAdMobVideoAd())
            {
                if (!SCAdMobManager.Instance.IsRewardedVideoLoaded())
                {
                    SCAdMobManager.Instance.LoadRewardedVideo();
                }
            }
        }

        /// <summary>
        /// Both the user flag and the config flag must allow video ads before the counters are
        /// checked.
        /// </summary>
        private bool CanShowSuperSonicVideoAd()
        {
            bool canShowSuperSonic = false;
            if (SCUserDetailsManager.Instance.CanShowVideoAds() && SCGameVariablesConfigManager.Instance().ShouldShowSuperSonicVideoAds())
            {
                //quick fix for reset for super video ad
                CheckAndResetVideoAdsInfos();
                // Views from the terrain and from the store share one SuperSonic cap. For example,
                // with a cap of 5, three terrain views plus two store views make 5, which is not
                // below 5, so the result is false.
                if (CSuperSonicManager.Instance().isSuperSonicVideoAvaialbityChanged() && (SCUserDetailsManager.Instance.GetSuperSonicAdCountPerDay() + SCUserDetailsManager.Instance.GetSuperSonicStoreAdCountPerDay() < GetSuperSonicAdCountPerday()))
                {
                    canShowSuperSonic = true;
                }
            }
            return canShowSuperSonic;
        }

        /// <summary>
        /// SuperSonic takes priority, and AdMob is checked only when SuperSonic cannot show. Each
        /// check also applies the day reset as a side effect.
        /// </summary>
        private bool CanShowVideoAd()
        {
            bool canShowVideoAd = false;
            if (CanShowSuperSonicVideoAd())
            {
                canShowVideoAd = true;
            }

            if (!canShowVideoAd && CanShowAdMobVideoAd())
            {
                canShowVideoAd = true;
            }
            return canShowVideoAd;
        }

        public bool CanShowVideoAdInTerrainTV()
        {
            return CanShowVideoAd();
        }

        /// <summary>
        /// Uses the same priority as CanShowVideoAd. The AdMob branch tests only whether a video is
        /// loaded and not the daily cap; the cap is applied when callers go through
        /// CanShowVideoAdInTerrainTV.
        /// </summary>
        public void ShowVideoAdInTerrainTV()
        {
            if (CanShowSuperSonicVideoAd())
            {
                SCEventManager.Instance.SendSuperSonicVideoAdViewsEvent();
                SCUserDetailsManager.Instance.SetVideoAdPlacement(1);
                // The network is recorded as the pending reward with a true flag before the ad
                // plays. CheckAndCreditAnyVideoAdReward reads this back, and clears it with
                // eSCVideoAdNone and false.
                SCUserDetailsManager.Instance.SetUserVideoAdRewardDetails(eSCVideo.eSCVideoAdSuperSonic, true);
                CSuperSonicManager.Instance().showSuperSonicVideoAd("DefaultRewardedVideo");
                SCUserDetailsManager.Instance.SetVideoAdPlacement(1);
            }
            else if (SCAdMobManager.Instance.IsRewardedVideoLoaded())
            {
                SCEventManager.Instance.SendAdMobVideoAdViewsEvent();
                SCUserDetailsManager.Instance.SetVideoAdPlacement(1);
                SCUserDetailsManager.Instance.SetUserVideoAdRewardDetails(eSCVideo.eSCVideoAdAdMob, true);
                SCAdMobManager.Instance.ShowRewardedVideo();
            }
        }

        public bool CanShowVideoAdInStoreUI()
        {
            return CanShowVideoAd();
        }

        /// <summary>
        /// The store placement uses the placement name "Store_UI_Goodies" and placement value 2,
        /// where the terrain TV uses "DefaultRewardedVideo" and 1.
        /// </summary>
        public void ShowSuperSonicVideoAdInStoreUI()
        {
            if (CanShowSuperSonicVideoAd())
            {
                CSuperSonicManager.Instance().showSuperSonicVideoAd("Store_UI_Goodies");
                SCUserDetailsManager.Instance.SetVideoAdPlacement(2);
                SCUserDetailsManager.Instance.SetUserVideoAdRewardDetails(eSCVideo.eSCVideoAdSuperSonic, true);
            }
            else if (SCAdMobManager.Instance.IsRewardedVideoLoaded())
            {
                SCEventManager.Instance.SendAdMobVideoAdViewsEvent();
                SCUserDetailsManager.Instance.SetVideoAdPlacement(2);
                SCUserDetailsManager.Instance.SetUserVideoAdRewardDetails(eSCVideo.eSCVideoAdAdMob, true);
                SCAdMobManager.Instance.ShowRewardedVideo();
            }
        }

        /// <summary>
        /// The dialog choice depends only on current availability, not on the daily caps. When
        /// neither network has a video, the unavailable alert is shown instead.
        /// </summary>
        public void ShowVideoAdBeginDialog()
        {
            if (CSuperSonicManager.Instance().isSuperSonicVideoAvaialbityChanged())
            {
                SCEventManager.Instance.SendSuperSonicVideoAdTVClickEvent();
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowVideoAdBeginDialog();
            }
            else if (SCAdMobManager.Instance.IsRewardedVideoLoaded())
            {
                SCEventManager.Instance.SendAdMobVideoAdTVClickEvent();
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowVideoAdBeginDialog();
            }
            else
            {
                SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowVideoAdUnAvailableAlert();
            }
        }

        //FB rewarded video
        #region FB rewarded video

        public bool CanLoadFBRewardedVideoAd()
        {
            // This check also gates showing, through CanShowFBRewardedVideoAd, and reloading after
            // a close. It compares the stored FB count for today with the cap for payers or
            // non-payers.
            bool canLoadFBRewardedVideoAd = false;
            if (SCGameVariablesConfigManager.Instance().CanShowFBRewardedVideoAds() && SCUserDetailsManager.Instance.CanShowVideoAds())
            {
                //quick fix for reset for fb video ad
                CheckAndResetVideoAdsInfos();
                if (SCUserDetailsManager.Instance.GetFBRewardedVideoAdCountPerDay() < GetFBRewardedVideoAdCountPerDay())
                {
                    canLoadFBRewardedVideoAd = true;
                }
            }
            return canLoadFBRewardedVideoAd;
        }

        /// <summary>
        /// Showing needs both room under today's cap and a valid loaded ad for this placement;
        /// either one failing gives false.
        /// </summary>
        public bool CanShowFBRewardedVideoAd(string inPlacementId)
        {
            if (CanLoadFBRewardedVideoAd())
            {
                if (IsFBRewardedVideoAdLoaded(inPlacementId))
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Null or empty ids and ids already in the map are ignored, so there is at most one ad
        /// object per placement. To get a fresh ad, the existing one must first be removed with
        /// UnloadFBRewardedVideoAd.
        /// </summary>
        public void LoadFBRewardedVideoAd(string inPlacementId)
        {
            if (!string.IsNullOrEmpty(inPlacementId))
            {
                if (!mFBRewardedVideoAds.ContainsKey(inPlacementId))
                {
                    RewardedVideoAd fbRewardedVideoAd = new RewardedVideoAd(inPlacementId);
                    // The ad is registered with the current scene's game object only when a scene
                    // exists and it has an SCMainScene component; otherwise it is loaded without
                    // registration.
                    if (!object.ReferenceEquals(Neuron.CSceneManager.Instance().CurrentScene(), null))
                    {
                        SCMainScene scMainScene = Neuron.CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>();
                        if (!object.ReferenceEquals(scMainScene, null))
                        {
                            fbRewardedVideoAd.Register(scMainScene.gameObject);
                        }
                    }

                    // Each callback captures the placement id, so the handlers below know which
                    // dictionary entry to act on.
                    fbRewardedVideoAd.RewardedVideoAdDidFailWithError = (string error) =>
                    {
                        FBRewardedVideoAdDidFailWithError(inPlacementId);
                    };

                    fbRewardedVideoAd.RewardedVideoAdDidClose = () =>
                    {
                        FBRewardedVideoAdDidClose(inPlacementId);
                    };

                    fbRewardedVideoAd.RewardedVideoAdComplete = () =>
                    {
                        FBRewardedVideoAdComplete(inPlacementId);
                    };

                    // LoadAd runs before Add, so if LoadAd throws, no entry is added and a later
                    // call can try again.
                    fbRewardedVideoAd.LoadAd();
                    mFBRewardedVideoAds.Add(inPlacementId, fbRewardedVideoAd);
                }
            }
        }

        /// <summary>
        /// The ad is disposed before its entry is removed, so nothing is left holding it. Unknown
        /// or empty ids are ignored.
        /// </summary>
        public void UnloadFBRewardedVideoAd(string inPlacementId)
        {
            if (!string.IsNullOrEmpty(inPlacementId))
            {
                if (mFBRewardedVideoAds.ContainsKey(inPlacementId))
                {
                    mFBRewardedVideoAds[inPlacementId].Dispose();
                    mFBRewardedVideoAds.Remove(inPlacementId);
                }
            }
        }

        /// <summary>
        /// Returns false for empty or unknown ids; otherwise the result is the ad's own IsValid.
        /// </summary>
        public bool IsFBRewardedVideoAdLoaded(string inPlacementId)
        {
            if (!string.IsNullOrEmpty(inPlacementId))
            {
                if (mFBRewardedVideoAds.ContainsKey(inPlacementId))
                {
                    return mFBRewardedVideoAds[inPlacementId].IsValid();
                }
            }
            return false;
        }

        /// <summary>
        /// mDelayedBackSwitch stays true while the ad is on screen. Both FBRewardedVideoAdDidClose
        /// and FBRewardedVideoAdComplete set it back to false.
        /// </summary>
        public void ShowFBRewardedVideo(string inPlacementId)
        {
            if (IsFBRewardedVideoAdLoaded(inPlacementId))
            {
                mFBRewardedVideoAds[inPlacementId].Show();
                SCUserDetailsManager.Instance.SetUserVideoAdRewardDetails(eSCVideo.eSCVideoAdFB, true);
                SCUtilities.mDelayedBackSwitch = true;
            }
        }

        // Event handlers for FBRewardedVideoAd
        public void FBRewardedVideoAdDidLoad(string inPlacementId)
        {
        }

        public void FBRewardedVideoAdWillLogImpression(string inPlacementId)
        {
        }

        /// <summary>
        /// Removing the failed entry is what allows a later LoadFBRewardedVideoAd for this
        /// placement to create a new ad, since loading skips ids that are already present.
        /// </summary>
        public void FBRewardedVideoAdDidFailWithError(string inPlacementId)
        {
            UnloadFBRewardedVideoAd(inPlacementId);
        }

        public void FBRewardedVideoAdDidClick(string inPlacementId)
        {
        }

        public void FBRewardedVideoAdWillClose(string inPlacementId)
        {
        }

        /// <summary>
        /// The unload must come before the reload, because LoadFBRewardedVideoAd does nothing for
        /// an id that is still in the map. The reload happens only while today's FB cap still has
        /// room.
        /// </summary>
        public void FBRewardedVideoAdDidClose(string inPlacementId)
        {
            UnloadFBRewardedVideoAd(inPlacementId);
            SCUtilities.mDelayedBackSwitch = false;
            if (CanLoadFBRewardedVideoAd())
            {
                LoadFBRewardedVideoAd(inPlacementId);
            }
        }

        /// <summary>
        /// The end dialog is shown with the FB type and true, matching the reward recorded when the
        /// ad was shown.
        /// </summary>
        public void FBRewardedVideoAdComplete(string inPlacementId)
        {
            SCEventManager.Instance.SendFBVideoConversionEvent();
            SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowVideoAdEndDialog((int)eSCVideo.eSCVideoAdFB, true);
            SCUtilities.mDelayedBackSwitch = false;
        }

        public void FBRewardedVideoAdDidSucceed(string inPlacementId)
        {
        }

        public void FBRewardedVideoAdDidFail(string inPlacementId)
        {
        }
        #endregion

        //AdMob rewarded video
        #region AdMob rewarded video

        public bool CanLoadAdMobVideoAd()
        {
            // Same gate as the FB version, except that the config flag is checked after the user
            // flag and the AdMob counter and cap are used.
            bool canLoadAdMobVideoAd = false;
            if (SCUserDetailsManager.Instance.CanShowVideoAds() && SCGameVariablesConfigManager.Instance().CanShowAdMobRewardedVideoAds())
            {
                //quick fix for reset for ad mob video ad
                CheckAndResetVideoAdsInfos();
                if (SCUserDetailsManager.Instance.GetAdMobRewardedVideoAdCountPerDay() < GetAdMobRewardedVideoAdCountPerDay())
                {
                    canLoadAdMobVideoAd = true;
                }
            }
            return canLoadAdMobVideoAd;
        }

        /// <summary>
        /// Combines the daily cap with whether AdMob currently has a video loaded.
        /// </summary>
        public bool CanShowAdMobVideoAd()
        {
            return (CanLoadAdMobVideoAd() && SCAdMobManager.Instance.IsRewardedVideoLoaded());
        }
        #endregion

        /// <summary>
        /// Does nothing until both managers exist and the game scene has finished loading. It then
        /// preloads AdMob and either places the TV object or removes it, depending on whether any
        /// ad can be shown.
        /// </summary>
        public void CheckAndShowVideoAdTVInTerrain()
        {
            if ((SCUserDetailsManager.Instance == null) || (SCGameObjectManager.Instance == null))
            {
                return;
            }

            if (SCUserInterfaceManager.Instance().GetGameScene() != null)
            {
                if (SCUserInterfaceManager.Instance().GetGameScene().IsGameLoadingCompleted())
                {
                    LoadVideoAds();
                    if (CanShowVideoAdInTerrainTV())
                    {
                        List<SCGameObject> games = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(VIDEO_ADS_ENTITY_ID);
                        // A new TV object is created only when none exists, so repeated calls do
                        // not stack several TVs in the terrain.
                        if (games.Count == 0)
                        {
                            CPoint videoAdObjectPosition = SCDefaults.SC_VIDEO_AD_OBJECT_POSITION;
                            SCUtilityItem videoAdEntity = (SCUtilityItem)(SCGameEntityManager.Instance.GetGameEntity(VIDEO_ADS_ENTITY_ID));
                            if (videoAdEntity != null)
                            {
                                SCGameObject videoObject = SCGameObjectManager.Instance.GetNewTiledGameObject(videoAdObjectPosition, videoAdEntity.GetEntityType(), videoAdEntity.GetEntityID(), 0, SCGameObjectStates.eSCGameObjectStateZero, false);
                                if (videoObject != null)
                                {
                                    videoObject.Release();
                                    // The tutorial appears only when the current level exactly
                                    // equals the configured level, and only at the moment the TV
                                    // is created.
                                    if (SCUserDetailsManager.Instance.GetCurrentLevelNumber() == SCGameVariablesConfigManager.Instance().GetVideoAdShowLevel())
                                    {
                                        if (SCUserInterfaceManager.Instance().GetUserInterfaceScene() != null)
                                        {
                                            SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowVideoAdTutorial();
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // When no ad can be shown, only the first TV object found is terminated.
                        List<SCGameObject> games = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(VIDEO_ADS_ENTITY_ID);
                        if (games.Count > 0)
                        {
                            SCGameObject videoObject = games[0];
                            SCGameObjectManager.Instance.TerminateGameObject(videoObject);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the first TV object no matter whether ads are available.
        /// </summary>
        public void HideVideoAdTVInTerrain()
        {
            List<SCGameObject> games = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(VIDEO_ADS_ENTITY_ID);
            if (games.Count > 0)
            {
                SCGameObject videoObject = games[0];
                SCGameObjectManager.Instance.TerminateGameObject(videoObject);
            }
        }

        /// <summary>
        /// On a fresh launch, a pending reward for a known network is shown through the end dialog.
        /// On any other call, a pending reward is cleared without showing anything.
        /// </summary>
        public void CheckAndCreditAnyVideoAdReward(bool isFreshLaunch)
        {
            if (isFreshLaunch == true)
            {
                if (SCUserDetailsManager.Instance.ShouldCreditRewardForVideoAds() == true)
                {
                    eSCVideo videoAdPlatform = SCUserDetailsManager.Instance.GetClaimVideoRewardType();
                    if (videoAdPlatform != eSCVideo.eSCVideoAdNone)
                    {
                        SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowVideoAdEndDialog((int)videoAdPlatform, true);
                    }
                }
            }
            else
            {
                if (SCUserDetailsManager.Instance.ShouldCreditRewardForVideoAds() == true)
                {
                    SCUserDetailsManager.Instance.SetUserVideoAdRewardDetails(eSCVideo.eSCVideoAdNone, false);
                }
            }
        }
    }
}
