/*
 * Shows a timed in-app purchase offer dialog and drives it until it is bought, closed or expires.
 * SetupSceneWithPackId fills the labels from the offer's config, wires the buy and close buttons,
 * registers the scene as the purchase manager's delegate, starts the product fetch and preloads an
 * interstitial ad. Update recomputes the remaining time each frame from the stored start time and
 * the offer duration, and closes the dialog when none is left. Purchase manager callbacks toggle
 * the buy button and refresh the store price. A successful transaction closes the dialog without
 * the ad. Awake hides the top menu and buttons except on iPad, and OnDestroy restores them.
 */
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public class InAppOfferScene : DialogScene, SCInappPurchaseManagerDelegate
	{	
		/// <summary>
		/// Offer id used for config and start-time lookups; GetCompletePackId prefixes it with the
		/// bundle identifier for the store price lookup.
		/// </summary>
		private string	mPackId;
		/// <summary>
		/// 0 selects the starter-pack header and purchase type; any other value is treated as a
		/// combo pack.
		/// </summary>
		private uint	mOfferPackType;
		/// <summary>
		/// PurchaseOffer does nothing until this is true, which happens once the store product info
		/// is available.
		/// </summary>
		private bool	mPackInfoFetched;
		/// <summary>
		/// Gates both CloseDialog and PurchaseOffer; every transaction callback sets it back to
		/// true.
		/// </summary>
		private bool	mShouldTakeTap;
		/// <summary>
		/// True from construction; BoughtPack clears it so closing after a purchase skips the
		/// interstitial.
		/// </summary>
		private bool	mCanShowAd;
		private int		mSparkleIndex;
		 
		public InAppOfferSceneTags	m_OfferScene;

		public InAppOfferScene() : base()
		{
			mCanShowAd = true;
		}
		
		public override void Awake()
		{
			base.Awake();	
			mPackInfoFetched = false;
			mShouldTakeTap = true;
			mSparkleIndex = 0;
		
			// Menus are hidden only when a UI scene exists and the device is not an iPad;
			// OnDestroy checks the same condition before restoring them.
			if(SCUserInterfaceManager.Instance().GetUserInterfaceScene() != null && !SCUtilities.IsDeviceIPad())
			{
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuVisibility(false, true);
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUIButtonsVisibility(false, true, false);
			}
		}
		
		public override void OnDestroy()
		{
			if(SCUserInterfaceManager.Instance().GetUserInterfaceScene() != null && !SCUtilities.IsDeviceIPad())
			{
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuVisibility(true, true);
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUIButtonsVisibility(true, true, false);
			}

			base.OnDestroy();
		}
		
		public void SetupSceneWithPackId(string inPackId)
		{
			mPackId = inPackId;
			// When the config has no entry for this id, the user's stored offer info is used
			// instead; Update and UpdateProductPrice repeat the same fallback.
			SCOfferStore	lOfferInfo = SCInAppOfferConfigManager.Instance.GetOfferStoreDetailsForID(mPackId);
			if(lOfferInfo == null)
			{
				lOfferInfo = SCUserDetailsManager.Instance.GetInAppOfferInfo();
			}
			
			mOfferPackType = lOfferInfo.GetOfferType();
			
			// Apply all text from config
			// Marquee text
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_OfferScene.m_ExpiryText, "off_pack_Expiry", false, false, false);
			// The localized OFFER_EXPIRY string replaces whatever text the config applied to the
			// marquee.
			m_OfferScene.m_ExpiryText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("OFFER_EXPIRY", string.Empty));

			// Expiry text
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_OfferScene.m_timeText, "off_pack_time", false, false, false);

			// Pack 1 text
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_OfferScene.m_Pack1Text, "off_pack_pack", false, false, false);
			m_OfferScene.m_Pack1Text.SetText(lOfferInfo.GetOfferCashCount() + " " + CLocalizationManager.Instance().GetLocalizedStringForKey("CASH", string.Empty));

			// Pack 2 text
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_OfferScene.m_Pack2Text, "off_pack_pack", false, false, false);
			m_OfferScene.m_Pack2Text.SetText(lOfferInfo.GetOfferCoinsCount() + " " + CLocalizationManager.Instance().GetLocalizedStringForKey("COINS", string.Empty));

			// Pack 3 text
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_OfferScene.m_Pack3Text, "off_pack_pack", false, false, false);
			m_OfferScene.m_Pack3Text.SetText(lOfferInfo.GetOfferGoodiesCount() + " " + CLocalizationManager.Instance().GetLocalizedStringForKey("GOODIES_HEAD", string.Empty));

			// Discount percent text
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_OfferScene.m_DiscountPer, "off_pack_dis", false, false, false);
			m_OfferScene.m_DiscountPer.SetText(lOfferInfo.GetOfferPackDiscount() + "%");

			// Off text
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_OfferScene.m_OffText, "off_pack_off", false, false, false);
			m_OfferScene.m_OffText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("OFF", string.Empty));

			// Original value text
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_OfferScene.m_OriginalValueText, "off_pack_actual_value", false, false, false);
			// Both price labels start at the config cost with two decimals, e.g. 4.99 gives "$
			// 4.99"; UpdateProductPrice replaces them once the store product is fetched.
			m_OfferScene.m_OriginalValueText.SetText("$ " + lOfferInfo.GetOfferCost().ToString("F2"));

			// Offer value text
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_OfferScene.m_OfferValueText, "off_pack_offer_value", false, false, false);
			m_OfferScene.m_OfferValueText.SetText("$ " + lOfferInfo.GetOfferCost().ToString("F2"));

			// Starter pack text
			if (lOfferInfo.GetOfferType() == 0)
				SCTextConfigManager.Instance().ApplyTextToTextComponent(m_OfferScene.m_StarterPackText, "chef_starter_pack_hdr", false, false, false);
			else
				SCTextConfigManager.Instance().ApplyTextToTextComponent(m_OfferScene.m_StarterPackText, "combo_offer_pack_hdr", false, false, false);

			
			// Handle buy control
			if (m_OfferScene.m_BuyControl != null && m_OfferScene.m_BuyControl.GetComponent<Button>() != null)
			{
				Button lBtnBuy = m_OfferScene.m_BuyControl.GetComponent<Button>();
				// Clearing listeners first keeps repeated setup calls from stacking handlers, so
				// one tap starts one purchase.
				lBtnBuy.onClick.RemoveAllListeners();
				lBtnBuy.onClick.AddListener(() => { SCAudioManager.SC_PLAY_SFX("tap"); PurchaseOffer(); });
			}

			// Handle close control
			if (m_OfferScene.m_CloseControl != null && m_OfferScene.m_CloseControl.GetComponent<Button>() != null)
			{
				Button lBtnClose = m_OfferScene.m_CloseControl.GetComponent<Button>();
				lBtnClose.onClick.RemoveAllListeners();
				lBtnClose.onClick.AddListener(() => { CloseDialog();});
			}

			UpdateSparkleAnimation(null);
			// Registered before FetchOfferPack so the fetch callbacks reach this scene;
			// CloseDialog unregisters it.
			SCInappPurchaseManager.Instance.SetSceneDelegate(this);

			// Enables buying at once if the product is already cached, otherwise starts a fetch
			// and keeps buying disabled until ProductsFetchCompleted.
			FetchOfferPack();

			// Check interstitial ad for IAP dialog
			SCAdManager.Instance.LoadInterstiaialAd(SCInterstitialAdConfigId.eSCInterstitialAdConfigIdIAP);
		}

		public void UpdateSparkleAnimation(object inObject)
		{

		}

		// Update is called once per frame
		public void Update() 
		{
			double lRemainingTime = 0.0;
			double lStartTime = 0.0;
			
			// A start time of zero or less leaves the remaining time at 0, so the dialog closes on
			// this frame.
			lStartTime = SCUserDetailsManager.Instance.GetOfferStartTimeWithId(mPackId);
			
			if(lStartTime > 0.0)
			{
	            double lCurrentTime = SCGameTimeManager.Instance().GetCurrentTime();
				SCOfferStore	lOfferInfo = SCInAppOfferConfigManager.Instance.GetOfferStoreDetailsForID(mPackId);
				if(lOfferInfo == null)
				{
					lOfferInfo = SCUserDetailsManager.Instance.GetInAppOfferInfo();
				}
				int lPackDuration = (int)(lOfferInfo.GetOfferDuration());	
	            double lElapseTime = lCurrentTime - lStartTime;
	            // Example: duration 3600, start 1000, current 1600 gives 3000 remaining, which is
	            // shown; once elapsed time reaches 3600 the dialog closes.
	            lRemainingTime = lPackDuration - lElapseTime;
	        }
	        
			if(lRemainingTime > 0)
			{
				m_OfferScene.m_timeText.SetText(SCUtilities.GetShortStringForTime(lRemainingTime, false));
			}
	        else
			{
				// Runs every frame while expired, but CloseDialog only acts while mShouldTakeTap
				// is true.
				CloseDialog();
			}
		}
		
		public override void CloseDialog()
		{
			if(mShouldTakeTap) // to ignore taps while purchasing some item
			{
				// Unregistering before the base close stops purchase callbacks reaching this scene
				// after it closes.
				SCInappPurchaseManager.Instance.RemoveSceneDelegate(this);
		
				if(mCanShowAd)
				{
					// Shows the interstitial loaded during setup, unless a purchase just
					// succeeded.
					SCAdManager.Instance.ShowInterstiaialAd(SCInterstitialAdConfigId.eSCInterstitialAdConfigIdIAP);
				}
	
				base.CloseDialog();
			}
		}
		
		public void PurchaseOffer()
		{
			if(mPackInfoFetched && mShouldTakeTap)
			{
				if(mOfferPackType == 0) //0 - Starter pack
					SCInappPurchaseManager.Instance.BuyProductWithId(mPackId, (int)SCIAPPackType.eSCIAPPackTypeStarter);
				else 					//1 - Combo pack
					SCInappPurchaseManager.Instance.BuyProductWithId(mPackId, (int)SCIAPPackType.eSCIAPPackTypeGeneralOff);
				// The buy button stays disabled until a transaction callback re-enables it or the
				// dialog closes.
				EnableBuyControl(false);
	            mShouldTakeTap = true;
			}
		}
		
		public string GetCompletePackId(string inPackId)
		{
			string	lCompleteId = inPackId;
			// An id that already contains the bundle identifier anywhere is used as is; otherwise
			// "offer1" with bundle "a.b" becomes "a.b.offer1".
			if(!inPackId.Contains(SCUtilities.GetBundleIdentifier()))
			{
				lCompleteId = SCUtilities.GetBundleIdentifier() + "." + inPackId;
			}
			
			return lCompleteId;
		}

        public void FetchOfferPack()
        {
        	if(SCInappPurchaseManager.Instance.IsProductFetchedWithId(mPackId))
        	{
        		mPackInfoFetched = true;
				EnableBuyControl(true);
				UpdateProductPrice();
        	}
        	else
        	{
				// Fetches every product; the outcome arrives through ProductsFetchStarted,
				// ProductsFetchCompleted or ProductsFetchFailed.
				SCInappPurchaseManager.Instance.FetchAllInappPurchaseProducts();
			
				if(!mPackInfoFetched)
				{
					EnableBuyControl(false);
				}
        	}
        }

        public void BoughtPack()
        {
            mCanShowAd = false;
            CloseDialog();
        }
        
        public void UpdateProductPrice()
        {
			if(!string.IsNullOrEmpty(mPackId) && (this != null))
			{
	        	string lCompleteId = GetCompletePackId(mPackId);
	        	string lPackCost = SCInappPurchaseManager.Instance.GetProductCostString(lCompleteId);
	            SCOfferStore	lOfferInfo = SCInAppOfferConfigManager.Instance.GetOfferStoreDetailsForID(mPackId);
				if(lOfferInfo == null)
				{
					lOfferInfo = SCUserDetailsManager.Instance.GetInAppOfferInfo();
				}
				int lPackDiscount = (int)(lOfferInfo.GetOfferPackDiscount());
	
	            // An empty store price falls back to the plain config cost, which carries no
	            // currency symbol.
	            if(lPackCost.Length == 0)
	                lPackCost = lOfferInfo.GetOfferCost().ToString();
	            
	            double lValue = SCUtilities.GetDoubleValueFromCurrency(lPackCost);
	            string lCurrency = SCUtilities.GetCurrencyStringFromCurrency(lPackCost);
	            
	            // Back-computes the undiscounted price: 4.99 at 50% discount gives 4.99 * 100 / 50
	            // = 9.98, shown as the currency followed by "9.98".
	            double lOriginalValue = (lValue *  100.0) / ((100.0 - lPackDiscount) * 1.0);
	            string lStrValue = string.Format("{0}{1:0.00}", lCurrency, lOriginalValue);
				
				if(m_OfferScene.m_OfferValueText != null)
				{
	            	// The offer label shows the store's price string unchanged.
	            	m_OfferScene.m_OfferValueText.SetText(lPackCost);
				}
	            if(m_OfferScene.m_OriginalValueText != null)
				{
	            	m_OfferScene.m_OriginalValueText.SetText(lStrValue);
				}
			}
        }

        public void EnableBuyControl(bool inState)
        {
            if(m_OfferScene.m_BuyControl != null)
            {
				m_OfferScene.m_BuyControl.GetComponent<Button>().interactable = inState;
			}
            
            // The offer price colour reflects the button state: brown when buying is possible,
            // light white when it is disabled.
            if(inState)
            {
                m_OfferScene.m_OfferValueText.color = UIUtilities.ConvertToUnityFontColor(SCDefaults.SC_UI_BROWN_TEXT_FONT_COLOR);
            }
            else
            {
                m_OfferScene.m_OfferValueText.color = UIUtilities.ConvertToUnityFontColor(SCDefaults.SC_UI_LIGHT_WHITE_TEXT_FONT_COLOR);
            }
        }
        
        public void ProductsFetchStarted()
        {
        	// The start callback only alerts the player when there is no network connection.
        	if(!SCNetworkInterface.Instance().IsConnectedToNetwork())
			{
				SCUtilities.ShowAlertDialogForKey("NO_INTERNET_TITLE", "NO_INTERNET_DESC");
			}
        }
		
        public void ProductsFetchCompleted() 
		{
			// Same steps as the cached branch of FetchOfferPack.
			mPackInfoFetched = true;
			EnableBuyControl(true);
			UpdateProductPrice();
		}

        public void ProductsFetchFailed()
        {
        	if(!SCNetworkInterface.Instance().IsConnectedToNetwork())
			{
				SCUtilities.ShowAlertDialogForKey("NO_INTERNET_TITLE", "NO_INTERNET_DESC");
			}
            // Purchases stay blocked after a failed fetch until a later fetch completes.
            mPackInfoFetched = false;
        }

        public void TransactionSuccessful()
        {
            // Closes the dialog without showing the interstitial.
            BoughtPack();
            
            mShouldTakeTap = true;
        }

        public void TransactionFailed()
        {
            // A failed or removed transaction re-enables buying so the player can retry.
            mShouldTakeTap = true;
            EnableBuyControl(true);
        }
        
        public void TransactionRemoved()
        {
            mShouldTakeTap = true;
            EnableBuyControl(true);
        }

	}
}
