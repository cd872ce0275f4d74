/*
 * Fills one row of the in-app store list from an offer object, laid out according to the store tab
 * it belongs to. SetInAppDetail works in two phases: the switch casts the offer to that tab's
 * store type and fills text, images and VIP labels, then the block after it sets which buttons,
 * icons and backgrounds are visible for the tab. On the trade tab the first cell instead offers a
 * raise of the goodies limit, shown by RefreshGoodiesCount, which UpdateGoodiesMaxCount also calls
 * to redraw it later. Start sets up text styles once, and OnDestroy clears materials.
 */
using UnityEngine;
using UnityEngine.UI;
using Neuron;

namespace StarChef 
{
	/// <summary>
	/// mCellObject, mSelectionGO, mNameText and mCellImage are not declared here, so they come from
	/// ScrollViewCell.
	/// </summary>
	public class InAppScrollViewCell : ScrollViewCell 
	{
		/// <summary>
		/// Background shown only for the trade tab's first cell; its Button is disabled once the
		/// goodies limit is reached.
		/// </summary>
		public GameObject mGoodyTabIncBgGO;
		/// <summary>
		/// Background shown only on the chef hats tab.
		/// </summary>
		public GameObject mChefHatTabBgGO;
	    /// <summary>
	    /// Made active again by every SetInAppDetail call and hidden only by RefreshGoodiesCount
	    /// when no further goodies limit exists.
	    /// </summary>
	    public GameObject mPurchaseButtonGO;
	    
	    /// <summary>
	    /// Holds the price text on the cash, coin and offer tabs; on the trade and chef hats tabs
	    /// mBuyButtonCashReqText shows the price instead.
	    /// </summary>
	    public Text mBuyButtonPriceText;
	    public Text mBuyButtonCashReqText;
	    public Image mBuyButtonCashIconGO;
	    /// <summary>
	    /// Receives the price string on the trade and chef hats tabs only.
	    /// </summary>
	    public Text mSpeedUpCashText;
	    public Text mPackCountText;
	    public Text mMaxLimitText;
	    public Image mItemIcon;
		public GameObject mChefHatIcon;
		public Image mVIPPointsIcon;
		public Text mVIPPointsText;
		public Image mVIPDurationIcon;
		public Text mVIPDurationText;
		public Text mVIPCurrentBenefit;

	    private void OnEnable()
	    {
	        
	    }
	    
		/// <summary>
		/// base.Start runs first, and the text config key gains an _ipn suffix on any device that
		/// is not an iPad.
		/// </summary>
		public override void Start () 
		{
		    base.Start();

			if (SCUtilities.IsDeviceIPad())
			{
				SCTextConfigManager.Instance().ApplyTextToTextComponent(mBuyButtonPriceText, "inapp_scene_pack_price");
				SCTextConfigManager.Instance().ApplyTextToTextComponent(mBuyButtonCashReqText, "inapp_scene_pack_cash");
			}
			else 			
			{
				SCTextConfigManager.Instance().ApplyTextToTextComponent(mBuyButtonPriceText, "inapp_scene_pack_price_ipn");
				SCTextConfigManager.Instance().ApplyTextToTextComponent(mBuyButtonCashReqText, "inapp_scene_pack_cash_ipn");
			}
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mPackCountText, "inapp_scene_pack_reward");
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mMaxLimitText, "inapp_scene_ask_friend");

			mItemIcon.preserveAspect = true;
			// The chef hat icon must carry an Image component, or GetComponent returns null and
			// this line throws.
			mChefHatIcon.GetComponent<Image>().preserveAspect = true;
		}

		public void OnDestroy()
        {
			// Clears the materials on the cell image and the buy-button cash icon when the cell is
			// destroyed.
			mCellImage.material = null;
			mBuyButtonCashIconGO.material = null;
		}
		
		/// <summary>
		/// The requested highlight is ignored: the base always receives false, so tapping never
		/// highlights this cell.
		/// </summary>
		public override void OnCellSelected(bool highlightCell)
		{
			base.OnCellSelected(false);
		}
		
		public void UpdateGoodiesMaxCount()
		{
			RefreshGoodiesCount();
		}
		
		/// <summary>
		/// inShouldTakeTap is only applied on the cash, coin and offer tabs (and unknown tabs),
		/// where it sets whether the selection button responds; cellIndex matters only on the trade
		/// tab.
		/// </summary>
		public void SetInAppDetail(object inOfferdetail, SCInAppTabNames tabName, int cellIndex, bool inShouldTakeTap)
		{
			mCellObject = inOfferdetail;
			
			string packImageName = string.Empty;
			string intCashString = string.Empty; 
			string countString = string.Empty;
			uint discountPercent;
			string costString = string.Empty;
			string nameString = string.Empty;
			int hatsID = 0;
			
			SCInappPurchaseManager InAppMngr = SCInappPurchaseManager.Instance;
			// Cells are reused, so the selection and tab backgrounds are hidden and the purchase
			// button is shown again before any tab can change them.
			mSelectionGO.SetActive(false);
			mGoodyTabIncBgGO.SetActive(false);
			mChefHatTabBgGO.SetActive(false);
			mPurchaseButtonGO.SetActive(true);

			// Check if cash benefit is unlimited
			SCVIPLevelConfig vipLevelConfig = SCVIPConfigManager.Instance().GetVIPLevelConfigWithLevel(SCUserDetailsManager.Instance.GetVIPLevel());
			
			switch(tabName)
			{
			case SCInAppTabNames.eSCInAppTabCash:
			{
				SCCashStore tempCashStore = null;
				if (null != inOfferdetail)
				{
					// A direct cast, so an offer object of another type throws
					// InvalidCastException instead of being skipped.
					tempCashStore = (SCCashStore)inOfferdetail;
				}
				
				if (null != tempCashStore)
				{
					var storeID = tempCashStore.GetCashStoreID();
					// The store's own price string is preferred; when it is empty the configured
					// cost is shown with a dollar sign, for example a cost of 4.99 becomes
					// "$4.99".
					costString = InAppMngr.GetProductCostString(storeID);
					if (costString.Length == 0)
						costString = "$" + tempCashStore.GetCashCost().ToString().Trim();

					nameString = InAppMngr.GetProductPackName(storeID);
					packImageName = tempCashStore.GetCashPackImage();
					discountPercent = (uint)tempCashStore.GetCashPackDiscount();
					var userLevel = SCUserDetailsManager.Instance.GetCurrentUserLevelNumber();
					// The discount acts as a bonus on the amount: 1000 cash at 20 percent gives
					// 1000 * 1.2 = 1200, shown with group separators as "1,200" in an English
					// culture.
					countString = string.Format("{0:n0}", tempCashStore.GetCashCount(userLevel) * (1 + (discountPercent/100.0)));

					intCashString = string.Format("% {0:n2}", tempCashStore.GetCashCost());

					UIUtilities.FillImage(mItemIcon, "assets/images/ui_graphics/gameplay_scene/cash_icon.png");

					// The name label gets the count here but is set again to nameString after the
					// switch, so the count stays visible only in mPackCountText.
					mNameText.SetText(countString); 
					mBuyButtonPriceText.SetText(costString);
					UIUtilities.FillImage(mCellImage, packImageName);

					// Handling unlimited benefit
					if (vipLevelConfig != null && vipLevelConfig.GetBenefit().IsBenefitUnlimitedVIPTimeAvailable())
					{
						mVIPPointsIcon.gameObject.SetActive(false);
						mVIPDurationText.gameObject.SetActive(false);
					}
					else
					{
						mVIPPointsIcon.gameObject.SetActive(true);
						mVIPPointsText.gameObject.SetActive(true);
						mVIPDurationIcon.gameObject.SetActive(true);
						mVIPDurationText.gameObject.SetActive(true);
					}
					
					// The cost is rounded to a whole number before the VIP tables are looked up,
					// so 4.99 looks up price 5; Math.Round rounds halves to the even number, so
					// 2.5 becomes 2.
					int iapPrice = (int)System.Math.Round(tempCashStore.GetCashCost());
					mVIPPointsText.SetText(string.Format("{0:n0}", SCVIPConfigManager.Instance().GetVIPPointsForIAPPrice(iapPrice)));
					string duration = SCUtilities.GetShortStringForTime(SCVIPConfigManager.Instance().GetVIPDurationForIAPPrice(iapPrice), false);
					mVIPDurationText.SetText(duration);

					// VIP benefit
					if (SCVIPManager.Instance.IsBenefitAvailable(SCVIPBenefit.eIAPExtra))
					{
						mVIPCurrentBenefit.gameObject.SetActive(true);
						mVIPCurrentBenefit.SetText(string.Format("+{0}%", SCVIPManager.Instance.GetCurrentVIPBenefit(SCVIPBenefit.eIAPExtra).ToString()));
					}
					else
					{
						mVIPCurrentBenefit.gameObject.SetActive(false);
					}
				}
			}
				break;
				
			case SCInAppTabNames.eSCInAppTabCoins:
			{
				SCCoinStore tempCoinStore = null;
				if (null != inOfferdetail)
				{
					tempCoinStore = (SCCoinStore)inOfferdetail;
				}
				
				if (null != tempCoinStore)
				{
					var storeID = tempCoinStore.GetCoinStoreID();
					costString = InAppMngr.GetProductCostString(storeID);
					if (costString.Length == 0)
						costString = "$" + tempCoinStore.GetCoinCost().ToString().Trim();

					nameString = InAppMngr.GetProductPackName(storeID);
					packImageName = tempCoinStore.GetCoinPackImage();
					discountPercent = tempCoinStore.GetDiscountPercent();
					var userLevel = SCUserDetailsManager.Instance.GetCurrentUserLevelNumber();
					// Same bonus scaling as the cash tab: 500 coins at 10 percent gives 550.
					countString = string.Format("{0:n0}", tempCoinStore.GetCoinCount(userLevel) * (1 + (discountPercent/100.0)));
					
					intCashString = string.Format("$ {0:02}", tempCoinStore.GetCoinCost());
					
                    mNameText.SetText(countString);
                    mBuyButtonPriceText.SetText(costString);
					
					UIUtilities.FillImage(mItemIcon, "assets/images/ui_graphics/gameplay_scene/coin_icon.png");
					UIUtilities.FillImage(mCellImage, packImageName);

					// Handling unlimited benefit
					if (vipLevelConfig != null && vipLevelConfig.GetBenefit().IsBenefitUnlimitedVIPTimeAvailable())
					{
						mVIPPointsIcon.gameObject.SetActive(false);
						mVIPDurationText.gameObject.SetActive(false);
					}
					else
					{
						mVIPPointsIcon.gameObject.SetActive(true);
						mVIPPointsText.gameObject.SetActive(true);
						mVIPDurationIcon.gameObject.SetActive(true);
						mVIPDurationText.gameObject.SetActive(true);
					}

					int iapPrice = (int)System.Math.Round(tempCoinStore.GetCoinCost());
					mVIPPointsText.SetText(string.Format("{0:n0}", SCVIPConfigManager.Instance().GetVIPPointsForIAPPrice(iapPrice)));
					string duration = SCUtilities.GetShortStringForTime(SCVIPConfigManager.Instance().GetVIPDurationForIAPPrice(iapPrice), false);
					mVIPDurationText.SetText(duration);

					// VIP benefit
					if (SCVIPManager.Instance.IsBenefitAvailable(SCVIPBenefit.eIAPExtra))
					{
						mVIPCurrentBenefit.gameObject.SetActive(true);
						mVIPCurrentBenefit.SetText(string.Format("+{0}%", SCVIPManager.Instance.GetCurrentVIPBenefit(SCVIPBenefit.eIAPExtra).ToString()));
					}
					else
					{
						mVIPCurrentBenefit.gameObject.SetActive(false);
					}
				}
			}
				break;
				
			case SCInAppTabNames.eSCInAppTabTrade:
			{
				SCGoodieStore tempGoodieStore = null;
				if (null != inOfferdetail)
				{
					tempGoodieStore = (SCGoodieStore)inOfferdetail;
				}
				
				if (null != tempGoodieStore)
				{
					if(cellIndex == 0)
						nameString = CLocalizationManager.Instance().GetLocalizedStringForKey(tempGoodieStore.GetGoodieBoxName(), string.Empty);
					else
						nameString = CLocalizationManager.Instance().GetLocalizedStringForKey(tempGoodieStore.GetGoodieBoxName(), string.Empty);
					
					packImageName = tempGoodieStore.GetGoodiePackImage();
					discountPercent = (uint)tempGoodieStore.GetGoodieDiscount();
					// "Ask friends" stays as the count text when the goodie count for the player's
					// level is zero.
					countString = "Ask friends";
					var userLevel = SCUserDetailsManager.Instance.GetCurrentUserLevelNumber();
					uint goodieCount = (uint)tempGoodieStore.GetGoodieCount(userLevel);
					
					if (goodieCount > 0)
					{
						countString = string.Format("{0:n0}", goodieCount * (1 + (discountPercent/100.0)));
					}
					
					float priceValue	 = tempGoodieStore.GetGoodieCost();
					
					// The first trade cell shows "Ask"; the other cells show the cost cut to a
					// whole number, so 12.7 becomes "12".
					costString = "Ask"; 
					if(cellIndex != 0)
					{
						intCashString 	= string.Format("{0}", (uint)priceValue);
						costString 		= intCashString;
					}

                    mNameText.SetText(countString);
                    mSpeedUpCashText.SetText(costString);
					
					UIUtilities.FillImage(mItemIcon, "assets/images/ui_graphics/gameplay_scene/goodies_icon.png");
					UIUtilities.FillImage(mCellImage, packImageName);
				}
			}
				break;
				
			case SCInAppTabNames.eSCInAppTabChefHats:
			{
				// Unlike the other tabs this casts without a null check first; a null offer still
				// casts to null and is skipped, but a wrong type throws.
				var tempGoodieStore = (SCChefHatsStore)inOfferdetail;
				if (null != tempGoodieStore)
				{
					nameString = string.Empty;
					nameString = CLocalizationManager.Instance().GetLocalizedStringForKey(tempGoodieStore.GetChefHatsBoxName(), string.Empty);
					
					packImageName = tempGoodieStore.GetChefHatsPackImage();
					discountPercent = tempGoodieStore.GetChefHatsDiscount();
					uint chefCount = tempGoodieStore.GetChefHatsCount();
					// With a zero count, countString stays empty and the pack count label is
					// blank.
					if (chefCount > 0)
					{
						countString = string.Format("{0:n0}", chefCount * (1 + (discountPercent/100.0)));
					}
					
					float priceValue = tempGoodieStore.GetChefHatsCost();
					intCashString 	= string.Format("{0}",(uint)priceValue);
					costString = intCashString;
					hatsID = tempGoodieStore.GetChefHatsID();
					mNameText.SetText(countString);
					mSpeedUpCashText.SetText(costString);
					UIUtilities.FillImage(mCellImage, packImageName);
				}
			}
				break;
				
			case SCInAppTabNames.eSCInAppTabOfferPacks:
			{
				
				SCOfferStore tempOfferStore = null;
				if (null != inOfferdetail)
				{
					tempOfferStore = (SCOfferStore)inOfferdetail;
				}
				
				if (null != tempOfferStore)
				{
					var storeID = tempOfferStore.GetOfferStoreID();
					costString = InAppMngr.GetProductCostString(storeID);
					if (costString.Length == 0)
						costString = "$" + tempOfferStore.GetOfferCost().ToString().Trim();

					nameString = InAppMngr.GetProductPackName(storeID);
					packImageName = tempOfferStore.GetOfferPackImage();
					discountPercent = tempOfferStore.GetOfferPackDiscount();
					// The offer pack image fills both the cell background and the item icon.
					UIUtilities.FillImage(mCellImage, tempOfferStore.GetOfferPackImage());
					UIUtilities.FillImage(mItemIcon, tempOfferStore.GetOfferPackImage());

					mBuyButtonPriceText.SetText(costString); 

					// Handling unlimited benefit
					if (vipLevelConfig != null && vipLevelConfig.GetBenefit().IsBenefitUnlimitedVIPTimeAvailable())
					{
						mVIPPointsIcon.gameObject.SetActive(false);
						mVIPDurationText.gameObject.SetActive(false);
					}
					else
					{
						mVIPPointsIcon.gameObject.SetActive(true);
						mVIPPointsText.gameObject.SetActive(true);
						mVIPDurationIcon.gameObject.SetActive(true);
						mVIPDurationText.gameObject.SetActive(true);
					}
					
					int iapPrice = (int)System.Math.Round(tempOfferStore.GetOfferCost());
					// Unlike the cash and coin tabs, the VIP points are printed without group
					// separators.
					mVIPPointsText.SetText(SCVIPConfigManager.Instance().GetVIPPointsForIAPPrice(iapPrice).ToString());
					string duration = SCUtilities.GetShortStringForTime(SCVIPConfigManager.Instance().GetVIPDurationForIAPPrice(iapPrice), false);
					mVIPDurationText.SetText(duration);

					// Offer packs show no VIP bonus, so a reused cell hides the one a cash or coin pack set.
					mVIPCurrentBenefit.gameObject.SetActive(false);
				}
			}
				break;

			default:
				break;
			}

			// Runs for every tab after the switch and replaces whatever the case wrote to the name
			// label.
			mNameText.SetText(nameString);
			mPackCountText.SetText(countString);
			
			// Second phase: visibility per tab. The trade and chef hats tabs pay with in-game
			// currency, so every VIP label is hidden and the price moves to mBuyButtonCashReqText.
			if( tabName == SCInAppTabNames.eSCInAppTabTrade)
			{
				mVIPDurationIcon.gameObject.SetActive(false);
				mVIPDurationText.gameObject.SetActive(false);
				mVIPPointsIcon.gameObject.SetActive(false);
				mVIPPointsText.gameObject.SetActive(false);
				mVIPCurrentBenefit.gameObject.SetActive(false);

				mSelectionGO.SetActive(true);

				mBuyButtonCashReqText.gameObject.SetActive(true);
				mBuyButtonCashReqText.SetText(costString);
				
				mBuyButtonPriceText.gameObject.SetActive(false);
				
				// Trade cells other than the first are ordinary goodie packs; the first cell shows
				// the goodies limit offer.
				if(cellIndex != 0)
				{
					mSelectionGO.SetActive(true);
					mBuyButtonCashIconGO.gameObject.SetActive(true);
					
					mMaxLimitText.gameObject.SetActive(false);
					
					mGoodyTabIncBgGO.SetActive(false);
					mChefHatTabBgGO.SetActive(false);
					
					mItemIcon.gameObject.SetActive(true);
					mChefHatIcon.gameObject.SetActive(false);
				}
				else
				{
					mGoodyTabIncBgGO.SetActive(true);
					mBuyButtonCashIconGO.gameObject.SetActive(true);
					mBuyButtonCashReqText.gameObject.SetActive(true);
					mPackCountText.gameObject.SetActive(false);
					mItemIcon.gameObject.SetActive(false);
					mChefHatIcon.gameObject.SetActive(false);
					mSelectionGO.SetActive(false);
					
					mGoodyTabIncBgGO.SetActive(true);
					mChefHatTabBgGO.SetActive(false);

					// Must run after the visibility settings above, because when the limit is
					// already at its maximum it hides the buy controls and selection again.
					RefreshGoodiesCount();
				}
			}
			else if( tabName == SCInAppTabNames.eSCInAppTabChefHats)
			{
				// Disabling all VIP texts
				mVIPDurationIcon.gameObject.SetActive(false);
				mVIPDurationText.gameObject.SetActive(false);
				mVIPPointsIcon.gameObject.SetActive(false);
				mVIPPointsText.gameObject.SetActive(false);
				mVIPCurrentBenefit.gameObject.SetActive(false);

				mChefHatTabBgGO.SetActive(true);
				// Both the background and the chef hat icon are shown here, and the item icon is
				// hidden.
				mChefHatTabBgGO.SetActive(true);
				
				mBuyButtonCashReqText.gameObject.SetActive(true);
				mBuyButtonCashReqText.SetText(costString);
				
				mBuyButtonPriceText.gameObject.SetActive(false);
				
				mBuyButtonCashIconGO.gameObject.SetActive(true);
				mMaxLimitText.gameObject.SetActive(false);
				
				mPackCountText.gameObject.SetActive(true);
				mItemIcon.gameObject.SetActive(false);
				mChefHatIcon.gameObject.SetActive(true);
			}
			else
			{
				// Cash, coin, offer pack and any unlisted tab end here; mSelectionGO must carry a
				// Button or the next line throws.
				mSelectionGO.SetActive(true);
				mSelectionGO.GetComponent<Button>().interactable = inShouldTakeTap;
				mBuyButtonPriceText.gameObject.SetActive(true);
				mBuyButtonPriceText.SetText(costString);
				
				mBuyButtonCashReqText.gameObject.SetActive(false);
				mBuyButtonCashIconGO.gameObject.SetActive(false);
				mMaxLimitText.gameObject.SetActive(false);
				
				mPackCountText.gameObject.SetActive(true);
				mItemIcon.gameObject.SetActive(true);
				mChefHatIcon.gameObject.SetActive(false);
			}
		}
		
		/// <summary>
		/// GetNextGoodiesMaxLimit returning zero means no further raise exists, so the cell shows
		/// the limit-reached text, hides the cash cost and disables its buttons; otherwise it shows
		/// the cash cost of the raise.
		/// </summary>
		private void RefreshGoodiesCount()
		{
			uint goodiesCount = SCGameVariablesConfigManager.Instance().GetNextGoodiesMaxLimit();
			var maxLimitString = string.Empty;
			mMaxLimitText.gameObject.SetActive(true);
			
			if (goodiesCount > 0)
			{
				uint maxLimitValue = SCGameVariablesConfigManager.Instance().GetCashValueToIncreaseMaxLimit();				
				mBuyButtonCashReqText.SetText(string.Format("{0:n0}", maxLimitValue));
				
				string maxLimitStr = CLocalizationManager.Instance().GetLocalizedStringForKey("GOODIES_MAX_LIMIT", string.Empty);
				// Fills the localized message with the next limit and the level it belongs to, in
				// that order.
				maxLimitStr = Neuron.CUtilities.CStringWithFormat(maxLimitStr, new System.Object[]{
					SCGameVariablesConfigManager.Instance().GetNextGoodiesMaxLimit(),
					SCGameVariablesConfigManager.Instance().GetNextGoodiesMaxLimitLevel()
				});
				
				maxLimitString = maxLimitStr;
			}
			else
			{
				mBuyButtonCashIconGO.gameObject.SetActive(false);
				mBuyButtonCashReqText.gameObject.SetActive(false);
				
				mSelectionGO.SetActive(false);
				
				maxLimitString = CLocalizationManager.Instance().GetLocalizedStringForKey("GOODIES_MAX_LIMIT_REACHED", string.Empty);
				
				// mGoodyTabIncBgGO must carry a Button component for this line to work.
				mGoodyTabIncBgGO.GetComponent<Button>().interactable = false;
				mPurchaseButtonGO.SetActive(false);
			}

            mMaxLimitText.SetText(maxLimitString);
		}   
	}
}
