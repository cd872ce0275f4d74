using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Neuron;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using StarChef;
using System.Security.Cryptography;

namespace StarChef
{
    public class SCTelraRaManager
    {
        private static SCTelraRaManager mInstance;
        private string mActivePackID;
        private bool mIsActive;
        private Dictionary<string,bool> mFreeTrailStatusDict;
        private Dictionary<string, bool> mPurchaseStateDialogDict;
        private DateTime mPackPurchasedDateTime;
        private DateTime mAndroidPurchasedDateTime;
        private DateTime mLastRenewedDateTime;
        private double mPackExpireDuration;
        private DateTime mPackExpireDateTime;
        private double mPILPreviousDay;
        private bool mIsSegtarOfferEnabled;
        private int mSegTarOfferCampainID;
        private bool mIsOfferViewed;
        private bool mCanShowOfferPack;
        private string mTransactionId;
        private Dictionary<string, double> mFreeTrailDurationStatus;
        private SubscriptionState mSubscriptionState;
        private SubscriptionPlatform mSubscriptionPlatform;
        private bool mUpdateSubscriptionStatus;
        private bool mNeedsStatusCheckOnFreeTrail;
        private bool mHasShownSubscriptionStatusAlert;

        /// <summary>
        /// Subscribes to product fetch completion for the singleton's lifetime; the finalizer
        /// unsubscribes.
        /// </summary>
        private SCTelraRaManager()
        {
            mIsActive = false;
            mIsSegtarOfferEnabled = false;
            mPackPurchasedDateTime = DateTime.MinValue;
            mPackExpireDateTime = DateTime.MinValue;
            mLastRenewedDateTime = DateTime.MinValue;
            mIsOfferViewed = false;
            mSegTarOfferCampainID = 0;
            mCanShowOfferPack = false;

            mSubscriptionState = SubscriptionState.eUnknown;
            mSubscriptionPlatform = SubscriptionPlatform.eUnknown;

            mUpdateSubscriptionStatus = true;
            mNeedsStatusCheckOnFreeTrail = true;
            mHasShownSubscriptionStatusAlert = false;
            IAPInterface.mProductFetchCompletionCallback += OnProductFetchCompletion;
        }

		~SCTelraRaManager()
        {
            IAPInterface.mProductFetchCompletionCallback -= OnProductFetchCompletion;
        }

        public static SCTelraRaManager Instance()
        {
            if (mInstance == null)
            {
                mInstance = new SCTelraRaManager();
            }
            return mInstance;
        }

        /// <summary>
        /// Only drops the reference. The event subscription stays until the finalizer runs.
        /// </summary>
        public static void DeleteInstance()
        {
            mInstance = null;
        }

        public int GetSegTarOfferCampainID()
        {
            return mSegTarOfferCampainID;
        }
        
        public void SetSegTarOfferCampainID(int inOfferCampainID)
        {
            mSegTarOfferCampainID = inOfferCampainID;
        }
        public bool IsOfferViewed()
        {
            return mIsOfferViewed;
        }

        public bool CanShowOfferPack()
        {
            // The offer pack shows only when the segment offer is enabled and the pack has been
            // allowed.
            return mIsSegtarOfferEnabled && mCanShowOfferPack;
        }

        public void SetIsOfferViewed(bool isOfferViewed)
        {
            mIsOfferViewed = isOfferViewed;
        }

        public void SetActivePackId(string inActivePackId)
        {
            mActivePackID = inActivePackId;
        }

        public string GetActivePackId()
        {
            return mActivePackID;
        }


        public void SetPackPurchasedTime(DateTime dateTime)
        {
            mPackPurchasedDateTime = dateTime;
        }

        public DateTime GetPackPurchasedTime()
        {
            return mPackPurchasedDateTime;
        }

        public string GetTransactionId()
        {
            return mTransactionId;
        }

        public void SetTransactionId(string inTransactionId)
        {
            mTransactionId = inTransactionId;
        }

        /// <summary>
        /// Length of the current period in seconds, taken from the stored expiry and purchase dates
        /// rather than from config.
        /// </summary>
        public double GetPackExpireDuration()
        {
            return (mPackExpireDateTime - mPackPurchasedDateTime).TotalSeconds;
        }

        /// <summary>
        /// Seconds left in the current period, measured against server-adjusted UTC. The result is
        /// negative once the period has passed.
        /// </summary>
        public double GetRemainingRenewalTime()
        {
            double days = Instance().GetPackExpireDuration();

            double timeDiff = SCGameTimeManager.Instance().GetLocalToServerTimeDiff();
            DateTime currentDate = DateTime.UtcNow.AddSeconds(timeDiff);

            double remainingRenewalTime = days - (currentDate - Instance().GetPackPurchasedTime()).TotalSeconds;

            return remainingRenewalTime;
        }

        /// <summary>
        /// Brings the stored purchase date to the start of the current billing period and returns
        /// true if that period began after the last recorded renewal. Returns false with no change
        /// when there is no active pack or no purchase date. The pack config is read without a null
        /// check, so mActivePackID must name a configured pack.
        /// </summary>
        public bool UpdatePurchaseDateTime()
        {
            bool isRenewed = false;
            if (string.IsNullOrEmpty(mActivePackID) || mPackPurchasedDateTime == DateTime.MinValue)
            {
                return isRenewed;
            }

            double timeDiff = SCGameTimeManager.Instance().GetLocalToServerTimeDiff();
            DateTime currentDateTime = DateTime.UtcNow.AddSeconds(timeDiff);

            SCTelraRaInfo telraRaInfo = SCTelraRaConfigManager.Instance().GetTelraRaInfoForPackId(mActivePackID);
            int days = (int)telraRaInfo.GetSubscriptionDays();
            double freeTrailDuration = Instance().GetRemainingFreeTrialDuration(mActivePackID);

            // A negative remaining trial means the trial has run out. While the pack is not yet
            // marked purchased, the purchase date moves forward by the trial days so that paid
            // periods are counted from the end of the trial.
            if (freeTrailDuration < 0.0f
                && !GetPurchaseStateForPack(mActivePackID))
            {
                int freeTrailDays = (int)telraRaInfo.GetFreeTrailDays();
                mPackPurchasedDateTime = mPackPurchasedDateTime.AddDays(freeTrailDays);
                UpdateExpireDateTime();
            }

            // Whole months are used when the period is at least one configured month, so that
            // renewals follow calendar months; shorter periods step by plain days.
            int allMonths = days / SCUtilities.SC_DAYS_PER_MONTH;

            if (currentDateTime >= mPackExpireDateTime)
            {
                DateTime packPurchaseTime = mPackPurchasedDateTime;
                // Steps the purchase date forward one period at a time until the next step would
                // reach or pass now, leaving it at the start of the current period. Example: 30
                // subscription days with SC_DAYS_PER_MONTH of 30 gives one-month steps, so a Jan 5
                // purchase checked on Mar 20 ends on Mar 5.
                while (packPurchaseTime < currentDateTime)
                {

                    mPackPurchasedDateTime = packPurchaseTime;

                    if (allMonths > 0)
                    {
                        packPurchaseTime = packPurchaseTime.AddMonths(allMonths);
                    }
                    else
                    {
                        packPurchaseTime = packPurchaseTime.AddDays(days);
                    }
                }
            }

            // The pack counts as renewed only once a renewal date has been recorded and the
            // rolled-forward purchase date is past it.
            if (mLastRenewedDateTime != DateTime.MinValue
                && mPackPurchasedDateTime > mLastRenewedDateTime)
            {
                isRenewed = true;
            }
            return isRenewed;
        }

        /// <summary>
        /// Recomputes the expiry from the purchase date: purchase plus trial days while the trial
        /// is still running, otherwise purchase plus one subscription period. It does nothing when
        /// there is no pack, no purchase date or no config for the pack.
        /// </summary>
        public void UpdateExpireDateTime()
        {

            if (!string.IsNullOrEmpty(mActivePackID) && mPackPurchasedDateTime != DateTime.MinValue)
            {
                SCTelraRaInfo telraRaInfo = SCTelraRaConfigManager.Instance().GetTelraRaInfoForPackId(mActivePackID);
                if (telraRaInfo != null)
                {
                    DateTime packExpireTime = mPackPurchasedDateTime;
                    double freeTrailDuration = Instance().GetRemainingFreeTrialDuration(mActivePackID);
                    if (freeTrailDuration > 0.0f)
                    {
                        int days = (int)telraRaInfo.GetFreeTrailDays();
                        mPackExpireDateTime = mPackPurchasedDateTime.AddDays(days);
                    }
                    else
                    {
                        int days = (int)telraRaInfo.GetSubscriptionDays();
                        int allMonths = days / SCUtilities.SC_DAYS_PER_MONTH;

                        if (allMonths > 0)
                        {
                            packExpireTime = packExpireTime.AddMonths(allMonths);
                        }
                        else
                        {
                            packExpireTime = packExpireTime.AddDays(days);
                        }

                        mPackExpireDateTime = packExpireTime;
                    }
                }
            }
        }

        /// <summary>
        /// Adds the pack or overwrites its entry, creating the dictionary on first use.
        /// </summary>
        public void SetPurcahseStateForPack(string inPackId, bool hasPurchased)
        {
            if (mPurchaseStateDialogDict == null)
            {
                mPurchaseStateDialogDict = new Dictionary<string, bool>();
            }
            if (mPurchaseStateDialogDict.ContainsKey(inPackId))
            {
                mPurchaseStateDialogDict[inPackId] = hasPurchased;
            }
            else
            {
                mPurchaseStateDialogDict.Add(inPackId, hasPurchased);
            }
        }

        public bool GetPurchaseStateForPack(string inPackId)
        {
            bool purchaseState = false;
            if (mPurchaseStateDialogDict != null && mPurchaseStateDialogDict.ContainsKey(inPackId))
            {
                purchaseState = mPurchaseStateDialogDict[inPackId];
            }
            return purchaseState;
        }

        /// <summary>
        /// Perks also apply while the challenge event grants reward PIL, even without a
        /// subscription; IsSubscriptionActive reports only the real subscription.
        /// </summary>
        public bool IsActive()
        {
            bool isActive = mIsActive;
            if (SCRevChefChallengeEventManager.Instance().IsEnabledRewardPIL())
            {
                isActive = true;
            }
            return isActive;
        }

        public bool IsSubscriptionActive()
        {
            return mIsActive;
        }

        /// <summary>
        /// Changing the active state re-applies the perks straight away, so gameplay values follow
        /// it.
        /// </summary>
        public void SetActive(bool active)
        {
            mIsActive = active;
            ApplyPILBenefitsToPlayer();
         }

        public double GetPILPrevoiusDay()
        {
            return mPILPreviousDay;
        }
        
        public void SetPILPrevoiusDay(double time)
        {
            mPILPreviousDay = time;
        }
        /// <summary>
        /// Restores state from the "ply_n_lxry" block. Each key is optional, and a missing key
        /// leaves the current value unchanged. The three dictionaries are cleared and refilled when
        /// their key is present, and the free-service count is refreshed after loading.
        /// </summary>
        public void LoadFromJsonServer(Dictionary<string, object> inJsonValue)
        {
            if (inJsonValue != null && inJsonValue.ContainsKey("ply_n_lxry"))
            {
                Dictionary<string, object> jsonValue = inJsonValue["ply_n_lxry"] as Dictionary<string, object>;
                if (jsonValue != null)
                {
                    if (jsonValue.ContainsKey("actv_pck_id"))
                    {
                        mActivePackID = jsonValue["actv_pck_id"] as string;
                    }
                    if (jsonValue.ContainsKey("is_actv"))
                    {
                        // The in-app subscription flag is kept in step with the loaded active
                        // state, because OnProductFetchCompletion uses it to decide whether to
                        // check receipts.
                        mIsActive = Convert.ToBoolean(jsonValue["is_actv"]);
                        SCUserDetailsManager.Instance.SetHasMadeSubscriptionInApp(mIsActive);
                    }
                    if (jsonValue.ContainsKey("sbscr_pltfrm"))
                    {
                        mSubscriptionPlatform = (SubscriptionPlatform)(Convert.ToInt32(jsonValue["sbscr_pltfrm"]));
                    }
                    if (jsonValue.ContainsKey("sbscr_state"))
                    {
                        mSubscriptionState = (SubscriptionState)(Convert.ToInt32(jsonValue["sbscr_state"]));
                    }
                    if (jsonValue.ContainsKey("fr_trl_sts_dct"))
                    {
                        Dictionary<string, object> freeTrailStatusDict = jsonValue["fr_trl_sts_dct"] as Dictionary<string, object>;
                        if (mFreeTrailStatusDict == null)
                        {
                            mFreeTrailStatusDict = new Dictionary<string, bool>();
                        }
                        mFreeTrailStatusDict.Clear();
                        foreach (string tempKey in freeTrailStatusDict.Keys)
                        {
                            bool hasActivated = Convert.ToBoolean(freeTrailStatusDict[tempKey]);
                            mFreeTrailStatusDict.Add(tempKey, hasActivated);
                        }
                    }
                    if (jsonValue.ContainsKey("pck_pur_dt"))
                    {
                        mPackPurchasedDateTime = Convert.ToDateTime(jsonValue["pck_pur_dt"]);
                    }
                    if (jsonValue.ContainsKey("pck_rnw_dt"))
                    {
                        mLastRenewedDateTime = Convert.ToDateTime(jsonValue["pck_rnw_dt"]);
                    }
                    if (jsonValue.ContainsKey("pck_expr_dt"))
                    {
                        mPackExpireDateTime = Convert.ToDateTime(jsonValue["pck_expr_dt"]);
                    }
                    if (jsonValue.ContainsKey("and_pur_dt"))
                    {
                        mAndroidPurchasedDateTime = Convert.ToDateTime(jsonValue["and_pur_dt"]);
                    }
                    if (jsonValue.ContainsKey("pil_prev_day"))
                    {
                        mPILPreviousDay = Convert.ToDouble(jsonValue["pil_prev_day"]);
                    }
                    if (jsonValue.ContainsKey("pil_ofr_enbld"))
                    {
                        mIsSegtarOfferEnabled = Convert.ToBoolean(jsonValue["pil_ofr_enbld"]);
                    }
                    if (jsonValue.ContainsKey("pil_offr_cmp_id"))
                    {
                        mSegTarOfferCampainID = Convert.ToInt32(jsonValue["pil_offr_cmp_id"]);
                    }
                    if (jsonValue.ContainsKey("pil_offr_viewed"))
                    {
                        mIsOfferViewed = Convert.ToBoolean(jsonValue["pil_offr_viewed"]);
                    }
                    if (jsonValue.ContainsKey("cn_shw_ofr_pck"))
                    {
                        mCanShowOfferPack = Convert.ToBoolean(jsonValue["cn_shw_ofr_pck"]);
                    }
                                        
                    if (jsonValue.ContainsKey("trans_id"))
                    {
                        mTransactionId = Convert.ToString(jsonValue["trans_id"]);
                    }

                    if (jsonValue.ContainsKey("st_chk_fre_trl"))
                    {
                        mNeedsStatusCheckOnFreeTrail = Convert.ToBoolean(jsonValue["st_chk_fre_trl"]);
                    }

                    if (jsonValue.ContainsKey("sh_sbscr_alrt"))
                    {
                        mHasShownSubscriptionStatusAlert = Convert.ToBoolean(jsonValue["sh_sbscr_alrt"]);
                    }

                    if (jsonValue.ContainsKey("fre_trl_comp_sts"))
                    {
                        Dictionary<string, object> freeTrailDurationStatus = jsonValue["fre_trl_comp_sts"] as Dictionary<string, object>;
                        if (mFreeTrailDurationStatus == null)
                        {
                            mFreeTrailDurationStatus = new Dictionary<string, double>();
                        }
                        mFreeTrailDurationStatus.Clear();
                        foreach (KeyValuePair<string, object> kvp in freeTrailDurationStatus)
                        {
                            mFreeTrailDurationStatus.Add(kvp.Key, Convert.ToDouble(kvp.Value));
                        }
                    }

                    if (jsonValue.ContainsKey("prch_st_dct"))
                    {
                        Dictionary<string, object> purchasedPackStatusDict = jsonValue["prch_st_dct"] as Dictionary<string, object>;
                        if (mPurchaseStateDialogDict == null)
                        {
                            mPurchaseStateDialogDict = new Dictionary<string, bool>();
                        }
                        mPurchaseStateDialogDict.Clear();
                        foreach (string tempKey in purchasedPackStatusDict.Keys)
                        {
                            bool purchasedPackStatus = Convert.ToBoolean(purchasedPackStatusDict[tempKey]);
                            mPurchaseStateDialogDict.Add(tempKey, purchasedPackStatus);
                        }
                    }
                }

                SCUserDetailsManager.Instance.RefreshPILJoeFreeServiceCount();
            }
        }

        /// <summary>
        /// Writes state under "ply_n_lxry" using the same keys LoadFromJsonServer reads. The
        /// platform is written only while active, and the trial dictionaries only when non-empty,
        /// so loading an inactive save keeps the current platform. inWriter must not already hold
        /// "ply_n_lxry", or Add throws.
        /// </summary>
        public void SaveToJsonWriter(Dictionary<string, object> inWriter)
        {
            Dictionary<string, object> jsonWriter = new Dictionary<string, object>();
            jsonWriter.Add("actv_pck_id", mActivePackID);
            jsonWriter.Add("is_actv", mIsActive);
            jsonWriter.Add("sbscr_state", (int)(mSubscriptionState));
            if (mIsActive)
            {
                jsonWriter.Add("sbscr_pltfrm", (int)(mSubscriptionPlatform));
            }
            if (mFreeTrailStatusDict != null && mFreeTrailStatusDict.Count > 0)
            {
                jsonWriter.Add("fr_trl_sts_dct", mFreeTrailStatusDict);
            }
            if (mPurchaseStateDialogDict != null)
            {
                jsonWriter.Add("prch_st_dct", mPurchaseStateDialogDict);
            }
            jsonWriter.Add("pck_pur_dt", mPackPurchasedDateTime);
            jsonWriter.Add("pck_rnw_dt", mLastRenewedDateTime);
            jsonWriter.Add("pck_expr_dt", mPackExpireDateTime);
            jsonWriter.Add("pil_ofr_enbld", mIsSegtarOfferEnabled);
            jsonWriter.Add("pil_prev_day", mPILPreviousDay);
            jsonWriter.Add("pil_offr_cmp_id", mSegTarOfferCampainID);
            jsonWriter.Add("pil_offr_viewed", mIsOfferViewed);
            jsonWriter.Add("cn_shw_ofr_pck", mCanShowOfferPack);
            jsonWriter.Add("and_pur_dt", mAndroidPurchasedDateTime);
            jsonWriter.Add("st_chk_fre_trl", mNeedsStatusCheckOnFreeTrail);
            jsonWriter.Add("sh_sbscr_alrt", mHasShownSubscriptionStatusAlert);


            jsonWriter.Add("trans_id", mTransactionId);
            if (mFreeTrailDurationStatus != null && mFreeTrailDurationStatus.Count > 0)
                jsonWriter.Add("fre_trl_comp_sts", mFreeTrailDurationStatus);
            inWriter.Add("ply_n_lxry", jsonWriter);
        }

        public void LoadSegTarOverridePackIdFroJson(Dictionary<string,object> inJsonValue)
        {
            if (inJsonValue.ContainsKey("pil_ofr_enbld"))
            {
                mIsSegtarOfferEnabled = Convert.ToBoolean(inJsonValue["pil_ofr_enbld"]);
            }
        }

        /// <summary>
        /// Reads a perk value from the active pack's config, falling back to the first configured
        /// pack when the active id has no config. The value is 0 when no packs are configured or
        /// the type is not listed.
        /// </summary>
        public int GetBenifitValueForBenifitType(TelraRaBenifitType inBenifitType)
        {
            int benifitValue = 0;
            ReadOnlyCollection<SCTelraRaInfo> telraRaPackList = SCTelraRaConfigManager.Instance().GetTelraRaInfoList();
            if (telraRaPackList != null && telraRaPackList.Count > 0)
            {
                SCTelraRaInfo telraRaInfo = SCTelraRaConfigManager.Instance().GetTelraRaInfoForPackId(mActivePackID);
                if (telraRaInfo == null)
                {
                    telraRaInfo = telraRaPackList[0];
                }
            
                if (telraRaInfo != null)
                {
                    switch (inBenifitType)
                    {
                        case TelraRaBenifitType.eIncreasedMaxGoodieLimit:
                        {
                            benifitValue = telraRaInfo.GetMaxGoodieLimitPercent();
                            break;
                        }
                        case TelraRaBenifitType.eFasterPlotConstruction:
                        {
                            benifitValue = telraRaInfo.GetPlotExpanSpeedupPercent();
                            break;
                        }
                        case TelraRaBenifitType.eFasterBuildingPlotConstruction:
                        {
                            benifitValue = telraRaInfo.GetBuildingPlotExpanSpeedupPercent(); 
                            break;
                        }
                        case TelraRaBenifitType.eFasterApplianceDelivery:
                        {
                                benifitValue = telraRaInfo.GetApplianceDelSpeeupPercent();
                            break;
                        }
                        case TelraRaBenifitType.eXPBoostForOrders:
                        {
                            benifitValue = telraRaInfo.GetXpBoostForOrderPercent();
                            break;
                        }
                        case TelraRaBenifitType.eFreeSkipOnCookingTime:
                        {
                            benifitValue = telraRaInfo.GetSkipCookingForFreeTime();
                            break;
                        }
                        case TelraRaBenifitType.eFreeJoeServicesForDay:
                        {
                            benifitValue = telraRaInfo.GetFreeJoeServicePerDay();
                            break;
                        }
                        case TelraRaBenifitType.eFreeAcademySlot:
                        {
                                benifitValue = telraRaInfo.GetAcademyAdditionalSlot();
                            break;
                        }
                        case TelraRaBenifitType.eFreeWorkshopSlot:
                        {
                                benifitValue = telraRaInfo.GetWorkshopAdditionalSlot();
                            break;
                        }
                        case TelraRaBenifitType.eEnhancedDailyBonus:
                        {
                            benifitValue = telraRaInfo.GetDailyBonusClaimMultiplier();
                            break;
                        }
                        case TelraRaBenifitType.eIncreasedFreqOfRoadSideGift:
                        {
                                benifitValue = telraRaInfo.GetFreeRoadGiftFrequency();
                            break;
                        }
                        case TelraRaBenifitType.eExtraDailyHelpRequests:
                        {
                                benifitValue = telraRaInfo.GetExtraDailyHelpRequest();
                            break;
                        }
                        case TelraRaBenifitType.eFreeSkatingWaiters:
                        {
                                // The skating waiter perk is a flag, returned as 1 or 0.
                                benifitValue = Convert.ToInt32( telraRaInfo.GetWaitersSkatForFree());
                            break;
                        }
                    }
                }
            }
            return benifitValue;
        }

		public void RefetchIAPSubscriptionProducts()
        {
        }

        /// <summary>
        /// Once the active period has lapsed and IAP is ready, this re-runs the receipt check a
        /// single time. mUpdateSubscriptionStatus is never set back to true in this class, so it
        /// does not repeat.
        /// </summary>
        public void UpdateTelraRa()
        {
            if (mIsActive
                && mUpdateSubscriptionStatus
            && IAPInterface.SharedInstance().IsInitialized())
            {
                double renewalTime = GetRemainingRenewalTime();
                if (renewalTime < 0.0f)
                {
                    OnProductFetchCompletion();
                    mUpdateSubscriptionStatus = false;
                }
            }
        }

        /// <summary>
        /// Clears the active subscription and marks it cancelled. The active pack is first marked
        /// purchased and any running trial is ended, so a later pass through UpdatePurchaseDateTime
        /// does not treat it as a fresh trial.
        /// </summary>
        public void ResetSubscriptionStatus()
        {
            if (!string.IsNullOrEmpty(mActivePackID))
            {
                if (mFreeTrailDurationStatus != null && mFreeTrailDurationStatus.ContainsKey(mActivePackID))
                {
                    SCTelraRaInfo telraRaInfo = SCTelraRaConfigManager.Instance().GetTelraRaInfoForPackId(mActivePackID);

                    if (telraRaInfo != null)
                    {
                        double freeTrailDuration = Instance().GetRemainingFreeTrialDuration(mActivePackID);

                        if (freeTrailDuration > 0.0f)
                        {
                            // Moves the stored trial start back by one full trial length, so that
                            // the next GetRemainingFreeTrialDuration reads as already expired and
                            // a trial cannot run again for this pack.
                            double freeTrailDays = telraRaInfo.GetFreeTrailDays() * SCUtilities.SC_SECONDS_PER_DAY;
                            double elapsedFreeTrialDuration = mFreeTrailDurationStatus[mActivePackID];
                            mFreeTrailDurationStatus[mActivePackID] = elapsedFreeTrialDuration - freeTrailDays;
                        }
                    }
                }

                SetPurcahseStateForPack(mActivePackID, true);
            }

            mActivePackID = string.Empty;
            mPackPurchasedDateTime = DateTime.MinValue;
            mPackExpireDateTime = DateTime.MinValue;
            mLastRenewedDateTime = DateTime.MinValue;
            SCUserDetailsManager.Instance.SetHasMadeSubscriptionInApp(false);

            mHasShownSubscriptionStatusAlert = false;
            mIsActive = false;
            mSubscriptionState = SubscriptionState.eCancel;
            mSubscriptionPlatform = SubscriptionPlatform.eUnknown;

            // After the subscription ends, the offer pack becomes showable only if the segment
            // offer is enabled.
            if (mIsSegtarOfferEnabled)
            {
                mCanShowOfferPack = true;
            }
        }

        /// <summary>
        /// Runs after the IAP product fetch. Receipts are re-read only for users who have
        /// subscribed in-app and only when CanCheckForSubscriptionStatus allows it.
        /// </summary>
        private void OnProductFetchCompletion()
        {
            bool shouldRefetch = true;

            if (!SCUserDetailsManager.Instance.HasMadeSubscriptionInApp()
                || !CanCheckForSubscriptionStatus())
            {
                shouldRefetch = false;
            }

            if (shouldRefetch)
            {
                UpdateSubscritionStatus();
            }
        }

        /// <summary>
        /// Takes the first non-null Google Play receipt and, if it maps to a configured pack,
        /// adopts its purchase date and marks the subscription active. When no receipt matches, an
        /// Android subscription is either reset or checked with the server, and any other platform
        /// is reset. Perks and the status panel are refreshed in every case.
        /// </summary>
        public void UpdateSubscritionStatus()
        {
            bool hasSubscription = false;

            List<GooglePlayReceipt> grList = IAPInterface.SharedInstance().GetValidSubscribedProductDataList();

            if (grList != null)
            {
                for (int i = 0; i < grList.Count; i++)
                {
                    GooglePlayReceipt googleReceipt = grList[i];
                    if (googleReceipt != null)
                    {
                        string packId = SCInappPurchaseManager.Instance.GetPackId(googleReceipt.productID);

                        if (SCTelraRaConfigManager.Instance().GetTelraRaInfoForPackId(packId) != null)
                        {
                            Instance().SetPackPurchasedTime(googleReceipt.purchaseDate);
                            mAndroidPurchasedDateTime = googleReceipt.purchaseDate;
                            // The purchase date must be rolled forward before the expiry is
                            // computed, because UpdateExpireDateTime measures from it.
                            UpdatePurchaseDateTime();
                            UpdateExpireDateTime();

                            mActivePackID = packId;
                            mSubscriptionPlatform = SubscriptionPlatform.eAndroid;
                            mSubscriptionState = SubscriptionState.eRenewal;
                        
                            hasSubscription = true;
                            // On the first sync, the renewal baseline is the current period start,
                            // so that the first period is not reported as a renewal.
                            if (mLastRenewedDateTime == DateTime.MinValue)
                            {
                                mLastRenewedDateTime = mPackPurchasedDateTime;
                            }

                            double freeTrailDuration = Instance().GetRemainingFreeTrialDuration(mActivePackID);

                            // A renewal is reported and VIP points are credited only when the
                            // period start falls on a later calendar day than the last renewal and
                            // the trial has ended. Moving mLastRenewedDateTime forward afterwards
                            // keeps the same period from being credited twice.
                            if (mPackPurchasedDateTime.Date > mLastRenewedDateTime.Date
                                && freeTrailDuration < 0.0f)
                            {
                                IAPInterface.SharedInstance().ReportSubscriptionRenewal(grList[i].productID, IAPInterface.SharedInstance().GetCurrentSucbscriptionReciept());
                                mLastRenewedDateTime = mPackPurchasedDateTime;
                                CreditVIPPoints();
                            }
                        }
                        // Only the first non-null receipt is looked at, whether or not it matched
                        // a pack.
                        break;
                    }
                }
            }

            if (!hasSubscription)
            {
                if (mSubscriptionPlatform == SubscriptionPlatform.eAndroid)
                {
                    // A cancelled or unknown Android state is reset locally; any other Android
                    // state is checked with the server.
                    if (mSubscriptionState == SubscriptionState.eCancel
                        || mSubscriptionState == SubscriptionState.eUnknown)
                    {
                        ResetSubscriptionStatus();
                    }
                    else if (mSubscriptionPlatform == SubscriptionPlatform.eAndroid)
                    {
                        FetchSubscriptionStatusFromServer();
                    }
                    else
                    {
                        UpdatePurchaseDateTime();
                        UpdateExpireDateTime();
                    }
                }
                else
                {
                    ResetSubscriptionStatus();
                }
            }
            else
            {
                mIsActive = true;
                mSubscriptionState = SubscriptionState.eRenewal;

                if (mFreeTrailStatusDict == null)
                {
                    mFreeTrailStatusDict = new Dictionary<string, bool>();
                }

                // The trial is marked as taken for the pack whenever a live subscription is seen.
                if (mFreeTrailStatusDict.ContainsKey(mActivePackID))
                {
                    mFreeTrailStatusDict[mActivePackID] = true;
                }
                else
                {
                    mFreeTrailStatusDict.Add(mActivePackID, true);
                }

                if (mFreeTrailDurationStatus == null)
                {
                    mFreeTrailDurationStatus = new Dictionary<string, double>();
                }

                // The trial start is recorded only the first time, so later syncs do not restart
                // the trial.
                if (!mFreeTrailDurationStatus.ContainsKey(mActivePackID))
                {
                    mFreeTrailDurationStatus.Add(mActivePackID, SCGameTimeManager.Instance().GetCurrentTime());
                }
            }
            ApplyPILBenefitsToPlayer();
            SCUserInterfaceManager.Instance().GetUserInterfaceScene().UpdatePILStatusPanel();
        }

        public void CreditVIPPoints()
        {            
            bool isFirstIap = false;
            if (!SCUserDetailsManager.Instance.HasMadeInApp())
            {
                isFirstIap = true;
            }

            SCTelraRaInfo telraRaInfo = SCTelraRaConfigManager.Instance().GetTelraRaInfoForPackId(mActivePackID);

            if (telraRaInfo != null)
            {
                string packCost = telraRaInfo.GetPackCost();

                double doubleValue = SCUtilities.GetDoubleValueFromCurrency(packCost);                
                
                int vipValueForIap = SCVIPConfigManager.Instance().GetVIPDurationForIAPPrice((int)Math.Round(doubleValue));
                if (isFirstIap)
                {
                    vipValueForIap += SCGameVariablesConfigManager.Instance().GetFirstIAPVIPDuration();
                }

                if (SCVIPManager.Instance.IsBenefitAvailable(SCVIPBenefit.eIAPExtra))
                {
                    int VIPBenefitCount = SCVIPManager.Instance.GetCurrentVIPBenefit(SCVIPBenefit.eIAPExtra);
                
                    if (VIPBenefitCount > 0)
                    {
                        SCVIPManager.Instance.SetBoosterIAP(true);
                    }
                }

                SCVIPManager.Instance.AddVIPInfos(SCVIPConfigManager.Instance().GetVIPPointsForIAPPrice((int)Math.Round(doubleValue)), vipValueForIap);
            }
        }

        /// <summary>
        /// Returns false for packs with no recorded trial.
        /// </summary>
        public bool IsFreeTrailAvailedForPackID(string inPackId)
        {
            bool hasFreeTrailAvail = false;
            if (mFreeTrailStatusDict != null && mFreeTrailStatusDict.ContainsKey(inPackId))
            {
                hasFreeTrailAvail = mFreeTrailStatusDict[inPackId];
            }
            return hasFreeTrailAvail;
        }

        /// <summary>
        /// Remaining trial seconds are the trial length minus the time since the trial start stored
        /// for the pack. The result is 0 when the pack has no stored start or no config, and
        /// negative once the trial is over. Example: a 3-day trial started 4 days ago gives 259200
        /// - 345600 = -86400.
        /// </summary>
        public double GetRemainingFreeTrialDuration(string inPackId)
        {
            double remainingFreeTrialTime = 0.0;
            if (mFreeTrailDurationStatus != null && mFreeTrailDurationStatus.ContainsKey(inPackId))
            {
                SCTelraRaInfo telraRaInfo = SCTelraRaConfigManager.Instance().GetTelraRaInfoForPackId(inPackId);
                if (telraRaInfo != null)
                {
                    double totalFreeTrialTime = telraRaInfo.GetFreeTrailDays() * SCUtilities.SC_SECONDS_PER_DAY;

                    remainingFreeTrialTime = totalFreeTrialTime - (SCGameTimeManager.Instance().GetCurrentTime() - mFreeTrailDurationStatus[inPackId]);
                }
            }
            return remainingFreeTrialTime;
        }

        
        public string GetImagePathForBenifitType(TelraRaBenifitType inBefitType)
        {
            string imagePath = null;
            switch (inBefitType)
            {
                case TelraRaBenifitType.eIncreasedMaxGoodieLimit:
                {
                    imagePath = "assets/images/ui_graphics/in_app_scene/goodies_icon_n.png";
                    break;
                }
                case TelraRaBenifitType.eFasterPlotConstruction:
                {
                    imagePath = "assets/images/ui_graphics/telrara/construction_hammer.png"; 
                    break;
                }
                case TelraRaBenifitType.eFasterBuildingPlotConstruction:
                {
                    imagePath = "assets/images/ui_graphics/telrara/building_construction_icon.png"; 
                    break;
                }
                case TelraRaBenifitType.eFasterApplianceDelivery:
                {
                    imagePath = "assets/images/ui_graphics/gameplay_scene/appliance_n.png"; 
                    break;
                }
                case TelraRaBenifitType.eXPBoostForOrders:
                {
                    imagePath = "assets/images/ui_graphics/gameplay_scene/xp_gift_icon.png";
                    break;
                }
                case TelraRaBenifitType.eFreeSkipOnCookingTime:
                {
                    imagePath = "assets/images/ui_graphics/recipe_scene/cook_time_icon.png";
                    break;
                }
                case TelraRaBenifitType.eFreeJoeServicesForDay:
                {
                    imagePath = "assets/images/ui_graphics/academy_scene/academy_joe_icon.png";
                    break;
                }
                case TelraRaBenifitType.eFreeAcademySlot:
                {
                    imagePath = "assets/images/ui_graphics/telrara/academy_icon.png"; 
                    break;
                }
                case TelraRaBenifitType.eFreeWorkshopSlot:
                {
                    imagePath = "assets/images/ui_graphics/workshop_scene/factory_default_icon.png";
                    break;
                }
                case TelraRaBenifitType.eEnhancedDailyBonus:
                {
                    imagePath = "assets/images/ui_graphics/telrara/luxury_bonus.png";
                    break;
                }
                case TelraRaBenifitType.eIncreasedFreqOfRoadSideGift:
                {
                    imagePath = "assets/images/ui_graphics/common/chef_gift.png";
                    break;
                }
                case TelraRaBenifitType.eFreeSkatingWaiters:
                {
                    imagePath = "assets/images/ui_graphics/staff_scene/shoes_icon.png";
                    break;
                }
                case TelraRaBenifitType.eExtraDailyHelpRequests:
                {
                    imagePath = "assets/images/ui_graphics/gameplay_scene/help_icon.png";
                    break;
                }
               
            }
            return imagePath;
        }

        public string GetDescForBenifitType(TelraRaBenifitType inBefitType)
        {
            string localizedKey = null;
            switch (inBefitType)
            {
                case TelraRaBenifitType.eIncreasedMaxGoodieLimit:
                {
                    localizedKey = "PIL_INR_MAX_GD_LMT";
                    break;
                }
                case TelraRaBenifitType.eFasterPlotConstruction:
                {
                    localizedKey = "PIL_FST_PLT_CNSTR";
                    break;
                }
                case TelraRaBenifitType.eFasterBuildingPlotConstruction:
                {
                    localizedKey = "PIL_FST_BLG_PLT_CNSTR";
                    break;
                }
                case TelraRaBenifitType.eFasterApplianceDelivery:
                {
                    localizedKey = "PIL_FST_APLNC_DLVRY";
                    break;
                }
                case TelraRaBenifitType.eXPBoostForOrders:
                {
                    localizedKey = "PIL_XP_BST_ORDR";
                    break;
                }
                case TelraRaBenifitType.eFreeSkipOnCookingTime:
                {
                    localizedKey = "PIL_FRE_SKP_COOK_TM";
                    break;
                }
                case TelraRaBenifitType.eFreeJoeServicesForDay:
                {
                    localizedKey = "PIL_FRE_JOE_SRV_DAY";
                    break;
                }
                case TelraRaBenifitType.eFreeAcademySlot:
                {
                    localizedKey = "PIL_FRE_ACDMY_SLT";
                    break;
                }
                case TelraRaBenifitType.eFreeWorkshopSlot:
                {
                    localizedKey = "PIL_FRE_WRKSP_SLT";
                    break;
                }
                case TelraRaBenifitType.eEnhancedDailyBonus:
                {
                    localizedKey = "PIL_ENHNC_DLY_BONUS";
                    break;
                }
                case TelraRaBenifitType.eIncreasedFreqOfRoadSideGift:
                {
                    localizedKey = "PIL_INR_FRQ_ROAD_GIFT";
                    break;
                }
                case TelraRaBenifitType.eFreeSkatingWaiters:
                {
                    localizedKey = "PIL_FRE_SKATE_WAITER";
                    break;
                }
                   case TelraRaBenifitType.eExtraDailyHelpRequests:
                {
                    localizedKey = "PIL_EXTR_DLY_HLP_REQST";
                    break;
                }
            }
            // The skating waiter text is used without a value. Skip cooking formats its value as a
            // time, and every other perk formats it as a number. An unlisted type gives an empty
            // string.
            string localizedDesc = string.Empty;
            if (!string.IsNullOrEmpty(localizedKey))
            {
                localizedDesc = CLocalizationManager.Instance().GetLocalizedStringForKey(localizedKey);
                if (inBefitType != TelraRaBenifitType.eFreeSkatingWaiters)
                {
                    int benifitValue = Instance().GetBenifitValueForBenifitType(inBefitType);
                    if (inBefitType == TelraRaBenifitType.eFreeSkipOnCookingTime)
                    {
                        string timeForCooking = SCUtilities.GetStringForTime(benifitValue);
                        localizedDesc = Neuron.CUtilities.CStringWithFormat(localizedDesc, timeForCooking);
                    }
                    else
                    {
                        localizedDesc = Neuron.CUtilities.CStringWithFormat(localizedDesc, benifitValue);
                    }
                }
            }
            return localizedDesc;
        }

        /// <summary>
        /// The XP bonus is the boost percent of the order XP, rounded. Any non-zero boost gives at
        /// least 1 XP. Example: 10 XP at 5% is 0.5, which rounds to 0 and is raised to 1.
        /// </summary>
        public int GetBonusXpForOrderWheelChit(SCOrder inOrder)
        {
            int bonusXp = 0;
            if (IsActive())
            {
                int baseXp = inOrder.GetXpPoints();
                int XpBoostValue = GetBenifitValueForBenifitType(TelraRaBenifitType. eXPBoostForOrders);
                int actualBonus = Mathf.RoundToInt(baseXp * (XpBoostValue / 100.0f));
                bonusXp += (XpBoostValue > 0 && actualBonus == 0) ? 1 : actualBonus;
            }
            return bonusXp;
        }

        /// <summary>
        /// Cooking can be skipped for free when the time left is at or below the configured free
        /// skip time.
        /// </summary>
        public bool CanSkipCookingTime(int remainingTime)
        {
            bool canSkipCooking = false;
            if (IsActive())
            {
                int FreeSkippingTime = GetBenifitValueForBenifitType(TelraRaBenifitType. eFreeSkipOnCookingTime);
                if (remainingTime <= FreeSkippingTime)
                {
                    canSkipCooking = true;
                }
            }
            return canSkipCooking;
        }

        /// <summary>
        /// Re-applies every perk to systems that cache them: academy and workshop slots, waiters,
        /// appliances under construction, terrain plots, the goodie cap and the booster panel.
        /// </summary>
        public void ApplyPILBenefitsToPlayer()
        {
            SCAcademyManager.Instance().InitSlotsAvailableThroughTelraRa();
            SCWorkshopManager.Instance().InitSlotsAvailableThroughTelraRa();
            SCWaiterManager.Instance.UpdateWaitersForSkating();
            ApplyPILBenefitToCookingStation();
            ApplyPILBenefitsToAlreadyContructingTerrain();
            UpdateMaxGoodiesCount();
            UpdateHUDBoosterPackPanel();
        }

        /// <summary>
        /// Schedules up to two reminders before the trial ends and two before the period ends, one
        /// per threshold. Each fires at the remaining time minus its threshold, and a threshold is
        /// skipped when less time than that remains.
        /// </summary>
        public void SchedulePILLocalNotifications()
        {
            double remainingRenewalTime = 0.0;
            if (IsSubscriptionActive()
                && !string.IsNullOrEmpty(Instance().GetActivePackId()))
            {
                string activePackId = GetActivePackId();
                SCTelraRaInfo telraRaInfo = SCTelraRaConfigManager.Instance().GetTelraRaInfoForPackId(activePackId);
                double remainingFreeTrialDuration = GetRemainingFreeTrialDuration(activePackId);
                int TriggerDuration = 0;
                int thresholdPrimaryDuration = SCGameVariablesConfigManager.Instance().GetPILTimeRemainPrimaryThreshold();
                int thresholdSecondaryDuration = SCGameVariablesConfigManager.Instance().GetPILTimeRemainSecondaryThreshold();

                if(remainingFreeTrialDuration > 0.0)
                {
                    if (remainingFreeTrialDuration > thresholdPrimaryDuration)
                    {
                        TriggerDuration = (int)(remainingFreeTrialDuration - thresholdPrimaryDuration);
                        GenerateLocalNotificationForPIL(thresholdPrimaryDuration, false, TriggerDuration);
                    }

                    if (remainingFreeTrialDuration > thresholdSecondaryDuration)
                    {
                        TriggerDuration = (int)(remainingFreeTrialDuration - thresholdSecondaryDuration);
                        GenerateLocalNotificationForPIL(thresholdSecondaryDuration, false, TriggerDuration);
                    }
                }

                remainingRenewalTime = GetRemainingRenewalTime();

                if (remainingRenewalTime > thresholdPrimaryDuration)
                {
                    TriggerDuration = (int)(remainingRenewalTime - thresholdPrimaryDuration);
                    GenerateLocalNotificationForPIL(thresholdPrimaryDuration, true, TriggerDuration);
                }

                if (remainingRenewalTime > thresholdSecondaryDuration)
                {
                    TriggerDuration = (int)(remainingRenewalTime - thresholdSecondaryDuration);
                    GenerateLocalNotificationForPIL(thresholdSecondaryDuration, true, TriggerDuration);
                }
            }
        }

        public void GenerateLocalNotificationForPIL(int thresholdDuration, bool hasCompletedFreeTrial, int triggerTime)
        {
            string timePeriodString = SCUtilities.GetShortStringForTime(thresholdDuration, false);

            string localizedKey = string.Empty;
            if(hasCompletedFreeTrial)
            {
                localizedKey = "LOC_NOTI_PIL_SUP_TIME_REM";
            }
            else
            {
                localizedKey = "LOC_NOTI_PIL_FR_TIME_REM";
            }

            string notificationString = CLocalizationManager.Instance().GetLocalizedStringForKey(localizedKey);
            // GetLocalizedStringForKey is taken to return the key itself when there is no
            // translation, and no notification is sent in that case.
            if (notificationString != localizedKey)
            {
                notificationString = Neuron.CUtilities.CStringWithFormat(notificationString, timePeriodString);
                SCLocalNotificationManager.Instance.GenerateLocalNotification(notificationString, triggerTime, 0);
            }

        }

        /// <summary>
        /// Shortens the build time of appliances still under construction by the delivery perk
        /// percent. Example: 3600 s at 25% becomes 3600 - 900 = 2700 s.
        /// </summary>
        private void ApplyPILBenefitToCookingStation()
        {
            if (IsActive())
            {
                List<SCGameEntity> extraAppliances = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeAppliance, (int)SCApplianceSubTypes.eSCApplianceCookingStation);
                // Entity 1021 is handled together with the normal appliances.
                extraAppliances.Add(SCGameEntityManager.Instance.GetGameEntity(1021));

                for (int i = 0; i < extraAppliances.Count; i++)
                {
                    SCGameEntity extraAppliance = extraAppliances[i];
                    SCCookingStationObject cookingStation = null;
                    List<SCGameObject> cookingStationList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(extraAppliance.GetEntityType(), extraAppliance.GetEntitySubType());
                    for (int j = 0; j < cookingStationList.Count; j++)
                    {
                        SCCookingStationObject CSObject = (SCCookingStationObject)cookingStationList[j];
                        if (CSObject.GetGameEntityRef().GetEntityID() == extraAppliance.GetEntityID())
                        {
                            cookingStation = CSObject;
                            break;
                        }
                    }
                    if (cookingStation != null
                        && !cookingStation.IsAvailableForCooking())
                    {
                        int actualConstructionTime = (int)cookingStation.GetGameEntityRef().GetBuildTime();
                        int applianceDeliveryReduction = Instance().GetBenifitValueForBenifitType(TelraRaBenifitType.eFasterApplianceDelivery);
                        actualConstructionTime = actualConstructionTime - Mathf.RoundToInt((actualConstructionTime * applianceDeliveryReduction) / 100.0f); 
                        cookingStation.SetConstructionTime(actualConstructionTime);
                    }
                }
            }
        }

        /// <summary>
        /// Plots 24, 25 and 18 use the building plot speed-up; all other plots use the general plot
        /// speed-up.
        /// </summary>
        public int GetPILBenefitValueForConstruction(int inTerrainPlot)
        {
            int PILbenifitForConstruction = 0;

            switch(inTerrainPlot)
            {
                case 24:
                case 25:
                case 18:
                    PILbenifitForConstruction = Instance().GetBenifitValueForBenifitType(TelraRaBenifitType.eFasterBuildingPlotConstruction);
                    break;

                    default:
                    PILbenifitForConstruction = Instance().GetBenifitValueForBenifitType(TelraRaBenifitType.eFasterPlotConstruction);
                    break;
                }

            return PILbenifitForConstruction;
        }

        /// <summary>
        /// Re-applies the reduced construction time to plots whose terrain group is not yet
        /// unlocked and that are in object state one.
        /// </summary>
        private void ApplyPILBenefitsToAlreadyContructingTerrain()
        {
            if (IsActive())
            {
                List<SCGameObject> TerrainList = SCGameObjectManager.Instance.GetGameObjectsOfEntitySubType(SCGameEntityTypes.eSCGameEntityTypeTerrain, (uint)SCTerrainSubTypes.eSCTerrainTypeSaleBoard);
                int listCount = TerrainList.Count;
                for (int i = 0; i < listCount; i++)
                {
                    SCGameObject game = TerrainList[i];
                    if (!SCTerrainUnlockManager.Instance.IsTerrainGroupUnlocked(game.GetTerrainGroupID()) && game.GetObjectState() == SCGameObjectStates.eSCGameObjectStateOne)
                    {
                        int reducedTime = GetReducedConstructionTimeForPlot(game.GetTerrainGroupID());
                        if (reducedTime > 0)
                        {
                            SCUserDetailsManager.Instance.AddReducedPlotConstructionInfoForTerrainId(game.GetTerrainGroupID(), reducedTime);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the plot's build time minus the perk percent and also records it for the terrain
        /// group. Example: 7200 s at 20% gives 5760 s. The result is 0 when perks are inactive.
        /// </summary>
        public int GetReducedConstructionTimeForPlot(int terrainGroupID)
        {
            int reducedConstructionTime = 0;

            if (IsActive())
            {
                int valueInPercent = Instance().GetPILBenefitValueForConstruction(terrainGroupID);

                reducedConstructionTime = SCTerrainPlotConfigManager.Instance().GetActualConstructionTimeForPlot(terrainGroupID);
                int timedToBeReduced = Mathf.RoundToInt(reducedConstructionTime * (valueInPercent / 100.0f));
                reducedConstructionTime -= timedToBeReduced;
                SCUserDetailsManager.Instance.AddReducedPlotConstructionInfoForTerrainId(terrainGroupID, reducedConstructionTime);
            }

            return reducedConstructionTime;
        }

        /// <summary>
        /// Asks the server for the subscription status of the active pack, including the stored
        /// transaction id when there is one. Nothing is sent when no pack is active.
        /// </summary>
        public void FetchSubscriptionStatusFromServer()
        {
            if (!string.IsNullOrEmpty(mActivePackID))
            {
                Dictionary<string, object> sendJson = new Dictionary<string, object>();
                string completePackID = SCInappPurchaseManager.Instance.GetCompletePackId(mActivePackID);

                if (mSubscriptionPlatform == SubscriptionPlatform.eiOS)
                {
                    // On iOS the product id is sent with this different letter case.
                    completePackID = completePackID.Replace(".garvitra.", ".garviTra.");
                }
                sendJson.Add("product_id", completePackID);
                if (!string.IsNullOrEmpty(mTransactionId))
                {
                    sendJson.Add("transaction_id", mTransactionId);
                }

                SCNetworkInterface.Instance().PostRequest(sendJson, SC_MESSAGE_TYPE.SCM_GET_IAP_SUBSCRIPTION_STATUS, this, SubscriptionStatusRequestDidStart, SubscriptionStatusDidComplete, SubscriptionStatusDidFail, true);
            }
        }

        private void SubscriptionStatusRequestDidStart(object inObject)
        {
        }

        /// <summary>
        /// Handles the server's subscription status reply. On status 301 with transaction details,
        /// the subscription is reset if the product matches the active pack, auto-renew is off, or
        /// the notification type is CANCEL; otherwise the dates are rolled forward. Status 302
        /// always resets it.
        /// </summary>
        private void SubscriptionStatusDidComplete(object inObject)
        {
            Dictionary<string, object> jsonReply = inObject as Dictionary<string, object>;
            if (jsonReply.ContainsKey("message_type"))
            {
                int messageType = System.Convert.ToInt32(jsonReply ["message_type"]);
                Dictionary<string, object> jsonValue = jsonReply["message_data"] as Dictionary<string, object>;
                if (jsonValue.ContainsKey("status"))
                {
                    int status = System.Convert.ToInt32(jsonValue["status"]);

                    if (status == 301)
                    {
                        if (messageType == (int)SC_MESSAGE_TYPE.SCM_GET_IAP_SUBSCRIPTION_STATUS)
                        {
                            string productID = null;
                            // Despite its name, a false value here leads to the reset below.
                            bool shouldRemoveStatus = true;
                            if (jsonValue.ContainsKey("transaction_details"))
                            {
                                Dictionary<string, object> transactionDetails = jsonValue["transaction_details"] as Dictionary<string, object>;
                                if (transactionDetails.ContainsKey("product_id"))
                                {
                                    productID = System.Convert.ToString(transactionDetails["product_id"]);
                                    string currentProductID = SCInappPurchaseManager.Instance.GetCompletePackId(mActivePackID);
                                    if (productID.ToLower().Equals(currentProductID.ToLower()))
                                    {
                                        shouldRemoveStatus = false;
                                    }
                                    Debug.Log("product_id : " + productID);
                                }
                                if (transactionDetails.ContainsKey("auto_renew_status"))
                                {
                                    bool autoRenewStatus = System.Convert.ToBoolean(transactionDetails["auto_renew_status"]);
                                    if (!autoRenewStatus)
                                    {
                                        shouldRemoveStatus = false;
                                    }
                                    Debug.Log("auto_renew_status : " + autoRenewStatus);
                                }
                                if (transactionDetails.ContainsKey("notification_type"))
                                {
                                    string notificationType = System.Convert.ToString(transactionDetails["notification_type"]);
                                    Debug.Log("notification_type : " + notificationType);

                                    if (notificationType == "CANCEL")
                                    {
                                        shouldRemoveStatus = false;
                                    }
                                }
                                if (!shouldRemoveStatus)
                                {
                                    ResetSubscriptionStatus();
                                }
                                else
                                {
                                    UpdatePurchaseDateTime();
                                    UpdateExpireDateTime();
                                }
                            }
                        }
                    }
                    else if (status == 302)
                    {
                        if (messageType == (int)SC_MESSAGE_TYPE.SCM_GET_IAP_SUBSCRIPTION_STATUS)
                        {
                            ResetSubscriptionStatus();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A failed status request ends the subscription locally.
        /// </summary>
        private void SubscriptionStatusDidFail(object inObject)
        {
            ResetSubscriptionStatus();
        }

        /// <summary>
        /// Without perks, goodies above the normal cap are trimmed down to the cap. With perks, the
        /// count is shown unchanged.
        /// </summary>
        public void UpdateMaxGoodiesCount()
        {
            TopMenu topMenu = SceneHandler.Instance().mTopMenu;

            if (IsActive())
            {
                if (topMenu != null)
                {
                    topMenu.SetTotalCollectedGoodies(SCUserDetailsManager.Instance.GetGeneratedGoodiesCount());
                }
            }
            else
            {
                if (topMenu != null)
                {
                    int currentGoodieCount = SCUserDetailsManager.Instance.GetGeneratedGoodiesCount();
                    int maxGoodieCount = SCUserDetailsManager.Instance.GetMaxLimitOfGoodies(true);
                    if (currentGoodieCount > maxGoodieCount)
                    {
                        currentGoodieCount = maxGoodieCount;
                        SCUserDetailsManager.Instance.SetGoodiesCount(maxGoodieCount);
                    }
                    topMenu.SetTotalCollectedGoodies(SCUserDetailsManager.Instance.GetGeneratedGoodiesCount());
                }
            }
        }

        /// <summary>
        /// Shows the perk font material when perks apply and the perk value is above zero. For the
        /// free service perk, it also requires that today's free uses are not used up. Otherwise
        /// the default material is used and the outline is turned back on.
        /// </summary>
        public void ApplyPILBenefitTextMaterialTo(UnityEngine.UI.Text textComponent, TelraRaBenifitType benefitType, string defaultMaterial, bool shouldDisableOutline = false)
        {
            UnityEngine.UI.Outline textCompoenentOutline = textComponent.gameObject.GetComponent<UnityEngine.UI.Outline>(); 
            bool isJoeBenefitExhausted = false;

            if(benefitType == TelraRaBenifitType.eFreeJoeServicesForDay)
            {
                // The free service perk counts as used up once the used count reaches the daily
                // allowance.
                isJoeBenefitExhausted = SCUserDetailsManager.Instance.GetPILJoeFreeServiceCount() >= Instance().GetBenifitValueForBenifitType(TelraRaBenifitType.eFreeJoeServicesForDay);
            }
            
            if (IsActive()
                && Instance().GetBenifitValueForBenifitType(benefitType) > 0
                && !isJoeBenefitExhausted)
            {
                textComponent.SetTextMaterial(SCDefaults.SC_UI_PIL_FONT_MATERIAL);
                if(shouldDisableOutline && textCompoenentOutline != null)
                {
                    textCompoenentOutline.enabled = false;
                }
            }
            else
            {
                textComponent.SetTextMaterial(defaultMaterial);
                if (textCompoenentOutline != null
                    && textCompoenentOutline != null 
                    && !textCompoenentOutline.enabled)
                {
                    textCompoenentOutline.enabled = true;
                }
            }
        }

        public void UpdateHUDBoosterPackPanel()
        {
            // The booster panel is not changed while a friend's scene is being viewed.
            if (SCUserSceneManager.Instance().GetCurrentUserScene() != SCUserSceneTag.eSCUserSceneFriend)
            {
                UserInterfaceScene userInterfaceScene = SceneHandler.Instance().mUserInterfaceScene;
                if (SCUserDetailsManager.Instance.GetMysteryBoosterPackInfo().IsPILBenefitAddedToBooster()
                    && SCUserDetailsManager.Instance.GetMysteryBoosterPackInfo().IsActive()
                    && SCUserSceneManager.Instance().GetCurrentUserScene() != SCUserSceneTag.eSCUserSceneFriend
                    && userInterfaceScene != null)
                {
                    ApplyPILBenefitTextMaterialTo(userInterfaceScene.mBoosterPackPanelRef.mBoosterPackPanelTimeText, TelraRaBenifitType.eEnhancedDailyBonus, SCDefaults.SC_UI_RECIPE_NAME_FONT_MATERIAL);
                }
            }
        }

        /// <summary>
        /// While a trial is running, the store is checked only in its last hour. After the trial,
        /// it is checked only once the period has lapsed, except for a single forced check after
        /// the trial, which is consumed here.
        /// </summary>
        public bool CanCheckForSubscriptionStatus()
        {
            bool canCheckStatus = true;
            if (mIsActive)
            {
                double freeTrailDuration = GetRemainingFreeTrialDuration(mActivePackID);
                if (freeTrailDuration > 0.0f)
                {
                    canCheckStatus = freeTrailDuration < SCUtilities.SC_SECONDS_PER_HOUR;
                }
                else
                {
                    double renewalTime = GetRemainingRenewalTime();
                    canCheckStatus = renewalTime < 0.0f;

                    // This flag is cleared as soon as it is used, so the forced check happens once
                    // per stored state.
                    if (mNeedsStatusCheckOnFreeTrail)
                    {
                        canCheckStatus = true;
                        mNeedsStatusCheckOnFreeTrail = false;
                    }
                }
            }
            return canCheckStatus;
        }

        private void CheckAndShowSubscriptionStatusAlert()
        {
            string strSubscriptionStatusInfo = CLocalizationManager.Instance().GetLocalizedStringForKey("SUBSCR_ALERT_DESC");
            
            SCUtilities.ShowAlertDialogForString("SUBSCR_ALERT_TITLE", strSubscriptionStatusInfo, 241, "OK", string.Empty);
        }

        public void RefreshPurchaseRecipts()
        {        
        }
    }
}
