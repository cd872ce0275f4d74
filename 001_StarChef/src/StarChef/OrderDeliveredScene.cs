/*
 * Shows a dialog that offers up to three quantities of the item the player ordered, buys the one
 * tapped and keeps a timed discount offer up to date. Awake reads the ordered entity id from user
 * details and builds the offer entries. Leading entries are copied from the order-now manager's
 * list, and any remaining ones get random quantities. Awake then hands each entry to a cell, with
 * BuyItem as the cell's callback. SetupScene stores the offer info that Update and BuyItem both
 * read, so it must run before a purchase. A purchase or a cancel puts ordering into a break,
 * records when the break started, clears the ordered item and closes the dialog after a delay.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Neuron;

namespace StarChef
{
	public class OrderDeliveredScene : DialogScene 
	{
		/// <summary>
		/// One cell per offered entry. FillAllItems indexes this array by entry position, so it
		/// needs as many cells as mOrderedItemInfo has entries, which is at most three.
		/// </summary>
		public OrderDeliveredSceneCell[] 	mOrderDeliveredCellArr;
		public Text							mHeaderText;
		public Text							mOrderCancelText;
		public Text							mSelectRequiredQuantityDesc;
		public Text							mCancelOrderDesc;
		public Text							mLimitedOfferText;
		public Button 						mOrderCancelButton;
		public GameObject   				mCharacterObject;
		public Text 						mTimeText;
		public GameObject 					mDiscountHolder;
		/// <summary>
		/// Set in Update while the offer is active. It lets Update tell an offer that lapsed while
		/// the dialog was open apart from one that was never active here.
		/// </summary>
		public bool							mIsOfferStarted;

		/// <summary>
		/// The 7002 set in Awake is replaced at once by GetOrderedItem.
		/// </summary>
		private int 						mOrderedEntityId;
		/// <summary>
		/// Index of the entry whose purchase waits on the out-of-currency dialog; BuyItem(object)
		/// retries with it. Reset to 0 after a successful purchase.
		/// </summary>
		private int 						mTappedIndex;
		private List<SCOrderNowItemInfo> 	mOrderedItemInfo;
		/// <summary>
		/// Set by SetOrderDeliveryInfo from SetupScene. Update does nothing while it is null.
		/// </summary>
		SCUserOrderDeliveryOfferInfo		mOrderDeliveryInfo;

		public OrderDeliveredScene() 
		{
			
		}

		// Lifetime

		public override void Awake()
		{
			base.Awake();
			
			mOrderedEntityId = 7002;
			mTappedIndex = 0;
			mOrderedItemInfo = new List<SCOrderNowItemInfo>();
			
			// The id must be read first, because GetOrderedItemInfo looks up the entity by it and
			// FillAllItems needs the entries it builds.
			GetOrderedItem();
			GetOrderedItemInfo();
			
			FillAllItems();

			mOrderCancelButton.interactable = true;
			CanCloseDialogForOutsideTap = true;
			mIsOfferStarted = false;
		}

		private void Update()
		{
			if(mOrderDeliveryInfo != null)
			{
				if(mOrderDeliveryInfo.IsActive())
				{
					// Remaining time is purchase time plus active duration minus now. For example,
					// purchased at 1000 with a duration of 600 and now 1300 gives 300 seconds. The
					// text is only reassigned when the formatted string changes.
					string time = SCUtilities.GetShortStringForTime(((mOrderDeliveryInfo.GetPurchasedTime() + (double)mOrderDeliveryInfo.GetActiveDuration()) - SCGameTimeManager.Instance().GetCurrentTime()), false);
					if(mTimeText.text != time)
					{
						mTimeText.SetText(time);
					}

					mIsOfferStarted = true;
				}
				else
				{
					// Acts only on the change from active to inactive. If the offer was never
					// active while this dialog was open, the dialog stays open.
					if(mIsOfferStarted)
					{
						CloseDialog();
						SCOrderNowManager.Instance.SetOrderOfferStatus(false);

						// Clearing the purchase time and the shown flag ends the offer, and the
						// call booth is refreshed to match.
						mOrderDeliveryInfo.SetPurchasedTime(0);
						mOrderDeliveryInfo.SetDialogShown(false);
						mIsOfferStarted = false;
						SCUserInterfaceManager.Instance().GetGameScene().UpdateCallBooth(true);
					}
				}
			}
		}

		private void Start()
		{
			mOrderCancelButton.onClick.AddListener(OrderCancelButtonTapped);

			SCTextConfigManager.Instance().ApplyTextToTextComponent(mOrderCancelText, "ord_del_discard");
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mHeaderText, "food_service_hdr");
			
			mOrderCancelText.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey("CANCEL"));
			mCancelOrderDesc.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("ORD_DELVRD_CANCL_DESC"));
			mSelectRequiredQuantityDesc.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("ORD_DELVRD_SEL_REQ_QTY_DESC"));
			mLimitedOfferText.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey("JOE_ORDR_DLVRD_OFFR_LTD_TIME")); 
			if( SCUtilities.IsDeviceIPhone4() == true)
				mCharacterObject.SetActive(false); 
		}

		public override void OnDestroy()
		{
			mOrderedEntityId = 0;
			mTappedIndex = 0;
			mOrderedItemInfo = null;
			
			base.OnDestroy();
		}

		// Setup

		public override void SetupScene()
		{
			SCUserOrderDeliveryOfferInfo offerInfo = SCUserDetailsManager.Instance.GetOrderDeliveryOfferInfo();
			SetOrderDeliveryInfo(offerInfo);
			// An active offer shows the discount holder and hides the pick-a-quantity hint;
			// otherwise the reverse.
			if(offerInfo.IsActive() == true)
			{
				mDiscountHolder.SetActive(true);
				this.mSelectRequiredQuantityDesc.gameObject.SetActive(false);
			}
			else
			{
				mDiscountHolder.SetActive(false);
				this.mSelectRequiredQuantityDesc.gameObject.SetActive(true);
			}
			base.SetupScene();
		}

		// Click & Tap

		public void OrderCancelButtonTapped()
		{
			// A cancel starts the short break, while a purchase in BuyItem starts the normal
			// break.
			SCUserDetailsManager.Instance.SetOrderNowState((int)OrderNowState.eOrderNowStateShortBreak);
			SCUserInterfaceManager.Instance().GetGameScene().MoveDeliveryGuyToTakeRest();
			SCUserInterfaceManager.Instance().GetGameScene().UpdateCallBooth(false);
			
			//Record Time
			SCUserDetailsManager.Instance.SetOrderNowBreakStartTime(SCGameTimeManager.Instance().GetCurrentTime());
			SCUserDetailsManager.Instance.SetOrderedItem(0);
			SCOrderNowManager.Instance.RemoveOrderItemInfo();

			// Controls are disabled so that no buy tap can run during the half second before
			// CloseDialog.
			DisableAllControls();
			Invoke("CloseDialog", 0.5f);
		}

		public void SetOrderDeliveryInfo(SCUserOrderDeliveryOfferInfo inPackInfo)
		{
			mOrderDeliveryInfo = inPackInfo;
		}
		
		public void DisableAllControls()
		{
			mOrderCancelButton.interactable = false;
			mOrderCancelText.SetTextMaterial("Materials/Recipe_name_FontMat");
			for (int i=0; i < mOrderDeliveredCellArr.Length; i++)
			{
				mOrderDeliveredCellArr[i].mBuyButton.interactable = false;
			}
		}
		
		/// <summary>
		/// Retry callback for the out-of-currency dialog. It ignores the argument and buys the
		/// entry saved in mTappedIndex.
		/// </summary>
		public void BuyItem(object inObj)
		{
			BuyItem(mTappedIndex);
		}

		public void BuyItem(int inIndex)
		{
			// A negative index does nothing.
			if(inIndex >= 0)
			{
				SCOrderNowItemInfo	itemInfo 		= mOrderedItemInfo[inIndex];
				// Quantity
				int 						count 			= itemInfo.mSaleCount;
				
				// Space
				bool						canAddItem 		= false;
				// An item fits only if current count plus sale count stays within the maximum. For
				// example, 45 held with a maximum of 50 and 6 offered gives 51, so the
				// storage-full dialog opens. For entity types other than recipe or farm item,
				// canAddItem stays false and the storage-full dialog gets eSCStorageTypeNone.
				int 						availableSpace 	= 0;
				int							maxSpace		= 0;
				int 						newAvailableSpace=0;
				
				// Check space for new item
				SCGameEntity				gameEntity		= SCGameEntityManager.Instance.GetGameEntity((uint)mOrderedEntityId);
				SCGameEntityTypes 			entityType 		= gameEntity.GetEntityType();
				SCStorageSubTypes			availableOnScene= SCStorageSubTypes.eSCStorageTypeNone;
				if (entityType == SCGameEntityTypes.eSCGameEntityTypeRecipe)
				{
					// Recipe
					availableSpace 		= SCGameStateManager.Instance.GetAvailableRecipeCount();
					maxSpace 			= SCGameStateManager.Instance.GetMaxAvailableRecipeCount();
					newAvailableSpace 	= availableSpace + count;
					canAddItem 			= newAvailableSpace <= maxSpace;
					availableOnScene 	= SCStorageSubTypes.eSCStorageTypePantry;
				}
				else if (entityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
				{
					// Farm Item/Ingredient
					availableSpace 		= SCGameStateManager.Instance.GetAvailableWoodenCabinetIngredientsCount();
					maxSpace 			= SCGameStateManager.Instance.GetMaxWoodenCabinetIngredientsCount();
					newAvailableSpace 	= availableSpace + count;
					canAddItem 			= newAvailableSpace <= maxSpace;
					availableOnScene 	= SCStorageSubTypes.eSCStorageTypeWoodenCabinet;
				}
				
				if (canAddItem)
				{	
					// Price
					int salePrice = (int)(itemInfo.mSalePrice);

					// While the offer is active the price is cut by the discount percent and
					// truncated. For example, 250 at 20% gives 200, and 99 at 15% gives 84.15,
					// which becomes 84.
					if (mOrderDeliveryInfo.IsActive())
						salePrice= (int)(itemInfo.mSalePrice * (1.00 -(float)(mOrderDeliveryInfo.GetDiscountPercent())/100.00));

						int	availableCoins 	= SCUserDetailsManager.Instance.GetCoinsCount();
					// If coins fall short, the index is kept and the out-of-currency dialog gets
					// BuyItem as its retry callback.
					if (availableCoins >= salePrice)
					{
						// Buy						
						mTappedIndex = 0;
						///////////////////////////////////////////////
						//Add Item
						//Recipe
						if (entityType == SCGameEntityTypes.eSCGameEntityTypeRecipe)
						{
							SCGameStateManager.Instance.AddCookedRecipe((uint)mOrderedEntityId, itemInfo.mSaleCount);
							SCUserInterfaceManager.Instance().GetGameScene().UpdateOrderWheelOnTerrain();
						}
						//Farm Item/Ingredient
						else if (entityType == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
						{
							SCGameStateManager.Instance.AddAvailableIngredient((uint)mOrderedEntityId, itemInfo.mSaleCount);
						}
						// Storage is refreshed after the item is added and before the coins are
						// spent.
						SCUserInterfaceManager.Instance().GetGameScene().UpdateStorages();
						//Spend
						SCUserDetailsManager.Instance.SpendCoins(salePrice);
						SCUserDetailsManager.Instance.SetOrderNowState((int)OrderNowState.eOrderNowStateNormalBreak);
						SCUserInterfaceManager.Instance().GetGameScene().UpdateCallBooth(false);
					
						
						//Record Time
						SCUserDetailsManager.Instance.SetOrderNowBreakStartTime(SCGameTimeManager.Instance().GetCurrentTime());
						SCUserDetailsManager.Instance.SetOrderedItem(0);
						SCOrderNowManager.Instance.RemoveOrderItemInfo();
						///////////////////////////////////////////////
						// Event
						SCEventManager.Instance.SendCoinSinksByLevelEvent((int)SCEventCoinSinksByLevel.eSCEventCoinSinksByLevelAttributeSinkJoeDelivery, salePrice);
						SCEventManager.Instance.SendOrderNowPurchaseEvent(gameEntity.GetEntityName(), count);
						
						// FlyText/FlyItem
						Vector3 	worldPosition 	= mOrderDeliveredCellArr[inIndex].gameObject.transform.position;
						SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowStorageCollectionUI(gameEntity, worldPosition, count, false);
						// Disable Controls
						DisableAllControls();
						
						// Move Joe
						SCTileMapScene tileMapScene = SCGameObjectManager.Instance.GetTileMapScene();
						// The delivery character moves after 1 second, and the dialog closes after
						// 2 seconds; controls are already disabled by then.
						CTimeManager.Instance().PerformSelectorOnObjectAfterDelayWithObject(new CSelector(tileMapScene.MoveDeliveryGuyToTakeRest), SCUserInterfaceManager.Instance().GetGameScene(), 1.0f, null);
					
						// Exit
						Invoke("CloseDialog", 2f);

						// The sale price is posted to all three achievement tiers.
						SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCBigSpender_I, salePrice, true);
						SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCBigSpender_II, salePrice, true);
						SCGameCenterAcheivementTracker.Instance.PostAchievementWithIdentifier(SCGameCenterHeader.kGCBigSpender_III, salePrice, true);
					}
					else
					{
						mTappedIndex = inIndex;
						SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowOutOfCurrencyDialog(SCCurrencyType.eSCCurrencyCoins, (uint)salePrice, new CSelectorWithParam(BuyItem), null);
					}
				}
				else
				{
					SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowStorageFullDialog((int)availableOnScene);
				}
			}
		}

		public void GetOrderedItem()
		{
			mOrderedEntityId = SCUserDetailsManager.Instance.GetOrderedItem();
		}

		public void GetOrderedItemInfo()
		{
			// Cleared first, so calling this again replaces the entries instead of appending to
			// them.
			mOrderedItemInfo.Clear();

			int count = 0;
			SCGameEntity entity = SCGameEntityManager.Instance.GetGameEntity((uint)mOrderedEntityId);
			
			List<SCOrderNowItemInfo> orderedItemInfo = SCOrderNowManager.Instance.GetOrderItemInfoList();
			int orderedItemCount = orderedItemInfo.Count;

			// Three slots. Unity's integer Random.Range excludes its upper bound, so slot 0 gets
			// 1–3, slot 1 gets 4–7 and slot 2 gets 8–10.
			for(int i = 0; i < 3; ++i)
			{
				switch(i)
				{
				  case 0:
				    count = 1;
					int randomOffset0 = UnityEngine.Random.Range(0, 3);
					count += randomOffset0;
					break;
				  
				  case 1:
					count = 4;
					int randomOffset1 = UnityEngine.Random.Range(0, 4);
					count += randomOffset1;
					break;
				 
				  case 2:
					count = 8;
					int randomOffset2 = UnityEngine.Random.Range(0, 3);
					count += randomOffset2;
					break;
				 
				  default:
				 	break;
				}

				// If the entity id is unknown, no entries are added and FillAllItems fills no
				// cells.
				if(entity != null)
				{
					SCOrderNowItemInfo orderItem;
					orderItem = new SCOrderNowItemInfo();

					int joeExtraPercentToAdd = SCGameVariablesConfigManager.Instance().GetJoeExtraPercentToAdd();
					int joeExtraPercentLevel = SCGameVariablesConfigManager.Instance().GetJoeExtraPercentLevel();

					int currentLevel 		 = (int)(SCUserDetailsManager.Instance.GetCurrentLevelNumber());

					// A slot that has an entry in the manager's list copies it. From the
					// configured level up, the price also gains the extra percent, truncated; for
					// example, 10% on 200 gives 220.
					if(i < orderedItemCount)
					{
						SCOrderNowItemInfo oItem = orderedItemInfo[i];
						orderItem.mItemID 		 = oItem.mItemID;
						orderItem.mItemSlotId	 = oItem.mItemSlotId;
						orderItem.mSaleCount	 = oItem.mSaleCount;
						orderItem.mSalePrice	 = oItem.mSalePrice;
						
						if(currentLevel >= joeExtraPercentLevel)
						{
							orderItem.mSalePrice += (int)((float)joeExtraPercentToAdd/100 * (float)(oItem.mSalePrice));
						}
						orderItem.mSellerFBId	 = oItem.mSellerFBId;
						orderItem.mSellerId	 	 = oItem.mSellerId;
						orderItem.mSellerName	 = oItem.mSellerName;
					}
					else
					{
						// Otherwise the random count is priced at count times the entity's maximum
						// sale price; for example, 5 × 30 gives 150.
						orderItem.mSaleCount = count;
						orderItem.mSalePrice = count * entity.GetMaximumSalePrice();
					}

					mOrderedItemInfo.Add(orderItem);
				}
			}
		}

		private void FillAllItems()
		{
			// Each cell gets its own index, which it passes back to BuyItem on tap.
			for (int i = 0; i < mOrderedItemInfo.Count; ++i)
			{
				mOrderDeliveredCellArr[i].SetupItem(mOrderedEntityId, mOrderedItemInfo[i], BuyItem, i);
			}
		}
	}
}
