/*
 * Wraps the Google Mobile Ads API in one shared manager that holds at most one interstitial and
 * one banner per ad unit id, each kept in a dictionary keyed by that id, and drives the SDK's
 * single rewarded video object. Callers load an ad by id, check whether it is ready, then show it.
 * Interstitials drop out of their dictionary when closed or when loading fails, so a later load
 * builds a fresh one. Banners stay until hidden, and hiding also destroys them. Initialize hooks
 * the rewarded video callbacks, which clear the pending request and pass rewards, analytics and UI
 * updates to other game managers.
 */
namespace StarChef {
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using GoogleMobileAds.Api;

    public class SCAdMobManager {
        /// <summary>
        /// Created once when the type is first used; the constructor is private, so Instance is the
        /// only way to reach it.
        /// </summary>
        private static readonly SCAdMobManager instance = new SCAdMobManager();

        /// <summary>
        /// Interstitials keyed by ad unit id. An entry exists from LoadInterstitialAd until the ad
        /// closes or fails to load, so an entry means the ad is either loading or ready.
        /// </summary>
        private Dictionary<string, InterstitialAd> mInterstitialAds;
        /// <summary>
        /// Banners keyed by ad unit id. Entries are added as soon as loading starts and are removed
        /// only by HideBannerAd or HideAllBannerAds.
        /// </summary>
        private Dictionary<string, BannerView> mBannerViews;
        /// <summary>
        /// Non-null while a rewarded video load is outstanding. LoadRewardedVideo uses it as a
        /// guard, and the loaded, failed and closed handlers reset it to null.
        /// </summary>
        private AdRequest mRewardedVideoRequest;
        private static EventHandler<EventArgs> mOnRewardedVideoError;
        private static EventHandler<Reward> mOnRewardedVideoComplete;
        private static Action mOnRewardedVideoLoaded;
        private static Action mOnRewardedVideoFailedToLoad;
        private static Action mOnRewardedVideoStarted;

        private SCAdMobManager() {
            this.mInterstitialAds = new Dictionary<string, InterstitialAd>();
            this.mBannerViews = new Dictionary<string, BannerView>();
        }

        /// <summary>
        /// Destroys every remaining interstitial and banner (banners are hidden first), then
        /// empties both dictionaries.
        /// </summary>
        ~SCAdMobManager() {
            foreach (KeyValuePair<string, InterstitialAd> kvp in this.mInterstitialAds) {
                kvp.Value.Destroy();
            }
            this.mInterstitialAds.Clear();
        
            foreach (KeyValuePair<string, BannerView> kvp in this.mBannerViews) {
                kvp.Value.Hide();
                kvp.Value.Destroy();
            }
            this.mBannerViews.Clear();
        }
    
    
        /// <summary>
        /// Gets the instance of this SCAdMobManager.
        /// </summary>
        /// <value>The instance.</value>
        public static SCAdMobManager Instance {
            get {
                return instance;
            }
        }
    
    
        /// <summary>
        /// Initialize AdMob features.
        /// </summary>
        public void Initialize() {
            // Starts the SDK, then attaches the rewarded video handlers. They are added with +=,
            // so each call to Initialize adds another set.
            MobileAds.Initialize("YOUR_ADMOB_APP_ID");
            InitializeRewardedVideoAd();
        }
    
    
        /// <summary>
        /// Load Interstitial Ad.
        /// </summary>
        /// <param name="inAdUnitId">In Interstitial ad unit.</param>
        public void LoadInterstitialAd(string inAdUnitId) {
            // Null or empty ids and ids that already have an entry are ignored. A repeat call
            // while an ad is loading or waiting to be shown therefore does nothing.
            if (false == string.IsNullOrEmpty(inAdUnitId)) {
                if (false == this.mInterstitialAds.ContainsKey(inAdUnitId)) {
                    InterstitialAd interstitialAd = new InterstitialAd(inAdUnitId);
        
                    // Closing destroys the ad and removes its entry, so the same id must be loaded
                    // again before it can be shown again.
                    EventHandler<EventArgs> onAdClosed = delegate(object sender, EventArgs e) {
                        if (this.mInterstitialAds.ContainsKey(inAdUnitId) == true) {
                            this.mInterstitialAds[inAdUnitId].Destroy();
                            this.mInterstitialAds.Remove(inAdUnitId);
                        }
                    };

                    // A failed load also drops the entry, which lets a later LoadInterstitialAd
                    // retry the same id.
                    interstitialAd.OnAdFailedToLoad += delegate(object sender, AdFailedToLoadEventArgs e) {
                        if (this.mInterstitialAds.ContainsKey(inAdUnitId)) {
                            this.mInterstitialAds[inAdUnitId].Destroy();
                            this.mInterstitialAds.Remove(inAdUnitId);
                        }
                    };

                    // Opening counts one impression. When a config is mapped to this id, a second
                    // event is sent, tagged with the config name.
                    interstitialAd.OnAdOpening += delegate(object sender, EventArgs e) {
                        SCEventManager.Instance.SendAdInteractionsEvent((int)SCEventAdInteractions.eSCEventAdInteractionsAttributeAdMobInterstitialImpressions, 1);
                        
                        SCAdConfig adConfig = SCAdConfigManager.Instance.GetInterstitialAdConfigWithAdMobAdUnitId(inAdUnitId);
                        if (null != adConfig) {
                            SCEventManager.Instance.SendAdMobInterstitialImpression_ApsalarEvent(adConfig.GetName());
                        }
                    };

                    interstitialAd.OnAdClosed += onAdClosed;
        
                    // The entry is stored before LoadAd, so it already exists when the failure or
                    // close handlers look it up.
                    this.mInterstitialAds.Add(inAdUnitId, interstitialAd);
                    
                    AdRequest request = new AdRequest.Builder().Build();
                    interstitialAd.LoadAd(request);
                }
            }
        }
    
    
        /// <summary>
        /// Determines whether this instance is interstitial ad loaded for the specified inAdUnitId.
        /// </summary>
        /// <returns><c>true</c> if this instance is interstitial ad loaded the specified inAdUnitId; otherwise, <c>false</c>.</returns>
        /// <param name="inAdUnitId">In ad unit identifier.</param>
        public bool IsInterstitialAdLoaded(string inAdUnitId) {
            // Returns false for empty ids, for ids with no entry (never loaded, closed or failed)
            // and for ads still loading.
            bool retVal = false;

            if (false == string.IsNullOrEmpty(inAdUnitId)) {
                if (this.mInterstitialAds.ContainsKey(inAdUnitId)) {
                    retVal = this.mInterstitialAds[inAdUnitId].IsLoaded();
                }
            }
            return retVal;
        }
    
    
        /// <summary>
        /// Show Interstitial Ad.
        /// </summary>
        /// <param name="inAdUnitId">In ad unit identifier.</param>
        public void ShowInterstitialAd(string inAdUnitId) {
            // Does nothing unless the ad has finished loading. Its entry is removed later by the
            // close handler.
            if (false == string.IsNullOrEmpty(inAdUnitId)) {
                if (true == this.mInterstitialAds.ContainsKey(inAdUnitId)) {
                    if (true == this.mInterstitialAds[inAdUnitId].IsLoaded()) {
                        this.mInterstitialAds[inAdUnitId].Show();
                    }
                }
            }
        }
    
    
        /// <summary>
        /// Load Banner Ad.
        /// </summary>
        /// <param name="inAdUnitId">In Ad Unit identifier.</param>
        /// <param name="inAdSize">In Ad size.</param>
        public void LoadBannerAd(string inAdUnitId, AdSize inAdSize) {
            if (false == string.IsNullOrEmpty(inAdUnitId)) {
                if (false == this.mBannerViews.ContainsKey(inAdUnitId)) {

                    // A null size falls back to AdSize.Banner, and every banner is placed at the
                    // bottom of the screen.
                    BannerView bannerView = new BannerView(inAdUnitId, inAdSize != null ? inAdSize : AdSize.Banner, AdPosition.Bottom);
                    
                    // If the id is no longer in the dictionary when loading finishes, the view is
                    // hidden and destroyed. Otherwise one banner impression is counted, plus a
                    // named event when a config matches the id.
                    bannerView.OnAdLoaded += delegate(object sender, EventArgs e) {
                        if (this.mBannerViews.ContainsKey(inAdUnitId)) {
                            SCEventManager.Instance.SendAdInteractionsEvent((int)SCEventAdInteractions.eSCEventAdInteractionsAttributeAdMobBannerImpressions, 1);
                            
                            SCAdConfig adConfig = SCAdConfigManager.Instance.GetBannerAdConfigWithAdMobAdUnitId(inAdUnitId);
                            if (null != adConfig) {
                                SCEventManager.Instance.SendAdMobBannerImpression_ApsalarEvent(adConfig.GetName());
                            }
                        }
                        else {
                            bannerView.Hide();
                            bannerView.Destroy();
                        }
                    };
        
                    // The view is cleaned up only if its entry has gone. A banner that fails while
                    // still listed stays in the dictionary, and further LoadBannerAd calls for
                    // that id are skipped until it is hidden.
                    bannerView.OnAdFailedToLoad += delegate(object sender, AdFailedToLoadEventArgs e) {
                        if (false == this.mBannerViews.ContainsKey(inAdUnitId)) {
                            bannerView.Hide();
                            bannerView.Destroy();
                        }
                    };

                    AdRequest request = new AdRequest.Builder().Build();
                    bannerView.LoadAd(request);

                    // The entry is added after LoadAd starts and stays there even if loading later
                    // fails.
                    if (false == this.mBannerViews.ContainsKey(inAdUnitId)) {
                        this.mBannerViews.Add(inAdUnitId, bannerView);
                    }
                }
            }
        }
    
    
        /// <summary>
        /// Show Banner Ad.
        /// </summary>
        public void ShowBannerAd(string inAdUnit) {
            // Shows only a banner already created by LoadBannerAd; unknown ids are ignored.
            if (false == string.IsNullOrEmpty(inAdUnit)) {
                if (true == this.mBannerViews.ContainsKey(inAdUnit)) {
                    this.mBannerViews[inAdUnit].Show();
                }
            }
        }
    
    
        /// <summary>
        /// Hide Banner Ad.
        /// </summary>
        public void HideBannerAd(string inAdUnit) {
            // Hiding also destroys the banner and removes its entry, so showing it again needs a
            // new LoadBannerAd call.
            if (false == string.IsNullOrEmpty(inAdUnit)) {
                if (true == this.mBannerViews.ContainsKey(inAdUnit)) {
                    this.mBannerViews[inAdUnit].Hide();
                    this.mBannerViews[inAdUnit].Destroy();
                    this.mBannerViews.Remove(inAdUnit);
                }
            }
        }
    
    
        /// <summary>
        /// Hide All Banner Ads.
        /// </summary>
        public void HideAllBannerAds() {
            // Null values are skipped. The dictionary is cleared only after the loop, because
            // removing entries during enumeration would throw.
            foreach (KeyValuePair<string, BannerView> kvp in this.mBannerViews) {
                if (kvp.Value != null) {
                    kvp.Value.Hide();
                    kvp.Value.Destroy();
                }
            }
        
            this.mBannerViews.Clear();
        }
    
    
        /// <summary>
        /// Initialize Rewarded Video Ad.
        /// </summary>
        public void InitializeRewardedVideoAd() {
            // Clears the pending request so a new load may start. After a 0.1 second delay it asks
            // the video ad manager to check the terrain video TV.
            RewardBasedVideoAd.Instance.OnAdLoaded += delegate(object sender, EventArgs e) {
                this.mRewardedVideoRequest = null;

                LeanTween.delayedCall (0.1f, () => {
                    SCVideoAdManager.Instance.CheckAndShowVideoAdTVInTerrain();
                });
            };

            // A failed load only clears the pending request, so the next LoadRewardedVideo call
            // can try again.
            RewardBasedVideoAd.Instance.OnAdFailedToLoad += delegate(object sender, AdFailedToLoadEventArgs e) {
                this.mRewardedVideoRequest = null;
            };

            // Records AdMob as the reward source and sets the delayed back switch while the video
            // plays.
            RewardBasedVideoAd.Instance.OnAdStarted += delegate(object sender, EventArgs e) {
                SCUserDetailsManager.Instance.SetClaimVideoRewardType(eSCVideo.eSCVideoAdAdMob);
                SCUtilities.mDelayedBackSwitch = true;
            };

            RewardBasedVideoAd.Instance.OnAdClosed += delegate(object sender, EventArgs e) {
				// Clears the pending request so another video can be loaded after this one.
				this.mRewardedVideoRequest = null;

                // Set Claim Video Reward Type to none when video Ad closed without full view of the video Ad
                SCUserDetailsManager.Instance.SetUserVideoAdRewardDetails(eSCVideo.eSCVideoAdNone, false);

                // Clears the back switch set when the video started, then rechecks the terrain
                // video TV after 0.1 seconds.
                SCUtilities.mDelayedBackSwitch = false;

                LeanTween.delayedCall (0.1f, () => {
                    SCVideoAdManager.Instance.CheckAndShowVideoAdTVInTerrain();
                });
            };

            // The Reward argument is not read. After 0.1 seconds a conversion event is sent and
            // the video end dialog is shown for AdMob with true.
            RewardBasedVideoAd.Instance.OnAdRewarded += delegate(object sender, Reward e) {
                SCUtilities.mDelayedBackSwitch = false;

                LeanTween.delayedCall (0.1f, () => {
                    SCEventManager.Instance.SendAdMobVideoConversionEvent(); // AdMob conversion event
                    SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowVideoAdEndDialog((int)eSCVideo.eSCVideoAdAdMob, true);
                });
            };
        }
    
    
        /// <summary>
        /// Load Rewarded Video Ad.
        /// </summary>
        public void LoadRewardedVideo() {
            string inAdUnitId = string.Empty;

            // The unit id is fixed here, and the empty check below guards this string.
            inAdUnitId = "YOUR_ADMOB_REWARDED_VIDEO_AD_UNIT_ID";

            if (false == string.IsNullOrEmpty(inAdUnitId)) {
                // Skips the load while a request is pending, so repeated calls do not stack loads
                // until one of the handlers clears the request.
                if (null == this.mRewardedVideoRequest) {
                    this.mRewardedVideoRequest = new AdRequest.Builder().Build();
                    RewardBasedVideoAd.Instance.LoadAd(this.mRewardedVideoRequest, inAdUnitId);
		        }
            }
        }
    
    
        /// <summary>
        /// Determines whether this instance is rewarded video loaded.
        /// </summary>
        /// <returns><c>true</c> if this instance is rewarded video loaded; otherwise, <c>false</c>.</returns>
        public bool IsRewardedVideoLoaded() {
            // Asks the SDK directly, so the answer does not depend on mRewardedVideoRequest.
            return RewardBasedVideoAd.Instance.IsLoaded();
        }
    
    
        /// <summary>
        /// Show Rewarded Video.
        /// </summary>
        public void ShowRewardedVideo() {
            // Show is called only when the SDK reports a loaded video; otherwise the call does
            // nothing.
            if (RewardBasedVideoAd.Instance.IsLoaded()) {
                RewardBasedVideoAd.Instance.Show();
            }
        }
    }
}
