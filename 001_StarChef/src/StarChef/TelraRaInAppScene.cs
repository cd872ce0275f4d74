/*
 * Presents the TelraRa subscription packs with their prices, trial or VIP rewards and a scrolling
 * benefits list, and sends a tapped pack on to a follow-up dialog. Awake hides three panels and
 * pushes each off by its own size, saving the resting positions; DialogShowComplete slides them
 * back in turn, then reveals the close button and discount badges. SetupScene registers with the
 * purchase manager, requests subscription products, fills the texts, benefit list and pack items
 * from config, and wires the purchase buttons. OnDestroy cancels the tweens and unregisters. Store
 * callbacks alert when offline and close the dialog after a successful transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;
using System.Collections.ObjectModel;

namespace StarChef
{
  public class TelraRaInAppScene : DialogScene, ListDelegate, SCInappPurchaseManagerDelegate
  {
    public Text mHeader;
    public Text mChoosePackDesc;
    public List<TelraRaInAppListItem> mInAppListViews;
    public GameObject mBenefitListPrefab;
    public GameObject mBenefitList;
    public Button mCloseButton;
    public GameObject mIapViewHolder;
    public GameObject mMatViewHolder;
    public GameObject mBenifitViewHolder;
    public Text mBenefitDescription;

    /// <summary>
    /// Resting positions, saved in Awake after the iPhone X adjustments and before the off-screen
    /// offsets; UpdateViewAnimations tweens each holder back to these values.
    /// </summary>
    private Vector3         mIapViewHolderOrgPos;
    private Vector3         mMatViewHolderOrgPos;
    private Vector3         mBenifitViewHolderOrgPos;

    public override void Awake()
    {
      base.Awake();

      // On iPhone X the pack holder moves up 25 and the mat up 11, and the mat gains 50 in height.
      // The benefit list is set to (90, 58) at 350 by 110, and its scrollbar is matched to 110.
      // This runs before the resting positions are saved, so the adjusted layout becomes the
      // slide-in target.
      if (SCUtilities.IsDeviceIPhoneX())
      {
        Vector3 position = mIapViewHolder.transform.localPosition;
        position.y = position.y + 25.0f;
        mIapViewHolder.transform.localPosition = position;
        Vector2 sizeDelta = mIapViewHolder.GetComponent<RectTransform>().sizeDelta;

        Vector3 matPosition = mMatViewHolder.transform.localPosition;
        matPosition.y = matPosition.y + 11.0f;
        mMatViewHolder.transform.localPosition = matPosition;
        sizeDelta = mMatViewHolder.GetComponent<RectTransform>().sizeDelta;
        mMatViewHolder.GetComponent<RectTransform>().sizeDelta = new Vector2(sizeDelta.x, sizeDelta.y + 50);

        Vector3 benefitsListPos = mBenefitList.transform.localPosition;
        benefitsListPos.x = 90.0f;
        benefitsListPos.y = 58.0f;
        mBenefitList.transform.localPosition = benefitsListPos;
        mBenefitList.GetComponent<RectTransform>().sizeDelta = new Vector2(350.0f, 110.0f);
        GameObject verticalScrollBar = mBenefitList.GetComponent<ScrollRect>().verticalScrollbar.gameObject;
        sizeDelta = verticalScrollBar.GetComponent<RectTransform>().sizeDelta;
        verticalScrollBar.GetComponent<RectTransform>().sizeDelta = new Vector2(sizeDelta.x, 110.0f);
      }

      // Hidden until DialogShowComplete activates the panels; the close button stays hidden until
      // the last panel has arrived.
      mIapViewHolder.SetActive(false);
      mMatViewHolder.SetActive(false);
      mBenifitViewHolder.SetActive(false);
      mCloseButton.gameObject.SetActive(false);

      // Captured before the offsets below, so these hold the resting layout rather than the
      // off-screen start.
      mIapViewHolderOrgPos = mIapViewHolder.transform.localPosition;
      mMatViewHolderOrgPos = mMatViewHolder.transform.localPosition;
      mBenifitViewHolderOrgPos = mBenifitViewHolder.transform.localPosition;

      // The pack holder starts one height below rest; for example, rest y = 0 and height 300 give
      // a start of y = -300, which tweens back to 0.
      Vector3 iapPosMove = mIapViewHolderOrgPos;
      iapPosMove.y -= mIapViewHolder.GetComponent<RectTransform>().sizeDelta.y;
      mIapViewHolder.transform.localPosition = iapPosMove;

      Vector3 matPosMove = mMatViewHolderOrgPos;
      // The mat starts one width to the left and slides in horizontally.
      matPosMove.x -= mMatViewHolder.GetComponent<RectTransform>().sizeDelta.x;
      mMatViewHolder.transform.localPosition = matPosMove;

      Vector3 benifitsPosMove = mBenifitViewHolderOrgPos;
      benifitsPosMove.y -= mBenifitViewHolder.GetComponent<RectTransform>().sizeDelta.y;
      mBenifitViewHolder.transform.localPosition = benifitsPosMove;

      // This extra 80 is applied after the resting position was saved, so only the start point
      // drops and the benefit panel travels 80 farther on iPhone X.
      if (SCUtilities.IsDeviceIPhoneX())
      {
        Vector3 position = mBenifitViewHolder.transform.localPosition;
        position.y = position.y - 80.0f;
        mBenifitViewHolder.transform.localPosition = position;
      }

    }

    void Start()
    {
      if (mCloseButton != null)
      {
        // Clearing existing listeners first means a click runs CloseDialog only once, even if
        // listeners were set elsewhere.
        mCloseButton.onClick.RemoveAllListeners();
        mCloseButton.onClick.AddListener(OnClickCloseButton);
      }
    }

    public override void OnDestroy()
    {
      // The delayed fade scheduled in UpdateViewAnimations is not bound to these objects, so these
      // cancels do not reach it; it relies on its own null check.
      LeanTween.cancel(mIapViewHolder);
      LeanTween.cancel(mMatViewHolder);
      LeanTween.cancel(mBenifitViewHolder);
      LeanTween.cancel(mCloseButton.gameObject);
      LeanTween.cancel(mChoosePackDesc.gameObject);
      // Unregisters so the purchase manager stops calling the store delegate methods on this
      // destroyed scene.
      SCInappPurchaseManager.Instance.RemoveSceneDelegate(this);

      base.OnDestroy();
    }
    
    public override void SetupScene()
    {
      base.SetupScene();
      // The delegate is set before the fetch, so ProductsFetchStarted and ProductsFetchFailed
      // reach this scene.
      SCInappPurchaseManager.Instance.SetSceneDelegate(this);
      SCInappPurchaseManager.Instance.FetchInappPurchaseSubscriptionProducts(SCInappPurchaseManager.Instance.GetAllSubscriptionProductIds());

      mHeader.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("TELRARA", string.Empty));

      mChoosePackDesc.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("CHOOSE_PACK", string.Empty));

      mBenefitDescription.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("PIL_BNFT_LIST_DESC", string.Empty));

      // The delegate must be assigned before Reload, because the list asks ListItemOrder for its
      // shape and ListItemAtIndex for each cell.
      ListHandler listHandler = mBenefitList.GetComponent<ListHandler>();
      listHandler.ListDelegate = this;
      listHandler.Reload();

      // UpdateIAPUI runs first because it sets each item's itemIndex, which the click handler
      // later uses to find its config entry.
      UpdateIAPUI();
      UpdateButtonActions();
    }

    public override void DialogShowComplete(object inObject)
    {
      base.DialogShowComplete(inObject);

      UpdateViewAnimations();
    }

    /// <summary>
    /// The index is the sum of the two coordinates, so cell (3, 0) becomes benefit type 3. Each
    /// cell is a new instance of the prefab.
    /// </summary>
    public GameObject ListItemAtIndex(GameObject list, int x, int y)
    {
      int index = x + y;
      GameObject prefab = Instantiate(mBenefitListPrefab) as GameObject;
      prefab.SetActive(true);
      TelraRaBenefitsListItem listItem = prefab.GetComponent<TelraRaBenefitsListItem>();
      FillLuxuryBenefitsListItem(listItem, index);
      return prefab;
    }

    public Vector2 ListItemOrder(GameObject list)
    {
      // ListHandler reads this 13 by 1 shape to lay out the benefit list.
      Vector2 order = new Vector2(13, 1.0f);
      return order;
    }

    public void OnClickCloseButton()
    {
      CloseDialog();
    }
    
    #region Implementation

    private void FillLuxuryBenefitsListItem(TelraRaBenefitsListItem inListItem, int inIndex)
    {
      // The list index is cast straight to the enum, so list order follows the order of
      // TelraRaBenifitType values.
      TelraRaBenifitType benfitType = (TelraRaBenifitType)inIndex;
      string iconPathName = SCTelraRaManager.Instance().GetImagePathForBenifitType(benfitType);
      string description = SCTelraRaManager.Instance().GetDescForBenifitType(benfitType);
      inListItem.mBenefitDesc.SetText(description);
      inListItem.mBenefitIcon.preserveAspect = true;
      UIUtilities.FillImage(inListItem.mBenefitIcon, iconPathName); 
    }

    private void UpdateViewAnimations()
    {
      // The pack panel moves over 0 to 0.75 s, the mat over 0.2 to 0.95 s and the benefits over
      // 1.0 to 1.75 s. After that, the close button grows from half size over 0.5 s, the
      // choose-pack text fades over 0.7 s five seconds later, and the badges pop in.
      float duration = 0.75f;
      mIapViewHolder.SetActive(true);
      LeanTween.moveLocalY(mIapViewHolder, mIapViewHolderOrgPos.y, duration).setEase(LeanTweenType.easeOutCubic);

      mMatViewHolder.SetActive(true);
      LeanTween.moveLocalX(mMatViewHolder, mMatViewHolderOrgPos.x, duration).setDelay(0.2f).setEase(LeanTweenType.easeOutCubic);

      mBenifitViewHolder.SetActive(true);
      LeanTween.moveLocalY(mBenifitViewHolder, mBenifitViewHolderOrgPos.y, duration).setDelay(1).setEase(LeanTweenType.easeOutCubic)
               .setOnComplete(() => {
          if (mCloseButton != null)
          {
            mCloseButton.gameObject.SetActive(true);
            float scale = 0.5f;
            mCloseButton.transform.localScale = new Vector3(scale, scale, scale);
            LeanTween.scale(mCloseButton.gameObject, new Vector3(1.0f, 1.0f, 1.0f), 0.5f)
              .setEase(LeanTweenType.easeOutBack)
              .setOnStart(() => { mCloseButton.gameObject.SetActive(true); });

            // This delayed call is not tied to a GameObject, so the null check protects against
            // the dialog having been destroyed within the five seconds.
            LeanTween.delayedCall(5.0f, () => {
               if (mChoosePackDesc != null)
               {
                 RectTransform rTrans = mChoosePackDesc.gameObject.GetComponent<RectTransform>() as RectTransform;
                 LeanTween.alpha(rTrans, 0.0f, 0.7f);
               }
            });

            // The loop starts at 1 because the first pack has no discount badge;
            // FillTelraRaInAppListItem hides it.
            for(int i = 1; i < mInAppListViews.Count; i++)
            {
              mInAppListViews[i].mDiscountBadge.gameObject.SetActive(true);
              AnimationManager.Instance().LoadGuideAnimationForElement(mInAppListViews[i].mDiscountBadge.gameObject, "guide/pop_up_anim", false);
            }
          }
        });
    }

    private void UpdateButtonActions()
    {
      for(int i = 0; i < mInAppListViews.Count; i++)
      {
        // Copying the item into a local gives each lambda its own list item rather than the shared
        // loop variable.
        TelraRaInAppListItem item  = mInAppListViews[i];
        Button btn = item.mPurchaseButton;
        btn.onClick.AddListener(() =>
        {
          OnClickInAppListItemView(item);
        });
      }
    }

    private void UpdateIAPUI()
    {
      // Views are filled in config order. Config entries beyond the number of views are skipped,
      // and views beyond the config count keep their prefab content.
      ReadOnlyCollection<SCTelraRaInfo> infoList = SCTelraRaConfigManager.Instance().GetTelraRaInfoList();
      if(infoList != null)
      {
        for(int i = 0; i < infoList.Count; i++)
        {
          if(i < mInAppListViews.Count)
          {
            TelraRaInAppListItem listItem = mInAppListViews[i];
            // itemIndex links the view to its config entry; the badge logic and
            // OnClickInAppListItemView both read it.
            listItem.itemIndex = i;
            SCTelraRaInfo info = infoList[i];
            FillTelraRaInAppListItem(listItem, info);
          }
        }
      }
    }

    private void FillTelraRaInAppListItem(TelraRaInAppListItem inListItem, SCTelraRaInfo inTelraRaInfo)
    {
      string timeDesc = SCUtilities.GetTimeStringForSubscription(inTelraRaInfo.GetSubscriptionDays());
      inListItem.mBenefitDurationText.SetText(timeDesc);
      
      string packId = inTelraRaInfo.GetPackId();
      // When an offer is allowed and config maps this pack to an offer id, that id replaces packId
      // for the price and trial lookups below.
      if (SCTelraRaManager.Instance().CanShowOfferPack())
      {
        string offerPackId = SCTelraRaConfigManager.Instance().GetTelraRaOfferPackIdForId(packId);
        if (!string.IsNullOrEmpty(offerPackId))
        {
          packId = offerPackId;
        }
      }
      
      string packCost = SCInappPurchaseManager.Instance.GetProductCostString(packId);
      // If the store returns no cost string, for example before products are fetched, the config
      // cost is shown with a "$" prefix, such as "$4.99" for a config cost of 4.99.
      if (string.IsNullOrEmpty(packCost) || packCost.Length == 0)
      {
        packCost = "$" + inTelraRaInfo.GetPackCost();
      }
      inListItem.mPackCost.SetText(packCost);
      inListItem.mSubscriptionText.SetText(CLocalizationManager.Instance().GetLocalizedStringForKey("SUBSCRIPTION", string.Empty));
      inListItem.mSubscriptionText.gameObject.SetActive(false);

      // If a trial was already used for this pack, the VIP points and duration for the price are
      // shown. Otherwise the free-trial days text is shown.
      if (SCTelraRaManager.Instance().IsFreeTrailAvailedForPackID(packId))
      {
        inListItem.mFreeTrialDesc.gameObject.SetActive(false);
        inListItem.mVipPoints.gameObject.SetActive(true);
        inListItem.mVipDuartion.gameObject.SetActive(true);

        double cost = System.Convert.ToDouble(inTelraRaInfo.GetPackCost());
        // Math.Round uses banker's rounding by default, so 4.99 gives 5 and 2.5 gives 2 for the
        // VIP lookups.
        int roundedCost = (int)System.Math.Round(cost);
        inListItem.mVipPoints.SetText(SCVIPConfigManager.Instance().GetVIPPointsForIAPPrice(roundedCost).ToString());
        inListItem.mVipDuartion.SetText(SCUtilities.GetShortStringForTime(SCVIPConfigManager.Instance().GetVIPDurationForIAPPrice(roundedCost)));
      }
      else
      {
        inListItem.mFreeTrialDesc.gameObject.SetActive(true);
        inListItem.mVipPoints.gameObject.SetActive(false);
        inListItem.mVipDuartion.gameObject.SetActive(false);

        string daysFreeText = CLocalizationManager.Instance().GetLocalizedStringForKey("DAYS_FREE_TRAIL", string.Empty);
        daysFreeText = Neuron.CUtilities.CStringWithFormat(daysFreeText, inTelraRaInfo.GetFreeTrailDays());
        inListItem.mFreeTrialDesc.SetText(daysFreeText);
      }

      // The first pack has its discount badge hidden. The others get the percent and "off" text
      // now, and their badges appear later during the animation.
      if(inListItem.itemIndex > 0)
      {
        inListItem.mDiscountPercentText.SetText(inTelraRaInfo.GetOfferDiscountPercent() + "%");
        inListItem.mOffText.SetText( CLocalizationManager.Instance().GetLocalizedStringForKey("FOOD_TRUCK_OFF", string.Empty) );
      }
      else
      {
        inListItem.mDiscountBadge.gameObject.SetActive(false);
      }

    }

    private void OnClickInAppListItemView(TelraRaInAppListItem listItem)
    {
      // The pack is taken from config by itemIndex using its config pack id, not the offer id that
      // may have been substituted when the item was filled.
      ReadOnlyCollection<SCTelraRaInfo> infoList = SCTelraRaConfigManager.Instance().GetTelraRaInfoList();
      if(infoList != null)
      {
        SCTelraRaInfo info = infoList[listItem.itemIndex];
        // If a trial was already used, the terms dialog opens. Otherwise the confirmation dialog
        // opens and an event is sent with the pack id.
        if(SCTelraRaManager.Instance().IsFreeTrailAvailedForPackID(info.GetPackId()))
        {
          SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowTelraRaTermsAndConditionsDialog(info);
        }
        else
        {
          SCUserInterfaceManager.Instance().GetUserInterfaceScene().ShowTelraRaConfirmationDialog(info);
          SCEventManager.Instance.SendTelraRaEventWithPackId(2,0,info.GetPackId());
        }
        // The dialog closes only when the config list was available.
        CloseDialog();
      }
    }

    #endregion //Implementation

    #region Store Delegate

    /// <summary>
    /// The alert shows only when the device is offline; otherwise the fetch proceeds silently.
    /// </summary>
    public void ProductsFetchStarted()
    {
      if(!SCNetworkInterface.Instance().IsConnectedToNetwork())
      {
        SCUtilities.ShowAlertDialogForKey("NO_INTERNET_TITLE", "NO_INTERNET_DESC");
      }
    }
    /// <summary>
    /// Completion does not refresh the UI, so the shown prices are the ones resolved during
    /// SetupScene.
    /// </summary>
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
    /// Only a successful transaction closes the dialog; failure and removal leave it open.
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

    #endregion //Store Delegate

  }
}
