/*
 * A dialog that sells a timed discount on orders for cash. SetupScene(info) fills in the duration,
 * the cost and the discount text. OK buys the offer, cancel drops it and the close button only
 * closes the dialog; each one closes the dialog afterward. Outside taps do not close it. BuyOffer
 * stamps the purchase time, which OrderDeliveredScene.Update counts down from using the offer's
 * active duration.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Neuron;

namespace StarChef
{
	public class OrderDeliverySpecialOfferScene : DialogScene 
	{
		public Button			mOkButton;
		public Text 			mDiscountDescriptionText;
		public Text 			mDiscountDurationText;
		public Text 			mDurationText;

		public Button			mCloseButton;
		public Button			mCancelOfferButton;

		public Text				mCostText;

		public Text				mHeaderText;

		public OrderDeliverySpecialOfferScene() 
		{

		}

		public override void Awake()
		{
			base.Awake();
			CanCloseDialogForOutsideTap = false;
		}
		
		private void Start()
		{
			mOkButton.onClick.AddListener(() => {
				BuyOffer();
				CloseDialog();
				});

			mCancelOfferButton.onClick.AddListener(() => {
				CancelOffer();
				CloseDialog();
				});

			mCloseButton.onClick.AddListener(() => {
				CloseDialog();
				});
		}

		public override void SetupScene()
		{
		
			base.SetupScene();
		}

		public override void DialogShowWillStart(object inObject)
		{
			base.DialogShowWillStart(inObject);
		}

		public override void DialogShowComplete(object inObject)
		{
			base.DialogShowComplete(inObject);
		}

		/// <summary>
		/// Fills the texts from the offer, then runs the base setup.
		/// </summary>
		public void SetupScene(SCUserOrderDeliveryOfferInfo orderDeliveryInfo)
		{
			string time = SCUtilities.GetShortStringForTime(orderDeliveryInfo.GetActiveDuration());
			mDiscountDurationText.SetText(time);
			mCostText.SetText((orderDeliveryInfo.GetOfferCost()).ToString());


			string description = CLocalizationManager.Instance().GetLocalizedStringForKey("ORDER_DELI_OFFR_GET_DISC");
			// The discount percent fills the localized description's format slot.
			mDiscountDescriptionText.SetText(CUtilities.CStringWithFormat(description, new object[1] {orderDeliveryInfo.GetDiscountPercent()}));

			mDurationText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("ORDER_DELI_OFFR_DURATION"));


			mHeaderText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("ORDR_DELI_OFFR_HEADER"));
			base.SetupScene();
		}

		public void CancelOffer()
		{
			// Zeroes the purchase and activation times, marks the dialog as shown and refreshes
			// the call booth.
			SCOrderNowManager.Instance.SetOrderOfferStatus(false);
			SCUserOrderDeliveryOfferInfo orderDeliveryInfo = SCUserDetailsManager.Instance.GetOrderDeliveryOfferInfo();
			orderDeliveryInfo.SetPurchasedTime(0);
			orderDeliveryInfo.SetOfferActivatedTime(0);
			orderDeliveryInfo.SetDialogShown(true);

			SCUserInterfaceManager.Instance().GetGameScene().UpdateCallBooth(true);
		}

		public void BuyOffer()
		{
			SCUserOrderDeliveryOfferInfo orderDeliveryInfo = SCUserDetailsManager.Instance.GetOrderDeliveryOfferInfo();
			orderDeliveryInfo.SetDialogShown(true);
			// The purchase time is taken from the game clock and set before cash is spent.
			orderDeliveryInfo.SetPurchasedTime(SCGameTimeManager.Instance().GetCurrentTime());
			SCEventManager.Instance.SendOrderDeliverySpecialOfferEvent((int)(orderDeliveryInfo.GetOfferCost()));
			SCAudioManager.SC_PLAY_SFX("sfx_instant_complete");
			SCUserDetailsManager.Instance.SpendCash((int)(orderDeliveryInfo.GetOfferCost()), true);

			// Shows the first game object of entity 10095, so at least one such object must exist.
			List<SCGameObject >gameObjects = SCGameObjectManager.Instance.GetGameObjectsOfEntityId(10095u);
			SCUserInterfaceManager.Instance().ShowSpecialObjectOfType(gameObjects[0].GetGameEntityRef().GetEntitySubType(), gameObjects[0].GetObjectID());
		}
	}
}
