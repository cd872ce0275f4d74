/*
 * Dialog that offers a TelraRa free trial and then hands off to the terms dialog. Intialize must
 * supply the info before SetupScene runs, because SetupScene reads it for every text. SetupScene
 * registers this dialog as the in-app purchase delegate and OnDestroy removes it. The displayed
 * price uses the offer pack when one is available and falls back to "$" plus the configured cost
 * when the store gives no price string. Awake places the matt two widths to the left.
 * StartMattMoveAnimation then slides it in and chains the contents slide, the trial button scale
 * and the close button scale, one after another.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace StarChef
{
	public class TelraRaConfirmationDialog : DialogScene, SCInappPurchaseManagerDelegate
	{
		public Text mHeader;
		
		public Text mDesc1;
		
		public Text mBenefitDuration;
		
		public Text mDesc2;
		
		public Text mRepeatDurationText;
		
		public Text mVipBenefitText;
		public Text mVipPoints;
		public Text mVipDuration;
		
		public Text mStarTrialBtnText;
		public Button mStartTrialBtn;
		public Button mCloseButton;
		
		public GameObject mMattImage;
		public GameObject mContents;
		
		private SCTelraRaInfo mTelraRaInfo;
		private Vector3 mMattOriginalPosition;
		public static readonly float mMoveDuration = 0.75f;
		
		public override void Awake()
		{
			base.Awake();
			mCloseButton.onClick.AddListener(() =>
				{
					CloseDialog();
				});
			mStartTrialBtn.onClick.AddListener(() =>
				{
					StartTrialBtnClicked();
				});
			mMattImage.SetActive(false);
			// On iPhone X the trial button is raised 10 units.
			if(SCUtilities.IsDeviceIPhoneX())
			{
				Vector3 pos = mStartTrialBtn.gameObject.transform.localPosition;
				pos.y = pos.y + 10.0f;
				mStartTrialBtn.gameObject.transform.localPosition = pos;
			}
			// The home position is saved before the offset, so the slide returns the matt exactly
			// to it.
			mMattOriginalPosition = mMattImage.transform.localPosition;
			Vector3 mMattStartPos = mMattOriginalPosition;
			mMattStartPos.x -= mMattImage.GetComponent<RectTransform>().sizeDelta.x * 2.0f;
			mMattImage.transform.localPosition = mMattStartPos;
		}
		
		public override void OnDestroy()
		{
			SCInappPurchaseManager.Instance.RemoveSceneDelegate(this);
			base.OnDestroy();
		}
		
		public void Intialize(SCTelraRaInfo inTelraRaInfo)
		{
			mTelraRaInfo = inTelraRaInfo;
		}
		
		public override void SetupScene()
		{
			base.SetupScene();
			
			// Taking the delegate here means the store callbacks below reach this dialog until
			// OnDestroy removes it.
			SCInappPurchaseManager.Instance.SetSceneDelegate(this);
			
			string freeTrialDaysStr = SCUtilities.GetTimeStringForSubscription(mTelraRaInfo.GetFreeTrailDays());
			GameObject_Ext.SetText(mHeader, Neuron.CUtilities.CStringWithFormat(CLocalizationManager.Instance().GetLocalizedStringForKey("TRIAL_PRD", string.Empty), freeTrialDaysStr));
			
			GameObject_Ext.SetText(mDesc1, CLocalizationManager.Instance().GetLocalizedStringForKey("NO_COMMIT", string.Empty));
			
			string subscriptionDaysStr = SCUtilities.GetTimeStringForSubscription(mTelraRaInfo.GetSubscriptionDays());
			GameObject_Ext.SetText(mBenefitDuration, subscriptionDaysStr);
			
			string packId = mTelraRaInfo.GetPackId();
			// An offer pack replaces the base pack only when the manager allows offers and the
			// config returns a non-empty id for it.
			if(SCTelraRaManager.Instance().CanShowOfferPack())
			{
				string offerPackId = SCTelraRaConfigManager.Instance().GetTelraRaOfferPackIdForId(packId);
				if( !string.IsNullOrEmpty(offerPackId) )
				{
					packId = offerPackId;
				}
			}
			
			string productCostString = SCInappPurchaseManager.Instance.GetProductCostString(packId);
			// When the store has no price string, the fallback is "$" followed by the pack cost
			// from the info.
			if(string.IsNullOrEmpty(productCostString) || productCostString.Length == 0)
			{
				productCostString = "$" + mTelraRaInfo.GetPackCost();
			}
			GameObject_Ext.SetText(mDesc2, Neuron.CUtilities.CStringWithFormat(CLocalizationManager.Instance().GetLocalizedStringForKey("PCK_CST_AFTR_TRL", string.Empty), productCostString));
			
			GameObject_Ext.SetText(mRepeatDurationText, Neuron.CUtilities.CStringWithFormat(CLocalizationManager.Instance().GetLocalizedStringForKey("RECUR_DUR", string.Empty), subscriptionDaysStr));
			
			GameObject_Ext.SetText(mVipBenefitText, CLocalizationManager.Instance().GetLocalizedStringForKey("VIP_BNFT", string.Empty));
			
			// The pack cost is converted to double and rounded to the nearest integer, with .5
			// going to the even neighbour; for example, 9.99 gives 10, 4.5 gives 4 and 5.5 gives
			// 6. The VIP points and duration are then looked up by that integer price.
			int packCost = (int)System.Math.Round(System.Convert.ToDouble(mTelraRaInfo.GetPackCost()));
			GameObject_Ext.SetText(mVipPoints, SCVIPConfigManager.Instance().GetVIPPointsForIAPPrice(packCost).ToString());
			GameObject_Ext.SetText(mVipDuration, SCUtilities.GetShortStringForTime(SCVIPConfigManager.Instance().GetVIPDurationForIAPPrice(packCost), false));
			
			GameObject_Ext.SetText(mStarTrialBtnText, CLocalizationManager.Instance().GetLocalizedStringForKey("STR_TRL", string.Empty));
			mStartTrialBtn.interactable = true;
			Text_Ext.SetButtonTextEnable(mStarTrialBtnText, true);
			
			StartMattMoveAnimation();
		}
		
		public void StartTrialBtnClicked()
		{		
			string packId = mTelraRaInfo.GetPackId();
			if(SCTelraRaManager.Instance().CanShowOfferPack())
			{
				string offerPackId = SCTelraRaConfigManager.Instance().GetTelraRaOfferPackIdForId(packId);
				if( !string.IsNullOrEmpty(offerPackId) )
				{
					packId = offerPackId;
				}
			}

			SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowTelraRaTermsAndConditionsDialog(mTelraRaInfo);
	
			// The event carries the info's own pack id.
			SCEventManager.Instance.SendTelraRaEventWithPackId(3, 0, mTelraRaInfo.GetPackId());
			
			CloseDialog();
		}
		
		/// <summary>
		/// Stops the running tweens on all four animated objects before the base close, so their
		/// callbacks can't fire on a closed dialog.
		/// </summary>
		public override void CloseDialog()
		{
			LeanTween.cancel(mMattImage);
			LeanTween.cancel(mContents);
			LeanTween.cancel(mStartTrialBtn.gameObject);
			LeanTween.cancel(mCloseButton.gameObject);
			
			base.CloseDialog();
		}
		
		public void ProductsFetchStarted()
		{
			// The alert appears only when the device is offline; starting a fetch while online
			// shows nothing.
			if(!SCNetworkInterface.Instance().IsConnectedToNetwork())
			{
				SCUtilities.ShowAlertDialogForKey("NO_INTERNET_TITLE", "NO_INTERNET_DESC");
			}
		}
		
		public void ProductsFetchCompleted()
		{
		}
		
		public void ProductsFetchFailed()
		{
			if(!SCNetworkInterface.Instance().IsConnectedToNetwork())
			{
				SCUtilities.ShowAlertDialogForKey("NO_INTERNET_TITLE", "NO_INTERNET_DESC");
			}
		}
		
		/// <summary>
		/// A successful purchase closes this dialog.
		/// </summary>
		public void TransactionSuccessful()
		{
			CloseDialog();
		}
		
		public void TransactionFailed()
		{
		}
		
		public void TransactionRemoved()
		{
		}
		
		public void StartMattMoveAnimation()
		{
			// The matt waits 0.4 seconds and then slides in over 0.75 seconds. Its start callback
			// activates it and starts the contents slide.
			LeanTween.moveLocalX(mMattImage, mMattOriginalPosition.x, TelraRaConfirmationDialog.mMoveDuration).setEase(LeanTweenType.easeOutCubic).setDelay(0.4f).setOnStart(() => {
				mMattImage.SetActive(true);
				PlayContentMoveAnim();
			});
		}
		
		public void PlayContentMoveAnim()
		{
			// The current position is read each time, so the contents are moved down 285 units
			// from wherever they are and then slid back to that spot.
			Vector3 mMattOriginalPos = mContents.GetComponent<RectTransform>().localPosition;
			mContents.GetComponent<RectTransform>().localPosition = new Vector3(mMattOriginalPos.x, mMattOriginalPos.y - 285, mMattOriginalPos.z);
			LeanTween.moveLocalY(mContents , mMattOriginalPos.y, TelraRaConfirmationDialog.mMoveDuration).setEase(LeanTweenType.easeOutCubic).setDelay(0.2f).setOnStart(() => {
				mContents.SetActive(true);
			}).setOnComplete(() => {
				RectTransform rectTransform = mStartTrialBtn.gameObject.GetComponent<RectTransform>();
				float scaleValue = 0.5f;
				rectTransform.localScale = new Vector3(scaleValue, scaleValue, scaleValue);
				
				// The trial button scales from 0.5 to 1 over 0.5 seconds. Only when it finishes
				// does the close button do the same.
				LeanTween.scale(mStartTrialBtn.gameObject, new Vector3(1f, 1f, 1f), 0.5f).setEase(LeanTweenType.easeOutBack).setOnStart(() => {
					mStartTrialBtn.gameObject.SetActive(true);
				}).setOnComplete(() => {
					rectTransform = mCloseButton.gameObject.GetComponent<RectTransform>();
					rectTransform.localScale = new Vector3(scaleValue, scaleValue, scaleValue);
					LeanTween.scale(mCloseButton.gameObject, new Vector3(1f, 1f, 1f), 0.5f).setEase(LeanTweenType.easeOutBack).setOnStart(() => {
						mCloseButton.gameObject.SetActive(true);
					});
				});
			});
		}
	}	
}
