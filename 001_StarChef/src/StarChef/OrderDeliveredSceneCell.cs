/*
 * One purchase slot of the delivered-order dialog. SetupItem draws the item image, the price
 * (discounted while the order delivery offer is active) and the quantity, and stores a callback
 * and an index. A tap on the buy button passes that index back through the callback. OnDestroy
 * destroys the first child object under the item image.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Neuron;

namespace StarChef
{
	public class OrderDeliveredSceneCell : MonoBehaviour 
	{
		public Button 						mBuyButton;
		public Image						mItem;
		public Text 						mCountText;
		public Text 						mCoinValue;
		public Text 						mOriginalCoinValue;
		public Text 						mOriginalCount;

		/// <summary>
		/// Both set in SetupItem; before that, taps do nothing.
		/// </summary>
		private OrderDeliverdSceneOnCellClicked		mDelegate;
		private int 						mIndex;

		//Lifetime
		private void Start()
		{
			mBuyButton.onClick.AddListener(OnCellClicked);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mCountText, "ord_del_coin", true);
			SCTextConfigManager.Instance().ApplyTextToTextComponent(mCoinValue, "ord_del_cnt", true);
		
		}

		private void OnDestroy()
		{
			// Only the first child is destroyed.
			if(mItem != null && mItem.gameObject.transform.childCount > 0)
			{
				Transform obj = mItem.gameObject.transform.GetChild(0);
				if(obj != null)
				{
					Destroy(obj.gameObject);
				}
			}
		}

		public void SetupItem(int inItemId, SCOrderNowItemInfo inItemInfo, OrderDeliverdSceneOnCellClicked inDelegate, int inIndex)
		{
			//Set Delegate
			mDelegate = inDelegate;
			mIndex	  = inIndex;

			SCGameEntity gameEntity = SCGameEntityManager.Instance.GetGameEntity((uint)(inItemId));
	
			// For an unknown id the cell is left as it was.
			if(gameEntity != null)
			{
				if (gameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeRecipe)
				{
					// Recipe
					SCGameObjectManager.Instance.FillRecipeForElement(mItem, (int)gameEntity.GetEntityID(), SCCookStates.eSCCookStateComplete, true);
				}
				else if (gameEntity.GetEntityType() == SCGameEntityTypes.eSCGameEntityTypeFarmItems)
				{
					// Farm items take their image from the ingredients image folder.
					string path = SCGameEntityManager.Instance.GetImagePath(SCGameEntityTypes.eSCGameEntityTypeIngredients, 0);
					string texturePath = path + "/"  + gameEntity.GetIngredientImageName();
					UIUtilities.FillImage(mItem,texturePath);
				}

				SCOrderNowItemInfo oItem = inItemInfo;

				SCUserOrderDeliveryOfferInfo orderDeliveryInfo = SCUserDetailsManager.Instance.GetOrderDeliveryOfferInfo();
				if(orderDeliveryInfo.IsActive())
				{
					// Uses the same truncating discount formula as OrderDeliveredScene.BuyItem.
					// For example, 250 at 20% shows 200.
					mCoinValue.SetText(((int)(oItem.mSalePrice * (1.00 - (float)orderDeliveryInfo.GetDiscountPercent()/100.00))).ToString());
					// The original price is only set while the offer is active.
					mOriginalCoinValue.SetText(oItem.mSalePrice.ToString());
				}
				else
				{
					mCoinValue.SetText(oItem.mSalePrice.ToString());
				}
				
				// Both quantity texts read like "x5".
				mOriginalCount.SetText("x"+oItem.mSaleCount.ToString());
				mCountText.SetText("x"+oItem.mSaleCount.ToString());
			}
		}

		public void OnCellClicked()
		{
			if(mDelegate!=null)
			{
				mDelegate(mIndex);
			}
		}
	}
}
