using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Neuron;
using UnityEngine;

namespace StarChef
{
    public class SCInappPurchaseManager
    {
        private static readonly SCInappPurchaseManager instance = new SCInappPurchaseManager();

        // Flags
        private bool mIsPurchasing;
        private bool mIsProductInfoFetching;
        private bool mIsProductInfoFetched;
        private int mIAPPackType;

        // Refresh related stuff...
        private object mRefreshTarget;
        private CSelector mRefreshSelector;
        private bool mShownAlert;
        private bool mIsRestoringPurchase;

        private int mCollectionType;
        private int mCollectCashCount;
        private int mCollectCoinCount;
        private int mCollectGoodyCount;
        private bool mFirstInApp;

        // Scene Delegate
        private Dictionary<SCInappPurchaseManagerDelegate, bool> mDelegateList;

        // Purchase Log
        private Dictionary<int, List<string>> mPurchaseLogs;
        private int mCurrentLogIndex;
        private const int kMaxLogCount = 3;

        private SCInappPurchaseManager()
        {
            // Initialize the flags
            mIsPurchasing = false;
            mShownAlert = false;
            mIsProductInfoFetching = false;
            mIsProductInfoFetched = false;
            mFirstInApp = false;
            mIsRestoringPurchase = false;

            mRefreshTarget = null;
            mRefreshSelector = null;

            mCollectionType = 0;
            mCollectCashCount = 0;
            mCollectCoinCount = 0;
            mCollectGoodyCount = 0;

            // Initialize the purchase log
            mPurchaseLogs = new Dictionary<int, List<string>>();
            mCurrentLogIndex = 0;

            // Initialize the scene delegate list
            mDelegateList = new Dictionary<SCInappPurchaseManagerDelegate, bool>();
        }

        public static SCInappPurchaseManager Instance
        {
            get { return instance; }
        }

        public bool IsPurchasing()
        {
            return mIsPurchasing;
        }

        public bool IsProductInfoFetching()
        {
            return mIsProductInfoFetching;
        }

        public bool IsProductInfoFetched()
        {
            return mIsProductInfoFetched;
        }

        public bool IsRestoringPurchase()
        {
            return mIsRestoringPurchase;
        }

        // IAP Callback methods
        private void ProductsFetchStarted()
        {
        }

        private void ProductsFetchCompleted()
        {
        }

        private void ProductsFetchFailed()
        {
        }

        private void TransactionSuccessful()
        {
        }

        private void TransactionFailed()
        {
        }

        private void TransactionRemoved()
        {
        }
        ~SCInappPurchaseManager()
        {
            mRefreshTarget = null;
            mRefreshSelector = null;

            mCurrentLogIndex = 0;
            mPurchaseLogs.Clear();

            mDelegateList.Clear();
        }

        // Load/Save
        public void LoadPurchseLog(Dictionary<string, object> inJsonObject)
        {
            mPurchaseLogs = new Dictionary<int, List<string>>();

            if (inJsonObject.ContainsKey("inap_logs"))
            {
                List<object> lProjectDictList = inJsonObject["inap_logs"] as List<object>;
                for (int i = 0; i < lProjectDictList.Count; i++)
                {
                    Dictionary<string, object> lProjectDict = lProjectDictList[i] as Dictionary<string, object>;
                    if (lProjectDict != null)
                    {
                        int lIndex = 0;
                        List<string> lLogList = new List<string>();

                        if (lProjectDict.ContainsKey("indx"))
                        {
                            lIndex = Convert.ToInt32(lProjectDict["indx"]);
                        }

                        if (lProjectDict.ContainsKey("p_log"))
                        {
                            List<object> lLogObjList = lProjectDict["p_log"] as List<object>;
                            for (int j = 0; j < lLogObjList.Count; j++)
                            {
                                lLogList.Add(Convert.ToString(lLogObjList[j]));
                            }
                        }

                        if (!mPurchaseLogs.ContainsKey(lIndex))
                        {
                            mPurchaseLogs.Add(lIndex, lLogList);
                        }
                        else
                        {
                            mPurchaseLogs[lIndex].AddRange(lLogList);
                        }
                    }
                }
            }
        }

        public void SavePurchaseLog(Dictionary<string, object> inWriter)
        {
            if (mPurchaseLogs.Count > 0)
            {
                List<Dictionary<string, object>> lIAPLogList = new List<Dictionary<string, object>>();

                foreach (KeyValuePair<int, List<string>> pair in mPurchaseLogs)
                {
                    Dictionary<string, object> lLogDict = new Dictionary<string, object>();
                    lLogDict.Add("indx", pair.Key);

                    if (pair.Value.Count > 0)
                    {
                        List<string> lLogList = new List<string>(pair.Value.Count);
                        foreach (string lString in pair.Value)
                        {
                            lLogList.Add(lString);
                        }
                        lLogDict.Add("p_log", lLogList.ToArray());
                    }

                    // Add to dictionary
                    lIAPLogList.Add(lLogDict);
                }

                // Add to writer
                inWriter.Add("inap_logs", lIAPLogList.ToArray());
            }
        }

        // Delegates handler
        public void SetSceneDelegate(SCInappPurchaseManagerDelegate inDelegate)
        {
            if (inDelegate != null)
            {
                if (!mDelegateList.ContainsKey(inDelegate))
                {
                    mDelegateList.Add(inDelegate, true);
                }
                else
                {
                    mDelegateList[inDelegate] = true;
                }
            }
        }

        public void RemoveSceneDelegate(SCInappPurchaseManagerDelegate inDelegate)
        {
            if (mDelegateList.ContainsKey(inDelegate))
            {
                mDelegateList[inDelegate] = false;
            }
        }

        private void RemoveInvalidDelegate()
        {
        }

        public void SetRefreshTargetWithSelector(object inTarget, CSelector inSele)
        {
            mRefreshTarget = inTarget;
            mRefreshSelector = inSele;
        }

        // Products Fetching
        // This is used before purchase, fetches all the product information from the App Store upfront
        public void FetchAllInappPurchaseProducts()
        {
            IAPInterface.SharedInstance().FetchAllInappPurchaseProducts();
            mIsProductInfoFetching = true;
            mIsProductInfoFetched = false;
        }

        //called every time we need to fetch the product info for specific packID
        public void FetchInappPurchaseProduct(string inPackId)
        {
            string completePackId = inPackId;
            if (!completePackId.Contains(SCUtilities.GetBundleIdentifier()))
            {
                completePackId = SCUtilities.GetBundleIdentifier() + "." + inPackId;
            }

            IAPInterface.SharedInstance().FetchAdditionalIAPProduct(completePackId, () => { ProductsFetchDidComplete(null); });
        }

        public void FetchInappPurchaseSubscriptionProducts(List<string> inPackIdList, Action onFetchDidComplete = null)
        {
            if (inPackIdList != null && inPackIdList.Count > 0)
            {
                List<string> completePackIdList = new List<string>();
                for (int i = 0; i < inPackIdList.Count; i++)
                {
                    string completePackId = inPackIdList[i];
                    if (!completePackId.Contains(SCUtilities.GetBundleIdentifier()))
                    {
                        completePackId = SCUtilities.GetBundleIdentifier() + "." + inPackIdList[i];
                    }
                    completePackIdList.Add(completePackId);
                }

                IAPInterface.SharedInstance().FetchAdditionalSubscriptionIAPProducts(completePackIdList, ()=>
                    {
                        if(onFetchDidComplete != null)
                        {
                            onFetchDidComplete();
                        }
                    });
            }
        }

        public void RestoreAllInappPurchasedProducts()
        {
            if (IAPInterface.SharedInstance().IsInitialized())
            {
                IAPInterface.SharedInstance().RestorePurchasedProducts((result) =>
                {
                    if (result)
                    {
                        mIsRestoringPurchase = true;
                    }
                });
            }
        }

        public string GetCompletePackId(string inPackId)
        {
            string completePackId = inPackId;

            if (!inPackId.Contains(SCUtilities.GetBundleIdentifier()))
            {
                completePackId = SCUtilities.GetBundleIdentifier() + "." + inPackId;
            }

            return completePackId;
        }

        public string GetPackId(string inCompletePackId)
        {
            string packId = string.Empty;
            string bundleId = SCUtilities.GetBundleIdentifier();
            if (inCompletePackId.IndexOf(bundleId) != -1)
            {
                packId = inCompletePackId.Substring(bundleId.Length + 1);
            }
            return packId;
        }

        public List<string> GetAllProductIds()
        {
            List<string> lProductIDs = new List<string>();

            List<string> lCashPackIds = SCCashStoreConfigManager.Instance.GetAvailablePackIds();
            List<string> lCoinPackIds = SCCoinStoreConfigManager.Instance.GetAvailablePackIds();
            List<string> lInAppOfferPackIds = SCInAppOfferConfigManager.Instance.GetAvailablePackIds();

            // Store packs: cash, coins and offers, in that order
            List<List<string>> lStorePackIdLists = new List<List<string>> { lCashPackIds, lCoinPackIds, lInAppOfferPackIds };
            foreach (List<string> lPackIdList in lStorePackIdLists)
            {
                foreach (string lStorePackId in lPackIdList)
                {
                    string lCompletePackId = GetCompletePackId(lStorePackId);
                    if (!lProductIDs.Contains(lCompletePackId))
                    {
                        lProductIDs.Add(lCompletePackId);
                    }
                }
            }

            string lBoosterPackId = SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo().GetPackId();
            if(lBoosterPackId.Length > 0) {
                lBoosterPackId = GetCompletePackId(lBoosterPackId);
                if(!lProductIDs.Contains(lBoosterPackId)) {
                    lProductIDs.Add(lBoosterPackId);
                }
            }

            string lBoosterPackIdExt = SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo().GetPackIdExt();
            if(lBoosterPackIdExt.Length > 0) {
                lBoosterPackIdExt = GetCompletePackId(lBoosterPackIdExt);
                if(!lProductIDs.Contains(lBoosterPackIdExt)) {
                    lProductIDs.Add(lBoosterPackIdExt);
                }
            }

            string lPersonalOfferPackId = SCUserDetailsManager.Instance.GetPersonalOfferPack().GetOfferStoreID();
            if(lPersonalOfferPackId != null && lPersonalOfferPackId.Length > 0) {
                lPersonalOfferPackId = GetCompletePackId(lPersonalOfferPackId);
                if(!lProductIDs.Contains(lPersonalOfferPackId)) {
                    lProductIDs.Add(lPersonalOfferPackId);
                }
            }

            return lProductIDs;
        }

        public List<string> GetAllSubscriptionProductIds()
        {
            List<string> lProductIDs = new List<string>();

            ReadOnlyCollection<SCTelraRaInfo> lTelraRaInfoList = SCTelraRaConfigManager.Instance().GetTelraRaInfoList();

            if (lTelraRaInfoList != null)
            {
                for(int i = 0; i < lTelraRaInfoList.Count; i++)
                {
                    //PackId
                    string lPackId = GetCompletePackId(lTelraRaInfoList[i].GetPackId());
                    if(!string.IsNullOrEmpty(lPackId) && !lProductIDs.Contains(lPackId))
                    {
                        lProductIDs.Add(lPackId);
                    }

                    //OfferPackId
                    string lOfferPackId = GetCompletePackId(lTelraRaInfoList[i].GetOfferPackId());
                    if (!string.IsNullOrEmpty(lOfferPackId) && !lProductIDs.Contains(lOfferPackId))
                    {
                        lProductIDs.Add(lOfferPackId);
                    }
                }
            }

            return lProductIDs;
        }

        public bool IsAllProductIdFetched()
        {
            return IAPInterface.SharedInstance().isProductPriceListFetched();
        }

        public bool IsProductFetchedWithId(string inProductId)
        {
            return IAPInterface.SharedInstance().IsProductFetchedWithId(GetCompletePackId(inProductId));
        }

        public string GetProductCostString(string inProductId)
        {
            string lCostString = IAPInterface.SharedInstance().GetPriceForProductInProductList(GetCompletePackId(inProductId));

            return lCostString;
        }

        public string GetProductOriginalCostString(string inProductId, double inDiscount)
        {
            string lCostString = Instance.GetProductCostString(GetCompletePackId(inProductId));

            return lCostString;
        }

        public string GetProductPackName(string inProductId)
        {
            string lPackName = IAPInterface.SharedInstance().GetProductPackName(GetCompletePackId(inProductId));

            return lPackName;
        }

        public void BuyProductWithId(string inProductId, int inIAPPackType)
        {
            // Reset is purchasing flag
            mIsRestoringPurchase = false;
            mIsPurchasing = true;
            mShownAlert = false;
            mIAPPackType = inIAPPackType;

            // Block main scene
            SCUtilities.mDelayedBackSwitch = true;

            // Set the type to user details scene: this will be used in ui scene
            SCUserDetailsManager.Instance.SetCurrIAPPackType(inIAPPackType);

            IAPInterface.SharedInstance().PurchaseProduct(GetCompletePackId(inProductId), 1, new Action<bool, string, string>(TransactionDidFinishUpdate));

        // Save start log
        SetupCurrentLog();
        mPurchaseLogs[mCurrentLogIndex].Add("BuyProduct");
        mPurchaseLogs[mCurrentLogIndex].Add(inProductId);
    }

        private void BuyPack(object inData, string inTransactionId)
        {
            // Get the product Id
            string lProductId = (string)inData;
            lProductId = GetPackId(lProductId);

            bool isFirstInAppPurchase = false;

            //logging first in app events
            if(mIsPurchasing)
            {
                if(!SCUserDetailsManager.Instance.HasMadeInApp())
                {
                    isFirstInAppPurchase = true;
                    SCEventManager.Instance.SendFirstPurchaseEvent();
                }
            }

            mPurchaseLogs[mCurrentLogIndex].Add("BuyPackStart");
            bool isFirstPurchase = !SCUserDetailsManager.Instance.HasMadeInApp();
            mFirstInApp = isFirstPurchase;
            if (mIsPurchasing)
            {
                // register the fact that user IAP'ed so that we dont give bad welcome message on restart
                SCUserDetailsManager.Instance.SetHasMadeInApp(true);
            }

            switch (mIAPPackType)
            {
                case (int)SCIAPPackType.eSCIAPPackTypePersonal:
                    {
                        // Buy Personal Offer
                        SCUserOfferStore lPersonalOffer = SCUserDetailsManager.Instance.GetPersonalOfferPack();
                        if (lPersonalOffer != null)
                        {
                            // Extract the offer PackID
                            string lOfferPackID = lProductId.Substring(lProductId.LastIndexOf("_") + 1);
                            int lOfferPackNo = Convert.ToInt32(lOfferPackID);
                            mPurchaseLogs[mCurrentLogIndex].Add("isPersonalPack");

                            //Logging Individual IAP events
                            int pSource = 5; // 5 for Personal offers
                            SCEventManager.Instance.SendIndividualInAppEvents(pSource, lOfferPackNo,SCUserDetailsManager.Instance.GetCashCount(),0);

                            uint lCoins = lPersonalOffer.GetOfferCoinsCount();
                            uint lCash = lPersonalOffer.GetOfferCashCount();
                            uint lGoodies = lPersonalOffer.GetOfferGoodiesCount();

                            // Add the extra VIP money back
                            if (SCVIPManager.Instance.IsBenefitAvailable(SCVIPBenefit.eIAPExtra))
                            {
                                int lBenefitValue = SCVIPManager.Instance.GetCurrentVIPBenefit(SCVIPBenefit.eIAPExtra);
                                if (lBenefitValue > 0)
                                {
                                    SCVIPManager.Instance.SetMoneyBackCash(SCVIPManager.Instance.GetMoneyBackValue(lBenefitValue, (int)lCash));
                                    SCVIPManager.Instance.SetMoneyBackCoins(SCVIPManager.Instance.GetMoneyBackValue(lBenefitValue, (int)lCoins));
                                    SCVIPManager.Instance.SetMoneyBackGoodies(SCVIPManager.Instance.GetMoneyBackValue(lBenefitValue, (int)lGoodies));
                                }
                            }

                            string lProgressString = CLocalizationManager.Instance().GetLocalizedStringForKey("ADDING_TO_PROFILE", string.Empty);

                            if (lCash > 0 && lCoins > 0 && lGoodies > 0)
                            {
                                if (SCUserDetailsManager.Instance.GetInAppPurchasedCash() == 0)
                                {
                                    // Add only to the cache
                                    SCUserDetailsManager.Instance.AddToInAppPurchasedCash((int)lCash);
                                }

                                if (SCUserDetailsManager.Instance.GetInAppPurchasedCoins() == 0)
                                {
                                    // Add only to the cache
                                    SCUserDetailsManager.Instance.AddToInAppPurchasedCoins((int)lCoins);
                                }

                                if (SCUserDetailsManager.Instance.GetInAppPurchasedGoodies() == 0)
                                {
                                    // Add only to the cache
                                    SCUserDetailsManager.Instance.AddToInAppPurchasedGoodies((int)lGoodies);
                                }

                                lProgressString = CUtilities.CStringWithFormat(lProgressString, CUtilities.CStringWithFormat("%d Coins, %d Cash, %d Goodies", lCoins, lCash, lGoodies));
                                SCEventManager.Instance.SendCashSourcesByLevel(12, (int)lCash);   // Source type 12 - In App Purchased Cash
                                SCEventManager.Instance.SendCoinSourcesByLevelEvent(10, (int)lCoins);
                            }
                            else if (lCash > 0)
                            {
                                if (SCUserDetailsManager.Instance.GetInAppPurchasedCash() == 0)
                                {
                                    // Add only to the cache
                                    SCUserDetailsManager.Instance.AddToInAppPurchasedCash((int)lCash);
                                }

                                lProgressString = CUtilities.CStringWithFormat(lProgressString, CUtilities.CStringWithFormat("%d Cash", lCash));
                                SCEventManager.Instance.SendCashSourcesByLevel(12, (int)lCash);   // Source type 12 - In App Purchased Cash
                            }
                            else if (lCoins > 0)
                            {
                                if (SCUserDetailsManager.Instance.GetInAppPurchasedCoins() == 0)
                                {
                                    // Add only to the cache
                                    SCUserDetailsManager.Instance.AddToInAppPurchasedCoins((int)lCoins);
                                }

                                lProgressString = CUtilities.CStringWithFormat(lProgressString, CUtilities.CStringWithFormat("%d Coins", lCoins));
                                SCEventManager.Instance.SendCoinSourcesByLevelEvent(10, (int)lCoins);
                            }
                            else
                            {
                                if (SCUserDetailsManager.Instance.GetInAppPurchasedGoodies() == 0)
                                {
                                    // Add only to the cache
                                    SCUserDetailsManager.Instance.AddToInAppPurchasedGoodies((int)lGoodies);
                                }

                                lProgressString = CUtilities.CStringWithFormat(lProgressString, CUtilities.CStringWithFormat("%d Goodies", lGoodies));
                            }

                            double lOffercost = 0.0f;
                            lOffercost = lPersonalOffer.GetOfferCost();

                            string currencyCode = IAPInterface.SharedInstance().GetCurrencyCodeForProductInProductList(lProductId);
                            string lCostString1 = GetProductCostString(lProductId);
                            double Offercost = SCUtilities.GetDoubleValueFromCurrency(lCostString1);

                            if (SCGameVariablesConfigManager.Instance().IsEventIAPPriceConversionEnabled())
                            {
                                double exchange = SCInAppConfigManager.Instance.GetExchangeRate(currencyCode, SCGameVariablesConfigManager.Instance().GetEventIAPCurrencyCode());

                                if (exchange > 0)
                                {
                                    lOffercost = Offercost * exchange;
                                }
                            }

                            SCUserDetailsManager.Instance.SyncInAppPurchaseDetails(lPersonalOffer.GetOfferStoreID(), lOffercost, false);
                            lPersonalOffer.SetPurchasedTime(SCGameTimeManager.Instance().GetCurrentTime());
                            lPersonalOffer.SetPurchasing(false);

                            //Final Check for Applying VIP Points
                            //First Time IAP Bonus VIP Duration check
                            int vipDuration = SCVIPConfigManager.Instance().GetVIPDurationForIAPPrice((int)Math.Round(lPersonalOffer.GetOfferCost()));
                            if (isFirstInAppPurchase)
                            {
                                vipDuration += SCGameVariablesConfigManager.Instance().GetFirstIAPVIPDuration();
                            }
                            SCVIPManager.Instance.AddVIPInfos(SCVIPConfigManager.Instance().GetVIPPointsForIAPPrice((int)Math.Round(lPersonalOffer.GetOfferCost())),
                                                            vipDuration);

                            SCUserStateManager.Instance.SaveUserStateForPlayer(false, false);

                            // Show the alert dialog for IAP done
                            SCUserInterfaceScene lUserInterfaceScene = (SCUserInterfaceScene)SCUserInterfaceManager.Instance().GetUserInterfaceScene();
                            lUserInterfaceScene.ShowInAppCollectDialog();
                        }
                        break;
                    }
                case (int)SCIAPPackType.eSCIAPPackTypeComboOffer:
                    {
                        mPurchaseLogs[mCurrentLogIndex].Add("isComboOfferPack");
                        SCUserOfferStore lComboOffer = SCUserDetailsManager.Instance.GetComboOfferPack();
                        string lOfferPackID = lComboOffer.GetOfferStoreID();
                        uint lCoins = lComboOffer.GetOfferCoinsCount();
                        uint lCash = lComboOffer.GetOfferCashCount();
                        uint lGoodies = lComboOffer.GetOfferGoodiesCount();

                        // Add the extra VIP money back
                        if (SCVIPManager.Instance.IsBenefitAvailable(SCVIPBenefit.eIAPExtra))
                        {
                            int lBenefitValue = SCVIPManager.Instance.GetCurrentVIPBenefit(SCVIPBenefit.eIAPExtra);
                            if (lBenefitValue > 0)
                            {
                                SCVIPManager.Instance.SetMoneyBackCash(SCVIPManager.Instance.GetMoneyBackValue(lBenefitValue, (int)lCash));
                                SCVIPManager.Instance.SetMoneyBackCoins(SCVIPManager.Instance.GetMoneyBackValue(lBenefitValue, (int)lCoins));
                                SCVIPManager.Instance.SetMoneyBackGoodies(SCVIPManager.Instance.GetMoneyBackValue(lBenefitValue, (int)lGoodies));
                            }
                        }

                        string lProgressString = CLocalizationManager.Instance().GetLocalizedStringForKey("ADDING_TO_PROFILE", string.Empty);

                        int lCashWeight = (lCash > 0) ? 1 : 0;
                        int lCoinWeight = (lCoins > 0) ? 1 : 0;
                        int lGoodyWeight = (lGoodies > 0) ? 1 : 0;

                        if ((lCashWeight + lCoinWeight + lGoodyWeight) > 1)
                        {
                            SCEventManager.Instance.SetIAPPackCustomDimension("Offer_Combo_Packs");
                        }

                        if (lCash > 0)
                        {
                            // Add only to the cache
                            SCUserDetailsManager.Instance.AddToInAppPurchasedCash((int)lCash);
                            lProgressString = CUtilities.CStringWithFormat(lProgressString, CUtilities.CStringWithFormat("%d Cash", lCash));
                            SCEventManager.Instance.SendCashSourcesByLevel(12, (int)lCash);   // Source type 12 - In App Purchased Cash
                            mCollectionType = 1;
                            mCollectCashCount = (int)lCash;

                            mPurchaseLogs[mCurrentLogIndex].Add(CUtilities.CStringWithFormat("TotalCash: %d", SCUserDetailsManager.Instance.GetCashCount()));
                            mPurchaseLogs[mCurrentLogIndex].Add(CUtilities.CStringWithFormat("Cash: %d", lCash));
                        }

                        if (lCoins > 0)
                        {
                            // Add only to the cache
                            SCUserDetailsManager.Instance.AddToInAppPurchasedCoins((int)lCoins);
                            lProgressString = CUtilities.CStringWithFormat(lProgressString, CUtilities.CStringWithFormat("%d Coins", lCoins));
                            SCEventManager.Instance.SendCoinSourcesByLevelEvent(10, (int)lCoins);
                            mCollectionType = 2;
                            mCollectCoinCount = (int)lCoins;

                            mPurchaseLogs[mCurrentLogIndex].Add(CUtilities.CStringWithFormat("TotalCoins: %d", SCUserDetailsManager.Instance.GetCoinsCount()));
                            mPurchaseLogs[mCurrentLogIndex].Add(CUtilities.CStringWithFormat("Coins: %d", lCoins));
                        }

                        if (lGoodies > 0)
                        {
                            // Add only to the cache
                            SCUserDetailsManager.Instance.AddToInAppPurchasedGoodies((int)lGoodies);
                            lProgressString = CUtilities.CStringWithFormat(lProgressString, CUtilities.CStringWithFormat("%d Goodies", lGoodies));
                            mCollectionType = 3;
                            mCollectGoodyCount = (int)lGoodies;

                            mPurchaseLogs[mCurrentLogIndex].Add(CUtilities.CStringWithFormat("TotalGoodies: %d", SCUserDetailsManager.Instance.GetGoodiesCount()));
                            mPurchaseLogs[mCurrentLogIndex].Add(CUtilities.CStringWithFormat("Goodies: %d", lGoodies));
                        }

                        lComboOffer.SetPurchasedTime(SCGameTimeManager.Instance().GetCurrentTime());
                        lComboOffer.SetPurchasing(false);

                        SCUserInterfaceScene lUserInterfaceScene = (SCUserInterfaceScene)SCUserInterfaceManager.Instance().GetUserInterfaceScene();

                        double iapCost = 0.0f;
                        string productName = IAPInterface.SharedInstance().GetProductPackName(lProductId);
                        iapCost = lComboOffer.GetOfferCost();

                        string currencyCode = IAPInterface.SharedInstance().GetCurrencyCodeForProductInProductList(lProductId);
                        string lCostString1 = GetProductCostString(lProductId);
                        double Offercost = SCUtilities.GetDoubleValueFromCurrency(lCostString1);

                        if (SCGameVariablesConfigManager.Instance().IsEventIAPPriceConversionEnabled())
                        {
                            double exchange = SCInAppConfigManager.Instance.GetExchangeRate(currencyCode, SCGameVariablesConfigManager.Instance().GetEventIAPCurrencyCode());

                            if (exchange > 0)
                            {
                                iapCost = Offercost * exchange;
                            }
                        }

                        // Sends IAP data to Singular
                        SCEventManager.Instance.SendInAppEvents(productName, lComboOffer.GetOfferBoxName(), 1, lComboOffer.GetOfferCashCount(), iapCost, Offercost, currencyCode, true, GetCompletePackId(lComboOffer.GetOfferStoreID()), 2, isFirstPurchase);

                        SCEventManager.Instance.SendOfferPackPurchasedEvent(productName);

                        if (SCGameVariablesConfigManager.Instance().IsSetTarEventsEnabled() && lComboOffer.GetOfferSource() == (uint)SCOfferStoreSource.eFTUE)
                        {
                            int lSegTarFTUEId = lComboOffer.GetOfferSourceId();
                            if (lSegTarFTUEId > 0)
                            {
                                SegTar.SegTarEventsManager.Instance.SegtarConverted(lSegTarFTUEId);
                            }
                        }

                        SCUserDetailsManager.Instance.SyncInAppPurchaseDetails(lComboOffer.GetOfferStoreID(), iapCost, false);

                        SCInAppOfferConfigManager.Instance.PostOfferInfoToServerOfId(lOfferPackID, 1);

                        //Final Check for Applying VIP Points
                        //First Time IAP Bonus VIP Duration check
                        int vipDuration = SCVIPConfigManager.Instance().GetVIPDurationForIAPPrice((int)Math.Round(lComboOffer.GetOfferCost()));
                        if (isFirstInAppPurchase)
                        {
                            vipDuration += SCGameVariablesConfigManager.Instance().GetFirstIAPVIPDuration();
                        }
                        SCVIPManager.Instance.AddVIPInfos(SCVIPConfigManager.Instance().GetVIPPointsForIAPPrice((int)Math.Round(lComboOffer.GetOfferCost())),
                                                            vipDuration);

                        SCUserStateManager.Instance.SaveUserStateForPlayer(false, false);

                        // Show the alert dialog for IAP done
                        lUserInterfaceScene.ShowInAppCollectDialog();
                        break;
                    }
                case (int)SCIAPPackType.eSCIAPPackTypeGeneralOff:
                    {
                        mPurchaseLogs[mCurrentLogIndex].Add("isGeneralOffer");
                        SCOfferStore lOfferPack = SCInAppOfferConfigManager.Instance.GetOfferStoreDetailsForID(lProductId);
                        if (lOfferPack == null)
                        {
                            lOfferPack = SCUserDetailsManager.Instance.GetInAppOfferInfo();
                        }

                        string lOfferPackID = lOfferPack.GetOfferStoreID();
                        double lOfferCost = lOfferPack.GetOfferCost();
                        double Offercost = 0.0f;
                        string currencyCode = string.Empty;

                        string productName = IAPInterface.SharedInstance().GetProductPackName(lProductId);
                        lOfferCost = lOfferPack.GetOfferCost();
                        currencyCode = IAPInterface.SharedInstance().GetCurrencyCodeForProductInProductList(lProductId);
                        string lCostString1 = GetProductCostString(lProductId);
                        Offercost = SCUtilities.GetDoubleValueFromCurrency(lCostString1);

                        if (SCGameVariablesConfigManager.Instance().IsEventIAPPriceConversionEnabled())
                        {
                            double exchange = SCInAppConfigManager.Instance.GetExchangeRate(currencyCode, SCGameVariablesConfigManager.Instance().GetEventIAPCurrencyCode());

                            if (exchange > 0)
                            {
                                lOfferCost = Offercost * exchange;
                            }
                        }

                        // Sends IAP data to Singular
                        SCEventManager.Instance.SendInAppEvents(productName, lOfferPack.GetOfferBoxName(), 1, lOfferPack.GetOfferCashCount(), lOfferCost, Offercost, currencyCode, true, GetCompletePackId(lOfferPack.GetOfferStoreID()), 2, isFirstPurchase);

                        SCEventManager.Instance.SendOfferPackPurchasedEvent(productName);

                        if (SCGameVariablesConfigManager.Instance().IsSetTarEventsEnabled() && lOfferPack.GetOfferSource() == (uint)SCOfferStoreSource.eFTUE)
                        {
                            int lSegTarFTUEId = lOfferPack.GetOfferSourceId();
                            if (lSegTarFTUEId > 0)
                            {
                                SegTar.SegTarEventsManager.Instance.SegtarConverted(lSegTarFTUEId);
                            }
                        }

                        uint lCash = lOfferPack.GetOfferCashCount();
                        uint lCoins = lOfferPack.GetOfferCoinsCount();
                        uint lGoodies = lOfferPack.GetOfferGoodiesCount();

                        // Add the extra VIP money back
                        if (SCVIPManager.Instance.IsBenefitAvailable(SCVIPBenefit.eIAPExtra))
                        {
                            int lBenefitValue = SCVIPManager.Instance.GetCurrentVIPBenefit(SCVIPBenefit.eIAPExtra);
                            if (lBenefitValue > 0)
                            {
                                SCVIPManager.Instance.SetMoneyBackCash(SCVIPManager.Instance.GetMoneyBackValue(lBenefitValue, (int)lCash));
                                SCVIPManager.Instance.SetMoneyBackCoins(SCVIPManager.Instance.GetMoneyBackValue(lBenefitValue, (int)lCoins));
                                SCVIPManager.Instance.SetMoneyBackGoodies(SCVIPManager.Instance.GetMoneyBackValue(lBenefitValue, (int)lGoodies));
                            }
                        }

                        string lProgressString = CLocalizationManager.Instance().GetLocalizedStringForKey("ADDING_TO_PROFILE", string.Empty);

                        int lCashWeight = (lCash > 0) ? 1 : 0;
                        int lCoinWeight = (lCoins > 0) ? 1 : 0;
                        int lGoodyWeight = (lGoodies > 0) ? 1 : 0;

                        if ((lCashWeight + lCoinWeight + lGoodyWeight) > 1)
                        {
                            SCEventManager.Instance.SetIAPPackCustomDimension("Offer_Combo_Packs");
                        }
                        else if (lCash > 0)
                        {
                            SCEventManager.Instance.SetIAPPackCustomDimension("Offer_Cash_Packs");
                        }
                        else if (lCoins > 0)
                        {
                            SCEventManager.Instance.SetIAPPackCustomDimension("Offer_Coin_Packs");
                        }
                        else if (lGoodies > 0)
                        {
                            SCEventManager.Instance.SetIAPPackCustomDimension("Offer_Goodies_Packs");
                        }

                        if (lCash > 0)
                        {
                            if (SCUserDetailsManager.Instance.GetInAppPurchasedCash() == 0)
                            {
                                // Add only to the cache
                                SCUserDetailsManager.Instance.AddToInAppPurchasedCash((int)lCash);
                            }
                            lProgressString = CUtilities.CStringWithFormat(lProgressString, CUtilities.CStringWithFormat("%d Cash", lCash));
                            SCEventManager.Instance.SendCashSourcesByLevel(12, (int)lCash);   // Source type 12 - In App Purchased Cash
                            mCollectionType = 1;
                            mPurchaseLogs[mCurrentLogIndex].Add(CUtilities.CStringWithFormat("TotalCash: %d", SCUserDetailsManager.Instance.GetCashCount()));
                            mPurchaseLogs[mCurrentLogIndex].Add(CUtilities.CStringWithFormat("Cash: %d", lCash));
                        }

                        if (lCoins > 0)
                        {
                            if (SCUserDetailsManager.Instance.GetInAppPurchasedCoins() == 0)
                            {
                                // Add only to the cache
                                SCUserDetailsManager.Instance.AddToInAppPurchasedCoins((int)lCoins);
                            }
                            lProgressString = CUtilities.CStringWithFormat(lProgressString, CUtilities.CStringWithFormat("%d Coins", lCoins));
                            SCEventManager.Instance.SendCoinSourcesByLevelEvent(10, (int)lCoins);
                            mCollectionType = 2;

                            mPurchaseLogs[mCurrentLogIndex].Add(CUtilities.CStringWithFormat("TotalCoins: %d", SCUserDetailsManager.Instance.GetCoinsCount()));
                            mPurchaseLogs[mCurrentLogIndex].Add(CUtilities.CStringWithFormat("Coins: %d", lCoins));
                        }

                        if (lGoodies > 0)
                        {
                            if (SCUserDetailsManager.Instance.GetInAppPurchasedGoodies() == 0)
                            {
                                // Add only to the cache
                                SCUserDetailsManager.Instance.AddToInAppPurchasedGoodies((int)lGoodies);
                            }
                            lProgressString = CUtilities.CStringWithFormat(lProgressString, CUtilities.CStringWithFormat("%d Goodies", lGoodies));
                            mCollectionType = 3;

                            mPurchaseLogs[mCurrentLogIndex].Add(CUtilities.CStringWithFormat("TotalGoodies: %d", SCUserDetailsManager.Instance.GetGoodiesCount()));
                            mPurchaseLogs[mCurrentLogIndex].Add(CUtilities.CStringWithFormat("Goodies: %d", lGoodies));
                        }

                        SCUserDetailsManager.Instance.AddCompletedOfferPackWithId(lOfferPackID);
                        SCUserDetailsManager.Instance.RemoveOfferPackStartTimeWithId(lOfferPackID);

                        SCUserDetailsManager.Instance.RemoveInAppOfferInfo();
                        SCInAppOfferConfigManager.Instance.PostOfferInfoToServerOfId(lOfferPackID, 1);

                        SCUserInterfaceScene lUserInterfaceScene = (SCUserInterfaceScene)SCUserInterfaceManager.Instance().GetUserInterfaceScene();
                        lUserInterfaceScene.HideOfferPackControl();

                        SCUserDetailsManager.Instance.SyncInAppPurchaseDetails(lOfferPack.GetOfferStoreID(), lOfferCost, true);

                        //Final Check for Applying VIP Points
                        //First Time IAP Bonus VIP Duration check
                        int vipDuration = SCVIPConfigManager.Instance().GetVIPDurationForIAPPrice((int)Math.Round(lOfferPack.GetOfferCost()));
                        if (isFirstInAppPurchase)
                        {
                            vipDuration += SCGameVariablesConfigManager.Instance().GetFirstIAPVIPDuration();
                        }
                        SCVIPManager.Instance.AddVIPInfos(SCVIPConfigManager.Instance().GetVIPPointsForIAPPrice((int)Math.Round(lOfferPack.GetOfferCost())),
                                                            vipDuration);

                        SCUserStateManager.Instance.SaveUserStateForPlayer(false, false);

                        // Show the alert dialog for IAP done
                        SCUserInterfaceScene lUserInterface = (SCUserInterfaceScene)SCUserInterfaceManager.Instance().GetUserInterfaceScene();
                        lUserInterface.ShowInAppCollectDialog();
                        break;
                    }
                case (int)SCIAPPackType.eSCIAPPackTypeOffer:
                    {
                        mPurchaseLogs[mCurrentLogIndex].Add("isStarter");

                        SCOfferStore lOfferPack = SCInAppOfferConfigManager.Instance.GetOfferStoreDetailsForID(lProductId);
                        if (lOfferPack == null)
                        {
                            lOfferPack = SCUserDetailsManager.Instance.GetInAppOfferInfo();
                        }

                        double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
                        double offerStartTime = SCUserDetailsManager.Instance.GetOfferStartTimeWithId(lProductId);
                        double timeSpent = currentTime - offerStartTime;

                        double lOfferCost = lOfferPack.GetOfferCost();
                        SCEventManager.Instance.SetIAPPackCustomDimension("Starter_Packs");

                        double Offercost = 0.0f;
                        string currencyCode = string.Empty;

                        string productName = IAPInterface.SharedInstance().GetProductPackName(lProductId);
                        lOfferCost = lOfferPack.GetOfferCost();

                        currencyCode = IAPInterface.SharedInstance().GetCurrencyCodeForProductInProductList(lProductId);
                        string lCostString1 = GetProductCostString(lProductId);
                        Offercost = SCUtilities.GetDoubleValueFromCurrency(lCostString1);

                        if (SCGameVariablesConfigManager.Instance().IsEventIAPPriceConversionEnabled())
                        {
                            double exchange = SCInAppConfigManager.Instance.GetExchangeRate(currencyCode, SCGameVariablesConfigManager.Instance().GetEventIAPCurrencyCode());

                            if (exchange > 0)
                            {
                                lOfferCost = Offercost * exchange;
                            }
                        }

                        // Sends IAP data to Singular
                        SCEventManager.Instance.SendInAppEvents(productName, lOfferPack.GetOfferBoxName(), 1, lOfferPack.GetOfferCashCount(), lOfferCost, Offercost, currencyCode, true, GetCompletePackId(lOfferPack.GetOfferStoreID()), 1, isFirstPurchase);

                        SCEventManager.Instance.SendStarterPackPurchaseEvents(lProductId, timeSpent, true);

                        if (SCGameVariablesConfigManager.Instance().IsSetTarEventsEnabled() && lOfferPack.GetOfferSource() == (uint)SCOfferStoreSource.eFTUE)
                        {
                            int lSegTarFTUEId = lOfferPack.GetOfferSourceId();
                            if (lSegTarFTUEId > 0)
                            {
                                SegTar.SegTarEventsManager.Instance.SegtarConverted(lSegTarFTUEId);
                            }
                        }

                        uint lCash = lOfferPack.GetOfferCashCount();
                        uint lCoins = lOfferPack.GetOfferCoinsCount();
                        uint lGoodies = lOfferPack.GetOfferGoodiesCount();

                        // Add the extra VIP money back
                        if (SCVIPManager.Instance.IsBenefitAvailable(SCVIPBenefit.eIAPExtra))
                        {
                            int lBenefitValue = SCVIPManager.Instance.GetCurrentVIPBenefit(SCVIPBenefit.eIAPExtra);
                            if (lBenefitValue > 0)
                            {

                                SCVIPManager.Instance.SetMoneyBackCash(SCVIPManager.Instance.GetMoneyBackValue(lBenefitValue, (int)lCash));
                                SCVIPManager.Instance.SetMoneyBackCoins(SCVIPManager.Instance.GetMoneyBackValue(lBenefitValue, (int)lCoins));
                                SCVIPManager.Instance.SetMoneyBackGoodies(SCVIPManager.Instance.GetMoneyBackValue(lBenefitValue, (int)lGoodies));
                            }
                        }
                        // Give the user the starter pack
                        if (SCUserDetailsManager.Instance.GetInAppPurchasedCash() == 0)
                        {
                            SCUserDetailsManager.Instance.AddToInAppPurchasedCash((int)lCash);
                        }

                        if (SCUserDetailsManager.Instance.GetInAppPurchasedCoins() == 0)
                        {
                            SCUserDetailsManager.Instance.AddToInAppPurchasedCoins((int)lCoins);
                        }

                        if (SCUserDetailsManager.Instance.GetInAppPurchasedGoodies() == 0)
                        {
                            SCUserDetailsManager.Instance.AddToInAppPurchasedGoodies((int)lGoodies);
                        }

                        mCollectionType = 4;
                        mCollectCashCount = (int)lCash;
                        mCollectCoinCount = (int)lCoins;
                        mCollectGoodyCount = (int)lGoodies;

                        // Logging
                        if (lCash > 0)
                        {
                            SCEventManager.Instance.SendCashSourcesByLevel(12, (int)lCash);   // Source type 12 - IAP
                        }
                        if (lCoins > 0)
                        {
                            SCEventManager.Instance.SendCoinSourcesByLevelEvent(10, (int)lCoins);
                        }

                        string lProgressString = CLocalizationManager.Instance().GetLocalizedStringForKey("ADDING_TO_PROFILE", string.Empty);
                        lProgressString = CUtilities.CStringWithFormat(lProgressString, CUtilities.CStringWithFormat("%d Coins, %d Cash, %d Goodies", lCoins, lCash, lGoodies));

                        SCUserDetailsManager.Instance.AddCompletedOfferPackWithId(lProductId);
                        SCUserDetailsManager.Instance.RemoveOfferPackStartTimeWithId(lProductId);
                        SCUserDetailsManager.Instance.RemoveInAppOfferInfo();

                        SCUserInterfaceScene lUserInterfaceScene = (SCUserInterfaceScene)SCUserInterfaceManager.Instance().GetUserInterfaceScene();
                        lUserInterfaceScene.HideOfferPackControl();

                        SCUserDetailsManager.Instance.SyncInAppPurchaseDetails(lOfferPack.GetOfferStoreID(), lOfferCost, false);

                        //Final Check for Applying VIP Points
                        //First Time IAP Bonus VIP Duration check
                        int vipDuration = SCVIPConfigManager.Instance().GetVIPDurationForIAPPrice((int)Math.Round(lOfferPack.GetOfferCost()));
                        if (isFirstInAppPurchase)
                        {
                            vipDuration += SCGameVariablesConfigManager.Instance().GetFirstIAPVIPDuration();
                        }
                        SCVIPManager.Instance.AddVIPInfos(SCVIPConfigManager.Instance().GetVIPPointsForIAPPrice((int)Math.Round(lOfferPack.GetOfferCost())),
                                                            vipDuration);

                        SCUserStateManager.Instance.SaveUserStateForPlayer(false, false);

                        // Show the alert dialog for IAP done
                        SCUserInterfaceScene lUserInterface = (SCUserInterfaceScene)SCUserInterfaceManager.Instance().GetUserInterfaceScene();
                        lUserInterface.ShowInAppCollectDialog();
                        break;
                    }
                case (int)SCIAPPackType.eSCIAPPackTypeBooster:
                    {
                        mPurchaseLogs[mCurrentLogIndex].Add("isBooster");

                        SCUserBoosterPackInfo lCurrentPackInfo = SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo();
                        double lOfferCost = lCurrentPackInfo.GetPackCost();
                        if (lCurrentPackInfo.CanExtend() && lCurrentPackInfo.HasPurchased())
                        {
                            lOfferCost = lCurrentPackInfo.GetPackCostExt();
                        }

                        SCEventManager.Instance.SetIAPPackCustomDimension("Booster_Packs");

                        string productName = string.Empty;
                        string currencyCode = string.Empty;
                        productName = IAPInterface.SharedInstance().GetProductPackName(lProductId);

                        double Offercost = 0.0f;

                        currencyCode = IAPInterface.SharedInstance().GetCurrencyCodeForProductInProductList(lProductId);
                        string lCostString1 = GetProductCostString(lProductId);
                        Offercost = SCUtilities.GetDoubleValueFromCurrency(lCostString1);

                        if (SCGameVariablesConfigManager.Instance().IsEventIAPPriceConversionEnabled())
                        {
                            double exchange = SCInAppConfigManager.Instance.GetExchangeRate(currencyCode, SCGameVariablesConfigManager.Instance().GetEventIAPCurrencyCode());

                            if (exchange > 0)
                            {
                                lOfferCost = Offercost * exchange;
                            }
                        }

                        string lName = lCurrentPackInfo.GetName();
                        if (lCurrentPackInfo.CanExtend() && lCurrentPackInfo.HasPurchased())
                        {
                            lName = lCurrentPackInfo.GetPackNameExt();
                        }

                        string lId = lCurrentPackInfo.GetPackId();
                        uint lPackLevel = 0;
                        if (lCurrentPackInfo.CanExtend() && lCurrentPackInfo.HasPurchased())
                        {
                            lId = lCurrentPackInfo.GetPackIdExt();
                            lPackLevel = 1;
                        }

                        //Sends Booster IAP data to Singular
                        SCEventManager.Instance.SendInAppEvents(productName, lName, 1, lPackLevel, lOfferCost, Offercost, currencyCode, true, GetCompletePackId(lId), 3, isFirstPurchase);


                        if (SCGameVariablesConfigManager.Instance().IsSetTarEventsEnabled() && lCurrentPackInfo.GetOfferSource() == (uint)SCOfferStoreSource.eFTUE)
                        {
                            int lSegTarFTUEId = lCurrentPackInfo.GetOfferSourceId();
                            if (lSegTarFTUEId > 0)
                            {
                                SegTar.SegTarEventsManager.Instance.SegtarConverted(lSegTarFTUEId);
                            }
                        }

                        SCOfferManager.Instance.BoosterPackPurchaseDidComplete();

                        SCUserDetailsManager.Instance.SyncInAppPurchaseDetails(lId, lOfferCost, true);

                        //Final Check for Applying VIP Points
                        //First Time IAP Bonus VIP Duration check

                        double lPackCost = lCurrentPackInfo.GetPackCost();
                        if (lCurrentPackInfo.CanExtend() && lCurrentPackInfo.HasPurchased())
                        {
                            lPackCost = lCurrentPackInfo.GetPackCostExt();
                        }
                        int vipDuration = SCVIPConfigManager.Instance().GetVIPDurationForIAPPrice((int)Math.Round(lPackCost));
                        if (isFirstInAppPurchase)
                        {
                            vipDuration += SCGameVariablesConfigManager.Instance().GetFirstIAPVIPDuration();
                        }

                        if (SCVIPManager.Instance.IsBenefitAvailable(SCVIPBenefit.eIAPExtra))
                        {
                            int lBenefitValue = SCVIPManager.Instance.GetCurrentVIPBenefit(SCVIPBenefit.eIAPExtra);
                            if (lBenefitValue > 0)
                            {
                                SCVIPManager.Instance.SetBoosterIAP(true);
                            }
                        }
                        SCVIPManager.Instance.AddVIPInfos(SCVIPConfigManager.Instance().GetVIPPointsForIAPPrice((int)Math.Round(lPackCost)),
                                                            vipDuration);

                        SCUserStateManager.Instance.SaveUserStateForPlayer(false, false);

                        // Show the alert dialog for IAP done
                        SCUserInterfaceScene lUserInterface = (SCUserInterfaceScene)SCUserInterfaceManager.Instance().GetUserInterfaceScene();
                        lUserInterface.ShowInAppCollectDialog();
                        break;
                    }
                case (int)SCIAPPackType.eSCIAPPackTypePILSubscription:
                    {
                        mPurchaseLogs[mCurrentLogIndex].Add("isSubscription");

                        SCEventManager.Instance.SetIAPPackCustomDimension("Subscription_Packs");

                        string productName = string.Empty;
                        string currencyCode = string.Empty;
                        productName = IAPInterface.SharedInstance().GetProductPackName(lProductId);

                        double Offercost = 0.0f;
                        string lCostString1 = GetProductCostString(lProductId);
                        Offercost = SCUtilities.GetDoubleValueFromCurrency(lCostString1);
                        currencyCode = IAPInterface.SharedInstance().GetCurrencyCodeForProductInProductList(lProductId);

                        SCTelraRaInfo lTelraRaInfo = SCTelraRaConfigManager.Instance().GetTelraRaInfoForPackId(lProductId);
                        string lPackCost = lTelraRaInfo.GetPackCost();
                        double packCost = SCUtilities.GetDoubleValueFromCurrency(lPackCost);
                        uint lPackLevel = 0;

                        SCEventManager.Instance.SendSubscrpitionInAppEvents(lTelraRaInfo.GetPackName(), string.Empty, 1, lPackLevel, packCost, Offercost, currencyCode, true, GetCompletePackId(lProductId), isFirstPurchase);
                        
                        SCUserDetailsManager.Instance.SyncInAppPurchaseDetails(lProductId, packCost, false, true);
                        SCUserDetailsManager.Instance.SetHasMadeSubscriptionInApp(true);

                        //Final Check for Applying VIP Points
                        //First Time IAP Bonus VIP Duration check
                        int vipDuration = SCVIPConfigManager.Instance().GetVIPDurationForIAPPrice((int)Math.Round(packCost));
                        if (isFirstInAppPurchase)
                        {
                            vipDuration += SCGameVariablesConfigManager.Instance().GetFirstIAPVIPDuration();
                        }

                        if (SCVIPManager.Instance.IsBenefitAvailable(SCVIPBenefit.eIAPExtra))
                        {
                            int lBenefitValue = SCVIPManager.Instance.GetCurrentVIPBenefit(SCVIPBenefit.eIAPExtra);
                            if (lBenefitValue > 0)
                            {
                                SCVIPManager.Instance.SetBoosterIAP(true);
                            }
                        }
                        SCUserStateManager.Instance.SaveUserStateForPlayer(false, false);

                        SCTelraRaManager.Instance().SetActivePackId(lProductId);

                        if (mIsPurchasing || Instance.IsRestoringPurchase())
                        {
                            SCUserInterfaceScene lUserInterface = (SCUserInterfaceScene)SCUserInterfaceManager.Instance().GetUserInterfaceScene();
                            lUserInterface.ShowTelraRaPurchaseSuccessDialog(lTelraRaInfo);

                            if (!Instance.IsRestoringPurchase())
                            {
                                LeanTween.delayedCall(1.0f, () =>
                                {
                                    SCVIPManager.Instance.AddVIPInfos(SCVIPConfigManager.Instance().GetVIPPointsForIAPPrice((int)Math.Round(packCost)),
                                                                        vipDuration);

                                });
                            }

                            if (SCTelraRaManager.Instance().IsFreeTrailAvailedForPackID(lProductId))
                            {
                                SCEventManager.Instance.SendTelraRaEventWithPackId((int)SCEventTelraRaFunnel.eSCEventTelraRaAttributePurchaseSuccess,
                                                                                        0,
                                                                                        lTelraRaInfo.GetPackId());
                            }
                        }
                        else
                        {
                            SCEventManager.Instance.SendTelraRaEventWithPackId((int)SCEventTelraRaFunnel.eSCEventTelraRaAttributePurchaseSuccess,
                                                                                    0,
                                                                                    lTelraRaInfo.GetPackId());
                        }

                        if (mIsPurchasing)
                        {
                            //TelraRa
                            SCTelraRaManager.Instance().SetTransactionId(inTransactionId);

                            double lCurrentClientTime = SCGameTimeManager.Instance().GetLocalToServerTimeDiff();
                            DateTime lCurrentDateTime = DateTime.UtcNow.AddSeconds(lCurrentClientTime);

                            SCTelraRaManager.Instance().SetPackPurchasedTime(lCurrentDateTime);
                            SCTelraRaManager.Instance().UpdatePurchaseDateTime();
                            SCTelraRaManager.Instance().UpdateExpireDateTime();
                        }
                        break;
                    }
                default:
                    {
                        SCCashStore lCashStore = SCCashStoreConfigManager.Instance.GetCashStoreDetailsForID(lProductId);
                        SCCoinStore lCoinStore = SCCoinStoreConfigManager.Instance.GetCoinStoreDetailsForID(lProductId);
                        SCOfferStore lOfferStore = SCInAppOfferConfigManager.Instance.GetOfferStoreDetailsForID(lProductId);

                        if (lCashStore != null)
                        {
                            // Extract the offer PackID
                            string lCashPackID = lProductId.Substring(lProductId.LastIndexOf("_") + 1);
                            int lCashPackNo = Convert.ToInt32(lCashPackID);
                            mPurchaseLogs[mCurrentLogIndex].Add("isStoreCash");

                            //Logging Individual IAP events
                            int pSource = 1; // 1 for Cash Store
                            SCEventManager.Instance.SendIndividualInAppEvents(pSource, lCashPackNo, SCUserDetailsManager.Instance.GetCashCount(), 0);

                            // Get the discount percent
                            uint lDiscountPercent = (uint)lCashStore.GetCashPackDiscount();
                            uint lLevel = SCUserDetailsManager.Instance.GetCurrentUserLevelNumber();
                            uint lCash = (uint)(lCashStore.GetCashCount(lLevel) * (1.0 + ((double)(lDiscountPercent) / 100.0)));

                            // Add the extra VIP money back
                            if (SCVIPManager.Instance.IsBenefitAvailable(SCVIPBenefit.eIAPExtra))
                            {
                                SCVIPManager.Instance.SetMoneyBackCash(SCVIPManager.Instance.GetMoneyBackValue(SCVIPManager.Instance.GetCurrentVIPBenefit(SCVIPBenefit.eIAPExtra),
                                                                        (int)lCash));
                            }

                            if (SCUserDetailsManager.Instance.GetInAppPurchasedCash() == 0)
                            {
                                // Add only to the cache
                                SCUserDetailsManager.Instance.AddToInAppPurchasedCash((int)lCash);
                            }

                            SCUserStateManager.Instance.SaveUserStateForPlayer(false, false);

                            mCollectionType = 1;
                            mCollectCashCount = (int)lCash;

                            string lProgressString = CLocalizationManager.Instance().GetLocalizedStringForKey("ADDING_TO_PROFILE", string.Empty);
                            lProgressString = CUtilities.CStringWithFormat(lProgressString, CUtilities.CStringWithFormat("%d Cash", lCash));

                            string productName = string.Empty;
                            string currencyCode = string.Empty;
                            double cashCost = 0.0f;
                            double Offercost = 0.0f;

                            productName = IAPInterface.SharedInstance().GetProductPackName(lProductId);
                            cashCost = lCashStore.GetCashCost();

                            currencyCode = IAPInterface.SharedInstance().GetCurrencyCodeForProductInProductList(lProductId);
                            string lCostString1 = GetProductCostString(lProductId);
                            Offercost = SCUtilities.GetDoubleValueFromCurrency(lCostString1);

                            if (SCGameVariablesConfigManager.Instance().IsEventIAPPriceConversionEnabled())
                            {
                                double exchange = SCInAppConfigManager.Instance.GetExchangeRate(currencyCode, SCGameVariablesConfigManager.Instance().GetEventIAPCurrencyCode());

                                if (exchange > 0)
                                {
                                    cashCost = Offercost * exchange;
                                }
                            }

                            //Sends Cash IAP data to Singular
                            SCEventManager.Instance.SendInAppEvents(productName, lCashStore.GetCashBoxName(), 1, lCash, cashCost, Offercost, currencyCode, true, GetCompletePackId(lCashStore.GetCashStoreID()), 0, isFirstPurchase);

                            SCEventManager.Instance.SendInAppStorePackPurchasedEvent(1, productName, cashCost, true);
                            SCUserDetailsManager.Instance.SyncInAppPurchaseDetails(lCashStore.GetCashStoreID(), cashCost, false);

                            SCEventManager.Instance.SendCashSourcesByLevel(12, (int)lCash);   // Source type 12 - In App Purchased Cash
                            SCEventManager.Instance.SetIAPPackCustomDimension("Cash_Packs");
                            //Final Check for Applying VIP Points
                            //First Time IAP Bonus VIP Duration check
                            int vipDuration = SCVIPConfigManager.Instance().GetVIPDurationForIAPPrice((int)Math.Round(lCashStore.GetCashCost()));
                            if (isFirstInAppPurchase)
                            {
                                vipDuration += SCGameVariablesConfigManager.Instance().GetFirstIAPVIPDuration();
                            }
                            SCVIPManager.Instance.AddVIPInfos(SCVIPConfigManager.Instance().GetVIPPointsForIAPPrice((int)Math.Round(lCashStore.GetCashCost())),
                                                            vipDuration);

                            SCUserStateManager.Instance.SaveUserStateForPlayer(false, false);

                            // Show the alert dialog for IAP done
                            SCUserInterfaceScene lUserInterface = (SCUserInterfaceScene)SCUserInterfaceManager.Instance().GetUserInterfaceScene();
                            lUserInterface.ShowInAppCollectDialog();
                        }
                        else if (lCoinStore != null)
                        {
                            // Extract the offer PackID
                            string lCoinPackID = lProductId.Substring(lProductId.LastIndexOf("_") + 1);
                            int lCoinPackNo = Convert.ToInt32(lCoinPackID);

                            //Logging Individual IAP events
                            int pSource = 2; // 2 for Coin Store
                            SCEventManager.Instance.SendIndividualInAppEvents(pSource, lCoinPackNo, SCUserDetailsManager.Instance.GetCoinsCount(), 0);

                            mPurchaseLogs[mCurrentLogIndex].Add("isStoreCoin");
                            uint lDiscountPercent = lCoinStore.GetDiscountPercent();
                            uint lLevel = SCUserDetailsManager.Instance.GetCurrentUserLevelNumber();
                            uint lCoins = (uint)(lCoinStore.GetCoinCount(lLevel) * (1.0 + ((double)(lDiscountPercent) / 100.0)));

                            // Add the extra VIP money back
                            if (SCVIPManager.Instance.IsBenefitAvailable(SCVIPBenefit.eIAPExtra))
                            {
                                SCVIPManager.Instance.SetMoneyBackCoins(SCVIPManager.Instance.GetMoneyBackValue(SCVIPManager.Instance.GetCurrentVIPBenefit(SCVIPBenefit.eIAPExtra),
                                                                         (int)lCoins));
                            }

                            if (SCUserDetailsManager.Instance.GetInAppPurchasedCoins() == 0)
                            {
                                // Add only to the cache
                                SCUserDetailsManager.Instance.AddToInAppPurchasedCoins((int)lCoins);
                            }

                            SCUserStateManager.Instance.SaveUserStateForPlayer(false, false);

                            mCollectionType = 2;
                            mCollectCoinCount = (int)lCoins;

                            //logging purchased coin sources by levels
                            if (lCoins > 0)
                            {
                                SCEventManager.Instance.SendCoinSourcesByLevelEvent(10, (int)lCoins);
                            }

                            string lProgressString = CLocalizationManager.Instance().GetLocalizedStringForKey("ADDING_TO_PROFILE", string.Empty);
                            lProgressString = CUtilities.CStringWithFormat(lProgressString, CUtilities.CStringWithFormat("%d Coins", lCoins));

                            string productName = string.Empty;
                            string currencyCode = string.Empty;
                            double coinCost = 0.0f;
                            double Offercost = 0.0f;

                            coinCost = lCoinStore.GetCoinCost();
                            productName = IAPInterface.SharedInstance().GetProductPackName(lProductId);
                            currencyCode = IAPInterface.SharedInstance().GetCurrencyCodeForProductInProductList(lProductId);
                            string lCostString1 = GetProductCostString(lProductId);
                            Offercost = SCUtilities.GetDoubleValueFromCurrency(lCostString1);

                            if (SCGameVariablesConfigManager.Instance().IsEventIAPPriceConversionEnabled())
                            {
                                double exchange = SCInAppConfigManager.Instance.GetExchangeRate(currencyCode, SCGameVariablesConfigManager.Instance().GetEventIAPCurrencyCode());

                                if (exchange > 0)
                                {
                                    coinCost = Offercost * exchange;
                                }
                            }
                            //Singular Event for Coin IAP
                            SCEventManager.Instance.SendInAppEvents(productName, lCoinStore.GetCoinBoxName(), 2, lCoins, coinCost, Offercost, currencyCode, true, GetCompletePackId(lCoinStore.GetCoinStoreID()), 0, isFirstPurchase);

                            SCEventManager.Instance.SendInAppStorePackPurchasedEvent(2, productName, coinCost, true);

                            SCUserDetailsManager.Instance.SyncInAppPurchaseDetails(lCoinStore.GetCoinStoreID(), coinCost, false);

                            SCEventManager.Instance.SetIAPPackCustomDimension("Coin_Packs");
                            //Final Check for Applying VIP Points
                            //First Time IAP Bonus VIP Duration check
                            int vipDuration = SCVIPConfigManager.Instance().GetVIPDurationForIAPPrice((int)Math.Round(lCoinStore.GetCoinCost()));
                            if (isFirstInAppPurchase)
                            {
                                vipDuration += SCGameVariablesConfigManager.Instance().GetFirstIAPVIPDuration();
                            }
                            SCVIPManager.Instance.AddVIPInfos(SCVIPConfigManager.Instance().GetVIPPointsForIAPPrice((int)Math.Round(lCoinStore.GetCoinCost())),
                                                                vipDuration);

                            SCUserStateManager.Instance.SaveUserStateForPlayer(false, false);

                            // Show the alert dialog for IAP done
                            SCUserInterfaceScene lUserInterface = (SCUserInterfaceScene)SCUserInterfaceManager.Instance().GetUserInterfaceScene();
                            lUserInterface.ShowInAppCollectDialog();
                        }
                        else if (lOfferStore != null)
                        {
                            // Extract the offer PackID
                            string lOfferPackID = lProductId.Substring(lProductId.LastIndexOf("_") + 1);
                            int lOfferPackNo = Convert.ToInt32(lOfferPackID);
                            mPurchaseLogs[mCurrentLogIndex].Add("isStoreHybrid");

                            //Logging Individual IAP events
                            int pSource = 4; // 4 for Hybrid Store
                            SCEventManager.Instance.SendIndividualInAppEvents(pSource, lOfferPackNo, SCUserDetailsManager.Instance.GetCashCount(), 0);

                            uint lCoins = lOfferStore.GetOfferCoinsCount();
                            uint lCash = lOfferStore.GetOfferCashCount();
                            uint lGoodies = lOfferStore.GetOfferGoodiesCount();

                            // Add the extra VIP money back
                            if (SCVIPManager.Instance.IsBenefitAvailable(SCVIPBenefit.eIAPExtra))
                            {
                                int lBenefitValue = SCVIPManager.Instance.GetCurrentVIPBenefit(SCVIPBenefit.eIAPExtra);
                                if (lBenefitValue > 0)
                                {
                                    SCVIPManager.Instance.SetMoneyBackCash(SCVIPManager.Instance.GetMoneyBackValue(lBenefitValue, (int)lCash));
                                    SCVIPManager.Instance.SetMoneyBackCoins(SCVIPManager.Instance.GetMoneyBackValue(lBenefitValue, (int)lCoins));
                                    SCVIPManager.Instance.SetMoneyBackGoodies(SCVIPManager.Instance.GetMoneyBackValue(lBenefitValue, (int)lGoodies));
                                }
                            }

                            string lProgressString = CLocalizationManager.Instance().GetLocalizedStringForKey("ADDING_TO_PROFILE", string.Empty);

                            if (lCash > 0 && lCoins > 0 && lGoodies > 0)
                            {
                                if (SCUserDetailsManager.Instance.GetInAppPurchasedCash() == 0)
                                {
                                    // Add only to the cache
                                    SCUserDetailsManager.Instance.AddToInAppPurchasedCash((int)lCash);
                                }

                                if (SCUserDetailsManager.Instance.GetInAppPurchasedCoins() == 0)
                                {
                                    // Add only to the cache
                                    SCUserDetailsManager.Instance.AddToInAppPurchasedCoins((int)lCoins);
                                }

                                if (SCUserDetailsManager.Instance.GetInAppPurchasedGoodies() == 0)
                                {
                                    // Add only to the cache
                                    SCUserDetailsManager.Instance.AddToInAppPurchasedGoodies((int)lGoodies);
                                }

                                lProgressString = CUtilities.CStringWithFormat(lProgressString, CUtilities.CStringWithFormat("%d Coins, %d Cash, %d Goodies", lCoins, lCash, lGoodies));
                                SCEventManager.Instance.SendCashSourcesByLevel(12, (int)lCash);   // Source type 12 - In App Purchased Cash
                                SCEventManager.Instance.SendCoinSourcesByLevelEvent(10, (int)lCoins);
                            }
                            else if (lCash > 0)
                            {
                                if (SCUserDetailsManager.Instance.GetInAppPurchasedCash() == 0)
                                {
                                    // Add only to the cache
                                    SCUserDetailsManager.Instance.AddToInAppPurchasedCash((int)lCash);
                                }

                                lProgressString = CUtilities.CStringWithFormat(lProgressString, CUtilities.CStringWithFormat("%d Cash", lCash));
                                SCEventManager.Instance.SendCashSourcesByLevel(12, (int)lCash);   // Source type 12 - In App Purchased Cash
                            }
                            else if (lCoins > 0)
                            {
                                if (SCUserDetailsManager.Instance.GetInAppPurchasedCoins() == 0)
                                {
                                    // Add only to the cache
                                    SCUserDetailsManager.Instance.AddToInAppPurchasedCoins((int)lCoins);
                                }

                                lProgressString = CUtilities.CStringWithFormat(lProgressString, CUtilities.CStringWithFormat("%d Coins", lCoins));
                                SCEventManager.Instance.SendCoinSourcesByLevelEvent(10, (int)lCoins);
                            }
                            else
                            {
                                if (SCUserDetailsManager.Instance.GetInAppPurchasedGoodies() == 0)
                                {
                                    // Add only to the cache
                                    SCUserDetailsManager.Instance.AddToInAppPurchasedGoodies((int)lGoodies);
                                }

                                lProgressString = CUtilities.CStringWithFormat(lProgressString, CUtilities.CStringWithFormat("%d Goodies", lGoodies));
                            }

                            double lOffercost = 0.0f;
                            lOffercost = lOfferStore.GetOfferCost();

                            string currencyCode = IAPInterface.SharedInstance().GetCurrencyCodeForProductInProductList(lProductId);
                            string lCostString1 = GetProductCostString(lProductId);
                            double Offercost = SCUtilities.GetDoubleValueFromCurrency(lCostString1);

                            if (SCGameVariablesConfigManager.Instance().IsEventIAPPriceConversionEnabled())
                            {
                                double exchange = SCInAppConfigManager.Instance.GetExchangeRate(currencyCode, SCGameVariablesConfigManager.Instance().GetEventIAPCurrencyCode());

                                if (exchange > 0)
                                {
                                    lOffercost = Offercost * exchange;
                                }
                            }

                            SCUserDetailsManager.Instance.SyncInAppPurchaseDetails(lOfferStore.GetOfferStoreID(), lOffercost, false);

                            //Final Check for Applying VIP Points
                            //First Time IAP Bonus VIP Duration check
                            int vipDuration = SCVIPConfigManager.Instance().GetVIPDurationForIAPPrice((int)Math.Round(lOfferStore.GetOfferCost()));
                            if (isFirstInAppPurchase)
                            {
                                vipDuration += SCGameVariablesConfigManager.Instance().GetFirstIAPVIPDuration();
                            }
                            SCVIPManager.Instance.AddVIPInfos(SCVIPConfigManager.Instance().GetVIPPointsForIAPPrice((int)Math.Round(lOfferStore.GetOfferCost())),
                                                            vipDuration);

                            SCUserStateManager.Instance.SaveUserStateForPlayer(false, false);

                            // Show the alert dialog for IAP done
                            SCUserInterfaceScene lUserInterface = (SCUserInterfaceScene)SCUserInterfaceManager.Instance().GetUserInterfaceScene();
                            lUserInterface.ShowInAppCollectDialog();
                        }
                        break;
                    }
            }

			SendPlayerSegregationApsalarEvents();

			mPurchaseLogs[mCurrentLogIndex].Add("BuyPackComplete");
	}

    public void ShowCollectionAnimation()
    {
        SCUserInterfaceScene lUserInterfaceScene = (SCUserInterfaceScene)SCUserInterfaceManager.Instance().GetUserInterfaceScene();
        switch (mCollectionType)
        {
            case 1:
                if (mCollectCashCount > 0)
                {
                    lUserInterfaceScene.ShowCashCollectingAnimation(Vector3.zero, mCollectCashCount);
                }
                break;
            case 2:
                if (mCollectCoinCount > 0)
                {
                    lUserInterfaceScene.ShowCoinsCollectingAnimation(Vector3.zero, mCollectCoinCount, null);
                }
                break;
            case 3:
                if (mCollectGoodyCount > 0)
                {
                    lUserInterfaceScene.ShowGoodiesCollectionAnimation(mCollectGoodyCount);
                }
                break;
            case 4:
                if (mCollectCashCount > 0)
                {
                    lUserInterfaceScene.ShowCashCollectingAnimation(Vector3.zero, mCollectCashCount);
                }
                if (mCollectCoinCount > 0)
                {
                    lUserInterfaceScene.ShowCoinsCollectingAnimation(Vector3.zero, mCollectCoinCount, null);
                }
                if (mCollectGoodyCount > 0)
                {
                    lUserInterfaceScene.ShowGoodiesCollectionAnimation(mCollectGoodyCount);
                }
                break;
        }
        mCollectionType = 0;
        mCollectCashCount = 0;
        mCollectCoinCount = 0;
        mCollectGoodyCount = 0;
    }

    public void SendPlayerSegregationApsalarEvents()
    {
        double totalIAP = SCStarChefDelegate.Instance().GetUserTotalIAPCost();
        if (totalIAP == 0)
        {
            totalIAP = SCUserDetailsManager.Instance.GetTotalCostOfAllInApp();
        }

        // Player segregation events
        if (totalIAP > 0 && totalIAP <= (double)3.0 && SCUserDetailsManager.Instance.GetPlayerTypeBasedOnTotalIAP() != (int)SCInAppPlayerType.eMinow )
        {
            SCUserDetailsManager.Instance.SetPlayerTypeBasedOnTotalIAP((int)SCInAppPlayerType.eMinow); 
            SingularSDK.Event("New_Minnow");
        }
        else if (totalIAP > (double)3.0 && totalIAP <= (double)10.0 && SCUserDetailsManager.Instance.GetPlayerTypeBasedOnTotalIAP() != (int)SCInAppPlayerType.eDolphin)
        {
            SCUserDetailsManager.Instance.SetPlayerTypeBasedOnTotalIAP((int)SCInAppPlayerType.eDolphin);
            SingularSDK.Event("New_Dolphin");
        }
        else if (totalIAP > (double)10.0 && totalIAP <= (double)300.0 && SCUserDetailsManager.Instance.GetPlayerTypeBasedOnTotalIAP() != (int)SCInAppPlayerType.eWhale)
        {
            SCUserDetailsManager.Instance.SetPlayerTypeBasedOnTotalIAP((int)SCInAppPlayerType.eWhale);
            SingularSDK.Event("New_Whale");
        }
        else if (totalIAP > (double)300.0 && SCUserDetailsManager.Instance.GetPlayerTypeBasedOnTotalIAP() != (int)SCInAppPlayerType.eSupreWhale)
        {
            SCUserDetailsManager.Instance.SetPlayerTypeBasedOnTotalIAP((int)SCInAppPlayerType.eSupreWhale);
            SingularSDK.Event("New_Superwhale");
        }

        //Retention Event
        int iapNum = SCUserDetailsManager.Instance.GetInAppPurchaseNumber();
        if (iapNum >= 2 )
        {
            SingularSDK.Event("RepeatPayers");
        }
    }

    // Delegate Callbacks
    private void ProductsFetchDidStart(object data)
    {
        mIsProductInfoFetching = true;

        // See if device is connected to network
        if (!SCNetworkInterface.Instance().IsConnectedToNetwork())
        {
            SCUtilities.ShowAlertDialogForKey("NO_INTERNET_TITLE", "NO_INTERNET_DESC");
        }

        RemoveInvalidDelegate();

        // Call the delegates
        foreach (var pair in mDelegateList)
        {
            var lDelegate = pair.Key;
            if (pair.Value)
            {
                lDelegate.ProductsFetchStarted();
            }
        }
    }

    public void ProductsFetchDidComplete(object data)
    {
        mIsProductInfoFetching = false;
        mIsProductInfoFetched = true;

        // Refresh the target, if any
        if (mRefreshTarget != null && mRefreshSelector != null)
        {
            mRefreshSelector.Invoke();
        }

        RemoveInvalidDelegate();

        // Call the delegates
        foreach (var pair in mDelegateList)
        {
            var lDelegate = pair.Key;
            if (pair.Value)
            {
                lDelegate.ProductsFetchCompleted();
            }
        }
    }

    private void ProductsFetchDidFail(object data)
    {
        // See if device is connected to network
        if (!SCNetworkInterface.Instance().IsConnectedToNetwork())
        {
            SCUtilities.ShowAlertDialogForKey("NO_INTERNET_TITLE", "NO_INTERNET_DESC");
        }

        RemoveInvalidDelegate();

        // Call the delegates
        foreach (var pair in mDelegateList)
        {
            var lDelegate = pair.Key;
            if (pair.Value)
            {
                lDelegate.ProductsFetchFailed();
            }
        }

        // Update flag
        mIsProductInfoFetched = false;
    }

    public void TransactionDidFinishUpdate(bool inStatus, string data, string transactionId)
    {
        if (mIAPPackType == (int)SCIAPPackType.eSCIAPPackTypeNone)
        {
            mIAPPackType = SCUserDetailsManager.Instance.GetCurrIAPPackType();
        }

        if (inStatus)
        {
            if (Debug.isDebugBuild && data == "android.test.purchased")
            {
                data = "com.garvitra.starchef.cash_pack_1";
            }
            BuyPack(data, transactionId);

            // Update flag
            mIsPurchasing = false;

            // End purchase log
            mPurchaseLogs[mCurrentLogIndex].Add("finished");

            SCUserStateManager.Instance.DoImmediateSave();

            switch (mIAPPackType)
            {
                case (int)SCIAPPackType.eSCIAPPackTypePersonal:
                    {
                        SCUserOfferStore lPersonalOffer = SCUserDetailsManager.Instance.GetPersonalOfferPack();
                        if (lPersonalOffer != null)
                        {
                            lPersonalOffer.SetPurchasing(false);
                        }
                        break;
                    }
                case (int)SCIAPPackType.eSCIAPPackTypeComboOffer:
                    {
                        SCUserOfferStore lComboOffer = SCUserDetailsManager.Instance.GetComboOfferPack();
                        if (lComboOffer != null)
                        {
                            lComboOffer.SetPurchasing(false);
                        }
                        break;
                    }
            }

            // Refresh the target, if any
            if (mRefreshTarget != null && mRefreshSelector != null)
            {
                mRefreshSelector.Invoke();
            }

            RemoveInvalidDelegate();

            // Call the delegates
            foreach (var pair in mDelegateList)
            {
                var lDelegate = pair.Key;
                if (pair.Value)
                {
                    lDelegate.TransactionSuccessful();
                }
            }
            mIAPPackType = (int)SCIAPPackType.eSCIAPPackTypeNone;

            SCUserInterfaceScene lUserInterface = (SCUserInterfaceScene)SCUserInterfaceManager.Instance().GetUserInterfaceScene();

            if (SCTutorialManager.Instance().IsTutorialStepCompleted((uint)SCStarChefTutorialsTags.eSCTutStepLevel1) && !mIsRestoringPurchase)
            {
                lUserInterface.CheckAndShowGPGSorFacebookReminderDialogAfterInAppPurchase();
            }
        }
        else
        {
            TransactionDidFailed(null);
        }
    }

    private void TransactionDidFailed(object data)
    {
        // End purchase log
        mPurchaseLogs[mCurrentLogIndex].Add("failed");

        if (!mShownAlert)
        {
            mShownAlert = true;

            // Update flag
            mIsPurchasing = false;

            // See if device is connected to network
            if (!SCNetworkInterface.Instance().IsConnectedToNetwork())
            {
                SCUtilities.ShowAlertDialogForKey("NO_INTERNET_TITLE", "NO_INTERNET_DESC");
            }
            else
            {
                SCUtilities.ShowAlertDialogForKey("IN_APP_FAIL_TITLE_ANDROID", "IN_APP_FAIL_MESSAGE_ANDROID");
            }

            switch (mIAPPackType)
            {
                case (int)SCIAPPackType.eSCIAPPackTypePersonal:
                    {
                        SCUserOfferStore lPersonalOffer = SCUserDetailsManager.Instance.GetPersonalOfferPack();
                        if (lPersonalOffer != null)
                        {
                            lPersonalOffer.SetPurchasing(false);
                        }
                        break;
                    }
                case (int)SCIAPPackType.eSCIAPPackTypeComboOffer:
                    {
                        SCUserOfferStore lComboOffer = SCUserDetailsManager.Instance.GetComboOfferPack();
                        if (lComboOffer != null)
                        {
                            lComboOffer.SetPurchasing(false);
                        }
                        break;
                    }
            }

            // Refresh the target, if any
            if (mRefreshTarget != null && mRefreshSelector != null)
            {
                mRefreshSelector.Invoke();
            }

            RemoveInvalidDelegate();

            if (mDelegateList != null)
            {
                // Call the delegates
                foreach (var pair in mDelegateList)
                {
                    var lDelegate = pair.Key;
                    if (lDelegate != null && pair.Value)
                    {
                        lDelegate.TransactionFailed();
                    }
                }
            }

            mIAPPackType = (int)SCIAPPackType.eSCIAPPackTypeNone;
        }
    }

    private void TransactionDidRemoved(object data)
    {
        mPurchaseLogs[mCurrentLogIndex].Add("removed");
    }

    public void VerificationStart(object data)
    {
        // Show the overlay message
        SCUserInterfaceScene lUserInterfaceScene = (SCUserInterfaceScene)SCUserInterfaceManager.Instance().GetUserInterfaceScene();
        if (lUserInterfaceScene != null)
        {
            lUserInterfaceScene.ShowOverlayMessage("IAP_OVERLAY_MSG");
        }
        if (mPurchaseLogs.ContainsKey(mCurrentLogIndex))
        {
            mPurchaseLogs[mCurrentLogIndex].Add("verificationStart");
        }

        SCUserStateManager.Instance.DoImmediateSave();
    }

    public void VerificationEnd(object data, bool isValid)
    {
        // Hide the overlay message
        SCUserInterfaceScene lUserInterfaceScene = (SCUserInterfaceScene)SCUserInterfaceManager.Instance().GetUserInterfaceScene();
        if (lUserInterfaceScene != null)
        {
            lUserInterfaceScene.HideOverlayMessage();
        }
        if (mPurchaseLogs.ContainsKey(mCurrentLogIndex))
        {
            if (isValid)
            {
                mPurchaseLogs[mCurrentLogIndex].Add("verificationEndSuccess");
            }
            else
            {
                mPurchaseLogs[mCurrentLogIndex].Add("verificationEndFail");
            }
        }

        SCUserStateManager.Instance.DoImmediateSave();
    }

    public double getCostOfPurchasedProduct(string packId)
    {
        double retrunValue = 0;

        if (!string.IsNullOrEmpty(packId))
        {
            packId = GetPackId(packId);
        }

        if (Instance.mIAPPackType == (int)SCIAPPackType.eSCIAPPackTypePersonal)
        {
            SCUserOfferStore lPersonalOffer = SCUserDetailsManager.Instance.GetPersonalOfferPack();
            if (lPersonalOffer != null)
            {
                retrunValue = lPersonalOffer.GetOfferCost();
            }
        }
        else if (Instance.mIAPPackType == (int)SCIAPPackType.eSCIAPPackTypeComboOffer)
        {
            SCUserOfferStore lComboOffer = SCUserDetailsManager.Instance.GetComboOfferPack();
            if (lComboOffer != null)
            {
                retrunValue = lComboOffer.GetOfferCost();
            }
        }
        else if (!string.IsNullOrEmpty(packId) && mIAPPackType == (int)SCIAPPackType.eSCIAPPackTypeGeneralOff)
        {
            SCOfferStore lOfferPack = SCInAppOfferConfigManager.Instance.GetOfferStoreDetailsForID(packId);
            if (lOfferPack == null)
            {
                lOfferPack = SCUserDetailsManager.Instance.GetInAppOfferInfo();
            }
            retrunValue = lOfferPack.GetOfferCost();
        }
        else if (!string.IsNullOrEmpty(packId) && mIAPPackType == (int)SCIAPPackType.eSCIAPPackTypeOffer)
        {
            SCOfferStore lOfferPack = SCInAppOfferConfigManager.Instance.GetOfferStoreDetailsForID(packId);
            if (lOfferPack == null)
            {
                lOfferPack = SCUserDetailsManager.Instance.GetInAppOfferInfo();
            }
            retrunValue = lOfferPack.GetOfferCost();
        }
        else if (mIAPPackType == (int)SCIAPPackType.eSCIAPPackTypeBooster)
        {
            SCUserBoosterPackInfo lCurrentPackInfo = SCUserDetailsManager.Instance.GetCurrentBoosterPackInfo();
            if (lCurrentPackInfo != null)
            {
                retrunValue = lCurrentPackInfo.GetPackCost();
                if (lCurrentPackInfo.CanExtend() && lCurrentPackInfo.HasPurchased())
                {
                    retrunValue = lCurrentPackInfo.GetPackCostExt();
                }
            }
        }
        else if (mIAPPackType == (int)SCIAPPackType.eSCIAPPackTypePILSubscription)
        {
            SCTelraRaInfo lTelraRaInfo = SCTelraRaConfigManager.Instance().GetTelraRaInfoForPackId(packId);

            if(lTelraRaInfo != null)
            {
                string lPackCost = lTelraRaInfo.GetPackCost();
                retrunValue = SCUtilities.GetDoubleValueFromCurrency(lPackCost);
            }
        }
        else if (!string.IsNullOrEmpty(packId))
        {
            SCCashStore lCashStore = SCCashStoreConfigManager.Instance.GetCashStoreDetailsForID(packId);

            SCCoinStore lCoinStore = SCCoinStoreConfigManager.Instance.GetCoinStoreDetailsForID(packId);

            SCOfferStore lOfferStore = SCInAppOfferConfigManager.Instance.GetOfferStoreDetailsForID(packId);

            if (lCashStore != null)
            {
                retrunValue = lCashStore.GetCashCost();
            }
            else if (lCoinStore != null)
            {
                retrunValue = lCoinStore.GetCoinCost();
            }
            else if (lOfferStore != null)
            {
                retrunValue = lOfferStore.GetOfferCost();
            }
        }

        return retrunValue;
    }

    public bool isOfferPack()
    {
        bool retrunValue = false;

        if ((mIAPPackType == (int)SCIAPPackType.eSCIAPPackTypeGeneralOff) ||
            (mIAPPackType == (int)SCIAPPackType.eSCIAPPackTypeBooster)||
            (mIAPPackType == (int)SCIAPPackType.eSCIAPPackTypeComboOffer))
        {
            retrunValue = true;
        }

        return retrunValue;
    }

    public string getCustomDimensionForPurchase(string packId)
    {
        string retrunValue = string.Empty;

        packId = GetPackId(packId);
        if (Instance.mIAPPackType == (int)SCIAPPackType.eSCIAPPackTypePersonal)
        {
            retrunValue = string.Empty;
        }
        else if (Instance.mIAPPackType == (int)SCIAPPackType.eSCIAPPackTypeComboOffer)
        {
            retrunValue = "Offer_Combo_Packs";
        }
        else if (mIAPPackType == (int)SCIAPPackType.eSCIAPPackTypeGeneralOff)
        {
            SCOfferStore lOfferPack = SCInAppOfferConfigManager.Instance.GetOfferStoreDetailsForID(packId);
            if (lOfferPack == null)
            {
                lOfferPack = SCUserDetailsManager.Instance.GetInAppOfferInfo();
            }
            
            uint lCash = lOfferPack.GetOfferCashCount();
            uint lCoins = lOfferPack.GetOfferCoinsCount();
            
            if (lCash > 0)
            {
                retrunValue = "Offer_Cash_Packs";
            }
            else if(lCoins > 0)
            {
                retrunValue = "Offer_Coin_Packs";
            }
        }
        else if (mIAPPackType == (int)SCIAPPackType.eSCIAPPackTypeOffer)
        {
            retrunValue = "Starter_Packs";
        }
        else if (mIAPPackType == (int)SCIAPPackType.eSCIAPPackTypeBooster)
        {
            retrunValue = "Booster_Packs";
        }
        else
        {
            SCOfferStore lComboPack = SCInAppOfferConfigManager.Instance.GetOfferStoreDetailsForID(packId);
            if (lComboPack != null)
            {
                uint lOfferType = lComboPack.GetOfferType(); 
                if(lOfferType == 1)
                {
                    retrunValue = "Offer_Combo_Packs";
                }
            }

            //CashStore
            if (string.IsNullOrEmpty(retrunValue))
            {
                SCCashStore lCashStore = SCCashStoreConfigManager.Instance.GetCashStoreDetailsForID(packId);

                //CoinStore
                SCCoinStore lCoinStore = SCCoinStoreConfigManager.Instance.GetCoinStoreDetailsForID(packId);

                //HybridStore
                SCOfferStore lOfferStore = SCInAppOfferConfigManager.Instance.GetOfferStoreDetailsForID(packId);

                if (lCashStore != null)
                {
                    retrunValue = "Cash_Packs";
                }
                else if (lCoinStore != null)
                {
                    retrunValue = "Coin_Packs";
                }
                else if (lOfferStore != null)
                {
                    retrunValue = string.Empty;
                }
            }
        }

        return retrunValue;
    }
    public bool IsFirstInAppPurchase()
    {
        return mFirstInApp;
    }

    public void SetFirstInAppPurchase(bool firstInAppPurchase)
    {
        mFirstInApp = firstInAppPurchase;
    }

    private void SetupCurrentLog()
    {
        if (mPurchaseLogs.Count >= kMaxLogCount)
        {
            mCurrentLogIndex = 0;
            for (int i = mPurchaseLogs.Count - 1; i > 0; i--)
            {
                mPurchaseLogs[i] = mPurchaseLogs[i - 1];
            }
        }
        else
        {
            mCurrentLogIndex = mPurchaseLogs.Count;
        }

        if (mPurchaseLogs.ContainsKey(mCurrentLogIndex))
        {
            mPurchaseLogs[mCurrentLogIndex] = new List<string>();
        }
        else
        {
            mPurchaseLogs.Add(mCurrentLogIndex, new List<string>());
        }
    }
}
}
