/*
 * Decides when in-game sponsored ads are fetched and shown: Facebook native ads on billboard,
 * building and small-board map objects or in a full-screen native ad dialog, and AdMob banners and
 * interstitials. CacheNativeAds shuffles the configured native ad slots and sends each one to
 * CacheNativeAd or CacheFBInterstitial, chosen by its per-day and per-hour caps. Those methods ask
 * the Facebook handler to load an ad only within a shared request budget and minimum intervals,
 * and CheckAndShowNativeAds then repaints the map objects; the handler's load callback runs that
 * refresh again. The shared state is the per-slot user record from SCUserDetailsManager, holding
 * request time, view time and completed counts per day and per hour, which the checks read, reset
 * and increment. SetupNativeAds prepares the map objects' labels, icons, scale and guide
 * animations, and the AdMob methods gate each load or show on config flags and on the player not
 * having paid.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using Neuron;

namespace StarChef
{
    /// <summary>
    /// Registers itself as the Facebook handler's native ad delegate, so ad load, impression and
    /// click callbacks arrive at the FBNativeAd* methods below.
    /// </summary>
    public class SCAdManager : CFacebookNativeAdDelegate 
    {
		// The singleton instance of the ad manager.
		private static readonly SCAdManager instance = new SCAdManager();
		/// <summary>
		/// Hooks this object into the Facebook handler as the receiver of native ad events; any
		/// object built with this public constructor replaces the delegate that was registered
		/// before it.
		/// </summary>
		public SCAdManager () 
		{
            CFacebookHandler.SharedManager().SetNativeAdDelegate(this);
		}

        /// <summary>
        /// Clears the delegate when the garbage collector finalizes an instance; because the static
        /// field keeps the singleton referenced, this runs for it only when the type's statics go
        /// away.
        /// </summary>
        ~SCAdManager()
        {
            CFacebookHandler.SharedManager().SetNativeAdDelegate(null);
        }

		/// <summary>
		/// Global access point used by callers and by ShowFBInterstitialWithPlacement below.
		/// </summary>
		public static SCAdManager Instance 
		{
			get 
			{
				return instance;
			}
		}
		
        /// <summary>
        /// Native ads need both the config switch and a minimum player level; for example, with the
        /// level set to 5, a player on level 4 gets false even when the switch is on.
        /// </summary>
        public bool IsNativeAdsEnabled()
        {
            bool isEnabled = SCGameVariablesConfigManager.Instance().IsNativeAdEnabled();
            isEnabled = isEnabled && (SCUserDetailsManager.Instance.GetCurrentLevelNumber() >= SCGameVariablesConfigManager.Instance().GetNativeAdLevel());

            return isEnabled;
        }
    
        /// <summary>
        /// Returns how many more Facebook native ad requests the rolling window allows: the
        /// configured limit minus the number of stored request times that lie within the request
        /// interval of now. For example, with a limit of 5, an interval of 600 and three slots
        /// requested 100, 300 and 900 seconds ago, two fall inside the window and the result is 3.
        /// </summary>
        public int GetFBNativeAdRequestCount()
        {
            List<SCUserNativeAdInfo> aUserNativeAdInfos = SCUserDetailsManager.Instance.GetUserNativeAdInfos();
            int aFBNativeAdRequestCount = SCGameVariablesConfigManager.Instance().GetFBNativeAdRequestLimit();
            double aCurrentTime = SCGameTimeManager.Instance().GetCurrentTime();

            // The loop stops once the budget reaches zero, so a positive limit never yields a
            // negative result; a limit of zero or below skips the loop and is returned unchanged.
            for (int i = 0; i < aUserNativeAdInfos.Count && aFBNativeAdRequestCount > 0; ++i)
            {
                // The absolute difference is used, so a stored time later than the current time
                // still counts as recent. Both values are cast to float before subtracting.
                double aTimeDiffInSeconds = Mathf.Abs((float)aCurrentTime - (float)aUserNativeAdInfos[i].GetFBADRequestTime());
                if (aTimeDiffInSeconds <= SCGameVariablesConfigManager.Instance().GetFBNativeAdRequestInterval())
                {
                    --aFBNativeAdRequestCount;
                }
            }

            return aFBNativeAdRequestCount;
        }
		
        /// <summary>
        /// Compares the current time with the slot's last request time, not its last view time,
        /// using SCUtilities.IsSameDay.
        /// </summary>
        public bool IsSameDayOfAdShow(SCUserNativeAdInfo inNativeAdInfo)
        {
            // Get the current time.
            double aCurrentTime = SCGameTimeManager.Instance().GetCurrentTime();
            return SCUtilities.IsSameDay(aCurrentTime, inNativeAdInfo.GetFBADRequestTime());
        }

        /// <summary>
        /// Treats the hour as a rolling 3600-second window measured from the slot's last view time,
        /// not as a clock hour; for example, a view 3599 seconds ago is still the same hour.
        /// </summary>
        public bool IsSameHourOfAdShow(SCUserNativeAdInfo inNativeAdInfo)
        {
            bool aSameHour = false;

            // Get the current time.
            double aCurrentTime = SCGameTimeManager.Instance().GetCurrentTime();
            double aTimeDiffInSeconds = Mathf.Abs((float)aCurrentTime - (float)inNativeAdInfo.GetFBADViewTime());
            // Strictly less than, so a view exactly 3600 seconds ago already counts as a new hour.
            if (aTimeDiffInSeconds < 3600.0)
            {
                aSameHour = true;
            }
            return aSameHour;
        }

        /// <summary>
        /// Checks the ad slot's per-day and per-hour caps against the user's completed counts. As a
        /// side effect it zeroes those counts in the stored user record once the day or the hour
        /// window has passed, so a later call sees the reset counts. Returns false for a null slot.
        /// </summary>
        public bool CanShowFbInterstitial(SCNativeAdInfo inNativeAdInfo)
        {
            bool aFbInterstitial = false;

            if (inNativeAdInfo != null)
            {
                // Fetch count per day from database
                int aCountPerDay = inNativeAdInfo.GetCountPerDayLmt();
                // Fetch count per hour from database
                int aCountPerHour = inNativeAdInfo.GetCountPerHourLmt();

                // Fetch user stats from db
                SCUserNativeAdInfo aUserNativeAdInfo = SCUserDetailsManager.Instance.GetUserNativeAdInfoWithId(inNativeAdInfo.GetId());
                // Update user stats to zero
                if (!IsSameDayOfAdShow(aUserNativeAdInfo))
                {
                    // Day rollover: the daily view count starts over, judged against the last
                    // request time.
                    aUserNativeAdInfo.SetCmpltdCntPerDay(0);
                }

                // The hourly count resets once 3600 seconds have passed since the last view, even
                // inside the same day.
                if (!IsSameHourOfAdShow(aUserNativeAdInfo))
                {
                    aUserNativeAdInfo.SetCmpltdCntPerHr(0);
                }

                // Worked case: caps of 3 per day and 1 per hour, with the user at 1 today and 1
                // this hour, give 1 < 3 but not 1 < 1, so the result stays false until the hour
                // window passes and the hourly count resets.
                int aUserPerDay = aUserNativeAdInfo.GetCmpltdCntPerDay();
                int aUserPerHour = aUserNativeAdInfo.GetCmpltdCntPerHr();
                // Compare each of them
                if (aUserPerDay < aCountPerDay && aUserPerHour < aCountPerHour)
                {
                    aFbInterstitial = true;
                }
            }

            return aFbInterstitial;
        }

        /// <summary>
        /// Combines every condition for showing a slot's Facebook ad as an interstitial: the daily
        /// cap is not yet reached, native ads are enabled for this player, the slot allows loading,
        /// its caps pass through CanShowFbInterstitial (which may reset counters), and the handler
        /// reports the placement's ad as loaded.
        /// </summary>
        public bool CanShowFbAdAsInterstitial(SCNativeAdInfo inNativeAdInfo)
        {
            bool aFbInterstitial = false;

            // Fetch user stats from db
            SCUserNativeAdInfo aUserNativeAdInfo = SCUserDetailsManager.Instance.GetUserNativeAdInfoWithId(inNativeAdInfo.GetId());
            // Fetch count per day from database
            int aCountPerDay = inNativeAdInfo.GetCountPerDayLmt();
            // Is interstitial cap per day reached
            if(aUserNativeAdInfo.GetCmpltdCntPerDay() < aCountPerDay)
            {
                // Should be enabled
                bool aIsFbAdInterstitialEnabled = IsNativeAdsEnabled();

                // Calls CanLoadAndShowAd on the slot config; the ad must also be loaded, which the
                // handler check below confirms.
                bool aIsNativeAdLoaded = (inNativeAdInfo != null)
                    && inNativeAdInfo.CanLoadAndShowAd();

                bool aCanShowFbInterstitial = CanShowFbInterstitial(inNativeAdInfo);

                bool aNativeAdLoaded = false;
                // Asks the Facebook handler whether the ad for this placement has finished
                // loading.
                aNativeAdLoaded = CFacebookHandler.SharedManager().IsNativeAdLoaded(inNativeAdInfo.GetPlacementId());
                aFbInterstitial = aIsFbAdInterstitialEnabled
                    && aIsNativeAdLoaded 
                    && aCanShowFbInterstitial
                    && aNativeAdLoaded;
            }

            return aFbInterstitial;
        }

        /// <summary>
        /// Looks up the native ad slot config by id and, if it passes CanShowFbAdAsInterstitial,
        /// opens the native ad dialog and records the view. Returns true only when that path was
        /// taken; an unknown id returns false.
        /// </summary>
        public bool ShowFBInterstitialWithPlacement(int inId)
        {
            bool aFbInterstitial = false;

            SCNativeAdInfo aNativeInfo = SCAdConfigManager.Instance.GetNativeAdInfoWithId(inId);
            // The null check comes first because CanShowFbAdAsInterstitial reads the slot without
            // checking it.
            if (aNativeInfo != null && Instance.CanShowFbAdAsInterstitial(aNativeInfo))
            {
                SCUserNativeAdInfo aUserNativeInfo = SCUserDetailsManager.Instance.GetUserNativeAdInfoWithId(inId);
                
                Instance.ShowFacebookNativeAdView(aNativeInfo);

                aFbInterstitial = true;
            }
            return aFbInterstitial;
        }

        /// <summary>
        /// Loads the Facebook ad for a capped slot, meaning one shown as an interstitial. If an ad
        /// is already held and the refresh interval has passed since the last request, it is
        /// unloaded first, so the same call can then request a fresh one. A new load needs: nothing
        /// loading or held for the placement, the caps not reached, request budget left, and the
        /// request interval passed.
        /// </summary>
        public void CacheFBInterstitial(SCNativeAdInfo inNativeAdInfo)
        {
            if(inNativeAdInfo != null && inNativeAdInfo.CanLoadAndShowAd())
            {
                double aCurrentTime = SCGameTimeManager.Instance().GetCurrentTime();
                // Fetch user stats from db
                SCUserNativeAdInfo aUserNativeAdInfo = SCUserDetailsManager.Instance.GetUserNativeAdInfoWithId(inNativeAdInfo.GetId());

                // null here, return
                if (aUserNativeAdInfo == null)
                    return;

                // Seconds since this slot's last request, used for both the refresh check and the
                // request interval check below.
                double aTimeDiff = Mathf.Abs((float)aCurrentTime - (float)aUserNativeAdInfo.GetFBADRequestTime());

                // Already loaded, if refresh time reached destroy and check for caching again
                CFBNativeAd aFBNativeAd = CFacebookHandler.SharedManager().GetNativeAdWithPlacementID(inNativeAdInfo.GetPlacementId());
                // Unlike CacheNativeAd, this unload does not wait for CanUnloadNativeAds.
                if (aFBNativeAd != null 
                    && aTimeDiff >= SCGameVariablesConfigManager.Instance().GetFBNativeAdRefreshInterval()) 
                {
                    CFacebookHandler.SharedManager().UnloadNativeAdWithPlacementID(inNativeAdInfo.GetPlacementId());
                }

                // The second lookup runs after a possible unload, so a just-unloaded ad lets the
                // load proceed in the same call.
                if (!CFacebookHandler.SharedManager().IsLoadingNativeAdWithPlacementID(inNativeAdInfo.GetPlacementId())
                    && CFacebookHandler.SharedManager().GetNativeAdWithPlacementID(inNativeAdInfo.GetPlacementId()) == null
                    && CanShowFbInterstitial(inNativeAdInfo)
                    && GetFBNativeAdRequestCount() > 0
                    && aTimeDiff >= SCGameVariablesConfigManager.Instance().GetFBNativeAdRequestInterval()
                    )
                {
                    // Load the native ad.
                    CFacebookHandler.SharedManager().LoadNativeAdWithPlacementID(inNativeAdInfo.GetPlacementId());
                    // Stamping the request time here starts the interval and budget windows that
                    // GetFBNativeAdRequestCount and later cache calls measure against.
                    aUserNativeAdInfo.SetFBADRequestTime(aCurrentTime);
                }
            }
        }

        /// <summary>
        /// Opens the dialog only if the placement's ad is held, then records the view. It stamps
        /// the view time, which IsSameHourOfAdShow measures from, and adds one to the daily and
        /// hourly counts that CanShowFbInterstitial compares against the caps.
        /// </summary>
        public void ShowFacebookNativeAdView(SCNativeAdInfo inNativeAdInfo)
        {
            if (CFacebookHandler.SharedManager().GetNativeAdWithPlacementID(inNativeAdInfo.GetPlacementId()) != null)
            {
                // The dialog opens before the counters change; if no ad is held, neither happens.
                ShowFBNativeAdView(inNativeAdInfo.GetPlacementId());

                SCUserNativeAdInfo aUserNativeAdInfo = SCUserDetailsManager.Instance.GetUserNativeAdInfoWithId(inNativeAdInfo.GetId());
                double aCurrentTime = SCGameTimeManager.Instance().GetCurrentTime();
                // The stored user record is changed in place, so the counts it holds persist
                // across calls.
                aUserNativeAdInfo.SetFBADViewTime(aCurrentTime);
                aUserNativeAdInfo.SetCmpltdCntPerDay(aUserNativeAdInfo.GetCmpltdCntPerDay() + 1);
                aUserNativeAdInfo.SetCmpltdCntPerHr(aUserNativeAdInfo.GetCmpltdCntPerHr() + 1);
            }
        }

		/// <summary>
		/// True when native ads are enabled for this player, the slot is non-null and allows
		/// loading, and its placement's ad is loaded. CheckAndShowNativeAds uses this to decide
		/// visibility on the map objects.
		/// </summary>
		public bool CanShowNativeAd(SCNativeAdInfo inNativeAdInfo)
		{
            bool aIsNativeAdEnabled = IsNativeAdsEnabled();

			bool aIsNativeAd = aIsNativeAdEnabled
                && (inNativeAdInfo != null)
                && inNativeAdInfo.CanLoadAndShowAd()
                && CFacebookHandler.SharedManager().IsNativeAdLoaded(inNativeAdInfo.GetPlacementId());

            return aIsNativeAdEnabled && aIsNativeAd;
		}

        /// <summary>
        /// Cached ads must stay in memory while the native ad dialog is open or any native ad is
        /// on screen.
        /// </summary>
        public bool CanUnloadNativeAds()
        {
            // Both conditions must hold; either an open native ad dialog or a visible ad blocks
            // unloading.
            return !SCDialogManager.Instance.DoesDialogExists(SceneHandler.SceneType.FBNativeAdDialog)
                && !CFacebookHandler.SharedManager().IsAnyNativeAdVisible();
        }
        /// <summary>
        /// Loads the Facebook ad for an uncapped map slot. An ad held past the refresh interval is
        /// unloaded only when CanUnloadNativeAds allows it, so an ad on screen is kept. A new load
        /// needs nothing loading or held for the placement, an ad type of 1 in the slot's type
        /// list, request budget left and the request interval passed. Per-day and per-hour caps are
        /// not checked here.
        /// </summary>
        public void CacheNativeAd(SCNativeAdInfo inNativeAdInfo)
        {
            if(inNativeAdInfo != null && inNativeAdInfo.CanLoadAndShowAd())
            {
                double aCurrentTime = SCGameTimeManager.Instance().GetCurrentTime();
                // Fetch user stats from db
                SCUserNativeAdInfo aUserNativeAdInfo = SCUserDetailsManager.Instance.GetUserNativeAdInfoWithId(inNativeAdInfo.GetId());

                // null here, return
                if (aUserNativeAdInfo == null)
                    return;

                double aTimeDiff = Mathf.Abs((float)aCurrentTime - (float)aUserNativeAdInfo.GetFBADRequestTime());

                // If unloading is blocked, the held ad stays and the lookup below still finds it,
                // so no new request is made this time.
                if(CanUnloadNativeAds())
                {
                    // Already loaded, cap time for that item
                    CFBNativeAd aFBNativeAd = CFacebookHandler.SharedManager().GetNativeAdWithPlacementID(inNativeAdInfo.GetPlacementId());
                    if (aFBNativeAd != null
                        && aTimeDiff >= SCGameVariablesConfigManager.Instance().GetFBNativeAdRefreshInterval())
                    {
                        CFacebookHandler.SharedManager().UnloadNativeAdWithPlacementID(inNativeAdInfo.GetPlacementId());
                    }
                }

                // Skips the request while a load is in flight or an ad is already held, so each
                // placement has at most one pending or held ad from this path.
                if(!CFacebookHandler.SharedManager().IsLoadingNativeAdWithPlacementID(inNativeAdInfo.GetPlacementId()) 
                    && CFacebookHandler.SharedManager().GetNativeAdWithPlacementID(inNativeAdInfo.GetPlacementId()) == null)
                {
		            bool aAdTypeLogged = false;
		            // aAdTypeLogged stops the scan after the first successful request, so
		            // duplicate type entries cannot trigger a second load.
		            for (int i = 0 ; (i < inNativeAdInfo.GetAdTypes().Count && aAdTypeLogged == false) ; ++i)
		            {
                        // 1 is for Facebook native ads
						if (inNativeAdInfo.GetAdTypes()[i] == 1)
                        {
                            // Check if the request count reached the limit
                            if (GetFBNativeAdRequestCount() > 0 && aTimeDiff >= SCGameVariablesConfigManager.Instance().GetFBNativeAdRequestInterval())
                            {
                                // Load the native ad.
                                CFacebookHandler.SharedManager().LoadNativeAdWithPlacementID(inNativeAdInfo.GetPlacementId());
                                // Marks the request time for the interval and budget checks, as in
                                // CacheFBInterstitial.
                                aUserNativeAdInfo.SetFBADRequestTime(aCurrentTime);
                                aAdTypeLogged = true;
                            }

                        }
                    }
                }

            }
        }

        /// <summary>
        /// Entry point for refreshing all native ad slots; does nothing unless native ads are
        /// enabled for this player. The config list is shuffled in place before the loop, so when
        /// the request budget runs out part way, the slots that miss out vary between calls. It
        /// ends by repainting the map objects.
        /// </summary>
        public void CacheNativeAds()
        {
            if (IsNativeAdsEnabled())
            {
                // Fetch native ad details from config
                List<SCNativeAdInfo> aConfigs = SCAdConfigManager.Instance.GetNativeAdInfos();
                // Shuffle them to control random caching
                random_shuffle<SCNativeAdInfo>(aConfigs);
                for (int i = 0; i < aConfigs.Count; ++i)
                {
                    // Null entries in the config list are skipped.
                    if (aConfigs[i] != null)
                    {
                        // Cap per day and per hour = -1, display native ads only
                        if (aConfigs[i].GetCountPerDayLmt() < 0 && aConfigs[i].GetCountPerHourLmt() < 0)
                        {
                            // Both caps below zero, as with the -1 in the comment above: for
                            // example, day -1 and hour -1 take this branch. Any slot with a cap of
                            // zero or more, even just one of them, takes the interstitial branch
                            // instead.
                            CacheNativeAd(aConfigs[i]);
                        }
                        // Display facebook native ad as interstitial, also check if given ad ids have reached the limits set
                        else if(SCUserDetailsManager.Instance.CanShowFbInterstitialAds())
                        {
                            // Capped slots load only when the user record allows
                            // interstitial-style Facebook ads; otherwise they are not cached at
                            // all.
                            CacheFBInterstitial(aConfigs[i]);
                        }
                    }
                }

                CheckAndShowNativeAds();
            }
        }

        /// <summary>
        /// Prepares every billboard, building and small-board object on the map for native ads. It
        /// applies text config to the sponsored label, hides the parts that CheckAndShowNativeAds
        /// later shows, tags each icon with its entity id, and clears the icon graphics. It also
        /// sets label and icon scale and guide animations according to whether the object is
        /// flipped.
        /// </summary>
        public void SetupNativeAds()
        {
            List<SCGameObject> aGameObjects = new List<SCGameObject>();

            // The three entity kinds are gathered into one list, so the loop handles them together
            // and branches on entity id.
            aGameObjects.AddRange(SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)SCGameEntityId.eSCGameEntityIdFBNAdBillboard));
            aGameObjects.AddRange(SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)SCGameEntityId.eSCGameEntityIdFBNAdBuilding));
            aGameObjects.AddRange(SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)SCGameEntityId.eSCGameEntityIdFBNAdSmallBoard));
            
            foreach (SCGameObject gameObject in aGameObjects)
            {
                SCGameObject aGameObjectInstance = gameObject;
                SCGameEntity aEntity = gameObject.GetGameEntityRef();
                Neuron.CRenderElement aRenderElement = gameObject.GetRenderElementRef();

                // Objects without a render element are skipped entirely.
                if (aRenderElement != null)
                {
                    Neuron.CRenderElement aPoweredElement = null;
                    Neuron.CTextImageElement aButton = null;

                    List<Neuron.CRenderElement> aElements = new List<Neuron.CRenderElement>();

                    // Each case fills aButton and aPoweredElement and adds them to aElements only
                    // when the tagged label is found. For an object missing its label, the scale
                    // and animation loop below has nothing to do.
                    switch (aEntity.GetEntityID())
                    {
                        case (uint)SCGameEntityId.eSCGameEntityIdFBNAdBillboard:
                        {
                            aButton = aRenderElement.ChildWithTag<Neuron.CTextImageElement>((int)SCTextImageTag.eSCTextElementTagNativeAdBillboard);
                            if (aButton != null)
                            {
                                SCTextConfigManager.Instance().ApplyConfigToTextElement(aButton, "fnad_bll_brd_spnsd");
                                aButton.SetShouldDisplayAsTexImage(false);
                                
                                // The icon is fetched twice: as a plain render element for
                                // clearing graphics and for the scale loop, and as SCNativeAdIcon
                                // to set the entity id.
                                aPoweredElement = aRenderElement.ChildWithTag((uint)SCNativeAdTags.eSCNativeAdTagBillboardIcon);

                                // For billboards and small boards the whole object is hidden until
                                // CheckAndShowNativeAds makes it visible. For buildings only the
                                // label and icon are hidden, because the building itself stays on
                                // the map.
                                aRenderElement.SetIsVisible(false);

                                SCNativeAdIcon aNativeAd = aRenderElement.ChildWithTag<SCNativeAdIcon>((int)SCNativeAdTags.eSCNativeAdTagBillboardIcon);
                                aNativeAd.SetGameEntityId(SCGameEntityId.eSCGameEntityIdFBNAdBillboard);

                                aElements.Add(aButton.renderElement);
                                aElements.Add(aPoweredElement);
                            }
                        }
                            break;
                        case (uint)SCGameEntityId.eSCGameEntityIdFBNAdBuilding:
                        {
                            Neuron.CRenderElement aBuilding = aRenderElement.ChildWithTag((uint)SCBuildingTag.eSCBuildingTagShimmer);
                            if (aBuilding != null)
                            {
                                // Load the building animation.
                                SCSchemaManager.Instance.LoadSpineAnimationForElement(aBuilding, SCGameObjectManager.Instance.GetTileMapScene().renderScene,
                                    "terrain/house_0001" , string.Empty, true);
                            }

                            aButton = aRenderElement.ChildWithTag<Neuron.CTextImageElement>((int)SCTextImageTag.eSCTextElementTagNativeAdAdBuilding);
                            if (aButton != null)
                            {
                                SCTextConfigManager.Instance().ApplyConfigToTextElement(aButton, "fnad_bldn_spnsd");
                                // Only the label is hidden here; the building under it keeps
                                // showing its default animation.
                                aButton.renderElement.SetIsVisible(false);
                                aButton.SetShouldDisplayAsTexImage(false);
                        
                                aPoweredElement = aRenderElement.ChildWithTag((uint)SCNativeAdTags.eSCNativeAdTagBuildingIcon);
                                // Accessed without a null check, unlike the label.
                                aPoweredElement.SetIsVisible(false);

                                SCNativeAdIcon aNativeAd = aRenderElement.ChildWithTag<SCNativeAdIcon>((int)SCNativeAdTags.eSCNativeAdTagBuildingIcon);
                                aNativeAd.SetGameEntityId(SCGameEntityId.eSCGameEntityIdFBNAdBuilding);

                                aElements.Add(aButton.renderElement);
                                aElements.Add(aPoweredElement);
                            }

                        }
                            break;
                        case (uint)SCGameEntityId.eSCGameEntityIdFBNAdSmallBoard:
                        {
                            aButton = aRenderElement.ChildWithTag<Neuron.CTextImageElement>((int)SCTextImageTag.eSCTextElementTagNativeAdSmallBoard);
                            if (aButton != null)
                            {
                                SCTextConfigManager.Instance().ApplyConfigToTextElement(aButton, "fnad_sml_brd_spnsd");
                                aButton.SetShouldDisplayAsTexImage(false);
                        
                                aPoweredElement = aRenderElement.ChildWithTag((uint)SCNativeAdTags.eSCNativeAdTagSmallBoardIcon);
                                aRenderElement.SetIsVisible(false);

                                SCNativeAdIcon aNativeAd = aRenderElement.ChildWithTag<SCNativeAdIcon>((int)SCNativeAdTags.eSCNativeAdTagSmallBoardIcon);
                                aNativeAd.SetGameEntityId(SCGameEntityId.eSCGameEntityIdFBNAdSmallBoard);

                                aElements.Add(aButton.renderElement);
                                aElements.Add(aPoweredElement);
                            }
                        }
                            break;
                        default:
                            break;
                    }

                    // Clearing graphics removes any ad image left from earlier, and the rotation
                    // is reset to zero.
                    if (aPoweredElement != null)
                    {
                        aPoweredElement.ClearGraphics();
                        aPoweredElement.SetRotationAngle(0.0f);
                    }

                    // Flipped objects mirror their label and icon by negating the x scale, except
                    // on buildings. The guide animation choice depends on entity and flip: for
                    // example, a flipped billboard gets "guide/skewed_text_flip", while an
                    // unflipped building gets that same path.
                    for(int i = 0; i < aElements.Count; ++i)
                    {
                        Neuron.CRenderElement aElement = aElements[i];
                        // The scale is read and written back even for buildings, where x is left
                        // unchanged.
                        if (aGameObjectInstance.GetIsObjectFlipped())
                        {
                            Neuron.CPoint aScale = aElement.GetScaleValue();
                            // Worked case: a flipped billboard label with scale x 1 becomes -1; a
                            // flipped building label stays at 1.
                            if (aEntity.GetEntityID() != (uint)SCGameEntityId.eSCGameEntityIdFBNAdBuilding)
                            {
                                aScale.x = -aScale.x;
                            }

                            aElement.SetScaleValue(aScale);
                            if (aEntity.GetEntityID() == (uint)SCGameEntityId.eSCGameEntityIdFBNAdBuilding)
                            {
                                SCSchemaManager.Instance.LoadGuideAnimationForElement(aElement, "guide/skewed_text");
                            }
                            else if(aEntity.GetEntityID() == (uint)SCGameEntityId.eSCGameEntityIdFBNAdSmallBoard)
                            {
                                SCSchemaManager.Instance.LoadGuideAnimationForElement(aElement, "guide/skewed_text_flip_small_board");
                            }
                            else
                            {
                                SCSchemaManager.Instance.LoadGuideAnimationForElement(aElement, "guide/skewed_text_flip");
                            }
                        }
                        else
                        {
                            if (aEntity.GetEntityID() == (uint)SCGameEntityId.eSCGameEntityIdFBNAdBuilding)
                            {
                                SCSchemaManager.Instance.LoadGuideAnimationForElement(aElement, "guide/skewed_text_flip");
                            }
                            else if (aEntity.GetEntityID() == (uint)SCGameEntityId.eSCGameEntityIdFBNAdSmallBoard)
                            {
                                SCSchemaManager.Instance.LoadGuideAnimationForElement(aElement, "guide/skewed_text_small_board");
                            }
                            else
                            {
                                SCSchemaManager.Instance.LoadGuideAnimationForElement(aElement, "guide/skewed_text");
                            }
                        }

                        // Only the icon element carries SCNativeAdIcon, so the sign fix below
                        // skips labels.
                        SCNativeAdIcon aNativeIcon = (SCNativeAdIcon)aElement.gameObject.GetComponent<SCNativeAdIcon>();
                        if (aNativeIcon != null)
                        {
                            if (aEntity.GetEntityID() == (uint)SCGameEntityId.eSCGameEntityIdFBNAdBuilding ||
                                aEntity.GetEntityID() == (uint)SCGameEntityId.eSCGameEntityIdFBNAdBillboard)
                            {
                                // while flipping, sometimes, we lose the scale of the object
                                // this is the reason we are specifically correcting it for 
                                // native ad scale. ideally, this is not required.
                                Neuron.CPoint aScale = aElement.GetScaleValue();
                                // Forces the icon's x scale sign regardless of its current value.
                                // Building icons get positive when flipped and negative when not;
                                // billboard icons always end up negative. For example, a billboard
                                // icon with x 1 or -1 ends at -1 in either flip state. Small-board
                                // icons are not touched.
                                if (aGameObjectInstance.GetIsObjectFlipped())
                                {
                                    if (aEntity.GetEntityID() == (uint)SCGameEntityId.eSCGameEntityIdFBNAdBuilding)
                                    {
                                        aScale.x = Mathf.Abs(aScale.x);
                                    }
                                    else
                                    {
                                        aScale.x = -Mathf.Abs(aScale.x);
                                    }
                                }
                                else 
                                {
                                    if (aEntity.GetEntityID() != (uint)SCGameEntityId.eSCGameEntityIdFBNAdBuilding)
                                    {
                                        aScale.x = -Mathf.Abs(aScale.x);
                                    }
                                    else 
                                    {
                                        aScale.x = Mathf.Abs(aScale.x);
                                    }
                                }

                                aElement.SetScaleValue(aScale);
                            }
                        }
                    }

                }

            }
        }

        // Refreshes the native ads
        public void CheckAndShowNativeAds()
        {
            // Runs only while the player views their own scene. For each ad object it looks up the
            // slot config by tile position, loads the slot's ad image into the icon, fades in a
            // changed image, and clears the icon's placement and type when no ad may show. It also
            // sets visibility, label rotation and, for buildings, the building animation. This
            // method runs after every ad load and at the end of CacheNativeAds.
            if (SCUserSceneManager.Instance().GetCurrentUserScene() == SCUserSceneTag.eSCUserSceneSelf)
            {
                // The gameobjects related to the native ads.
                List<SCGameObject> aGameObjects = new List<SCGameObject>();
                aGameObjects.AddRange(SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)SCGameEntityId.eSCGameEntityIdFBNAdBillboard));
                aGameObjects.AddRange(SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)SCGameEntityId.eSCGameEntityIdFBNAdBuilding));
                aGameObjects.AddRange(SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)SCGameEntityId.eSCGameEntityIdFBNAdSmallBoard));

                foreach (SCGameObject aGameObject in aGameObjects)
                {
                    Neuron.CRenderElement aRenderElement = aGameObject.GetRenderElementRef();
                    if (aRenderElement != null)
                    {
                        bool aCanShowNativeAd = false;
                        CFBNativeAd aFBNativeAd = null;

                        // The tile position ties a map object to its slot config; a tile with no
                        // config leaves aCanShowNativeAd false, so the object is hidden or reset.
                        SCNativeAdInfo aNativeAdInfo = SCAdConfigManager.Instance.GetNativeAdInfoWithTilePosition(aGameObject.GetTilePosition());
                        if (aNativeAdInfo != null)
                        {
                            aFBNativeAd = CFacebookHandler.SharedManager().GetNativeAdWithPlacementID(aNativeAdInfo.GetPlacementId());
                            aCanShowNativeAd = CanShowNativeAd(aNativeAdInfo);
                        }

                        SCGameEntity aGameEntity = aGameObject.GetGameEntityRef();

                        switch ((SCGameEntityId)aGameEntity.GetEntityID())
                        {
                            case SCGameEntityId.eSCGameEntityIdFBNAdBillboard:
                            {
                                SCNativeAdIcon aNativeAdIcon = aRenderElement.ChildWithTag<SCNativeAdIcon>((int)SCNativeAdTags.eSCNativeAdTagBillboardIcon);
                                if (aNativeAdIcon != null)
                                {
                                    // The texture is captured before the load so that a change can
                                    // be detected; if no ad or no cover image is held, the load
                                    // leaves it as it was and no fade runs.
                                    UnityEngine.Texture CurrentTexture = aNativeAdIcon.renderElement.CurrentTexture();
                                    LoadNativeAdCoverImageTexture(aNativeAdInfo, aNativeAdIcon);
                                    // Check if new image is loaded, for caching
                                    if (CurrentTexture != aNativeAdIcon.renderElement.CurrentTexture())
                                    {
                                        // Removing the running fade before starting a new one
                                        // keeps a single tagged fade per icon, so a quick second
                                        // image change restarts from alpha 0.
                                        Neuron.CFadeAnimation aFadeOut = (Neuron.CFadeAnimation)SCUtilities.AnimationWithTag(aNativeAdIcon.renderElement.Animations(), (int)SCUIAnimTags.eSCUIFadeAnim);
                                        if (aFadeOut != null)
                                        {
                                            // Remove the animation if it's already running.
                                            aNativeAdIcon.renderElement.RemoveAnimation(aFadeOut);
                                        }
                                        // Fade effect when loading new fb cached image
                                        aNativeAdIcon.renderElement.SetAlpha(0);
                                        // Alpha is set to 0 first and the fade then raises it to
                                        // 1, so a new image fades in rather than popping in.
                                        aFadeOut = SCUtilities.Fade(aNativeAdIcon.renderElement, 0.3f, 0.0f, 1.0f);
                                        aFadeOut.SetTag((int)SCUIAnimTags.eSCUIFadeAnim);
                                    }

                                    // Reset placement Id and Native Ad Type
                                    if (aCanShowNativeAd == false)
                                    {
                                        // Clearing the placement and type detaches the icon from
                                        // any ad when it may not show.
                                        aNativeAdIcon.SetNativeAdType((int)SCNativeAdType.eSCNativeAdTypeNone);
                                        aNativeAdIcon.SetPlacementId(string.Empty);
                                    }

                                    // Billboards toggle the whole object, so an unfilled billboard
                                    // vanishes from the map.
                                    aRenderElement.SetIsVisible(aCanShowNativeAd);
                                }

                                Neuron.CTextImageElement aButton = aRenderElement.ChildWithTag<Neuron.CTextImageElement>((int)SCTextImageTag.eSCTextElementTagNativeAdBillboard);
                                if (aButton != null)
                                {
                                    if (aButton != null && !aButton.ShouldDisplayAsTexImage())
    									aButton.gameObject.GetComponent<Transform>().rotation = Quaternion.Euler(0, 180.0f, 160.0f);
                                }
                            }
                                break;
                            case SCGameEntityId.eSCGameEntityIdFBNAdBuilding:
                            {

                                SCNativeAdIcon aNativeAdIcon = aRenderElement.ChildWithTag<SCNativeAdIcon>((int)SCNativeAdTags.eSCNativeAdTagBuildingIcon);
                                if (aNativeAdIcon != null)
                                {
                                    UnityEngine.Texture CurrentTexture = aNativeAdIcon.renderElement.CurrentTexture();
                                    LoadNativeAdCoverImageTexture(aNativeAdInfo, aNativeAdIcon);
                                    // Check if new image is loaded, for caching
                                    if (CurrentTexture != aNativeAdIcon.renderElement.CurrentTexture())
                                    {
                                        Neuron.CFadeAnimation aFadeOut = (Neuron.CFadeAnimation)SCUtilities.AnimationWithTag(aNativeAdIcon.renderElement.Animations(), (int)SCUIAnimTags.eSCUIFadeAnim);
                                        if (aFadeOut != null)
                                        {
                                            // Remove the animation if it's already running.
                                            aNativeAdIcon.renderElement.RemoveAnimation(aFadeOut);
                                        }
                                        // Fade effect when loading new fb cached image
                                        aNativeAdIcon.renderElement.SetAlpha(0);
                                        aFadeOut = SCUtilities.Fade(aNativeAdIcon.renderElement, 0.3f, 0.0f, 1.0f);
                                        aFadeOut.SetTag((int)SCUIAnimTags.eSCUIFadeAnim);
                                    }

                                    if (aCanShowNativeAd == false)
                                    {
                                        aNativeAdIcon.SetNativeAdType((int)SCNativeAdType.eSCNativeAdTypeNone);
                                        aNativeAdIcon.SetPlacementId(string.Empty);
                                    }
                                    // Buildings toggle only the icon and the label below, leaving
                                    // the building itself visible.
                                    aNativeAdIcon.renderElement.SetIsVisible(aCanShowNativeAd);
                                }
                            
                                Neuron.CTextImageElement aButton = aRenderElement.ChildWithTag<Neuron.CTextImageElement>((int)SCTextImageTag.eSCTextElementTagNativeAdAdBuilding);
                                if (aButton != null)
                                {
                                    if (aButton != null && !aButton.ShouldDisplayAsTexImage())
    									aButton.gameObject.GetComponent<Transform>().rotation = Quaternion.Euler(0, 180.0f, -160.0f);

                                    // The label follows the same rule as the icon.
                                    aButton.renderElement.SetIsVisible(aCanShowNativeAd);
                                }

                                // The building switches between two animations depending on
                                // whether an ad may show; the pivot name check below avoids
                                // reloading it when the animation already matches.
                                string aBuildingImg = aCanShowNativeAd ? "house_0007" : "house_0001";
                                string aTerrainGuidePath = "terrain/" + aBuildingImg;
                                
                                Neuron.CRenderElement aBuilding = aRenderElement.ChildWithTag((uint)SCBuildingTag.eSCBuildingTagShimmer);
                                // The reload runs only when a label exists; aBuilding itself is
                                // used without a null check.
                                if (aButton != null && !aBuilding.GetPivotGameObject().name.Contains(aBuildingImg))
                                {   
                                    // Load the building animation.
                                    SCSchemaManager.Instance.LoadSpineAnimationForElement(aBuilding, SCGameObjectManager.Instance.GetTileMapScene().renderScene,
                                        aTerrainGuidePath, string.Empty, true);
                                }

                            }
                                break;
                            case SCGameEntityId.eSCGameEntityIdFBNAdSmallBoard:
                            {
                                SCNativeAdIcon aNativeAdIcon = aRenderElement.ChildWithTag<SCNativeAdIcon>((int)SCNativeAdTags.eSCNativeAdTagSmallBoardIcon);

                                if (aNativeAdIcon != null)
                                {
                                    UnityEngine.Texture aCurrentTexture = aNativeAdIcon.renderElement.CurrentTexture();
                                    // Small boards use the ad's icon image, while billboards and
                                    // buildings use its cover image.
                                    LoadNativeAdIconTexture(aNativeAdInfo, aNativeAdIcon);
                                    // Check if new image is loaded, for caching
                                    if (aCurrentTexture != aNativeAdIcon.renderElement.CurrentTexture())
                                    {
                                        Neuron.CFadeAnimation aFadeOut = (Neuron.CFadeAnimation)SCUtilities.AnimationWithTag(aNativeAdIcon.renderElement.Animations(), (int)SCUIAnimTags.eSCUIFadeAnim);
                                        if (aFadeOut != null)
                                        {
                                            // Remove the animation if it's already running.
                                            aNativeAdIcon.renderElement.RemoveAnimation(aFadeOut);
                                        }
                                        // Fade effect when loading new fb cached image
                                        aNativeAdIcon.renderElement.SetAlpha(0);
                                        aFadeOut = SCUtilities.Fade(aNativeAdIcon.renderElement, 0.3f, 0.0f, 1.0f);
                                        aFadeOut.SetTag((int)SCUIAnimTags.eSCUIFadeAnim);
                                    }

                                    // Reset placement Id
                                    if (aCanShowNativeAd == false)
                                    {
                                        aNativeAdIcon.SetNativeAdType((int)SCNativeAdType.eSCNativeAdTypeNone);
                                        aNativeAdIcon.SetPlacementId(string.Empty);
                                    }
                                }
                                
                                // Unlike the billboard case, visibility here is set even when the
                                // icon is missing, so a small board without an icon is hidden.
                                aRenderElement.SetIsVisible(aCanShowNativeAd);
                                
                                Neuron.CTextImageElement aButton = aRenderElement.ChildWithTag<Neuron.CTextImageElement>((int)SCTextImageTag.eSCTextElementTagNativeAdSmallBoard);
                                if (aButton != null)
                                {
                                    if(aButton != null && !aButton.ShouldDisplayAsTexImage())
                                        aButton.gameObject.GetComponent<Transform>().rotation = Quaternion.Euler(0, 180.0f, 160.0f);
                                }
                            }
                                break;
                            default:
                                break;
                        }
                    }
                }
            }

            // Runs on every call, even outside the player's own scene, to release assets such as
            // replaced ad textures that nothing references any more.
            Resources.UnloadUnusedAssets();
        }

        /// <summary>
        /// Opens the native ad dialog for a placement only if the handler holds its ad; otherwise
        /// nothing happens.
        /// </summary>
        public void ShowFBNativeAdView(string inPlacementId)
        {
            CFBNativeAd aNativeAd = CFacebookHandler.SharedManager().GetNativeAdWithPlacementID(inPlacementId);
            if (aNativeAd != null)
            {
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowFBNativeAdDialog(aNativeAd);
            }
        }

		/// <summary>
		/// Opens the native ad dialog only when no native ad is on screen and the placement's ad is
		/// held. Unlike ShowFacebookNativeAdView, it does not update the view time or counts.
		/// </summary>
		public void ShowNativeAdView(SCNativeAdInfo inNativeAdInfo)
		{
			// The visibility check prevents a second native ad from opening over one already on
			// screen.
			if (!CFacebookHandler.SharedManager().IsAnyNativeAdVisible() && (CFacebookHandler.SharedManager().GetNativeAdWithPlacementID(inNativeAdInfo.GetPlacementId()) != null))
            {
                ShowFBNativeAdView(inNativeAdInfo.GetPlacementId());
            }
		}
    
        /// <summary>
        /// Puts the ad's icon onto a UI Image. This needs a non-null slot, an object with an Image
        /// component, a held ad and a non-null icon; if any is missing the Image is left as it was.
        /// </summary>
        public void LoadNativeAdIconTexture(SCNativeAdInfo inNativeAdInfo, GameObject inObj)
        {
            if(inNativeAdInfo != null 
                && inObj != null
                && inObj.GetComponent<Image>() != null)
            {
                CFBNativeAd aNativeAd = CFacebookHandler.SharedManager().GetNativeAdWithPlacementID(inNativeAdInfo.GetPlacementId());

				if (aNativeAd != null)
				{
                	Texture2D iconTexture = aNativeAd.GetIconTexture();

                	if(iconTexture != null)
                	{
                    	// The sprite covers the full texture, with its pivot at the centre and 100
                    	// pixels per unit; the white tint shows the image in its own colours.
                    	Rect lMyRect = new Rect(0, 0, iconTexture.width, iconTexture.height);
                    	inObj.GetComponent<Image>().sprite = Sprite.Create(iconTexture, lMyRect, new Vector2(0.5f, 0.5f), 100.0f);
						inObj.GetComponent<Image>().color = Color.white;
                	}
				}
            }
        }

        /// <summary>
        /// Puts the ad's icon on a map render element and binds the element to the slot's placement
        /// and the Facebook ad type. If the slot, the ad or the icon is missing, the element is
        /// left as it was, so CheckAndShowNativeAds sees no texture change.
        /// </summary>
        public void LoadNativeAdIconTexture(SCNativeAdInfo inNativeAdInfo, SCNativeAdIcon inElement)
        {
            if(inNativeAdInfo != null
               && inElement != null)
            {
                CFBNativeAd aNativeAd = CFacebookHandler.SharedManager().GetNativeAdWithPlacementID(inNativeAdInfo.GetPlacementId());
                
				if (aNativeAd != null)
				{
                	Texture iconTexture = aNativeAd.GetIconTexture() as Texture;
                
                	if(iconTexture != null)
                	{
                        // check for graphics, if already assigned, remove it
                        if(inElement.renderElement.Graphics.Count > 0)
                        {
                            // Any sprite already named in the element's first graphic is released
                            // from the texture manager before the ad texture replaces it.
                            string sprite = inElement.renderElement.Graphics[0] as string;
                            Neuron.CTextureManager.Instance().UnloadSpriteByName(sprite);

                        }

                        // Placement id and type are set only when a texture was applied, so an
                        // icon without an image keeps its earlier binding until
                        // CheckAndShowNativeAds clears it.
                        inElement.renderElement.UseTexture(iconTexture);
                        inElement.SetPlacementId(inNativeAdInfo.GetPlacementId());
                        inElement.SetNativeAdType((int)SCNativeAdType.eSCNativeAdTypeFacebook);
                	}
				}
            }
        }

        /// <summary>
        /// Same flow as the SCNativeAdIcon overload of LoadNativeAdIconTexture but with the ad's
        /// cover image, which billboards and buildings use.
        /// </summary>
        public void LoadNativeAdCoverImageTexture(SCNativeAdInfo inNativeAdInfo, SCNativeAdIcon inElement)
        {
            if(inNativeAdInfo != null
               && inElement != null)
            {
                CFBNativeAd aNativeAd = CFacebookHandler.SharedManager().GetNativeAdWithPlacementID(inNativeAdInfo.GetPlacementId());

				if (aNativeAd != null)
				{
                	// A missing cover image leaves the element as it was, along with its placement
                	// and type.
                	Texture coverTexture = aNativeAd.GetCoverTexture();
                
                	if(coverTexture != null)
                	{
                        // check for graphics, if already assigned, remove it
                        if(inElement.renderElement.Graphics.Count > 0)
                        {
                            string sprite = inElement.renderElement.Graphics[0] as string;
                            Neuron.CTextureManager.Instance().UnloadSpriteByName(sprite);

                        }

                        inElement.renderElement.UseTexture(coverTexture);
                        inElement.SetPlacementId(inNativeAdInfo.GetPlacementId());
                        inElement.SetNativeAdType((int)SCNativeAdType.eSCNativeAdTypeFacebook);
                	}
				}
            }
        }

        /// <summary>
        /// Handler callback after any native ad finishes loading; it repaints all ad objects so
        /// that the new image shows without waiting for the next CacheNativeAds.
        /// </summary>
        public void FBNativeAdDidLoad(CFBNativeAd inNativeAd)
        {
            CheckAndShowNativeAds();
        }

        /// <summary>
        /// Handler callback before an impression is logged; it sends an impression event with the
        /// slot's name when the placement maps to a known slot config, and otherwise sends nothing.
        /// </summary>
        public void FBNativeAdWillLogImpression(CFBNativeAd inNativeAd)
        {
            if(inNativeAd != null)
            {
                SCNativeAdInfo aNativeAdInfo = SCAdConfigManager.Instance.GetNativeAdInfoWithPlacementId(inNativeAd.placementID);
                if(aNativeAdInfo != null)
                {
                    // Log impression
                    SCEventManager.Instance.SendFANImpression_ApsalarEvent(aNativeAdInfo.GetName());
                }
            }
        }

        /// <summary>
        /// Failed loads need no action here; the placement is then not loaded, so later cache calls
        /// may request again once the interval allows.
        /// </summary>
        public void FBNativeAdDidFailWithError(CFBNativeAd inNativeAd, object inError)
        {
        }

        /// <summary>
        /// Each click sends a count of 1 as an ad interaction event and also a separate click
        /// event.
        /// </summary>
        public void FBNativeAdDidClick(CFBNativeAd inNativeAd)
        {
            SCEventManager.Instance.SendAdInteractionsEvent((int)SCEventAdInteractions.eSCEventAdInteractionsAttributeFANClicks, 1);
            SCEventManager.Instance.SendFANClick_ApsalarEvent();
        }

        /// <summary>
        /// Required by the delegate; nothing to do after a click is handled.
        /// </summary>
        public void FBNativeAdDidFinishHandlingClick(CFBNativeAd inNativeAd)
        {
        }
    
        /// <summary>
        /// Shuffles the list in place by swapping each position with a random position at or after
        /// it.
        /// </summary>
        public void random_shuffle<T>(List<T> elementList) 
        {
            for (var i=0; i<elementList.Count; i++)
            {
                // Swap
                var obj = elementList[i];
                // Random.Range with int arguments excludes the maximum, so swap lies in i to
                // Count-1. For a three-item list, i=0 picks 0 to 2, i=1 picks 1 to 2, and i=2
                // always picks 2.
                int swap = UnityEngine.Random.Range(i, elementList.Count);
                elementList[i] = elementList[swap];
                elementList[swap] = obj;
            }
        }


        // Returns the daily Tapjoy ad limit, which differs for payers and non-payers.

        public int GetTapjoyAdCountPerDay()
        {
            // Players who have made an in-app purchase get the payer limit; everyone else gets the
            // non-payer limit.
            if (SCUserDetailsManager.Instance.HasMadeInApp())
            {
				return SCGameVariablesConfigManager.Instance().GetTapjoyAdLimitPerDayForPayers();
            }
            else
            {
				return SCGameVariablesConfigManager.Instance().GetTapjoyAdLimitPerDayForNonPayers();       
            }
        } 
    
        /// <summary>
        /// AdMob ads are only for players who have never made an in-app purchase and whose level is
        /// at least the configured level. For example, with the level at 10, a non-payer on level
        /// 10 qualifies and one on level 9 does not.
        /// </summary>
        public bool CanShowAdMobAds()
        {
            bool canShowAd = !SCUserDetailsManager.Instance.HasMadeInApp();
            canShowAd = canShowAd && (SCUserDetailsManager.Instance.GetCurrentUserLevelNumber() >= SCGameVariablesConfigManager.Instance().GetAdMobAdLevel());
            return canShowAd;
        }
    
        /// <summary>
        /// Banners also need the banner switch in the config.
        /// </summary>
        public bool CanShowAdMobBannerAds()
        {
            bool canShowBannerAd = CanShowAdMobAds() && SCGameVariablesConfigManager.Instance().IsAdMobBannerAdEnabled();
            return canShowBannerAd;
        }
    
        /// <summary>
        /// Interstitials also need the interstitial switch in the config.
        /// </summary>
        public bool CanShowAdMobInterstitialAds()
        {
            bool canShowInterstitialAd = CanShowAdMobAds() && SCGameVariablesConfigManager.Instance().IsAdMobInterstitialAdEnabled();
            return canShowInterstitialAd;
        }
        
        /// <summary>
        /// Requests a banner for the given config id when the config exists and is enabled and
        /// banner ads are allowed for this player. The configured size code is mapped to a Google
        /// Mobile Ads size.
        /// </summary>
        public void LoadBannerAd(SCBannerAdConfigId inBannerAdConfigId)
        {
            SCAdConfig aAdConfig = SCAdConfigManager.Instance.GetBannerAdConfigWithId((int)inBannerAdConfigId);
            if(aAdConfig != null 
                && aAdConfig.IsEnabled() 
                && CanShowAdMobBannerAds())
            {
                GoogleMobileAds.Api.AdSize aSizeType = null;
                // Unknown size codes fall back to the standard banner size.
                switch (aAdConfig.GetAdSizeType())
                {
                    case (int)SC_AD_SIZE.eSC_ADSIZE_BANNER:
                        aSizeType = GoogleMobileAds.Api.AdSize.Banner;
                        break;
                    case (int)SC_AD_SIZE.eSC_ADSIZE_MEDIUM_RECTANGLE:
                        aSizeType = GoogleMobileAds.Api.AdSize.MediumRectangle;
                        break;
                    case (int)SC_AD_SIZE.eSC_ADSIZE_IAB_BANNER:
                        aSizeType = GoogleMobileAds.Api.AdSize.IABBanner;
                        break;
                    case (int)SC_AD_SIZE.eSC_ADSIZE_LEADER_BOARD:
                        aSizeType = GoogleMobileAds.Api.AdSize.Leaderboard;
                        break;
                    case (int)SC_AD_SIZE.eSC_ADSIZE_SMART_BANNER:
                        aSizeType = GoogleMobileAds.Api.AdSize.SmartBanner;
                        break;
                    default :
                        aSizeType = GoogleMobileAds.Api.AdSize.Banner;
                        break;
                }

                SCAdMobManager.Instance.LoadBannerAd(aAdConfig.GetAdMobAdUnitId(), aSizeType);
            }
        }
    
        /// <summary>
        /// Passes only the ad unit id, so the banner is expected to have been loaded for that unit
        /// through LoadBannerAd.
        /// </summary>
        public void ShowBannerAd(SCBannerAdConfigId inBannerAdConfigId)
        {
            SCAdConfig aAdConfig = SCAdConfigManager.Instance.GetBannerAdConfigWithId((int)inBannerAdConfigId);
            if(aAdConfig != null 
                && aAdConfig.IsEnabled() 
                && CanShowAdMobBannerAds())
            {
                SCAdMobManager.Instance.ShowBannerAd(aAdConfig.GetAdMobAdUnitId());
            }
        }
    
        /// <summary>
        /// The id is not used; every banner is hidden.
        /// </summary>
        public void HideBannerAd(SCBannerAdConfigId inBannerAdConfigId)
        {
            HideAllBannerAds();
        }
    
        public void HideAllBannerAds()
        {
            SCAdMobManager.Instance.HideAllBannerAds();
        }
        
        /// <summary>
        /// Requests an interstitial for the given config id under the same config and player checks
        /// as banners, using the interstitial switch.
        /// </summary>
        public void LoadInterstiaialAd(SCInterstitialAdConfigId inAdConfigId)
        {
            SCAdConfig aAdConfig = SCAdConfigManager.Instance.GetInterstitialAdConfigWithId((int)inAdConfigId);
            if(aAdConfig != null
                && aAdConfig.IsEnabled() 
                && CanShowAdMobInterstitialAds())
            {
                SCAdMobManager.Instance.LoadInterstitialAd(aAdConfig.GetAdMobAdUnitId());
            }
        }
    
        /// <summary>
        /// Shows the interstitial only if it has finished loading for that ad unit; otherwise the
        /// call does nothing and the ad is not requested.
        /// </summary>
        public void ShowInterstiaialAd(SCInterstitialAdConfigId inAdConfigId)
        {
            SCAdConfig aAdConfig = SCAdConfigManager.Instance.GetInterstitialAdConfigWithId((int)inAdConfigId);
            // The loaded check comes before the player check.
            if(aAdConfig != null
                && aAdConfig.IsEnabled() 
                && SCAdMobManager.Instance.IsInterstitialAdLoaded(aAdConfig.GetAdMobAdUnitId())
                && CanShowAdMobInterstitialAds())
            {
                SCAdMobManager.Instance.ShowInterstitialAd(aAdConfig.GetAdMobAdUnitId());
            }
        }
        
	}
}
