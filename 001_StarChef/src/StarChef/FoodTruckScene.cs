/*
 * Builds and runs the food truck dialog, which lists truck items other players have put up for
 * sale, plus up to two native ad rows, and lets the player buy them or pay cash to speed up the
 * truck's reload. The list handler asks for layout through ListItemOrder and then for each row
 * through ListItemAtIndex. ListItemOrder resets the shared row counter and the ad-row map, which
 * GetItemAtIndex then reads. A tap on a row comes back through SelectedObject and goes either to
 * the ad view, to a seller's profile visit, or to the buy path. The buy path checks storage and
 * coins, asks the food truck manager to buy, and refreshes the row in the callback. Update redraws
 * the reload countdown and speed-up cost every frame from the manager's last load time.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Neuron;
using SegTar;

namespace StarChef
{
	public class FoodTruckScene: DialogScene, ListDelegate, SelectableViewDelegate
	{
		/// <summary>
		/// Maps a list row index to the id of the native ad shown in that row. It is rebuilt by
		/// ListItemOrder on every reload, and any row not in it is a truck item row.
		/// </summary>
		private Dictionary<int, int> mNativeAdIndexIdInfos;
		public FoodTruckSceneTags m_Truck;
		public GameObject m_ListSaleItemPrefab;
		public GameObject m_ListSoldItemPrefab;
		public GameObject m_ListBuyItemPrefab;
		public GameObject m_ListFbItemPrefab;
		public GameObject m_ListNativeAdIconPrefab;
		public GameObject m_ListTruckItemPrefab;
		public GameObject m_BuyerDetailItemPrefab;
		/// <summary>
		/// Double-tap confirmation state for truck items. The first tap stores the item's info
		/// index in mTappedIndex, and only a second tap on that same index buys.
		/// </summary>
		private bool mHasTappedOnceOnTruckItem = false;
		private int mTappedIndex = -1;
		/// <summary>
		/// Double-tap confirmation state for the speed-up button. It is cleared only when the
		/// second tap goes through to SpeedUpReload.
		/// </summary>
		private bool mHasTappedOnceOnSpeedUp = false;
		/// <summary>
		/// Holds the recipe element that has the tap-to-confirm guide animation, so that animation
		/// can be removed when the pending confirmation moves to another item.
		/// </summary>
		private GameObject mTruckItemAnimationHolder = null;
		
		// Awake
		/// <summary>
		/// Raises the awake event.
		/// </summary>
		public override void Awake()
		{
			// Every tap state is reset here, so a newly opened dialog never inherits a half-done
			// double tap.
			base.Awake();
			CanCloseDialogForOutsideTap = true;
			mHasTappedOnceOnTruckItem = false;
			mTappedIndex = -1;
			mHasTappedOnceOnSpeedUp = false;
			mTruckItemAnimationHolder = null;
			mNativeAdIndexIdInfos = new Dictionary<int, int>();
	
			SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
			if (userInterfaceScene != null)
			{
				// Hides the main UI buttons while the dialog is open. OnDestroy calls the same
				// method with the first flag set back to true.
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUIButtonsVisibility (false, true, false);

				if (!SCUtilities.IsDeviceIPad()) 
				{
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuVisibility(false, true);
				}

				uint currentLevel = SCUserDetailsManager.Instance.GetCurrentLevelNumber();
				// At level 9 the dialog cannot be closed by tapping outside it. Only the close
				// button or an action that calls CloseDialog will dismiss it.
				if (currentLevel == 9)
				{
					CanCloseDialogForOutsideTap = false;
				}
			}
		}
		
		/// <summary>
		/// Undoes what Awake did to the shared UI: it shows the buttons again and, on devices other
		/// than iPad, shows the top menu again.
		/// </summary>
		public override void OnDestroy()
		{
			mNativeAdIndexIdInfos.Clear();
			SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
			if (userInterfaceScene != null)
			{
				SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUIButtonsVisibility (true, true, false);
				
				if (!SCUtilities.IsDeviceIPad()) 
				{
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().SetUITopMenuVisibility(true, true);
				}
			}
			
			base.OnDestroy();
		}
		
		// SetupScene
		/// <summary>
		/// Sets up the scene.
		/// </summary>
		public override void SetupScene()
		{
			base.SetupScene();
			// -1 means no purchase is waiting on the out-of-currency dialog.
			// BuyAnItemAtIndexWithCash checks for this value.
			_selectedIndexOfOutOfCurrency = -1;
			m_Truck.m_List.GetComponent<ListHandler>().ListDelegate = this;
			// Autoload is turned off so rows are built only by the explicit Reload at the end of
			// setup, after the delegate has been set.
			m_Truck.m_List.GetComponent<ListHandler>().autoload = false;
			m_Truck.m_List.GetComponent<UnityEngine.UI.Image>().color = UnityEngine.Color.clear;
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Truck.m_ReloadDescText, "ft_reload_desc", false, false, false);
			string reloadText = CLocalizationManager.Instance().GetLocalizedStringForKey("FT_TRUCK_LEAVES_IN", string.Empty);
			m_Truck.m_ReloadDescText.SetText(reloadText);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Truck.m_SpeedUpText, "ft_reload_cash", true, false, false);
			
			SCTextConfigManager.Instance().ApplyTextToTextComponent(m_Truck.m_HeaderText, "food_truck_hdr", false, false, false);
			m_Truck.m_HeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("ENT_FOOD_TRUCK_ONE", string.Empty));
			
			int truckType = SCFoodTruckManager.Instance.GetCurrentFoodTruckType(); 
			// Only the entity id 10087 counts as the first truck. Any other current truck type
			// shows the second front and back art.
			bool isFirstTruck = truckType == 10087;
			
			m_Truck.m_TruckFront1.SetActive(isFirstTruck);
			m_Truck.m_TruckFront2.SetActive(!isFirstTruck);
			m_Truck.m_TruckBack1.SetActive(isFirstTruck);
			m_Truck.m_TruckBack2.SetActive(!isFirstTruck);

			if (m_Truck.m_Close != null && m_Truck.m_Close.GetComponent<UnityEngine.UI.Button>() != null)
			{
				UnityEngine.UI.Button buttonObj = m_Truck.m_Close.GetComponent<UnityEngine.UI.Button>();
				// Old listeners are removed before adding new ones, so that running setup more
				// than once does not make one click fire CloseDialog or OnSpeedUpReload several
				// times.
				buttonObj.onClick.RemoveAllListeners();
				buttonObj.onClick.AddListener(() =>
				              {
					CloseDialog();
				});
			}
			
			if (m_Truck.m_SpeedUpBtn != null && m_Truck.m_SpeedUpBtn.GetComponent<UnityEngine.UI.Button>() != null)
			{
				UnityEngine.UI.Button buttonObj = m_Truck.m_SpeedUpBtn.GetComponent<UnityEngine.UI.Button>();
				buttonObj.onClick.RemoveAllListeners();
				buttonObj.onClick.AddListener(() =>
				            {
					OnSpeedUpReload();
				});
			}
			
			m_Truck.m_List.GetComponent<ListHandler>().Reload();
		}
		
		public override void DialogHideComplete(CAnimation cAnimation)
		{
			base.DialogHideComplete(cAnimation);
			
			// Stops the food truck manager's update callbacks once the dialog has finished hiding.
			// VisitProfileAtInfoIndex does the same before it closes.
			SCFoodTruckManager.Instance.RemoveAllUpdateSelectors();
		}
		
		public override void DialogShowComplete(object inObject)
		{
			base.DialogShowComplete(inObject);
		}
		
		#region List Delegate 
		public void SelectedObject(object sendingObj, object selectedObj)
		{
			SCAudioManager.SC_PLAY_SFX ("tap");
			// A tap on a seller's badge inside a row arrives as a BuyerDetail, and its infoData is
			// the truck item's info index. Any other sender passes the row index in selectedObj.
			if(sendingObj is BuyerDetail)
			{
				VisitProfileAtInfoIndex(System.Convert.ToInt32 (((BuyerDetail)sendingObj).infoData));
			}
			else
			{
				int selectedInt = System.Convert.ToInt32 (selectedObj);
				ListItemAtIndexTapEnded(sendingObj, selectedInt);
			}
		}
		
		public void Notify(object sendingObj, object obj) 
		{
		}
		#endregion
		
		//List Item Methods and Deletage Method Implimentations
		#region List Delegate Methods
		public void ListItemAtIndexTapEnded(object inObject, int inItemIndex)
		{
			// The item index is the list row. Rows found in the ad map open the native ad. All
			// other rows go to the buy path, which reads the info index from the view itself.
			if (inObject != null && inItemIndex >= 0)
			{
				if (mNativeAdIndexIdInfos.ContainsKey(inItemIndex))
				{
					StoreSceneNativeAdItem storeSceneNativeAdItem = inObject as StoreSceneNativeAdItem;
					if (storeSceneNativeAdItem != null)
					{
						SCNativeAdInfo nativeAdInfo = SCAdConfigManager.Instance.GetNativeAdInfoWithId(mNativeAdIndexIdInfos[inItemIndex]);
						if (nativeAdInfo != null)
						{
							SCAdManager.Instance.ShowNativeAdView(nativeAdInfo);
						}
					}
				}
				else
				{
					OnBuyAnItemAtIndex(inItemIndex, 0, inObject);
				}
			}
		}
		
		public void OnSpeedUpReload()
		{
			// The remaining reload time is the display time minus the seconds since the last load.
			// For example, a display time of 3600 with 3000 seconds elapsed leaves 600, which is
			// then priced in cash.
			double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
			double lastLoadTime = SCFoodTruckManager.Instance.GetItemLastLoadTime();
			int displayTotalTime = SCFoodTruckConfigManager.Instance.GetFoodTruckDisplayTime();
			
			int showRemainTime = displayTotalTime - (int)(currentTime-lastLoadTime);
			
			if(showRemainTime>0)
			{
				List<SCGameObject> SCVehicleList = (SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)SCFoodTruckManager.Instance.GetCurrentFoodTruckType()));
				
				if(SCVehicleList.Count > 0) 
				{
					SCVehicle Truck = (SCVehicle)SCVehicleList[0];
					if(Truck!=null)
					{
						int i_quickCost = (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime((uint)showRemainTime, SCTimeLinearType.eSCPurposeGeneral);
						
						//double tap intervention
						bool tapIntervention = PlayerPrefsManager.Instance().GetDoubleTapRequirementForPlayer();
						// The tap-to-confirm step applies only when the player has it enabled, the
						// speed-up is not free from the challenge event, and the player can afford
						// it. In every other case the tap goes straight to SpeedUpReload, which
						// handles a free speed-up or a lack of cash itself.
						if (tapIntervention == true && !SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup() && SCUserDetailsManager.Instance.GetCashCount() >= i_quickCost) 
						{
							if (mHasTappedOnceOnSpeedUp)
							{
								mHasTappedOnceOnSpeedUp = false;
								SpeedUpReload();
							} 
							else 
							{
								mHasTappedOnceOnSpeedUp = true;
								// The first tap only shows the confirm text and a guide animation
								// on the button. Nothing is spent until the next tap.
								SCUtilities.ShowFlyingTextForObject(m_Truck.m_SpeedUpBtn.gameObject, "TAP_TO_CONFIRM", false);
								AnimationManager.Instance().LoadGuideAnimationForElement(m_Truck.m_SpeedUpBtn.gameObject, "guide/button_resize_anim", true, null);
							}
						} 
						else 
						{
							SpeedUpReload();
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Performs the speed-up. It works out the remaining time and cost again rather than
		/// trusting the values from the tap, and it acts on the first vehicle found for the current
		/// truck type.
		/// </summary>
		public void SpeedUpReload()
		{
			double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
			double lastLoadTime = SCFoodTruckManager.Instance.GetItemLastLoadTime();
			int displayTotalTime = SCFoodTruckConfigManager.Instance.GetFoodTruckDisplayTime();
			
			int showRemainTime = displayTotalTime - (int)(currentTime-lastLoadTime);
			
			if(showRemainTime>0)
			{
				List<SCGameObject>SCVehicleList = (SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)SCFoodTruckManager.Instance.GetCurrentFoodTruckType()));
				
				if(SCVehicleList.Count > 0) 
				{
					SCVehicle Truck = (SCVehicle)SCVehicleList[0];
					if(Truck!=null)
					{
						int i_quickCost = (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime((uint)showRemainTime, SCTimeLinearType.eSCPurposeGeneral);
						if( SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup())
						{
							// While the challenge event's free speed-up is on, the cost is 0. This
							// makes the cash check always pass and skips the VIP money-back
							// branch.
							i_quickCost = 0;
						}

						if(SCUserDetailsManager.Instance.GetCashCount() >= i_quickCost)
						{
							// VIP money-back is worked out from the real cost and placed on the
							// first collectible entity of the queried list, then a dialog shows
							// it. If that list is empty, no money-back is given.
							if(SCVIPManager.Instance.IsBenefitAvailable(SCVIPBenefit.mSpeedUpTimeMoneyBack) && i_quickCost > 0)
							{
								int moneyValueBack = SCVIPManager.Instance.GetMoneyBackValue(SCVIPManager.Instance.GetCurrentVIPBenefit(SCVIPBenefit.mSpeedUpTimeMoneyBack), i_quickCost);
								SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
								List<SCGameEntity> collectibles = SCGameEntityManager.Instance.GetGameEntityList(SCGameEntityTypes.eSCGameEntityTypeCollectible, 7);
								if(collectibles.Count>0)
								{
									SCGameEntity collectible = collectibles[0];
									if(collectible != null)
									{
										SCCollectiblesConfigManager.Instance().UpdateCollectibleToBeCollected(collectible.GetEntityID(), moneyValueBack, false);
										SCVIPManager.Instance.SetIsVIPRewardCollected(false);
										userInterfaceScene.ShowVIPMoneyBackDialog(collectible.GetEntityID(), moneyValueBack, false);
									}
								}
							}

							// Cash is spent after the money-back is set up. It is spent even when
							// the cost is 0 in the free case, and that use is then counted toward
							// the event.
							SCUserDetailsManager.Instance.SpendCash(i_quickCost, true);
							
							if(SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup())
							{
								SCRevChefChallengeEventManager.Instance().AddToFreeSkipOrSpeedupCount();
							}

							SCEventManager.Instance.SendCashSinksByLevelEvent(19, i_quickCost);
							
							SCEventManager.Instance.SendInstantOptionUsedEvent(8, "FoodTruck_Instant" , i_quickCost);
							SCEventManager.Instance.SendChefsStore_FoodTruckSpeedupEvent(i_quickCost);

							// The truck is refreshed from the server only when it is currently
							// following its path. In both cases it is then parked with a duration
							// of 1.
							if(Truck.IsFollowPathOn())
							{
								SCFoodTruckManager.Instance.FetchAllItemsFromServer();
							}
							Truck.SetParkOn();
							Truck.SetParkDuration(1);
							
							SCAudioManager.SC_PLAY_SFX ("starchef_tap_truckrunning");
						}
						else
						{
							// When the player lacks cash, the truck is parked and the in-app cash
							// store opens. The dialog closes after either branch.
							Truck.SetParkOn();
							SCAudioManager.SC_PLAY_SFX ("tap");
							SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowInAppScene(SCCurrencyType.eSCCurrencyCash);
						}
						CloseDialog();
					}
				}
			}
		}
		#endregion
		
		//Buy Mthods Implementation
		#region Buy Mthods Implementation
		private int _selectedIndexOfOutOfCurrency;
		/// <summary>
		/// mDefaultSlotCount is declared here. The fill code compares info indexes against the
		/// literal 15 instead of using this constant.
		/// </summary>
		private const int mDefaultSlotCount = 16;
		/// <summary>
		/// Handles a tap on a truck item row. It acts only on items that are still kept for sale
		/// and not yet sent to the server, so sold rows and pending rows ignore the tap.
		/// </summary>
		public void OnBuyAnItemAtIndex(int inItemIndex, int inCoinCredited, object inObject)
		{
			SelectableView selectableView = inObject as SelectableView;
			// The view's infoData is the index into the manager's item list. A view with no
			// SelectableView component would fail right here.
			int infoIndex = System.Convert.ToInt32(selectableView.infoData);
			if (infoIndex < SCFoodTruckManager.Instance.GetFoodTruckItemCount())
			{
				SCFoodTruckItemInfo foodTruckItemInfo = SCFoodTruckManager.Instance.GetFoodTruckInfo(infoIndex);
				if (foodTruckItemInfo != null && foodTruckItemInfo.mItemStatus == SCFoodTruckItemStatus.eSCFoodTruckItemStateKeptForSale && !foodTruckItemInfo.mIsSentToServer)

				{
					//double tap intervention
					bool tapIntervention = PlayerPrefsManager.Instance().GetDoubleTapRequirementForPlayer();

					if (tapIntervention == true) 
					{
						StoreSceneTruckItem storeSceneTruckItem = (StoreSceneTruckItem)inObject;
						// A second tap confirms only if it is on the same info index. A tap on a
						// different item instead moves the pending confirmation and the guide
						// animation to that item.
						if (mHasTappedOnceOnTruckItem == true && infoIndex == mTappedIndex)
						{
							mHasTappedOnceOnTruckItem = false;
							mTappedIndex = -1;
							BuyAnItemAtInfoIndex(infoIndex, inCoinCredited);
						} 
						else 
						{
							mHasTappedOnceOnTruckItem = true;
							mTappedIndex = infoIndex;
							if (mTruckItemAnimationHolder != null)
							{
								mTruckItemAnimationHolder.RemoveAllAnimations();
							}
							SCUtilities.ShowFlyingTextForObject(storeSceneTruckItem.m_ItemBuyBoard.gameObject, "TAP_TO_CONFIRM", false);
							AnimationManager.Instance().LoadGuideAnimationForElement(storeSceneTruckItem.m_SaleSceneRecipe, "guide/button_resize_anim", true, null);
							mTruckItemAnimationHolder = storeSceneTruckItem.m_SaleSceneRecipe;
						}
					} 
					else 
					{
						BuyAnItemAtInfoIndex(infoIndex, inCoinCredited);
					}
				}
			}
		}
		

		/// <summary>
		/// Buys one item after checking storage and coins. The actual purchase goes through
		/// RequestForPurchaseOfItem, whose callback refreshes the row through
		/// UpdateElementAtInfoIndex.
		/// </summary>
		public void BuyAnItemAtInfoIndex(int inInfoIndex, int inCoinCredited)
		{		
			if (inInfoIndex < SCFoodTruckManager.Instance.GetFoodTruckItemCount())
			{
				SCFoodTruckItemInfo foodTruckItemInfo = SCFoodTruckManager.Instance.GetFoodTruckInfo(inInfoIndex);
				if (foodTruckItemInfo != null && foodTruckItemInfo.mItemStatus == SCFoodTruckItemStatus.eSCFoodTruckItemStateKeptForSale && !foodTruckItemInfo.mIsSentToServer)
				{
					bool hasStorageSpace = false;
					SCStorageSubTypes storageType = SCStorageSubTypes.eSCStorageTypeNone;

					if (SCGameEntity.GetGameEntityType((uint)foodTruckItemInfo.mItermID) == SCGameEntityTypes.eSCGameEntityTypeRecipe)
					{
 						int recipeCount = SCGameStateManager.Instance.GetAvailableRecipeCount();
						int maximumRecipeCount = SCGameStateManager.Instance.GetMaxAvailableRecipeCount();
						// Storage is full when current count plus the lot size goes over the cap.
						// For example, 95 recipes plus a lot of 10 against a cap of 100 gives 105
						// > 100, so there is no space. An exact fill to 100 is still allowed.
						int totalRecipeCount = recipeCount + foodTruckItemInfo.mSaleCount;
						hasStorageSpace = (totalRecipeCount > maximumRecipeCount) ? false : true;
						storageType = SCStorageSubTypes.eSCStorageTypePantry;
					} 
					else if (SCGameEntity.GetGameEntityType((uint)foodTruckItemInfo.mItermID) == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
					{
						int hotPotCount = SCGameStateManager.Instance.GetAvailableWoodenCabinetIngredientsCount();
						int maximumHotPotCount = SCGameStateManager.Instance.GetMaxWoodenCabinetIngredientsCount();
						int totalHotPotCount = hotPotCount + foodTruckItemInfo.mSaleCount;
						hasStorageSpace = (totalHotPotCount > maximumHotPotCount) ? false : true;
						storageType = SCStorageSubTypes.eSCStorageTypeWoodenCabinet;
					}

					// Entities that are neither recipes nor farm items keep hasStorageSpace false,
					// so they always reach the storage-full dialog with the None storage type.
					if (hasStorageSpace)
					{
						int usercoinsCount = SCUserDetailsManager.Instance.GetCoinsCount();
						int pendingItemsPriceCount = SCFoodTruckManager.Instance.GetAllPendingItemsPriceCount();
						// Coins already committed to pending purchases are taken off the balance
						// first. With 500 coins, 200 pending and a price of 250, the 300 left is
						// enough. At a price of 350 the out-of-currency dialog opens, asking for
						// 350 + 200 = 550.
						usercoinsCount -= pendingItemsPriceCount;
						if (usercoinsCount >= foodTruckItemInfo.mSalePrice) 
						{
							GameObject elementObject = GetListItemWithInfoIndex(inInfoIndex);
							if (elementObject != null)
							{
								// In strict purchase mode this method only starts the busy
								// animation on the row's rotating item. No purchase request is
								// sent from this branch.
								if(SCGameVariablesConfigManager.Instance().IsStrictPurchaseFromFoodTruck())
								{
									AnimationManager.Instance().LoadAnimationForElement(elementObject.GetComponent<StoreSceneTruckItem>().m_RotatingItem, "ui/connection_busy_anim", string.Empty, "assets/images/ui_graphics/chefs_store_ui", true, 1, null);
								}
								else
								{
									CPoint startPosition = SCUserInterfaceManager.Instance().GetUIPoint(CGeometry.CPointZero);
									SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)foodTruckItemInfo.mItermID);
									if (gameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
									{
										// Farm items go through a second check against the
										// backyard's expected storage count, not the cabinet count
										// used above. They can still be refused at this point.
										if (SCBackYardManager.Instance.GetExpectedStorageCount() + foodTruckItemInfo.mSaleCount <= SCGameStateManager.Instance.GetMaxWoodenCabinetIngredientsCount())
										{
											SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowStorageCollectionUI(gameEntity, elementObject.transform.position, foodTruckItemInfo.mSaleCount, false, null);
											SCFoodTruckManager.Instance.RequestForPurchaseOfItem(inInfoIndex, inCoinCredited, new CSelectorWithParam(delegate(object inData) {
												UpdateElementAtInfoIndex(inData);
											}));
										} 
										else 
										{
											SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowStorageFullDialog((int)storageType);
										}
									} 
									else 
									{
										SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowStorageCollectionUI(gameEntity, elementObject.transform.position, foodTruckItemInfo.mSaleCount, false, null);
										SCFoodTruckManager.Instance.RequestForPurchaseOfItem(inInfoIndex, inCoinCredited, new CSelectorWithParam(delegate(object inData) {
											UpdateElementAtInfoIndex(inData);
										}));
									}
								}
							}
							
							// These activity records run whenever the coin check passes, even if
							// the row was not found or the farm-item storage check then refused
							// the purchase.
							GameLearningDataManager.Instance.TrackGameActivity(eGameActivityType.eTrading);
							GameLearningDataManager.Instance.TrackGameActivity(eGameActivityType.ePayer);
						} 
						else
						{
							// Stores which item to retry. The out-of-currency dialog calls
							// BuyAnItemAtIndexWithCash when the player converts currency.
							_selectedIndexOfOutOfCurrency = inInfoIndex;
							SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowOutOfCurrencyDialog(SCCurrencyType.eSCCurrencyCoins, (uint)(foodTruckItemInfo.mSalePrice+pendingItemsPriceCount), new CSelectorWithParam(BuyAnItemAtIndexWithCash),null);
						}
					} 
					else 
					{
						SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowStorageFullDialog((int)storageType);
					}
				}
			}
		}
		
		/// <summary>
		/// Callback from the out-of-currency dialog. It retries the stored item, passes the coins
		/// the dialog reports as the credited amount, and then clears the stored index so the retry
		/// runs at most once.
		/// </summary>
		public void BuyAnItemAtIndexWithCash(object inData)
		{
			OutOfCurrencyDialog ofcDiaog = (OutOfCurrencyDialog)inData;
			int requiredCoins = 0;
			if(ofcDiaog != null)
			{
				requiredCoins = (int)ofcDiaog.GetCoinsRequired();
			}
			
			if(_selectedIndexOfOutOfCurrency >= 0)
			{
				BuyAnItemAtInfoIndex(_selectedIndexOfOutOfCurrency,requiredCoins);
			}
			_selectedIndexOfOutOfCurrency = -1;
		}
		
		public void UpdateItemAllItems(object inData)
		{
			m_Truck.m_List.GetComponent<ListHandler>().Reload();
		}
		
		/// <summary>
		/// Purchase callback. inData must be a boxed int info index. The row is rebuilt in place
		/// from its current status, so a bought item turns into the sold layout.
		/// </summary>
		public void UpdateElementAtInfoIndex(object inData)
		{
			int infoIndex = (int)inData;
			GameObject selectedListItem = GetListItemWithInfoIndex(infoIndex);
			if (selectedListItem != null && selectedListItem.transform.childCount > 0)
			{
				GameObject selectedElement = selectedListItem.transform.GetChild(0).gameObject;
				StoreSceneTruckItem truckItem = selectedElement.GetComponent<StoreSceneTruckItem>();
				// The row's element can be either a truck item or a sold item, so both component
				// types are tried. The stored itemData row index is reused for the rebuild.
				if (truckItem != null && System.Convert.ToInt32(truckItem.infoData) == infoIndex)
				{
					FillElementWithInfoAtIndex(selectedListItem, System.Convert.ToInt32(truckItem.itemData), System.Convert.ToInt32(truckItem.infoData));
				}
				else
				{
					StoreSceneSoldItem soldItem = selectedElement.GetComponent<StoreSceneSoldItem>();
					if (soldItem != null && System.Convert.ToInt32(soldItem.infoData) == infoIndex)
					{
						FillElementWithInfoAtIndex(selectedListItem, System.Convert.ToInt32(soldItem.itemData), System.Convert.ToInt32(soldItem.infoData));
					}
				}
			}
			
		} 
	#endregion
	
		//Visit Profile
		#region Visit Profile
		public  void VisitProfileAtInfoIndex(int inInfoIndex)
		{
			
			// Indexes outside the manager's list are ignored, as are items with an empty seller
			// id, because there is no profile to visit for them.
			if (inInfoIndex < SCFoodTruckManager.Instance.GetFoodTruckItemCount())
			{
				SCFoodTruckItemInfo itemInfo = SCFoodTruckManager.Instance.GetFoodTruckInfo(inInfoIndex);
				
				if(itemInfo.mSellerId.Length > 0 )
				{
					SCEventManager.Instance.SendFoodTruck_PlayerVisitEvent();
					
					SCUserStateManager.Instance.SetVisitSource(SCFriendVisitSource.eSCFriendVisitSourceFoodTruck);
					SCUserStateManager.Instance.SetFriendName(itemInfo.mSellerName);
					
					(Neuron.CSceneManager.Instance().CurrentScene().gameObject.GetComponent<SCMainScene>()).LoadTempIntroScene();
					
					// The friend's restaurant is opened 0.1 seconds after the temporary intro
					// scene is loaded. The lambda captures itemInfo, so it uses the seller id read
					// here.
					LeanTween.delayedCall(0.1f, () =>
					                      {
						SCUserInterfaceScene userInterfaceScene = SCUserInterfaceManager.Instance().GetUserInterfaceScene();
						userInterfaceScene.ShowFriendRestaurantWithID(itemInfo.mSellerId);
						
					});
					
					SCFoodTruckManager.Instance.RemoveAllUpdateSelectors();
					CloseDialog();
				}
				
			}
			
		}
		#endregion
		
		//Helper Methods and Down Side Scene Seting Up Must be here
		#region Helper Methods
		public GameObject GetListItemWithInfoIndex(int inInfoIndex)
		{
			// Scans the list content for the wrapper whose first child carries the given info
			// index. It returns the wrapper, not the element, or null if no row matches. Native ad
			// rows have neither component and are skipped.
			GameObject objectFound = null;
			RectTransform contentTrans = m_Truck.m_List.GetComponent<UnityEngine.UI.ScrollRect>().content;
			for (int i = 0; i < contentTrans.childCount; i++)
			{
				GameObject listItem = contentTrans.GetChild(i).gameObject;
				if (listItem.transform.childCount > 0)
				{
					GameObject element = listItem.transform.GetChild(0).gameObject;
					
					// ONLY CHECK SALE, SOLD AT THIS MOMENT
					StoreSceneTruckItem truck = element.GetComponent<StoreSceneTruckItem>();
					if (truck != null && System.Convert.ToInt32(truck.infoData) == inInfoIndex)
					{
						objectFound = listItem;
						break;
					}
					
					StoreSceneSoldItem sold = element.GetComponent<StoreSceneSoldItem>();
					if (sold != null && System.Convert.ToInt32(sold.infoData) == inInfoIndex)
					{
						objectFound = listItem;
						break;
					}
				}
			}
			return objectFound;
		}
		
		/// <summary>
		/// Next truck item info index to hand out. ListItemOrder sets it back to 0, and
		/// GetItemAtIndex advances it for each truck row it builds.
		/// </summary>
		private int mInfoIndex;
		public GameObject GetItemAtIndex(int inX, int inY)
		{
			GameObject item = null;
			Vector2 itemOrder = m_Truck.m_List.GetComponent<ListHandler>().ItemOrder;
			// With one column, the row index equals inY. Truck rows get info indexes in the order
			// they are requested, so rows must be requested once each, counting up from 0, after
			// ListItemOrder.
			int index = inX + inY * (int)itemOrder.x;
			if (mNativeAdIndexIdInfos.ContainsKey(index))
			{
				SCNativeAdInfo nativeAdInfo = SCAdConfigManager.Instance.GetNativeAdInfoWithId(mNativeAdIndexIdInfos[index]);
				if (nativeAdInfo != null)
				{
					// Ad rows are a bare RectTransform wrapper holding the ad prefab. The prefab's
					// itemData is the row index and its infoData is the ad id.
					item = new GameObject("list_truck_special_item", new System.Type[]{ typeof(RectTransform) });
					GameObject itemPrefab = GameObject.Instantiate(m_ListNativeAdIconPrefab) as GameObject;
					StoreSceneNativeAdItem storeSceneNativeAdItem = itemPrefab.GetComponent<StoreSceneNativeAdItem>(); 
					storeSceneNativeAdItem.SetDelegate(this);
					storeSceneNativeAdItem.itemData = index;
					storeSceneNativeAdItem.infoData = nativeAdInfo.GetId();
					itemPrefab.transform.SetParent(item.transform);
					itemPrefab.transform.localPosition = Vector3.zero;
					itemPrefab.transform.localScale = Vector3.one;
					FillNativeAdInfoForElement(item, nativeAdInfo);
				}
			}
			else if (mInfoIndex < SCFoodTruckManager.Instance.GetFoodTruckItemCount())
			{
				item = new GameObject("list_truck_item", new System.Type[]{ typeof(RectTransform) });
				RectTransform rect = item.GetComponent<RectTransform>();
				// Truck rows take their wrapper size from the native ad prefab's rect. The child
				// element is then built by FillElementWithInfoAtIndex.
				rect.sizeDelta = this.m_ListNativeAdIconPrefab.GetComponent<RectTransform>().rect.size;
				FillElementWithInfoAtIndex(item, index, mInfoIndex);
				mInfoIndex++;
			}
			return item;
		}
		
		public void FillElementWithInfoAtIndex(GameObject inObj, int inItemIndex, int inInfoIndex)
		{
			SCFoodTruckItemInfo itemInfo = SCFoodTruckManager.Instance.GetFoodTruckInfo(inInfoIndex);
			SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)itemInfo.mItermID);
			
			if (inObj.transform.childCount > 0)
			{
				// The old element is destroyed immediately instead of at the end of the frame.
				// That way the new prefab becomes child 0, which GetListItemWithInfoIndex and
				// UpdateElementAtInfoIndex depend on.
				GameObject.DestroyImmediate(inObj.transform.GetChild(0).gameObject);			
			}   
			
			if (itemInfo.mItemStatus == SCFoodTruckItemStatus.eSCFoodTruckItemStateKeptForSale)
			{
				GameObject itemPrefab = GameObject.Instantiate(m_ListTruckItemPrefab) as GameObject;
				StoreSceneTruckItem storeSceneTruckItem = itemPrefab.GetComponent<StoreSceneTruckItem>(); 
				storeSceneTruckItem.SetDelegate(this);
				storeSceneTruckItem.itemData = inItemIndex;
				storeSceneTruckItem.infoData = inInfoIndex;
				itemPrefab.transform.SetParent(inObj.transform);
				itemPrefab.transform.localPosition = Vector3.zero;
				itemPrefab.transform.localScale = Vector3.one;
				
				// A non-empty seller id means the item has a seller whose profile can be visited.
				// Rows without one hide the visit animation.
				if (itemInfo.mSellerId.Length > 0) //is Friend is selling
				{
					storeSceneTruckItem.m_ItemVisitAnim.RemoveAllChilds();
					AnimationManager.Instance().LoadAnimationForElement(storeSceneTruckItem.m_ItemVisitAnim, 
					                                                    "ui/player_visit_anim", string.Empty, "assets/images/ui_graphics/chefs_store_ui", false, 1, null);
					storeSceneTruckItem.m_ItemVisitAnim.GetComponent<UnityEngine.UI.Image>().color = Color.clear;
					
					// The buyer badge sits three levels down inside the loaded visit animation. An
					// existing one is reused, and a new one is made only when that slot is empty.
					// Its infoData lets SelectedObject route badge taps to the profile visit.
					GameObject visitAnimation = storeSceneTruckItem.m_ItemVisitAnim.transform.childCount > 0 ? storeSceneTruckItem.m_ItemVisitAnim.transform.GetChild(0).gameObject : null;
					if (visitAnimation != null)
					{
						GameObject visitDetailObj = visitAnimation.transform.childCount > 0 ? visitAnimation.transform.GetChild(0).gameObject : null;
						if (visitDetailObj != null)
						{
							GameObject buyerDetail = visitDetailObj.transform.childCount > 0 ? visitDetailObj.transform.GetChild(0).gameObject : null;
							if (buyerDetail == null)
							{
								buyerDetail = GameObject.Instantiate(m_BuyerDetailItemPrefab) as GameObject;
								buyerDetail.transform.SetParent(visitDetailObj.transform);
								buyerDetail.transform.localPosition = Vector3.zero;
								buyerDetail.transform.localScale=Vector3.one;
							}
							
							BuyerDetail buyerInfo = buyerDetail.GetComponent<BuyerDetail>();
							buyerInfo.SetDelegate(this);
							buyerInfo.itemData = inItemIndex;
							buyerInfo.infoData = inInfoIndex;
							
							SCTextConfigManager.Instance().ApplyTextToTextComponent(buyerInfo.m_PlayerName, "cs_buy_name", false, false, false);
							DynamicTextImage.AddDynamicTextImageToText(buyerInfo.m_PlayerName, 1, true);
							buyerInfo.m_PlayerName.SetText(itemInfo.mSellerName);								
							PlayerInfoLoader.LoadPlayerInfo(buyerInfo.m_PlayerPhoto.GetComponent<UnityEngine.UI.Image>(), buyerInfo.m_PlayerName, 
							                                itemInfo.mSellerId, itemInfo.mSellerFBId, string.Empty, itemInfo.mSellerName);   
						}
					}
				}
				else
				{
					storeSceneTruckItem.m_ItemVisitAnim.SetActive(false);
				}
				
				// Info indexes 16 and above use the green price board graphic. Lower indexes keep
				// the prefab's default board.
				if (inInfoIndex > 15)
				{
					storeSceneTruckItem.m_ItemBuyBoard.SetGraphics(new List<string>() { "assets/images/ui_graphics/chefs_store_ui/price_board_green_n.png" } );
				} 
				
				SCTextConfigManager.Instance().ApplyTextToTextComponent(storeSceneTruckItem.m_SaleSceneCoinValue, "cs_coin_val", true, false, false);
				SCTextConfigManager.Instance().ApplyTextToTextComponent(storeSceneTruckItem.m_SaleSceneCountValue1,"cs_count_val", true, false, false);
				
				if (gameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe)
				{
					storeSceneTruckItem.m_SaleSceneRecipe.GetComponent<UnityEngine.UI.Image>().color = Color.white;
					SCGameObjectManager.Instance.FillRecipeForElement(storeSceneTruckItem.m_SaleSceneRecipe.GetComponent<UnityEngine.UI.Image>(), 
					                                                  itemInfo.mItermID, 
					                                                  SCCookStates.eSCCookStateComplete, 
					                                                  true, 
					                                                  delegate(Texture2D texObj) {
						// Each texture name loaded for a recipe is recorded at most once in the
						// shared mLoadedTextureNames list.
						if (mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name))
						{
							mLoadedTextureNames.Add(texObj.name);
						}
					});
				} 
				else if (gameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
				{
					LoadEntityImageToElement(gameEntity, storeSceneTruckItem.m_SaleSceneRecipe.GetComponent<UnityEngine.UI.Image>(), false, "FoodTruckScene/");
				}

				storeSceneTruckItem.m_SaleSceneCountValue1.SetText(string.Format("{0:n0}x", itemInfo.mSaleCount));
				storeSceneTruckItem.m_SaleSceneCoinValue.SetText(string.Format("{0:n0}", itemInfo.mSalePrice));
				
				// Show discount percentage
				int discountPercentageConfigValue = SCGameVariablesConfigManager.Instance().GetShouldShowFoodTruckDiscountPercent_New();
				if (discountPercentageConfigValue > 0)
				{
					int itemMaximumPrice = (int)gameEntity.GetMaximumSalePrice();
					int originalItemPrice = itemMaximumPrice * itemInfo.mSaleCount;
					// The discount is measured against the maximum unit price times the lot size,
					// rounded down. For example, a max price of 10 and a count of 5 give 50; a
					// sale price of 40 gives floor(10 * 100 / 50) = 20 percent.
					int itemDiscountPercentageValue = (int)System.Math.Floor(((float)(originalItemPrice - itemInfo.mSalePrice) * 100.0f / (float)originalItemPrice));
					int minimumDiscountPercentageConfigValue = SCGameVariablesConfigManager.Instance().GetFoodTruckMinimumDiscountPercent();
					int maximumDiscountPercentageConfigValue = SCGameVariablesConfigManager.Instance().GetFoodTruckMaximumDiscountPercent();
					
					SCTextConfigManager.Instance().ApplyTextToTextComponent(storeSceneTruckItem.m_DiscountBadgeText, "cs_percent_val", false, false, false);
					
					// A discount at or above the maximum threshold shows the red badge, even when
					// it equals the maximum exactly. The yellow badge covers the band from the
					// minimum threshold up to the maximum, and anything below the minimum hides
					// the badge.
					if (itemDiscountPercentageValue >= maximumDiscountPercentageConfigValue)
					{
						storeSceneTruckItem.m_DiscountBadgeRed.SetActive(true);
						storeSceneTruckItem.m_DiscountBadgeYellow.SetActive(false);
						storeSceneTruckItem.m_DiscountBadgeText.SetText("% " + CLocalizationManager.Instance().GetLocalizedStringForKey("FOOD_TRUCK_OFF",string.Empty));
					} 
					else if (itemDiscountPercentageValue >= minimumDiscountPercentageConfigValue 
					         && itemDiscountPercentageValue <= maximumDiscountPercentageConfigValue)
					{
						storeSceneTruckItem.m_DiscountBadgeRed.SetActive(false);
						storeSceneTruckItem.m_DiscountBadgeYellow.SetActive(true);
						storeSceneTruckItem.m_DiscountBadgeText.SetText("% " + CLocalizationManager.Instance().GetLocalizedStringForKey("FOOD_TRUCK_OFF", string.Empty));
					} 
					else 
					{
						storeSceneTruckItem.m_DiscountBadgeRed.SetActive(false);
						storeSceneTruckItem.m_DiscountBadgeYellow.SetActive(false);
						storeSceneTruckItem.m_DiscountBadgeText.gameObject.SetActive(false);
					}
				} 
				else 
				{
					storeSceneTruckItem.m_DiscountBadgeRed.SetActive(false);
					storeSceneTruckItem.m_DiscountBadgeYellow.SetActive(false);
					storeSceneTruckItem.m_DiscountBadgeText.gameObject.SetActive(false);
				}
				
				// The rotating busy indicator starts hidden. Only strict purchase mode turns it
				// on.
				storeSceneTruckItem.m_RotatingItem.SetActive(false);
			}
			else
			{
				// Every status other than kept-for-sale uses the sold layout. The row still gets
				// the seller badge, the price, the count and a grey bottom panel.
				GameObject itemPrefab = GameObject.Instantiate(m_ListSoldItemPrefab) as GameObject;
				StoreSceneSoldItem storeSceneSoldItem = itemPrefab.GetComponent<StoreSceneSoldItem>(); 
				storeSceneSoldItem.SetDelegate(this);
				storeSceneSoldItem.itemData = inItemIndex;
				storeSceneSoldItem.infoData = inInfoIndex;
				itemPrefab.transform.SetParent(inObj.transform);
				itemPrefab.transform.localPosition = Vector3.zero;
				itemPrefab.transform.localScale = Vector3.one;
				
				if (itemInfo.mSellerId.Length > 0) //is Friend is selling
				{
					
					storeSceneSoldItem.m_SoldSceneVisitAnim.RemoveAllChilds();
					AnimationManager.Instance().LoadAnimationForElement(storeSceneSoldItem.m_SoldSceneVisitAnim, 
					                                                    "ui/player_visit_anim", string.Empty, "assets/images/ui_graphics/chefs_store_ui", false, 1, null);
					storeSceneSoldItem.m_SoldSceneVisitAnim.GetComponent<UnityEngine.UI.Image>().color = Color.clear;
					
					GameObject visitAnimation = storeSceneSoldItem.m_SoldSceneVisitAnim.transform.childCount > 0 ? storeSceneSoldItem.m_SoldSceneVisitAnim.transform.GetChild(0).gameObject : null;
					
					if (visitAnimation != null)
					{
						GameObject visitDetailObj = visitAnimation.transform.childCount > 0 ? visitAnimation.transform.GetChild(0).gameObject : null;
						if (visitDetailObj != null)
						{
							GameObject buyerDetail = visitDetailObj.transform.childCount > 0 ? visitDetailObj.transform.GetChild(0).gameObject : null;
							if (buyerDetail == null)
							{
								buyerDetail = GameObject.Instantiate(m_BuyerDetailItemPrefab) as GameObject;
								buyerDetail.transform.SetParent(visitDetailObj.transform);
								buyerDetail.transform.localPosition = Vector3.zero;
								buyerDetail.transform.localScale=Vector3.one;
							}
							BuyerDetail buyerInfo = buyerDetail.GetComponent<BuyerDetail>();
							buyerInfo.SetDelegate(this);
							buyerInfo.itemData = inItemIndex;
							buyerInfo.infoData = inInfoIndex;
							
							SCTextConfigManager.Instance().ApplyTextToTextComponent(buyerInfo.m_PlayerName, "cs_buy_name", false, false, false);
							DynamicTextImage.AddDynamicTextImageToText(buyerInfo.m_PlayerName, 1, true);
							buyerInfo.m_PlayerName.SetText(itemInfo.mSellerName);								
							PlayerInfoLoader.LoadPlayerInfo(buyerInfo.m_PlayerPhoto.GetComponent<UnityEngine.UI.Image>(), buyerInfo.m_PlayerName, 
							                                itemInfo.mSellerId, itemInfo.mSellerFBId, string.Empty, itemInfo.mSellerName);   
						}
					}
				}
				else
				{
					storeSceneSoldItem.m_SoldSceneVisitAnim.SetActive(false);
				}
				//UPDATE VIEW
				SCTextConfigManager.Instance().ApplyTextToTextComponent(storeSceneSoldItem.m_SoldSceneCoinValue, "cs_coin_val", true, false, false);
				storeSceneSoldItem.m_SoldSceneCoinValue.SetText(string.Format("{0:n0}", itemInfo.mSalePrice));
				SCTextConfigManager.Instance().ApplyTextToTextComponent(storeSceneSoldItem.m_SoldSceneCoinValue, "cs_count_val", true, false, false);
				
				// The sold-out event is sent each time a sold row is filled for any status other
				// than purchased, so it fires again on every reload.
				if (itemInfo.mItemStatus != SCFoodTruckItemStatus.eSCFoodTruckItemStatePurchased)
				{
					SCEventManager.Instance.SendChefStore_FoodTruckSoldOutSlotEvent(gameEntity.GetEntityName(), itemInfo.mSaleCount, itemInfo.mSalePrice);
				}
				
				// The sold layout hides the price panel, the sold banner and the already-purchased
				// text, and shows the sold panel with the localized SOLD text.
				storeSceneSoldItem.m_PricePanel.gameObject.SetActive(false);
				storeSceneSoldItem.m_SoldPanel.gameObject.SetActive(!false);
				storeSceneSoldItem.m_SoldBanner.gameObject.SetActive(false);
				storeSceneSoldItem.m_SoldSceneAlreadyPurchasedText.gameObject.SetActive(false);
				storeSceneSoldItem.m_SoldPanelSoldText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("SOLD",string.Empty));
				
				if (gameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe)
				{
					storeSceneSoldItem.m_SoldSceneRecipe.GetComponent<UnityEngine.UI.Image>().color = Color.white;
					SCGameObjectManager.Instance.FillRecipeForElement(storeSceneSoldItem.m_SoldSceneRecipe.GetComponent<UnityEngine.UI.Image>(), itemInfo.mItermID, SCCookStates.eSCCookStateComplete, true, 
					                                                  delegate(Texture2D texObj) {
						if (mLoadedTextureNames != null && texObj != null && !mLoadedTextureNames.Contains(texObj.name))
						{
							mLoadedTextureNames.Add(texObj.name);
						}
					});
				} 
				else if (gameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
				{
					LoadEntityImageToElement(gameEntity, storeSceneSoldItem.m_SoldSceneRecipe.GetComponent<UnityEngine.UI.Image>(), false, "FoodTruckScene/");
				}
				if (inInfoIndex > 15)
				{
					storeSceneSoldItem.m_PricePanel.gameObject.SetGraphics(new List<string>() { "assets/images/ui_graphics/common/button_glow.png" } );
				}
				storeSceneSoldItem.m_SoldSceneCountValue.SetText(string.Format("{0:n0}x", itemInfo.mSaleCount));
				storeSceneSoldItem.m_RotatingItem.SetActive(false);

				// The bottom panel is greyed so sold rows look distinct from rows that are still
				// for sale.
				storeSceneSoldItem.m_BottomPanel.ApplyGreyMaterial();
			}
		}
	
		/// <summary>
		/// Fills the native ad info for element.
		/// </summary>
		/// <param name="inObj">In object.</param>
		/// <param name="inNativeAdInfo">In native ad info.</param>
		private void FillNativeAdInfoForElement(GameObject inObj, SCNativeAdInfo inNativeAdInfo)
		{
			// Expects the ad prefab to already be child 0 of inObj, as GetItemAtIndex sets it up.
			// The icon loads asynchronously through the ad manager, and the connection animation
			// is hidden.
			if (inObj != null && inNativeAdInfo != null)
			{
				GameObject nativeObj = inObj.transform.GetChild(0).gameObject;
				StoreSceneNativeAdItem storeSceneNativeAdItem = nativeObj.GetComponent<StoreSceneNativeAdItem>();
				
				// LOAD NATIVE AD ICON
				SCAdManager.Instance.LoadNativeAdIconTexture(inNativeAdInfo, storeSceneNativeAdItem.m_FBNativeAdIcon);
				storeSceneNativeAdItem.m_FBNativeAdConnectionAnim.SetActive(false);
				SCTextConfigManager.Instance().ApplyTextToTextComponent(storeSceneNativeAdItem.m_FBNativeAdSponsoredText, "slt_fnad_spnsd", false, false, false);
				storeSceneNativeAdItem.m_FBNativeAdSponsoredText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("SPONSORED", string.Empty));
			}
		}
		
		public override void CloseDialog()
		{
			// The list rows are cleared before closing, and the current truck's first vehicle is
			// parked, whichever path led to the close.
			m_Truck.m_List.GetComponent<ListHandler>().RemoveAllChilds();
			
			List<SCGameObject>SCVehicleList = (SCGameObjectManager.Instance.GetGameObjectsOfEntityId((uint)SCFoodTruckManager.Instance.GetCurrentFoodTruckType()));
			if(SCVehicleList.Count > 0 ) 
			{
				SCVehicle Truck = (SCVehicle)SCVehicleList[0];
				if(Truck!=null){
					Truck.SetParkOn();
				}
			}
			
			base.CloseDialog();
		}
		
		/// <summary>
		/// Returns the list layout as one column and one row per entry, or zero when nothing is
		/// listed. It also resets the row counter and the ad map used by GetItemAtIndex.
		/// </summary>
		public Vector2 ListItemOrder(GameObject list)
		{
			Vector2 order = Vector2.zero;   
			
			int itemCount = SCFoodTruckManager.Instance.GetFoodTruckItemCount();
			mInfoIndex = 0;
			mNativeAdIndexIdInfos.Clear();

			// Native ads are added only when at least one truck item exists. Each ad id that can
			// be shown gets a row.
			if (itemCount > 0)
			{
				int[] nativeAdIds = { 8, 9 };
				int index = 0;
				for (int i = 0; i < nativeAdIds.Length; i++)
				{
					SCNativeAdInfo nativeAdInfoWithId = SCAdConfigManager.Instance.GetNativeAdInfoWithId(nativeAdIds[i]);
					if (SCAdManager.Instance.CanShowNativeAd(nativeAdInfoWithId))
					{					
						mNativeAdIndexIdInfos[index] = nativeAdInfoWithId.GetId();
						// The first ad shown takes row 0, and a second takes the last row. For
						// example, with 5 items and both ads shown, the ads are at rows 0 and 6
						// out of 7 rows. If only the second ad can be shown, it takes row 0.
						index = SCFoodTruckManager.Instance.GetFoodTruckItemCount() + mNativeAdIndexIdInfos.Count;
					}
				}
				itemCount += mNativeAdIndexIdInfos.Count;
			}
			
			if (itemCount > 0)
			{
				order = new Vector2(1.0f, (float)itemCount);
			}
			
			return order; 
		}
		
		public GameObject ListItemAtIndex(GameObject list, int x, int y)
		{
			GameObject item = GetItemAtIndex(x, y);
			return item;
		}
		
		/// <summary>
		/// Runs every frame and recomputes the remaining reload time. When the time has run out, it
		/// hides the speed-up button, the timer and the clock, and shows the ready text. Otherwise
		/// it shows FREE during the challenge event, or the cash cost for the remaining seconds.
		/// </summary>
		public void Update()
		{
			double currentTime = SCGameTimeManager.Instance().GetCurrentTime();
			double lastLoadTime = SCFoodTruckManager.Instance.GetItemLastLoadTime();
			int displayTotalTime = SCFoodTruckConfigManager.Instance.GetFoodTruckDisplayTime();
			
			string shortString = string.Empty;
			int showRemainTime = displayTotalTime - (int)(currentTime-lastLoadTime);
			int i_quickCost = 0;
			
			if (showRemainTime <= 0)
			{
				shortString = SCUtilities.GetShortStringForTime(0, false);

				m_Truck.m_SpeedUpBtn.SetActive(false);
				m_Truck.m_SpeedUpText.gameObject.SetActive(false);
				m_Truck.m_SpeedUpText.SetText(Neuron.CUtilities.CStringWithFormat("%d", i_quickCost));
				string reloadText = CLocalizationManager.Instance().GetLocalizedStringForKey("FT_TRUCK_READY", string.Empty);
				m_Truck.m_ReloadDescText.SetText(reloadText);
				// In the ready state, the reload description is moved to x = 0. Nothing in the
				// countdown branch moves it back.
				Vector3 uiPos = m_Truck.m_ReloadDescText.transform.localPosition;
				uiPos.x = 0.0f;
				m_Truck.m_ReloadDescText.transform.localPosition = uiPos;
				m_Truck.m_RemainingTimeText.gameObject.SetActive(false);
				m_Truck.m_ClockIcon.gameObject.SetActive(false);
				
				
			}
			else
			{
				shortString = SCUtilities.GetShortStringForTime(showRemainTime, false);
				if(SCRevChefChallengeEventManager.Instance().IsEnabledRewardFreeSkipOrSpeedup())
				{
					m_Truck.m_SpeedUpText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("FREE",string.Empty));
				}
				else
				{
					i_quickCost = (int)SCGameVariablesConfigManager.Instance().GetEquivalentCashForTime((uint)showRemainTime, SCTimeLinearType.eSCPurposeGeneral);
					m_Truck.m_SpeedUpText.SetText(string.Format("{0:n0}", i_quickCost));
				}
				string reloadText = CLocalizationManager.Instance().GetLocalizedStringForKey("FT_TRUCK_LEAVES_IN",string.Empty);
				m_Truck.m_ReloadDescText.SetText(reloadText);
				m_Truck.m_RemainingTimeText.SetText(shortString);
				m_Truck.m_RemainingTimeText.gameObject.SetActive(true);
				m_Truck.m_ClockIcon.gameObject.SetActive(true);
			}
		}
		
		#endregion
	}
}
